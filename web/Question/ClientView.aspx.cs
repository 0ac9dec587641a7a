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
        string id = Request.Params["id"];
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
        gridView.DataSource = ds;
        gridView.DataBind();
    }
    protected void gridView_DataBinding(object sender, EventArgs e)
    {
        
    }
    public string CountMsg()
    {
        DataSet ds = (DataSet)gridView.DataSource;
        string id = ds.Tables[0].Rows[0]["id"].ToString();
        return op.CountReFeedBackByFeedBackID(id).ToString();
    }
}
