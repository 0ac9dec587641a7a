/*
 * Lists server records, thirteen per page, and lets the user search by IP, MAC or sID, open a
 * record's detail page, or delete a record. Session["SearchServerRecord"] holds the list mode: ""
 * after the first load, "全部" after the show-all button, and "精确查询" after a search. Delete and page
 * change read it to rebuild the same list. Paged listing runs dataSource → pds → aspPageFLCss,
 * with AspNetPager1 holding the 1-based page, while searches bind their full result directly.
 */
#region

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

#endregion

public partial class SystemAdmin_ServerRecord : Page
{
    #region

    private cylatro.Operation op = new cylatro.Operation();

    #endregion

    #region

    /// <summary>
    /// Runs on every request, and Response.End aborts the rest, so no handler runs for an expired
    /// session or without right 15.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 15)) //查询服务器权限 
        {
            Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
        if (! IsPostBack)
        {
            // A fresh visit starts in the "" mode, which the delete and paging handlers treat like
            // 全部.
            Session["SearchServerRecord"] = "";
            dataSource();
        }
    }

    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // Storing the mode makes later deletes and page changes rebuild the full list; the pager
        // index is left as it is.
        Session["SearchServerRecord"] = "全部";
        dataSource();
    }

    protected void btn_search_Click(object sender, EventArgs e)
    {
        AspNetPager1.CurrentPageIndex = 1;
        Session["SearchServerRecord"] = "精确查询";
        // Searches skip pds: the grid gets the whole result unpaged, and lbl_total counts its
        // rows, which then equals the match count. Any ddl_type other than IP地址 or MAC地址 searches
        // by sID.
        if (ddl_type.Text.Trim() == "IP地址")
        {
            GridView1.DataSource = op.SearchServerRecordByIP(txt_value.Text.Trim()).Tables[0].DefaultView;
            GridView1.DataBind();
        }
        else if (ddl_type.Text.Trim() == "MAC地址")
        {
            GridView1.DataSource = op.SearchServerRecordByMac(txt_value.Text.Trim()).Tables[0].DefaultView;
            GridView1.DataBind();
        }
        else
        {
            GridView1.DataSource = op.SearchServerRecordBysID(txt_value.Text.Trim()).Tables[0].DefaultView;
            GridView1.DataBind();
        }
        lbl_total.Text = GridView1.Rows.Count.ToString();
    }

    #endregion

    #region GridView控件

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Only data rows get the hover script; the header cells' handlers are reset to the
            // same values on every data row.
            e.Row.Attributes.Add("onMouseOver",
                                 "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            int iColumnCount = GridView1.HeaderRow.Cells.Count;
            for (int i = 0; i < iColumnCount; i++)
            {
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver",
                                                            "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'"
                    );
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut",
                                                            "this.style.backgroundImage=background;");
            }
        }
    }

    /// <summary>
    /// 修改服务器信息
    /// </summary>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Passes the text of the selected row's first cell as the server query value to the detail
        // page.
        Response.Redirect("../ServerAdmin/DetailsServer.aspx?server=" + GridView1.SelectedRow.Cells[0].Text);
    }

    /// <summary>
    /// 删除服务器记录
    /// </summary>
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The checks repeat because this delete arrives as a partial postback through
        // UpdatePanel1.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 15))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                "alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        string srID = GridView1.DataKeys[e.RowIndex].Value.ToString();
        try
        {
            // After the delete, the grid is rebuilt in the stored mode. An exception from the
            // rebuild also lands in the catch, so the failure alert can appear after the record is
            // already removed.
            op.DeleteServerRecord(srID);
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                "alert('服务器记录删除成功！')", true);
            if (Session["SearchServerRecord"].ToString() == "精确查询")
            {
                if (ddl_type.Text.Trim() == "IP地址")
                {
                    GridView1.DataSource = op.SearchServerRecordByIP(txt_value.Text.Trim()).Tables[0].DefaultView;
                    GridView1.DataBind();
                }
                else if (ddl_type.Text.Trim() == "MAC地址")
                {
                    GridView1.DataSource = op.SearchServerRecordByMac(txt_value.Text.Trim()).Tables[0].DefaultView;
                    GridView1.DataBind();
                }
                else
                {
                    GridView1.DataSource = op.SearchServerRecordBysID(txt_value.Text.Trim()).Tables[0].DefaultView;
                    GridView1.DataBind();
                }
                lbl_total.Text = GridView1.Rows.Count.ToString();
            }
            else if (Session["SearchServerRecord"].ToString() == "全部")
            {
                dataSource();
            }
            else
            {
                dataSource();
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                "alert('注意：服务器记录删除失败！')", true);
        }
    }

    #endregion

    #region

    /// <summary>
    /// 数据源
    /// </summary>
    private void dataSource()
    {
        try
        {
            // DataKeyNames is set to srID before DataBind so RowDeleting can read each row's key;
            // the catch rethrows unchanged.
            GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] {"srID"};
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 分页
    /// </summary>
    /// <returns></returns>
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;
        // SearchServerRecord runs twice: the DefaultView is paged, and the DataSet's
        // tb_serverRecord row count sets the page images.
        pds.DataSource = op.SearchServerRecord().Tables[0].DefaultView;
        ds = op.SearchServerRecord();
        aspPageFLCss(ds.Tables["tb_serverRecord"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // Pager page n is PagedDataSource index n - 1.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // RecordCount is rounded to whole pages. 30 rows give PageCount 3 and RecordCount 39,
        // which the pager splits into the same 3 pages of 13. With 13 or fewer rows it gets
        // PageCount, e.g. 1, still a single page.
        if (ds.Tables["tb_serverRecord"].Rows.Count > 13)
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
        // In 精确查询 mode the grid is rebound to the whole search result again, so the new page
        // number selects no slice; other modes page through dataSource.
        if (Session["SearchServerRecord"].ToString() == "精确查询")
        {
            if (ddl_type.Text.Trim() == "IP地址")
            {
                GridView1.DataSource = op.SearchServerRecordByIP(txt_value.Text.Trim()).Tables[0].DefaultView;
                GridView1.DataBind();
            }
            else if (ddl_type.Text.Trim() == "MAC地址")
            {
                GridView1.DataSource = op.SearchServerRecordByMac(txt_value.Text.Trim()).Tables[0].DefaultView;
                GridView1.DataBind();
            }
            else
            {
                GridView1.DataSource = op.SearchServerRecordBysID(txt_value.Text.Trim()).Tables[0].DefaultView;
                GridView1.DataBind();
            }
            lbl_total.Text = GridView1.Rows.Count.ToString();
        }
        else if (Session["SearchServerRecord"].ToString() == "全部")
        {
            dataSource();
        }
        else
        {
            dataSource();
        }
    }

    private void aspPageFLCss(int contentNumber)
    {
        // Page 1 gets disabled first/previous images, and page contentNumber / 13 + 1 gets
        // disabled last/next images. 20 rows give 20 / 13 + 1 = 2, the page holding rows 14 to 20.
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

    #endregion
}
