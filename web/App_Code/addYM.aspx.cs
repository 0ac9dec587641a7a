/*
 * Adds or edits one record that ties an IP to a domain, its comma-separated source domains and
 * homepages, a filing number, a company and two states, stored through cylatro.Operation. On the
 * first request Page_Load checks the session and permission 14, then tries to load the record
 * named by the iID query value: success switches to edit mode with list boxes, and any failure
 * leaves insert mode with text boxes. Insert reads source domains from a text box, update rebuilds
 * them from the list box, and both check each one with JudgeYuming before writing. The other
 * handlers edit the lists, reset the form and poll the session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// The mode (insert or edit) is not stored in a field; it shows only in which buttons are enabled
/// and which table rows are visible, and later handlers depend on those control states.
/// </summary>
public class addYM : System.Web.UI.Page
{
    protected ScriptManager ScriptManager1;
    protected TextBox txt_iIP;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox txt_iYuming;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox txt_iLYuming;
    /// <summary>
    /// Page_Load and btn_reset_Click show txt_ym and txt_sy in insert mode and the lbox_ym,
    /// lbox_ym2, lbox_ym3, lbox_sy and lbox_sy2 rows in edit mode, toggling them as two groups.
    /// </summary>
    protected HtmlTableRow txt_ym;
    protected ListBox lbox_lym;
    protected ImageButton iBtn_upMove;
    protected HtmlTableRow lbox_ym;
    protected ImageButton iBtn_downMove;
    protected ImageButton iBtn_ymRemove;
    protected HtmlTableRow lbox_ym2;
    protected TextBox txt_lym;
    protected ImageButton iBtn_ymInsert;
    protected HtmlTableRow lbox_ym3;
    protected TextBox txt_wsShouye;
    protected HtmlTableRow txt_sy;
    protected ListBox lbox_wsSY;
    protected ImageButton iBtn_syRemove;
    protected HtmlTableRow lbox_sy;
    protected TextBox txt_wsSY;
    protected ImageButton iBtn_syInsert;
    protected HtmlTableRow lbox_sy2;
    protected TextBox txt_iCompany;
    protected TextBox txt_baState;
    protected DropDownList ddl_bState;
    protected DropDownList ddl_wsState;
    protected Label lbl_oID;
    protected Button btn_insert;
    protected Button btn_update;
    protected Button btn_reset;
    /// <summary>
    /// Button1 is disabled when the page opens with frame=true, and btn_update_Click reads
    /// Button1.Enabled to choose how to leave the page after a save.
    /// </summary>
    protected Button Button1;
    protected Timer Timer1;
    protected UpdatePanel UpdatePanel1;
    protected HtmlForm form1;

    /// <summary>
    /// One Operation instance per page object serves every permission check, lookup, insert and
    /// update below.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading and mode selection happen only on the first request; postbacks rely on the
        // controls keeping the values, list items and visibility set here.
        if (!IsPostBack)
        {
            //判断身份验证信息
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                // Permission code 14 gates opening the page; insert and update check codes 11 and
                // 12 separately.
                if (!op.CheckLimit(Session["aID"].ToString(), 14))
                {
                    Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }

            // aName is read without its own null check, so it is assumed to be present whenever
            // aID is.
            lbl_oID.Text = Session["aName"].ToString();
            // Any exception in this block selects insert mode: a missing iID makes ToString throw,
            // a non-numeric one fails in Convert.ToInt32, and an unknown id has no Rows[0].
            try
            {
                int iID = Convert.ToInt32(Request.QueryString["iID"].ToString());

                // Each field issues its own SearchIPYM(iID) call and reads the first row of the
                // first table.
                txt_iIP.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iIP"].ToString();
                txt_iYuming.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iYuming"].ToString();
                txt_baState.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["baState"].ToString();
                txt_iCompany.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iCompany"].ToString();
                // Setting the Text of a DropDownList selects the item whose value matches the
                // stored state.
                ddl_bState.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["bState"].ToString();
                ddl_wsState.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["wsState"].ToString();

                string iLYuming = op.SearchIPYM(iID).Tables[0].Rows[0]["iLYuming"].ToString();
                // Stored source domains are comma-separated and blank pieces are dropped, so
                // "a.x.com, ,b.x.com" yields two list items. The else branch covers a single
                // value, which is added only if it is not blank.
                if (iLYuming.Split(',').Length > 1)//来源域名
                {
                    for (int i = 0; i < iLYuming.Split(',').Length; i++)
                    {
                        if (iLYuming.Split(',')[i].Trim() != "")
                            lbox_lym.Items.Add(iLYuming.Split(',')[i].Trim());
                    }
                }
                else
                {
                    if (iLYuming.Trim() != "")
                        lbox_lym.Items.Add(iLYuming.Trim());
                }
                //弹出页面编辑
                String frame = Request.Params["frame"];
                // frame=true marks the page as shown inside a popup frame: the cancel button is
                // disabled and its client click suppressed, and that disabled state is what
                // btn_update_Click later reads.
                if (frame != null && frame == "true")
                {
                    Button1.Enabled = false;
                    Button1.Attributes.Add("onclick", "return false;");
                }

                // Homepages use the same comma format and blank-skipping as the source domains.
                string wsShouye = op.SearchIPYM(iID).Tables[0].Rows[0]["wsShouye"].ToString();
                if (wsShouye.Split(',').Length > 1)
                {
                    for (int i = 0; i < wsShouye.Split(',').Length; i++)
                    {
                        if (wsShouye.Split(',')[i].Trim() != "")
                            lbox_wsSY.Items.Add(wsShouye.Split(',')[i].Trim());
                    }
                }
                else
                {
                    if (wsShouye.Trim() != "")
                        lbox_wsSY.Items.Add(wsShouye.Trim());
                }

                btn_insert.Enabled = false;
                btn_update.Enabled = true;
                // The domain is locked in edit mode because updateMessage looks up the stored
                // record by the domain text, and the update call passes it as well.
                txt_iYuming.Enabled = false;

                // Edit mode hides the text-entry rows and shows the list-box rows.
                txt_ym.Visible = false;
                txt_sy.Visible = false;
                lbox_ym.Visible = true;
                lbox_ym2.Visible = true;
                lbox_ym3.Visible = true;
                lbox_sy.Visible = true;
                lbox_sy2.Visible = true;
            }
            catch
            {
                // Insert mode only shows the text rows here; the list-box rows keep whatever
                // visibility the markup gives them.
                btn_update.Enabled = false;
                btn_insert.Enabled = true;

                txt_ym.Visible = true;
                txt_sy.Visible = true;
            }
        }
    }

    #region 表格添加数据
    protected void btn_insert_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }
        else
        {
            // Adding requires permission code 11.
            if (!op.CheckLimit(Session["aID"].ToString(), 11))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有网安添加权限！');parent.mainFrame.history.go(-1);", true);
                return;
            }
        }
        #region 来源域名与域名校验

        if (txt_iLYuming.Text.Trim().Split(',').Length > 1)
        {
            for (int i = 0; i < txt_iLYuming.Text.Trim().Split(',').Length; i++)
            {
                // JudgeYuming is called a second time only to tell a mismatch (0) from illegal
                // characters (-1) for the message; the first failing piece ends the handler.
                if (JudgeYuming(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) != 1)
                {
                    // User text is passed through JavaScriptStringEncode before it is placed
                    // inside the single-quoted alert string.
                    if (JudgeYuming(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) == 0)
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名" + HttpUtility.JavaScriptStringEncode(txt_iYuming.Text.Trim()) + "与来源域名" + HttpUtility.JavaScriptStringEncode(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) + "不匹配！');", true);
                    else
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名" + HttpUtility.JavaScriptStringEncode(txt_iYuming.Text.Trim()) + "或者来源域名" + HttpUtility.JavaScriptStringEncode(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) + "非法！');", true);

                    return;
                }
            }
        }
        else
        {
            // A single value, including an empty box, is checked once; an empty box passes only if
            // the domain box is also empty.
            if (JudgeYuming(txt_iLYuming.Text.Trim()) != 1)
            {
                if (JudgeYuming(txt_iLYuming.Text.Trim()) == 0)
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名与来源域名不匹配！');", true);
                else
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名或者来源域名非法！');", true);

                return;
            }
        }
        #endregion

        // The domain is the uniqueness key: an existing row for it blocks the insert and sends the
        // browser back to AddBeiAn.aspx.
        try
        {
            //判断是否存在该域名
            if (op.SearchIPYM(txt_iYuming.Text.Trim()).Tables[0].Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该域名已经存在！');location='AddBeiAn.aspx';", true);
            }
            else
            {
                // Both branches make the same InsertBeiAnPro call, passing the whole source-domain
                // text and, separately, its first piece; a change to the arguments has to be made
                // in both. A return value above zero counts as success.
                if (txt_iLYuming.Text.Trim().Split(',').Length > 1)//来源域名
                {
                    if (op.InsertBeiAnPro(txt_iIP.Text.Trim(), txt_iYuming.Text.Trim(), txt_iLYuming.Text.Trim(), txt_wsShouye.Text.Trim(), 
                        txt_baState.Text.Trim(), txt_iCompany.Text.Trim(), ddl_bState.Text.Trim(), ddl_wsState.Text.Trim(), 
                        txt_iLYuming.Text.Trim().Split(',')[0].Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息添加成功！');location='AddBeiAn.aspx';", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息添加失败！');", true);
                    }
                }
                else
                {
                    if (op.InsertBeiAnPro(txt_iIP.Text.Trim(), txt_iYuming.Text.Trim(), txt_iLYuming.Text.Trim(), txt_wsShouye.Text.Trim(), 
                        txt_baState.Text.Trim(), txt_iCompany.Text.Trim(), ddl_bState.Text.Trim(), ddl_wsState.Text.Trim(), 
                        txt_iLYuming.Text.Trim().Split(',')[0].Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息添加成功！');location='AddBeiAn.aspx';", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息添加失败！');", true);
                    }
                }
            }
        }
        catch
        {
            // Failures of the lookup or insert land here; a lost session is reported through
            // Response.Write, and anything else as a plain failure alert.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息添加失败！');", true);
            }
        }
    }
    #endregion

    #region 合法性判断(域名|来源域名)
    private int JudgeYuming(string iLYuming)
    {
        string st = "";
        bool flag = false;
        for (int i = 0; i < iLYuming.Length; i++)
        {
            if ((iLYuming[i] >= '0' && iLYuming[i] <= '9') || (iLYuming[i] >= 'A' && iLYuming[i] <= 'Z') || (iLYuming[i] >= 'a' && iLYuming[i] <= 'z') || (iLYuming[i] == '.'||iLYuming[i]=='-'))
            {
                if (flag)
                    st += iLYuming[i];
                if (iLYuming[i] == '.')
                {
                    flag = true;
                }

            }
            else
                return -1;
        }
        // Only one leading label is removed, so "a.b.x.com" gives "b.x.com" and does not match
        // "x.com"; a value with no dot gives "".
        if (st.Trim() == txt_iYuming.Text.Trim())
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    #endregion

    protected void btn_update_Click(object sender, EventArgs e)
    {

        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }
        else
        {
            // Editing requires permission code 12.
            if (!op.CheckLimit(Session["aID"].ToString(), 12))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有网安修改权限！');parent.mainFrame.history.go(-1);", true);
                return;
            }
        }
        // In edit mode the list box is the source of the data: items are joined with commas and no
        // trailing comma, so the items "a.x.com" and "b.x.com" become "a.x.com,b.x.com". An empty
        // list gives "", which then fails validation as a mismatch unless the domain is empty.
        string iLYuming = "";
        for (int i = 0; i < lbox_lym.Items.Count; i++)
        {
            if (i == lbox_lym.Items.Count - 1)
                iLYuming += lbox_lym.Items[i].Text.Trim();
            else
                iLYuming += lbox_lym.Items[i].Text.Trim() + ",";
        }
        // Homepages are joined the same way but are not validated.
        string wsShouye = "";
        for (int i = 0; i < lbox_wsSY.Items.Count; i++)
        {
            if (i == lbox_wsSY.Items.Count - 1)
                wsShouye += lbox_wsSY.Items[i].Text.Trim();
            else
                wsShouye += lbox_wsSY.Items[i].Text.Trim() + ",";
        }
        #region 来源域名与域名校验

        // This runs the same per-piece validation as btn_insert_Click, applied to the joined list
        // items.
        if (iLYuming.Trim().Split(',').Length > 1)
        {
            for (int i = 0; i < iLYuming.Trim().Split(',').Length; i++)
            {
                if (JudgeYuming(iLYuming.Trim().Split(',')[i].Trim()) != 1)
                {
                    if (JudgeYuming(iLYuming.Trim().Split(',')[i].Trim()) == 0)
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名" + HttpUtility.JavaScriptStringEncode(txt_iYuming.Text.Trim()) + "与来源域名" + HttpUtility.JavaScriptStringEncode(iLYuming.Trim().Split(',')[i].Trim()) + "不匹配！');", true);
                    else
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名" + HttpUtility.JavaScriptStringEncode(txt_iYuming.Text.Trim()) + "或者来源域名" + HttpUtility.JavaScriptStringEncode(iLYuming.Trim().Split(',')[i].Trim()) + "非法！');", true);

                    return;
                }
            }
        }
        else
        {
            if (JudgeYuming(iLYuming.Trim()) != 1)
            {
                if (JudgeYuming(iLYuming.Trim()) == 0)
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名与来源域名不匹配！');", true);
                else
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('域名或者来源域名非法！');", true);

                return;
            }
        }
        #endregion
        #region 修改
        //修改后的判断
        try
        {
            // updateMessage() is an argument, so it runs before UpdateBeiAnPro and reads the
            // stored values as they were before this save. The joined list is passed along with
            // its first piece separately, so list order decides which source domain fills that
            // position; the up and down buttons change it.
            if (iLYuming.Trim().Split(',').Length > 1)
            {
                if (op.UpdateBeiAnPro(txt_iIP.Text.Trim(), txt_iYuming.Text.Trim(), iLYuming.Trim(), wsShouye,
                    txt_baState.Text.Trim(), txt_iCompany.Text.Trim(), ddl_bState.Text.Trim(), ddl_wsState.Text.Trim(),
                    iLYuming.Trim().Split(',')[0].Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim(),
                    System.DateTime.Now, updateMessage()) > 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改成功！');location='SearchBeiAnExt.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改失败！');", true);
                }
            }
            else
            {
                if (op.UpdateBeiAnPro(txt_iIP.Text.Trim(), txt_iYuming.Text.Trim(), iLYuming.Trim(), wsShouye,
                    txt_baState.Text.Trim(), txt_iCompany.Text.Trim(), ddl_bState.Text.Trim(), ddl_wsState.Text.Trim(),
                    iLYuming.Trim().Split(',')[0].Trim(), Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim(),
                    System.DateTime.Now, updateMessage()) > 0)
                {
                    // When Button1 is disabled (the page was opened with frame=true), the page
                    // reloads itself and calls parent.refresh() instead of going to the search
                    // page.
                    if (Button1.Enabled == true)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改成功！');location='SearchBeiAnExt.aspx';", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改成功！');window.location.reload();parent.refresh()", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改失败！');", true);
                }
            }
        }
        catch
        {
            // This also catches failures from updateMessage, such as no stored row for the domain,
            // where Rows[0] throws.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('网站备案信息修改失败！');", true);
            }

        }
        #endregion
    }

    #region 更新提示信息
    /// <summary>
    /// Builds a change log line. The stored values are fetched by the domain text, one SearchIPYM
    /// call per field, and compared as plain strings with the current control values. The lists are
    /// rejoined exactly as btn_update_Click does. Each changed field appends a "from … to …" clause
    /// in a fixed order: IP, source domains, homepages, company, filing number, filing state, site
    /// state. If nothing changed, only the header is returned.
    /// </summary>
    private string updateMessage()
    {
        string iYuming = txt_iYuming.Text.Trim();

        #region 之前信息
        string iIP_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iIP"].ToString();
        string baState_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["baState"].ToString();
        string iCompany_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iCompany"].ToString();
        string bState_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["bState"].ToString();
        string wsState_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["wsState"].ToString();
        string iLYuming_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["iLYuming"].ToString();
        string wsShouy_before = op.SearchIPYM(iYuming).Tables[0].Rows[0]["wsShouye"].ToString();
        #endregion

        #region 当前信息
        string iIP_after = txt_iIP.Text.Trim();
        string baState_after = txt_baState.Text.Trim();
        string iCompany_after = txt_iCompany.Text.Trim();
        string bState_after = ddl_bState.Text.Trim();
        string wsState_after = ddl_wsState.Text.Trim();
        string iLYuming_after = "";
        string wsShouy_after = "";
        for (int i = 0; i < lbox_lym.Items.Count; i++)
        {
            if (i == lbox_lym.Items.Count - 1)
                iLYuming_after += lbox_lym.Items[i].Text.Trim();
            else
                iLYuming_after += lbox_lym.Items[i].Text.Trim() + ",";
        }
       
        
        for (int i = 0; i < lbox_wsSY.Items.Count; i++)
        {
            if (i == lbox_wsSY.Items.Count - 1)
                wsShouy_after += lbox_wsSY.Items[i].Text.Trim();
            else
                wsShouy_after += lbox_wsSY.Items[i].Text.Trim() + ",";
        }
        
        #endregion

        // Clauses are concatenated directly after the header and after each other, with no
        // separator.
        string message = "域名：" + iYuming + "修改信息如下：";
        if (iIP_before != iIP_after)
            message += "IP由" + iIP_before + "改为" + iIP_after;

        // The comparison is textual, so a stored "a.x.com, b.x.com" and the rejoined
        // "a.x.com,b.x.com" count as a change even though the items are the same.
        if (iLYuming_before != iLYuming_after)
            message += "来源域名由" + iLYuming_before + "改为" + iLYuming_after;

        if (wsShouy_before != wsShouy_after)
            message += "网站首页由" + wsShouy_before + "改为" + wsShouy_after;

        if (iCompany_before != iCompany_after)
            message += "主办单位由" + iCompany_before + "改为" + iCompany_after;

        if (baState_before != baState_after)
            message += "备案号由" + baState_before + "改为" + baState_after;

        if (bState_before != bState_after)
            message += "备案状态由" + bState_before + "改为" + bState_after;

        if (wsState_before != wsState_after)
            message += "网站状态由" + wsState_before + "改为" + wsState_after;


        return message;
    }
    #endregion

    #region 重置
    protected void btn_reset_Click(object sender, EventArgs e)
    {
        // Returns the page to insert mode: it clears the text boxes, unlocks the domain and swaps
        // the row visibility back. List box items, dropdown selections and Button1 are left as
        // they are.
        btn_update.Enabled = false;
        btn_insert.Enabled = true;
        txt_iYuming.Enabled = true;
        txt_iIP.Text = "";
        txt_iYuming.Text = "";
        txt_baState.Text = "";
        txt_iCompany.Text = "";
        txt_iLYuming.Text = "";
        txt_wsShouye.Text = "";

        lbox_ym.Visible = false;
        txt_ym.Visible = true;
        lbox_sy.Visible = false;
        txt_sy.Visible = true;

        lbox_ym2.Visible = false;
        lbox_ym3.Visible = false;
        lbox_sy2.Visible = false;
    }
    #endregion

    #region 取消退出编辑
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Cancel leaves for the search page; in frame mode this button is disabled and its client
        // click returns false.
        Response.Redirect("SearchBeiAnExt.aspx");
    }
    #endregion
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        // Each tick is a request in the current session. A key holding an empty string redirects
        // to the login page, and a missing key makes ToString throw so the catch redirects as
        // well. Otherwise each value is written back unchanged.
        try
        {
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
                Response.Redirect("../Default.aspx");
            }
            else
            {
                Session["aID"] = Session["aID"].ToString();
                Session["aName"] = Session["aName"].ToString();
                Session["aLimit"] = Session["aLimit"].ToString();
            }
        }
        catch
        {
            Response.Redirect("../Default.aspx");
        }
    }

    #region 网站首页添加与删除列表
    protected void btn_addSY_Click(object sender, EventArgs e)
    {
        // Adds a trimmed, non-blank homepage and clears the entry box without checking for
        // duplicates, the same steps as iBtn_syInsert_Click.
        if (txt_wsSY.Text.Trim() != "")
        {
            lbox_wsSY.Items.Add(txt_wsSY.Text.Trim());
            txt_wsSY.Text = "";
        }
    }
    protected void btn_deleteSY_Click(object sender, EventArgs e)
    {
        // With nothing selected, SelectedItem is null and nothing is removed.
        if (lbox_wsSY.SelectedItem != null)
            lbox_wsSY.Items.RemoveAt(lbox_wsSY.SelectedIndex);
    }
    #endregion

    //上移
    protected void iBtn_upMove_Click(object sender, ImageClickEventArgs e)
    {
        // Swaps the text of the selected item with the item above and moves the selection with it,
        // which changes the list order and so the first source domain passed on update. At index 0
        // nothing happens. With no selection, SelectedIndex is -1, SelectedItem is null, and the
        // resulting exception is swallowed.
        try
        {
            if (lbox_lym.SelectedIndex != 0)
            {
                string tempStr;
                //交换内容
                tempStr = lbox_lym.SelectedItem.Text;
                lbox_lym.SelectedItem.Text = lbox_lym.Items[lbox_lym.SelectedIndex - 1].Text;
                lbox_lym.Items[lbox_lym.SelectedIndex - 1].Text = tempStr;
                //交换选中项
                lbox_lym.SelectedIndex = lbox_lym.SelectedIndex - 1;
            }
        }
        catch
        { }
    }
    //下移
    protected void iBtn_downMove_Click(object sender, ImageClickEventArgs e)
    {
        // This mirrors the move-up handler: the last item stays put, and on an empty list
        // SelectedIndex -1 equals Count - 1, so nothing runs. With items but no selection, the
        // null SelectedItem throws and the catch swallows it.
        try
        {
            if ((lbox_lym.SelectedIndex != (lbox_lym.Items.Count - 1)))
            {
                string tempStr;
                //交换内容
                tempStr = lbox_lym.SelectedItem.Text;
                lbox_lym.SelectedItem.Text = lbox_lym.Items[lbox_lym.SelectedIndex + 1].Text;
                lbox_lym.Items[lbox_lym.SelectedIndex + 1].Text = tempStr;
                //交换选中项
                lbox_lym.SelectedIndex = lbox_lym.SelectedIndex + 1;
            }
        }
        catch
        { }
    }
    //删除
    protected void iBtn_ymRemove_Click(object sender, ImageClickEventArgs e)
    {
        // With nothing selected, RemoveAt(-1) throws and the empty catch turns the click into a
        // no-op.
        try
        {
            lbox_lym.Items.RemoveAt(lbox_lym.SelectedIndex);
        }
        catch
        { }
    }
    //添加
    protected void iBtn_ymInsert_Click(object sender, ImageClickEventArgs e)
    {
        // New source domains are only trimmed and checked for blank here; JudgeYuming checks them
        // when btn_update_Click saves. Duplicates are allowed.
        if (txt_lym.Text.Trim() != "")
        {
            lbox_lym.Items.Add(txt_lym.Text.Trim());
            txt_lym.Text = "";
        }

    }
    //网站首页删除
    protected void iBtn_syRemove_Click(object sender, ImageClickEventArgs e)
    {
        // Removes the selected homepage; the null check turns a click with no selection into a
        // no-op.
        if (lbox_wsSY.SelectedItem != null)
            lbox_wsSY.Items.RemoveAt(lbox_wsSY.SelectedIndex);
    }
    //网站首页添加
    protected void iBtn_syInsert_Click(object sender, ImageClickEventArgs e)
    {
        // Adds a trimmed, non-blank homepage and clears the entry box, the same steps as
        // btn_addSY_Click.
        if (txt_wsSY.Text.Trim() != "")
        {
            lbox_wsSY.Items.Add(txt_wsSY.Text.Trim());
            txt_wsSY.Text = "";
        }
    }

}
