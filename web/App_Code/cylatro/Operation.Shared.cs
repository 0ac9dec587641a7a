using System;
using System.Collections.Generic;
using System.Data;

namespace cylatro
{
    /// <summary>
    /// Members that the pages of several areas call: rooms, cabinets, IPs, servers, parts,
    /// products, orders and ICP filings as they are looked up from more than one place.
    /// </summary>
    public partial class Operation
    {
        // ==== accounts ====

        public DataSet SearchName(string aID)
        {
            return Query("tb_admin", "select * from tb_admin where aID=@p0", aID);
        }

        /// <summary>
        /// A customer's details and balance ((int)uMoney).
        /// </summary>
        public DataSet SelectUserDetails(string aID)
        {
            return Query("tb_userDetails", "select * from tb_userDetails where aID=@p0", aID);
        }

        /// <summary>
        /// The one row of the mail account.
        /// </summary>
        public DataSet loadEmail()
        {
            return Query("tb_email", "select * from tb_email limit 1");
        }

        // ==== rooms, cabinets and rack positions ====

        /// <summary>
        /// The machine rooms ([2] = sIDhead).
        /// </summary>
        public DataSet SearchJF()
        {
            return Query("tb_mRoom", "select * from tb_mRoom order by rID");
        }

        public DataSet SearchJF(string cRoom)
        {
            return Query("tb_mRoom", "select * from tb_mRoom where cRoom=@p0", cRoom);
        }

        public DataSet SearchJFbysIDhead(string sIDhead)
        {
            return Query("tb_mRoom", "select * from tb_mRoom where sIDhead=@p0", sIDhead);
        }

        /// <summary>
        /// The cabinet IDs of every room, each once.
        /// </summary>
        public DataSet SelectCabinet()
        {
            return Query("tb_cabinet", "select distinct cID from tb_cabinet order by cID");
        }

        /// <summary>
        /// One cabinet ([3] mNum, [8] mNotUse).
        /// </summary>
        public DataSet SelectCabinet(string cRoom, string cID)
        {
            return Query("tb_cabinet", "select * from tb_cabinet where cRoom=@p0 and cID=@p1", cRoom, cID);
        }

        /// <summary>
        /// The cabinets found by SearchCabinet's lists; the first items "机房", "机柜", "状态" filter nothing.
        /// </summary>
        public DataSet SelectCabinet(string cRoom, string cID, string cState)
        {
            return Query("tb_cabinet", "select * from tb_cabinet where (@p0='机房' or cRoom=@p0) and (@p1='机柜' or cID=@p1) and (@p2='状态' or cState=@p2) order by cRoom,cID", cRoom, cID, cState);
        }

        /// <summary>
        /// The cabinets of a room ([2] = cID).
        /// </summary>
        public DataSet SelectCabinetCRoom(string cRoom)
        {
            return Query("tb_cabinet", "select * from tb_cabinet where cRoom=@p0 order by pID", cRoom);
        }

        /// <summary>
        /// The cabinets of a room that have a free ('未使用') position.
        /// </summary>
        public DataSet SelectCabinetCRoomNuse(string cRoom)
        {
            return Query("tb_cabinet", "select * from tb_cabinet c where c.cRoom=@p0 and exists(select 1 from tb_DetailsCabinet d where d.cRoom=c.cRoom and d.cID=c.cID and d.dcState='未使用') order by c.pID", cRoom);
        }

        /// <summary>
        /// The positions of a cabinet, the last one first (mID, vlan).
        /// </summary>
        public DataSet SelectCabinetJWNuse(string cRoom, string cID)
        {
            return Query("tb_DetailsCabinet", "select * from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 order by mID desc", cRoom, cID);
        }

