using System;
using System.Data;
using System.IO;
using System.Text;
using MySqlConnector;

namespace cylatro
{
    /// <summary>
    /// ICP filings of the sites on the IPs (tb_IPYM), illegal-content records (tb_YMCL), their
    /// exports, and the page titles fetched for URLs (tb_sTitle).
    /// </summary>
    public partial class Operation
    {
        /// <summary>
        /// Changes the filing of domain iYuming (iName is its first source domain), with the
        /// change log in the record and in the operation record.
        /// </summary>
        public int UpdateBeiAnPro(string iIP, string iYuming, string iLYuming, string wsShouye, string baState, string iCompany, string bState, string wsState, string iName, string aID, string aName, DateTime date, string message)
        {
            return Transaction(
                Statement("update tb_IPYM set iIP=@p0,iLYuming=@p2,wsShouye=@p3,baState=@p4,iCompany=@p5,bState=@p6,wsState=@p7,iName=@p8,iType='修改',aID=@p9,aName=@p10,iUpdateDate=@p11,iUpdateMessage=@p12 where iYuming=@p1",
                    iIP, iYuming, iLYuming, wsShouye, baState, iCompany, bState, wsState, iName, aID, aName, date, message),
                Operate("修改", "备案信息", message, aID, aName));
        }

        public int DeleteBeiAnPro(int iID, string aID, string aName, string iYuming)
        {
            return Transaction(
                Statement("delete from tb_IPYM where iID=@p0", iID),
                Operate("删除", "备案信息", "域名：" + iYuming + "被删除！", aID, aName));
        }

        /// <summary>
        /// The filings found by the filters of SearchBeiAnExt: searchType "不限" and the first
        /// items "备案状态", "网站状态" filter nothing; dates are yyyy-MM-dd, both ends included.
        /// </summary>
        public DataSet SearchBeiAnList(string searchType, string search, string bState, string wsState, string sDate, string eDate)
        {
            object[] values;
            return Query("tb_IPYM", "select iID,iIP,iYuming,iCompany,baState,bState,wsState,iDate from tb_IPYM" + BeiAnWhere(searchType, search, bState, wsState, sDate, eDate, out values) + " order by iID desc", values);
        }

        /// <summary>
        /// Writes the filings found by the filters of SearchBeiAnExt into path/BeiAn.xls, read
        /// with the database account given.
        /// </summary>
        public void DataBaseOut(string searchType, string search, string bState, string wsState, string sDate, string eDate, string path, string dbname, string dbuser, string dbpwd)
        {
            object[] values;
            string sql = "select iIP as IP,iYuming as 域名,iLYuming as 来源域名,wsShouye as 网站首页,iCompany as 主办单位,baState as 备案结果,bState as 备案状态,wsState as 网站状况,iDate as 添加时间 from tb_IPYM"
                + BeiAnWhere(searchType, search, bState, wsState, sDate, eDate, out values) + " order by iID";
            WriteXls(sql, values, Path.Combine(path, "BeiAn.xls"), dbname, dbuser, dbpwd);
        }

        static string BeiAnWhere(string searchType, string search, string bState, string wsState, string sDate, string eDate, out object[] values)
        {
            string column;
            switch (searchType)
            {
                case "IP": column = "iIP"; break;
                case "域名": column = "iYuming"; break;
                case "主办单位": column = "iCompany"; break;
                case "备案结果": column = "baState"; break;
                default: column = null; break;
            }
            values = new object[] { search, bState, wsState, sDate, eDate };
            return " where 1=1"
                + (column != null && !string.IsNullOrEmpty(search) ? " and " + column + " like concat('%',@p0,'%')" : "")
                + (!string.IsNullOrEmpty(bState) && bState != "备案状态" ? " and bState=@p1" : "")
                + (!string.IsNullOrEmpty(wsState) && wsState != "网站状态" ? " and wsState=@p2" : "")
                + (!string.IsNullOrEmpty(sDate) ? " and iDate>=@p3" : "")
                + (!string.IsNullOrEmpty(eDate) ? " and iDate<date_add(@p4,interval 1 day)" : "");
        }

