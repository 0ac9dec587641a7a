/*
 * Shows the rows returned by Operation.getAllApendPro in a grid, 13 rows per page, filtered by the
 * name typed in txt_proName, and lets the user delete a row. First load, paging, search, show-all
 * and delete each check the session login and permission 32 before rebinding. dataSource rebuilds
 * the grid from pds. pds runs the query, wraps the table in a PagedDataSource set to the pager's
 * page, and sets the pager's icons through aspPageFLCss.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class ProductAdmin_list_ApProduct : System.Web.UI.Page
{
    /// <summary>
    /// One Operation instance per page request serves the permission checks, the query and the
    /// delete.
    /// </summary>
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks rebind inside their own event handlers, so only the first request binds here.
        if (!IsPostBack)
        {
            if (!checkAccess())
            {
                return;
            }
            dataSource();
        }
    }
    /// <summary>
    /// On false, an alert script has already been written: with no aID in session it sends the
    /// parent window to the login page, and without permission 32 it moves the frame back one
    /// history step.
    /// </summary>
    private bool checkAccess()
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            return false;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            return false;
        }
        return true;
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            return;
        }
        // DataKeys is filled from the id column named in dataSource, so the row index gives that
        // row's id.
        string id = GridView1.DataKeys[e.RowIndex].Value.ToString();
        op.deleteApendPro(id);
        // Rebinding removes the deleted row and recomputes the pager counts.
        dataSource();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row's old background goes into a global JavaScript variable, Color, which
            // onMouseOut reads to restore it.
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            int columnsCount = GridView1.HeaderRow.Cells.Count;
            for (int i = 0; i < columnsCount; i++)
            {
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = this.pds();
            // DataKeyNames is set before DataBind so DataKeys is populated for RowDeleting.
            GridView1.DataKeyNames = new string[] { "id" };
            GridView1.DataBind();
        }
        catch (Exception) { }
    }
    private PagedDataSource pds()
    {
        PagedDataSource ps = new PagedDataSource();
        DataSet ds = op.getAllApendPro(txt_proName.Text.Trim());
        ps.DataSource = ds.Tables[0].DefaultView;
        aspPageFLCss(ds.Tables[0].Rows.Count);
        ps.AllowPaging = true;
        ps.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // The pager counts pages from 1 and PagedDataSource from 0, so pager page 3 shows rows 27
        // to 39.
        ps.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // For 30 rows there are 3 pages, so RecordCount becomes 39, which the pager splits into 3
        // pages of 13. For 1 to 13 rows it becomes 1, giving one page.
        if (ds.Tables[0].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ps.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = ps.PageCount;
        }
        return ps;
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        if (!checkAccess())
        {
            return;
        }
        dataSource();
    }

    /// <summary>
    /// The first and previous icons are disabled on page 1. The last and next icons are disabled
    /// when the page equals contentNumber/13+1. For example, 30 rows gives page 3.
    /// </summary>
    private void aspPageFLCss(int contentNumber)
    {
        if (AspNetPager1.CurrentPageIndex == 1)
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }
        if (AspNetPager1.CurrentPageIndex == (contentNumber / 13) + 1)
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last-disabled.gif style=border:none alt=末页 align=absmiddle />";
            AspNetPager1.NextPageText = "<img src=../images/page-next-disabled.gif style=border:none alt=下一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last.gif style=border:none alt=末页 align=absmiddle />";
            AspNetPager1.NextPageText = "<img src=../images/page-next.gif style=border:none alt=下一页 align=absmiddle />";
        }
    }
    protected void btn_fined_Click(object sender, EventArgs e)
    {
        if (!checkAccess())
        {
            return;
        }
        dataSource();
    }
    protected void btn_all_Click(object sender, EventArgs e)
    {
        if (!checkAccess())
        {
            return;
        }
        // With the filter cleared, pds queries with an empty name.
        txt_proName.Text = "";
        dataSource();
    }
}