        /// <summary>
        /// One position (dcState, vlan).
        /// </summary>
        public DataSet SelectCabinetJWNuse(string cRoom, string cID, string mID)
        {
            return Query("tb_DetailsCabinet", "select * from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID);
        }

        public DataSet SelectCabinetVlan(string cRoom, string cID, string mID)
        {
            return Query("tb_DetailsCabinet", "select vlan from tb_DetailsCabinet where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID);
        }

        /// <summary>
        /// Rows[0][0] = the number of free positions in a room.
        /// </summary>
        public DataSet SelectCabinemIDNumTotal(string cRoom)
        {
            return Query("tb_DetailsCabinet", "select count(*) from tb_DetailsCabinet where cRoom=@p0 and dcState='未使用'", cRoom);
        }

        // ==== IPs ====

        public DataSet SelectIP()
        {
            return Query("tb_IP", "select * from tb_IP order by ip");
        }

        /// <summary>
        /// One IP ([1] = ipState).
        /// </summary>
        public DataSet SelectIP(string ip)
        {
            return Query("tb_IP", "select * from tb_IP where ip=@p0", ip);
        }

        public DataSet SelectIP(string key1, string value1)
        {
            return SelectIPBy(key1, value1);
        }

        public DataSet SelectIP(string key1, string value1, string key2, string value2)
        {
            return SelectIPBy(key1, value1, key2, value2);
        }

        public DataSet SelectIP(string key1, string value1, string key2, string value2, string key3, string value3)
        {
            return SelectIPBy(key1, value1, key2, value2, key3, value3);
        }

        public DataSet SelectIP(string key1, string value1, string key2, string value2, string key3, string value3, string key4, string value4)
        {
            return SelectIPBy(key1, value1, key2, value2, key3, value3, key4, value4);
        }

        /// <summary>
        /// The IPs matching each (key, value) pair: "IP地址" ip, "IP状态" ipState, "机房" cRoom, "VLAN" ipVlan.
        /// </summary>
        static DataSet SelectIPBy(params string[] pairs)
        {
            string where = "";
            object[] values = new object[pairs.Length / 2];
            for (int i = 0; i < values.Length; i++)
            {
                string column;
                switch (pairs[2 * i])
                {
                    case "IP地址": column = "ip"; break;
                    case "IP状态": column = "ipState"; break;
                    case "机房": column = "cRoom"; break;
                    case "VLAN": column = "ipVlan"; break;
                    default: throw new ArgumentException(pairs[2 * i]);
                }
                where += (i == 0 ? " where " : " and ") + column + "=@p" + i;
                values[i] = pairs[2 * i + 1];
            }
            return Query("tb_IP", "select * from tb_IP" + where + " order by ip", values);
        }

        /// <summary>
        /// The free IPs of a room's VLAN (ip).
        /// </summary>
        public DataSet SelectCabinetVlanIP(string cRoom, string vlan)
        {
            return Query("tb_IP", "select * from tb_IP where cRoom=@p0 and ipVlan=@p1 and ipState='未使用' order by ip", cRoom, vlan);
        }

        /// <summary>
        /// The free IPs of a room, one row each.
        /// </summary>
        public DataSet selectIPkcsy(string cRoom)
        {
            return Query("tb_IP", "select ip from tb_IP where cRoom=@p0 and ipState='未使用' order by ip", cRoom);
        }

        /// <summary>
        /// Adds a company IP (the callers write the operation record).
        /// </summary>
        public int InsertIP(string ip, string cRoom, string vlan, string aID, string aName)
        {
            return Execute("insert into tb_IP(ip,cRoom,ipVlan,aID,aName) values(@p0,@p1,@p2,@p3,@p4)", ip, cRoom, vlan, aID, aName);
        }

        /// <summary>
        /// Moves a company IP to another room and VLAN (the callers write the operation record).
        /// </summary>
        public int UpdateIP(string ip, string cRoom, string vlan, string aID, string aName, DateTime date)
        {
            return Execute("update tb_IP set cRoom=@p1,ipVlan=@p2,aID=@p3,aName=@p4,ipUpdateDate=@p5 where ip=@p0", ip, cRoom, vlan, aID, aName, date);
        }

        /// <summary>
        /// Sets the state of a company IP ('未使用'/'禁用'), with the operation record.
        /// </summary>
        public int UpdateIP(string ip, string ipState, string aID, string aName, DateTime date)
        {
            return Transaction(
                Statement("update tb_IP set ipState=@p1,aID=@p2,aName=@p3,ipUpdateDate=@p4 where ip=@p0", ip, ipState, aID, aName, date),
                Operate("修改", "IP地址", ip + " " + ipState, aID, aName));
        }

        // ==== ICP filings (tb_IPYM) ====

        public DataSet SearchIPYM(int iID)
        {
            return Query("tb_IPYM", "select * from tb_IPYM where iID=@p0", iID);
        }

        public DataSet SearchIPYM(string iYuming)
        {
            return Query("tb_IPYM", "select * from tb_IPYM where iYuming=@p0", iYuming);
        }

        /// <summary>
        /// Adds the filing of domain iYuming (iName is its first source domain), with the
        /// operation record; 1 when added.
        /// </summary>
        public int InsertBeiAnPro(string iIP, string iYuming, string iLYuming, string wsShouye, string baState, string iCompany, string bState, string wsState, string iName, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_IPYM(iIP,iYuming,iLYuming,wsShouye,baState,iCompany,bState,wsState,iName,iType,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,'添加',@p9,@p10)",
                    iIP, iYuming, iLYuming, wsShouye, baState, iCompany, bState, wsState, iName, aID, aName),
                Operate("添加", "备案信息", iYuming, aID, aName));
        }