        public DataSet searchYMCL(int cID)
        {
            return Query("tb_YMCL", "select * from tb_YMCL where cID=@p0", cID);
        }

        public DataSet searchYMCLbyYM(string url)
        {
            return Query("tb_YMCL", "select * from tb_YMCL where cUrl=@p0", url);
        }

        /// <summary>
        /// Adds an imported record (the import writes its own operation record).
        /// </summary>
        public int InsertYMCL(string cIP, string cYuming, string cUrl, string cKeywords, string cRequest, string cResult, string aName)
        {
            return Execute("insert into tb_YMCL(cIP,cYuming,cUrl,cKeywords,cRequest,cResult,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)", cIP, cYuming, cUrl, cKeywords, cRequest, cResult, aName);
        }

        public int UpdateYMCL(string cIP, string cYuming, string cUrl, string cKeywords, string cRequest, string cResult, string aName, DateTime date)
        {
            return Execute("update tb_YMCL set cIP=@p0,cYuming=@p1,cKeywords=@p3,cRequest=@p4,cResult=@p5,aName=@p6,cUpdateDate=@p7 where cUrl=@p2", cIP, cYuming, cUrl, cKeywords, cRequest, cResult, aName, date);
        }

        public int InsertFeiFaPro(string cIP, string cYuming, string cUrl, string cKeywords, string cRequest, string cResult, string aID, string aName)
        {
            return Transaction(
                Statement("insert into tb_YMCL(cIP,cYuming,cUrl,cKeywords,cRequest,cResult,aID,aName) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)", cIP, cYuming, cUrl, cKeywords, cRequest, cResult, aID, aName),
                Operate("添加", "非法信息", cIP + "-" + cYuming + "-" + cUrl + "-" + cKeywords + "-" + cRequest + "-" + cResult, aID, aName));
        }

        /// <summary>
        /// Changes the record of URL cUrl, with the change log in the record and in the operation
        /// record.
        /// </summary>
        public int UpdateFeiFaPro(string cIP, string cYuming, string cUrl, string cKeywords, string cRequest, string cResult, string aID, string aName, DateTime date, string message)
        {
            return Transaction(
                Statement("update tb_YMCL set cIP=@p0,cYuming=@p1,cKeywords=@p3,cRequest=@p4,cResult=@p5,aID=@p6,aName=@p7,cUpdateDate=@p8,cUpdateMessage=@p9 where cUrl=@p2", cIP, cYuming, cUrl, cKeywords, cRequest, cResult, aID, aName, date, message),
                Operate("修改", "非法信息", message, aID, aName));
        }

        public int DeleteFeiFaPro(int cID, string aID, string aName, string message)
        {
            return Transaction(
                Statement("delete from tb_YMCL where cID=@p0", cID),
                Operate("删除", "非法信息", message, aID, aName));
        }

        /// <summary>
        /// The records found by the filters SearchFeiFa keeps in Session: b_cIP, b_cResult and
        /// b_cDate ("True" when ticked) switch on the text, result and date filters; an empty text
        /// or date filters nothing.
        /// </summary>
        public DataSet SearchFeiFaList(string b_cIP, string b_cResult, string b_cDate, string CsearchType, string Csearch, string cResult, string startDate, string endDate)
        {
            object[] values;
            return Query("tb_YMCL", "select cID,cIP,cYuming,cUrl,cKeywords,cRequest,cResult,cDate from tb_YMCL"
                + FeiFaWhere(b_cIP == "True", CsearchType, Csearch, b_cResult == "True", cResult, b_cDate == "True", startDate, endDate, out values) + " order by cID desc", values);
        }

