/*
 * Shows a server's stored password in Text1 to a signed-in user who passes rights check 26, taking
 * sID from the query string. A failed lookup or a blank value is replaced by the notice
 * 服务器领取成功但还未录入密码！, and the back button returns to SearchServer.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class serverAdmin_showLockPwd : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (this.Session["aID"] == null)
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                //判断权限
                if (!op.CheckLimit(this.Session["aID"].ToString(), 26))
                {
                    this.Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
                    // return ends Page_Load only; the page still renders after the script.
                    return;
                }
            }
            try
            {
                // A missing sID makes ToString throw, and the outer empty catch then leaves Text1
                // unfilled.
                string sID = Request.QueryString["sID"].ToString();
                string sPwd = "";
                try
                {
                    sPwd = op.SearchSPwd(sID).Tables[0].Rows[0]["sPwd"].ToString();
                }
                catch
                {
                    // A lookup with no row throws from Rows[0] and falls back to the notice.
                    sPwd = "服务器领取成功但还未录入密码！";
                }
                Text1.Value = sPwd;
                
                if (Text1.Value.Trim() == "")
                {
                    Text1.Value = "服务器领取成功但还未录入密码！";
                }
            }
            catch
            {
            }
        }
    }
    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        this.Response.Redirect("SearchServer.aspx");
    }
}
