/*
 * Searches cabinets by room, cabinet ID and state and shows them in a paged GridView with
 * AspNetPager1. The first load checks for a session user with permission 20, fills the filter
 * lists and binds. dataSource calls pds, which queries with the current filter texts, sets pager
 * images and counts, and returns a 13-row page. Choosing a room narrows the cabinet list and
 * selecting a row opens the details page. Deleting needs permission 19 and works only for cabinets
 * shown as unused.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cabinetAdmin_SearchCabinet : System.Web.UI.Page
{

    cylatro.Operation op = new cylatro.Operation();
    //页面初始化
    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack)
        {
            //管理员非法登录、没有查询权限
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (op.CheckLimit(Session["aID"].ToString(), 20) == false)
            {
                Response.Write("<script>alert('您没有资源查询权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }

            // Clears the SearchCabinet session entry on each first load; this page does not read
            // it.
            Session["SearchCabinet"] = "";

            databind_ddlJF();
            databind_ddlJG();
            dataSource();
         }
    }

    //绑定机房下拉列表

    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        //绑定机房大类
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
        // The first item "机房" is also the reset value written by btn_QuanXian_Click, and pds
        // passes it unchanged to SelectCabinet.
        ddl_cRoom.Items.Insert(0, "机房");
        ddl_cRoom.SelectedIndex = 0;
    }

    //绑定机柜下拉列表
    protected void databind_ddlJG()
    {
        ddl_cID.DataSource = op.SelectCabinet().Tables[0].DefaultView;
        //绑定机柜大类
        ddl_cID.DataTextField = "cID";
        ddl_cID.DataValueField = "cID";
        ddl_cID.DataBind();
        ddl_cID.Items.Insert(0, "机柜");
        ddl_cID.SelectedIndex = 0;

    }
    //恢复初始条件
    protected void btn_QuanXian_Click(object sender, EventArgs e)
    {
        // Setting Text selects the list item with that value, which puts each filter back on its
        // first item before rebinding.
        ddl_cState.Text = "状态";
        ddl_cRoom.Text = "机房";
        ddl_cID.Text = "机柜";
        dataSource();

    }


    //点击“删除”
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        //添加用户为空，重新登录
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        //用户没有删除权限
        if (op.CheckLimit(Session["aID"].ToString(), 19) == false)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('您没有资源删除权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }


        // The key is the pID column set as DataKeyNames in dataSource.
        int iCabinetID = Convert.ToInt32(GridView1.DataKeys[e.RowIndex].Value.ToString());
        try
        {
            string jgStr = "";
            // The row keeps the text as rewritten by RowDataBound, so the check compares against
            // that markup; any other text counts as used.
            if (GridView1.Rows[e.RowIndex].Cells[3].Text == "<font color=red>未使用</font>")
            {
                jgStr = "未使用";
            }
            else
            {
                jgStr = "已使用";
            }

            if (jgStr == "未使用")
            {
                // The log entry is written first, from cells 0 to 2 joined by spaces. Detail rows
                // are then deleted by room and cabinet ID (cells 0 and 1), and the cabinet row by
                // pID.
                op.InsertOperate("删除", "机柜", GridView1.Rows[e.RowIndex].Cells[0].Text.Trim() + " " + GridView1.Rows[e.RowIndex].Cells[1].Text.Trim() + " " + GridView1.Rows[e.RowIndex].Cells[2].Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                op.DeleteDetailsCabinet(GridView1.Rows[e.RowIndex].Cells[0].Text.Trim(),GridView1.Rows[e.RowIndex].Cells[1].Text.Trim());
                op.DeleteCabinet(iCabinetID);

                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('机柜删除成功！')", true);
                // Resets the filters and rebinds so the deleted row disappears from the grid.
                ddl_cState.Text = "状态";
                ddl_cRoom.Text = "机房";
                ddl_cID.Text = "机柜";
                dataSource();
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('注意：已使用的机柜目前不能删除！');", true);
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", @"alert('机柜删除失败！')", true);
        }
       
    }
    //查询机柜
    protected void btn_search_Click(object sender, EventArgs e)
    {
        // A new search starts at page 1, since the result may have fewer pages than the current
        // index.
        AspNetPager1.CurrentPageIndex = 1;
        dataSource();

    }

    /*
     * 查看机柜详细信息
     */
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        //用URL传送参数
        string ss = "DetailsCabinet.aspx?cRoom=" + GridView1.SelectedRow.Cells[0].Text + "&&cID=" + GridView1.SelectedRow.Cells[1].Text;
        // Room and cabinet ID are taken from the rendered cells 0 and 1 of the selected row.
        Response.Redirect(ss);
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //鼠标控制效果
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //鼠标移到行上，改变颜色
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            // Restores the colour saved in the page-global Color variable by the onMouseOver
            // handler.
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            //鼠标移到列头上，鼠标控制效果
            for (int columnCount = GridView1.HeaderRow.Cells.Count, iIndex = 0; iIndex < columnCount; iIndex++)
            {
                // This runs for each data row bound, so the header cells get the same two
                // attributes set again each time.
                GridView1.HeaderRow.Cells[iIndex].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[iIndex].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }

            //是否使用更改颜色

            if (e.Row.Cells[3].Text == "未使用")
            {
                e.Row.Cells[3].Text = "<font color=red>未使用</font>";
            }
            else
            {
                
                e.Row.Cells[3].Text = "<font color=green>已使用</font>";
            }

        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("CabinetList.aspx");
    }
    //联动机柜下拉框
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Narrows the cabinet list to the chosen room; choosing the first item passes "机房" itself
        // to SelectCabinetCRoom.
        ddl_cID.DataSource = op.SelectCabinetCRoom(ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
        //绑定机柜下拉框
        ddl_cID.DataTextField = "cID";
        ddl_cID.DataValueField = "cID";
        ddl_cID.DataBind();
        ddl_cID.Items.Insert(0, "机柜");
        ddl_cID.SelectedIndex = 0;
    }
   
    //绑定数据到GridView控件，按条件查询并分页
    private void dataSource()
    {
        
        try
        {
            GridView1.DataSource = pds();
            // pID becomes the data key that RowDeleting reads to delete by ID.
            GridView1.DataKeyNames = new string[] { "pID"};
            GridView1.DataBind();            
        }
        catch (Exception)
        {
            throw;
        }
    }

    //配置数据分页
    private PagedDataSource pds()
    {
        //创建PagedDataSource对象
        PagedDataSource pgds = new PagedDataSource();

        DataSet ds = null;
        // SelectCabinet runs twice with the same filter texts. The first result feeds the paged
        // source and the second gives the row count of table tb_cabinet.
        pgds.DataSource = op.SelectCabinet(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_cState.Text.Trim()).Tables[0].DefaultView;
        ds = op.SelectCabinet(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_cState.Text.Trim());
        // The pager images depend on this count and on the pager's current page.
        aspPageFLCss(ds.Tables["tb_cabinet"].Rows.Count);
        pgds.AllowPaging = true;                                  //启用分页     
        pgds.PageSize = 13;                                       //每页显示13条
        AspNetPager1.PageSize = 13;                               //每页显示13条
        //设置PagedDataSource的当前页
        pgds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        //设置分页控件的记录数
        if (ds.Tables["tb_cabinet"].Rows.Count > 13)
        {
            // RecordCount is chosen so the pager shows PageCount pages of 13: 27 rows give
            // PageCount 3 and RecordCount 39.
            AspNetPager1.RecordCount = pgds.PageCount * 13;
        }
        else
        {
            // With 1 to 13 rows, PageCount is 1, giving a single page.
            AspNetPager1.RecordCount = pgds.PageCount;
        }

        return pgds;                       //返回配置分页后的DataSource
    }
    //分页显示
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        dataSource();
    }
    //aspnetpager分页控件美化
    private void aspPageFLCss(int contentNumber)
    {

        //当前页是第一页
        if (AspNetPager1.CurrentPageIndex == 1)
        {
            // On page 1 the first and previous links use the disabled images.
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }

        //当前页是最后一页
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
        {
            // The last page is taken as contentNumber / 13 + 1 with integer division, so 27 rows
            // give 27 / 13 + 1 = 3.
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
