/*
 * Serves a search page whose export button writes records matching the chosen filters to
 * upload/BeiAn.xls and sends that file to the browser. Page_Load ends the response unless the
 * session holds a user with permission 14. The export handler also requires permission 16. It
 * takes the database name, user and password from the decrypted conStr connection string and
 * passes them with the filters to DataBaseOut. It then streams the file through DownLoad and logs
 * the export.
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

public partial class NetSafeSystem_SearchBeiAnExt : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Runs on every request, postbacks included. Response.End stops the page, so no button handler
    /// runs for a user without a session or without the permission.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //用session判断是否有此权限
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
            Response.End();
        }

        if (!op.CheckLimit(this.Session["aID"].ToString(), 14))
        {
            Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }

    }

    protected void lbtn_daochu_Click(object sender, EventArgs e)
    {
        // Exporting needs permission 16, separate from the query permission 14 checked in
        // Page_Load.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(this.Session["aID"].ToString(), 16))
        {
            Response.Write("<script>alert('您没有数据导出权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        try
        {
            string str = System.Configuration.ConfigurationManager.ConnectionStrings["conStr"].ConnectionString;
            //解密处理
            str = cylatro.StringFormat.Decrypting(str);

            // Each setting is found by splitting the decrypted string on its key, ignoring case,
            // and taking the text up to the next ';'. For example, "...;User ID=sa;..." gives
            // "sa". A missing key makes index [1] throw, and the catch reports the failure.
            string[] separUser = { "user id=" };
            string[] separPwd = { "password=" };
            string[] separDb = { "initial catalog=" };
            string dbname = Regex.Split(str, separDb[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            string dbpwd = Regex.Split(str, separPwd[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            string filePath = Server.MapPath("upload");
            string dbuser = Regex.Split(str, separUser[0], RegexOptions.IgnoreCase)[1].Split(';')[0].Trim();
            op.DataBaseOut(ddl_search.Text.Trim(), txt_search.Text.Trim(), ddl_bState.Text.Trim(), ddl_wsState.Text.Trim(), sDate.Value.Trim(), eDate.Value.Trim(), filePath, dbname,dbuser, dbpwd);

            //开始导出  路径固定
            // DataBaseOut writes into the upload folder under the fixed name BeiAn.xls, so each
            // export replaces the previous file.
            DownLoad(System.IO.Path.Combine(filePath, "BeiAn.xls"));
            // Written only after DownLoad returns. DownLoad swallows its own errors, so a failed
            // send is still logged.
            op.InsertOperate("添加", "数据导出", "备案信息", this.Session["aID"].ToString(), this.Session["aName"].ToString());
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：数据导出失败！");
        }

    }
    /// <summary>
    /// 跳转备案信息添加界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtn_goto_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddBeiAn.aspx");
    }
    /// <summary>
    /// Sends the file as an unbuffered attachment, with its name URL-encoded in UTF-8 and its exact
    /// size in Content-Length. Any error, such as a missing file making Length throw, is swallowed
    /// and nothing is reported.
    /// </summary>
    private void DownLoad(string path)
    {
        try
        {
            FileInfo fileInfo = new FileInfo(path);
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileInfo.Name, System.Text.Encoding.UTF8) + ";charset=GB2312");
            Response.AppendHeader("Content-Length", fileInfo.Length.ToString());
            Response.WriteFile(fileInfo.FullName);
            Response.Flush();
        }
        catch
        {

        }
    }
    /// <summary>
    /// Resets every filter control to its default value without running a search.
    /// </summary>
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        ddl_search.Text = "不限";
        this.txt_search.Text = "";
        ddl_bState.Text = "备案状态";
        ddl_wsState.Text = "网站状态";
        this.sDate.Value = "";
        this.eDate.Value = "";
    }
}