        /// <summary>
        /// Adds an imported filing (upload.aspx, which writes the operation record).
        /// </summary>
        public int InsertIP(string iIP, string iYuming, string iLYuming, string wsShouye, string baState, string iCompany, string bState, string wsState, string iName, string aName)
        {
            return Execute("insert into tb_IPYM(iIP,iYuming,iLYuming,wsShouye,baState,iCompany,bState,wsState,iName,iType,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,'导入',@p9)",
                iIP, iYuming, iLYuming, wsShouye, baState, iCompany, bState, wsState, iName, aName);
        }

        /// <summary>
        /// Adds an imported domain alone (upload.aspx).
        /// </summary>
        public int InsertIP(string iYuming, string aName)
        {
            return Execute("insert into tb_IPYM(iYuming,iType,aName) values(@p0,'导入',@p1)", iYuming, aName);
        }

        /// <summary>
        /// Changes the filing of domain iYuming from an import (upload.aspx).
        /// </summary>
        public int UpdateIP(string iIP, string iYuming, string iLYuming, string wsShouye, string baState, string iCompany, string bState, string wsState, string iName, string aName, DateTime date)
        {
            return Execute("update tb_IPYM set iIP=@p0,iLYuming=@p2,wsShouye=@p3,baState=@p4,iCompany=@p5,bState=@p6,wsState=@p7,iName=@p8,iType='导入',aName=@p9,iUpdateDate=@p10 where iYuming=@p1",
                iIP, iYuming, iLYuming, wsShouye, baState, iCompany, bState, wsState, iName, aName, date);
        }

        // ==== servers ====

        /// <summary>
        /// One server (columns in table order: [2] sPeizhi, [13] sMac, [14] sDaikuan …).
        /// </summary>
        public DataSet SelectServerSID(string sID)
        {
            return Query("tb_server", "select * from tb_server where sID=@p0", sID);
        }

        /// <summary>
        /// The server at a position ([0] = sID).
        /// </summary>
        public DataSet SelectServer(string cRoom, string cID, string mID)
        {
            return Query("tb_server", "select * from tb_server where cRoom=@p0 and cID=@p1 and mID=@p2", cRoom, cID, mID);
        }

