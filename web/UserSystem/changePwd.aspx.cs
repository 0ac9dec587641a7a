/*
 * Lets the signed-in account change its own password. After the session captcha matches, the old
 * password is encrypted and compared with the stored encrypted value, and the stored value is
 * never decrypted. Only on a match is the encrypted new password written with upDateUserPwd.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class UserSystem_changePwd : System.Web.UI.Page
{
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                WebMessageBox.Show("未登录或超时,请登录！", "../Default.aspx");
            }
        }
    }
    protected void btnQX_Click(object sender, EventArgs e)
    {
        txtOldPwd.Text = "";
        txtNewPwd.Text = "";
        txtNewPwdt.Text = "";
        txtYZ.Text = "";
    }
    protected void btnXG_Click(object sender, EventArgs e)
    {
        if (Session["ValidateCode"] == null)
        {
            WebMessageBox.Show("验证码已过期!", "changePwd.aspx");
            return;
        }
        // Upper-casing the entry makes the captcha comparison case-insensitive against the session
        // value.
        if (Session["ValidateCode"].ToString() != this.txtYZ.Text.ToUpper())
        {
            WebMessageBox.Show("验证码错误!", "changePwd.aspx");
            return;
        }
        var astrOldPwd = StringFormat.Encrypting(txtOldPwd.Text.Trim());
        var astrNewPwd = StringFormat.Encrypting(txtNewPwd.Text.Trim());
        try
        {
            // Any exception, such as a lost session making Session["aID"] null or a missing stored
            // row, is reported as a login timeout.
            var aID = Session["aID"].ToString();
            if (astrOldPwd.Equals(op.selectAdminPeople(aID).Tables[0].Rows[0]["aPwd"].ToString()))
            {
                if (op.upDateUserPwd(aID, astrNewPwd) > 0)
                {
                    WebMessageBox.Show("密码修改成功！");
                    // The boxes are cleared only after a successful write, so a failed attempt
                    // keeps what was typed.
                    txtOldPwd.Text = "";
                    txtNewPwd.Text = "";
                    txtNewPwdt.Text = "";
                    txtYZ.Text = "";
                }
                else
                {
                    WebMessageBox.Show("密码修改失败！");
                }
            }
            else
            {
                WebMessageBox.Show("原密码输入错误！");
            }
        }
        catch (Exception)
        {
            WebMessageBox.Show("未登录或超时,请登录！", "../Default.aspx");
        }
    }
}
