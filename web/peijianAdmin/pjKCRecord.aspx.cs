/*
 * Shows a paged grid of part stock records, 13 rows per page, filtered by room, part type, model
 * and operation. Every request checks the session login and permission code 9. The first load
 * binds the filter lists and shows all records through pds2; the query button switches to the
 * filtered pds1. Session["SearchpjRecord"] remembers which of the two the pager reruns on a page
 * change, and both data methods set the pager's record count and arrow images.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class peijianAdmin_pjKCRecord : System.Web.UI.Page
{
    /// <summary>
    /// Single Operation instance used for every query on this page.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login and permission check runs on every request, postbacks included, so an expired
        // session stops even a page change.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 9))
            {
                Response.Write("<script>alert('您没有库存查询权限！');parent.mainFrame.history.go(-1);</script>");
                Response.End();
            }
        }
        if (!Page.IsPostBack)
        {
            // An empty marker means neither the all-records button nor the query button has been
            // used yet; the page-change handler treats any value other than chaxun as the
            // unfiltered view.
            Session["SearchpjRecord"] = "";

            databind_ddlJF();
            dataSource2();

            databind_ddlPType();
            // Bound after the type list because it reads ddl_pType.SelectedValue, which at this
            // point is the inserted 全部类型 item.
            databind_ddlPXinghao();
        }

    }
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    protected void databind_ddlPType()
    {
        ddl_pType.DataSource = op.SelectPjType().Tables[0].DefaultView;
        ddl_pType.DataTextField = "pTypeName";
        ddl_pType.DataValueField = "pTypeName";
        ddl_pType.DataBind();
        // The placeholder is inserted after binding; pds1 compares the list text with this exact
        // string to decide that no type filter applies.
        ddl_pType.Items.Insert(0, "全部类型");
        ddl_pType.SelectedIndex = 0;
    }
    protected void databind_ddlPXinghao()
    {
        // Models come from the current room and selected type; on first load the type is the
        // placeholder text, passed to SearchPeijian as is.
        ddl_pXinghao.DataSource = op.SearchPeijian(ddl_cRoom.Text.Trim(),ddl_pType.SelectedValue).Tables[0].DefaultView;
        ddl_pXinghao.DataTextField = "pXinghao";
        ddl_pXinghao.DataValueField = "pXinghao";
        ddl_pXinghao.DataBind();
        // 全部型号 plays the same placeholder role for the model filter in pds1.
        ddl_pXinghao.Items.Insert(0, "全部型号");
        ddl_pXinghao.SelectedIndex = 0;
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // Any value other than chaxun keeps later page changes on the unfiltered list.
        Session["SearchpjRecord"] = "全部";
        dataSource2();

    }
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
       
    }
    protected void ddl_pType_SelectedIndexChanged(object sender, EventArgs e)
    {

        databind_ddlPXinghao();
        // Selecting the 操作 item clears the operation filter whenever the type changes.
        ddl_pCaozuo.Text = "操作";
    }
    protected void btn_chaxun_Click1(object sender, EventArgs e)
    {
        // Back to page 1 so a page index left from a larger result cannot point past the end of a
        // smaller one.
        AspNetPager1.CurrentPageIndex = 1;
        Session["SearchpjRecord"] = "chaxun";
        dataSource();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // Header cells get hover handlers for a background image; this runs for every data row
            // and sets the same attributes again each time.
            int iCells = GridView1.HeaderRow.Cells.Count;
            for (int i = 0; i < iCells; i++)
            {
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }
    void dataSource()
    {
        try
        {
            // Binds the filtered page; exceptions are rethrown unchanged.
            GridView1.DataSource = pds1();
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    void dataSource2()
    {
        try
        {
            GridView1.DataSource = pds2();
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    PagedDataSource pds1()
    {
        // Picks a SearchPjRecord or SearchPjRecord01 overload by which lists are off their
        // placeholder; the room always applies. Each query runs twice: one result feeds the grid,
        // the second, ds1, is used only for its row count.
        PagedDataSource myPds = new PagedDataSource();
        
        DataSet ds1 = null;
        if (ddl_pType.Text == "全部类型")
        {
            if (ddl_pXinghao.Text == "全部型号")
            {
                if (ddl_pCaozuo.Text == "操作")
                {
                   myPds.DataSource = op.SearchPjRecord(ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                   ds1 = op.SearchPjRecord(ddl_cRoom.Text.Trim());

                }
                else
                {
                    myPds.DataSource = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pCaozuo.Text.Trim()).Tables[0].DefaultView;
                    ds1 = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pCaozuo.Text.Trim());

                }
                
            }
            
        }
        else
        {
            if (ddl_pXinghao.Text == "全部型号")
            {
                if (ddl_pCaozuo.Text == "操作")
                {
                    myPds.DataSource = op.SearchPjRecord01(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim()).Tables[0].DefaultView;
                    ds1 = op.SearchPjRecord01(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim());
                }
                else
                {
                    myPds.DataSource = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pCaozuo.Text.Trim()).Tables[0].DefaultView;
                    ds1 = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pCaozuo.Text.Trim());

                }
            }
            else
            {
                if (ddl_pCaozuo.Text == "操作")
                {
                    myPds.DataSource = op.SearchPjRecord01(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim()).Tables[0].DefaultView;
                    ds1 = op.SearchPjRecord01(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim());

                }
                else
                {
                   myPds.DataSource = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim(),ddl_pCaozuo.Text.Trim()).Tables[0].DefaultView;
                   ds1 = op.SearchPjRecord(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim(),ddl_pCaozuo.Text.Trim());

                }

            }
        }
        
        // The count is read from the table named tb_pjRecord, so the queries must return their
        // table under that name.
        aspPageFLCss(ds1.Tables["tb_pjRecord"].Rows.Count);
        myPds.AllowPaging = true;
        myPds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // Pager indices start at 1 and PagedDataSource indices at 0, hence the minus one.
        myPds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // With 30 rows PageCount is 3, so RecordCount becomes 39 and the pager shows 3 pages of
        // 13; with 5 rows PageCount is 1 and RecordCount is 1, still one page.
        if (ds1.Tables["tb_pjRecord"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = myPds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = myPds.PageCount;
        }
        return myPds;
       
    }
    PagedDataSource pds2()
    {
        PagedDataSource myPds = new PagedDataSource();
        DataSet ds1 = null;
        // Unfiltered list of all records, fetched twice in the same way as pds1.
        myPds.DataSource = op.SearchPjRecord().Tables[0].DefaultView;
        ds1 = op.SearchPjRecord();
        aspPageFLCss(ds1.Tables["tb_pjRecord"].Rows.Count);
        myPds.AllowPaging = true;
        myPds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        myPds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (ds1.Tables["tb_pjRecord"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = myPds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = myPds.PageCount;
        }
        return myPds;

    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Reruns the filtered query only after the query button set chaxun; otherwise the
        // all-records source is rebound for the new page.
        if (Session["SearchpjRecord"]== "chaxun")
        {
            dataSource();
        }
        else
        {
            dataSource2();
        }
    }
    void aspPageFLCss(int contentNumber)
    {
        // On page 1 the first and previous arrows use the disabled images.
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

        // The last page is taken as contentNumber / 13 + 1 with integer division: 30 rows gives 2
        // + 1 = 3, so the next and last arrows are disabled on page 3.
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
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