        /// <summary>
        /// SearchServer's page of servers, records startIndex to endIndex (from 1), one row per
        /// server IP (s.* and sIP), ordered by sID. ServerSearchFilter gives the filters.
        /// </summary>
        public DataSet SelectServer(string type, string value, string sDaikuan, string cRoom, string cID, string sXingzhi, string sState, string sPeizhi, string zbxh, string cpuxh, string ncxh, string ncsl, string ypxh, string ypsl, int startIndex, int endIndex)
        {
            List<object> values = new List<object>();
            string where = ServerSearchFilter(type, value, sDaikuan, cRoom, cID, sXingzhi, sState, sPeizhi, zbxh, cpuxh, ncxh, ncsl, ypxh, ypsl, values);
            values.Add(Math.Max(startIndex - 1, 0));
            values.Add(Math.Max(endIndex - startIndex + 1, 0));
            return Query("tb_server", "select s.*,i.sIP from tb_server s left join tb_serverIP i on i.sID=s.sID" + where
                + " order by s.sID,i.siID limit @p" + (values.Count - 2) + ",@p" + (values.Count - 1), values.ToArray());
        }

        /// <summary>
        /// The where clause of SearchServer's fourteen filters over tb_server s (its values are
        /// added to values, numbered from values.Count). Placeholders filter nothing: "带宽", "机房",
        /// "机柜", "性质", "状态", "配置标准", "主板", "CPU", "内存", "硬盘", "数量" and an empty value.
        /// type says what value is: "IP地址" (an IP of the server), "服务器编号" (part of sID),
        /// "MAC地址", "备注", "用途" (part of sMac, sRemark, rUse).
        /// </summary>
        static string ServerSearchFilter(string type, string value, string sDaikuan, string cRoom, string cID, string sXingzhi, string sState, string sPeizhi, string zbxh, string cpuxh, string ncxh, string ncsl, string ypxh, string ypsl, List<object> values)
        {
            List<string> terms = new List<string>();
            Func<object, string> p = v => { values.Add(v); return "@p" + (values.Count - 1); };
            if (!string.IsNullOrEmpty(value))
            {
                switch (type)
                {
                    case "IP地址": terms.Add("exists(select 1 from tb_serverIP f where f.sID=s.sID and f.sIP=" + p(value) + ")"); break;
                    case "MAC地址": terms.Add("s.sMac like concat('%'," + p(value) + ",'%')"); break;
                    case "备注": terms.Add("s.sRemark like concat('%'," + p(value) + ",'%')"); break;
                    case "用途": terms.Add("s.rUse like concat('%'," + p(value) + ",'%')"); break;
                    default: terms.Add("s.sID like concat('%'," + p(value) + ",'%')"); break;
                }
            }
            if (sDaikuan != "带宽") terms.Add("s.sDaikuan=" + p(sDaikuan));
            if (cRoom != "机房") terms.Add("s.cRoom=" + p(cRoom));
            if (cID != "机柜") terms.Add("s.cID=" + p(cID));
            if (sXingzhi != "性质") terms.Add("s.sXingzhi=" + p(sXingzhi));
            if (sState != "状态") terms.Add("s.sState=" + p(sState));
            if (sPeizhi != "配置标准") terms.Add("s.sPeizhi=" + p(sPeizhi));
            string[,] parts = { { "主板", zbxh, "数量" }, { "CPU", cpuxh, "数量" }, { "内存", ncxh, ncsl }, { "硬盘", ypxh, ypsl } };
            for (int i = 0; i < parts.GetLength(0); i++)
            {
                string model = parts[i, 1] != parts[i, 0] ? " and c.pXinghao=" + p(parts[i, 1]) : "";
                string count = parts[i, 2] != "数量" ? " and c.cNum=" + p(parts[i, 2]) : "";
                if (model != "" || count != "")
                {
                    terms.Add("exists(select 1 from tb_spCondition c where c.sID=s.sID and c.pType=" + p(parts[i, 0]) + model + count + ")");
                }
            }
            return terms.Count == 0 ? "" : " where " + string.Join(" and ", terms.ToArray());
        }

        /// <summary>
        /// The highest server number, among servers and hosting requests, that starts with the
        /// room head (given by room name or by the head itself); [0] = sID.
        /// </summary>
        public DataSet SelectServerSbh(string head)
        {
            return Query("tb_server", "select s.sID from (select sID from tb_server union select sID from tb_trustShip) s join tb_mRoom r on s.sID like concat(r.sIDhead,'%') where r.cRoom=@p0 or r.sIDhead=@p0 order by s.sID desc limit 1", head);
        }

