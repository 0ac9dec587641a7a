/*
 * Lists IP records in a paged GridView inside UpdatePanel1, filters them by IP text, state, room
 * and VLAN, and lets the user delete a row, toggle its state or jump to a server page for it.
 * Session["SearchIP"] holds the current search mode (IP地址, 模糊查询 or 全部), and every rebind goes
 * through dataSource, which calls pds. pds picks the SelectIP overload from that mode plus which
 * drop-downs still show their placeholder text, so handlers set the mode first and call dataSource
 * after. gv_ip_RowDataBound rewrites the state cell into coloured HTML, and the delete and select
 * handlers compare against that markup, so the strings in both places must stay in step.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using cylatro;

public partial class ipAdmin_SearchIP : System.Web.UI.Page //IRequiresSessionState//
{
    Operation op = new Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included; Response.End stops the request, so no event
        // handler runs after a failed check.
        if (Session["aID"] == null)//管理员登陆 禁止从后台直接登陆服务器管理页面
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");	//提示登陆
            Response.End();
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 20))
        {
            Response.Write("<script>alert('您没有资源查询权限！');parent.mainFrame.history.go(-1);</script>");	//提示登陆
            Response.End();
        }
        if (!IsPostBack)
        {
           // An empty mode matches none of the named modes in pds, so the first load lists every
           // IP through its final else branch.
           Session["SearchIP"] = "";
            databind_ddlJF();//绑定下拉菜单cRoom
            databind_ddlVLAN();//绑定下拉菜单vlan
            dataSource();
        }
    }
    //绑定下拉菜单cRoom
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
        // The placeholder 机房 at index 0 is what btn_chaxun_Click and pds test for to mean no room
        // filter.
        ddl_cRoom.Items.Insert(0, "机房");
        ddl_cRoom.SelectedIndex = 0;
    }
    //绑定下拉菜单vlan
    protected void databind_ddlVLAN()
    {
        ddl_vlan.DataSource = op.SearchVlan().Tables[0].DefaultView;
        ddl_vlan.DataTextField = "vlan";
        ddl_vlan.DataValueField = "vlan";
        ddl_vlan.DataBind();
        // Likewise the placeholder VLAN at index 0 means no VLAN filter.
        ddl_vlan.Items.Insert(0, "VLAN");
        ddl_vlan.SelectedIndex = 0;
    }
    //查询服务器信息
    protected void btn_chaxun_Click(object sender, EventArgs e)
    {
        // Starts the new result at its first page.
        AspNetPager1.CurrentPageIndex = 1;
        // Text in txt_Value takes priority: mode IP地址 still applies any chosen state, room and
        // VLAN inside pds.
        if (this.txt_Value.Text.Trim() != "")//IP
        {
            Session["SearchIP"] = "IP地址";
            dataSource();
        }
        else
        {
            // ddl_ipState's placeholder is 状态. Any drop-down off its placeholder gives 模糊查询,
            // otherwise all rows are listed; for example, empty text with only a room chosen gives
            // 模糊查询.
            if (ddl_ipState.Text != "状态" ||ddl_cRoom.Text != "机房" || ddl_vlan.Text != "VLAN")
            {
                Session["SearchIP"] = "模糊查询";
                dataSource();
            }
            else
            {
                Session["SearchIP"] = "全部";
                dataSource();
            }
        }

    }
    //显示全部IP
    protected void btn_quanxian_Click(object sender, EventArgs e)
    {
        // Only the mode changes; the text box, drop-downs and AspNetPager1's current page keep
        // their values, and mode 全部 ignores the filters.
        Session["SearchIP"] = "全部";
        dataSource();
    }
    //删除IP
    protected void gv_ip_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // All feedback in this handler goes through RegisterStartupScript on UpdatePanel1, so the
        // script runs after the panel's partial update.
        if (Session["aID"] == null)//管理员登陆 禁止从后台直接登陆服务器管理页面
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);//提示登陆
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 19))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有资源删除权限！');parent.mainFrame.history.go(-1);", true);
        }
        else
        {
            // DataKeys holds the ip column because dataSource sets DataKeyNames before binding.
            string ip = gv_ip.DataKeys[e.RowIndex].Value.ToString();
            string ipState = "";
            // Cell 3 holds the HTML written by gv_ip_RowDataBound, so the state is recovered by
            // matching that exact markup; anything that is not the red 未使用 or black 禁用 form counts
            // as 已使用.
            if (gv_ip.Rows[e.RowIndex].Cells[3].Text == "<font color=red>未使用</font>")
            {
                
                ipState = "未使用";
            }
            else if (gv_ip.Rows[e.RowIndex].Cells[3].Text == "<font color=black>禁用</font>")
            {
                ipState = "禁用";
            }
            else
            {
                ipState = "已使用";
            }
            // Only unused or disabled IPs are deleted; a used one gets an alert and nothing
            // changes.
            if (ipState != "已使用")
            {
                try
                {
                    op.DeleteIP(ip);
                    // DeleteIP and InsertOperate share one try, so a failure in either leads to
                    // the same delete-failed alert.
                    op.InsertOperate("删除", "IP地址", ip, Session["aID"].ToString(), Session["aName"].ToString());
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + ip + "已被成功删除！');", true);
                    // Each known mode rebinds with the current controls; an unknown mode is reset
                    // to 全部 first.
                    if (Session["SearchIP"].ToString() == "IP地址") {
                        dataSource();
                    } else if (Session["SearchIP"].ToString() == "模糊查询") {
                        dataSource();
                    } else if (Session["SearchIP"].ToString() == "全部") {
                         dataSource();

                    } else {
                        Session["SearchIP"] = "全部";
                        dataSource();
                    }

                }
                catch
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ip + "删除失败！')", true);
                }
                    
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：已使用的IP不能删除！')", true);
            }
        }
    }

    //翻页
    protected void gv_ip_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Only the index is set and the grid is not rebound here; the page shown is driven by
        // AspNetPager1 through pds.
        gv_ip.PageIndex = e.NewPageIndex;
    }
    //添加主机
    protected void gv_ip_SelectedIndexChanged(object sender, EventArgs e)
    {   
        // Relies on the coloured markup from gv_ip_RowDataBound; cell 2 supplies the IP and cell 0
        // the cRoom passed to the target page.
        if (gv_ip.SelectedRow.Cells[3].Text == "<font color=green>已使用</font>")
        {
            Response.Redirect("../ServerAdmin/SearchServer.aspx?IP=" + gv_ip.SelectedRow.Cells[2].Text.Trim());
        }
        else if (gv_ip.SelectedRow.Cells[3].Text == "<font color=red>未使用</font>")
        {
            Response.Redirect("../ServerAdmin/InsertServer.aspx?IP=" + gv_ip.SelectedRow.Cells[2].Text + "&&cRoom=" + gv_ip.SelectedRow.Cells[0].Text.Trim());
        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：此IP已禁用！')", true);
        } 
    }

    //更改IP状态
    protected void gv_ip_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows are skipped because only data rows carry the state text.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
            // Runs once per data row, so the same header hover attributes are set again for each
            // row.
            int cCout = gv_ip.HeaderRow.Cells.Count;
            for (int i = 0; i < cCout; i++)
            {
                gv_ip.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                gv_ip.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
            // Cell 3 still holds the plain state text here, so this block must stay before the
            // colouring below. A used IP loses its action cell 5; an unused one gets a link
            // labelled 禁用 and any other a link labelled 未使用, which is the state gv_ip_RowCommand
            // would switch it to.
            if (e.Row.Cells[3].Text == "已使用")
            {
                e.Row.Cells[5].Text = "";
            }
            else if (e.Row.Cells[3].Text == "未使用")
            {
                LinkButton lbtn = (LinkButton)e.Row.FindControl("LinkButton1");
                lbtn.Text = "禁用";
            }
            else
            {
                LinkButton lbtn = (LinkButton)e.Row.FindControl("LinkButton1");
                lbtn.Text = "未使用";
            }
            // Any value other than 未使用 or 已使用 is shown as black 禁用.
            if (e.Row.Cells[3].Text == "未使用")
            {

                e.Row.Cells[3].Text = "<font color=red>未使用</font>";
            }
            else if (e.Row.Cells[3].Text == "已使用")
            {
                e.Row.Cells[3].Text = "<font color=green>已使用</font>";
            }
            else
            {
                e.Row.Cells[3].Text = "<font color=black>禁用</font>";
            }
        }
    }
    //更改IP状态
    protected void gv_ip_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // A missing aID makes ToString throw, and the catch treats that the same as an empty
            // one.
            if (Session["aID"].ToString() == "")
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
                return;
            }
        }
        catch
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        // Delete and Select commands also reach this handler and are left to their own events;
        // only genggai is handled here.
        if (e.CommandName == "genggai")
        {
            // Access here goes through JudgeLogin.JudgeAdmin with the session aLimit and a section
            // name rather than CheckLimit.
            JudgeLogin.JudgeAdmin(Session["aLimit"].ToString(),"IP管理");
            string ip;
            string ipState;
            ip = e.CommandArgument.ToString();
            // The state is read fresh from column 1 of the SelectIP result rather than from the
            // grid, then flipped: 未使用 becomes 禁用 and 禁用 becomes 未使用; any other state is refused.
            ipState = op.SelectIP(ip).Tables[0].Rows[0][1].ToString();
            if (ipState == "未使用")
            {
                ipState = "禁用";
            }
            else if (ipState == "禁用")
            {
               
                ipState = "未使用";
            }
            else
            { System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：已使用的IP不能禁用！')", true); return; }
            try
            {
                op.UpdateIP(ip, ipState,Session["aID"].ToString(),Session["aName"].ToString(),DateTime.Now);
              

            }
            catch
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：IP状态修改失败！')", true);
                return;
            }
            // After a toggle the mode is forced to 全部, so a filtered list is replaced by the full
            // list.
            Session["SearchIP"] = "全部";
            dataSource();

        }
    }

    //数据绑定
    private void dataSource()
    {
        try
        {
            gv_ip.DataSource = pds();
            // DataKeyNames is set before DataBind so that gv_ip_RowDeleting can read each row's ip
            // from DataKeys.
            gv_ip.DataKeyNames = new string[] { "ip" };
            gv_ip.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }
    //分页
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;
        // Mode IP地址 combines the IP text with every drop-down not on its placeholder, giving eight
        // SelectIP calls; arguments go as name and value pairs such as ("IP地址", ip, "机房", room).
        if (Session["SearchIP"].ToString() == "IP地址")
        {
            if (ddl_ipState.Text == "状态")
            {
                if (ddl_cRoom.Text == "机房")
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        // Each branch runs the same query twice: once for the grid's view and once
                        // for ds, whose row count drives paging.
                        pds.DataSource = op.SelectIP(txt_Value.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP(txt_Value.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }


                }
                else
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "机房", ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "机房", ddl_cRoom.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }


                }
            }
            else
            {
                if (ddl_cRoom.Text == "机房")
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }
                }
                else
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP地址", txt_Value.Text.Trim(), "IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }
                }
            }
        }
        else if (Session["SearchIP"].ToString() == "模糊查询")
        {
            // With state on its placeholder: a room placeholder means a VLAN-only filter,
            // otherwise a VLAN placeholder means a room-only filter, otherwise both are used.
            if (ddl_ipState.Text == "状态")
            {
                if (ddl_cRoom.Text == "机房")
                {
                    pds.DataSource = op.SelectIP("VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                    ds = op.SelectIP("VLAN", ddl_vlan.Text.Trim());
                }
                else if (ddl_vlan.Text == "VLAN")
                {
                    pds.DataSource = op.SelectIP("机房", ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                    ds = op.SelectIP("机房", ddl_cRoom.Text.Trim());
                }
                else
                {
                    pds.DataSource = op.SelectIP("VLAN", ddl_vlan.Text.Trim(), "机房", ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                    ds = op.SelectIP("VLAN", ddl_vlan.Text.Trim(), "机房", ddl_cRoom.Text.Trim());
                }

            }
            else
            {
                // With a state chosen, room and VLAN are added only when off their placeholders,
                // giving four combinations.
                if (ddl_cRoom.Text == "机房")
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        pds.DataSource = op.SelectIP("IP状态", ddl_ipState.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP状态", ddl_ipState.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }

                }
                else
                {
                    if (ddl_vlan.Text == "VLAN")
                    {
                        pds.DataSource = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim());
                    }
                    else
                    {
                        pds.DataSource = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim()).Tables[0].DefaultView;
                        ds = op.SelectIP("IP状态", ddl_ipState.Text.Trim(), "机房", ddl_cRoom.Text.Trim(), "VLAN", ddl_vlan.Text.Trim());
                    }

                }
            }
        }
        else if (Session["SearchIP"].ToString() == "全部")
        {
            pds.DataSource = op.SelectIP().Tables[0].DefaultView;
            ds = op.SelectIP();
        }

        else
        {
            // Any other mode, including the empty one set on first load, lists all IPs like 全部.
            pds.DataSource = op.SelectIP().Tables[0].DefaultView;
            ds = op.SelectIP();
        }

        // ds must contain a table named tb_IP; its row count sets the pager images and the record
        // count.
        aspPageFLCss(ds.Tables["tb_IP"].Rows.Count);
        pds.AllowPaging = true;
        pds.PageSize = 13;// 每页个数
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 and PagedDataSource from 0, hence the minus one.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;// 当前页
        // RecordCount comes from the page count, not the row count. Example: 30 rows give
        // PageCount 3, so RecordCount is 39 and the pager, at 13 per page, also shows 3 pages;
        // with 13 rows or fewer PageCount is 1, so RecordCount is 1 and one page shows.
        if (ds.Tables["tb_IP"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = pds.PageCount * 13;
        } else {
            AspNetPager1.RecordCount = pds.PageCount;            
        }
        return pds;
    }
    //分页
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        // Rebinds with the current mode; pds reads AspNetPager1.CurrentPageIndex for the page to
        // show.
        dataSource();
    }

    //AspNetPager控件样式
    private void aspPageFLCss(int contentNumber)
    {
        // On page 1 the first and previous buttons use the disabled images.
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
        // The last page is taken as contentNumber / 13 + 1 with integer division. Example: 30 rows
        // give 3, so on page 3 the next and last buttons use the disabled images.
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



}     
