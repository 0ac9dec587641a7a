/*
 * Fills GridViewIP from Operation's loadIP result, binding only on the first request so that
 * postbacks do not reload the data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;
/// <summary>
/// 产品列表
/// </summary>
public partial class Question_ProductList : System.Web.UI.Page
{
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            loadData();
        }
    }

    public void loadData()
    {
        GridViewIP.DataSource = op.loadIP();
        // The grid renders nothing from DataSource until DataBind runs.
        GridViewIP.DataBind();
    }
}
