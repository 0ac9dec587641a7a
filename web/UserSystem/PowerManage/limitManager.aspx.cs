/*
 * Gates a page on the "aID" session value and a CheckLimit call with level 5, ending the response
 * with a script alert when either check fails.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


public partial class Question_LimitManager : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            // The script sends the parent window back to the default page.
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../../Default.aspx'</script>");
            Response.End();
            return;
        }
        // Session["aID"] is non-null here because the branch above ends the response.
        if (!op.CheckLimit(Session["aID"].ToString(), 5))
        {
            Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
    }
}
