/*
 * Reports login state as a JSON-style reply: failure when the session has no "aID", otherwise
 * success carrying that value's text, and any exception becomes a failure reply with its message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Session : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Unlike the other pages, this check runs on every request, whether or not it is a
            // postback.
            if (this.Session["aID"] == null)
            {
                Response.Write("{success:false,msg:'你还未登录'}");
            }
            else
            {
                Response.Write("{success:true,msg:'" + this.Session["aID"].ToString() + "'}");
            }
        }
        catch (Exception ex)
        {
            Response.Write("{success:false,msg:'" + ex.Message + "'}");
        }
    }
}