        /// <summary>
        /// Sets a server's state and claim state (the callers write the operation record).
        /// </summary>
        public int UpdateServerState2(string sID, string sState, string aID, string aName, DateTime date, string sLockState)
        {
            return Execute("update tb_server set sState=@p1,sLockState=@p2 where sID=@p0", sID, sState, sLockState);
        }

        /// <summary>
        /// A server's IPs ([2] = sIP).
        /// </summary>
        public DataSet SearchIPserverbySID(string sID)
        {
            return Query("tb_serverIP", "select * from tb_serverIP where sID=@p0 order by siID", sID);
        }

        /// <summary>
        /// The parts of a type fitted in a server ([3] pXinghao, [4] cNum).
        /// </summary>
        public DataSet SearchPeijianUse(string sID, string pType)
        {
            return Query("tb_spCondition", "select * from tb_spCondition where sID=@p0 and pType=@p1 order by scID", sID, pType);
        }

        public DataSet SearchPeijianUse(string sID, string pType, string pXinghao)
        {
            return Query("tb_spCondition", "select * from tb_spCondition where sID=@p0 and pType=@p1 and pXinghao=@p2 order by scID", sID, pType, pXinghao);
        }

        /// <summary>
        /// The deleted server sID, its latest record first ([2] … [28], see tb_serverRecord).
        /// </summary>
        public DataSet SearchServerRecordBysID(string sID)
        {
            return Query("tb_serverRecord", "select * from tb_serverRecord where sID=@p0 order by srID desc", sID);
        }

        public DataSet SearchServerYT()
        {
            return Query("tb_serverYT", "select * from tb_serverYT order by ytID");
        }

        /// <summary>
        /// One server use ([2] = rJiankong).
        /// </summary>
        public DataSet SearchServerYT(string rUse)
        {
            return Query("tb_serverYT", "select * from tb_serverYT where rUse=@p0", rUse);
        }

        public DataSet SearchSPwd(string sID)
        {
            return Query("tb_sPassword", "select * from tb_sPassword where sID=@p0", sID);
        }

        /// <summary>
        /// Every hosting request, the latest first (key tID).
        /// </summary>
        public DataSet SelectServerApply()
        {
            return Query("tb_trustShip", "select * from tb_trustShip order by tID desc");
        }

        /// <summary>
        /// The hosting requests of server sID, the latest first.
        /// </summary>
        public DataSet SelectServerApply(string sID)
        {
            return Query("tb_trustShip", "select * from tb_trustShip where sID=@p0 order by tID desc", sID);
        }

        public DataSet SelectServerApplyBySID(string sID)
        {
            return Query("tb_trustShip", "select * from tb_trustShip where sID=@p0 order by tID desc", sID);
        }

        // ==== standard plans and parts ====

        public DataSet SearchBZpeizhi()
        {
            return Query("tb_BZpeizhi", "select * from tb_BZpeizhi order by bID");
        }

        /// <summary>
        /// One plan ([2] … [15] model/count pairs: case, board, power, CPU, fan, memory, disk).
        /// </summary>
        public DataSet SearchBZpeizhi(string bPeizhi)
        {
            return Query("tb_BZpeizhi", "select * from tb_BZpeizhi where bPeizhi=@p0", bPeizhi);
        }

        /// <summary>
        /// Every room's stock of every part model ([5] = pNotUse).
        /// </summary>
        public DataSet SearchPeijian()
        {
            return Query("tb_peijian", "select * from tb_peijian order by cRoom,pType,pXinghao");
        }

        /// <summary>
        /// The models of a part type in stock anywhere, each once (pXinghao).
        /// </summary>
        public DataSet SearchPeijian(string pType)
        {
            return Query("tb_peijian", "select distinct pXinghao from tb_peijian where pType=@p0 order by pXinghao", pType);
        }

