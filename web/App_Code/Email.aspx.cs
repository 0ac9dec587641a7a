/*
 * Admin page that shows and saves the single stored SMTP mail configuration: server, account,
 * password and sender address. On first load it needs an admin ID in the session and permission 36
 * from op.CheckLimit, then fills the text boxes from the first row of op.loadEmail. The save
 * button repeats both checks, rejects any blank field and calls op.setEmail, which counts as
 * success only when it returns 0. Every result is sent back as an alert script registered against
 * UpdatePanel1.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LimitDaohang_Admin_Email : System.Web.UI.Page
{

    /// <summary>
    /// Every database read, write and permission check on this page goes through this Operation
    /// instance, which is created anew for each request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The checks and loading run only on the first request. On postbacks the boxes keep their
        // posted values, and the button handler does its own checks.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // With no aID the session has expired or nobody logged in, so the script sends the
                // whole parent frame back to the login page.
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../../Default.aspx';</script>");
                return;
            }
            // Permission 36 gates this page. The button handler checks it again because a postback
            // skips this block.
            if (!op.CheckLimit(Session["aID"].ToString(), 36))
            {
                Response.Write("<script>alert('您没有系统设置权限！');parent.mainFrame.history.go(-1)</script>");
                return;
            }
            setInfo();
        }
    }

    //默认信息
    private void setInfo()
    {
        DataSet ds = op.loadEmail();
        // With no row the boxes stay empty. Only the first row is ever used.
        if (ds.Tables[0].Rows.Count > 0)
        {
            DataRow dr = ds.Tables[0].Rows[0];
            txt_eAccount.Text = dr["eAccount"].ToString();
            txt_eFrom.Text = dr["eFrom"].ToString();
            txt_eHost.Text = dr["eHost"].ToString();
            // The password is not set through Text. A script sets the box's value in the browser
            // once the window has loaded.
            Response.Write("<script language='javascript'>onload=function(){document.getElementById('" + txt_ePwd.ID + "').value='" + dr["ePwd"].ToString() + "';}</script>");

        }
    }


    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        // Values are trimmed, so a field holding only spaces counts as blank below.
        string account = txt_eAccount.Text.Trim();
        string from = txt_eFrom.Text.Trim();
        string host = txt_eHost.Text.Trim();
        string pwd = txt_ePwd.Text.Trim();
        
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

        // Fields are checked in a fixed order and only the first blank one is reported. For
        // example, if both the account and the server are empty, only the account message shows.
        if (account == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('SMTP服务帐号不能为空!');", true);
            return;
        }

        if (from == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('发送方邮件地址不能为空!');", true);
            return;
        }

        if (host == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('STMP服务器地址不能为空!');", true);
            return;
        }

        if (pwd == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('SMTP服务密码不能为空!');", true);
            return;
        }

        try
        {
            int flag = op.setEmail(host, account, pwd, from);
            if (flag == 0)
            {
                // On success the page reloads, so the next first request runs setInfo again and
                // shows the stored values.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存成功!');window.location.reload();", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存失败!');", true);
            }
        }
        catch (Exception)
        {
            // An exception from setEmail gives the same message as a non-zero return.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('保存失败!')", true);
        }
    }


}
