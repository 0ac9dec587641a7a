/*
 * Lists the slots of one cabinet, identified by room and cabinet ID from the query string, in a
 * GridView that AspNetPager1 pages 13 rows at a time. Page_Load checks the session and access code
 * 20, saves the two IDs to ViewState and binds. The button and pager events rebind through
 * dataSource, which gets a PagedDataSource from pds. RowDataBound rewrites the status cell as
 * coloured markup, and selecting a row opens the server detail page or the server insert page
 * depending on that markup.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class cabinetAdmin_DetailsCabinet : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Kept in ViewState because the query string is read only on first load, and paging and button
    /// postbacks need the same room and cabinet.
    /// </summary>
    private string cRoom { get { return (string)ViewState["cRoom"]; } set { ViewState["cRoom"] = value; } }
    public string CRoom
    {
        get { return this.cRoom; }
        set { this.cRoom = value; }
    }
    private string cID { get { return (string)ViewState["cID"]; } set { ViewState["cID"] = value; } }
    public string CID
    {
        get { return this.cID; }
        set { this.cID = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                    return;
                }
                else if (!op.CheckLimit(Session["aID"].ToString(), 20))
                {
                    Response.Write("<script>alert('您没有资源查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
                //获取传过来的机房和机柜编号
                cRoom = Request.QueryString["cRoom"].ToString();
                // A missing cRoom or cID parameter makes ToString throw, which lands in the catch
                // below and shows the login alert.
                cID = Request.QueryString["cID"].ToString();

                //绑定GridView1
                dataSource();
            }
            catch
            {
                Response.Write("<script>alert('未登录或超时,请登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
            }
        }
    } 
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        dataSource();
    } 
    /// <summary>
    /// GridView1点击，实现插入、修改页面转换
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Compares against the exact markup RowDataBound writes, so the two strings must stay
        // identical; cell 0 supplies the mID passed on in the query string.
        if (GridView1.SelectedRow.Cells[1].Text == "<font color=green>已使用</font>")
            Response.Redirect("../ServerAdmin/DetailsServer.aspx?cRoom=" + cRoom + "&&cID=" + cID + "&&mID=" + GridView1.SelectedRow.Cells[0].Text);
        else
            Response.Redirect("../ServerAdmin/InsertServer.aspx?cRoom=" + cRoom + "&&cID=" + cID + "&&mID=" + GridView1.SelectedRow.Cells[0].Text);

    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {        
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // i holds the header cell count and j walks the cells; the header hover attributes are
            // set again for each data row.
            for (int i = GridView1.HeaderRow.Cells.Count, j = 0; j < i; j++)
            {
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[j].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
            // Only the exact text 未使用 is marked red; every other value, including an empty one,
            // becomes the green used marker that the selection handler looks for.
            if (e.Row.Cells[1].Text == "未使用")
            {
                e.Row.Cells[1].Text = "<font color=red>未使用</font>";
            }
            else
            {
                e.Row.Cells[1].Text = "<font color=green>已使用</font>";
            }
        }
    }

    /// <summary>
    /// 绑定GridView1
    /// </summary>
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();
            GridView1.DataKeyNames = new string[] { "dcID" };//数据库主键
            GridView1.DataBind();
        }
        catch (Exception)
        {

            // Rethrows unchanged: on first load the exception reaches Page_Load's catch, while on
            // later postbacks nothing here handles it.
            throw;
        }
    }

    //PagedDataSource类中包含许多允许为采用分页形式显示的数据进行建模的属性；
    //包括AllowPaging、CurrentPageIndex、DataSource、Count、PageCount、IsFirstPage、IsLastPage和PageSize。
    //在使用GridView控件显示经过分页的数据之前，须在后台调用PagedDataSource类的方法。
    private PagedDataSource pds()
    {
        PagedDataSource ps = new PagedDataSource();
        //分页功能
        DataSet ds = null;
        ps.DataSource = op.SelectDetailsCabinet(cRoom, cID).Tables[0].DefaultView;
        ds = op.SelectDetailsCabinet(cRoom, cID);
        aspPageFLCss(ds.Tables["tb_DetailsCabinet"].Rows.Count);
        ps.AllowPaging = true;
        ps.PageSize = 13;//设置每页显示记录数量（每页显示的记录数）
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0, so pager page 1 maps to
        // index 0.
        ps.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        // For example, 30 rows give PageCount 3 and RecordCount 39, which the pager splits into 3
        // pages of 13; 10 rows give RecordCount 1 and a single page.
        if (ds.Tables["tb_DetailsCabinet"].Rows.Count > 13)
            AspNetPager1.RecordCount = ps.PageCount * 13;//当存在不规则的最后一页时（多出的不能构成一页的记录数）
        else//当只有一页时
            AspNetPager1.RecordCount = ps.PageCount;
        return ps;
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    /// <summary>
    /// Swaps the pager's first/previous and last/next images for disabled ones when the current
    /// page is the first or the computed last; for 30 rows the last page is 30 / 13 + 1 = 3.
    /// </summary>
    private void aspPageFLCss(int contentNumber)
    {
        //是否"第一页"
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
        //是否与"最后一页"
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
}
