/*
 * Lists the products tied to the logged-in account in GridViewP and lets an account passing
 * CheckLimit code 31 reclaim one. Page_Load checks login and CheckLimit code 32 on every request,
 * then binds through loadData on first load. The search button binds selectReceiveProduct results
 * and sets Session["search"], so paging reapplies that filter until the all-records button clears
 * it. Row binding marks expiry dates that fall within a configured number of days.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using cylatro;//操作类
using ASP;
public partial class ProductAdmin_UserProductManage : System.Web.UI.Page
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
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            // Response.End stops the request here, so without a session the permission check and
            // the binding below never run.
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            Response.End();
        }
        if (!IsPostBack)
        {
            loadData();

        }
    }

    /// <summary>
    /// 绑定搜索框
    /// </summary>
    public void bindSelect(DataSet ds)
    {
        // Adds one DropDownList1 item per column name of the first table. The list is not cleared
        // first, so repeated calls append the names again.
        DataTable dt = ds.Tables[0];
        foreach (DataColumn dataColumn in dt.Columns)
        {
            string name = dataColumn.ColumnName;
            DropDownList1.Items.Add(new ListItem(name));
        }

    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void loadData()
    {
        // The session is checked again here because the delete, paging and all-records handlers
        // also call this method.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            return;
        }
        string aID = Session["aID"].ToString();
        ////绑定GRIDVIEW
        GridViewP.DataSource = op.selectProducts(aID);
        GridViewP.DataBind();
    }

    /// <summary>
    /// 行删除事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridViewP_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        /*检查登录*/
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
        /*检查登录*/
        //取uProductID字段

        if (e.RowIndex < 0)
        {
            ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('" + this.GridViewP.Rows[e.RowIndex].Cells[0].Text + "');", true);
            return;
        }
        try
        {
            // Column 0 holds the uProductID as text. A non-numeric cell makes int.Parse throw, and
            // the catch then reports the product as missing.
            int uProductID = int.Parse(this.GridViewP.Rows[e.RowIndex].Cells[0].Text);

            DataSet dsc = op.selectuProductByID(uProductID);
            if (dsc.Tables[0].Rows.Count <= 0)
            {
                MsgBox.alert("提示", "该产品被移除或不存在");
                return;
            }
            // The expiryDay read fresh from the database, not the grid text, decides whether
            // MsgBox.confirm is shown. If the date is later than now, the user must accept before
            // the reclaim goes ahead.
            DateTime expiryday = (DateTime)dsc.Tables[0].Rows[0]["expiryDay"];
            //check product date
            if (expiryday > DateTime.Now)
            {
                if (!MsgBox.confirm("提示信息", "此产品还未过期,确定回收?"))
                {
                    return;
                }
            }
            // The account ID comes from the lbl_kehu label in column 8. An empty value stops the
            // handler before any reclaim call.
            string uID = ((Label)this.GridViewP.Rows[e.RowIndex].Cells[8].FindControl("lbl_kehu")).Text.Trim();
            if (uID == "")
            {
                ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('未找到用户!');", true);
                return;
            }
            // Column 4's text is upper-cased and passed along with the product ID and account ID.
            // A result of 0 shows success and rebinds the list; any other value only shows a
            // failure alert.
            int res = op.receives(this.GridViewP.Rows[e.RowIndex].Cells[4].Text.ToUpper(), uProductID.ToString(), uID);
            switch (res)
            {
                case 0:
                    
                    ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('成功回收!');", true);
                    loadData();
                    break;
                default:
                    ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('回收失败!');", true);
                    break;
            }
        }
        catch (Exception ee)
        {
            ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('产品不存在或产品已被删除!');", true);

        }
    }


    /// <summary>
    /// 设置gridview行的鼠标悬停样式以及到期提示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridViewP_RowDataBound1(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#ADC6DA'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            // The expiry date is parsed from Label1 in column 8. Text that is not a valid date
            // throws inside data binding.
            System.DateTime expiryTime = Convert.ToDateTime(((Label)e.Row.Cells[8].FindControl("Label1")).Text.Trim());
            int days = 5;
            // The warning window defaults to 5 days. It is replaced by sDateAllot from the first
            // system-settings row when that row exists.
            DataSet dsd = op.searchSystemSet();
            if (dsd.Tables[0].Rows.Count > 0)
            {
                days = Convert.ToInt32(op.searchSystemSet().Tables[0].Rows[0]["sDateAllot"].ToString().Trim());
            }
            // Example: with 5 days and today the 10th, allotDate is the 15th. An expiry on the
            // 14th is wrapped in red. An expiry on the 9th is wrapped in red and then replaced by
            // the expired notice in the next check.
            System.DateTime allotDate = System.DateTime.Now.AddDays(days);
            if (System.DateTime.Compare(expiryTime, allotDate) <= 0)
            {
                ((Label)e.Row.Cells[8].FindControl("Label1")).Text = "<font color=red>" + ((Label)e.Row.Cells[8].FindControl("Label1")).Text.Trim() + "</font>";
            }
            // This check runs after the red wrapping, so an expiry at or before now overwrites
            // that text with the expired notice.
            if (System.DateTime.Compare(expiryTime, System.DateTime.Now) <= 0)
            {
                ((Label)e.Row.Cells[8].FindControl("Label1")).Text = "<font color=red>已到期</font>";
            }
        }
    }

    /// <summary>
    /// 链接跳转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtn_sID_Click(object sender, EventArgs e)
    {
        string id = ((LinkButton)sender).CommandArgument.Trim();
        Response.Redirect("../ServerAdmin/DetailsServer.aspx?sID=" + id);
    }


    /// <summary>
    /// 分页事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridViewP_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index is set before rebinding, so whichever source is chosen below is shown
        // at that page.
        GridViewP.PageIndex = e.NewPageIndex;
        // Pages through search results once a search has set the flag.
        if (Session["search"] != null && Session["search"].ToString() == "true")
        {
            searchBind();
        }
        else
        {
            this.loadData();
        }


    }

    /// <summary>
    /// 搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('您还未登录!');", true);
            return;
        }
        string sType = DropDownList1.SelectedValue;
        string word = TextBox2.Text.Trim();
        // Setting this flag makes later page changes call searchBind with the current controls
        // instead of loadData.
        Session["search"] = "true";

        //绑定GRIDVIEW
        this.GridViewP.DataSource = op.selectReceiveProduct(Session["aID"].ToString(), sType, word);
        this.GridViewP.DataBind();
    }

    /// <summary>
    /// 所有记录按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Clearing the flag sends later paging back to the unfiltered list.
        Session["search"] = null;
        this.loadData();
    }

    /// <summary>
    /// 搜索bind
    /// </summary>
    public void searchBind()
    {
        // The filter is rebuilt from the control values carried by the postback, so paging queries
        // with whatever the search box and dropdown currently hold.
        string word = this.TextBox2.Text;
        string sType = this.DropDownList1.Text;
        //绑定GRIDVIEW
        GridViewP.DataSource = op.selectReceiveProduct(Session["aID"].ToString(), sType, word);
        GridViewP.DataBind();
        Session["search"] = "true";
    }
}
