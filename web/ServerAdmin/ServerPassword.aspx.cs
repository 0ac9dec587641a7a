/*
 * Lists server password records in a paged grid, lets an administrator pick a server, edit or
 * generate its password, and saves it with an operation log entry. Page_Load checks the session
 * and permission 28 once, then dataSource binds pds. pds queries op with the type and search text
 * and sizes AspNetPager1 to 13 rows per page. Selecting a row copies its ID and password into the
 * edit panel and hides the grid, and btn_update then updates or inserts depending on whether a
 * record already exists. rndnum and nextRnd supply the random password offered by lbtn_updatePwd.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// Server Password
/// </summary>
public partial class serverAdmin_ServerPassword : System.Web.UI.Page
{

    /// <summary>
    /// Data access object used for every query, save and log call on this page; a new one is
    /// created with each page instance, so with each request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // This runs only on the first request, and postbacks rely on each handler's own
            // session check. A missing aID means no login or an expired session, so the parent
            // frame is sent to the login page.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                // Permission 28 gates the page; without it the main frame goes back one history
                // step and no data is bound.
                if (op.CheckLimit(Session["aID"].ToString(), 28) == false)
                {
                    Response.Write("<script>alert('您没有服务器密码管理权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }

            dataSource();
        }
    }

    #region 随机密码方法
    /// <summary>
    /// Builds a vcodenum-character string from digits and uppercase letters. If a character equals
    /// the one just before it, the whole string is dropped and generation restarts through a
    /// recursive call, so the result never has two equal neighbours; with 36 symbols each step
    /// repeats with chance 1/36.
    /// </summary>
    private string rndnum(int vcodenum)
    {
        string strRnd = "0,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,V,W,X,Y,Z";
        string[] strRndArr = strRnd.Split(',');
        string strReturn = "";
        int tmp = -1;
        // 产生安全随机数生成器
        using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
        {
            for (int i = 1; i < vcodenum + 1; i++)
            {
                int iRandNum = nextRnd(rnd, strRndArr.Length);
                if (tmp != -1 && tmp == iRandNum)
                {
                    return rndnum(vcodenum);
                }
                tmp = iRandNum;
                strReturn += strRndArr[iRandNum];

            }
        }
        return strReturn;
    }

    /// <summary>
    /// 取 0 到 maxValue-1 之间的均匀随机数
    /// </summary>
    private static int nextRnd(RandomNumberGenerator rnd, int maxValue)
    {
        byte[] buffer = new byte[4];
        // Largest multiple of maxValue not above uint.MaxValue: for maxValue 36, uint.MaxValue %
        // 36 is 3, so limit is 4294967292, which is 36 × 119304647.
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxValue);
        uint value;
        do
        {
            rnd.GetBytes(buffer);
            value = BitConverter.ToUInt32(buffer, 0);
        }
        while (value >= limit);
        // Values at or above limit were redrawn, so every residue from 0 to maxValue-1 is hit by
        // the same number of accepted values and the result is uniform.
        return (int)(value % (uint)maxValue);
    }
    #endregion

    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Cell 0 holds the server ID and cell 3 the stored password; these indexes must match
            // the grid's column order.
            lbl_sID.Text = GridView1.SelectedRow.Cells[0].Text.Trim();
            GridView.Visible = false;
            search.Visible = false;
            xg_bm_top_b.Visible = true;
            xg_bm_top_t.Visible = true;
            szPwd.Visible = true;
            // An empty grid cell renders as &nbsp;, so it is treated as no password; otherwise the
            // cell text is HTML-encoded and is decoded back before editing.
            if (GridView1.SelectedRow.Cells[3].Text.Trim() == "&nbsp;")
            {
                txt_sPwd.Text = "";
            }
            else
            {
                txt_sPwd.Text = Server.HtmlDecode(GridView1.SelectedRow.Cells[3].Text.Trim());
            }
            // Reading Session here throws when it has expired, which lands in the catch and shows
            // the timeout alert.
            lbl_oID.Text = Session["aID"].ToString();
        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
    }
    protected void btn_update_Click(object sender, EventArgs e)
    {
        try
        {
            // A null session makes ToString throw, so both the empty-ID branch and the catch treat
            // it as a timeout and stop before anything is saved.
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
            // An existing password row for the server ID chooses update over insert. The log entry
            // is written before the update but after the insert.
            if (op.SearchSPwd(lbl_sID.Text.Trim()).Tables[0].Rows.Count > 0)
            {
                op.InsertOperate("修改", "服务器密码", lbl_sID.Text.Trim() + "密码已修改", Session["aID"].ToString(), Session["aName"].ToString());
                op.updatePwd(lbl_sID.Text.Trim(), txt_sPwd.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString(), System.DateTime.Now);
            }
            else
            {
                op.insertSpwd(lbl_sID.Text.Trim(), txt_sPwd.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                op.InsertOperate("添加", "服务器密码", lbl_sID.Text.Trim() + "密码已设置", Session["aID"].ToString(), Session["aName"].ToString());
            }
            // Any exception from the lookup, save or log calls falls to the failure alert; both
            // outcomes reload the page, which shows the grid again.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('密码修改成功！');location='ServerPassword.aspx'", true);

        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('密码修改失败！');location='ServerPassword.aspx'", true);
        }
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Keeps the row's background in a page-global Color variable on hover and restores it
            // on mouse-out.
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            // Header cells get a hover background image; this sits inside the data-row branch, so
            // it only happens when at least one data row is bound.
            int j = GridView1.HeaderRow.Cells.Count;
            for (int i = 0; i < j; i++)
            {
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                GridView1.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }

    /// <summary>
    /// Only fills the text box with a new 10-character password; nothing is stored until btn_update
    /// is clicked.
    /// </summary>
    protected void lbtn_updatePwd_Click(object sender, EventArgs e)
    {
        // 生成随机密码
        txt_sPwd.Text = rndnum(10);
    }

    /// <summary>
    /// 搜索全部
    /// </summary>
    protected void btn_searchAll_Click(object sender, EventArgs e)
    {
        // Clears the filter text but keeps AspNetPager1's current page, so the page index carries
        // over to the unfiltered list.
        txt_value.Text = "";
        dataSource();
    }

    /// <summary>
    /// 搜索
    /// </summary>
    protected void btn_search_Click(object sender, EventArgs e)
    {
        // 设当前页为起始页
        AspNetPager1.CurrentPageIndex = 1;
        // Resetting to page 1 before binding keeps pds from asking for a page past the end of a
        // new, possibly shorter, result.
        dataSource();
    }
    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        // A full redirect discards the edit panel state and shows the grid again.
        Response.Redirect("ServerPassword.aspx");
    }

    /// <summary>
    /// 数据源
    /// </summary>
    private void dataSource()
    {
        try
        {
            this.GridView1.DataSource = this.pds();
            GridView1.DataBind();
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// 分页
    /// </summary>
    /// <returns></returns>
    private PagedDataSource pds()
    {
        PagedDataSource pds = new PagedDataSource();
        DataSet ds = null;

        // The filter field comes from ddl_type and the text from txt_value. pds pages this view,
        // and the DataSet from the second call is used only for row counts from its
        // tb_server_sPassword table.
        pds.DataSource = op.SearchNServerPwd(ddl_type.Text.Trim(), txt_value.Text.Trim()).Tables[0].DefaultView;
        ds = op.SearchNServerPwd(ddl_type.Text.Trim(), txt_value.Text.Trim());

        // 判断数据的条数决定AspNetPager的显示
        this.aspPageFLCss(ds.Tables["tb_server_sPassword"].Rows.Count);

        pds.AllowPaging = true;
        pds.PageSize = 13;
        AspNetPager1.PageSize = 13;
        // AspNetPager1 counts pages from 1 while PagedDataSource counts from 0, so pager page 2
        // selects rows 13 to 25.
        pds.CurrentPageIndex = AspNetPager1.CurrentPageIndex - 1;

        if (ds.Tables["tb_server_sPassword"].Rows.Count > 13)
        {
            AspNetPager1.RecordCount = ds.Tables["tb_server_sPassword"].Rows.Count;
        }
        else
        {
            AspNetPager1.RecordCount = ds.Tables["tb_server_sPassword"].Rows.Count;
        }

        return pds;
    }

    /// <summary>
    /// 当分页控件当前页发生改变时触发该事件的方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        this.dataSource();
    }

    /// <summary>
    /// 自定义分页控件样式
    /// </summary>
    /// <param name="contentNumber"></param>
    private void aspPageFLCss(int contentNumber)
    {
        // 第一页样式
        if (AspNetPager1.CurrentPageIndex == 1)
        {
            // On page 1 the first and previous links show disabled images; this text is HTML that
            // the pager renders.
            AspNetPager1.FirstPageText = "<img src=../images/page-first-disabled.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev-disabled.gif style=border:none alt=上一页 align=absmiddle />";
        }
        else
        {
            AspNetPager1.FirstPageText = "<img src=../images/page-first.gif style=border:none alt=首页 align=absmiddle />";
            AspNetPager1.PrevPageText = "<img src=../images/page-prev.gif style=border:none alt=上一页 align=absmiddle />";
        }

        // 最后一页样式
        if (AspNetPager1.CurrentPageIndex == contentNumber / 13 + 1)
        {
            // The last page is taken as contentNumber / 13 + 1 with integer division: for 30 rows
            // that is 2 + 1 = 3, so page 3 shows the disabled last and next images.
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
