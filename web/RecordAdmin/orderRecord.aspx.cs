/*
 * Lists product orders in a GridView, thirteen per page, and lets a user complete the trade of a
 * pending order; viewing needs CheckLimit right 37 and trading needs right 38. Every listing runs
 * dataSource → pds → aspPageFLCss. pds queries searchOrderList with the filter controls, adds the
 * session aID for accounts whose aLimit is 业务员, and keeps AspNetPager1 in step; its 1-based
 * CurrentPageIndex is the page state. Row binding colours each order state, and selecting a row
 * validates its edit boxes before submitting through newOrder_s for 业务员 or buy_server_order for
 * everyone else.
 */
#region

using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

#endregion

public partial class RecordAdmin_orderRecord : Page
{
    #region

    private cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Filled in pds with the session aID only when the account's aLimit is 业务员; for other roles it
    /// keeps its empty default.
    /// </summary>
    public string aID = "";

    #endregion

    #region

    /// <summary>
    /// The login and right-37 checks run on every request, postbacks included, so an expired
    /// session is caught before any grid event handler executes.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Response.End aborts the rest of the request, so no grid event or binding runs after
            // the alert script.
            Response.End();
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 37))
        {
            Response.Write("<script>alert('您没有订单查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
            return;
        }
        // Only the first load binds here; on postbacks the handlers below call dataSource
        // themselves after changing filters, page or edit state.
        if (! IsPostBack)
        {
            dataSource();
        }
    }

    protected void btn_search_Click(object sender, EventArgs e)
    {
        // Back to page 1 before rebinding; otherwise a narrower result could be asked for a page
        // past its end, e.g. page 3 of a 5-row result.
        AspNetPager1.CurrentPageIndex = 1;
        dataSource();
    }

    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        ddl_searchType.Text = "查询方式";
        txt_searchValue.Text = "";
        ddl_orderState.Text = "订单状态";
        dataSource();
    }

    #endregion

    #region [对GridView控件的处理]

    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        dataSource();
    }

    /// <summary>
    /// For each data row this adds hover colouring and re-adds the header hover handlers with the
    /// same values each time. It hides columns 10 and 11 without right 38. It rewrites Label7 in
    /// cell 6 by state: 待处理 stays editable in red, 已购买 turns green, and any other text, empty
    /// included, shows as 已撤销 in black. The last two states also disable cells 4, 7, 8, 10 and 11,
    /// which hold the boxes the trade handler reads.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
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
                if (!op.CheckLimit(Session["aID"].ToString(), 38))
                {
                    GridView1.Columns[10].Visible = false;
                    GridView1.Columns[11].Visible = false;
                }
                if (((Label) e.Row.Cells[6].FindControl("Label7")).Text == "待处理")
                {
                    ((Label) e.Row.Cells[6].FindControl("Label7")).Text = "<font color=red>待处理</font>";
                }
                else if (((Label) e.Row.Cells[6].FindControl("Label7")).Text == "已购买")
                {
                    e.Row.Cells[4].Enabled = false;
                    e.Row.Cells[7].Enabled = false;
                    e.Row.Cells[8].Enabled = false;
                    e.Row.Cells[10].Enabled = false;
                    e.Row.Cells[11].Enabled = false;
                    ((Label) e.Row.Cells[6].FindControl("Label7")).Text = "<font color=green>已购买</font>";
                }
                else
                {
                    e.Row.Cells[4].Enabled = false;
                    e.Row.Cells[7].Enabled = false;
                    e.Row.Cells[8].Enabled = false;
                    e.Row.Cells[10].Enabled = false;
                    e.Row.Cells[11].Enabled = false;
                    ((Label) e.Row.Cells[6].FindControl("Label7")).Text = "<font color=black>已撤销</font>";
                }
            }
        }
        catch (Exception)
        {
            // With an expired session, Session["aID"].ToString() throws inside the try and leaves
            // the row partly styled; only then is the login script written. Any other exception is
            // dropped.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }

    /// <summary>
    /// 交易-购买服务器
    /// </summary>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                    "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 38))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                    "alert('您没有订单管理权限！');parent.mainFrame.history.go(-1);", true);
                return;
            }
            // DataKeys holds orderID because dataSource sets DataKeyNames before every binding;
            // SelectedIndex is the clicked row on the current page.
            int id = Convert.ToInt32(GridView1.DataKeys[GridView1.SelectedIndex].Value.ToString().Trim());
            string zyPri =
                ((TextBox) GridView1.Rows[GridView1.SelectedIndex].Cells[7].FindControl("txt_zyPrice")).Text.Trim();
            // Accepts one to five ASCII digits, so 0 to 99999: "120" and "00007" pass, while "",
            // "-5", "12.5" and "100000" are rejected before any query runs.
            bool return_b = Regex.IsMatch(zyPri, "^[0-9]{1,5}$");
            if (!return_b)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                    "alert('最终交易价格输入不正确，请确认在0-99999之间！');", true);
                return;
            }
            if (((TextBox) GridView1.Rows[GridView1.SelectedIndex].Cells[4].FindControl("txt_userId")).Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                    "alert('请确认您输入的客户名称是否正确！');", true);
                return;
            }
            String userName =
                ((TextBox) GridView1.Rows[GridView1.SelectedIndex].Cells[4].FindControl("txt_userId")).Text.Trim();
            String sDate =
                ((TextBox) GridView1.Rows[GridView1.SelectedIndex].Cells[8].FindControl("txt_sDate")).Text.Trim();
            //交易价格
            int buyprice = Convert.ToInt32(zyPri);
            // searchOrderList(id) supplies sID and productID and decides whether the order exists.
            // loadOrderState(id) supplies orderNum, orderID and pOrderID; if it returns no rows,
            // its Rows[0] throws and the catch shows the generic failure alert.
            DataSet orders = op.searchOrderList(id);
            DataSet ds_Order = op.loadOrderState(id.ToString());
            if (orders.Tables[0].Rows.Count > 0)
            {
                if (op.SearchName(Session["aID"].ToString()).Tables[0].Rows[0]["aLimit"].ToString()
                    == "业务员")
                {
                    // For 业务员, only a result of 0 produces an alert and a rebind; any other result
                    // returns with no message.
                    if (
                        op.newOrder_s(ds_Order.Tables[0].Rows[0]["pOrderID"].ToString(),
                                      ds_Order.Tables[0].Rows[0]["orderID"].ToString(), buyprice.ToString(), userName,
                                      Session["aID"].ToString(), Session["aName"].ToString()) == 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                            "alert('订单提交成功！');", true);
                        GridView1.EditIndex = - 1;
                        dataSource();
                        return;
                    }
                }
                else
                {
                    // Other roles complete the trade directly, and the result code picks the
                    // alert: 0 means success, -1 means the customer balance is too low, and
                    // anything else means failure.
                    int buyResult =
                        op.buy_server_order(ds_Order.Tables[0].Rows[0]["orderNum"].ToString().Trim(), sDate,
                                            orders.Tables[0].Rows[0]["sID"].ToString().Trim(), userName,
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString(), buyprice.ToString(),
                                            orders.Tables[0].Rows[0]["productID"].ToString().Trim());
                    if (buyResult == 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                            "alert('订单交易成功！');", true);
                        GridView1.EditIndex = - 1;
                        dataSource();
                        return;
                    }
                    if (buyResult == - 1)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                            "alert('注意：该客户帐号上已没那么多余额！');", true);
                        return;
                    }
                    ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                        "alert('注意：订单交易失败！');", true);
                    return;
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                    "alert('注意：此订单存在异常！');", true);
                return;
            }
        }
        catch (Exception)
        {
            // Any exception, including a failed conversion or a missing row, shows the same alert
            // as a failed trade.
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click",
                                                "alert('注意：订单交易失败！');", true);
        }
    }

    /// <summary>
    /// 判断库存是否足够
    /// </summary>
    /// <param name="pID">购买产品编号</param>
    /// <returns></returns>
    private bool judgeKucun(string pID)
    {
        //查询产品详细信息
        DataTable Pinfo = op.SearchProduct(Convert.ToInt32(pID)).Tables[0];
        // The decision depends on pType, and Rows[0] assumes SearchProduct found the product. pIP
        // is read as the number before its first 个, so "2个" gives 2, while a non-numeric prefix
        // throws FormatException.
        switch (Pinfo.Rows[0]["pType"].ToString().Trim())
        {
            case "租赁":
            {
                //查询机房
                String product_rooms = Pinfo.Rows[0]["pRoom"].ToString().Trim();
                int ip_number =
                    Convert.ToInt32(Pinfo.Rows[0]["pIP"].ToString().Trim().Split('个')[0].Trim());
                // With no IP needed, only product stock and the room's free-cabinet total matter.
                // Otherwise the free-IP rows must cover one product: 3 rows with ip_number 2 give
                // 3 / 2 = 1, so true, while 1 row gives 0, so false.
                if (ip_number == 0)
                {
                    //1.产品剩余库存
                    int productKucun = op.selectProductNum(Convert.ToInt32(pID));
                    //2.机柜剩余数
                    if (productKucun == 0 || op.SelectCabinemIDNumTotal(product_rooms).Tables[0].Rows[0][0].ToString() == "0")
                        return false;
                }
                else
                {
                    //1.产品剩余库存
                    int productKucun = op.selectProductNum(Convert.ToInt32(pID));
                    //2.机柜剩余数
                    if (productKucun == 0 || op.SelectCabinemIDNumTotal(product_rooms).Tables[0].Rows[0][0].ToString() == "0" || op.selectIPkcsy(product_rooms).Tables[0].Rows.Count / ip_number == 0)
                        return false;
                }
                return true;
            }
            case "托管":
            {
                //查询机房
                String subscribe_rooms = Pinfo.Rows[0]["pRoom"].ToString().Trim();
                int ip_number =
                    Convert.ToInt32(Pinfo.Rows[0]["pIP"].ToString().Trim().Split('个')[0].Trim());


                if (ip_number == 0)
                {
                    //机柜剩余数
                    if (op.SelectCabinemIDNumTotal(subscribe_rooms).Tables[0].Rows[0][0].ToString() == "0")
                        return false;
                }
                else
                {
                    //机柜剩余数
                    if (op.SelectCabinemIDNumTotal(subscribe_rooms).Tables[0].Rows[0][0].ToString() == "0" || 
                        op.selectIPkcsy(subscribe_rooms).Tables[0].Rows.Count / ip_number == 0)
                        return false;
                }
                return true;
            }
            case "IP":
            {
                int ip_number = Convert.ToInt32(Pinfo.Rows[0]["pIP"].ToString().Trim().Split('个')[0].Trim());
                String ip_room = Pinfo.Rows[0]["pRoom"].ToString().Trim();

                // This case has no ip_number 0 branch, so a pIP of 0 makes the integer division
                // throw DivideByZeroException; any pType outside the three cases falls through and
                // counts as available.
                if (op.selectIPkcsy(ip_room).Tables[0].Rows.Count / ip_number == 0)
                    return false;
                return true;
            }
        }
        return true;
    }

    /// <summary>
    /// The grid is bound by hand, so changing EditIndex shows nothing until dataSource rebinds;
    /// cancel works the same way.
    /// </summary>
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridView1.EditIndex = e.NewEditIndex;
        dataSource();
    }

    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        GridView1.EditIndex = - 1;
        dataSource();
    }

    #endregion

    #region [列表数据源]

    /// <summary>
    /// 列表数据源
    /// </summary>
    private void dataSource()
    {
        // DataKeyNames must be set before DataBind so DataKeys carries orderID for the trade
        // handler; the catch rethrows with the original stack.
        try
        {
            GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] {"orderID"};
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 分页实现
    /// </summary>
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;
        string tPriceState = "";
        // 业务员 accounts pass their own aID as a fourth argument and store it in the aID field;
        // everyone else uses the three-argument call with the same filter texts.
        if (op.SearchName(Session["aID"].ToString()).
                Tables[0].Rows[0]["aLimit"].ToString() == "业务员")
        {
            aID = Session["aID"].ToString();
            tPriceState = ddl_orderState.Text.Trim();
            // searchOrderList runs twice with identical arguments: once for the DefaultView that
            // is paged, and once for the DataSet whose tb_productOrders row count drives the
            // pager.
            pds.DataSource = op.searchOrderList(ddl_searchType.Text.Trim(), txt_searchValue.Text.Trim(), tPriceState, aID).Tables[0].DefaultView;
            ds = op.searchOrderList(ddl_searchType.Text.Trim(), txt_searchValue.Text.Trim(), tPriceState, aID);
        }
        else
        {
            pds.DataSource =
                op.searchOrderList(ddl_searchType.Text.Trim(), txt_searchValue.Text.Trim(),
                                   ddl_orderState.Text.Trim()).Tables[0].
                    DefaultView;
            ds = op.searchOrderList(ddl_searchType.Text.Trim(), txt_searchValue.Text.Trim(),
                                    ddl_orderState.Text.Trim());
        }
        aspPageFLCss(ds.Tables["tb_productOrders"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 while PagedDataSource counts from 0, so pager page 2
        // shows rows 14 to 26.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (ds.Tables["tb_productOrders"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ds.Tables["tb_productOrders"].Rows.Count;
        }
        else
        {
            AspNetPager1.RecordCount = ds.Tables["tb_productOrders"].Rows.Count;
        }
        return pds;
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }

    /// <summary>
    /// Uses disabled first/previous images on page 1 and disabled last/next images on page
    /// contentNumber / 13 + 1. With 30 rows that is 30 / 13 + 1 = 3, the page holding rows 27 to
    /// 30. It runs before pds updates RecordCount.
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

    /// <summary>
    /// True only when the value's text is non-empty: a price of 0 gives "0" and true, while
    /// DBNull.Value gives "" and false. A null makes ToString throw, and the catch turns that into
    /// false.
    /// </summary>
    public bool getTrue(object tPrice)
    {
        try
        {
            if (tPrice.ToString().Length > 0)
            {
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
