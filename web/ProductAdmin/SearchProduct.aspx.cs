/*
 * Lists products in a paged grid filtered by search type, keyword, operation type, configuration,
 * machine room and state, and lets an admin delete a product or switch it between listed and
 * delisted. Page_Load checks the session and the query right before anything else, then on first
 * load fills the room and configuration dropdowns and binds the grid. Every action ends in
 * dataSource, which rebuilds a PagedDataSource from op.SearchProduct using the current filter
 * controls and AspNetPager1's page. RowDataBound then fills each row's stock column from per-room
 * inventory queries and sets the caption of the row's state link.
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

public partial class ServerAdmin_ProductAdmin_SearchProduct : System.Web.UI.Page
{
    /// <summary>
    /// Helper behind every database and permission call on this page; a new instance is created
    /// with each page request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    private static int sState = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.End stops the request here, so an expired session or a missing right never
        // reaches the binding below; the alert script sends the parent frame to the login page.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            // Right code 32 is the one whose failure message reports a missing product-query
            // right; history.go(-1) sends the main frame back a page.
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            Response.End();
        }
        // The dropdowns are bound before dataSource because pds reads their selected text as
        // search filters.
        if (!IsPostBack)
        {
            databind_ddlJF();            
            databind_ddl_BZpeizhi();
            dataSource();
        }
    }

    //绑定机房
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
        // The placeholder inserted at index 0 is the text btn_quanxian_Click resets to, and it is
        // what SearchProduct receives as the room filter when no room is picked.
        ddl_cRoom.Items.Insert(0, "机房");
        ddl_cRoom.SelectedIndex = 0;
    }

    //绑定产品的标准配置
    protected void databind_ddl_BZpeizhi()
    {
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
        // Same placeholder pattern as the room list, used as the configuration filter when nothing
        // is chosen.
        ddl_sPeizhi.Items.Insert(0, "产品配置");
        ddl_sPeizhi.SelectedIndex = 0;
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // On hover the row's background is kept in a page-global script variable named Color
            // so that mouse-out can restore it.
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            // Header hover handlers are added again for every data row; i holds the header cell
            // count and n walks the cells.
            for (int i = this.GridView1.HeaderRow.Cells.Count, n = 0; n < i; n++)
            {
                GridView1.HeaderRow.Cells[n].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[n].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }

            //处理剩余库存： 配件 机位 IP
            #region 剩余库存
            #region 配置的机房库存
            if (e.Row.Cells[4].Text == "租赁")//绑定库存
            {
                // Cells are read by position (4 type, 6 room, 8 IP, 10 stock, 11 state), so
                // reordering the grid's columns breaks these lookups.
                string _pc_cRoom = e.Row.Cells[6].Text.Trim();                     //机房名称(pRoom)
                //原机位库存统计
                string _pcIP = e.Row.Cells[8].Text;//产品IP(pIP)
                // The IP text is expected as a count followed by 个: "4个" splits to "4" and gives
                // 4, while text without a leading number makes Convert.ToInt32 throw and stops the
                // bind.
                int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());           //IP数量
                #region
                // With zero IPs per product only parts and cabinet slots are shown, and the IP
                // division is skipped.
                if (_pIP == 0)//机位
                {
                    e.Row.Cells[10].Text = "配件:" + op.selectProductNum(Convert.ToInt32(GridView1.DataKeys[e.Row.RowIndex].Value.ToString().Trim())) + " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    // IP stock is the number of whole products the room's free IP rows can supply:
                    // 10 rows and 4 IPs per product give 2 through integer division.
                    e.Row.Cells[10].Text = "配件:" + op.selectProductNum(Convert.ToInt32(GridView1.DataKeys[e.Row.RowIndex].Value.ToString().Trim())) + " 机位:"
                        + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString() + " IP:" + (op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP);
                } 
                #endregion
                
            }
            else if (e.Row.Cells[4].Text == "托管")//控制 托管 的库存绑定
            {
                string _pc_cRoom = e.Row.Cells[6].Text.Trim();                     //机房(pRoom)

                //原机位库存统计
                string _pcIP = e.Row.Cells[8].Text;                                //产品IP(pIP)
                int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());           //IP数量
                if (_pIP == 0)
                {
                    // Hosted products show no parts count, only cabinet slots, plus IP stock when
                    // the product carries IPs.
                    e.Row.Cells[10].Text = " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    e.Row.Cells[10].Text = " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString()
                        + " IP:" + op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP;
                }
            }
            else if (e.Row.Cells[4].Text == "IP")   //控制 IP 的库存 绑定库存
            {
                string _pcIP = e.Row.Cells[8].Text;                                //产品IP(pIP)
                int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());           //IP数量
                string _pc_cRoom = e.Row.Cells[6].Text.Trim();                     //机房(pRoom)
                // IP-only products show the bare quotient with no label in front.
                e.Row.Cells[10].Text = (op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP).ToString();
            }
            else     //控制 其他的 的库存绑定
            {
                // Any other product type is shown as unlimited stock.
                e.Row.Cells[10].Text = "无限";
            }
            #endregion
            #endregion

            #region 是否上架
            //如果为已下架商品，那么页面上的样式变化和按钮发生变化
            if (e.Row.Cells[11].Text == "已下架")
            {
                // The state cell is replaced with HTML, so later reads of this row's
                // Cells[11].Text no longer see plain text; the link caption mirrors the state,
                // with delisted rows offering 上架 and all others 下架, each behind a browser confirm.
                e.Row.Cells[11].Text = "<font color=red>已下架</font>";
                ((LinkButton)e.Row.FindControl("lbtn_updateState")).Text = "上架";
                ((LinkButton)e.Row.FindControl("lbtn_updateState")).OnClientClick = "return confirm('确定要上架此产品么？');";
            }//如果处于已上架状态下的话
            else
            {
                ((LinkButton)e.Row.FindControl("lbtn_updateState")).Text = "下架";
                ((LinkButton)e.Row.FindControl("lbtn_updateState")).OnClientClick = "return confirm('确定要下架此产品么？');";
            } 
            #endregion
        }
    }
    /// <summary>
    /// Replies through startup scripts registered on UpdatePanel1, so the alert runs after the
    /// partial postback; right 31 is the one whose message reports a missing product-management
    /// right.
    /// </summary>
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 31))
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        // DataKeys holds productID, as set in dataSource, so the key at e.RowIndex is the product
        // id.
        int pID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());        
        // The session's aID and aName are passed along with the id; a result above zero counts as
        // success and rebinds the grid.
        if (op.DeleteProduct(pID,Session["aID"].ToString().Trim(),Session["aName"].ToString().Trim()) > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('此产品删除成功！');", true);
            dataSource();
        }
        else
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：此产品删除失败！');", true);
    }
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        // Rebinds with the current filters and keeps AspNetPager1 on its current page.
        dataSource();
    }
    protected void btn_quanxian_Click(object sender, EventArgs e) 
    {
        // Resets the filters to the dropdown placeholder texts; setting Text selects the item with
        // that value, so each placeholder has to be an item of its list.
        txt_value.Text = "";
        ddl_fOperate.Text = "产品类型";
        ddl_sPeizhi.Text = "产品配置";
        ddl_cRoom.Text = "机房";
        ddl_pState.Text = "产品状态";
        dataSource();
    }

    /// <summary>
    /// 点击“修改”后：修改产品的上架（或下架）状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 31))
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        // The id comes from the selected row's DataKey; updateProductState receives only the id
        // and the session identity, so that call decides the new state, not this method.
        int pID = Convert.ToInt32(GridView1.DataKeys[GridView1.SelectedIndex].Value.ToString().Trim());

        #region 修改操作
        if (op.updateProductState(pID, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('此产品状态修改成功！');", true);
            dataSource();
        }
        else
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：此产品状态修改失败！');", true);
        #endregion

    }

    /// <summary>
    /// Same state toggle as GridView1_SelectedIndexChanged, but the id comes from the clicked
    /// link's CommandArgument rather than from the grid selection.
    /// </summary>
    protected void lbtn_updateState_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 31))
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        
        int pID = Convert.ToInt32(((LinkButton)sender).CommandArgument.Trim());
        #region 修改操作
        if (op.updateProductState(pID, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('此产品状态修改成功！');", true);
            dataSource();
        }
        else
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：此产品状态修改失败！');", true);
        #endregion
    }

    #region  绑定GridView
    /// <summary>
    /// DataKeyNames is set before DataBind so that each row keeps its productID for the delete and
    /// state handlers; the catch rethrows the exception unchanged.
    /// </summary>
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] { "productID"};
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();

        // The view that gets bound; SearchProduct is queried a second time below with the same
        // filter texts to read the row count.
        pds.DataSource = op.SearchProduct(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_sPeizhi.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_pState.Text.Trim()).Tables[0].DefaultView;
        DataSet ds = op.SearchProduct(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_fOperate.Text.Trim(), ddl_sPeizhi.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_pState.Text.Trim());
        // aspPageFLCss needs the total row count to tell whether the current page is the last one.
        aspPageFLCss(ds.Tables["tb_products"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1, while PagedDataSource counts them from 0.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;                               //设置可编辑“当前显示页”
        // Above 13 rows the pager's record count is PageCount times 13, so 30 rows give 3 pages
        // and 39; at 13 rows or fewer it is PageCount itself.
        if (ds.Tables["tb_products"].Rows.Count > 13) AspNetPager1.RecordCount = pds.PageCount * 13;       //设置可编辑“显示的信息总数”
        else AspNetPager1.RecordCount = pds.PageCount;                                          //设置可编辑“显示的信息总数”

        return pds;
    }

    /// <summary>
    /// 点击导航按钮 刷新 GridView
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Rebinds using AspNetPager1's new CurrentPageIndex, which pds turns into the zero-based
        // page.
        dataSource();
    }

    #region aspNetPager CSS设置
    private void aspPageFLCss(int contentNumber)
    {
        // Page 1 gets the disabled first and previous images; every other page gets the active
        // ones.
        if (AspNetPager1.CurrentPageIndex == 1)         //起始页为1
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }
        // The last page is taken as contentNumber / 13 + 1: for example, 30 rows give page 3,
        // which shows the disabled next and last images.
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)          //最后一页  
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
    #endregion
}
