/*
 * Handles one feedback item by email. The first load copies the item's id, title, type, content
 * and user from the query string into view state and labels. btnEmail_Click reveals the email
 * fields, and btnFs_Click sends the message to the user's address, then marks the feedback and
 * logs the action.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Question_upDateFk : System.Web.UI.Page
{

    /// <summary>
    /// These are backed by view state, so the values read on the first load are still there on the
    /// send postback.
    /// </summary>
    string id { get { return (string)ViewState["id"]; } set { ViewState["id"] = value; } }
    string FkTitle { get { return (string)ViewState["FkTitle"]; } set { ViewState["FkTitle"] = value; } }
    string FkType { get { return (string)ViewState["FkType"]; } set { ViewState["FkType"] = value; } }
    string FkContent { get { return (string)ViewState["FkContent"]; } set { ViewState["FkContent"] = value; } }
    string FkUsers { get { return (string)ViewState["FkUsers"]; } set { ViewState["FkUsers"] = value; } }

    cylatro.Operation op = new cylatro.Operation();

    email el = new email();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            // Each parameter must be present; a missing one makes ToString throw.
            id = Request.QueryString["id"].ToString();
            FkTitle = Request.QueryString["title"].ToString();
            FkType = Request.QueryString["type"].ToString();
            FkContent = Request.QueryString["content"].ToString();
            FkUsers = Request.QueryString["users"].ToString();
            this.lblTitile.Text = FkTitle;
            this.lblType.Text = FkType;
            this.lblUser.Text = FkUsers;
            this.txtContent.Text = FkContent;
        }
    }
    protected void btnEmail_Click(object sender, EventArgs e)
    {
        showEmail();
    }
    private void showEmail()
    {
        this.yjT.Visible = true;
        this.yjF.Visible = true;
        this.yjN.Visible = true;
    }
    protected void btnFs_Click(object sender, EventArgs e)
    {
        DataSet ds1 = op.loadEmail();
        DataRow dr1 = ds1.Tables[0].Rows[0];
        // The sender address comes from eAccount in the first row of loadEmail, and the recipient
        // is the trimmed uEmail of FkUsers.
        System.Net.Mail.MailAddress ml = new System.Net.Mail.MailAddress(dr1["eAccount"].ToString());
        if (el.Send(ml, op.selectUsersMessage(FkUsers).Tables[0].Rows[0]["uEmail"].ToString().Trim(), this.txtYjTitile.Text.Trim(), this.txtYjContent.Text.Trim()))
        {
            // Only a successful send sets the feedback state to "1" and writes the operation log
            // with the user's aName; a failed send changes nothing.
            op.UpdateFeedBackStat(id, "1");
            op.InsertOperate("添加", "反馈信息处理", "邮件内容:" + this.txtYjContent.Text.Trim(), FkUsers,
                           op.SearchName(FkUsers).Tables[0].Rows[0]["aName"].ToString());
            cylatro.WebMessageBox.Show("邮件发送成功!", "ServerList.aspx");
            return;
        }
        cylatro.WebMessageBox.Show("发送失败!");
    }
}
