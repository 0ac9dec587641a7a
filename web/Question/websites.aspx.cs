/*
 * Collects a website filing request for one of the signed-in user's server IPs. Page_Load fills
 * the IP list. btn_insert_Click checks every comma-separated source domain with JudgeYuming,
 * requires an IP and a domain not yet recorded, then saves the request with status 未备案.
 * Timer1_Tick polls the session and redirects to the login page when any of its three values is
 * missing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class addYM :System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // The script is written straight into the response, and the IP list is left
                // unfilled.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            dp_iIP.DataSource = op.selectUserServerIP(Session["aID"].ToString());
            dp_iIP.DataTextField = "display";
            dp_iIP.DataValueField = "value";
            dp_iIP.DataBind();
            // The placeholder has an empty value, which btn_insert_Click treats as no IP chosen.
            dp_iIP.Items.Insert(0, new ListItem("---------请选择IP----------", ""));
        }
    }
    /// <summary>
    /// 备案信息提交申请
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_insert_Click(object sender, EventArgs e)
    {
        //信息备案提交申请时session丢失
        if (Session["aID"] == null)
        {
            // The session can expire while the form is open, so it is checked again before any
            // work.
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), 
                "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';",
                true);

            return;
        }
        //判断网站信息录入的来源域名是否有错误（即来源域名中域名中包含中文等)
        if (txt_iLYuming.Text.Trim().Split(',').Length > 1)
        {
            //如果来源域名中有多个域名，则判断每个来源域名中域名是否有中文等
            for (int i = 0; i < txt_iLYuming.Text.Trim().Split(',').Length; i++)
            {
                // Entries are checked in order, and the first bad one stops the submission with a
                // message naming it; JudgeYuming returns 0 for a mismatch and -1 for an illegal
                // character.
                if (JudgeYuming(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) != 1)
                {
                    //如果不为1则表明来源域名中域名有中文存在或来源域名中域名与域名不相同
                    if (JudgeYuming(txt_iLYuming.Text.Trim().Split(',')[i].Trim()) == 0)
                    {
                        //如果来源域名中域名与域名不相同
                        ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                           "click", "alert('域名" + txt_iYuming.Text.Trim() + "与来源域名" + txt_iLYuming.Text.Trim().Split(',')[i].Trim() + "不匹配！');",
                           true);
                        return;
                    }
                    else
                    {
                        //域名中有中文
                        ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                          "click", "alert('域名" + txt_iYuming.Text.Trim() + "或者来源域名" + txt_iLYuming.Text.Trim().Split(',')[i].Trim() + "非法！');",
                          true);
                        return;
                    }
                }
            }
        }
        else
        {
            //如果来源域名中只有一个域名，则判断域名是否有中文等
            if (JudgeYuming(txt_iLYuming.Text.Trim()) != 1)
            {
                //如果不为1则表明来源域名中域名有中文存在或来源域名中域名与域名不相同
                if (JudgeYuming(txt_iLYuming.Text.Trim()) == 0)
                {
                    //如果来源域名中域名与域名不相同                   
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                        "click", "alert('域名与来源域名不匹配！');",
                        true);

                    return;
                }
                else
                {
                    //域名中有中文
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                         "click", "alert('域名或者来源域名非法！');",
                         true);

                    return;
                }
            }
        }
        try
        {
            if (dp_iIP.SelectedValue == "" || dp_iIP.SelectedItem == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                  "click", "alert('请选择您的IP!');",
                  true);
                return;
            }

            // A domain that SearchIPYM already returns is refused.
            if (op.SearchIPYM(txt_iYuming.Text.Trim()).Tables[0].Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                  "click", "alert('该域名已经存在！');",
                  true);
                return;
            }
            else
            {
                // The full source-domain text and, separately, its first entry are both saved; a
                // return of 1 means the insert succeeded.
                int i = op.InsertBeiAnPro(dp_iIP.SelectedValue, txt_iYuming.Text.Trim(), txt_iLYuming.Text.Trim(), txt_wsShouye.Text.Trim(), "", txt_iCompany.Text.Trim(), "未备案", "", txt_iLYuming.Text.Trim().Split(',')[0].Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                if (i == 1)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                       "click", "alert('网站备案信息已提交申请!');window.location.reload();",
                       true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                       "click", "alert('网站备案信息申请失败!');",
                       true);
                }
            }
        }
        catch
        {
            // On any exception the session is checked again; if it is gone, the login script is
            // written directly into the response.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                "click", "alert('网站备案信息申请失败！');",
                true);
                return;
            }
        }
    }
  /// <summary>
    /// 判断网站录入的来源域名是否正确（域名是否含有中文等)
    /// </summary>
    /// <param name="iLYuming"></param>
    /// <returns></returns>
    private int JudgeYuming(string iLYuming)
    {
        string str = "";
        bool flag = false;
        for (int i = 0; i < iLYuming.Length; i++)
        {
            if (((iLYuming[i] < '0') || (iLYuming[i] > '9')) && ((iLYuming[i] < 'A') || (iLYuming[i] > 'Z')) && ((iLYuming[i] < 'a') || (iLYuming[i] > 'z')) && (iLYuming[i] != '.') && (iLYuming[i] != '-'))
            {
                return -1;
            }
            if (flag)
            {
                str = str + iLYuming[i];
            }
            if (iLYuming[i] == '.')
            {
                flag = true;
            }
        }
        if (str.Trim() == this.txt_iYuming.Text.Trim())
        {
            return 1;
        }
        return 0;
    }
    protected void btn_reset_Click(object sender, EventArgs e)
    {
        // Restores the form to its initial editable state, re-enabling the submit button and the
        // domain box.
        btn_insert.Enabled = true;
        txt_iYuming.Enabled = true;
        txt_iYuming.Text = "";
        txt_iCompany.Text = "";
        txt_iLYuming.Text = "";
        txt_wsShouye.Text = "";
        txt_ym.Visible = true;
        txt_sy.Visible = true;
    }
    /// <summary>
    /// 判断session是否丢失
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        //判断session是否消失或超时
        try
        {
            // A missing value makes ToString run on null and throw, and the catch turns that into
            // the same redirect.
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
                Response.Redirect("../Default.aspx");
            }
            else
            {
                // Each value is written back unchanged; every tick is a request that touches the
                // session, which resets its idle timeout.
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
}
