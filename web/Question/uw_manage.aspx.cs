/*
 * When the session holds a url, the page writes a script that moves the browser there. Otherwise
 * nothing extra is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Question_uw_manage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["url"] != null)
        {
            Response.Write("<script>location='" + Session["url"].ToString() + "'</script>");
        }
    }
}
