/*
 * On first load this only checks that a login session exists; without one it writes a script that
 * sends the parent frame to the login page.
 */
using System;
using System.Web.UI.WebControls;
using cylatro;//操作类
using ASP;
public partial class ProductAdmin_MyProduct : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx'</script>");
            }

        }
    }

}
