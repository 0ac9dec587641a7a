/*
 * Deletes one title record by its tID on the first non-postback load, behind the same login and
 * CheckLimit gate as the other delete page. The success message and the missing-tID message both
 * return to GetTitle.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;

public partial class NetSafeSystem_deleteTitle : System.Web.UI.Page
{
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 14))
                {
                    Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            deleteTitle();
        }
    }
    private void deleteTitle()
    {
        // A missing or empty tID reports failure without calling deleteTitle on Operation.
        if (Request.QueryString["tID"] == null || Request.QueryString["tID"] == "")
        {
            WebMessageBox.Show("删除失败!", "GetTitle.aspx");
            return;
        }
        // tID must be numeric text; for example, "42" becomes 42.
        int tID = Convert.ToInt32(Request.QueryString["tID"].ToString());
        int rows = op.deleteTitle(tID);
        // A row count above zero means the delete took effect.
        if (rows > 0)
        {
            WebMessageBox.Show("删除成功!","GetTitle.aspx");
        }
    }
}
