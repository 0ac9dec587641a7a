/*
 * Backs a search-and-export page for 非法信息 records. Every request must have a logged-in session
 * with permission 14. The search button checks the filter checkboxes and their inputs, then copies
 * every filter value into session keys and marks each accepted filter in a hidden field. The
 * export button also needs permission 16. It pulls the database name, user and password out of the
 * decrypted connection string and hands them, with the filters and the upload folder, to
 * Operation.DataBaseFFOut. It then streams upload/FeiFa.xls to the browser and logs the export.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using cylatro;
using System.Net.NetworkInformation;

public partial class NetSafeSystem_SearchFeiFaExt : System.Web.UI.Page
{
    /// <summary>
    /// One Operation instance per page request serves the permission checks, the export and the
    /// audit log.
    /// </summary>
    private Operation op = new Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // These checks run on every request, and code 14 gates viewing the page.
        // parent.location replaces the whole frameset with the login page.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Response.End aborts the request, so the Session["aID"].ToString() call below is
            // never reached with a null session.
            Response.End();
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 14))//查询权限
        {
            Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }

    }
    protected void lbtn_daochu_Click(object sender, EventArgs e)
    {
        // Exporting also needs permission 16, which Page_Load does not check.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // return, not Response.End, so the alert script is written ahead of the normally
            // rendered page.
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 16))//数据导出权限
        {
            Response.Write("<script>alert('您没有数据导出权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        try
        {
            string db_connStr = ConfigurationManager.ConnectionStrings["conStr"].ConnectionString;
            // The keys below match regardless of config casing; the values keep theirs.
            db_connStr = StringFormat.Decrypting(db_connStr);
            string[] db_userKey = { "user id=" };
            string[] db_passKey = { "password=" };
            string[] db_nameKey = { "initial catalog=" };
            // Splitting on the key, case-insensitively, and taking the text up to the next ';'
            // gives the value: "data source=x;Initial Catalog=Db1;User ID=u" yields "Db1". If a
            // key is absent, index [1] throws, and the catch below reports the failure.
            string db_name = Regex.Split(db_connStr, db_nameKey[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            string db_pass = Regex.Split(db_connStr, db_passKey[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            string filePath = Server.MapPath("upload");
            string db_user = Regex.Split(db_connStr, db_userKey[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            // The three checkbox flags decide which of the paired filter values apply. The upload
            // folder path is passed in, and the download step below expects FeiFa.xls in that
            // folder.
            op.DataBaseFFOut(cBox_IP.Checked, ddl_search.Text.Trim(), txt_search.Text.Trim(), cBox_cResult.Checked, ddl_cResult.Text.Trim(), cBoxDate.Checked, sDate.Value.Trim(), eDate.Value.Trim(), filePath, db_name, db_user, db_pass);
            DownLoad(Path.Combine(filePath, "FeiFa.xls"));
            // DownLoad swallows its own errors, so this audit entry is written even when the file
            // could not be sent. It is skipped only if the export or the path handling threw.
            op.InsertOperate("添加", "数据导出", "非法信息", Session["aID"].ToString(), Session["aName"].ToString());
        }
        catch
        {
            WebMessageBox.Show("注意：数据导出失败！");
        }
    }
    /// <summary>
    /// Discards any buffered page output and headers so the response carries only the file bytes.
    /// It sends them unbuffered with a download disposition.
    /// </summary>
    private void DownLoad(string path)
    {
        try
        {
            FileInfo file = new FileInfo(path);

            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            // The file name is URL-encoded as UTF-8 so non-ASCII characters survive in the header.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(file.Name, System.Text.Encoding.UTF8) + ";charset=GB2312");
            // If the file is missing, file.Length throws after the response has already been
            // cleared; the empty catch then ends the method with nothing sent.
            Response.AppendHeader("Content-Length", file.Length.ToString());

            Response.WriteFile(file.FullName);
            Response.Flush();
        }
        catch
        {
        }
    }
    protected void lbtn_goto_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddFeiFa.aspx");
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // Only the three filter checkboxes are reset; the text, drop-down, date inputs and hidden
        // flags keep their values.
        cBox_cResult.Checked = false;
        cBox_IP.Checked = false;
        cBoxDate.Checked = false; 
    }
    protected void btn_search_Click(object sender, EventArgs e)
    {
       
        // Clearing the flags first means only filters accepted during this click end up marked
        // "true".
        hfSearch.Value = null;
        hfResult.Value = null;
        hfDate.Value = null;
      
        setSession();
    }
    /// <summary>
    /// The blocks are independent ifs, so every block whose checkboxes are all ticked runs.
    /// Example: IP ticked with text, date ticked with an empty end date. The IP+date block fails,
    /// the IP block sets hfSearch, and the date block fails. The result is hfSearch "true", hfDate
    /// empty, and the message shown twice.
    /// </summary>
    private void setSession()
    {
        bool cResult = cBox_cResult.Checked;
        bool cIP = cBox_IP.Checked;
        bool cDate = cBoxDate.Checked;
        string search = txt_search.Text.Trim();
        string searchType = ddl_search.Text;
        string ResultType = ddl_cResult.Text;
        string startTime = sDate.Value.Trim();
        string endTime = eDate.Value.Trim();
       
        // Each passing block writes all eight session keys, unticked filters' values included, so
        // the session holds the full current form. Only that block's own hidden flags are set.
        if (cIP && cResult && cDate)//全选
        {             
            // The single & evaluates both comparisons, which is harmless for strings because
            // comparing null with "" does not throw.
            if ((searchType != null & searchType != "") && (search != null & search != "") && (ResultType != null & ResultType != "") && (startTime != null & startTime != "") && (endTime != null & endTime != ""))
            {              
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString(); 
                Session["b_cDate"] = cDate.ToString(); 
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search; 
                Session["cResult"] = ResultType; 
                Session["startDate"] = startTime; 
                Session["endDate"] = endTime;

                hfResult.Value = "true";
                hfSearch.Value = "true";
                hfDate.Value = "true";
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        // Sets the result and search flags but never hfDate, which only blocks that include the
        // date filter set.
        if (cIP && cResult)
        {
            if ((searchType != null & searchType != "") && (ResultType != null & ResultType != "") && (search != null &  ResultType != "") && (search != ""))
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfResult.Value = "true";  
               
                hfSearch.Value = "true";

            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        if (cIP && cDate)
        {
            if ((searchType != null & searchType != "") && (search != null & search != "") && (startTime != null & startTime != "") && (search != "") && (endTime != null & endTime != ""))
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfSearch.Value = "true";
                hfDate.Value = "true";
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        // The search type and text are not required here, only the result choice and both dates.
        if (cResult && cDate)
        { 
            if ((ResultType != null & ResultType != "") && (startTime != null & startTime != "") && (endTime != null & endTime != ""))
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfResult.Value = "true";
                hfDate.Value = "true";
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        // IP alone requires a search type and non-empty search text.
        if (cIP)
        {
            if ((searchType != null & searchType != "") && (search != null & search != "") && (search != ""))
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfSearch.Value = "true";
               
               
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        // The result filter alone needs only a non-empty selection from ddl_cResult.
        if (cResult)
        {
            if (ResultType != null & ResultType != "")
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfResult.Value = "true";
               
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
        // The date filter needs both the start and end values; their format is not checked here.
        if (cDate)
        {
            if ((startTime != null & startTime != "") && (endTime != null & endTime != ""))
            {
                Session["b_cIP"] = cIP.ToString();
                Session["b_cResult"] = cResult.ToString();
                Session["b_cDate"] = cDate.ToString();
                Session["CsearchType"] = searchType;
                Session["Csearch"] = search;
                Session["cResult"] = ResultType;
                Session["startDate"] = startTime;
                Session["endDate"] = endTime;

                hfDate.Value = "true";
              
               
            }
            else
            {
                WebMessageBox.Show("您还有未填写的查询内容!");
            }
        }
    }

}
