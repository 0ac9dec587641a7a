/*
 * Code-behind for a product grid. On first load it only warns through a startup alert when no one
 * is logged in, and the page still renders. Row binding disables the link for used products, and
 * getState formats the state text for IP-type products.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Question_MyProduct : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            loadData();
        }
    }
    protected void loadData()
    {
        if (this.Session["aID"] == null)
        {
            Page.ClientScript.RegisterStartupScript(this.GetType(), "click", "<script>alert('你还未登录,请先登录!')</script>");
        }
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Column 8 holds the state text, and column 9 holds the anchor with id "a".
            if (e.Row.Cells[8].Text == "已使用")
            {
                HtmlAnchor lin = (HtmlAnchor)e.Row.Cells[9].FindControl("a");
                lin.HRef = "";
            }
        }
    }

    /// <summary>
    /// For example, getState("ip", "3") returns "剩余3个". The type check ignores case, so a non-IP
    /// type returns state unchanged.
    /// </summary>
    public string getState(string pType,string state)
    {
        if (pType.ToUpper() == "IP")
        {
            if (state != "未使用")
            {
                return "剩余" + state + "个";
            }
            else
            {
                return "未使用";
            }
        }
        else
        {
            return state;
        }
    }
}
