/*
 * Shows hosting applications from SelectServerApply in a 13-row paged GridView with a coloured
 * status column, and links each row to ServerPeizhi.aspx. Login and permission code 27 are checked
 * on every request, postbacks included, and Response.End stops the page right after the alert.
 * Binding goes from dataSource to pds, which also configures AspNetPager1.
 * AspNetPager1_PageChanged reruns the same path for the newly chosen page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;
public partial class ServerAdmin_TrustshipApply : System.Web.UI.Page
{

    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Ending the response here means neither the permission check nor the binding runs
            // without a session.
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 27))
        {
            Response.Write("<script>alert('您没有服务器托管配置权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
        }
        // Postbacks are not rebound here; paging rebinds from AspNetPager1_PageChanged.
        if (!this.IsPostBack)
        {
            dataSource();
        }
    }
    private void databind_gvTSapply()
    {
        dataSource();
    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cells[0] of the selected row is passed as sID with type 1, so the grid's first column
        // must hold that ID.
        Response.Redirect("ServerPeizhi.aspx?sID=" + GridView1.SelectedRow.Cells[0].Text.Trim() +"&&type=1");
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            int GridView1Count = GridView1.HeaderRow.Cells.Count; //获取列数目
            for (int i = 0; i < GridView1Count; i++)
            {
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
            // Cells[8] is the status column, and its text is replaced with coloured HTML: red for
            // 未处理, black for 已处理. Any other value, including empty, is shown in blue as 已拒绝.
            if (e.Row.Cells[8].Text == "未处理")        //资产状态显示格式
            {
                e.Row.Cells[8].Text = "<font color=red>未处理</font>";
            }
            else if (e.Row.Cells[8].Text == "已处理")
            {
                e.Row.Cells[8].Text = "<font color=black>已处理</font>";
            }
            else
            {
                e.Row.Cells[8].Text = "<font color=blue>已拒绝</font>";
            }
        }
    }
    /// <summary>
    /// Returns the trimmed aLimitBelong of the first row found for aID; if the query returns no
    /// rows, Rows[0] throws IndexOutOfRangeException.
    /// </summary>
    public string getAlimit(string aID)
    {
        return op.selectAdminPeople(aID).Tables[0].Rows[0]["aLimitBelong"].ToString().Trim();
    }
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();                                 //设置GridView1数据源
            // tID becomes the DataKeys value of each bound row.
            GridView1.DataKeyNames = new string[] { "tID" };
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
        DataSet ods = null;
        // The grid is fed from Tables[0] of one call, while the counts below come from the table
        // named tb_trustShip of a second call.
        pds.DataSource = op.SelectServerApply().Tables[0].DefaultView;
        ods = op.SelectServerApply();
        aspPageFLCss(ods.Tables["tb_trustShip"].Rows.Count);                       //添加页脚朝向
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // Pager pages start at 1 and PagedDataSource pages start at 0, hence the minus one.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // Both branches set RecordCount to the exact row count, and the pager derives the page
        // count from it and PageSize 13; for example, 30 rows give 3 pages.
        if (ods.Tables["tb_trustShip"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ods.Tables["tb_trustShip"].Rows.Count;
        }
        else
        {
            AspNetPager1.RecordCount = ods.Tables["tb_trustShip"].Rows.Count;
        }
        return pds;
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    private void aspPageFLCss(int contentNumber)             //添加页脚朝向
    {
        if (AspNetPager1.CurrentPageIndex == 1)
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />"; //在这里添加个img用以在控件中显示图像
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />"; //在这里添加个img用以在控件中显示图像
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }
        // rows / 13 + 1 with integer division marks the last page; with 30 rows this is page 3.
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last-disabled.gif style=border:none alt=末页 align=absmiddle />"; //在这里添加个img用以在控件中显示图像
            AspNetPager1.NextPageText = "<img src=../images/page-next-disabled.gif style=border:none alt=下一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.LastPageText = "<img src=../images/page-last.gif style=border:none alt=末页 align=absmiddle />"; //在这里添加个img用以在控件中显示图像
            AspNetPager1.NextPageText = "<img src=../images/page-next.gif style=border:none alt=下一页 align=absmiddle />";
        }
    }
}