        public DataSet SearchPeijian(string cRoom, string pType)
        {
            return Query("tb_peijian", "select * from tb_peijian where cRoom=@p0 and pType=@p1 order by pXinghao", cRoom, pType);
        }

        public DataSet SearchPeijian(string cRoom, string pType, string pXinghao)
        {
            return Query("tb_peijian", "select * from tb_peijian where cRoom=@p0 and pType=@p1 and pXinghao=@p2", cRoom, pType, pXinghao);
        }

        public DataSet SelectPJxh()
        {
            return Query("tb_pjXinghao", "select * from tb_pjXinghao order by pType,pXinghao");
        }

        public DataSet SelectPJxh(string pType)
        {
            return Query("tb_pjXinghao", "select * from tb_pjXinghao where pType=@p0 order by pXinghao", pType);
        }

        /// <summary>
        /// One part model ([6] = pDaxiao).
        /// </summary>
        public DataSet SelectPJxh(string pType, string pXinghao)
        {
            return Query("tb_pjXinghao", "select * from tb_pjXinghao where pType=@p0 and pXinghao=@p1", pType, pXinghao);
        }

        public DataSet SelectPJxh00(string pType, string pXinghao)
        {
            return Query("tb_pjXinghao", "select * from tb_pjXinghao where pType=@p0 and pXinghao=@p1", pType, pXinghao);
        }

        // ==== products ====

        public DataSet SearchProduct(int productID)
        {
            return Query("tb_products", "select * from tb_products where productID=@p0", productID);
        }

        /// <summary>
        /// The products found by SearchProduct's filters. type says which column value searches
        /// ("产品名称" pName, "产品编号" productID, "产品备注" pRemarks); an empty value and the first
        /// items "产品类型", "产品配置", "机房", "产品状态" filter nothing.
        /// </summary>
        public DataSet SearchProduct(string type, string value, string pType, string pCfg, string pRoom, string pState)
        {
            string column;
            switch (type)
            {
                case "产品编号": column = "productID"; break;
                case "产品备注": column = "pRemarks"; break;
                default: column = "pName"; break;
            }
            return Query("tb_products", "select * from tb_products where (@p0='' or " + column + " like concat('%',@p0,'%')) and (@p1='产品类型' or pType=@p1) and (@p2='产品配置' or pCfg=@p2) and (@p3='机房' or pRoom=@p3) and (@p4='产品状态' or pState=@p4) order by productID desc",
                value ?? "", pType, pCfg, pRoom, pState);
        }

        /// <summary>
        /// How many of the rented product productID the parts in stock of its room (tb_peijian,
        /// pNotUse) can still build.
        /// </summary>
        public int selectProductNum(int productID)
        {
            object n = Scalar("select min(floor(ifnull(k.pNotUse,0)/x.n)) from ("
                + "select '机箱' t,pBox m,pBoxNum n,pRoom r from tb_products where productID=@p0"
                + " union all select '电源',pPower,pPowerNum,pRoom from tb_products where productID=@p0"
                + " union all select '主板',pMainBoard,pMainBoardNum,pRoom from tb_products where productID=@p0"
                + " union all select 'CPU',pCPU,pCPUNum,pRoom from tb_products where productID=@p0"
                + " union all select 'CPU散热风扇',pCPUFan,pCPUFanNum,pRoom from tb_products where productID=@p0"
                + " union all select '内存',pMemory,pMemoryNum,pRoom from tb_products where productID=@p0"
                + " union all select '硬盘',pHD,pHDNum,pRoom from tb_products where productID=@p0"
                + ") x left join tb_peijian k on k.cRoom=x.r and k.pType=x.t and k.pXinghao=x.m where x.n>0", productID);
            return n == null || n is DBNull ? 0 : Convert.ToInt32(n);
        }

