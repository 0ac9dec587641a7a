/*
 * Lists the rows from op.SelectServerApply in a paged grid for a signed-in user who passes right
 * 27. It colours each row's status and opens ServerPeizhi.aspx for the selected row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_TrustshipApply : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session and right checks run on the first load only.
        if (!this.IsPostBack)
        {
            if (this.Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(this.Session["aID"].ToString(), 27))
                {
                    Response.Write("<script>alert('您没有服务器托管配置权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            databind_gvTSapply();
        }

    }

    //绑定gvTSapply
    private void databind_gvTSapply()
    {
        GridView1.DataSource = op.SelectServerApply().Tables[0].DefaultView;
        GridView1.DataKeyNames = new string[] { "tID" };
        GridView1.DataBind();
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The first cell's trimmed text is sent as sID, together with type=1.
        Response.Redirect("../ServerAdmin/ServerPeizhi.aspx?sID=" + GridView1.SelectedRow.Cells[0].Text.Trim() + "&&type=1");
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Setting PageIndex alone does not refresh the rows; the rebind after it shows the new
        // page.
        GridView1.PageIndex = e.NewPageIndex;
        databind_gvTSapply();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Rows highlight on hover and restore their saved colour on mouse-out.
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#ADC6DA'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // Column 8 holds the status. 未处理 turns red, 已处理 turns black, and any other text is
            // rewritten as 已拒绝 in blue.
            if (e.Row.Cells[8].Text == "未处理")
            {
                e.Row.Cells[8].Text = "<font color=red>未处理</font>";
            }
            else if (e.Row.Cells[8].Text == "已处理")
            {
                e.Row.Cells[8].Text = "<font color=black>已处理</font>";
            }
            else
            {
                e.Row.Cells[8].Text = "<font color=blue>已拒绝</font>";
            }
        }
    }
}
