/*
 * Shows parts stock as a paged grid, with room, type and model filters. The session and permission
 * check runs on every request. On first load the page binds its filters and picks a search mode
 * from the query string. Session["SearchPeijianKC"] holds that mode, and pds() reads it on every
 * rebind, so the mode survives paging. pds() runs the matching query, works out the pager's record
 * count and styles the pager images through aspPageFLCss. Selecting a row redirects to a usage
 * page for that room, type and model.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class peijianAdmin_pjKCsearch : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access object for all lookups on this page.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Unlike the entry page, this check runs on postbacks too. Response.End stops the page
        // after the script is written.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 9))//查询权限模块为9
        {
            Response.Write("<script>alert('您没有库存查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
            return;
        }
        // The model list depends on the room and type dropdowns, so they must be bound first.
        if (!IsPostBack)
        {
            Session["SearchPeijianKC"] = "";
            databind_ddlJF();
            databind_ddlPType();
            databind_ddlPXinghao();
            try
            {
                // With a pTypeName in the URL, the mode becomes pTypeName, and pds() reads the
                // type again from the query string. Any exception falls back to listing
                // everything.
                if (Request.QueryString["pTypeName"] != null)
                {
                    Session["SearchPeijianKC"] = "pTypeName";
                    dataSource();
                }
                else
                {
                    Session["SearchPeijianKC"] = "全部";
                    dataSource();
                }
            }
            catch
            {
                Session["SearchPeijianKC"] = "全部";
                dataSource();
            }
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
        // 全部类型 at index 0 is the sentinel that pds() checks to mean "no type filter".
        ddl_pType.Items.Insert(0, "全部类型");
        ddl_pType.SelectedIndex = 0;
    }

    protected void databind_ddlPXinghao()
    {
        // Fills the model list for the current room and type. On first load the type is the 全部类型
        // sentinel, which is passed as the type as it stands.
        ddl_pXinghao.DataSource = op.SearchPeijian(ddl_cRoom.Text.Trim(), ddl_pType.SelectedValue).Tables[0].DefaultView;
        ddl_pXinghao.DataTextField = "pXinghao";
        ddl_pXinghao.DataValueField = "pXinghao";
        ddl_pXinghao.DataBind();
        ddl_pXinghao.Items.Insert(0, "全部型号");
        ddl_pXinghao.SelectedIndex = 0;
    }
    /// <summary>
    /// Switches back to the unfiltered listing; the pager index is left unchanged.
    /// </summary>
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        Session["SearchPeijianKC"] = "全部";
        dataSource();
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cells 0, 1 and 2 are read as room, type and model, so the grid's column order must
        // match.
        Response.Redirect("phUseCondition.aspx?cRoom=" + GridView1.SelectedRow.Cells[0].Text + "&&pType=" + GridView1.SelectedRow.Cells[1].Text + "&&pXinghao=" + GridView1.SelectedRow.Cells[2].Text);
    }
    protected void ddl_pType_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlPXinghao();
    }
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        // Jumps back to page 1 because the filtered result may have fewer pages than the current
        // index.
        AspNetPager1.CurrentPageIndex = 1;
        Session["SearchPeijianKC"] = "配件";
        dataSource();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // Header cells get their hover handlers again for every data row bound; setting the
            // same attributes again does not change the result.
            for (int i = GridView1.HeaderRow.Cells.Count, j = 0; j < i; j++)
            {
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }
    #region 分页
    private void dataSource()
    {
        try
        {
            this.GridView1.DataSource = pds();
            // pID is the data key for each grid row.
            this.GridView1.DataKeyNames = new string[] { "pID" };
            this.GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }

    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;
        // The mode string chooses the query. The mode 配件 filters by room, and also by type and
        // model unless their sentinels are selected.
        if (Session["SearchPeijianKC"].ToString() == "配件")
        {
            if (ddl_pType.Text == "全部类型")
            {
                if (ddl_pXinghao.Text == "全部型号")
                {
                    pds.DataSource = op.SearchPeijianbyCRoom(ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                    // The query runs a second time to get the DataSet used for the record count.
                    ds = op.SearchPeijianbyCRoom(ddl_cRoom.Text.Trim());
                }
            }
            else
            {
                if (ddl_pXinghao.Text == "全部型号")
                {
                    pds.DataSource = op.SearchPeijian(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim()).Tables[0].DefaultView;
                    ds = op.SearchPeijian(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim());
                }
                else
                {
                    pds.DataSource = op.SearchPeijian(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim()).Tables[0].DefaultView;
                    ds = op.SearchPeijian(ddl_cRoom.Text.Trim(), ddl_pType.Text.Trim(), ddl_pXinghao.Text.Trim());
                }
            }

        }
        else if (Session["SearchPeijianKC"].ToString() == "pTypeName")
        {
            string pTypeName = Request.QueryString["pTypeName"].ToString();
            pds.DataSource = op.SearchPeijianPType(pTypeName).Tables[0].DefaultView;
            ds = op.SearchPeijianPType(pTypeName);
        }
        else
        {
            pds.DataSource = op.SearchPeijian().Tables[0].DefaultView;
            ds = op.SearchPeijian();
        }
        // Row counts are read from the table named tb_peijian, so every query used here must
        // return its rows under that name.
        aspPageFLCss(ds.Tables["tb_peijian"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 while PagedDataSource counts from 0.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // For example, 30 rows gives PageCount 3 and RecordCount 39, which the pager shows as 3
        // pages of 13. With 13 rows or fewer, PageCount is 1, so RecordCount is 1 and there is a
        // single page.
        if (ds.Tables["tb_peijian"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = pds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = pds.PageCount;
        }
        return pds;
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }

    /// <summary>
    /// 自定义分页控件的样式
    /// </summary>
    /// <param name="contentNumber">记录总数</param>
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
        // The last page is taken as contentNumber / 13 + 1. For example, 30 rows gives 3, so page
        // 3 shows the disabled next and last images.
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
    #endregion
}
