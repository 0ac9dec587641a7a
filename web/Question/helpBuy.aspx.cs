/*
 * Checks a captcha and a customer account ID, then sends the operator to ViewInfoHelp.aspx to buy
 * product pID for that account as hID. pID is kept in view state so it survives the button
 * postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class Question_helpBuy : System.Web.UI.Page
{
    string pID { get { return (string)ViewState["pID"]; } set { ViewState["pID"] = value; } }
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["pID"] != null && Request.QueryString["pID"] != "")
        {
            pID = Request.QueryString["pID"].ToString().Trim();
        }
    }
    protected void ibtnRegister_Click(object sender, ImageClickEventArgs e)
    {
        string hID = txtUserID.Text.Trim();
        string validate = txtYz.Text.Trim();

        if (this.Session["ValidateCode"] == null)
        {
            WebMessageBox.Show("验证码已过期!", "helpBuy.aspx?pID=" + Server.UrlEncode(pID));
            return;
        }
        // Only the typed code is uppercased before the comparison; a missing session code counts
        // as expiry.
        if (this.Session["ValidateCode"].ToString() != validate.ToUpper())
        {
            WebMessageBox.Show("验证码错误!", "helpBuy.aspx?pID=" + Server.UrlEncode(pID));
            return;
        }
        // Any row from selectAdminPeople counts as a valid account.
        if (op.selectAdminPeople(hID).Tables[0].Rows.Count > 0)
        {
            WebMessageBox.Show("客户账号正确!", "ViewInfoHelp.aspx?pID=" + pID + "&hID=" + hID);
            return;
        }
        WebMessageBox.Show("没有此客户,请确认您填写的账号是否正确!");
    }
}
