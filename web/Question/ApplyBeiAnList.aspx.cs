/*
 * On the first request only, checks for an "aID" session value and, when it is missing, writes a
 * script that alerts and sends the parent frame to the default page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;
using System.Data.Sql;

public partial class Question_ApplyBeiAnList : System.Web.UI.Page
{




    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (this.Session["aID"] == null)
            {
                // Setting parent.location moves the enclosing frame rather than only this page.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }
}
