/*
 * Shows renewal details for one leased product. Page_Load checks the login and the query string,
 * then passes uProductID to loadData. loadData reads the product row, follows its sID to a second
 * row that holds pPriceAllot, fills the labels, and attaches a client-side onchange handler that
 * is given a per-day price. Every failure ends in an alert and sends the parent frame back to the
 * login page.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using cylatro;//操作类
using ASP;
using System.Web;
public partial class ProductAdmin_Continuation : System.Web.UI.Page
{
    /// <summary>
    /// 操作类
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('您还未登录!');parent.location='../Default.aspx';</script>");
            return;
        }
        // The query string is read and the controls are filled only on the first request, not on
        // postbacks.
        if (!IsPostBack)
        {
            string uProductID = Request.Params["uProductID"];
            if (uProductID == null || uProductID == "")
            {
                Response.Write("<script>alert('产品编号失败!');parent.location='../Default.aspx';</script>");
                return;
            }
            this.loadData(uProductID);

        }
    }


    /// <summary>
    /// 加载注数据
    /// </summary>
    public void loadData(string uProductID)
    {
        int id;
        try
        {
            id = Convert.ToInt32(uProductID);
            DataSet dsa = op.selectuProductByID(id);
            if (dsa.Tables[0].Rows.Count > 0)
            {
                DataRow dra = dsa.Tables[0].Rows[0];
                string sID = dra["sID"].ToString();

                // The sID from the product row selects a second record through SelectuProductByID.
                // Its pPriceAllot column supplies the divisor used for the per-day price.
                DataSet dsb = op.SelectuProductByID(sID);
                if (dsb.Tables[0].Rows.Count > 0)
                {
                    DataRow drb = dsb.Tables[0].Rows[0];
                    string pPriceAllot = drb["pPriceAllot"].ToString();
                    string uTradePrice = dra["uTradePrice"].ToString(); //当前产品的销售价格   
                    //当前销售价格
                    if (uTradePrice == "" || uTradePrice == null)
                    {
                        this.TextBoxDate.Text = "交易价格错误";
                        TextBoxDate.Enabled = false;
                    }
                    this.LabelpPriceAllot.Text = pPriceAllot;
                    // The cast throws if expiryDay is DBNull or not a DateTime, and control passes
                    // to the catch block.
                    this.LabelExpiryDay.Text = ((DateTime)dra["expiryDay"]).ToShortDateString();
                    this.LabelPrice.Text = dra["uTradePrice"].ToString();
                    // The daily price is uTradePrice divided by pPriceAllot without its last two
                    // characters, keeping the fraction. For example, 300 over 3 gives 100, and
                    // 100 over 3 gives 33.33…. Both must be whole-number text, or the catch
                    // handles it.
                    decimal price_day = Convert.ToDecimal(dra["uTradePrice"].ToString()) / Convert.ToInt32(pPriceAllot.Substring(0, pPriceAllot.Length - 2));
                    //续租的时间
                    TextBoxDate.Attributes.Add("onchange", "changValue(this," + price_day.ToString() + ");");
                }

            }
        }
        catch (Exception ee)
        {
            string mess = "产品获取失败!";
            // Only a session whose aID is admin, in any letter case, sees the raw exception
            // message. Quotes are turned into ^ so the message cannot end the JavaScript string
            // literal written below.
            if (Session["aID"] != null && Session["aID"].ToString().ToLower() == "admin")
            {
                mess = ee.Message.Replace("\"", "^").Replace("'", "^");
            }
            this.LabelExpiryDay.Text = mess;
            Response.Write("<script>alert('" + mess + "');parent.location='../Default.aspx';</script>");
        }
    }
}
