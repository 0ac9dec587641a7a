/*
 * Lists the account's products in GridViewP, paged by a PagedDataSource together with the
 * AspNetPager1 control. An account passing CheckLimit code 31 can reclaim a product through
 * op.receives_pro. Page_Load checks login and CheckLimit code 32 on every request and binds the
 * full list through dataSource(DataSet) on first load. The search, all-records and page-change
 * handlers rebind through dataSource(aID, type, word), whose pds2 picks selectReceiveProduct or
 * selectProducts. Session["search"] records whether a filter is active. Both pds1 and pds2 cut 13
 * rows per page and update the pager's image buttons through aspPageFLCss.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using cylatro;//操作类
using ASP;
public partial class Question_ReceiveProduct : System.Web.UI.Page
{

    /// <summary>
    /// 操作类
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// 产品状态：在租0 期满1 已收回2
    /// </summary>
    public static string state = "";//产品状态   

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Checks run on every request, postbacks included. The delete handler checks login and
        // permission 31 again for itself.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            // Response.End stops the request, so the permission check and binding below are never
            // reached without a session.
            Response.End();
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 32))
        {
            Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
            // Stops the request when the account lacks CheckLimit code 32, on first loads and
            // postbacks alike.
            Response.End();
        }
        if (!IsPostBack)
        {
            DataSet ds = op.selectProducts(Session["aID"].ToString());

            this.dataSource(ds);

        }
    }

    /// <summary>
    /// 绑定搜索框
    /// </summary>
    public void bindSelect(DataSet ds)
    {
        // Appends one DropDownList1 item per column name of the first table without clearing
        // existing items.
        DataTable dt = ds.Tables[0];
        foreach (DataColumn dataColumn in dt.Columns)
        {
            string name = dataColumn.ColumnName;
            DropDownList1.Items.Add(new ListItem(name));
        }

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
        // This handler has no catch block, so a non-numeric column 0 or a failed cast of expiryDay
        // propagates out of the event.
        int uProductID = int.Parse(this.GridViewP.Rows[e.RowIndex].Cells[0].Text);
        DataSet dsc = op.selectuProductByID(uProductID);
        if (dsc.Tables[0].Rows.Count <= 0)
        {
            MsgBox.alert("提示", "该产品被移除或不存在");
            return;
        }
        DateTime expiryday = (DateTime)dsc.Tables[0].Rows[0]["expiryDay"];

        // The account ID is read from the lbl_kehu label in column 8. An empty value stops the
        // handler before the reclaim call.
        string uID = ((Label)this.GridViewP.Rows[e.RowIndex].Cells[8].FindControl("lbl_kehu")).Text.Trim();
        if (uID == "")
        {
            ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('未找到用户!');", true);
            return;
        }
        // receives_pro receives column 4's text as is, the product ID, the row's sID data key set
        // in dataSource, the account ID and Session["aName"]. A result of 1 shows success and
        // rebinds the unfiltered list; any other value shows a failure alert.
        int res = op.receives_pro(this.GridViewP.Rows[e.RowIndex].Cells[4].Text, uProductID.ToString(), this.GridViewP.DataKeys[e.RowIndex].Value.ToString(), uID, Session["aName"].ToString());
        switch (res)
        {
            case 1:
                ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('成功回收!');", true);
                this.dataSource(Session["aID"].ToString(), "", "");
                break;
            default:
                ScriptManager.RegisterStartupScript(this.GridViewP, this.GetType(), "delete", "alert('回收失败!');", true);
                break;
        }
    }

    /// <summary>
    /// 设置gridview行和表头的鼠标悬停样式以及到期提示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridViewP_RowDataBound1(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            // Each data row reapplies the hover background handlers to every header cell.
            int allCount = this.GridViewP.HeaderRow.Cells.Count;
            for (int i = 0; i < allCount; i++)
            {
                this.GridViewP.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                this.GridViewP.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
            System.DateTime expiryTime = Convert.ToDateTime(((Label)e.Row.Cells[8].FindControl("Label1")).Text.Trim());
            int days = 5;
            DataSet dsd = op.searchSystemSet();
            if (dsd.Tables[0].Rows.Count > 0)
            {
                days = Convert.ToInt32(op.searchSystemSet().Tables[0].Rows[0]["sDateAllot"].ToString().Trim());
            }
            // Example: with 5 days and today the 10th, an expiry on the 14th turns red, and one on
            // the 9th is replaced by the expired notice. LinkButton1's onclick is set again by the
            // next check, to getDQConfirm when expiry has passed and to getConfirm otherwise. The
            // final handler therefore depends only on whether expiry is past.
            System.DateTime allotDate = System.DateTime.Now.AddDays(days);
            if (System.DateTime.Compare(expiryTime, allotDate) <= 0)
            {     
                ((Label)e.Row.Cells[8].FindControl("Label1")).Text = "<font color=red>" + ((Label)e.Row.Cells[8].FindControl("Label1")).Text.Trim() + "</font>";
                ((LinkButton)e.Row.Cells[10].FindControl("LinkButton1")).Attributes.Add("onclick", "return getConfirm()");
            }
            if (System.DateTime.Compare(expiryTime, System.DateTime.Now) <= 0)
            {
                ((Label)e.Row.Cells[8].FindControl("Label1")).Text = "<font color=red>已到期</font>";
                ((LinkButton)e.Row.Cells[10].FindControl("LinkButton1")).Attributes.Add("onclick", "return getDQConfirm()");
            }
            else
            {
            ((LinkButton)e.Row.Cells[10].FindControl("LinkButton1")).Attributes.Add("onclick", "return getConfirm()");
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
    /// 搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            // The pager is reset to page 1 so that pds2 cuts the first page of the new result.
            this.AspNetPager1.CurrentPageIndex = 1;
            // Without a session the alert is registered but execution continues. The ToString call
            // below then throws, and the catch writes the timeout script.
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('您还未登录!');", true);
            }
            Session["search"] = "true";
            string sType = DropDownList1.SelectedValue;
            string word = TextBox2.Text.Trim();
            dataSource(Session["aID"].ToString(), sType, word);
        }
        catch (Exception ee)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            }
        }

    }

    /// <summary>
    /// 所有记录按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            Session["search"] = null;
            // Clearing the box keeps later searches and page changes from reading the old word.
            TextBox2.Text = "";
            dataSource(Session["aID"].ToString(), "", "");
        }
        catch (Exception ee)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            }
        }

    }


    /// <summary>
    /// 分页datasource
    /// </summary>
    /// <param name="ds"></param>
    private void dataSource(DataSet ds)
    {
        try
        {

            this.GridViewP.DataSource = this.pds1(ds);
            // DataKeyNames is set to sID on every bind; the delete handler reads this key through
            // DataKeys for the selected row.
            this.GridViewP.DataKeyNames = new string[] { "sID" };
            this.GridViewP.DataBind();

        }
        catch (Exception)
        {
            throw;
        }
    }

    private void dataSource(string aID, string type, string word)
    {
        try
        {
            this.GridViewP.DataSource = this.pds2(aID, type, word);
            this.GridViewP.DataKeyNames = new string[] { "sID" };
            this.GridViewP.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 分页datasource
    /// </summary>
    /// <param name="ds"></param>
    /// <returns></returns>
    private PagedDataSource pds1(DataSet ds)
    {
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = ds.Tables[0].DefaultView;
        this.aspPageFLCss(ds.Tables[0].Rows.Count);

        objPds.AllowPaging = true;
        objPds.PageSize = 13;
        this.AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0, hence the minus one. Pager
        // page 2 shows rows 13 to 25 of the zero-based view.
        objPds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // With more than 13 rows, RecordCount becomes the page count times 13, which gives the
        // pager the same number of pages. For example, 30 rows give 3 pages and a RecordCount of
        // 39. With 13 rows or fewer, RecordCount is set to the page count itself.
        if (ds.Tables[0].Rows.Count > 13)
        {
            this.AspNetPager1.RecordCount = objPds.PageCount * 13;
        }
        else
        {
            this.AspNetPager1.RecordCount = objPds.PageCount;
        }
        return objPds;
    }


    /// <summary>
    /// 分页datasource
    /// </summary>
    /// <param name="aID"></param>
    /// <param name="type"></param>
    /// <param name="word"></param>
    /// <returns></returns>
    private PagedDataSource pds2(string aID, string type, string word)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('您还未登录!');", true);
        }
        PagedDataSource objPds = new PagedDataSource();
        DataSet dsa = null;
        // A filtered query needs aID, type and word all non-empty. Otherwise a non-empty aID
        // selects the unfiltered list, which is how dataSource(aID, "", "") shows all records.
        if (aID != "" && aID != null && type != "" && type != null && word != null && word != "")
        {
            // The same query runs once for the paged view and again for dsa, whose row count
            // drives the pager.
            objPds.DataSource = op.selectReceiveProduct(Session["aID"].ToString(), type, word).Tables[0].DefaultView;
            dsa = op.selectReceiveProduct(Session["aID"].ToString(), type, word);
        }
        else if (aID != null && aID != "")
        {
            objPds.DataSource = op.selectProducts(Session["aID"].ToString()).Tables[0].DefaultView;
            dsa = op.selectProducts(Session["aID"].ToString());
        }
        this.aspPageFLCss(dsa.Tables[0].Rows.Count);
        objPds.AllowPaging = true;
        objPds.PageSize = 13;
        this.AspNetPager1.PageSize = 13;
        objPds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (dsa.Tables[0].Rows.Count > 13)
        {
            this.AspNetPager1.RecordCount = objPds.PageCount * 13;
        }
        else
        {
            this.AspNetPager1.RecordCount = objPds.PageCount;
        }
        return objPds;
    }

    /// <summary>
    /// 控件事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        try
        {
            ////为了搜索在分页球之后也不丢失，记录 点过搜索没
            if (Session["search"] != null)
            {
                // A true flag keeps the search active across page changes, using the current
                // dropdown and text box values.
                if (Session["search"].ToString() == "true")
                {
                    dataSource(Session["aID"].ToString(), DropDownList1.SelectedValue.Trim(), TextBox2.Text.Trim());
                }
            }

            else
            {
                dataSource(Session["aID"].ToString(), "", "");
            }




        }
        catch (Exception)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
            }
        }
    }

    private void aspPageFLCss(int contentNumber)
    {
        #region 分页控件外观
        // On page 1 the first and previous buttons show their disabled images.
        if (this.AspNetPager1.CurrentPageIndex == 1)
        {
            this.AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            this.AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            this.AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            this.AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }
        // The last page is computed as contentNumber / 13 + 1 with integer division. For example,
        // 30 rows give 3, so on page 3 the last and next buttons show their disabled images.
        if (this.AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
        {
            this.AspNetPager1.LastPageText = "<img src=../images/page-last-disabled.gif style=border:none alt=末页 align=absmiddle />";
            this.AspNetPager1.NextPageText = "<img src=../images/page-next-disabled.gif style=border:none alt=下一页 align=absmiddle />";
        }
        else
        {
            this.AspNetPager1.LastPageText = "<img src=../images/page-last.gif style=border:none alt=末页 align=absmiddle />";
            this.AspNetPager1.NextPageText = "<img src=../images/page-next.gif style=border:none alt=下一页 align=absmiddle />";
        }
        #endregion
    }

    /// <summary>
    /// Returns an empty string on every call.
    /// </summary>
    public string s()
    {
        return "";
    }
}
