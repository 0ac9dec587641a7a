/*
 * Blocks the page for visitors with no "aID" session value; the display, delete and data-bound
 * handlers have empty bodies, so the login check is all that runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Client : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Ending the response stops all further page output after the alert-and-redirect
            // script.
            Response.End();
        }
    }

    cylatro.Operation op = new cylatro.Operation();

    public void Display(string aID)
    {
       
    }

    public void DisplayByGv(string aID)
    {
    
    }
    protected void dataList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
       
    }
    protected void dataList_DataBound(object sender, EventArgs e)
    {
      
    }
}
