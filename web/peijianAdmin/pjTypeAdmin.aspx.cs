/*
 * Lists part models 13 to a page, either filtered by type or unfiltered, and lets a user delete a
 * model or open its stock search. Session["SearchPJxh"] holds the active filter. Page_Load sets it
 * empty, the type search button sets pType, the show-all button sets ALL, and every rebind through
 * dataSource and pds reads it. Viewing needs permission 9 on the first load; each delete re-checks
 * login and permission 8.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class peijianAdmin_pjTypeAdmin : System.Web.UI.Page
{
    private cylatro.Operation op = new cylatro.Operation();

    //------------初始化-------------------------
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(Session["aID"].ToString(), 9))
                {
                    Response.Write("<script>alert('您没有库存查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            // This has to be set before dataSource, because pds calls ToString on it. The empty
            // value lists every model.
            Session["SearchPJxh"] = "";
            databind_ddlPType();
            dataSource();
        }
    }

    //------------绑定方法------------
    protected void databind_ddlPType()
    {
        ddl_pType.DataSource = op.SelectPjType().Tables[0].DefaultView;
        ddl_pType.DataTextField = "pTypeName";
        // The list values are type names, so ddl_pType.Text is the name SelectPJxh filters on.
        ddl_pType.DataValueField = "pTypeName";
        ddl_pType.DataBind();
    }

    //--------------调用方法-------------
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // The page index is kept, so the unfiltered list opens at the page the pager was already
        // on.
        Session["SearchPJxh"] = "ALL";
        dataSource();
    }
    protected void btn_searchType_Click(object sender, EventArgs e)
    {
        // Resets to page 1 because the filtered list may have fewer pages than the current index.
        AspNetPager1.CurrentPageIndex = 1;
        Session["SearchPJxh"] = "pType";
        dataSource();
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 8))
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('您没有库存删除权限！');parent.mainFrame.history.go(-1)", true);
                return;
            }
        }
        string PJID = GridView1.DataKeys[e.RowIndex].Value.ToString(); //获得选中行的Key值

        try
        {
            // Sends the trimmed text of cells 0 and 1 with the user's aID and aName. A result
            // above 0 counts as deleted, and the grid rebinds with the current filter.
            if (op.DeletePJxhPro(GridView1.Rows[e.RowIndex].Cells[0].Text.Trim(), GridView1.Rows[e.RowIndex].Cells[1].Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('配件型号删除成功！');", true);
                dataSource();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('配件型号删除失败！')", true);
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('配件型号删除失败！')", true);
        }
    }

    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The text of cell 0 is sent to the stock search page as pTypeName.
        Response.Redirect("pjKCsearch.aspx?pTypeName=" + GridView1.SelectedRow.Cells[0].Text);
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get the hover colour, and the header handlers are attached only when at
        // least one data row binds.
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

    //--------页面数据层--------------
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds(); //配置数据源
            // DataKeyNames must name pID before DataBind so that DataKeys[e.RowIndex] can be read
            // in RowDeleting.
            String[] KeyNames = { "pID" };
            this.GridView1.DataKeyNames = KeyNames;
            GridView1.DataBind();
        }
        catch (Exception) { throw; }
    }
    private PagedDataSource pds()
    {
        PagedDataSource pdsc = new PagedDataSource();
        DataSet ds = null;

        // The pType branch filters by the list's current text. ALL and any other value, including
        // the first load's empty string, load every model.
        if (Session["SearchPJxh"].ToString() == "pType")
        {
            pdsc.DataSource = op.SelectPJxh(ddl_pType.Text.Trim()).Tables[0].DefaultView;
            ds = op.SelectPJxh(ddl_pType.Text.Trim());
        }
        else if (Session["SearchPJxh"].ToString() == "ALL")
        {
            pdsc.DataSource = op.SelectPJxh().Tables[0].DefaultView;
            ds = op.SelectPJxh();
        }
        else
        {
            pdsc.DataSource = op.SelectPJxh().Tables[0].DefaultView;
            ds = op.SelectPJxh();
        }
        // tb_pjXinghao must be a table in the returned DataSet; its row count sets the arrow
        // images before paging is set up.
        aspPageFLCss(ds.Tables["tb_pjXinghao"].Rows.Count);
        pdsc.AllowPaging = true;
        pdsc.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // The pager is 1-based and PagedDataSource is 0-based, so pager page 1 maps to index 0.
        pdsc.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        // For example, 27 rows give PageCount 3 and RecordCount 39, three pages at size 13; 10
        // rows give RecordCount 1.
        if (ds.Tables["tb_pjXinghao"].Rows.Count > 13)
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
        // With 27 rows, 27 / 13 + 1 = 3, so page 3 disables the next and last arrows.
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
