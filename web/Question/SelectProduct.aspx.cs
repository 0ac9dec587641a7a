/*
 * Reads the "fid", "tid" and "msg" request values into locals on postback; the first request does
 * nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class Question_SelectProduct : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            // Each lookup yields null when the key is absent from every request collection.
            string fID = Request.Params["fid"];
            string tID = Request.Params["tid"];
            string msg = Request.Params["msg"];
        }
    }
}
