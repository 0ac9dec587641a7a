/*
 * Drives a customer registration form in modes chosen by the query string. With aID, an admin who
 * passes CheckLimit(…, 5) sees the stored record for editing, with the encrypted password kept in
 * view state behind the "SystemPwd" placeholder. On submit, an aLimit value saves the record with
 * that level. Without aLimit, a new "客户" account is registered under an agent taken from oID in
 * the query string or from the signed-in account, and judgeOID must find that agent.
 * btnPwdModify_Click checks the session captcha before any saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UserSystem_UserRg : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// Keeps the stored, already encrypted password across postbacks so an edit that leaves the
    /// placeholder can save it unchanged; it is set only when databind_userInfo ran on the first
    /// request.
    /// </summary>
    private string uPwd { get { return (string)ViewState["uPwd"]; } set { ViewState["uPwd"] = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // This branch does not return, so the agent checks below also run when a record is
            // being edited.
            if (Request.QueryString["aID"] != null)
            {
                if (Session["aID"] == null || !op.CheckLimit(Session["aID"].ToString(), 5))
                {
                    Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
                    // Response.End stops the request before any record is read for a caller
                    // without the permission.
                    Response.End();
                }
                string aID = Request.QueryString["aID"].ToString().Trim();
                databind_userInfo(aID);

            }
            //带参数的地址进入 其他人将默认账户当成代理人 写入注册用户
            if (Request.QueryString["oID"] != null)
            {
                tuijian.Visible = true;
                string oID = Request.QueryString["oID"].Trim();
                // The agent from the link must exist as an account; otherwise a message is shown
                // and lbl_oID is not set.
                if (judgeOID(oID))
                {
                    lbl_oID.Text = oID;
                }
                else
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.portal.example");
                }
            }
            //非带参数访问(线上用户通过首页登录—>进入注册界面)
            else
            {
                tuijian.Visible = true;
                // Without oID the signed-in account becomes the agent, so a visitor with no
                // session is turned away.
                if (this.Session["aID"] == null)
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.portal.example");
                }
                else
                {
                    if (judgeOID(this.Session["aID"].ToString().Trim()))
                    {
                        lbl_oID.Text = this.Session["aID"].ToString().Trim();
                    }
                    else
                    {
                        cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.portal.example");
                    }
                }
                
            }

        }



    }

    //判断代理人是否存在
    private bool judgeOID(string oID)
    {
        // Any returned row counts as a match; the row contents are not inspected.
        if (op.selectAdminPeopleJudgeOID(oID).Tables[0].Rows.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills the form from selectUserInfo; a missing record throws on Rows[0] during Page_Load,
    /// where nothing catches it.
    /// </summary>
    private void databind_userInfo(string aID)
    {
        DataSet ds = op.selectUserInfo(aID);
        UserName_Input.Text = aID;
        UserName_Input.Enabled = false;
        Receiver_Input.Value = ds.Tables[0].Rows[0]["aName"].ToString().Trim();
        string sex = ds.Tables[0].Rows[0]["uSex"].ToString().Trim();
        // Only "男" checks the first radio button; any other stored value checks the second.
        if (sex == "男")
        {
            Sex_Input1.Checked = true;
        }
        else
        {
            Sex_Input2.Checked = true;
        }
        // The real password is never rendered: both password boxes get the placeholder
        // "SystemPwd", and the submit handler swaps it back for this saved value.
        uPwd = ds.Tables[0].Rows[0]["aPwd"].ToString().Trim();
        PassWord_Input1.Attributes.Add("value", "SystemPwd");
        PassWord_Input2.Attributes.Add("value", "SystemPwd");
        Question_Input.Value = ds.Tables[0].Rows[0]["uPwdQuestion"].ToString().Trim();
        Answer_Input.Value = ds.Tables[0].Rows[0]["uPwdAnswer"].ToString().Trim();
        CompanyName_Input.Value = ds.Tables[0].Rows[0]["uCompany"].ToString().Trim();
        UAdd_Input.Value = ds.Tables[0].Rows[0]["uAddress"].ToString().Trim();
        PostCode_Input.Value = ds.Tables[0].Rows[0]["uPost"].ToString().Trim();
        Phone_Input.Value = ds.Tables[0].Rows[0]["uPhone"].ToString().Trim();
        Fax_Input.Value = ds.Tables[0].Rows[0]["uFax"].ToString().Trim();
        Mobile_Input.Value = ds.Tables[0].Rows[0]["uTelephone"].ToString().Trim();
        // Email_Input is set through its value attribute and read back through Text on submit,
        // unlike the fields that use Value.
        Email_Input.Attributes.Add("value", ds.Tables[0].Rows[0]["uEmail"].ToString().Trim());
        QQ_Input.Value = ds.Tables[0].Rows[0]["uQQ"].ToString().Trim();
        HomePage_Input.Value = ds.Tables[0].Rows[0]["uUrl"].ToString().Trim();

    }
    protected void btnPwdModify_Click(object sender, EventArgs e)
    {
        if (this.Session["ValidateCode"] == null)
        {
            cylatro.WebMessageBox.Show("验证码已过期", Request.RawUrl);
            return;
        }
        // Upper-casing the entry makes the comparison case-insensitive as long as the session code
        // is upper-case.
        if (this.Session["ValidateCode"].ToString() != this.imgcode.Text.ToUpper())
        {
            cylatro.WebMessageBox.Show("验证码错误", Request.RawUrl);
            return;
        }

        try
        {
            string astr_aPwd = "";
            // The placeholder means the password is unchanged, so the stored encrypted value is
            // reused as is; anything else is encrypted afresh.
            if (PassWord_Input1.Text.Trim() == "SystemPwd")
            {
                astr_aPwd = uPwd;
            }
            else
            {
                astr_aPwd = cylatro.StringFormat.Encrypting(PassWord_Input1.Text.Trim());
            }
            if (Receiver_Input.Value.Trim().Length > 5)
            {
                cylatro.WebMessageBox.Show("姓名为5个汉字以内！");
                return;
            }
            string sex;
            if (Sex_Input1.Checked == true)
            {
                sex = "男";
            }
            else
            {
                sex = "女";
            }

            // aLimit in the query string marks an admin save: permission is checked again, the
            // given level is stored, and the signed-in account is recorded as agent.
            if (Request.QueryString["aLimit"] != null)
            {
                if (Session["aID"] == null || !op.CheckLimit(Session["aID"].ToString(), 5))
                {
                    cylatro.WebMessageBox.Show("您没有用户管理权限！");
                    return;
                }
                if (op.InsertUserDetailsPro(UserName_Input.Text.Trim(), astr_aPwd, Receiver_Input.Value.Trim(), Request.QueryString["aLimit"].ToString().Trim(), sex, Question_Input.Value.Trim(), Answer_Input.Value.Trim(), CompanyName_Input.Value.Trim(), UAdd_Input.Value.Trim(), PostCode_Input.Value.Trim(), Phone_Input.Value.Trim(), Fax_Input.Value.Trim(), Mobile_Input.Value.Trim(), QQ_Input.Value.Trim(), Email_Input.Text.Trim(), HomePage_Input.Value.Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                {
                    cylatro.WebMessageBox.Show("用户信息已保存！", "SearchUser.aspx");
                }
                else
                {
                    cylatro.WebMessageBox.Show("用户信息保存失败！");
                }
            }
            else
            {
                // Self-registration path: the duplicate, reserved-name and placeholder-password
                // checks apply only here.
                if (op.selectAdminPeople(UserName_Input.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    cylatro.WebMessageBox.Show("该帐号已存在！");
                    return;
                }
                if (UserName_Input.Text.ToLower().Trim() == "system")
                {
                    cylatro.WebMessageBox.Show("注意：该帐号不允许注册！请用其他的帐号！");
                    return;
                }
                // Refusing "SystemPwd" matters here because astr_aPwd would otherwise be the
                // view-state value, which is only set when a record was loaded.
                if (PassWord_Input1.Text.Trim() == "SystemPwd")
                {
                    cylatro.WebMessageBox.Show("注意：不允许使用该密码！");
                    return;
                }
                // The agent's name comes from selectAdminPeople on lbl_oID; if no row comes back,
                // Rows[0] throws and the catch reports a save failure.
                if (op.InsertUserDetailsPro(UserName_Input.Text.Trim(), astr_aPwd, Receiver_Input.Value.Trim(), "客户", sex, Question_Input.Value.Trim(), Answer_Input.Value.Trim(), CompanyName_Input.Value.Trim(), UAdd_Input.Value.Trim(), PostCode_Input.Value.Trim(), Phone_Input.Value.Trim(), Fax_Input.Value.Trim(), Mobile_Input.Value.Trim(), QQ_Input.Value.Trim(), Email_Input.Text.Trim(), HomePage_Input.Value.Trim(), lbl_oID.Text.Trim(), op.selectAdminPeople(lbl_oID.Text.Trim()).Tables[0].Rows[0]["aName"].ToString().Trim()) > 0)
                {
                    // A sign-up that came through an oID link returns to the start page, while the
                    // session path goes to the user search page.
                    if (Request.QueryString["oID"] != null)
                    {
                        cylatro.WebMessageBox.Show("用户注册成功！", "../Default.aspx");

                    }
                    else
                    {
                        cylatro.WebMessageBox.Show("用户注册成功！", "SearchUser.aspx");

                    }
                }
                else
                {
                    cylatro.WebMessageBox.Show("用户注册失败！");
                }
            }

        }
        catch
        {
            cylatro.WebMessageBox.Show("用户信息保存失败！");
        }
    }
}
