/*
 * Shows the servers linked to the product named by the pID request parameter and lets the visitor
 * tick servers. It prices the choice from the product's base price, the chosen IP count and the
 * chosen term. The visitor then either buys against the account balance or places orders. The grid
 * holds 13 rows a page, with AspNetPager1 driving the page index, and selected ids come from the
 * checkbox in each row. lbtn_tj_Click must run first: it reveals the order rows and sets
 * lbl_proNum, which SumPrice and btn_ToOrder_Click read back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using System.Collections.Generic;
using System.Drawing;
using cylatro;

public partial class Question_FreeServer : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The order rows stay hidden until lbtn_tj_Click finds at least one ticked server.
        if (!IsPostBack)
        {
            if (this.Session["aID"] != null)
            {
                tr_buy_order1.Visible = false;
                tr_buy_order2.Visible = false;
                tr_buy_order3.Visible = false;
                dataSource();
            }
            else
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }

        }
    }


    #region 数据源
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.DataBind();
        }
        catch (Exception)
        {

            throw;
        }



    }
    #endregion


    #region 分页
    //服务器试用
    private PagedDataSource pds()
    {

        // Builds the paged view. The product row goes to dl_product and the linked servers fill
        // the grid. The pager is hidden when there is no pID, no server, or only one page of rows.
        PagedDataSource pd = new PagedDataSource();
        DataSet tableAll = null;
        DataSet ds = null;

        // Request.Params also covers form fields, cookies and server variables, not only the query
        // string.
        if (Request.Params["pID"] != null)
        {

            ds = op.SearchProduct(Convert.ToInt32(Request.Params["pID"].ToString()));
            dl_product.DataSource = ds.Tables[0].DefaultView;
            dl_product.DataBind();

            if (ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    // A failing lookup is swallowed and treated as no servers. The lookup only
                    // runs when the product row exists.
                    tableAll = op.getProdictAndServer(Request.Params["pID"].ToString());
                }
                catch (Exception)
                {


                }
            }

            // With no servers the grid binds to an empty DataView.
            pd.DataSource = tableAll == null ? new DataView() : tableAll.Tables[0].DefaultView;
            if (tableAll == null || tableAll.Tables[0].Rows.Count <= 0)
            {
                AspNetPager1.Visible = false;
                div_page.Visible = false;

            }


        }
        else
        {
            AspNetPager1.Visible = false;
            div_page.Visible = false;

        }

        aspPageFLCss(tableAll == null ? 0 : tableAll.Tables[0].Rows.Count);
        pd.AllowPaging = true;
        pd.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0, so pager page 2 shows rows
        // 14 to 26.
        pd.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        // With 13 rows or fewer everything fits on one page, so the pager and its container are
        // hidden. Above that, the record count lets the pager work out how many pages there are;
        // for example, 30 rows give three pages.
        if (pd.DataSourceCount > 13)
        {
            AspNetPager1.RecordCount = tableAll.Tables[0].Rows.Count;
        }
        else
        {
            AspNetPager1.Visible = false;
            div_page.Visible = false;
            AspNetPager1.RecordCount = pd.Count;
        }

        return pd;


    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    #endregion

    /// <summary>
    /// Swaps the first and previous images for disabled ones on page 1. It does the same for the
    /// last and next images on the page the row count points to. contentNumber / 13 + 1 uses
    /// integer division: 30 rows give 30 / 13 + 1 = 3.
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

        if (AspNetPager1.CurrentPageIndex == (contentNumber / 13 + 1))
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
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row highlights on hover and calls the page's CheckBoxSel script on
                // click. The header cells get their hover images from the same loop, once per data
                // row bound.
                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
                e.Row.Attributes.Add("onClick", "CheckBoxSel(this)");
                int colqty = GridView1.HeaderRow.Cells.Count;
                for (int i = 0; i < colqty; i++)
                {
                    GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");

                }
            }
        }
        catch (Exception)
        {
            // An error here only produces output when the session is gone.
            if (this.Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }
    }
    protected void lbtn_tj_Click(object sender, EventArgs e)
    {



        DataSet ds = null;
        // The value of each ticked row's checkbox is collected. The count becomes lbl_proNum, and
        // the starting total is pPrice times that count: pPrice 100 with 3 ticked gives 300. A
        // failed product lookup is swallowed, leaving lbl_Money as it was.
        List<string> list = new List<string>();

        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            HtmlInputCheckBox cb = (HtmlInputCheckBox)GridView1.Rows[i].FindControl("CheckBox");
            if (cb.Checked)
            {
                list.Add(cb.Value);

            }
        }

        if (list.Count > 0)
        {
            tr_buy_order1.Visible = true;
            tr_buy_order2.Visible = true;
            tr_buy_order3.Visible = true;



            try
            {
                ds = op.SearchProduct(Convert.ToInt32(Request.Params["pID"].ToString()));
                lbl_Money.Text = (Convert.ToInt32(ds.Tables[0].Rows[0]["pPrice"].ToString()) * list.Count).ToString();
                // hf_Money keeps the total in a hidden field beside the label.
                hf_Money.Value = lbl_Money.Text.Trim();
            }
            catch (Exception)
            {


            }
            lbl_proNum.Text = list.Count.ToString();
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('请选择操作项！');", true);

        }

    }


    /// <summary>
    /// Returns a query-string fragment carrying pID and the product's pPrice. It throws when pID is
    /// missing or the product has no row.
    /// </summary>
    public string getPPrice()
    {
        DataSet ds = op.SearchProduct(Convert.ToInt32(Request.Params["pID"].ToString()));

        return "&pID=" + Request.Params["pID"].ToString() + "&price=" + ds.Tables[0].Rows[0]["pPrice"].ToString();


    }
    protected void ddl_IpNum_SelectedIndexChanged(object sender, EventArgs e)
    {
        SumPrice("IP", ddl_IpNum.SelectedItem.Text.Trim());
    }
    protected void ddl_Time_SelectedIndexChanged(object sender, EventArgs e)
    {
        SumPrice("服务器", ddl_Time.SelectedItem.Text.Trim());
    }

    /// <summary>
    /// Recomputes lbl_Money after either drop-down changes. The base is pPrice times lbl_proNum, so
    /// lbl_proNum must already be set; an empty label makes Convert.ToInt32 throw.
    /// </summary>
    private void SumPrice(string type, string content)
    {
        DataTable dt = op.SearchProduct(Convert.ToInt32(Request.Params["pID"].ToString())).Tables[0];
        int sum = Convert.ToInt32(dt.Rows[0]["pPrice"].ToString()) * Convert.ToInt32(lbl_proNum.Text.Trim());
        int IPMoney = 0;
        int proMoney = 0;

        // The buy button shows only when the chosen term equals the product's pPriceAllot and the
        // IP count plus "个" equals its pIP. Any other combination hides it.
        if (dt.Rows[0]["pPriceAllot"].ToString() == ddl_Time.SelectedItem.Text.Trim() && dt.Rows[0]["pIP"].ToString() == (ddl_IpNum.SelectedItem.Text.Trim() + "个"))
        {
            btn_ToBuy.Visible = true;
        }
        else
        {
            btn_ToBuy.Visible = false;
        }
        //结合IP时的价格计算 和基本的服务器价格相加
        if (ddl_IpNum.SelectedItem.Text.Trim() != "1")
        {
            DataTable dtIP = op.getAllApendPro("IP").Tables[0];

            // The first IP is included in the base, so only extra addresses are charged. Example:
            // 3 IPs, proApPrice 20 and 2 servers give (3 - 1) * 20 * 2 = 80, taken from the first
            // "IP" row.
            int appendqty = Convert.ToInt32(ddl_IpNum.SelectedItem.Text.Trim()) - 1;
            if (dtIP.Rows.Count > 0)
            {
                IPMoney = Convert.ToInt32(dtIP.Rows[0]["proApPrice"].ToString()) * appendqty * Convert.ToInt32(lbl_proNum.Text.Trim());
            }
        }
        //单独IP的折算

        if (type == "IP")
        {

            // Here content is the IP list's selected text, so this gives the same figure as the
            // block above; choosing 1 gives 0.
            DataTable dtIP = op.getAllApendPro("IP").Tables[0];
            int selqty = Convert.ToInt32(content) - 1;
            if (dtIP.Rows.Count > 0)
            {
                IPMoney = Convert.ToInt32(dtIP.Rows[0]["proApPrice"].ToString()) * selqty * Convert.ToInt32(lbl_proNum.Text.Trim());
            }
        }

        //基本服务器改变 加价的损失
        if (type == "服务器")
        {
            // Term prices come from the append rows named after the product. Terms are matched as
            // the list spells them, with "半年" mapped to a "6个月" row and "1年" to a "12个月" row. When
            // several rows match, the last one wins.
            DataTable dtApend = op.getAllApendPro(dt.Rows[0]["pName"].ToString()).Tables[0];

            if (dtApend.Rows.Count > 0)
            {
                for (int i = 0; i < dtApend.Rows.Count; i++)
                {
                    if (dtApend.Rows[i]["proTlimit"].ToString() == content)
                    {
                        if (content == "1个月")
                        {
                            // A term price replaces the base rather than adding to it: proApPrice
                            // times the number of servers.
                            proMoney = Convert.ToInt32(dtApend.Rows[i]["proApPrice"].ToString()) * Convert.ToInt32(lbl_proNum.Text.Trim());
                        }
                        if (content == "3个月")
                        {
                            proMoney = Convert.ToInt32(dtApend.Rows[i]["proApPrice"].ToString()) * Convert.ToInt32(lbl_proNum.Text.Trim());
                        }
                    }

                    if (dtApend.Rows[i]["proTlimit"].ToString() == "6个月" && content == "半年")
                    {
                        proMoney = Convert.ToInt32(dtApend.Rows[i]["proApPrice"].ToString()) * Convert.ToInt32(lbl_proNum.Text.Trim());
                    }
                    if (dtApend.Rows[i]["proTlimit"].ToString() == "12个月" && content == "1年")
                    {
                        proMoney = Convert.ToInt32(dtApend.Rows[i]["proApPrice"].ToString()) * Convert.ToInt32(lbl_proNum.Text.Trim());
                    }

                }
            }
        }
        // proMoney is set only on a term change with a matching row. After an IP change, or with
        // no match, the total is the base sum plus IPMoney. Example: base 200 and a 半年 row at 500
        // for 2 servers give 1000, plus IPMoney 0, for a total of 1000.
        if (proMoney != 0)
        {
            lbl_Money.Text = (proMoney + IPMoney).ToString();
        }
        else
        {
            lbl_Money.Text = (sum + IPMoney).ToString();
        }
    }
    protected void btn_ToBuy_Click(object sender, EventArgs e)
    {
        int Val = 0;
        int proID;
        DataTable dtPro = null;
        DataTable dtDetails = null;
        List<string> list = new List<string>();

        // Page_Load checks the session only on the first load, so each purchase handler checks it
        // again.
        if (this.Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }

        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            HtmlInputCheckBox cb = (HtmlInputCheckBox)GridView1.Rows[i].FindControl("CheckBox");
            if (cb.Checked)
            {
                list.Add(cb.Value);
            }
        }

        if (list.Count > 0)
        {
            try
            {
                // The balance check uses the base price, pPrice times the number ticked, not
                // lbl_Money. uMoney is unboxed straight to int, so any other column type throws
                // and the catch reports failure.
                dtDetails = op.SelectUserDetails(this.Session["aID"].ToString()).Tables[0];
                proID = Convert.ToInt32(Request.Params["pID"].ToString());
                dtPro = op.SearchProduct(proID).Tables[0];
                int sum = Convert.ToInt32(dtPro.Rows[0]["pPrice"].ToString()) * list.Count;
                if (sum > (int)dtDetails.Rows[0]["uMoney"])
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('你的余额不足!');", true);
                    return;
                }

                // buy_server is called once per ticked server. The results are added, and success
                // is shown only when their sum is 0.
                for (int i = 0; i < list.Count; i++)
                {
                    Val += op.buy_server(dtPro.Rows[0]["pPriceAllot"].ToString(), list[i],
                    this.Session["aID"].ToString(), this.Session["aID"].ToString(), this.Session["aName"].ToString(), dtPro.Rows[0]["pPrice"].ToString(), proID.ToString());
                }

                if (Val == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买成功!');window.location='MyProduct.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买失败!');", true);
                }
            }
            catch (Exception)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买失败!');", true);
            }

        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('请选择操作项！');", true);


        }
    }
    protected void btn_ToOrder_Click(object sender, EventArgs e)
    {

        // Val starts at -1 and keeps the largest result. So success needs every newOrder_s result
        // to be at most 0, with at least one equal to 0. Example: results 0 and 0 give 0; results
        // 0 and 1 give 1.
        int Val = -1;
        int proprice;
        string ipNum = "";
        string childProID = "";
        string timeLimit = "";
        List<string> list = new List<string>();

        if (this.Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录或超时,请登录！');parent.location='../Default.aspx';", true);
            return;
        }


        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            HtmlInputCheckBox cb = (HtmlInputCheckBox)GridView1.Rows[i].FindControl("CheckBox");
            if (cb.Checked)
            {
                list.Add(cb.Value);
            }
        }

        if (list.Count > 0)
        {
            try
            {
                // Appending "个" matches the form of the pIP column that SumPrice compares against.
                ipNum = ddl_IpNum.SelectedItem.Text.Trim() + "个";
                timeLimit = ddl_Time.SelectedItem.Text.Trim();
                childProID = Request.Params["pID"].ToString();
                // Integer division spreads the displayed total over the servers: 1000 over 2 gives
                // 500 each, and 1001 over 3 gives 333. A zero or empty count throws and lands in
                // the catch.
                proprice = Convert.ToInt32(lbl_Money.Text.Trim()) / Convert.ToInt32(lbl_proNum.Text.Trim());
                for (int i = 0; i < list.Count; i++)
                {
                    Val = Math.Max(Val, op.newOrder_s(childProID, list[i],
                    this.Session["aID"].ToString(), this.Session["aID"].ToString(), this.Session["aName"].ToString(), proprice, ipNum, "订购的", timeLimit));

                }
                if (Val == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('订购成功!');window.location='Orders.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('订购失败!');", true);
                }
            }
            catch (Exception)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('购买失败!');", true);
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('请选择操作项！');", true);


        }


    }
}