        /// <summary>
        /// Page pageIndex (from 0) of pageSize products on sale, of type pType ("" any), with the
        /// count of them all in column total.
        /// </summary>
        public DataSet selectProducts(int pageIndex, int pageSize, string pType)
        {
            return Query("tb_products", "select p.*,(select count(*) from tb_products where pState='上架' and (@p0='' or pType=@p0)) as total from tb_products p where p.pState='上架' and (@p0='' or p.pType=@p0) order by p.productID desc limit @p1,@p2",
                pType ?? "", pageIndex * pageSize, pageSize);
        }

        /// <summary>
        /// The customers' products that aID sees (key sID): his own, those of the customers he
        /// brought in or sold to, every one for an administrator. Customer aID, his name uName.
        /// </summary>
        public DataSet selectProducts(string aID)
        {
            return Query("tb_userProduct", "select up.*,p.pName,p.pRoom,p.pPriceAllot,a.aName as uName from tb_userProduct up join tb_products p on p.productID=up.productID join tb_admin a on a.aID=up.aID"
                + " where up.aID=@p0 or up.oID=@p0 or a.oID=@p0 or exists(select 1 from tb_admin m where m.aID=@p0 and m.aLimitBelong='管理员') order by up.expiryDay", aID);
        }

        /// <summary>
        /// One customer's product (sID, state, ips, uTradePrice, buyDate, expiryDay).
        /// </summary>
        public DataSet selectuProductByID(int uProductID)
        {
            return Query("tb_userProduct", "select * from tb_userProduct where uProductID=@p0", uProductID);
        }

        /// <summary>
        /// The customer's product of server sID, the latest first, with its product's pName,
        /// pMainBoard, pRoom, pPriceAllot and the customer's aID and aName; none for no server ('').
        /// </summary>
        public DataSet SelectuProductByID(string sID)
        {
            return Query("tb_userProduct", "select up.*,p.pName,p.pMainBoard,p.pRoom,p.pPriceAllot,p.pCfg,p.pIP,a.aName from tb_userProduct up join tb_products p on p.productID=up.productID left join tb_admin a on a.aID=up.aID where up.sID=@p0 and up.sID<>'' order by up.uProductID desc", sID);
        }

        /// <summary>
        /// The names of the extra-term and IP prices, each once (proApName, with the first id).
        /// </summary>
        public DataSet getAllApendPro()
        {
            return Query("tb_apendProduct", "select min(id) as id,proApName from tb_apendProduct group by proApName order by proApName");
        }

        /// <summary>
        /// The prices named proApName ("" all): proApPrice, proApPrimePrice, proTlimit.
        /// </summary>
        public DataSet getAllApendPro(string proApName)
        {
            return Query("tb_apendProduct", "select * from tb_apendProduct where @p0='' or proApName=@p0 order by proApName,id", proApName ?? "");
        }

        /// <summary>
        /// Adds a price for the term proTlimit ("12个月") of proApName, with the operation record.
        /// </summary>
        public int insertApendPro(string proApName, string proApPrice, string proApPrimePrice, string proTlimit, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_apendProduct(proApName,proApPrice,proApPrimePrice,proTlimit,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5)", proApName, proApPrice, proApPrimePrice, proTlimit, aID, aName),
                Operate("添加", "附加产品", proApName + " " + proTlimit + " " + proApPrice, aID, aName));
        }

        // ==== orders ====

        public DataSet searchOrderList(int orderID)
        {
            return Query("tb_productOrders", "select * from tb_productOrders where orderID=@p0", orderID);
        }

        /// <summary>
        /// The orders found by orderRecord's filters. type says which column value searches
        /// ("订单编号" orderNum, "服务器编号" sID, "客户帐号" uID, "下单人" aID); an empty value and
        /// the first items "查询方式", "订单状态" filter nothing.
        /// </summary>
        public DataSet searchOrderList(string type, string value, string orderState)
        {
            return Query("tb_productOrders", "select * from tb_productOrders where " + OrderSearchColumn(type, value) + " and (@p1='订单状态' or orderState=@p1) order by orderID desc", value ?? "", orderState);
        }

