/*
 * Shows one account's stored details read-only. On the first request, after the session and
 * CheckLimit(…, 5) gate, the aID query value is looked up with selectUserInfo. Each column is then
 * copied, trimmed, into its label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class UserSystem_showUserDetails : System.Web.UI.Page
{
    Operation op = new Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 5))
                {
                    Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
                    // Response.End stops the request here, so the record below is never read for a
                    // caller without the permission.
                    Response.End();
                }
                // A missing aID makes ToString throw and a missing record throws on Rows[0];
                // neither is caught on this page.
                string aID = Request.QueryString["aID"].ToString().Trim();
                databind_userInfo(aID);
            }
        }
    }
    private void databind_userInfo(string aID)
    {
        DataTable dt = op.selectUserInfo(aID).Tables[0];
        lbl_aLimit.Text = dt.Rows[0]["aLimit"].ToString().Trim();
        lbl_aName.Text = dt.Rows[0]["aName"].ToString().Trim();
        lbl_aID.Text = dt.Rows[0]["aID"].ToString().Trim();
        lbl_aState.Text = dt.Rows[0]["aState"].ToString().Trim();
        lbl_uCompany.Text = dt.Rows[0]["uCompany"].ToString().Trim();
        lbl_uAddress.Text = dt.Rows[0]["uAddress"].ToString().Trim();
        lbl_uEmail.Text = dt.Rows[0]["uEmail"].ToString().Trim();
        lbl_uFax.Text = dt.Rows[0]["uFax"].ToString().Trim();
        lbl_uPhone.Text = dt.Rows[0]["uPhone"].ToString().Trim();
        lbl_uUrl.Text = dt.Rows[0]["uUrl"].ToString().Trim();
        lbl_uMoney.Text = dt.Rows[0]["uMoney"].ToString().Trim();
        lbl_uTelephone.Text = dt.Rows[0]["uTelephone"].ToString().Trim();
        lbl_uQQ.Text = dt.Rows[0]["uQQ"].ToString().Trim();
        lbl_dailiID.Text = dt.Rows[0]["oID"].ToString().Trim();
    }
}
