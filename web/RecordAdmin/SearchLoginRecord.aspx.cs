/*
 * Lists login records in a paged grid for holders of permission 15. Users can filter, delete a
 * row, delete by the date in ddl_operateDate, or open a row's operations. Every refresh goes
 * through dataSource, which reads the filter controls and binds one page of op.SearchLoginRecord's
 * result. AspNetPager1.CurrentPageIndex is the shared state: pds turns it into a zero-based page,
 * and aspPageFLCss uses it to pick enabled or disabled arrow images.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Data.SqlClient;
using cylatro;


public partial class RecordAdmin_SearchLoginRecord : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login and permission check runs only on the first request; the two delete handlers
        // repeat it themselves because they run on postbacks.
        if (!IsPostBack)
        {
            if (this.Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                if (!op.CheckLimit(this.Session["aID"].ToString(), 15))//检测是否有日常管理权限）
                {
                    Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            dataSource();
        }
    }
    /// <summary>
    /// Clears both filter switches and their inputs before rebinding, so pds asks for every record;
    /// the pager page index is left as it was.
    /// </summary>
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {//权限最大的方法就是取消查询条件查询所有数据
        cBoxSearch.Checked = false;
        cBoxDate.Checked = false;
        txt_searchValue.Text = "";
        eDate.Value = "";
        sDate.Value = "";
        dataSource();
    }
    protected void btn_search_Click(object sender, EventArgs e)//查询
    {
        // Back to page 1 because the new filter may give fewer pages than the current index; pds
        // subtracts 1 from it to get PagedDataSource's zero-based page.
        AspNetPager1.CurrentPageIndex = 1;
        dataSource();
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Checked again because Page_Load skips its check on postbacks; alerts are registered
        // against UpdatePanel1 so they also run after a partial update.
        if (this.Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }
        else
        {
            if (!op.CheckLimit(this.Session["aID"].ToString(), 15))//检测是否有日常管理权限）
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);", true);
                return;
            }
        }
        // The key comes from the lID column named in DataKeyNames by dataSource; a non-numeric key
        // throws here, before the try.
        int lID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        try
        {
            op.DeleteLoginRecord(lID);
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('登录日志删除成功！')", true);
            // Rebinding happens only after a successful delete; on failure the grid keeps its old
            // rows.
            dataSource();
        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('登录日志删除失败！')", true);
        }
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cells 1 and 6 of the selected row become the aID and lDate query values, so this depends
        // on the grid's column order.
        Response.Redirect("SearchOperate.aspx?aID=" + GridView1.SelectedRow.Cells[1].Text.Trim()+"&&lDate="+GridView1.SelectedRow.Cells[6].Text.Trim()+"");
    }
    protected void btn_shanchu_Click(object sender, EventArgs e)
    {
       if (this.Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else
        {
            if (!op.CheckLimit(this.Session["aID"].ToString(), 15))//检测是否有日常管理权限）
            {
                Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
        }
       // Any exception from the date-based delete is discarded, and dataSource is not called, so
       // the grid keeps its earlier rows until the next rebind.
       try
       {
           op.deleteLoginRecord(ddl_operateDate.Text.Trim());
       }
       catch
       {
       }

    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //鼠标移动数据项事件
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // Runs for every data row, re-adding the same header attributes; i holds the header
            // cell count and j walks the cells.
            for (int i = GridView1.HeaderRow.Cells.Count, j = 0; j < i; j++)
            {
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }
    private void dataSource()
    {
       try
       {
           GridView1.DataSource = pds(cBoxSearch.Checked, ddl_searchType.Text.Trim(),txt_searchValue.Text.Trim(), cBoxDate.Checked, sDate.Value,eDate.Value);
           // Set before DataBind so GridView1.DataKeys holds each row's lID for RowDeleting.
           GridView1.DataKeyNames = new string[] { "lID" };
           GridView1.DataBind();
       }
       catch (Exception)
       {
           throw;
       }
    }
    private PagedDataSource pds(bool search,string searchType, string searchValue, bool searchDate, string sDate, string eDate)
    {
        PagedDataSource pds = new PagedDataSource();
        // Pages the first table's default view; the row count below is read from the table named
        // tb_loginRecord in a second query result.
        pds.DataSource = op.SearchLoginRecord(search,searchType, searchValue, searchDate, sDate, eDate).Tables[0].DefaultView;
        DataSet ds = op.SearchLoginRecord(search, searchType, searchValue, searchDate, sDate, eDate);
        aspPageFLCss(ds.Tables["tb_loginRecord"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        //获取数据集中的行计数
        if (ds.Tables["tb_loginRecord"].Rows.Count > 13)
        {
            // Above one page the record count is rounded up to whole pages: 30 rows give PageCount
            // 3 and RecordCount 39.
            AspNetPager1.RecordCount = pds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = ds.Tables["tb_loginRecord"].Rows.Count;
        }
        return pds;
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {//改变页数
        dataSource();
    }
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
        // The last page is taken as rows / 13 + 1 with integer division; for 30 rows that is 2 + 1
        // = 3, so next and last use the disabled images on page 3.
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
