/*
 * Exports one database table as an .xls file and streams it to the browser. The button handler
 * checks the session and right 16, then compares the typed user id and password with the Uid and
 * Pwd values inside the conStr app setting. On a match, DataOutput writes into the page's download
 * folder, DownLoad sends table name + ".xls", and InsertOperate records the action.
 */
#region

using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

#endregion

public partial class SystemAdmin_DataOutPut : Page
{
    #region

    private cylatro.Operation op = new cylatro.Operation();

    #endregion

    #region

    /// <summary>
    /// Only the first load is checked, and no Response.End follows, so the page still renders after
    /// the alert; the export handler repeats both checks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (! IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 16))//查询数据导出权限
            {
                Response.Write("<script>alert('您没有数据导出权限！');parent.mainFrame.history.go(-1);</script>");
            }
        }
    }

    #endregion

    #region

    /// <summary>
    /// 下载文件
    /// </summary>
    private void DownLoad(String path)
    {
        try
        {
            // The response is unbuffered, the name is URL-encoded as UTF-8, and the length comes
            // from FileInfo. Any failure, such as a missing file, is swallowed, and the caller
            // still logs the export.
            FileInfo file = new FileInfo(path);
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            Response.AppendHeader("Content-Disposition",
                                  "attachment;filename=" + HttpUtility.UrlEncode(file.Name, Encoding.UTF8) +
                                  ";charset=GB2312");
            Response.AppendHeader("Content-Length", file.Length.ToString());
            Response.WriteFile(file.FullName);
            Response.Flush();
        }
        catch
        {
        }
    }

    private static bool IsInFolder(string folder, string filePath)
    {
        // Returns true only when the file's resolved parent directory, with trailing separators
        // trimmed, equals the folder, ignoring case. "orders" passes, while "sub\orders" or
        // "..\orders" resolve elsewhere and fail.
        string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string parent = Path.GetDirectoryName(Path.GetFullPath(filePath));
        return parent != null && string.Equals(parent.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                                               fullFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 导出文件(数据导出)
    /// </summary>
    protected void btn_daochu_Click1(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 16))
        {
            Response.Write("<script>alert('您没有数据导出权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
        try
        {
            string conStr = System.Configuration.ConfigurationManager.AppSettings["conStr"];
            // Each split cuts conStr at a case-sensitive marker, and [1] is the text after its
            // first occurrence, ended at the next ';'. For "Data Source=s;Uid=u;Pwd=p;initial
            // catalog=d", uID is "u". A missing marker, or one at the very start whose empty lead
            // piece is removed, leaves one element, so [1] throws into the catch.
            string[] list = conStr.Split(new string[] {"Uid="}, StringSplitOptions.RemoveEmptyEntries);
            string[] list2 = conStr.Split(new string[] {"Pwd="}, StringSplitOptions.RemoveEmptyEntries);
            string[] list3 = conStr.Split(new string[] {"initial catalog="}, StringSplitOptions.RemoveEmptyEntries);
            string databaseName = list3[1].Split(';')[0].Trim();
            string pwd = list2[1].Split(';')[0].Trim();
            string uID = list[1].Split(';')[0].Trim();
            if (uID == txt_uID.Text.Trim() && pwd == txt_pwd.Text.Trim())
            {
                // MapPath resolves download relative to this page's folder, and the ddl_table text
                // becomes the file name.
                string outPath = Server.MapPath("download");
                string alFilePath = Path.Combine(outPath, ddl_table.Text.Trim() + ".xls");
                if (!IsInFolder(outPath, alFilePath))
                {
                    cylatro.WebMessageBox.Show("注意：数据导出失败！");
                    return;
                }
                op.DataOutput(ddl_table.Text.Trim(), outPath, databaseName ,txt_uID.Text.Trim(), txt_pwd.Text.Trim());
                DownLoad(alFilePath);
                op.InsertOperate("添加", "数据导出", ddl_table.Text.Trim(), Session["aID"].ToString(),
                                 Session["aName"].ToString());
            }
            else
            {
                cylatro.WebMessageBox.Show("注意：数据导出失败！用户名或密码错误！");
            }
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：数据导出失败！");
        }
    }

    #endregion
}
