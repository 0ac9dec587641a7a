/*
 * Lists servers whose state is 维护 in a 13-row paged GridView and lets an admin claim one back.
 * Access needs Session["aID"] and CheckLimit code 40. The first load binds page 1, and
 * AspNetPager1_PageChanged rebinds through the same dataSource and pds path; pds both slices the
 * data and sets the pager's size, record count and button images. A row's edit button is turned
 * into the claim: the row's sID from DataKeys is set to 空闲 via UpdateServerState2, then the grid
 * is rebound on the same page. Clicking an sID link opens DetailsServer.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;



public partial class ServerAdmin_ServerReceive : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)//第一次进入页面时执行
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 40))
            {
                Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
            }
            else
            {
                dataSource();
            }
            
        }


    }


    protected void lbtn_sID_Click(object sender, EventArgs e)
    {
        // The link's CommandArgument carries the server ID; it is trimmed and appended as is to
        // the detail page's query string.
        string sID = ((LinkButton)sender).CommandArgument.Trim();
        Response.Redirect("../ServerAdmin/DetailsServer.aspx?sID=" + sID);

    }
   
   

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Any exception while decorating a row is swallowed. The handler then re-checks login and
        // permission code 40 and writes the matching alert, and writes nothing if both still hold.
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //鼠标经过时，行背景色变 
                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                //鼠标移开时，行背景色变 
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

                //GridView 头部效果
                int ColumnNum = GridView1.HeaderRow.Cells.Count; //新建立的查询总列数 
                for (int i = 0; i < ColumnNum; i++)
                {
                    //鼠标经过表头变色 
                    GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    //鼠标移开时，变为原来颜色 
                    GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
                }
            }
        }
        catch (Exception)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 40))
            {
                Response.Write("<script>alert('您没有日常管理权限！');parent.mainFrame.history.go(-1);</script>");
            }
        }

       
    }
    
  
  
    //数据绑定，绑定查询得到的数据
    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();
            // sID must be a column of the query result; GridView1_RowEditing reads it back through
            // DataKeys.
            GridView1.DataKeyNames = new String[] { "sID" };
            GridView1.DataBind();
        }
        catch (Exception)
        {

            throw;
        }
    }

    //实现分页功能的Pageddatasource
    PagedDataSource pds()
    {
        PagedDataSource pageSource = new PagedDataSource();


        // Only servers with the state value 维护 are fetched; the whole set is loaded and
        // PagedDataSource cuts out the current page.
        DataSet ds = op.SelectServerSstate("维护");


        pageSource.DataSource = ds.Tables[0].DefaultView;
        //分页布局
        aspPageFLCss(ds.Tables[0].Rows.Count);

        pageSource.AllowPaging = true;
        pageSource.PageSize = 13;

        //AspNetPager每页显示几条数据
        AspNetPager1.PageSize = 13;

        //实现Grid的分页
        pageSource.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        //分页控件的总记录数
        if (ds.Tables[0].Rows.Count > 13)
        {
            // Above 13 rows the count is rounded up to whole pages: 30 rows give PageCount 3 and
            // RecordCount 39, so the pager still shows 3 pages.
            AspNetPager1.RecordCount = pageSource.PageCount * 13;
        }
        else
        {
            // At 13 rows or fewer there is a single page and the exact count is used.
            AspNetPager1.RecordCount = ds.Tables[0].Rows.Count;
        }

        return pageSource;
    }

    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    //分页布局
    private void aspPageFLCss(int contentNumber)
    {
        // Page 1 gets the disabled first and previous images; every other page gets the active
        // ones.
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

        // The last page is taken as rows / 13 + 1 with integer division; with 30 rows this is page
        // 3, which shows the disabled last and next images.
        if (this.AspNetPager1.CurrentPageIndex == (contentNumber / 13) + 1)
        {
            this.AspNetPager1.LastPageText = "<img src=../images/page-last-disabled.gif style=border:none alt=末页 align=absmiddle />";
            this.AspNetPager1.NextPageText = "<img src=../images/page-next-disabled.gif style=border:none alt=下一页 align=absmiddle />";
        }
        else
        {
            this.AspNetPager1.LastPageText = "<img src=../images/page-last.gif style=border:none alt=末页 align=absmiddle />";
            this.AspNetPager1.NextPageText = "<img src=../images/page-next.gif style=border:none alt=下一页 align=absmiddle />";
        }

    }

   

    /// <summary>
    /// The edit event is not used for editing. It immediately records a claim (领取) for the row's
    /// server, setting it to 空闲 with the current admin's ID and name and the current time.
    /// Session["aName"] must be set along with aID.
    /// </summary>
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }

        // The page index is saved before rebinding, because dataSource recomputes the record count
        // and the pager's page can change.
        int Number = AspNetPager1.CurrentPageIndex;//得到当前页面的索引
        string sID = GridView1.DataKeys[e.NewEditIndex].Value.ToString();
  

        op.UpdateServerState2(sID, "空闲", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now,"领取");
        dataSource();
        try
        {
            // If restoring the saved page throws, for example after the claim emptied the last
            // page, the previous page is used instead.
            AspNetPager1.CurrentPageIndex = Number;
        }
        catch (Exception)
        {
            AspNetPager1.CurrentPageIndex = Number - 1;
        }
    }
}
