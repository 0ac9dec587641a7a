/*
 * Shows one feedback entry, chosen by the id parameter, to logged-in users whose aLimit is not 客户.
 * Each request checks login and role. Only the first load binds the grid. The stat command sets
 * the entry's stat to "1" and rebinds. The del command deletes the entry and redirects to
 * OnlineServer.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class ShowFeedBack : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        string id = Request.Params["id"];
        if (id == "")
        {
            Script("为找到反馈问题", "Client.aspx");
        }
        if ((this.Session["aID"] == null) || this.Session["aID"].Equals(null))
        {
            Script("你还未登陆", "Client.aspx");
            // Response.End stops the request here, so the later lines never run without a session.
            Response.End();
        }
        // Reads the first row of the first table, so a user id with no record throws here.
        DataSet ds = op.SelectUserInfoByUserID(this.Session["aID"].ToString());
        if (ds.Tables[0].Rows[0]["aLimit"].ToString() == "客户")
        {
            Script("你的权限不够", "Client.aspx");
            Response.End();
        }
        // Postbacks skip binding here and leave rebinding to the row command handler.
        if (IsPostBack) return;

        ShowData(id);
    }


    /// <summary>
    /// msg and url are inserted into the script text exactly as given.
    /// </summary>
    public void Script(string msg, string url)
    {
        Response.Write("<script>alert('" + msg + "');window.location.href='" + url + "'</script>");
    }
    public void Script(string msg)
    {
        Response.Write("<script>alert('" + msg + "');</script>");
    }


    #region ShowData
    public void ShowData(string id)
    {
        DataSet ds = op.SelectFeedBackByID(id);
        gridView.DataSource = ds;
        gridView.DataBind();
    }
    #endregion

    protected void gridView_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "stat")
        {
            string id = e.CommandArgument.ToString();
            op.UpdateFeedBackStat(id, "1");
            // Rebinds using the id from the command argument, so the grid shows the updated stat.
            ShowData(id);
        }
        if (e.CommandName == "del")
        {
            string id = e.CommandArgument.ToString();
            op.DeleteFeedBack(id);
            Response.Redirect("OnlineServer.aspx");
        }
    }
    /// <summary>
    /// Empty body, so this command has no effect.
    /// </summary>
    protected void btns_Command(object sender, CommandEventArgs e)
    {

    }
}
