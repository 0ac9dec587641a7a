/*
 * On the first request, a script sends the parent frame to login when aID is missing from session.
 * If CheckLimit refuses permission 9, the main frame steps back in history. Later postbacks run no
 * check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class KuCunAdmin_StorageRecord : System.Web.UI.Page
{
    private cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 9))
            {
                Response.Write("<script>alert('您没有库存查询权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
        }
    }
}
