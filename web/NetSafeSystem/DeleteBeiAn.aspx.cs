/*
 * Deletes one record chosen by query string, on the first non-postback load, after a login and
 * permission check. Page_Load stops with a script alert when the session has no aID or CheckLimit
 * fails. Only after both pass does it call deleteBeiAn, which sends the numeric iID, the session
 * aID, the admin's aName and iYuming to DeleteBeiAnPro, then shows a message and returns to
 * SearchBeiAnExt.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;

public partial class NetSafeSystem_DeleteBeiAn : System.Web.UI.Page
{
    private Operation op=new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 14))
                {
                    Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            deleteBeiAn();
           
        }
    }
    private void deleteBeiAn()
    {
        // Both iID and iYuming must be non-empty; otherwise the failure message is shown and
        // nothing is deleted.
        if (Request.QueryString["iID"] == null || Request.QueryString["iID"] == "" || Request.QueryString["iYuming"] == null||Request.QueryString["iYuming"]=="")
        {
            WebMessageBox.Show("删除失败!", "SearchBeiAnExt.aspx");
            return;
        }
        int iID = Convert.ToInt32(Request.QueryString["iID"].ToString());
        int rows = op.DeleteBeiAnPro(iID, Session["aID"].ToString(), op.selectAdminPeople(Session["aID"].ToString()).Tables[0].Rows[0]["aName"].ToString(), Request.QueryString["iYuming"].ToString());
        if (rows > 0)
        {
            WebMessageBox.Show("删除成功!", "SearchBeiAnExt.aspx");
        }
    }
}