        /// <summary>
        /// The same for the salesman aID: the orders he placed and those of his customers.
        /// </summary>
        public DataSet searchOrderList(string type, string value, string orderState, string aID)
        {
            return Query("tb_productOrders", "select * from tb_productOrders where " + OrderSearchColumn(type, value) + " and (@p1='订单状态' or orderState=@p1)"
                + " and (aID=@p2 or uID in (select aID from tb_admin where oID=@p2)) order by orderID desc", value ?? "", orderState, aID);
        }

        static string OrderSearchColumn(string type, string value)
        {
            switch (string.IsNullOrEmpty(value) ? "" : type)
            {
                case "订单编号": return "orderNum like concat('%',@p0,'%')";
                case "服务器编号": return "sID like concat('%',@p0,'%')";
                case "客户帐号": return "uID like concat('%',@p0,'%')";
                case "下单人": return "aID like concat('%',@p0,'%')";
                default: return "@p0=@p0";
            }
        }

        /// <summary>
        /// aID claims (Serverlock) or reserves (Buy_OrderManage) the claimable server sID for uID
        /// as a pending order of product productID: the order, the claim record and the server's
        /// claim state '锁定', with the operation record. 0 when done, 1 when the server is not
        /// claimable ('领取') or there is no such product.
        /// </summary>
        public int newOrder_s(string productID, string sID, string uID, string aID, string aName)
        {
            return ClaimServer(productID, sID, uID, aID, aName, null, null, null, null);
        }

        /// <summary>
        /// The customer aID orders server sID of product productID (FreeServer) at price, with ipNum
        /// IPs ("2个") for the term sDate ("1个月"); oType "订购的". As the five-argument form.
        /// </summary>
        public int newOrder_s(string productID, string sID, string uID, string aID, string aName, int price, string ipNum, string oType, string sDate)
        {
            return ClaimServer(productID, sID, uID, aID, aName, price, ipNum, oType, sDate);
        }

        static int ClaimServer(string productID, string sID, string uID, string aID, string aName, int? price, string ipNum, string oType, string sDate)
        {
            if (Convert.ToInt32(Scalar("select count(*) from tb_server s join tb_products p on p.productID=@p1 where s.sID=@p0 and s.sLockState='领取'", sID, productID)) == 0)
            {
                return 1;
            }
            Transaction(
                Statement("insert into tb_productOrders(orderNum,productID,sID,uID,oPrice,sDate,ipNum,oType,pType,pCfg,pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum,pRoom,pTable,pTableHeight,aID,aName)"
                    + " select @p0,productID,@p1,@p2,ifnull(@p3,pPrice),ifnull(@p4,pPriceAllot),ifnull(@p5,pIP),@p6,pType,pCfg,pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum,pRoom,pTable,pTableHeight,@p7,@p8 from tb_products where productID=@p9",
                    DateTime.Now.ToString("yyyyMMddHHmmss") + sID, sID, uID, price, sDate, ipNum, oType, aID, aName, productID),
                Statement("insert into tb_sLock(sID,oID,oName) values(@p0,@p1,@p2)", sID, aID, aName),
                Statement("update tb_server set sLockState='锁定' where sID=@p0", sID),
                Operate("添加", "订单", "产品:" + productID + " 服务器:" + sID + " 客户:" + uID, aID, aName));
            return 0;
        }

        /// <summary>
        /// The salesman aID submits the pending order orderID of his customer uID at the trade
        /// price tPrice, with the operation record; 0 when submitted, 1 when it is not pending.
        /// </summary>
        public int newOrder_s(string pOrderID, string orderID, string tPrice, string uID, string aID, string aName)
        {
            if (Convert.ToInt32(Scalar("select count(*) from tb_productOrders where orderID=@p0 and orderState='待处理'", orderID)) == 0)
            {
                return 1;
            }
            return Transaction(
                Statement("update tb_productOrders set tPrice=@p1,uID=@p2 where orderID=@p0 and orderState='待处理'", orderID, tPrice, uID),
                Operate("修改", "订单", "订单:" + orderID + " 客户:" + uID + " 交易价格:" + tPrice, aID, aName)) == 1 ? 0 : 1;
        }
    }
}
