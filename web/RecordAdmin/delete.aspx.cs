/*
 * Deletes the login record whose id arrives in the lID query value, after confirming a session
 * login and permission 15 on every request, then passes a success message and
 * SearchLoginRecord.aspx to WebMessageBox.Show.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using cylatro;

public partial class RecordAdmin_delete : System.Web.UI.Page
{
    cylatro.Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else
        {
            if (!op.CheckLimit(this.Session["aID"].ToString(), 15))//检测是否有日常管理权限）
            {
                Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
        }
        if (!IsPostBack)
        {
            if (Request.QueryString["lID"] != null && Request.QueryString["lID"] != "")
            {           
                // Convert.ToInt32 throws on a non-numeric lID; an absent or empty value skips the
                // delete.
                deleteLoginRecord(Convert.ToInt32(Request.QueryString["lID"].ToString()));
            }

        }
    }
    public void deleteLoginRecord(int lID)
    {
        // WebMessageBox.Show is reached only if DeleteLoginRecord returns without throwing.
        op.DeleteLoginRecord(lID);
        cylatro.WebMessageBox.Show("删除日志成功!", "SearchLoginRecord.aspx");
    }
}
