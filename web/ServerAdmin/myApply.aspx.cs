/*
 * Lists server trust applications in a paged grid and lets users approve, cancel or delete them.
 * Every entry point needs aID in session, and rights check 30 sets the scope: without it only rows
 * for the user's own aID are shown and the delete column is hidden, with it all rows show. Binding
 * always goes dataSource, then pds, which queries SelectServerSQApply, wraps the view in a 13-row
 * PagedDataSource tied to AspNetPager1's current page and restyles the pager arrows. After each
 * change the grid is rebound so it shows the new state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_myApply : System.Web.UI.Page
{
    /// <summary>
    /// A single Operation instance serves every rights check and query made by this page instance.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session writes a redirect script and returns before any query, because
            // everything below reads aID.
            if (this.Session["aID"] == null)
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                //判断权限
                if (!op.CheckLimit(this.Session["aID"].ToString(), 26))
                {
                    this.Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
                    // Response.End stops the request, so a user failing check 26 never reaches the
                    // binding below.
                    this.Response.End();
                }
            }

            // Without right 30 the list is narrowed to the trimmed session aID; with it,
            // dataSource() passes null, which pds reads as all records.
            if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
            {
                dataSource(this.Session["aID"].ToString().Trim());
            }
            else
            {
                dataSource();
            }
        }
    }

    /// <summary>
    /// 查看详细
    /// </summary>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cell 0 of the selected row carries the sID sent to ServerPeizhi.aspx, so the markup must
        // keep that column first.
        string sID = GridView1.SelectedRow.Cells[0].Text.Trim();
        Response.Redirect("ServerPeizhi.aspx?sID=" + sID + "");
    }

    /// <summary>
    /// 翻页
    /// </summary>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        dataSource();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // The row's current background is kept in the page-wide script variable Color so
                // onMouseOut can restore it; one shared variable is enough because only one row is
                // hovered at a time.
                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
                // i holds the header cell count; these header hover handlers are set inside the
                // data-row branch, so they are set again for every bound data row.
                for (int i = GridView1.HeaderRow.Cells.Count, j = 0; j < i; j++)
                {
                    GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
                }

                //审核状态
                if (e.Row.Cells[7].Text == "未处理")
                {
                    // Cell 7 holds the state text and is replaced by coloured markup: red for 未处理,
                    // black for 已处理, and any other text, whatever it is, becomes blue 已拒绝.
                    e.Row.Cells[7].Text = "<font color=red>未处理</font>";
                }
                else if (e.Row.Cells[7].Text == "已处理")
                {
                    e.Row.Cells[7].Text = "<font color=black>已处理</font>";
                }
                else
                {
                    e.Row.Cells[7].Text = "<font color=blue>已拒绝</font>";
                }
                //判断权限
                if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
                {
                    // Right 30 is rechecked for each data row and sets the visibility of column 12
                    // for the whole grid.
                    GridView1.Columns[12].Visible = false; //删除申请
                }
                else
                {
                    GridView1.Columns[12].Visible = true; //删除申请
                }
            }
        }
        catch (Exception)
        {
            // Any exception while styling a row lands here; only a lost session produces output,
            // and other failures are dropped.
            if (this.Session["aID"] == null)//登录超时
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }

    /// <summary>
    /// 通过审核
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        if (this.Session["aID"] == null)
        {
            // Postbacks run inside UpdatePanel1, so messages go out as ScriptManager startup
            // scripts rather than through Response.Write.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(this.Session["aID"].ToString(), 26))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器托管申请权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                string sID = ((LinkButton)sender).CommandArgument;

                //检查托管申请流程的状态，实际该审核
                if (op.SelectServerApplyBySID(sID).Tables[0].Rows[0]["tState"].ToString() == "未处理")
                {
                    // The apply row's tState picks the action: 未处理 is refused, 已拒绝 cancels the
                    // flow through DeleteServerTrustSpDeletePro, and any other state completes it
                    // through UpdateServerTrustSpDeletePro. Rows[0] requires the sID to have an
                    // apply row, and each test runs its own query.
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该托管服务器未添加配置,无法通过审核！');", true);
                }
                else
                {
                    if (op.SelectServerApplyBySID(sID).Tables[0].Rows[0]["tState"].ToString() == "已拒绝")
                    {
                        //删除托管服务器流程并设定为被拒绝
                        if (op.DeleteServerTrustSpDeletePro(sID, this.Session["aID"].ToString().Trim(), this.Session["aName"].ToString().Trim()) > 0)
                        {
                            // A positive count means success; the grid is rebound with the same
                            // scope rule as the first load so the cancelled flow drops out of the
                            // list.
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器" + sID + "的流程因被拒绝而取消！');", true);
                            //判断权限
                            if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
                            {
                                dataSource(this.Session["aID"].ToString().Trim());
                            }
                            else
                            {
                                dataSource();
                            }
                        }
                        else  //删除托管服务器流程,失败
                        {
                            // A zero or negative count only shows a warning and leaves the grid as
                            // it was.
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：托管服务器" + sID + "流程取消失败,请稍后操作！');", true);
                        }
                    }
                    else
                    {
                        //更新托管服务器流程并设定为通过审核
                        if (op.UpdateServerTrustSpDeletePro(sID, this.Session["aID"].ToString().Trim(), this.Session["aName"].ToString().Trim()) > 0)
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器" + sID + "流程顺利完成！服务器状态变为使用状态！');", true);
                            //判断权限
                            if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
                            {
                                dataSource(this.Session["aID"].ToString().Trim());
                            }
                            else
                            {
                                dataSource();
                            }
                        }
                        else  //更新托管服务器流程并设定为通过审核,失败
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：托管服务器" + sID + "流程确认失败,请稍后确认！');", true);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 删除请求
    /// </summary>
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (this.Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有终止托管申请权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                string sID = GridView1.DataKeys[e.RowIndex].Value.ToString().Trim();
                //删除托管服务器流程
                if (op.DeleteServerTrustSpDeletePro(sID, this.Session["aID"].ToString().Trim(), this.Session["aName"].ToString().Trim()) > 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + sID + "流程已被终止！');", true);
                    // Only holders of right 30 get this far, so the unscoped dataSource() matches
                    // what the first load showed them.
                    dataSource();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + sID + "流程终止失败！');", true);
                }
            }
        }
    }

    //权限
    public string getAlimit(string aID)
    {
        // Reads aLimitBelong from the first admin row for aID; an aID with no row throws from
        // Rows[0].
        return op.selectAdminPeople(aID).Tables[0].Rows[0]["aLimitBelong"].ToString().Trim();
    }


    /// <summary>
    /// 数据源相关
    /// </summary>
    private void dataSource()
    {
        try
        {
            string aID = null;  //代表所有人的所有记录
            GridView1.DataSource = pds(aID);
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    private void dataSource(string aID)
    {
        try
        {
            // pds treats both null and an empty aID as all records, so a blank value passed here
            // also yields the full list.
            GridView1.DataSource = pds(aID);
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    private PagedDataSource pds(string aID)
    {
        PagedDataSource ps = new PagedDataSource();

        DataSet ds = null;
        if (aID != null && aID != "")
        {
            ps.DataSource = op.SelectServerSQApply(aID).Tables[0].DefaultView;
            ds = op.SelectServerSQApply(aID);
        }
        else
        {
            ps.DataSource = op.SelectServerSQApply().Tables[0].DefaultView;
            ds = op.SelectServerSQApply();
        }
        // The grid's view and this count come from two separate SelectServerSQApply calls, and the
        // count needs the returned DataSet to name its table tb_trustShip.
        aspPageFLCss(ds.Tables["tb_trustShip"].Rows.Count);
        ps.AllowPaging = true;
        ps.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0: pager page 2 maps to index
        // 1, which shows rows 13 to 25 counted from 0.
        ps.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (ds.Tables["tb_trustShip"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ds.Tables["tb_trustShip"].Rows.Count;
        }
        else
        {
            AspNetPager1.RecordCount = ds.Tables["tb_trustShip"].Rows.Count;
        }
        return ps;
    }

    /// <summary>
    /// 分页控件相关
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        try
        {
            // Each page change reapplies the scope rule, since pds reads
            // AspNetPager1.CurrentPageIndex anew on every bind.
            if (!op.CheckLimit(this.Session["aID"].ToString(), 30))
            {
                dataSource(this.Session["aID"].ToString().Trim());
            }
            else
            {
                dataSource();
            }
        }
        catch (Exception)
        {
            // A null session makes the ToString call above throw and lands here; other exceptions
            // are dropped with no output.
            if (this.Session["aID"] == null)//登录超时
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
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

        // The last page is (contentNumber - 1) / 13 + 1 in integer division: 27 rows give 26 / 13
        // + 1 = 3, 13 rows give 1, and 0 rows give -1 / 13 + 1 = 1, so an empty list also gets the
        // disabled next and last arrows.
        if (AspNetPager1.CurrentPageIndex == ((contentNumber - 1) / 13 + 1))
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
