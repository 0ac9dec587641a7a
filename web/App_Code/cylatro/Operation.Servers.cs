using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace cylatro
{
    /// <summary>
    /// Servers: entry, search, details, their parts, IPs and units, standard configurations and uses.
    /// Parts of a 租赁 server come out of the room's stock (tb_peijian) and go back to it; those of
    /// a 托管 server are the customer's and only recorded (tb_spCondition).
    /// </summary>
    public partial class Operation
    {
        // ---- rooms and units (SearchRoom, InsertServer, PeizhiCondition) ----

        public DataSet getAllRoom()
        {
            return Query("tb_mRoom", "select * from tb_mRoom order by rID");
        }

        public DataSet SearchJFbycRoom(string cRoom)
        {
            return Query("tb_mRoom", "select * from tb_mRoom where cRoom=@p0", cRoom);
        }

        public int delete_cRoom(string cRoom)
        {
            return Execute("delete from tb_mRoom where cRoom=@p0", cRoom);
        }

        /// <summary>
        /// How many rows of table (tb_cabinet or tb_server) in room cRoom meet the caller's condition.
        /// </summary>
        public string get_s_bysc(string table, string condition, string cRoom)
        {
            if (table != "tb_cabinet" && table != "tb_server")
            {
                throw new ArgumentException(table);
            }
            return Scalar("select count(*) from " + table + " where " + condition + " and cRoom=@p0", cRoom).ToString();
        }

        public string get_q_bysc(string table, string condition, string cRoom)
        {
            return get_s_bysc(table, condition, cRoom);
        }

        /// <summary>
        /// Rows[0][0]: the free units of a room.
        /// </summary>
        public DataSet SelectCabinemIDNumUse(string cRoom)
        {
            return Query("tb_DetailsCabinet", "select count(*) from tb_DetailsCabinet where cRoom=@p0 and dcState='未使用'", cRoom);
        }

        public DataSet SelectCabinetCID(string cID)
        {
            return Query("tb_cabinet", "select * from tb_cabinet where cID=@p0", cID);
        }

        /// <summary>
        /// The free IPs of a room.
        /// </summary>
        public DataSet SelectCabinetIP(string cRoom)
        {
            return Query("tb_IP", "select * from tb_IP where cRoom=@p0 and ipState='未使用' order by ip", cRoom);
        }

        /// <summary>
        /// Every IP of a room's vlan, used or not.
        /// </summary>
        public DataSet SelectCabinetVlanAllIP(string cRoom, string vlan)
        {
            return Query("tb_IP", "select * from tb_IP where cRoom=@p0 and ipVlan=@p1 order by ip", cRoom, vlan);
        }

        /// <summary>
        /// The server using ip: [1] = sID.
        /// </summary>
        public DataSet SearchIPserver(string ip)
        {
            return Query("tb_serverIP", "select * from tb_serverIP where sIP=@p0", ip);
        }

        // ---- servers ----

        /// <summary>
        /// The server that has mac as one of the lines of its MAC list (a trailing '\n' or ',' the
        /// callers add is not part of the address).
        /// </summary>
        public DataSet SelectServerJudgeMAC(string mac)
        {
            return Query("tb_server", "select * from tb_server where locate(concat('\\n',@p0,'\\n'),concat('\\n',replace(sMac,'\\r',''),'\\n'))>0", mac.TrimEnd('\n', ','));
        }

        public DataSet SelectServerSPeizhi(string sPeizhi)
        {
            return Query("tb_server", "select sID,spState from tb_server where sPeizhi=@p0", sPeizhi);
        }

        /// <summary>
        /// The owner of a server (aID) and that customer's agent (oID).
        /// </summary>
        public DataSet searchServerBelongKehu(string sID)
        {
            return Query("tb_userServer", "select u.aID,a.oID from tb_userServer u join tb_admin a on a.aID=u.aID where u.sID=@p0", sID);
        }

        /// <summary>
        /// The rows (server and IP) SearchServer's filters select (ServerSearchFilter), for its pager.
        /// </summary>
        public int SelectServerTotalAll(string type, string value, string sDaikuan, string cRoom, string cID, string sXingzhi, string sState, string sPeizhi, string zbxh, string cpuxh, string ncxh, string ncsl, string ypxh, string ypsl)
        {
            var values = new List<object>();
            string where = ServerSearchFilter(type, value, sDaikuan, cRoom, cID, sXingzhi, sState, sPeizhi, zbxh, cpuxh, ncxh, ncsl, ypxh, ypsl, values);
            return Convert.ToInt32(Scalar("select count(*) from tb_server s left join tb_serverIP i on i.sID=s.sID" + where, values.ToArray()));
        }

        /// <summary>
        /// The servers those filters select.
        /// </summary>
        public int SelectServerTotal(string type, string value, string sDaikuan, string cRoom, string cID, string sXingzhi, string sState, string sPeizhi, string zbxh, string cpuxh, string ncxh, string ncsl, string ypxh, string ypsl)
        {
            var values = new List<object>();
            string where = ServerSearchFilter(type, value, sDaikuan, cRoom, cID, sXingzhi, sState, sPeizhi, zbxh, cpuxh, ncxh, ncsl, ypxh, ypsl, values);
            return Convert.ToInt32(Scalar("select count(*) from tb_server s" + where, values.ToArray()));
        }

        /// <summary>
        /// Adds a server at a free unit with its IPs ('-'-terminated list) and the parts of its
        /// standard configuration, with the operation record; 1 when added.
        /// </summary>
        public int InsertServerPro(string sID, string sXingzhi, string sPeizhi, string sMac, string cRoom, string cID, string mID, string mHeight, string sRemark, string ips, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, int ncsl, string yp, int ypsl, string aID, string aName)
        {
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("insert into tb_server(sID,sXingzhi,sPeizhi,cRoom,cID,mID,mHeight,sState,sRemark,aID,aName,sLockState,sMac,spState) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,'空闲',@p7,@p8,@p9,'领取',@p10,'标准')", sID, sXingzhi, sPeizhi, cRoom, cID, mID, mHeight, sRemark, aID, aName, sMac));
            s.Add(Unit(cRoom, cID, mID, "已使用"));
            s.Add(CabinetCount(cRoom, cID));
            s.AddRange(UseIPs(sID, ips, aID));
            s.AddRange(Fit(sID, cRoom, Parts(jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, new[] { nc }, new[] { ncsl.ToString() }, new[] { yp }, new[] { ypsl.ToString() }), sXingzhi == "租赁", aID, aName));
            s.Add(Operate("添加", "服务器", sID + " " + cRoom + "-" + cID + "-" + mID + " " + sPeizhi, aID, aName));
            return Transaction(s);
        }

        /// <summary>
        /// Gives a new server other parts than its standard configuration's: the new parts replace
        /// the fitted ones, and spState tells how it differs ('标准', or its memory or disk size).
        /// </summary>
        public int UpdateServerSPstatePro(string sID, string cRoom, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, int ncsl, string yp, int ypsl, string jx0, int jxsl0, string zb0, int zbsl0, string dy0, int dysl0, string cpu0, int cpusl0, string fs0, int fssl0, string nc0, int ncsl0, string yp0, int ypsl0, int memNew, int memPlan, int diskNew, int diskPlan, string aID, string aName)
        {
            bool stock = Convert.ToString(Scalar("select sXingzhi from tb_server where sID=@p0", sID)) == "租赁";
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("update tb_server set spState=@p1 where sID=@p0", sID, SpState(memNew, memPlan, diskNew, diskPlan)));
            s.AddRange(Unfit(sID, stock));
            s.AddRange(Fit(sID, cRoom, Parts(jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, new[] { nc }, new[] { ncsl.ToString() }, new[] { yp }, new[] { ypsl.ToString() }), stock, aID, aName));
            s.Add(Operate("修改", "服务器配置", sID + " " + jx + "(" + jxsl + ") " + zb + "(" + zbsl + ") " + dy + "(" + dysl + ") " + cpu + "(" + cpusl + ") " + fs + "(" + fssl + ") " + nc + "(" + ncsl + ") " + yp + "(" + ypsl + ")", aID, aName));
            return Transaction(s);
        }

        /// <summary>
        /// Saves a rental (租赁) server's details: unit, IPs ('-' list), parts (memory and disk as
        /// '-' lists of models and counts) out of and back into stock; changeLog goes to the
        /// operation record. 1 when saved.
        /// </summary>
        public int UpdateServerZLPro(string sID, string ips, string changeLog, string sDaikuan, string sMac, string sXingzhi, string sPeizhi, string cRoom, string cID, string mID, string sState, string sRemark, string rUse, string rJiankong, string rZhuye, int rDuankou, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, string ncsl, string yp, string ypsl, string cjx, int cjxsl, string czb, int czbsl, string cdy, int cdysl, string ccpu, int ccpusl, string cfs, int cfssl, string cnc, int cncsl, string cyp, int cypsl, string njx, int njxsl, string nzb, int nzbsl, string ndy, int ndysl, string ncpu, int ncpusl, string nfs, int nfssl, string nnc, string nncsl, string nyp, string nypsl, int memNew, int memPlan, int diskNew, int diskPlan, string aID, string aName)
        {
            return SaveServer(true, sID, ips, changeLog, sDaikuan, sMac, sXingzhi, sPeizhi, cRoom, cID, mID, sState, sRemark, rUse, rJiankong, rZhuye, rDuankou, Parts(njx, njxsl, nzb, nzbsl, ndy, ndysl, ncpu, ncpusl, nfs, nfssl, nnc.Split('-'), nncsl.Split('-'), nyp.Split('-'), nypsl.Split('-')), SpState(memNew, memPlan, diskNew, diskPlan), aID, aName);
        }

        /// <summary>
        /// The same for a hosted (托管) server, whose parts are the customer's: no stock moves.
        /// </summary>
        public int UpdateServerTGPro(string sID, string ips, string changeLog, string sDaikuan, string sMac, string sXingzhi, string sPeizhi, string cRoom, string cID, string mID, string sState, string sRemark, string rUse, string rJiankong, string rZhuye, int rDuankou, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, string ncsl, string yp, string ypsl, string cjx, int cjxsl, string czb, int czbsl, string cdy, int cdysl, string ccpu, int ccpusl, string cfs, int cfssl, string cnc, int cncsl, string cyp, int cypsl, string njx, int njxsl, string nzb, int nzbsl, string ndy, int ndysl, string ncpu, int ncpusl, string nfs, int nfssl, string nnc, string nncsl, string nyp, string nypsl, int memNew, int memPlan, int diskNew, int diskPlan, string aID, string aName)
        {
            return SaveServer(false, sID, ips, changeLog, sDaikuan, sMac, sXingzhi, sPeizhi, cRoom, cID, mID, sState, sRemark, rUse, rJiankong, rZhuye, rDuankou, Parts(njx, njxsl, nzb, nzbsl, ndy, ndysl, ncpu, ncpusl, nfs, nfssl, nnc.Split('-'), nncsl.Split('-'), nyp.Split('-'), nypsl.Split('-')), SpState(memNew, memPlan, diskNew, diskPlan), aID, aName);
        }

        int SaveServer(bool stock, string sID, string ips, string changeLog, string sDaikuan, string sMac, string sXingzhi, string sPeizhi, string cRoom, string cID, string mID, string sState, string sRemark, string rUse, string rJiankong, string rZhuye, int rDuankou, List<(string, string, int)> parts, string spState, string aID, string aName)
        {
            DataRow old = Query("tb_server", "select * from tb_server where sID=@p0", sID).Tables[0].Rows[0];
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("update tb_server set sDaikuan=@p1,sMac=@p2,sXingzhi=@p3,sPeizhi=@p4,cRoom=@p5,cID=@p6,mID=@p7,sLockState=if(sState=@p8,sLockState,if(@p8='空闲','领取','---')),sState=@p8,sRemark=@p9,rUse=@p10,rJiankong=@p11,rZhuye=@p12,rDuankou=@p13,spState=@p14 where sID=@p0",
                sID, sDaikuan, sMac, sXingzhi, sPeizhi, cRoom, cID, mID, sState, sRemark, rUse, rJiankong, rZhuye, rDuankou, spState));
            if (old["cRoom"].ToString() != cRoom || old["cID"].ToString() != cID || old["mID"].ToString() != mID)
            {
                s.Add(Unit(old["cRoom"].ToString(), old["cID"].ToString(), old["mID"].ToString(), "未使用"));
                s.Add(CabinetCount(old["cRoom"].ToString(), old["cID"].ToString()));
                s.Add(Unit(cRoom, cID, mID, "已使用"));
                s.Add(CabinetCount(cRoom, cID));
            }
            s.AddRange(FreeIPs(sID));
            s.AddRange(UseIPs(sID, ips, aID));
            s.AddRange(Unfit(sID, stock));
            s.AddRange(Fit(sID, cRoom, parts, stock, aID, aName));
            s.Add(Operate("修改", "服务器", changeLog, aID, aName));
            return Transaction(s);
        }

        /// <summary>
        /// Changes a server's state (a free server may be claimed, '领取'), with the operation record.
        /// </summary>
        public int UpdateServerPro(string sID, string oldState, string newState, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_server set sState=@p1,sLockState=if(@p1='空闲','领取','---') where sID=@p0", sID, newState),
                Operate("修改", "服务器状态", sID + " 状态：由" + oldState + "变为" + newState, aID, aName));
        }

        /// <summary>
        /// Sets spState, how a server differs from its standard configuration.
        /// </summary>
        public int UpdateServer(string sID, string spState, string aID, string aName, DateTime date)
        {
            return Transaction(
                Statement("update tb_server set spState=@p1 where sID=@p0", sID, spState),
                Operate("修改", "服务器配置状态", sID + " " + spState, aID, aName));
        }

        /// <summary>
        /// Deletes a server into the record of deleted servers (ips and the memory and disk texts
        /// as '\n' lists), freeing its IPs, unit and, for a rental, its parts; 1 when deleted.
        /// </summary>
        public int InsertServerRecordPro(string sID, string sXingzhi, string sDaikuan, string sMac, string sPeizhi, string sState, string spState, string ips, string cRoom, string cID, string mID, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, int ncsl, string yp, int ypsl, string aID, string aName)
        {
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("insert into tb_serverRecord(sID,sXingzhi,sMac,sPeizhi,sState,spState,sIP,cRoom,cID,mID,JXxh,JXsl,ZBxh,ZBsl,DYxh,DYsl,CPUxh,CPUsl,FSxh,FSsl,NCxh,NCsl,YPxh,YPsl,aID,aName,sDaikuan) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26)",
                sID, sXingzhi, sMac, sPeizhi, sState, spState, ips, cRoom, cID, mID, jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, nc, ncsl, yp, ypsl, aID, aName, sDaikuan));
            s.AddRange(FreeIPs(sID));
            s.AddRange(Unfit(sID, sXingzhi == "租赁"));
            s.Add(Statement("delete from tb_server where sID=@p0", sID));
            s.Add(Unit(cRoom, cID, mID, "未使用"));
            s.Add(CabinetCount(cRoom, cID));
            s.Add(Operate("删除", "服务器", sID + " " + cRoom + "-" + cID + "-" + mID, aID, aName));
            return Transaction(s);
        }

        /// <summary>
        /// Configures a hosting request: its server is made from the request (unit, bandwidth,
        /// use) with the MACs ('\n' list) and the customer's parts, and the request is handled.
        /// </summary>
        public int InsertServerTrustshipPro(string sID, string sPeizhi, string sMac, string sRemark, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, string ncsl, string yp, string ypsl, int memNew, int memPlan, int diskNew, int diskPlan, string aID, string aName)
        {
            string cRoom = Convert.ToString(Scalar("select cRoom from tb_trustShip where sID=@p0", sID));
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("insert into tb_server(sID,sXingzhi,sPeizhi,cRoom,cID,mID,mHeight,sState,sRemark,aID,aName,sLockState,sMac,sDaikuan,rUse,rJiankong,spState) select sID,'托管',@p1,cRoom,cID,mID,mHeight,'空闲',@p2,@p3,@p4,'---',@p5,sDaikuan,rUse,(select rJiankong from tb_serverYT y where y.rUse=t.rUse),@p6 from tb_trustShip t where sID=@p0",
                sID, sPeizhi, sRemark, aID, aName, sMac, SpState(memNew, memPlan, diskNew, diskPlan)));
            s.Add(Statement("update tb_trustShip set tState='已处理',pState='已处理',sMAC=@p1,aIDEnd=@p2,aNameEnd=@p3,tEndDate=now() where sID=@p0", sID, sMac, aID, aName));
            s.AddRange(Fit(sID, cRoom, Parts(jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, nc.Split('-'), ncsl.Split('-'), yp.Split('-'), ypsl.Split('-')), false, aID, aName));
            s.Add(Operate("添加", "托管服务器配置", sID + " " + sPeizhi, aID, aName));
            return Transaction(s);
        }

        public int deleteSPwd(string sID)
        {
            return Execute("delete from tb_sPassword where sID=@p0", sID);
        }

        static string SpState(int memNew, int memPlan, int diskNew, int diskPlan)
        {
            return memNew == memPlan && diskNew == diskPlan ? "标准" : memNew != memPlan ? memNew + "G" : diskNew + "G";
        }

        /// <summary>
        /// The parts by type; memory and disk may be several models with their counts.
        /// </summary>
        static List<(string, string, int)> Parts(string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string[] nc, string[] ncsl, string[] yp, string[] ypsl)
        {
            var parts = new List<(string, string, int)> { ("机箱", jx, jxsl), ("主板", zb, zbsl), ("电源", dy, dysl), ("CPU", cpu, cpusl), ("CPU散热风扇", fs, fssl) };
            for (int i = 0; i < nc.Length; i++)
            {
                if (nc[i].Trim() != "") parts.Add(("内存", nc[i].Trim(), Convert.ToInt32(ncsl[i])));
            }
            for (int i = 0; i < yp.Length; i++)
            {
                if (yp[i].Trim() != "") parts.Add(("硬盘", yp[i].Trim(), Convert.ToInt32(ypsl[i])));
            }
            return parts;
        }

        /// <summary>
        /// Records the parts fitted in a server, taking them out of the room's stock where stock.
        /// </summary>
        static List<(string sql, object[] values)> Fit(string sID, string cRoom, List<(string, string, int)> parts, bool stock, string aID, string aName)
        {
            var s = new List<(string sql, object[] values)>();
            foreach (var part in parts)
            {
                s.Add(Statement("insert into tb_spCondition(sID,pType,pXinghao,cNum,cRoom,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", sID, part.Item1, part.Item2, part.Item3, cRoom, aID, aName));
                if (stock)
                {
                    s.Add(Statement("update tb_peijian set pNotUse=pNotUse-@p3,pUse=pUse+@p3 where cRoom=@p0 and pType=@p1 and pXinghao=@p2", cRoom, part.Item1, part.Item2, part.Item3));
                }
            }
            return s;
        }

        /// <summary>
        /// Removes the parts recorded for a server, putting them back into stock where stock.
        /// </summary>
        static List<(string sql, object[] values)> Unfit(string sID, bool stock)
        {
            var s = new List<(string sql, object[] values)>();
            if (stock)
            {
                s.Add(Statement("update tb_peijian p join (select cRoom,pType,pXinghao,sum(cNum) n from tb_spCondition where sID=@p0 group by cRoom,pType,pXinghao) c on c.cRoom=p.cRoom and c.pType=p.pType and c.pXinghao=p.pXinghao set p.pNotUse=p.pNotUse+c.n,p.pUse=p.pUse-c.n", sID));
            }
            s.Add(Statement("delete from tb_spCondition where sID=@p0", sID));
            return s;
        }

        static List<(string sql, object[] values)> UseIPs(string sID, string ips, string aID)
        {
            var s = new List<(string sql, object[] values)>();
            foreach (string ip in ips.Split('-'))
            {
                if (ip.Trim() != "")
                {
                    s.Add(Statement("insert into tb_serverIP(sID,sIP,aID) values(@p0,@p1,@p2)", sID, ip.Trim(), aID));
                    s.Add(Statement("update tb_IP set ipState='已使用',ipUpdateDate=now() where ip=@p0", ip.Trim()));
                }
            }
            return s;
        }

        static List<(string sql, object[] values)> FreeIPs(string sID)
        {
            return new List<(string sql, object[] values)> {
                Statement("update tb_IP i join tb_serverIP s on s.sIP=i.ip set i.ipState='未使用',i.ipUpdateDate=now() where s.sID=@p0", sID),
                Statement("delete from tb_serverIP where sID=@p0", sID) };
        }

        static (string, object[]) Unit(string cRoom, string cID, string mID, string dcState)
        {
            return Statement("update tb_DetailsCabinet set dcState=@p3 where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID, dcState);
        }

        /// <summary>
        /// A cabinet's free units again, and whether it is used (holds a server).
        /// </summary>
        static (string, object[]) CabinetCount(string cRoom, string cID)
        {
            return Statement("update tb_cabinet set mNotUse=(select count(*) from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 and dcState='未使用'),cState=if(mNotUse<mNum,'已使用','未使用') where cRoom=@p0 and cID=@p1", cRoom, cID);
        }

        // ---- standard configurations and uses ----

        /// <summary>
        /// Adds a standard configuration, with its memory and disk sizes, and the operation record.
        /// </summary>
        public int InsertBZPeizhiPro(string bPeizhi, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, int ncsl, string yp, int ypsl, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_BZpeizhi(bPeizhi,JXxh,JXsl,ZBxh,ZBsl,DYxh,DYsl,CPUxh,CPUsl,FSxh,FSsl,NCxh,NCsl,YPxh,YPsl,NCtotal,YPtotal,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p12*coalesce((select max(pDaxiao) from tb_pjXinghao where pType='内存' and pXinghao=@p11),0),@p14*coalesce((select max(pDaxiao) from tb_pjXinghao where pType='硬盘' and pXinghao=@p13),0),@p15,@p16)",
                    bPeizhi, jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, nc, ncsl, yp, ypsl, aID, aName),
                Operate("添加", "标准配置", bPeizhi, aID, aName));
        }

        /// <summary>
        /// Keeps the configuration bPeizhi was made from (basePeizhi) with its parts as chosen.
        /// </summary>
        public int InsertServerConfig(string bPeizhi, string basePeizhi, string jx, string jxsl, string dy, string dysl, string zb, string zbsl, string cpu, string cpusl, string fs, string fssl, string nc, string ncsl, string yp, string ypsl)
        {
            return Execute("insert into tb_serverConfig(bPeizhi,basePeizhi,JXxh,JXsl,DYxh,DYsl,ZBxh,ZBsl,CPUxh,CPUsl,FSxh,FSsl,NCxh,NCsl,YPxh,YPsl) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15)",
                bPeizhi, basePeizhi, jx, jxsl, dy, dysl, zb, zbsl, cpu, cpusl, fs, fssl, nc, ncsl, yp, ypsl);
        }

        /// <summary>
        /// The configurations kept by InsertServerConfig, newest first (ServerConfig's list).
        /// </summary>
        public DataSet SearchServerConfig()
        {
            return Query("tb_serverConfig", "select * from tb_serverConfig order by scID desc");
        }

        /// <summary>
        /// Changes a standard configuration's parts and its memory and disk sizes NC and YP, with
        /// the operation record.
        /// </summary>
        public int updateBZpeizhiPro(int NC, int YP, string bPeizhi, string jx, int jxsl, string zb, int zbsl, string dy, int dysl, string cpu, int cpusl, string fs, int fssl, string nc, int ncsl, string yp, int ypsl, string aID, string aName)
        {
            return Transaction(
                Statement("update tb_BZpeizhi set JXxh=@p1,JXsl=@p2,ZBxh=@p3,ZBsl=@p4,DYxh=@p5,DYsl=@p6,CPUxh=@p7,CPUsl=@p8,FSxh=@p9,FSsl=@p10,NCxh=@p11,NCsl=@p12,YPxh=@p13,YPsl=@p14,NCtotal=@p15,YPtotal=@p16 where bPeizhi=@p0",
                    bPeizhi, jx, jxsl, zb, zbsl, dy, dysl, cpu, cpusl, fs, fssl, nc, ncsl, yp, ypsl, NC, YP),
                Operate("修改", "标准配置", bPeizhi, aID, aName));
        }

        public int DeleteBZpeizhiPro(string bPeizhi, string aID, string aName)
        {
            return Transaction(
                Statement("delete from tb_BZpeizhi where bPeizhi=@p0", bPeizhi),
                Operate("删除", "标准配置", bPeizhi, aID, aName));
        }

        /// <summary>
        /// How many servers each standard configuration has, in all and by state; column 0 is sPeizhi.
        /// </summary>
        public DataSet SearchPeizhiConditionPro()
        {
            return Query("tb_BZpeizhi", "select b.bPeizhi as sPeizhi,count(s.sID) as `总数`,count(case when s.sState='空闲' then 1 end) as `空闲`,count(case when s.sState='使用' then 1 end) as `使用`,count(case when s.sState='维护' then 1 end) as `维护` from tb_BZpeizhi b left join tb_server s on s.sPeizhi=b.bPeizhi group by b.bID,b.bPeizhi order by b.bID");
        }

        public int InsertServerYT(string rUse, string rJiankong, string aID, string aName)
        {
            return Execute("insert into tb_serverYT(rUse,rJiankong,aID,aName) values(@p0,@p1,@p2,@p3)", rUse, rJiankong, aID, aName);
        }

        // ---- free servers per configuration (only DetailsServer's unused updatePeizhiState) ----

        public DataSet SearchPeizhiState(string bPeizhi)
        {
            return Query("tb_peizhiState", "select * from tb_peizhiState where bPeizhi=@p0", bPeizhi);
        }

        public int InsertPeizhiStateTest(string bPeizhi, string psState, int psOld, int psNew)
        {
            return Execute("insert into tb_peizhiState(bPeizhi,psOld,psNew,psState) values(@p0,@p2,@p3,@p1)", bPeizhi, psState, psOld, psNew);
        }

        public int UpdatePeizhiStateTest(string bPeizhi, string psState, int psOld, int psNew)
        {
            return Execute("update tb_peizhiState set psOld=psOld+@p2,psNew=psNew+@p3,psState=@p1 where bPeizhi=@p0", bPeizhi, psState, psOld, psNew);
        }

        public int UpdatePeizhiStateTestDelete(string bPeizhi, string psState, int psOld, int psNew)
        {
            return Execute("update tb_peizhiState set psOld=psOld-@p2,psNew=psNew-@p3,psState=@p1 where bPeizhi=@p0", bPeizhi, psState, psOld, psNew);
        }
    }
}
