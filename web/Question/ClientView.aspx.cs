/*
 * Shows one feedback record to the logged-in user who owns it: ShowFeedBack loads it by the "id"
 * parameter and binds the grid, and CountMsg reads that bound DataSet to count its replies.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ClientView : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
        }
        string id = Request.Params["id"];
        // Postbacks and requests without an id go to Client.aspx, so only a first load fills the
        // grid.
        if (!IsPostBack && id != null)
        {
            ShowFeedBack(id);
        }
        else
        {
            Response.Redirect("Client.aspx");
        }
    }

    public void ShowFeedBack(string id)
    {
        DataSet ds = op.SelectFeedBackByID(id);
        // Only a record owned by another user redirects; an empty result binds an empty grid.
        if (ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["aID"].ToString() != Session["aID"].ToString())
        {
            Response.Redirect("Client.aspx");
        }
        gridView.DataSource = ds;
        gridView.DataBind();
    }
    protected void gridView_DataBinding(object sender, EventArgs e)
    {
        
    }
    public string CountMsg()
    {
        // DataSource is not kept between requests, so this works only in the request where
        // ShowFeedBack bound it, and it reads the first row.
        DataSet ds = (DataSet)gridView.DataSource;
        string id = ds.Tables[0].Rows[0]["id"].ToString();
        return op.CountReFeedBackByFeedBackID(id).ToString();
    }
}
