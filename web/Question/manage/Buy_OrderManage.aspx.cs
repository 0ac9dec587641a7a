/*
 * Buys a product outright or places an order for it, depending on the "type" request parameter.
 * Both paths require a logged-in session ("aID"), read the product and series IDs from the query
 * string, and pass the work to a shared cylatro.Operation instance, where a return of 0 means
 * success. Outcomes reach the browser as alert scripts written into the response. The buy path
 * also checks the user's balance and the product type before calling buy_server.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data.SqlClient;

public partial class Question_manage_Buy_OrderManage : System.Web.UI.Page
{
    /// <summary>
    /// Created once per page instance, so both the buy and order paths use this same object for
    /// every lookup and write.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    public int proPrice;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The page only acts on the first request; a postback runs none of this logic.
        if (!IsPostBack)
        {
            //立刻购买模块
            if (Request.Params["type"].ToString() == "buy")
            {
                //检查用户是否已登陆
                if (Session["aID"] == null)
                {
                    Response.Write("<script lanuage=javascript>alert('你还未登录,请先登录!');parent.location='../../Default.aspx';</script>");
                    return;
                }
                else
                {
                    // If no row comes back for the session's user, the code skips to the "read
                    // error" alert at the end of this branch.
                    DataSet DS_userInfo = op.SelectUserDetails(Session["aID"].ToString());
                    if (DS_userInfo.Tables[0].Rows.Count > 0)
                    {
                        // ToInt32 throws if the query-string price is missing or not numeric. If
                        // it parses, it is compared with uMoney: a price of 50 against a balance
                        // of 30 shows the insufficient-balance alert and stops.
                        int price = System.Convert.ToInt32(Request.QueryString["price"].ToString());
                        //检查用户是否有足够的d币
                        if (price > (int)DS_userInfo.Tables[0].Rows[0]["uMoney"])
                        {
                            Response.Write("<script lanuage=javascript>alert('你的余额不足!');history.go(-1);</script>");
                            return;
                        }
                        string proID = Request.QueryString["pID"].ToString();
                        // If this returns no rows, the user gets the "product removed" alert.
                        DataSet DS_prouct = op.SelectProductByID(proID);
                        if (DS_prouct.Tables[0].Rows.Count > 0)
                        {
                            string seriID = Request.QueryString["sID"].ToString();
                            DataRow r = DS_prouct.Tables[0].Rows[0];
                            // The result starts at -1, so a product whose pType is not "租赁" never
                            // calls buy_server and ends in the purchase-failed alert.
                            int result = -1;
                            //租赁模块
                            if (r["pType"].ToString() == "租赁")
                            {
                                System.Data.DataTable dt = DS_prouct.Tables[0];
                                // The price sent here is pPrice from the product row, not the
                                // query-string price used in the balance check. The session's aID
                                // is passed twice, followed by aName.
                                result = op.buy_server(dt.Rows[0]["pPriceAllot"].ToString(), seriID, Session["aID"].ToString(), Session["aID"].ToString(), Session["aName"].ToString(), dt.Rows[0]["pPrice"].ToString(), proID);
                            }
                            if (result == 0)
                            {
                                Response.Write("<script lanuage=javascript>alert('购买成功!');window.location='../MyProduct.aspx';</script>");
                                return;
                            }
                            else
                            {
                                Response.Write("<script lanuage=javascript>alert('购买失败!');history.go(-1);</script>");
                                return;
                            }
                        }
                        else
                        {
                            Response.Write("<script lanuage=javascript>alert('产品已下架!');history.go(-1);</script>");
                            return;
                        }
                    }
                    else
                    {
                        Response.Write("<script lanuage=javascript>alert('读取信息出错!');history.go(-1);</script>");
                        return;
                    }

                }
            }
            //预定模块
            if (Request.Params["type"].ToString() == "Orderbuy")
            {
                // Every branch of the buy block returns, so this check is reached only when type
                // is not "buy".
                if (Session["aID"] == null)//如果没有登录
                {
                    Response.Write("<script lanuage=javascript>alert('你还未登录,请先登录!');parent.location='../../Default.aspx';</script>");
                    return;
                }
                else//下单
                {
                    // Only pID is checked for null. A missing sID still throws on the next line.
                    if (Request.QueryString["pID"] != null)
                    {
                        string SeriID = Request.QueryString["sID"].ToString();
                        string proID = Request.QueryString["pID"].ToString();
                        int i = op.newOrder_s(proID, SeriID, Session["aID"].ToString(), Session["aID"].ToString(), Session["aName"].ToString());
                        if (i == 0)
                        {
                            cylatro.MsgBox.alert("成功", "您已经成功定下此物品!");
                            // Passing true ends the response here, so the return below runs only
                            // after the failure alert.
                            Response.Redirect("../Orders.aspx", true);
                        }
                        else
                        {
                            Response.Write("<script lanuage=javascript>alert('购买订单失败!');history.go(-1);</script>");
                        }
                        return;
                    }
                    else
                    {
                        Response.Write("<script lanuage=javascript>alert('购买订单失败!');history.go(-1);</script>");
                        return;
                    }
                }
            }
        }
    }

}
