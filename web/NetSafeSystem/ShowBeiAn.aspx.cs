/*
 * Guards the filing-record page: any request whose session lacks aID gets an alert and is sent
 * back to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using cylatro;
/// <summary>
/// 查看备案信息
/// </summary>
public partial class NetSafeSystem_ShowBeiAn : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // parent.location sends the whole frameset to login.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Ends the response here, so no page content is sent to a visitor without a session.
            Response.End();
        }
    }
}
