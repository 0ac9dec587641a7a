using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class ServerAdmin_SearchRoom : System.Web.UI.Page
{

    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 24))
            {
                Response.Write("<script>alert('您没有机房查询权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            dataSource();
        }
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

            e.Row.Cells[1].Text = op.get_s_bysc("tb_cabinet", "cState='已使用'", e.Row.Cells[0].Text);
            e.Row.Cells[2].Text = op.get_q_bysc("tb_cabinet", "cState<>'已使用'", e.Row.Cells[0].Text);
            e.Row.Cells[3].Text = op.get_s_bysc("tb_server", "sState='使用'", e.Row.Cells[0].Text);
            e.Row.Cells[4].Text = op.get_q_bysc("tb_server", "sState<>'使用'", e.Row.Cells[0].Text);

        }
    }

    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();                                 //设置GridView1数据源
            GridView1.DataKeyNames = new string[] { "cRoom" };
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

        pds.DataSource = op.getAllRoom().Tables[0].DefaultView;

        DataSet ods = op.getAllRoom();
        aspPageFLCss(ods.Tables["tb_mRoom"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;

        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (ods.Tables["tb_mRoom"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = pds.PageCount * 13;
        }
        else
        {
            AspNetPager1.RecordCount = ods.Tables["tb_mRoom"].Rows.Count;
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

    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 19))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有资源删除权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        try
        {
            if (Convert.ToInt32(op.get_s_bysc("tb_server", "sState='使用'", GridView1.DataKeys[e.RowIndex].Value.ToString())) > 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该机房下还有正在使用的服务器！');location='SearchRoom.aspx';", true);
            }
            else
            {
                if (op.delete_cRoom(GridView1.DataKeys[e.RowIndex].Value.ToString()) > 0)
                {
                    op.InsertOperate("删除", "机房", Session["aID"].ToString() + "删除" + GridView1.DataKeys[e.RowIndex].Value.ToString() + "机房", Session["aID"].ToString(), Session["aName"].ToString());
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('删除成功！');location='SearchRoom.aspx';", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('删除失败！');location='SearchRoom.aspx';", true);
                }
            }
        }
        catch (Exception)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('删除失败！');location='SearchRoom.aspx';", true);
        }
    }
}
