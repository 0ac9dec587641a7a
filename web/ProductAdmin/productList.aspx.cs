/*
 * Paged product list shown in GridView1. Paging state lives in hidden fields: HD_pageIndex holds
 * the zero-based page, HD_pagesize the rows per page and HD_Count the total reported by the query.
 * Each navigation handler checks the session, adjusts HD_pageIndex and rebinds through setCount.
 * setCount calls op.selectProducts with the page index, size and DropDownList1 filter, then
 * refreshes HD_Count and the Next/Last buttons.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ProductAdmin_productList :System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // On first load the timeout notice is written straight into the response rather
                // than queued through ScriptManager.
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            loadData();
        }
    }
    protected void loadData()
    {
        // Binds the page held in HD_pageIndex with an empty type string, so no filter applies yet;
        // First and Previous start disabled.
        DataSet ds = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), "");
        GridView1.DataSource = ds;
        GridView1.DataBind();
        LB_PreviousPage.Enabled = false;
        LB_FirstPage.Enabled = false;
    }

    /// <summary>
    /// Returns true and queues the timeout redirect when aID is missing; each caller returns at
    /// once on true.
    /// </summary>
    private bool sessionExpired()
    {
        if (Session["aID"] != null)
        {
            return false;
        }
        System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
        return true;
    }

    protected DataSet setCount(int start, int limit, string type)
    {
        DataSet ds = op.selectProducts(start, limit,type);
        if (ds.Tables[0].Rows.Count > 0)
        {
            // HD_Count comes from the total column of the first returned row; with no rows it
            // becomes "0" and all four paging buttons are disabled.
            HD_Count.Value = ds.Tables[0].Rows[0]["total"].ToString();
            // Next and Last are enabled whenever rows exist, even on the final page; their
            // handlers detect the last page themselves.
            LB_LastPage.Enabled = true;
            LB_NextPage.Enabled = true;
        }
        else
        {
            HD_Count.Value = "0";
            LB_PreviousPage.Enabled = false;
            LB_FirstPage.Enabled = false;
            LB_LastPage.Enabled = false;
            LB_NextPage.Enabled = false;
        }
        return ds;
    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (sessionExpired())
        {
            return;
        }
        // A new filter restarts at page 0, so the index cannot point past the filtered results.
        HD_pageIndex.Value = "0";
        GridView1.DataSource = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), DropDownList1.SelectedValue);
        GridView1.DataBind();
        LB_PreviousPage.Enabled = false;
        LB_FirstPage.Enabled = false;
    }
    
    protected void LB_NextPage_Click(object sender, EventArgs e)
    {
        if (sessionExpired())
        {
            return;
        }

        if (HD_Count.Value != "")
        {
            int count = Convert.ToInt32(HD_Count.Value);
            int pagesize = Convert.ToInt32(HD_pagesize.Value);
            int currentPage = Convert.ToInt32(HD_pageIndex.Value);
            // The current page is last when pages up to it cover the count: 25 rows at pagesize 10
            // on page 2 give 3 × 10 = 30 ≥ 25, so Next only alerts.
            if (count <= ((currentPage + 1) * pagesize))
            {

                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('已经是最后一页');", true);
                return;
            }
            else
            {
                LB_FirstPage.Enabled = true;
                LB_PreviousPage.Enabled = true;
                HD_pageIndex.Value = (Convert.ToInt32(HD_pageIndex.Value) + 1).ToString();
                GridView1.DataSource = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), DropDownList1.SelectedValue);
                GridView1.DataBind();

            }
        }
    }

    protected void LB_PreviousPage_Click(object sender, EventArgs e)
    {
        if (sessionExpired())
        {
            return;
        }
        // Leaving page 1 lands on page 0, so First and Previous are disabled first; on page 0
        // nothing is reloaded.
        if (HD_pageIndex.Value == "1")
        {
            LB_FirstPage.Enabled = false;
            LB_PreviousPage.Enabled = false;
        }
        if (HD_pageIndex.Value != "0")
        {
            HD_pageIndex.Value = (Convert.ToInt32(HD_pageIndex.Value) - 1).ToString();
            GridView1.DataSource = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), DropDownList1.SelectedValue);
            GridView1.DataBind();
        }
    }

    protected void LB_FirstPage_Click(object sender, EventArgs e)
    {
        if (sessionExpired())
        {
            return;
        }
        HD_pageIndex.Value = "0";
        LB_PreviousPage.Enabled = false;
        LB_FirstPage.Enabled = false;
        GridView1.DataSource = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), DropDownList1.SelectedValue);
        GridView1.DataBind();
    }

    protected void LB_LastPage_Click(object sender, EventArgs e)
    {
        if (sessionExpired())
        {
            return;
        }
        if (HD_Count.Value != "")
        {
            double count = Convert.ToDouble(HD_Count.Value);
            double pagesize = Convert.ToDouble(HD_pagesize.Value);
            // Last index is ceil(count / pagesize) − 1 using double division: 25 rows at 10 per
            // page give ceil(2.5) = 3, so index 2.
            int currentPage = (int)Math.Ceiling(count / pagesize);
            currentPage = currentPage - 1;
            if (HD_pageIndex.Value == currentPage.ToString())
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('已经是最后一页');", true);
                return;
            }
            HD_pageIndex.Value = currentPage.ToString();
            GridView1.DataSource = setCount(Convert.ToInt32(HD_pageIndex.Value), Convert.ToInt32(HD_pagesize.Value), DropDownList1.SelectedValue);
            GridView1.DataBind();
            // First and Previous become usable unless the last page is also page 0.
            if (HD_pageIndex.Value != "0")
            {
                LB_PreviousPage.Enabled = true;
                LB_FirstPage.Enabled = true;
            }
        }
    }

}
