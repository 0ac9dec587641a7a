/*
 * Shows a purchased product's renewal details and performs the renewal. After the session and
 * CheckLimit checks, the first load reads the uProductID row to display the expiry date, the
 * purchase span in months and the paid price. Choosing a renewal length prorates that price into
 * lbl_Price. btn_sure_Click computes the cost from unitPrice, compares it with the account
 * balance, calls continuation and reports through WebMessageBox.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ProductAdmin_showReceivePro : System.Web.UI.Page
{    
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(),32))
            {
                Response.Write("<script>alert('您没有产品续费权限！');parent.mainFrame.history.go(-1)</script>");
                return;    
            }
            // Without uProductID nothing is displayed. A non-numeric value throws in
            // Convert.ToInt32, and that exception is not caught here.
            if (Request.QueryString["uProductID"] != null)
            {
                DataTable dt = op.selectuProductByID(Convert.ToInt32(Request.QueryString["uProductID"].ToString())).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    lbl_DqTime.Text = Convert.ToDateTime(dt.Rows[0]["expiryDay"].ToString()).ToString("yyyy-MM-dd");
                    DateTime dBuyDay = Convert.ToDateTime(dt.Rows[0]["buyDate"].ToString());
                    DateTime dExpDay = Convert.ToDateTime(dt.Rows[0]["expiryDay"].ToString());
                    // The span is counted in 30-day months, at least 1, and rounded by
                    // Math.Round's default to-even rule. For example, 365 days gives 12.17 → 12,
                    // 75 days gives 2.5 → 2, and 20 days gives 1.
                    double iSp = Convert.ToDouble((dExpDay - dBuyDay).Days) / 30;
                    if (iSp < 1)
                    {
                        lbl_SyTime.Text = "1";
                    }
                    else
                    {
                        lbl_SyTime.Text = Math.Round(iSp, 0).ToString();
                    }
                    lbl_GmPrice.Text = dt.Rows[0]["uTradePrice"].ToString();                 
                }
            }
                  
        }
        
    }
    //续费确认
    protected void btn_sure_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
                return;
            }
            string uLoginID=Session["aID"].ToString();//用户自己的账号
            string applyMonth = ddl_XfTime.SelectedItem.Text.Trim();//申请续费时间
            // This throws when uProductID is missing from the query string; the catch below then
            // shows the generic server error.
            string uProductID= Request.QueryString["uProductID"].ToString();
            
            // This CheckLimit overload takes a permission name instead of the numeric code used in
            // Page_Load.
            if (!op.CheckLimit(uLoginID, "产品续费")) 
            {
                cylatro.WebMessageBox.Show("您没有此权限!");
                return;
            }
            #region *****判断申请续费时间***                   
            if (applyMonth == "")
            {
                cylatro.WebMessageBox.Show("您的提交数据不正确!");
                return;
            }
            #endregion 
            
            #region *****判断余额*******
            DataSet ds=op.SelectUserDetails(uLoginID);
            DataSet ds2= op.unitPrice(uProductID);
            if (ds.Tables[0].Rows.Count >0&& ds2.Tables[0].Rows.Count>0)
            {
                int money = Convert.ToInt32(ds.Tables[0].Rows[0]["uMoney"]);//账户存款
                decimal uPrice = Convert.ToDecimal(ds2.Tables[0].Rows[0]["unitPrice"]);//产品单价
                // The cost is unitPrice times the chosen months, converted with Convert.ToInt32's
                // to-even rounding: 99.5 × 3 = 298.5 → 298. A balance below that aborts the
                // renewal.
                int zullin = Convert.ToInt32(uPrice * Convert.ToInt32(applyMonth));//租赁价格
                if (money < zullin)
                {
                    cylatro.WebMessageBox.Show("账户余额不足,请充值!");
                    return;
                }
            }
            else
            {
                cylatro.WebMessageBox.Show("未找到用户或产品!");
                return;
            }
            #endregion
            //续费
            int continuation = op.continuation(uProductID, uLoginID, applyMonth, uLoginID, "2");
            if (continuation == 0)
            {
                cylatro.WebMessageBox.Show("已成功为产品编号为:" + uProductID + ",续费:" + applyMonth + "个月");
            }
            else
            {
                cylatro.WebMessageBox.Show("续费失败");
            }            
        }
        catch (Exception)
        {
            cylatro.WebMessageBox.Show("服务器数据错误！");
        } 
    }
    protected void ddl_XfTime_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Prorates the purchase price by the original span in months. Price 300 over 3 months with
        // 6 selected gives 300 × 6 / 3 = 600. Integer division truncates, so 100 × 1 / 3 = 33.
        int iMoney = getInt(lbl_GmPrice.Text.Trim());
        int iTime = getInt(lbl_SyTime.Text.Trim());
        int iSelectTime = getInt(ddl_XfTime.SelectedItem.Text.Trim());
        lbl_Price.Text = (iMoney * iSelectTime / iTime).ToString();
    }
    /// <summary>
    /// Returns 0 for any text Convert.ToInt32 rejects, so a blank or non-numeric label yields 0
    /// instead of an exception.
    /// </summary>
    public int getInt(string sInt)
    {
        try
        {
            return Convert.ToInt32(sInt);
        }
        catch (Exception ex)
        {
            return 0;
        }
    }
}
