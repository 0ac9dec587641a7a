/*
 * Deletes the feedback entry named by the query-string id on first load, then logs the deletion
 * with the user's id and name. It shows a success box that leads to ServerList.aspx. When no
 * session aID exists, it alerts, redirects the parent frame and returns before deleting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;
public partial class Question_deleteFk : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            if (this.Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            deleteFk();
        }
    }

    /// <summary>
    /// 删除反馈
    /// </summary>
    private void deleteFk()
    {
        // A missing id parameter makes ToString throw before anything is deleted.
        string id = Request.QueryString["id"].ToString();
        op.DeleteFeedBack(id);
        // The user's name comes from the first row of SearchName's first table, so a user with no
        // record throws after the delete has already happened.
        op.InsertOperate("删除", "反馈信息", id, this.Session["aID"].ToString(), op.SearchName(this.Session["aID"].ToString()).Tables[0].Rows[0]["aName"].ToString());
        WebMessageBox.Show("删除成功!", "ServerList.aspx");


    }
}
