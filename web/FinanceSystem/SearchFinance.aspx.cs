/*
 * Lists finance entries in a paged grid and lets administrators with the audit permission mark
 * entries as audited. Every request, including postbacks, checks the session and permission 34 and
 * ends the response on failure. The grid is always filled through dataSource, which calls pds. pds
 * picks one of four SearchFinance overloads from the optional administrator filter in ViewState
 * and the filter controls, then sizes the pager. RowDataBound rewrites cell text for display, and
 * selecting a row marks that entry audited and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class FinanceSystem_SearchFinance : System.Web.UI.Page
{
    static string aID = "";  //管理员ID
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>"); 
            // Response.End stops the page here, so no event handler or rendering runs after the
            // redirect script.
            Response.End();
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 34))
        {
            Response.Write("<script>alert('您没有财务查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
            return;
        }
        if (!IsPostBack)
        {
            // An aID in the query string narrows the list to that administrator's entries. It is
            // kept in ViewState so that paging and searching postbacks keep the same filter.
            ViewState["aID"] = null;
            if (Request.QueryString["aID"] != null)
            {
                ViewState["aID"] = Request.QueryString["aID"].ToString().Trim();
                dataSource();
            }
            else
            {
                dataSource();
            }
        }
    }
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        // A new search restarts at page 1, because the old page index could point past the end of
        // the filtered result.
        AspNetPager1.CurrentPageIndex = 1;
        dataSource();
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // Setting the controls back to their placeholder texts is what pds treats as no filter, so
        // the unfiltered query runs.
        txt_value.Text = "";
        ddl_fOperate.Text = "操作";
        ddl_fState.Text = "审核状态";
        dataSource();
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 35))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有财务审核权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        // This lookup works only because dataSource sets DataKeyNames to fID before binding.
        int fID = Convert.ToInt32(GridView1.DataKeys[GridView1.SelectedRow.RowIndex]["fID"].ToString());
        if (op.UpdateFinanceSH(fID, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('审核成功！');", true);
            // Rebinding shows the new state, and RowDataBound then treats the row as audited.
            dataSource();
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('审核失败！');", true);
        }
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {


                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

                for (int i = GridView1.HeaderRow.Cells.Count, k = 0; k < i; k++)
                {
                    GridView1.HeaderRow.Cells[k].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    GridView1.HeaderRow.Cells[k].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
                }

                string[] p = { "品:" };

                // Cell 4 holds text in which anything after "品:" is read as a product ID. Text
                // ending in "品:12" keeps the part before the marker and appends a link to product
                // 12's details, labelled with its pName. A non-numeric ID throws, and the catch
                // below handles it.
                if (e.Row.Cells[4].Text.Split(p, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                {
                    e.Row.Cells[4].Text = e.Row.Cells[4].Text.Split(p, StringSplitOptions.RemoveEmptyEntries)[0].Trim() + "品:<a href=\"../ProductAdmin/showProductDetails.aspx?pID="
                      + e.Row.Cells[4].Text.Split(p, StringSplitOptions.RemoveEmptyEntries)[1].Trim() + "\"  onclick=\"return hs.htmlExpand(this, { objectType: 'ajax', preserveContent: true} )\">"
                      + op.SearchProduct(Convert.ToInt32(e.Row.Cells[4].Text.Split(p, StringSplitOptions.RemoveEmptyEntries)[1].Trim())).Tables[0].Rows[0]["pName"].ToString() + "</a>";
                }

                // Any type other than 入款 is shown as a blue withdrawal, with its amount in cell 2
                // prefixed by a minus sign.
                if (e.Row.Cells[1].Text == "入款")
                {
                    e.Row.Cells[1].Text = "<font color=red>" + e.Row.Cells[1].Text + "</font>";
                }
                else
                {
                    e.Row.Cells[1].Text = "<font color=blue>出款</font>";
                    e.Row.Cells[2].Text = "-" + e.Row.Cells[2].Text;
                }
                // Audited rows get cell 11, the audit action, emptied. Any other status text is
                // replaced by a red 未审核.
                if (e.Row.Cells[10].Text == "已审核")
                {
                    e.Row.Cells[11].Text = "";
                }
                else
                {
                    e.Row.Cells[10].Text = "<font color=red>未审核</font>";
                }
                //该管理员是否有财务存取款审核权限
                if (!op.CheckLimit(Session["aID"].ToString(), 35))
                {
                    GridView1.Columns[11].Visible = false;
                }
            }
        }
        catch (Exception)
        {

            // Any exception during row formatting is swallowed, and only a lost session produces a
            // visible response, the login redirect.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }
    /*自定义函数===============================================*/
    //数据绑定
    private void dataSource()
    {
        try
        {
            this.GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] { "fID" };
            this.GridView1.DataBind();
        }
        catch (Exception)
        {

            throw;
        }
    }
    //分页数据源
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;
        // This value is null or empty unless the page was opened with an aID in the query string.
        string aID = ViewState["aID"] as string;
        if (aID != "" && aID != null)
        {
            // A filter counts as active when either drop-down differs from its placeholder text or
            // the search text is non-empty.
            if (ddl_fOperate.Text != "操作" || ddl_fState.Text != "审核状态" || txt_value.Text.Trim() != "")
            {
                pds.DataSource = op.SearchFinance(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_fState.Text.Trim(), aID).Tables[0].DefaultView;
                // ds is a second result of the same query and is used only for its row count
                // below.
                ds = op.SearchFinance(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_fState.Text.Trim(), aID);
            }
            else
            {
                pds.DataSource = op.SearchFinance(aID).Tables[0].DefaultView;
                ds = op.SearchFinance(aID);
            }
        }
        else
        {
            if (ddl_fOperate.Text != "操作" || ddl_fState.Text != "审核状态" || txt_value.Text.Trim() != "")
            {
                pds.DataSource = op.SearchFinance(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_fState.Text.Trim()).Tables[0].DefaultView;
                ds = op.SearchFinance(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_fState.Text.Trim());
            }
            else
            {
                pds.DataSource = op.SearchFinance().Tables[0].DefaultView;
                ds = op.SearchFinance();
            }
        }
        aspPageFLCss(ds.Tables[0].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 numbers pages from 1 and PagedDataSource numbers them from 0, hence the
        // minus one.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // With PageSize 13, 30 rows give PageCount 3 and RecordCount 39, which the pager shows as
        // three pages. 5 rows give PageCount 1 and RecordCount 1, which is one page.
        if(ds.Tables[0].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = pds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = pds.PageCount;
        }
        return pds;
    }
    //分页事件
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Paging only rebinds, and pds reads the pager's new CurrentPageIndex.
        dataSource();
    }
    /// <summary>
    /// 分页CSS格式设置
    /// </summary>
    private void aspPageFLCss(int contentNumber)
    {
        // The end buttons switch to disabled images at the first and last page. With 30 rows, page
        // 1 disables first and previous, and page 30/13+1 = 3 disables last and next.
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
