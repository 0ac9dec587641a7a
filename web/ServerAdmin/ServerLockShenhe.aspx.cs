using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class serverAdmin_ServerLockShenhe : System.Web.UI.Page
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
            else if (!op.CheckLimit(Session["aID"].ToString(), 23))
            {
                Response.Write("<script>alert('您没有服务器删除权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            dataSource();
        }
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        if (Session["searchSLockRecord"].ToString() == "all")
        {
            dataSource();
        }
        else
        {
            dataSource();
        }
    }
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        dataSource();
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
        }
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "xuanzhe")
        {
            Response.Redirect("SearchServer.aspx?sID=" + e.CommandArgument.ToString());
        }
        if (e.CommandName == "shenhe")
        {

            try
            {
                if (Session["aID"].ToString() == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
                    return;
                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
                return;
            }
            try
            {
                if (op.SelectServerSID(e.CommandArgument.ToString().Trim()).Tables[0].Rows[0]["sLockState"].ToString() == "---")
                {
                    op.deleteSLock(e.CommandArgument.ToString().Trim());
                    op.InsertOperate("删除", "服务器领取", e.CommandArgument.ToString().Trim() + "通过审核", Session["aID"].ToString(), Session["aName"].ToString());
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('审核完成！');location='ServerLockShenhe.aspx'", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该服务器还未确认领取！无法完成审核！')", true);
                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('不存在该服务器！')", true);
            }
        }
    }

    private void dataSource()
    {
        try
        {
            GridView1.DataSource = pds();                                 //设置GridView1数据源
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

        pds.DataSource = op.searchSLock().Tables[0].DefaultView;

        ods = op.searchSLock();
        aspPageFLCss(ods.Tables["tb_sLock"].Rows.Count);                       //添加页脚朝向
        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;

        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;
        if (ods.Tables["tb_sLock"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ods.Tables["tb_sLock"].Rows.Count;
        }
        else
        {
            AspNetPager1.RecordCount = ods.Tables["tb_sLock"].Rows.Count;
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


}
