/*
 * Shows a page only to a signed-in user, and on first load a missing aID writes an alert script
 * that moves the parent frame to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_ServerConfig : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The check sits inside !IsPostBack, so later postbacks skip it.
            if (this.Session["aID"] == null)//登录超时
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }
}
