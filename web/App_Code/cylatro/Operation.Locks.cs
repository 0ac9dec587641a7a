using System;
using System.Collections.Generic;
using System.Data;

namespace cylatro
{
    /// <summary>
    /// Server claims (locks), server passwords, hosting (托管) requests and the servers in maintenance.
    /// </summary>
    public partial class Operation
    {
        // ---- claims ----

        /// <summary>
        /// Every claim with its server's claim state, the latest first.
        /// </summary>
        public DataSet searchSLock()
        {
            return Query("tb_sLock", "select l.sID,l.oID,l.oName,l.slDate,s.sState,s.sLockState from tb_sLock l left join tb_server s on s.sID=l.sID order by l.slID desc");
        }

        /// <summary>
        /// The latest claim of server sID (oID, oName).
        /// </summary>
        public DataSet searchSLock(string sID)
        {
            return Query("tb_sLock", "select * from tb_sLock where sID=@p0 order by slID desc", sID);
        }

        public int deleteSLock(string sID)
        {
            return Execute("delete from tb_sLock where sID=@p0", sID);
        }

        /// <summary>
        /// Server sID if its configuration is sPeizhi (sLockState).
        /// </summary>
        public DataSet SelectServerSIDPz(string sID, string sPeizhi)
        {
            return Query("tb_server", "select * from tb_server where sID=@p0 and sPeizhi=@p1", sID, sPeizhi);
        }

        /// <summary>
        /// The role named aLimit (serverAdmin '1': may see any claimed server's password).
        /// </summary>
        public DataSet SearchALimit(string aLimit)
        {
            return Query("tb_role", "select * from tb_role where roleName=@p0", aLimit);
        }

        /// <summary>
        /// The products of configuration pCfg (productID).
        /// </summary>
        public DataSet getProductByPeizhi(string pCfg)
        {
            return Query("tb_products", "select * from tb_products where pCfg=@p0 order by productID", pCfg);
        }

        /// <summary>
        /// The servers in state sState (maintenance: '维护').
        /// </summary>
        public DataSet SelectServerSstate(string sState)
        {
            return Query("tb_server", "select * from tb_server where sState=@p0 order by sID", sState);
        }

        // ---- passwords ----

        /// <summary>
        /// Servers with their passwords ([0] sID, [3] sPwd) whose field type ("机房", "状态",
        /// "配置", else the number) contains value; every server without a value.
        /// </summary>
        public DataSet SearchNServerPwd(string type, string value)
        {
            string column;
            switch (type)
            {
                case "机房": column = "s.cRoom"; break;
                case "状态": column = "s.sState"; break;
                case "配置": column = "s.sPeizhi"; break;
                default: column = "s.sID"; break;
            }
            return Query("tb_server_sPassword", "select s.sID,s.cRoom,s.sState,p.sPwd,p.aName,p.spDate from tb_server s left join tb_sPassword p on p.sID=s.sID where " + column + " like concat('%',@p0,'%') order by s.sID", value ?? "");
        }

        public int insertSpwd(string sID, string sPwd, string aID, string aName)
        {
            return Execute("insert into tb_sPassword(sID,sPwd,aID,aName) values(@p0,@p1,@p2,@p3)", sID, sPwd, aID, aName);
        }

        public int updatePwd(string sID, string sPwd, string aID, string aName, DateTime date)
        {
            return Execute("update tb_sPassword set sPwd=@p1,aID=@p2,aName=@p3,spDate=@p4 where sID=@p0", sID, sPwd, aID, aName, date);
        }

        // ---- hosting requests ----

        /// <summary>
        /// aID asks to host server sID of customer uID at a free unit, which it takes, with its IPs
        /// ('-' list), with the operation record; 1 when asked.
        /// </summary>
        public int InsertServerTSpro(string sID, string uID, string cRoom, string cID, string mID, string ips, string sDaikuan, string mHeight, string sRemark, string rUse, string aID, string aName)
        {
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("insert into tb_trustShip(sID,uID,cRoom,cID,mID,sDaikuan,mHeight,sRemark,rUse,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                sID, uID, cRoom, cID, mID, sDaikuan, mHeight, sRemark, rUse, aID, aName));
            s.Add(Unit(cRoom, cID, mID, "已使用"));
            s.Add(CabinetCount(cRoom, cID));
            s.AddRange(UseIPs(sID, ips, aID));
            s.Add(Operate("添加", "托管申请", sID + " " + uID + " " + cRoom + "-" + cID + "-" + mID, aID, aName));
            return Transaction(s);
        }

        /// <summary>
        /// The hosting requests, the latest first; those asked by aID where one is given.
        /// </summary>
        public DataSet SelectServerSQApply()
        {
            return Query("tb_trustShip", "select * from tb_trustShip order by tID desc");
        }

        public DataSet SelectServerSQApply(string aID)
        {
            return Query("tb_trustShip", "select * from tb_trustShip where aID=@p0 order by tID desc", aID);
        }

        /// <summary>
        /// Refuses the unhandled request of server sID for reason, with the operation record; 1 when refused.
        /// </summary>
        public int RefuseServerTrustshipPro(string sID, string jReason, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_trustShip set tState='已拒绝',pState='已拒绝',jReason=@p1,aIDEnd=@p2,aNameEnd=@p3,tEndDate=now() where sID=@p0 and tState='未处理'", sID, jReason, aID, aName),
                Operate("修改", "托管申请", sID + " 拒绝：" + jReason, aID, aName));
        }

        /// <summary>
        /// Completes the request of server sID: the server is in use; 1 when done.
        /// </summary>
        public int UpdateServerTrustSpDeletePro(string sID, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_server set sState='使用',sLockState='---' where sID=@p0", sID),
                Statement("update tb_trustShip set pState='已完成' where sID=@p0", sID),
                Operate("修改", "托管申请", sID + " 完成", aID, aName));
        }

        /// <summary>
        /// Ends the request of server sID: it is removed, and the unit and IPs it took are freed
        /// unless its server was made; with the operation record. 1 when ended.
        /// </summary>
        public int DeleteServerTrustSpDeletePro(string sID, string aID, string aName)
        {
            DataSet t = SelectServerApplyBySID(sID);
            if (t.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            DataRow r = t.Tables[0].Rows[0];
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("delete from tb_trustShip where sID=@p0", sID));
            if (SelectServerSID(sID).Tables[0].Rows.Count == 0)
            {
                s.AddRange(FreeIPs(sID));
                s.Add(Unit(r["cRoom"].ToString(), r["cID"].ToString(), r["mID"].ToString(), "未使用"));
                s.Add(CabinetCount(r["cRoom"].ToString(), r["cID"].ToString()));
            }
            s.Add(Operate("删除", "托管申请", sID + " " + r["tState"], aID, aName));
            return Transaction(s) > 0 ? 1 : 0;
        }

        /// <summary>
        /// The customer uID whose agent is aID (type: how the caller looks at it).
        /// </summary>
        public DataSet SearchAdminPeople(string type, string uID, string aID)
        {
            return Query("tb_admin", "select aID,aPwd,aName,aLimit,aLimitBelong,roleID,aState,oID,aDate from tb_admin where aID=@p0 and oID=@p1 and aLimitBelong='客户'", uID, aID);
        }
    }
}
