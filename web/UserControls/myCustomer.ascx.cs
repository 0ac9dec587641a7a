/*
 * Shows a grid of customers for the account ID held in session, binding it on the first request
 * and again on each page change, and adds hover highlighting to its data rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class UserControls_myCustomer : System.Web.UI.UserControl
{
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no aID in session, the grid is never bound and stays empty.
            if (Session["aID"] != null)
            {
                databind_gvMyCustomer(Session["aID"].ToString().Trim());
            }
        }
    }
    private void databind_gvMyCustomer(string oID)
    {
        gv_myCustomer.DataSource = op.selectMyCusmoter(oID).Tables[0].DefaultView;
        // Keying rows on aID lets handlers read each row's ID from DataKeys.
        gv_myCustomer.DataKeyNames = new string[] { "aID" };
        gv_myCustomer.DataBind();
    }
    protected void gv_myCustomer_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gv_myCustomer.PageIndex = e.NewPageIndex;
        // The new PageIndex only takes effect once the grid is rebound.
        databind_gvMyCustomer(Session["aID"].ToString().Trim());
    }
    protected void gv_myCustomer_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //改变光棒颜色  具体方法是onMouseOver改变时，把当前颜色赋给变量Color，整个再赋背景色，onmouseout时把变量Color中的值赋过去
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#ADC6DA'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
        }
    }
}
