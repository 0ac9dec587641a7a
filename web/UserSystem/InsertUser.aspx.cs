/*
 * Serves one form for creating, editing and deleting back-office accounts, and Page_Load picks the
 * mode on the first request. If the query string carries aID and the lookup returns a row, the
 * form is filled from that row, the account field is locked, and only update and delete are
 * enabled. Otherwise the exception thrown by that lookup drops the page into insert mode. Every
 * button handler repeats the session and CheckLimit(…, 5) checks before touching data. Results are
 * reported through startup scripts registered on UpdatePanel1, so they run after a partial
 * postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class SystemAdmin_InsertUser : System.Web.UI.Page
{
    /// <summary>
    /// A new Page instance is created for every request, so each request gets a fresh instance of
    /// this field, and all handlers in it share that one.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Mode setup runs only on the first request; on postbacks the controls keep the values and
        // enabled states set here.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // The script sends the parent frame to the login page; returning skips the data
                // loading but the page still renders.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 5))
                {
                    Response.Write("<script>alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);</script>");
                    // Response.End stops processing here, so no account data is loaded for a
                    // caller who fails the check.
                    Response.End();
                }
            }
            // Update and delete start disabled and are turned on only when the edit-mode lookup
            // below succeeds.
            btn_update.Enabled = false;
            btn_Delete.Enabled = false;
            // The role list is bound first so that assigning ddl_aLimit.Text below can select one
            // of its items.
            databind_ddlLimit();
            // The try doubles as the mode switch: a missing aID makes ToString throw, an empty
            // result makes Rows[0] throw, and either way the catch sets up insert mode.
            try
            {
                string aID = Request.QueryString["aID"].ToString();
                // The first argument selects the kind of search; delete calls the same method with
                // "帐号".
                DataSet ds = op.SearchAdminPeople("代理人", aID);
                txt_aID.Text = aID;
                txt_aName.Text = ds.Tables[0].Rows[0]["aName"].ToString();

                // Setting the value attribute rather than Text puts the decrypted password into
                // the rendered input, so update re-encrypts whatever is left in the box.
                txt_aPwd.Attributes.Add("value", cylatro.StringFormat.Decrypting(ds.Tables[0].Rows[0]["aPwd"].ToString()));
                ddl_aLimit.Text = ds.Tables[0].Rows[0]["aLimit"].ToString();
                ddl_topLimit.Text = ds.Tables[0].Rows[0]["aLimitBelong"].ToString();

                // The agent field is editable in edit mode so update can send a changed agent; in
                // insert mode it is locked.
                txt_daili.Enabled = true;
                txt_daili.Text = ds.Tables[0].Rows[0]["oID"].ToString().Trim();

                // The account ID is the key for update and delete, so it is locked, and insert is
                // disabled so it cannot be pressed for a loaded record.
                txt_aID.Enabled = false;
                btn_insert.Enabled = false;
                btn_update.Enabled = true;
                btn_Delete.Enabled = true;
            }
            catch
            {
                // In insert mode the box only displays the signed-in account as agent;
                // btn_insert_Click takes the agent from the session, not from this box.
                txt_daili.Text = Session["aID"].ToString().Trim();
                txt_daili.Enabled = false;
            }
        }

    }
    //绑定权限下拉列表信息
    protected void databind_ddlLimit()
    {
        // Text and value are both roleName, so the selected value is a role name, and the handlers
        // resolve the numeric roleID from it with SearchALimitByRole.
        ddl_aLimit.DataSource = op.SearchALimit().Tables[0].DefaultView;
        ddl_aLimit.DataTextField = "roleName";
        ddl_aLimit.DataValueField = "roleName";
        ddl_aLimit.DataBind();
    }

    //添加管理员
    #region
    protected void btn_insert_Click(object sender, EventArgs e)
    {
        // The session is checked again on every click because it can expire between page load and
        // postback.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 5))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                // Length counts characters, so the limit is five characters of any script; for
                // example, "abcdef" (6) is refused.
                if (txt_aName.Text.Trim().Length > 5)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('姓名为5个汉字以内！');", true);
                    return;
                }
                // Both this rejection and the reserved-name one navigate to InsertUser.aspx
                // without a query string, which reopens the page in insert mode with a cleared
                // form.
                if (op.selectAdminPeople(txt_aID.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该帐号已存在！');location='InsertUser.aspx';", true);
                    return;
                }
                // ToLower plus Trim makes the reserved-name test case-insensitive and ignores
                // padding, so " System " becomes "system" and is refused.
                if (txt_aID.Text.ToLower().Trim() == "system")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：该帐号不允许注册！请用其他的帐号！');location='InsertUser.aspx';", true);
                    return;
                }
                try
                {
                    // Trim is applied before encrypting, so leading and trailing spaces never
                    // become part of the stored password.
                    string astr_aPwd = cylatro.StringFormat.Encrypting(txt_aPwd.Text.Trim());
                    string sAddLimits = ddl_topLimit.Text.Trim();
                    // Accounts whose top level is "客户" are refused here and the user is sent to
                    // UserRg.aspx, which is where such accounts are registered.
                    if (sAddLimits == "客户")
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('此处不允许添加客户信息！');location='UserRg.aspx';", true);
                        return;
                    }
                    // If the chosen role name has no row, Rows[0] throws and the catch reports a
                    // failed insert.
                    int aLimit = Convert.ToInt32(op.SearchALimitByRole(ddl_aLimit.Text.Trim()).Tables[0].Rows[0]["roleID"].ToString());
                    // Both the role name and its ID are stored, together with the signed-in
                    // account's ID and name; any positive return counts as success, and a missing
                    // Session["aName"] throws into the catch.
                    if (op.InsertAdminPeople(txt_aID.Text.Trim(), astr_aPwd, txt_aName.Text.Trim(), sAddLimits, ddl_aLimit.Text.Trim(), aLimit, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户信息添加成功！');location='InsertUser.aspx';", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：用户信息添加失败！');location='InsertUser.aspx';", true);
                    }
                }
                catch
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：用户信息添加失败！');location='InsertUser.aspx';", true);
                }
            }
        }
    }
    /// <summary>
    /// Saves the loaded record. Unlike insert, it requires a non-empty password and resolves the
    /// agent's display name. It treats the result of UpdateAdminPeople in three ways: 1 is success
    /// and returns to the search page, -1 reports that the agent does not exist, and any other
    /// value is a general failure.
    /// </summary>
    protected void btn_update_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 5))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                try
                {
                    if (txt_aPwd.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：用户密码不能为空！');", true);
                        return;
                    }

                    string astr_aPwd = cylatro.StringFormat.Encrypting(txt_aPwd.Text.Trim());
                    string aLimit = ddl_aLimit.Text.Trim();
                    string tdaili = null;
                    string tdailian = null;
                    // The literal "system" skips the name lookup and is used as both agent ID and
                    // agent name; any other agent is looked up with selectUserInfo, and an unknown
                    // one throws on Rows[0], which the catch reports as a failed update.
                    if (txt_daili.Text.Trim() == "system")
                    {
                        tdaili = "system";
                        tdailian = "system";
                    }
                    else
                    {
                        tdaili = txt_daili.Text.Trim();
                        tdailian = op.selectUserInfo(txt_daili.Text.Trim()).Tables[0].Rows[0]["aName"].ToString();
                    }
                    int aRoleID = Convert.ToInt32(op.SearchALimitByRole(aLimit).Tables[0].Rows[0]["roleID"].ToString());
                    // txt_daili is passed twice, once directly and once as tdaili; for any agent
                    // the two strings are equal.
                    int int_i = op.UpdateAdminPeople(txt_aID.Text.Trim(), astr_aPwd, txt_aName.Text.Trim(), ddl_topLimit.Text.Trim(), aLimit, aRoleID, txt_daili.Text.Trim(), tdaili, tdailian);
                    if (int_i == 1)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户信息修改成功！');location='SearchUser.aspx';", true);
                    }
                    else if (int_i == -1)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该代理人不存在！');", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：用户信息修改失败！');", true);
                    }
                }
                catch
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户信息修改失败！');", true);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Deletes the account named in the query string, not the one in txt_aID. It looks the record
    /// up again so the role column, index 3 of the result, can go into the description passed to
    /// DeleteAdminPeople with the acting account.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 5))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有用户管理权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                try
                {
                    string aID = Request.QueryString["aID"].ToString();
                    DataSet ds = op.SearchAdminPeople("帐号", aID);
                    string db_aRole = ds.Tables[0].Rows[0][3].ToString();
                    // For example, ID "u01", name "abc" and role "admin" give "u01 abc admin".
                    string uDetails = txt_aID.Text.Trim() + " " + txt_aName.Text.Trim() + " " + db_aRole;
                    int int_i = op.DeleteAdminPeople(aID, uDetails, Session["aID"].ToString(), Session["aName"].ToString());
                    if (int_i == 1)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('此用户已被成功删除！');", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：此用户删除失败！');", true);
                    }
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户信息删除成功！');location='SearchUser.aspx';", true);
                }
                catch
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意:用户信息删除失败！');", true);
                }
            }
        }
    }
    protected void lbtn_addLimit_Click(object sender, EventArgs e)
    {
        // Role management lives on another page; Redirect ends the current request.
        Response.Redirect("PowerManage/LimitManager.aspx");
    }
}
