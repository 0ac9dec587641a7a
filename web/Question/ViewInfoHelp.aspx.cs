/*
 * Shows one product in a grid and lets a signed-in user buy or reserve it, either for themselves
 * or, when the query string carries hID, on behalf of that account. Page_Load refreshes hID on
 * every request but binds the grid only on the first one, keyed by pID. The click handler reads
 * the price from the bound row and checks the paying account's balance. It then dispatches on the
 * product's pType to a different Operation purchase call. leaveProduct reports remaining stock per
 * product type from part inventory, cabinet counts or IP pools.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using cylatro;
/// <summary>
/// 查看产品详细
/// </summary>
public partial class Question_ViewInfoHelp : System.Web.UI.Page
{
    /// <summary>
    /// Created anew in every Page_Load, so handlers and leaveProduct can use it only after
    /// Page_Load has run.
    /// </summary>
    Operation op;
    /// <summary>
    /// Holds the paying account's details during a buy click; leaveProduct declares its own local
    /// ds instead.
    /// </summary>
    DataSet ds;
    /// <summary>
    /// Account being bought for; null or empty means the session user pays.
    /// </summary>
    private string hID;
    protected void Page_Load(object sender, EventArgs e)
    {
        op = new Operation();
        // Runs before the IsPostBack test, because fields don't survive between requests and hID
        // must be set before the click handlers fire later in the same postback.
        getHID();
        if (!IsPostBack)
        {
            // The grid is bound only on first load; on postbacks its rows come back from view
            // state, which the click handler relies on to find the price label.
            string pID = Request.Params["pID"];
            if (pID != null && pID != "")
            {
                loadData(pID);
            }
        }
    }

    #region 加载
    public void loadData(string pID)
    {
        // An unknown pID binds no rows, which GridView1_DataBound tolerates.
        GridView1.DataSource = op.SelectProductByID(pID);
        GridView1.DataBind();
    }
    #endregion
    #region 购买
    protected void LinkButtonBuy_Command(object sender, CommandEventArgs e)
    {
        // A helper acting for another account (hID set) is refused when the session's aLimitBelong
        // is '客户', before any command is examined.
        if (hID != null && hID != "" && (string)this.Session["aLimitBelong"] == "客户")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('你的权限不够');", true);
            return;
        }
        if (e.CommandName == "buy")
        {
            if (this.Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('你还未登录,请先登录!');", true);
                return;
            }
            // Reaches into the grid's control tree: inner table, its second row (the first data
            // row when a header is shown), first cell, second child. A change to the template's
            // layout breaks this cast or reads the wrong control. The label's text is the price
            // checked below.
            Label Label13 = (Label)GridView1.Controls[0].Controls[1].Controls[0].Controls[1];
            // The session user's details are fetched first and replaced by hID's when one is set,
            // so the balance checked belongs to whoever will be charged.
            ds = op.SelectUserDetails(this.Session["aID"].ToString());
            if (hID != null && hID != "")
            {
                ds = op.SelectUserDetails(hID);
            }
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Every exception in this block, whether from the price parse, the column casts or
                // the Operation calls, ends in the same price-error alert.
                try
                {
                    int num = int.Parse(Label13.Text.Trim());
                    // uMoney must be stored as an int for this unboxing cast. Example: a price of
                    // 300 against a balance of 250 stops here; equal values pass.
                    if (num > (int)ds.Tables[0].Rows[0]["uMoney"])
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('你的余额不足!');", true);
                        return;
                    }
                    // The product is reloaded by the button's CommandArgument rather than taken
                    // from the grid, so a product gone since binding gives the removed-from-sale
                    // alert.
                    DataSet dsProduct = op.SelectProductByID(e.CommandArgument.ToString());
                    if (dsProduct.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = dsProduct.Tables[0].Rows[0];
                        // Stays -1 when pType matches none of the three branches below, which
                        // reports failure.
                        int result = -1;
                        // Only the IP test ignores case; the other two types must match exactly.
                        if (dr["pType"].ToString().ToUpper() == "IP")
                        {
                            if (hID == null || hID == "")
                            {
                                result = op.buyIP((int)dr["productID"], this.Session["aID"].ToString(), (int)dr["pPrice"]);
                            }
                            else {
                                result = op.buyIP((int)dr["productID"], hID, (int)dr["pPrice"]);
                            }
                        }
                        // The lease order copies every component name and count from the product
                        // row, plus the parsed price num.
                        if (dr["pType"].ToString() == "租赁")
                        {
                            if (hID == null || hID == "")
                                result = op.newOrder((int)dr["productID"], num, dr["pType"].ToString(), dr["pCfg"].ToString(),
                                  dr["pBox"].ToString(), (int)dr["pBoxNum"], dr["pPower"].ToString(), (int)dr["pPowerNum"], dr["pMainBoard"].ToString(), (int)dr["pMainBoardNum"],
                                  dr["pCPU"].ToString(), (int)dr["pCPUNum"], dr["pCPUFan"].ToString(), (int)dr["pCPUFanNum"],
                                  dr["pMemory"].ToString(), (int)dr["pMemoryNum"], dr["pHD"].ToString(), (int)dr["pHDNum"],
                                  dr["pRoom"].ToString(), dr["pTable"].ToString(), dr["pTableHeight"].ToString(), this.Session["aID"].ToString());
                            else
                                result = op.newOrder((int)dr["productID"], num, dr["pType"].ToString(), dr["pCfg"].ToString(),
                                   dr["pBox"].ToString(), (int)dr["pBoxNum"], dr["pPower"].ToString(), (int)dr["pPowerNum"], dr["pMainBoard"].ToString(), (int)dr["pMainBoardNum"],
                                   dr["pCPU"].ToString(), (int)dr["pCPUNum"], dr["pCPUFan"].ToString(), (int)dr["pCPUFanNum"],
                                   dr["pMemory"].ToString(), (int)dr["pMemoryNum"], dr["pHD"].ToString(), (int)dr["pHDNum"],
                                   dr["pRoom"].ToString(), dr["pTable"].ToString(), dr["pTableHeight"].ToString(), hID);
                        }
                        if (dr["pType"].ToString() == "托管")
                        {
                            if (hID == null || hID == "")
                                result = op.buyTG(this.Session["aID"].ToString(), (int)dr["productID"]);
                            else
                                result = op.buyTG(hID, (int)dr["productID"]);
                        }
                        // Each Operation call signals success with 0; any other value is a
                        // failure.
                        if (result == 0)
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买成功!');window.location='MyProduct.aspx';", true);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买失败!');", true);
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品已下架!');", true);
                    }
                }
                catch(Exception)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('商品价格错误!');", true);
                    return;
                }
                
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('读取信息出错!');", true);
                return;
            }
        }
        if (e.CommandName == "Orderbuy")
        {
            
            // Orderbuy only places a reservation through newUserOrder; unlike buy, it checks no
            // balance and reads no price.
            int result = 0;
            if (this.Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('你还未登录,请先登录!');", true);
                return;
            }
            // CommandArgument must be an integer product ID; this branch has no catch, so a
            // non-numeric value throws here.
            int Productid = int.Parse(e.CommandArgument.ToString());
            if (hID != null && hID != "")
            {
                result = op.newUserOrder(Productid, hID);
            }
            else
                result = op.newUserOrder(Productid, (string)this.Session["aID"]);
            if (result == 0)
            {
                MsgBox.alert("成功", "您已经成功定下此物品!");
                // The move to Orders.aspx is registered as startup script after the MsgBox alert.
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "location='Orders.aspx';", true);
            }
            else
            {
                MsgBox.alert("失败", "购买订单失败!");
            }

        }
    }
    public void getHID()
    {
        // Trims only when present; null and empty both mean the session user is the buyer.
        hID = Request.QueryString["hID"];
        if (hID != null && hID != "")
        {
            hID = Request.QueryString["hID"].ToString().Trim();
        }
    }
    #endregion
    protected void GridView1_DataBound(object sender, EventArgs e)
    {
        // With no rows, the indexed control path below would throw, so an empty product list skips
        // the confirm wiring.
        if (GridView1.Rows.Count == 0)
        {
            return;
        }
        // Controls 3 and 5 in the first data row's first cell are the two purchase buttons. Both
        // get a client confirm, and answering no cancels the postback.
        LinkButton LinkButtonBuy = (LinkButton)GridView1.Controls[0].Controls[1].Controls[0].Controls[3];
        LinkButtonBuy.Attributes.Add("onclick", "return confirm('确定要购买?');");
        LinkButtonBuy = (LinkButton)GridView1.Controls[0].Controls[1].Controls[0].Controls[5];
        LinkButtonBuy.Attributes.Add("onclick", "return confirm('确定要购买?');");
    }

    /// <summary>
    /// 获取库存数量
    /// </summary>
    /// <param name="productID"></param>
    /// <returns></returns>
    public string leaveProduct(string productID)
    {
        // Rows[0] of the product is read unguarded, so the product must exist.
        DataSet dsProduct = op.SelectProductByID(productID);
        DataSet ds = op.selectProductStore(productID);
        string pPeiJian = "";
        int needNum = 0;
        string roomid = "";
        int store = 0;
        int leaveNum = 1;
        // For '租赁' the store DataSet is used only for its column names, read in pairs. An
        // even-indexed column names the product field holding a part name, and the next odd one
        // names the field holding how many of that part are needed. Each part's free stock in the
        // product's room is divided by its need, and the smallest quotient is kept.
        if (dsProduct.Tables[0].Rows[0]["pType"].ToString() == "租赁")
        {
            int num = 0;
            foreach (DataRow drP in dsProduct.Tables[0].Rows)
            {
                roomid = drP["pRoom"].ToString();
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    DataColumn dc = ds.Tables[0].Columns[i];
                    if (i % 2 != 0)
                    {
                        // Example: needing 2 boxes with 6 free gives 3; then needing 1 CPU with 2
                        // free lowers it to 2. A part with no free stock, or with no row while
                        // needed, forces 0.
                        needNum = (int)drP[dc.ColumnName];
                        DataSet pj = op.selectPeiJian(pPeiJian, roomid);
                        if (pj.Tables[0].Rows.Count > 0)
                        {
                            DataRow drp = pj.Tables[0].Rows[0];
                            // Free stock is pTotal minus pUse for the part's first row in that
                            // room.
                            store = (int)drp["pTotal"] - (int)drp["pUse"];
                            if (store <= 0)
                            {
                                leaveNum = 0;
                            }
                            else
                            {
                                if (i == 1)
                                {
                                    // The first pair seeds the minimum; later pairs can only lower
                                    // it.
                                    leaveNum = store / needNum;
                                }
                                leaveNum = ((store / needNum) > leaveNum) ? leaveNum : (store / needNum);
                            }
                        }
                        else if (needNum > 0)
                        {
                            leaveNum = 0;
                        }
                    }
                    else { pPeiJian = drP[dc.ColumnName].ToString(); }
                }
            }
            num = leaveNum;
            // The result is capped by the room's cabinet total, read from the first cell: 2
            // buildable units with 5 cabinets returns 2, and 7 with 5 returns 5.
            int cabNum =System.Convert.ToInt32( op.SelectCabinemIDNumTotal(roomid).Tables[0].Rows[0][0].ToString());
            if (num <= cabNum)
            {
                return num.ToString();
            }
            else {
                return cabNum.ToString();
            }
        }
        else if (dsProduct.Tables[0].Rows[0]["pType"].ToString() == "托管")
            return op.SelectCabinemIDNumTotal(dsProduct.Tables[0].Rows[0]["pRoom"].ToString().Trim()).Tables[0].Rows[0][0].ToString().Trim();
        else if (dsProduct.Tables[0].Rows[0]["pType"].ToString() == "IP")
        {
            // IP stock is the row count selectIPkcsy gives for the room, divided by the number
            // before '个' in pIP using integer division: 10 rows and '4个' give 2.
            int CountNum = op.selectIPkcsy(dsProduct.Tables[0].Rows[0]["pRoom"].ToString().Trim()).Tables[0].Rows.Count;
            string pIP = dsProduct.Tables[0].Rows[0]["pIP"].ToString().Trim();
            return (CountNum / System.Convert.ToInt32(pIP.Split('个')[0].Trim())).ToString();
        }
        // Any other product type reports no stock.
        return "0";
    }
}
