using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace cylatro
{
    /// <summary>
    /// Customer self-service: the products on sale, buying and reserving them, the customers'
    /// products, orders, servers and filings, and the IPs and rack positions of their servers.
    /// </summary>
    public partial class Operation
    {
        /// <summary>
        /// The IP products on sale.
        /// </summary>
        public DataSet loadIP()
        {
            return Query("tb_products", "select * from tb_products where pType='IP' and pState='上架' order by productID");
        }

        /// <summary>
        /// The product pID while it is on sale (no row once it is taken off sale).
        /// </summary>
        public DataSet SelectProductByID(string pID)
        {
            return Query("tb_products", "select * from tb_products where productID=@p0 and pState='上架'", pID);
        }

        /// <summary>
        /// The products on sale whose room, bandwidth and name contain the words given (null or
        /// empty for any): the search BuyProduct keeps in Session bpType, bpDk, bpName.
        /// </summary>
        public DataSet SearchBuyProduct(string room, string bandwidth, string name)
        {
            return Query("tb_products", "select * from tb_products where pState='上架' and ifnull(pRoom,'') like concat('%',@p0,'%') and ifnull(pTable,'') like concat('%',@p1,'%') and pName like concat('%',@p2,'%') order by productID",
                room ?? "", bandwidth ?? "", name ?? "");
        }

        /// <summary>
        /// The parts of product productID in pairs of columns: a part model, then how many of it.
        /// </summary>
        public DataSet selectProductStore(string productID)
        {
            return Query("tb_products", "select pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum from tb_products where productID=@p0", productID);
        }

        /// <summary>
        /// The stock (pTotal, pUse) of part model in room.
        /// </summary>
        public DataSet selectPeiJian(string model, string room)
        {
            return Query("tb_peijian", "select * from tb_peijian where pXinghao=@p0 and cRoom=@p1", model, room);
        }

        /// <summary>
        /// The free servers of product pID: its plan in its room, neither in use nor claimed.
        /// </summary>
        public DataSet getProdictAndServer(string pID)
        {
            return Query("tb_server", "select s.* from tb_server s join tb_products p on s.sPeizhi=p.pCfg and s.cRoom=p.pRoom where p.productID=@p0 and s.sState='空闲' and s.sLockState='领取' order by s.sID", pID);
        }

        public DataSet getAllApendProByID(string id)
        {
            return Query("tb_apendProduct", "select * from tb_apendProduct where id=@p0", id);
        }

        /// <summary>
        /// Months of a term ("3个月", "1年", "半年"); 1 when it names none.
        /// </summary>
        static int Months(string term)
        {
            term = term ?? "";
            if (term.Contains("半年"))
            {
                return 6;
            }
            Match n = Regex.Match(term, "[0-9]+");
            return (n.Success ? Convert.ToInt32(n.Value) : 1) * (term.Contains("年") ? 12 : 1);
        }

        /// <summary>
        /// Gives customer user product productID (on sale) for price: takes the price from his
        /// balance, records it in the finance records ("购买产品:productID"), and adds his product
        /// for the product's term with its IPs to configure; with a server sID (free), also the
        /// server. The IPs left of an IP product are its state. 0 when bought, -1 when his balance
        /// is short, 1 when there is no such customer, product or free server.
        /// </summary>
        static int Purchase(string user, int productID, int price, string sID, string oID, string oName)
        {
            DataTable p = Query("tb_products", "select pType,pPriceAllot,pIP from tb_products where productID=@p0 and pState='上架'", productID).Tables[0];
            object money = Scalar("select uMoney from tb_userDetails where aID=@p0", user);
            if (p.Rows.Count == 0 || money == null || (sID != null && Convert.ToInt32(Scalar("select count(*) from tb_server where sID=@p0 and sState='空闲'", sID)) == 0))
            {
                return 1;
            }
            if (Convert.ToInt32(money) < price)
            {
                return -1;
            }
            string type = p.Rows[0]["pType"].ToString();
            Match n = Regex.Match(p.Rows[0]["pIP"].ToString(), "[0-9]+");
            int ips = n.Success ? Convert.ToInt32(n.Value) : 0;
            Transaction(
                Statement("update tb_userDetails set uMoney=uMoney-@p1 where aID=@p0", user, price),
                Statement("insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason,sID,aID,aName) select aID,'出款',@p1,uMoney,concat('购买产品:',@p2),@p3,@p4,@p5 from tb_userDetails where aID=@p0", user, price, productID, sID, oID, oName),
                Statement("insert into tb_userProduct(productID,aID,sID,pType,state,ips,uTradePrice,expiryDay,oID,oName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,date_add(now(),interval @p7 month),@p8,@p9)",
                    productID, user, sID, type, type.ToUpper() == "IP" ? ips.ToString() : "未使用", ips, price, Months(p.Rows[0]["pPriceAllot"].ToString()), oID, oName),
                Statement("insert into tb_userServer(sID,aID) select @p0,@p1 from dual where @p0 is not null", sID, user),
                Statement("update tb_server set sState='使用',sLockState='---' where sID=@p0", sID));
            return 0;
        }

        static string AccountName(string aID)
        {
            return Convert.ToString(Scalar("select aName from tb_admin where aID=@p0", aID));
        }

        /// <summary>
        /// Customer uid buys IP product productID for price (see Purchase).
        /// </summary>
        public int buyIP(int productID, string uid, int price)
        {
            return Purchase(uid, productID, price, null, uid, AccountName(uid));
        }

        /// <summary>
        /// Customer uid buys hosting product productID at its price (see Purchase).
        /// </summary>
        public int buyTG(string uid, int productID)
        {
            return Purchase(uid, productID, Convert.ToInt32(Scalar("select pPrice from tb_products where productID=@p0", productID) ?? 0), null, uid, AccountName(uid));
        }

        /// <summary>
        /// Customer aID buys free server sID of rental product pID for price, sold by aID2/aName
        /// (see Purchase; the term is the product's).
        /// </summary>
        public int buy_server(string pPriceAllot, string sID, string aID, string aID2, string aName, string price, string pID)
        {
            return Purchase(aID, Convert.ToInt32(pID), Convert.ToInt32(price), sID, aID2, aName);
        }

        static string OrderNum()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// A pending order of customer uid for rental product productID at price, with the parts
        /// of the product as they are now; 0 when placed.
        /// </summary>
        public int newOrder(int productID, int price, string pType, string pCfg, string pBox, int pBoxNum, string pPower, int pPowerNum, string pMainBoard, int pMainBoardNum,
            string pCPU, int pCPUNum, string pCPUFan, int pCPUFanNum, string pMemory, int pMemoryNum, string pHD, int pHDNum, string pRoom, string pTable, string pTableHeight, string uid)
        {
            return Execute("insert into tb_productOrders(orderNum,productID,uID,oPrice,sDate,pType,pCfg,pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum,pRoom,pTable,pTableHeight,aID,aName) " +
                "select @p0,@p1,aID,@p2,(select pPriceAllot from tb_products where productID=@p1),@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,aID,aName from tb_admin where aID=@p22",
                OrderNum(), productID, price, pType, pCfg, pBox, pBoxNum, pPower, pPowerNum, pMainBoard, pMainBoardNum, pCPU, pCPUNum, pCPUFan, pCPUFanNum, pMemory, pMemoryNum, pHD, pHDNum, pRoom, pTable, pTableHeight, uid) == 1 ? 0 : 1;
        }

        /// <summary>
        /// A pending order (a reservation) of customer uid for product productID (on sale) at its
        /// price; 0 when placed.
        /// </summary>
        public int newUserOrder(int productID, string uid)
        {
            return Execute("insert into tb_productOrders(orderNum,productID,uID,oPrice,sDate,pType,pCfg,pBox,pBoxNum,pPower,pPowerNum,pMainBoard,pMainBoardNum,pCPU,pCPUNum,pCPUFan,pCPUFanNum,pMemory,pMemoryNum,pHD,pHDNum,pRoom,pTable,pTableHeight,aID,aName) " +
                "select @p0,p.productID,a.aID,p.pPrice,p.pPriceAllot,p.pType,p.pCfg,p.pBox,p.pBoxNum,p.pPower,p.pPowerNum,p.pMainBoard,p.pMainBoardNum,p.pCPU,p.pCPUNum,p.pCPUFan,p.pCPUFanNum,p.pMemory,p.pMemoryNum,p.pHD,p.pHDNum,p.pRoom,p.pTable,p.pTableHeight,a.aID,a.aName " +
                "from tb_products p join tb_admin a on a.aID=@p2 where p.productID=@p1 and p.pState='上架'", OrderNum(), productID, uid) == 1 ? 0 : 1;
        }

        /// <summary>
        /// The orders of customer aID, the newest first.
        /// </summary>
        public DataSet SelectUserOrders(string aID)
        {
            return Query("tb_productOrders", "select * from tb_productOrders where uID=@p0 order by orderID desc", aID);
        }

        /// <summary>
        /// The products customer aID bought, with their names, the newest first.
        /// </summary>
        public DataSet SelectUserProducts(string aID)
        {
            return Query("tb_userProduct", "select u.*,p.pName from tb_userProduct u join tb_products p on p.productID=u.productID where u.aID=@p0 order by u.uProductID desc", aID);
        }

        /// <summary>
        /// The filings customer aID applied for.
        /// </summary>
        public DataSet SelectUserBeiAn(string aID)
        {
            return Query("tb_IPYM", "select * from tb_IPYM where aID=@p0 order by iID desc", aID);
        }

        public DataSet SelectServerBySID(string sID)
        {
            return Query("tb_server", "select * from tb_server where sID=@p0", sID);
        }

        /// <summary>
        /// The servers of customer aID.
        /// </summary>
        public DataSet SelectServerByUserID(string aID)
        {
            return Query("tb_server", "select distinct s.* from tb_server s join tb_userServer u on u.sID=s.sID where u.aID=@p0 order by s.sID", aID);
        }

        /// <summary>
        /// 0 when server sID is linked to a customer, 1 when not.
        /// </summary>
        public int slecteUserServerIDT(string sID)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_userServer where sID=@p0", sID)) > 0 ? 0 : 1;
        }

        public int InsertUserServer(string sID, string aID)
        {
            return Execute("insert into tb_userServer(sID,aID) values(@p0,@p1)", sID, aID);
        }

        /// <summary>
        /// Records server sID in use at its rack position (cRoom, cID, mID); a server already
        /// recorded is moved there and its old unit freed. Both cabinets' counts follow.
        /// </summary>
        public int InsertServer(string sID, string sXingzhi, string sPeizhi, string mHeight, string cRoom, string cID, string mID, string sRemark, string sMac, string aID, string aName)
        {
            var s = new List<(string sql, object[] values)>();
            s.Add(Statement("insert into tb_server(sID,sXingzhi,sPeizhi,mHeight,cRoom,cID,mID,sRemark,sMac,aID,aName,sState,sLockState) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,'使用','---') " +
                "on duplicate key update cRoom=@p4,cID=@p5,mID=@p6,sState='使用',sLockState='---'", sID, sXingzhi, sPeizhi, mHeight, cRoom, cID, mID, sRemark, sMac, aID, aName));
            foreach (DataRow old in Query("tb_server", "select cRoom,cID,mID from tb_server where sID=@p0", sID).Tables[0].Rows)
            {
                s.Add(Unit(old["cRoom"].ToString(), old["cID"].ToString(), old["mID"].ToString(), "未使用"));
                s.Add(CabinetCount(old["cRoom"].ToString(), old["cID"].ToString()));
            }
            s.Add(Unit(cRoom, cID, mID, "已使用"));
            s.Add(CabinetCount(cRoom, cID));
            return Transaction(s);
        }

        /// <summary>
        /// The IPs (sIP) of server sID.
        /// </summary>
        public DataSet selectIPBySID(string sID)
        {
            return Query("tb_serverIP", "select * from tb_serverIP where sID=@p0 order by siID", sID);
        }

        /// <summary>
        /// The IPs of the servers of customer aID: sID, sIP, and display/value for a list.
        /// </summary>
        public DataSet selectUserServerIP(string aID)
        {
            return Query("tb_serverIP", "select i.sID,i.sIP,i.siDate,concat(i.sIP,' (',i.sID,')') as display,i.sIP as value from tb_serverIP i join tb_userServer u on u.sID=i.sID where u.aID=@p0 order by i.sID,i.siID", aID);
        }

        /// <summary>
        /// The position dcID of place mID in cabinet cID.
        /// </summary>
        public DataSet selectPosition(string cID, string mID)
        {
            return Query("tb_DetailsCabinet", "select * from tb_DetailsCabinet where cID=@p0 and mID=@p1", cID, mID);
        }

        const string FreeIPsOfPosition = "(select count(*) from tb_IP i where i.cRoom=d.cRoom and i.ipVlan=d.vlan and i.ipState='未使用')";

        /// <summary>
        /// The cabinets (cID) of room with a free position whose VLAN has ip free IPs.
        /// </summary>
        public DataSet SelectTableByRoom(string room, int ip)
        {
            return Query("tb_DetailsCabinet", "select distinct d.cID from tb_DetailsCabinet d where d.cRoom=@p0 and d.dcState='未使用' and " + FreeIPsOfPosition + ">=@p1 order by d.cID", room, ip);
        }

        /// <summary>
        /// The free positions (mID, dcID) of cabinet cID in room whose VLAN has ip free IPs.
        /// </summary>
        public DataSet SelectTablePName(string cID, string room, int ip)
        {
            return Query("tb_DetailsCabinet", "select d.mID,d.dcID from tb_DetailsCabinet d where d.cID=@p0 and d.cRoom=@p1 and d.dcState='未使用' and " + FreeIPsOfPosition + ">=@p2 order by d.mID", cID, room, ip);
        }

        public DataSet SelectVlan(string dcID)
        {
            return Query("tb_DetailsCabinet", "select vlan from tb_DetailsCabinet where dcID=@p0", dcID);
        }

        /// <summary>
        /// The free IPs (IP) of vlan in room.
        /// </summary>
        public DataSet SelectUnUseIP(string room, string vlan)
        {
            return Query("tb_IP", "select ip as IP from tb_IP where cRoom=@p0 and ipVlan=@p1 and ipState='未使用' order by ip", room, vlan);
        }

        /// <summary>
        /// Gives free ip to server sID at position (cID, mID) of the ip's room as one of the IPs of
        /// customer product uProductID, which is in use once it has none left to configure. -1 when
        /// ip is not free.
        /// </summary>
        public int newServerIP(string ip, string aID, string sID, string cID, string mID, string uProductID)
        {
            if (Execute("update tb_IP set ipState='已使用',ipUpdateDate=now() where ip=@p0 and ipState='未使用'", ip) == 0)
            {
                return -1;
            }
            Transaction(
                Statement("insert into tb_serverIP(sID,sIP,aID) values(@p0,@p1,@p2)", sID, ip, aID),
                Statement("update tb_DetailsCabinet set dcState='已使用' where cID=@p0 and mID=@p1 and cRoom=(select cRoom from tb_IP where ip=@p2)", cID, mID, ip),
                Statement("update tb_userProduct set ips=greatest(ips-1,0),state=if(ips=0,'已使用',state) where uProductID=@p0", uProductID));
            return 0;
        }

        /// <summary>
        /// Gives the IPs ("ip1,ip2") of IP product uPID to server sID of customer aID; the product's
        /// state is the number of its IPs left. 0 when given, -1 when one of them is not free.
        /// </summary>
        public int ConfigServerIP(string sID, string ips, string aID, string uPID)
        {
            string[] list = ips.Split(',');
            foreach (string ip in list)
            {
                if (Convert.ToInt32(Scalar("select count(*) from tb_IP where ip=@p0 and ipState='未使用'", ip)) == 0)
                {
                    return -1;
                }
            }
            foreach (string ip in list)
            {
                Transaction(
                    Statement("update tb_IP set ipState='已使用',ipUpdateDate=now() where ip=@p0", ip),
                    Statement("insert into tb_serverIP(sID,sIP,aID) values(@p0,@p1,@p2)", sID, ip, aID));
            }
            Execute("update tb_userProduct set state=greatest(cast(state as signed)-@p1,0),ips=greatest(ips-@p1,0) where uProductID=@p0", uPID, list.Length);
            return 0;
        }
    }
}
