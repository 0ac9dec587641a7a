using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace cylatro
{
    /// <summary>
    /// System settings, sign-in and operation records, deleted servers, orders and finance.
    /// </summary>
    public partial class Operation
    {
        public DataSet selectSMS()
        {
            return Query("tb_SMS", "select * from tb_SMS");
        }

        /// <summary>
        /// Saves the SMS gateway account; 0 when saved.
        /// </summary>
        public int setSMS(string user, string md5)
        {
            return Execute("update tb_SMS set SMSUserName=@p0,SMSMD5=@p1", user, md5) == 1 ? 0 : 1;
        }

        /// <summary>
        /// Saves the mail account; 0 when saved.
        /// </summary>
        public int setEmail(string host, string account, string pwd, string from)
        {
            return Execute("update tb_email set eHost=@p0,eAccount=@p1,ePwd=@p2,eFrom=@p3", host, account, pwd, from) == 1 ? 0 : 1;
        }

        /// <summary>
        /// Saves the site settings, with the operation record; 1 when saved.
        /// </summary>
        public int updateSystemSet(string sName, string sUrl, string cUrl, string recordID, string sDateAllot, string adminID, string adminName)
        {
            return Transaction(
                Statement("update tb_systemSet set sName=@p0,sUrl=@p1,cUrl=@p2,recordID=@p3,sDateAllot=@p4", sName, sUrl, cUrl, recordID, sDateAllot),
                Operate("修改", "系统设置", sName + " " + sUrl + " " + cUrl + " " + recordID + " " + sDateAllot, adminID, adminName));
        }

        public DataSet getYanzhengT()
        {
            return Query("tb_yanzheng", "select * from tb_yanzheng");
        }

        public int updateYanzheng(string yType, string adminID)
        {
            return Execute("update tb_yanzheng set yType=@p0,aID=@p1,yDate=now()", yType, adminID);
        }

        /// <summary>
        /// Days in a period of the date lists ("一周内", "一个月前" …); -1 for any other text ("不限").
        /// </summary>
        static int RecordDays(string period)
        {
            switch ((period ?? "").TrimEnd('内', '前'))
            {
                case "一天": return 1;
                case "一周": return 7;
                case "一个月": return 30;
                case "三个月": return 90;
                case "半年": return 182;
                case "一年": return 365;
                default: return -1;
            }
        }

        /// <summary>
        /// Sign-in records, the newest first: those whose field searchType contains searchValue when
        /// search is set, and those from sDate to eDate (either may be empty) when searchDate is set.
        /// </summary>
        public DataSet SearchLoginRecord(bool search, string searchType, string searchValue, bool searchDate, string sDate, string eDate)
        {
            string column;
            switch (searchType)
            {
                case "姓名": column = "aName"; break;
                case "类别": column = "aLimitBelong"; break;
                case "IP地址": column = "lIP"; break;
                default: column = "aID"; break;
            }
            return Query("tb_loginRecord", "select lID,aID,aName,aLimitBelong,lIP,lDate from tb_loginRecord where (@p0=0 or " + column + " like concat('%',@p1,'%')) and (@p2=0 or ((@p3='' or lDate>=@p3) and (@p4='' or lDate<date_add(@p4,interval 1 day)))) order by lDate desc",
                search, searchValue ?? "", searchDate, sDate ?? "", eDate ?? "");
        }

        public int DeleteLoginRecord(int lID)
        {
            return Execute("delete from tb_loginRecord where lID=@p0", lID);
        }

        /// <summary>
        /// Deletes the sign-in records older than the period date ("一个月前" …).
        /// </summary>
        public int deleteLoginRecord(string date)
        {
            return Execute("delete from tb_loginRecord where @p0>0 and lDate<date_sub(now(),interval @p0 day)", RecordDays(date));
        }

        public int deleteOperate(int oID)
        {
            return Execute("delete from tb_operate where oID=@p0", oID);
        }

        /// <summary>
        /// Deletes the operation records older than the period date ("一个月前" …).
        /// </summary>
        public int deleteOperate(string date)
        {
            return Execute("delete from tb_operate where @p0>0 and oDate<date_sub(now(),interval @p0 day)", RecordDays(date));
        }

        /// <summary>
        /// Operation records, the newest first, by the filters RecordAdmin/SearchOperate keeps in
        /// Session operate* (each null for any): type, content type, the account or name of the
        /// operator, a period ("一周内" …), words of the content, and a day (of a sign-in).
        /// </summary>
        public DataSet SearchOperate(string oType, string cType, string aName, string oDate, string content, string lDate)
        {
            return Query("tb_operate", "select oID,oType,cType,oContent,aID,aName,oDate from tb_operate where (@p0='' or oType=@p0) and (@p1='' or cType=@p1) and (@p2='' or aID=@p2 or aName=@p2) and (@p3<0 or oDate>=date_sub(now(),interval @p3 day)) and (@p4='' or oContent like concat('%',@p4,'%')) and (@p5='' or date(oDate)=date(@p5)) order by oDate desc",
                oType ?? "", cType ?? "", aName ?? "", RecordDays(oDate), content ?? "", lDate ?? "");
        }

        /// <summary>
        /// Writes the table of database dbName as tab-separated text (a line of column names, then
        /// a line a row) to folder/table.xls; the caller has checked the account uid/pwd.
        /// </summary>
        public int DataOutput(string table, string folder, string dbName, string uid, string pwd)
        {
            if (Convert.ToInt32(Scalar("select count(*) from information_schema.tables where table_schema=@p0 and table_name=@p1", dbName, table)) == 0)
            {
                throw new ArgumentException("no table " + table);
            }
            DataTable dt = Query(table, "select * from `" + table + "`").Tables[0];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                sb.Append(i == 0 ? "" : "\t").Append(dt.Columns[i].ColumnName);
            }
            sb.Append("\r\n");
            foreach (DataRow row in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sb.Append(i == 0 ? "" : "\t").Append(Regex.Replace(row[i].ToString(), "[\t\r\n]+", " "));
                }
                sb.Append("\r\n");
            }
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, table + ".xls"), sb.ToString(), Encoding.UTF8);
            return dt.Rows.Count;
        }

        public DataSet SearchServerRecord()
        {
            return Query("tb_serverRecord", "select * from tb_serverRecord order by srDate desc");
        }

        public DataSet SearchServerRecordByIP(string ip)
        {
            return Query("tb_serverRecord", "select * from tb_serverRecord where sIP like concat('%',@p0,'%') order by srDate desc", ip);
        }

        public DataSet SearchServerRecordByMac(string mac)
        {
            return Query("tb_serverRecord", "select * from tb_serverRecord where sMac like concat('%',@p0,'%') order by srDate desc", mac);
        }

        public int DeleteServerRecord(string srID)
        {
            return Execute("delete from tb_serverRecord where srID=@p0", srID);
        }

        public DataSet loadOrderState(string id)
        {
            return Query("tb_productOrders", "select pOrderID,orderID,orderNum,orderState from tb_productOrders where orderID=@p0", id);
        }

        static bool OrderPending(string where, params object[] values)
        {
            return Convert.ToInt32(Scalar("select count(*) from tb_productOrders where orderState='待处理' and " + where, values)) > 0;
        }

        /// <summary>
        /// Completes the pending order orderNum of server sID for the customer user at price: takes
        /// the price from his balance, records it in the finance records ("购买产品:productID"), and
        /// gives him the product for the term sDate ("12个月", "1年") and the server, with the
        /// operation record. 0 when done,
        /// -1 when his balance is short, 1 when there is no such customer or pending order.
        /// </summary>
        public int buy_server_order(string orderNum, string sDate, string sID, string user, string aID, string aName, string price, string productID)
        {
            object money = Scalar("select uMoney from tb_userDetails where aID=@p0", user);
            int cost = Convert.ToInt32(price);
            if (money == null || !OrderPending("orderNum=@p0 and ifnull(sID,'')=@p1", orderNum, sID))
            {
                return 1;
            }
            if (Convert.ToInt32(money) < cost)
            {
                return -1;
            }
            Match term = Regex.Match(sDate, "[0-9]+");
            int months = (term.Success ? Convert.ToInt32(term.Value) : 1) * (sDate.Contains("年") ? 12 : 1);
            Transaction(
                Statement("update tb_productOrders set orderState='已购买',uID=@p2,tPrice=@p3,sDate=@p4,dealID=@p5,dealName=@p6,dealDate=now() where orderNum=@p0 and ifnull(sID,'')=@p1 and orderState='待处理'", orderNum, sID, user, cost, sDate, aID, aName),
                Statement("update tb_userDetails set uMoney=uMoney-@p1 where aID=@p0", user, cost),
                Statement("insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason,sID,aID,aName) select aID,'出款',@p1,uMoney,concat('购买产品:',@p2),@p3,@p4,@p5 from tb_userDetails where aID=@p0", user, cost, productID, sID, aID, aName),
                Statement("insert into tb_userProduct(productID,aID,sID,pType,uTradePrice,expiryDay,oID,oName) select productID,@p1,@p2,pType,@p3,date_add(now(),interval @p4 month),@p5,@p6 from tb_products where productID=@p0", productID, user, sID, cost, months, aID, aName),
                Statement("insert into tb_userServer(sID,aID) select @p0,@p1 from dual where @p0<>''", sID, user),
                Statement("update tb_server set sState='使用',sLockState='---' where sID=@p0", sID),
                Operate("修改", "订单", "订单:" + orderNum + " 服务器:" + sID + " 客户:" + user + " 交易价格:" + price, aID, aName));
            return 0;
        }

        /// <summary>
        /// Cancels the pending order orderID and frees the server sID it held, with the operation
        /// record; 0 when cancelled.
        /// </summary>
        public int newOrder_d(string orderID, string sID, string aID, string aName)
        {
            if (!OrderPending("orderID=@p0", orderID))
            {
                return 1;
            }
            Transaction(
                Statement("update tb_productOrders set orderState='已撤销',dealID=@p1,dealName=@p2,dealDate=now() where orderID=@p0", orderID, aID, aName),
                Statement("update tb_server set sState='空闲',sLockState='领取' where sID=@p0 and sState<>'使用'", sID),
                Statement("delete from tb_sLock where sID=@p0", sID),
                Operate("删除", "订单", "订单:" + orderID + " 服务器:" + sID, aID, aName));
            return 0;
        }

        /// <summary>
        /// Records a deposit or a withdrawal (type) of money on the balance of the customer user,
        /// which becomes balance, with the operation record; 1 when recorded.
        /// </summary>
        public int InsertFinance(string user, string type, int money, int balance, string reason, string sID, string outDate, int minMoney, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_finance(uID,fOperate,fMoney,fBalance,fReason,sID,fOutDate,fMinMoney,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)", user, type, money, balance, reason, sID, outDate, minMoney, aID, aName),
                Statement("update tb_userDetails set uMoney=@p1 where aID=@p0", user, balance),
                Operate("添加", "财务", user + " " + type + " " + money + " 余额:" + balance, aID, aName));
        }

        public DataSet SearchFinance()
        {
            return SearchFinance("", "", "操作", "审核状态", "");
        }

        public DataSet SearchFinance(string uID)
        {
            return SearchFinance("", "", "操作", "审核状态", uID);
        }

        public DataSet SearchFinance(string type, string value, string fOperate, string fState)
        {
            return SearchFinance(type, value, fOperate, fState, "");
        }

        /// <summary>
        /// Finance records, the newest first: those whose field type contains value, of the kind
        /// fOperate ("操作" any) and state fState ("审核状态" any), of the customer uID ("" any).
        /// </summary>
        public DataSet SearchFinance(string type, string value, string fOperate, string fState, string uID)
        {
            string column;
            switch (type)
            {
                case "服务器编号": column = "sID"; break;
                case "经办人": column = "aName"; break;
                case "原因": column = "fReason"; break;
                default: column = "uID"; break;
            }
            return Query("tb_finance", "select * from tb_finance where (@p0='' or " + column + " like concat('%',@p0,'%')) and (@p1='操作' or fOperate=@p1) and (@p2='审核状态' or fState=@p2) and (@p3='' or uID=@p3) order by fDate desc,fID desc",
                value, fOperate, fState, uID);
        }

        /// <summary>
        /// Approves the finance record fID, with the operation record; 1 when it was waiting.
        /// </summary>
        public int UpdateFinanceSH(int fID, string aID, string aName)
        {
            int n = Execute("update tb_finance set fState='已审核',shID=@p1,shName=@p2,shDate=now() where fID=@p0 and fState='未审核'", fID, aID, aName);
            if (n > 0)
            {
                InsertOperate("修改", "财务", "审核:" + fID, aID, aName);
            }
            return n;
        }
    }
}
