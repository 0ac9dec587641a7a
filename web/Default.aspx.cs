/*
 * Signs a visitor in. The typed account is looked up, then its password and lock state are
 * checked. Its identity and role go into session, the sign-in is logged, and the browser goes to
 * the role's start page.
 */
using System;
using System.Data;
using System.Web.UI;

/// <summary>
/// The sign-in page every page sends a visitor back to.
/// </summary>
public partial class _Default : Page
{
    cylatro.Operation op = new cylatro.Operation();

    protected void btn_login_Click(object sender, EventArgs e)
    {
        DataSet ds = op.selectUserInfo(txt_aID.Text.Trim());
        // A missing account and a wrong password give the same message. The typed password is
        // passed to Encrypting untrimmed, while the account id is trimmed.
        if (ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0]["aPwd"].ToString() != cylatro.StringFormat.Encrypting(txt_aPwd.Text))
        {
            cylatro.WebMessageBox.Show("帐号或密码错误！");
            return;
        }
        DataRow row = ds.Tables[0].Rows[0];
        if (row["aState"].ToString() == "已锁定")
        {
            cylatro.WebMessageBox.Show("该帐号已被锁定！");
            return;
        }
        // Other pages test Session["aID"] for null to decide whether the visitor is signed in.
        Session["aID"] = row["aID"].ToString();
        Session["aName"] = row["aName"].ToString();
        Session["aLimit"] = row["aLimit"].ToString();
        Session["aLimitBelong"] = row["aLimitBelong"].ToString();
        op.InsertLoginRecord(row["aID"].ToString(), row["aName"].ToString(), row["aLimitBelong"].ToString(), Request.UserHostAddress);
        // Any aLimitBelong value other than the three listed lands on the customer page.
        switch (row["aLimitBelong"].ToString())
        {
            case "管理员": Response.Redirect("LimitDaohang/Admin/Admin.aspx"); break;
            case "技术员": Response.Redirect("LimitDaohang/Technician/Technician.aspx"); break;
            case "业务员": Response.Redirect("LimitDaohang/Isale/Isale.aspx"); break;
            default: Response.Redirect("LimitDaohang/Customer/Customer.aspx"); break;
        }
    }
}
