/*
 * Records a deposit or withdrawal against a customer account on behalf of the logged-in
 * administrator. Page_Load checks the session and permission 33 only on the first request, so the
 * submit handler repeats both checks before doing anything. On submit the handler looks up the
 * customer and computes the new balance from the stored uMoney and the entered amount. It refuses
 * a negative result and passes both the amount and the new balance to InsertFinance. Changing the
 * customer box shows a preview of the balance arithmetic without saving anything.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class FinanceSystem_AdminFinance : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // The script sets parent.location, so the whole frameset goes to the login page
                // and not only this inner frame.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>"); 
                return;
            }
            // Permission 33 governs recording finance entries, and btn_queding_Click repeats the
            // same check on every postback.
            if (!op.CheckLimit(Session["aID"].ToString(), 33))
            {
                Response.Write("<script>alert('您没有财务出入登记权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            lbl_aName.Text = Session["aName"].ToString();
        }
    }
    protected void btn_queding_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 33))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('您没有财务出入登记权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        if (op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows.Count == 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('注意：该客户不存在!');", true);
            return;
        }
        //判断用的是入款还是出款
        string type ="";
        // useMoney is the balance after the entry. A stored uMoney of 500 with a deposit of 200
        // gives 700, a withdrawal of 200 gives 300, and a withdrawal of 600 gives -100, which is
        // rejected below. Convert.ToInt32 throws if either value is not an integer.
        int useMoney = 0;
        if (rbtn_ru.Checked)
        {
            type = "入款";
            useMoney = Convert.ToInt32(op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows[0]["uMoney"].ToString().Trim()) + Convert.ToInt32(txt_ioMoney.Text.Trim());
        }
        else
        {
            type = "出款"; 
            useMoney = Convert.ToInt32(op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows[0]["uMoney"].ToString().Trim()) - Convert.ToInt32(txt_ioMoney.Text.Trim());
        }
        if (useMoney < 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('该客户帐号下没有这么多可以出款的钱！')", true);
            return;
        }
        // A blank minimum amount is stored as 0, so the conversion in the insert call does not
        // throw on empty text.
        if (txt_minMoney.Text == "")
        {
            txt_minMoney.Text = "0";
        }
        
        int i = op.InsertFinance(txt_kehu.Text.Trim(), type, Convert.ToInt32(txt_ioMoney.Text.Trim()), useMoney, txt_ioReason.Text.Trim(), txt_sID.Text.Trim(), txt_outDate.Text.Trim(), Convert.ToInt32(txt_minMoney.Text.Trim()), Session["aID"].ToString(), Session["aName"].ToString());
        // InsertFinance returns an affected-row count, and on success the browser moves to the
        // search page.
        if (i > 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('" + type + "成功!');location='SearchFinance.aspx';", true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('注意：" + type + "失败！')",true);
        }
    }
    protected void txt_ioMoney_TextChanged(object sender, EventArgs e)
    {
    }
    protected void txt_kehu_TextChanged(object sender, EventArgs e)
    {
        if (op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows.Count < 1)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('该客户不存在！')", true);
            return;
        }
        // This only builds display text, for example 500 followed by a red +200 and then 元.
        // Nothing is saved, and the radio choice is read as it stands at this postback.
        if (rbtn_ru.Checked)
        {
            lbl_useMoney.Text = op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows[0]["uMoney"].ToString().Trim() + "<font color=red>+" + txt_ioMoney.Text.Trim() + "</font>元";
        }
        else
        {
            lbl_useMoney.Text = op.SelectUserDetails(txt_kehu.Text.Trim()).Tables[0].Rows[0]["uMoney"].ToString().Trim() + "<font color=red>-" + txt_ioMoney.Text.Trim() + "</font>元";
        }
    }
}
