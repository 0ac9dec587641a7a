/*
 * Edits a customer account's details for the logged-in agent or for the customer themselves. On
 * first load it keeps pID and Utype in view state. It then loads the account named by aID into the
 * form, once judgeOwner confirms the session user owns it or is its oID, and fills the referrer
 * label. On submit it re-checks the captcha and ownership, keeps the stored password unless a new
 * one was typed, and saves through upDatetb_userDetails. The next page depends on aLimit, oID and
 * Utype in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Sample_userHelpRigister : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Stored password value of the loaded account, kept in view state between the load and the
    /// save.
    /// </summary>
    private string uPwd { get { return (string)ViewState["uPwd"]; } set { ViewState["uPwd"] = value; } }
    public string pID { get { return (string)ViewState["pID"]; } set { ViewState["pID"] = value; } }  //sPupploe 为了解决系统中使用的相应产品页面pID 问题,存于本页的ViewState
    public string utype { get { return (string)ViewState["utype"]; } set { ViewState["utype"] = value; } } // 为了解决下载时注册的用户跳转问题

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            rtpID();

            if (Request.QueryString["Utype"] != null)
            {
                utype = Request.QueryString["Utype"].ToString().Trim();
            }
            if (Request.QueryString["aID"] != null)
            {
                string aID = Request.QueryString["aID"].ToString().Trim();
                // A foreign account aborts the page with Response.End before any of its data is
                // bound.
                if (!judgeOwner(aID))
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.partner-site.example");
                    Response.End();
                }
                databind_userInfo(aID);
            }
            ////////////////////////////////////////////////////////////
            //开始使用业务员推荐
            if (Request.QueryString["oID"] != null)
            {
                // The oID from the link is shown only if judgeOID finds it.
                tuijian.Visible = true;
                string oID = Request.QueryString["oID"].Trim();
                if (judgeOID(oID))
                {
                    lbl_oID.Text = oID;
                }
                else
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.partner-site.example");
                }
            }
            else
            {
                // Without oID, the session aID becomes the referrer under the same check; no
                // session gives the bad-link message.
                tuijian.Visible = true;
                if (Session["aID"] == null)
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.partner-site.example");
                }
                else if (judgeOID(Session["aID"].ToString().Trim()))
                {
                    lbl_oID.Text = Session["aID"].ToString().Trim();
                }
                else
                {
                    cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！", "http://www.partner-site.example");
                }
            }
            ////////////////////////////////////////////////////////////
        }
    }
    public string rtpID()
    {

        // Stores and returns pID only when present; otherwise pID keeps its view-state value,
        // which is null on first load.
        if (Request.QueryString["pID"] != null)
        {
            pID = Request.QueryString["pID"].ToString().Trim();
            return pID;
        }
        else
        {
            return null;
        }
    }

    //判断此oID是否在系统中存在
    private bool judgeOID(string oID)
    {
        // True when selectAdminPeopleJudgeOID returns any row for the ID.
        if (op.selectAdminPeopleJudgeOID(oID).Tables[0].Rows.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    //此帐号是否为登录者本人或其代理的客户
    private bool judgeOwner(string aID)
    {
        DataSet ds = op.selectAdminPeople(aID);
        // Requires a session user, who passes either as the account itself or as the value in that
        // account's oID column. Example: session 'a1' editing 'c7' whose oID is 'a1' passes, while
        // an account with no rows passes only for itself.
        return Session["aID"] != null && (Session["aID"].ToString().Trim() == aID || (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["oID"].ToString().Trim() == Session["aID"].ToString().Trim()));
    }

    private void databind_userInfo(string aID)
    {
        // Rows[0] is read unguarded, so the account must exist; the user-name box is locked to
        // aID.
        DataSet userInfo = op.selectUserInfo(aID);
        UserName_Input.Text = aID;
        UserName_Input.Enabled = false;
        Receiver_Input.Value = userInfo.Tables[0].Rows[0]["aName"].ToString().Trim();
        string sex = userInfo.Tables[0].Rows[0]["uSex"].ToString().Trim();
        // Any value other than '男' selects the second radio button.
        if (sex == "男")
        {
            Sex_Input1.Checked = true;
        }
        else
        {
            Sex_Input2.Checked = true;
        }
        uPwd = userInfo.Tables[0].Rows[0]["aPwd"].ToString().Trim();
        // Both password boxes show the literal 'SystemPwds' and are read-only; btnXg_Click treats
        // that literal as keep-uPwd.
        PassWord_Input1.Attributes.Add("value", "SystemPwds");
        PassWord_Input1.ReadOnly = true;
        PassWord_Input2.ReadOnly = true;
        PassWord_Input2.Attributes.Add("value", "SystemPwds");
        Question_Input.Value = userInfo.Tables[0].Rows[0]["uPwdQuestion"].ToString().Trim();
        Answer_Input.Value = userInfo.Tables[0].Rows[0]["uPwdAnswer"].ToString().Trim();
        CompanyName_Input.Value = userInfo.Tables[0].Rows[0]["uCompany"].ToString().Trim();
        UAdd_Input.Value = userInfo.Tables[0].Rows[0]["uAddress"].ToString().Trim();
        PostCode_Input.Value = userInfo.Tables[0].Rows[0]["uPost"].ToString().Trim();
        Phone_Input.Value = userInfo.Tables[0].Rows[0]["uPhone"].ToString().Trim();
        Fax_Input.Value = userInfo.Tables[0].Rows[0]["uFax"].ToString().Trim();
        Mobile_Input.Value = userInfo.Tables[0].Rows[0]["uTelephone"].ToString().Trim();
        QQ_Input.Value = userInfo.Tables[0].Rows[0]["uQQ"].ToString().Trim();
        Email_Input.Attributes.Add("value", userInfo.Tables[0].Rows[0]["uEmail"].ToString().Trim());
        HomePage_Input.Value = userInfo.Tables[0].Rows[0]["uUrl"].ToString().Trim();
    }
    ///
    ///验证码..................................................................
    ///
    protected void btnXg_Click(object sender, EventArgs e)
    {


        // Each captcha failure reloads the same URL, so pID, aID and the other parameters survive.
        if (Session["ValidateCode"] == null)
        {
            cylatro.WebMessageBox.Show("验证码已过期", Request.RawUrl);

            return;
        }
        if (string.IsNullOrEmpty(imgcode.Text.Trim()))
        {
            cylatro.WebMessageBox.Show("验证码不能为空", Request.RawUrl);
            return;
        }
        if (Session["ValidateCode"].ToString() != imgcode.Text.ToUpper())
        {
            cylatro.WebMessageBox.Show("验证码错误", Request.RawUrl);
            return;

        }
        // Ownership is re-checked against the user name being saved, not only at load time.
        if (!judgeOwner(UserName_Input.Text.Trim()))
        {
            cylatro.WebMessageBox.Show("非正常链接！请与业务员联系！");
            return;
        }

        try
        {
            string uPwd1;
            // 'SystemPwds' reuses the stored value; anything else is passed through
            // StringFormat.Encrypting first.
            if (PassWord_Input1.Text.Trim() == "SystemPwds")
            {
                uPwd1 = uPwd;
            }
            else
            {
                uPwd1 = cylatro.StringFormat.Encrypting(PassWord_Input1.Text.Trim());
            }
            // Names longer than five characters are rejected before any write.
            if (Receiver_Input.Value.Trim().Length > 5)
            {
                cylatro.WebMessageBox.Show("姓名为5个汉字以内！");
                return;
            }
            string sex = "男";
            if (Sex_Input1.Checked)
            {
                sex = "男";
            }
            else
            {
                sex = "女";
            }
            // With aLimit in the query string the save skips the reserved-name checks; a positive
            // return counts as success.
            if (Request.QueryString["aLimit"] != null)
            {
                int u = op.upDatetb_userDetails(UserName_Input.Text.Trim(), uPwd1, Receiver_Input.Value.Trim(), sex, Question_Input.Value.Trim(), Answer_Input.Value.Trim(), CompanyName_Input.Value.Trim(), UAdd_Input.Value.Trim(), PostCode_Input.Value.Trim(), Phone_Input.Value.Trim(), Fax_Input.Value.Trim(), Mobile_Input.Value.Trim(), QQ_Input.Value.Trim(), Email_Input.Text.Trim(), HomePage_Input.Value.Trim());
                if (u > 0)
                {
                    // Utype sends the user to BuyProduct.aspx; otherwise they return to the
                    // product page for pID.
                    if (Request.QueryString["Utype"] != null)
                    {
                        cylatro.WebMessageBox.Show("用户修改成功！", "../Question/BuyProduct.aspx");
                        return;
                    }
                    cylatro.WebMessageBox.Show("用户信息已修改！", "../Question/ViewInfoHelp.aspx?pID=" + pID);

                }
                else
                {
                    cylatro.WebMessageBox.Show("用户信息修改失败！");
                }
            }
            else
            {
                string uName = UserName_Input.Text.ToLower().Trim();
                // The user name is compared lowercased, so any casing of 'system' is refused.
                if (uName == "system")
                {
                    cylatro.WebMessageBox.Show("注意：该帐号不允许注册！请用其他的帐号！");
                    return;
                }
                // The password 'SystemPwd' is refused as well.
                if (PassWord_Input1.Text.Trim() == "SystemPwd")
                {
                    cylatro.WebMessageBox.Show("注意：不允许使用该密码！");
                    return;
                }

                int i = op.upDatetb_userDetails(UserName_Input.Text.Trim(), uPwd1, Receiver_Input.Value.Trim(), sex, Question_Input.Value.Trim(), Answer_Input.Value.Trim(), CompanyName_Input.Value.Trim(), UAdd_Input.Value.Trim(), PostCode_Input.Value.Trim(), Phone_Input.Value.Trim(), Fax_Input.Value.Trim(), Mobile_Input.Value.Trim(), QQ_Input.Value.Trim(), Email_Input.Text.Trim(), HomePage_Input.Value.Trim());
                if (i > 0)
                {
                    // After a save, oID in the link leads to the home page unless Utype is
                    // present; without oID, the user returns to the product page.
                    if (Request.QueryString["oID"] != null)
                    {
                        if (Request.QueryString["Utype"] != null)
                        {
                            cylatro.WebMessageBox.Show("用户修改成功！", "../Question/BuyProduct.aspx");
                            return;
                        }
                        cylatro.WebMessageBox.Show("用户修改成功！", "../Default.aspx");
                    }
                    else
                    {
                        if (Request.QueryString["Utype"] != null)
                        {
                            cylatro.WebMessageBox.Show("用户修改成功！", "../Question/BuyProduct.aspx");
                            return;
                        }
                        cylatro.WebMessageBox.Show("用户修改成功！", "../Question/ViewInfoHelp.aspx?pID=" + pID);
                    }
                }
                else
                {
                    cylatro.WebMessageBox.Show("用户修改失败！");
                }
            }
        }
        catch
        {
            // Any exception in the save path, whether from encryption or the Operation call, ends
            // in this message.
            cylatro.WebMessageBox.Show("用户信息修改失败！");
        }
    }
}