        /// <summary>
        /// Writes the records found by the filters of SearchFeiFa into path/FeiFa.xls, read with
        /// the database account given.
        /// </summary>
        public void DataBaseFFOut(bool cIP, string searchType, string search, bool cResult, string resultType, bool cDate, string sDate, string eDate, string path, string dbname, string dbuser, string dbpwd)
        {
            object[] values;
            string sql = "select cIP as IP,cYuming as 域名,cUrl as Url,cKeywords as 关键词,cRequest as 处理要求,cResult as 处理结果,cDate as 添加时间 from tb_YMCL"
                + FeiFaWhere(cIP, searchType, search, cResult, resultType, cDate, sDate, eDate, out values) + " order by cID";
            WriteXls(sql, values, Path.Combine(path, "FeiFa.xls"), dbname, dbuser, dbpwd);
        }

        static string FeiFaWhere(bool cIP, string searchType, string search, bool cResult, string resultType, bool cDate, string sDate, string eDate, out object[] values)
        {
            string column;
            switch (searchType)
            {
                case "IP": column = "cIP"; break;
                case "域名": column = "cYuming"; break;
                case "Url": column = "cUrl"; break;
                case "关键词": column = "cKeywords"; break;
                default: column = null; break;
            }
            values = new object[] { search, resultType, sDate, eDate };
            return " where 1=1"
                + (cIP && column != null && !string.IsNullOrEmpty(search) ? " and " + column + " like concat('%',@p0,'%')" : "")
                + (cResult ? " and cResult=@p1" : "")
                + (cDate && !string.IsNullOrEmpty(sDate) ? " and cDate>=@p2" : "")
                + (cDate && !string.IsNullOrEmpty(eDate) ? " and cDate<date_add(@p3,interval 1 day)" : "");
        }

        /// <summary>
        /// Writes the rows of sql as a tab-separated sheet (UTF-16, which Excel opens) with the
        /// column names as its first line.
        /// </summary>
        static void WriteXls(string sql, object[] values, string file, string dbname, string dbuser, string dbpwd)
        {
            MySqlConnectionStringBuilder account = new MySqlConnectionStringBuilder(ConStr);
            account.Database = dbname;
            account.UserID = dbuser;
            account.Password = dbpwd;
            DataTable table = new DataTable();
            using (MySqlConnection con = new MySqlConnection(account.ConnectionString))
            {
                new MySqlDataAdapter(Command(con, sql, values)).Fill(table);
            }
            StringBuilder sheet = new StringBuilder();
            foreach (DataColumn c in table.Columns)
            {
                sheet.Append(c.Ordinal == 0 ? "" : "\t").Append(c.ColumnName);
            }
            foreach (DataRow r in table.Rows)
            {
                sheet.Append("\r\n");
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    sheet.Append(i == 0 ? "" : "\t").Append(r[i].ToString().Replace('\t', ' ').Replace("\r", "").Replace('\n', ' '));
                }
            }
            File.WriteAllText(file, sheet.ToString(), Encoding.Unicode);
        }

        public DataSet getUrlTitle(string url)
        {
            return Query("tb_sTitle", "select * from tb_sTitle where tUrl=@p0", url);
        }

        /// <summary>
        /// Every title kept, for the list of GetTitle.
        /// </summary>
        public DataSet SearchTitleList()
        {
            return Query("tb_sTitle", "select tID,tUrl,tTitle,aID,tDate from tb_sTitle order by tID desc");
        }

        public int InsertSearchTitle(string url, string title, string aID)
        {
            return Execute("insert into tb_sTitle(tUrl,tTitle,aID) values(@p0,@p1,@p2)", url, title, aID);
        }

        public int upDateUrlTitle(string url, string title, string aID)
        {
            return Execute("update tb_sTitle set tTitle=@p1,aID=@p2,tDate=now() where tUrl=@p0", url, title, aID);
        }

        public int deleteTitle(int tID)
        {
            return Execute("delete from tb_sTitle where tID=@p0", tID);
        }

        /// <summary>
        /// Deletes every title kept.
        /// </summary>
        public int delete_sTitle()
        {
            return Execute("delete from tb_sTitle");
        }
    }
}
