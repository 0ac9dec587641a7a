/*
 * Lists the parts that match the room, type and model filters in the query string, 13 rows a page.
 * Page_Load checks login and permission 9 on every request, then binds on the first load. Page
 * changes from AspNetPager1 rebind through dataSource, which wraps pds. pds fetches the rows, sets
 * the pager's arrow images through aspPageFLCss, and sets the page size and record count.
 * Selecting a row opens the server details page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class peijianAdmin_phUseCondition : System.Web.UI.Page
{
    private cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check comes first because CheckLimit needs the aID from session. Either
        // failure ends the request, postbacks included, so no rows are bound.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
            return;
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 9))
            {
                Response.Write("<script>alert('您没有库存查询权限！');parent.mainFrame.history.go(-1);</script>");
                Response.End();
                return;
            }
        }
        if (!IsPostBack)
        {
            dataSource();
        }
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cell 3 of the selected row is what gets passed as sID, so reordering the columns changes
        // what is sent.
        Response.Redirect("../ServerAdmin/DetailsServer.aspx?sID=" + GridView1.SelectedRow.Cells[3].Text);
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get the hover highlight, and the header cells get their handlers here
        // too, so the header has them only when there is at least one data row.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            int NumberOfColumns = GridView1.HeaderRow.Cells.Count;

            for (int i = 0; i < NumberOfColumns; i++)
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
            GridView1.DataSource = pds(); //配置数据源
            GridView1.DataBind();
        }
        catch (Exception) { throw; }
    }
    private PagedDataSource pds()
    {
        // cRoom, pType and pXinghao must all be in the query string; a missing key makes ToString
        // throw before any query runs.
        string cRoom = Request.QueryString["cRoom"].ToString();
        string pType = Request.QueryString["pType"].ToString();
        string pXinghao = Request.QueryString["pXinghao"].ToString();
        PagedDataSource pdsc = new PagedDataSource();
        DataSet ds = null;

        pdsc.DataSource = op.SearchPeijianCondition(cRoom, pType, pXinghao).Tables[0].DefaultView;
        ds = op.SearchPeijianCondition(cRoom, pType, pXinghao);
        // The DataSet must contain a table named tb_spCondition; its row count decides which arrow
        // images are shown.
        aspPageFLCss(ds.Tables["tb_spCondition"].Rows.Count);
        pdsc.AllowPaging = true;
        pdsc.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0: pager page 2 shows the 14th
        // to 26th rows.
        pdsc.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        // RecordCount comes from the page count, not the row count. For example, 30 rows give
        // PageCount 3 and RecordCount 39, which is still 3 pages at size 13. 5 rows give
        // RecordCount 1, one page.
        if (ds.Tables["tb_spCondition"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = pdsc.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = pdsc.PageCount;
        }
        return pdsc;
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    //页码的样式
    private void aspPageFLCss(int contentNumber)
    {

        // The first and previous arrows use the disabled images on page 1.
        if (this.AspNetPager1.CurrentPageIndex == 1)
        {
            this.AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            this.AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            this.AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            this.AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";

        }
        // The last page is rows / 13 + 1 with integer division: 30 rows give 2 + 1 = 3, so page 3
        // greys out the next and last arrows.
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
}
