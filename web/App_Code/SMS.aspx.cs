/*
 * Admin page for the stored SMS account name and its key. On first load it needs a session admin
 * ID and permission 36, then fills the form from the first row of op.selectSMS. The save button
 * checks the session and permission again, rejects blank fields and calls op.setSMS. A return of 0
 * counts as success, and the page then reloads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LimitDaohang_Admin_SMS : System.Web.UI.Page
{

    /// <summary>
    /// Every permission check, read and write on this page goes through this per-request Operation
    /// instance.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request loads data. Postbacks rely on btn_baocun_Click repeating the
        // checks.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../../Default.aspx';</script>");
                return;
            }
            // Permission 36 gates this page, as it does the other settings pages.
            if (!op.CheckLimit(Session["aID"].ToString(), 36))
            {
                Response.Write("<script>alert('您没有系统设置权限！');parent.mainFrame.history.go(-1)</script>");
                return;
            }
            setUserName();
        }
    }


    //设置默认值
    private void setUserName()
    {
        DataSet dsSMS = op.selectSMS();
        // With no SMS row both boxes stay empty. Only the first row is used.
        if (dsSMS.Tables[0].Rows.Count > 0)
        {
            DataRow drSMS = dsSMS.Tables[0].Rows[0];
            txt_userName.Text = drSMS["SMSUserName"].ToString();
            // The key is not set through Text. A script sets the box's value in the browser after
            // the window loads.
            Response.Write("<script language='javascript'>onload=function(){document.getElementById('" + txt_MD5.ID + "').value='" + drSMS["SMSMD5"].ToString() + "';}</script>");

        }
    }

    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        // Both values are trimmed, so whitespace-only input counts as empty below.
        string name = txt_userName.Text.Trim();
        string pwd = txt_MD5.Text.Trim();
        if ((Session["aID"] == null))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您还未登陆,请先登录!');window.location='../../../'", true);
            return;
        }

        if (!op.CheckLimit(Session["aID"].ToString(), 36))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有系统设置权限！');", true);
            return;
        }

        // The name is checked before the key, so only the first empty field gets a message.
        if (name == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户账户不能为空!');", true);
            return;
        }

        if (pwd == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('用户MD5密匙不能为空!');", true);
            return;
        }

        try
        {
            // setSMS returning 0 means success. Any other value, or an exception caught below,
            // shows the failure alert.
            int flag = op.setSMS(name, pwd);
            if (flag == 0)
            {
                // The reload brings in the saved values through a fresh first load.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存成功!');window.location.reload();", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存失败!');", true);
            }
        }
        catch (Exception)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存失败!')", true);
        }
    }
}
