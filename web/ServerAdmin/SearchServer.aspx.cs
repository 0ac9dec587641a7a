/*
 * Lists servers in a paged grid filtered by fourteen values: a search field in ddl_type, a text
 * value in txt_value and twelve drop-down filters, where each list filled in this class starts
 * with a placeholder that means "no filter". Page_Load sets the pager size, checks login and
 * permission 24 on first load, fills the lists, then binds from a query parameter, from a search
 * saved in session, or from the controls as they stand. Each binding method makes three op calls:
 * a count that sizes AspNetPager1, the rows in the pager's current range, and a total for
 * lbl_total. The JQCX and MFCX session keys written by lbtn_sID_Click carry the search and the
 * grid page index, so returning to the page restores them once. Row links change a server's state,
 * open the details, filing or violation pages, or open VPS management depending on permission 22
 * and the user's own product list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;



public partial class serverAdmin_SearchServer : System.Web.UI.Page
{
    /// <summary>
    /// One Operation instance serves every query, permission check and operation log entry on this
    /// page.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// The page size is set before anything else because every binding in this request, including
    /// those in later event handlers, takes its row range from AspNetPager1.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Runs on every request, postbacks included, before the login check. A blank or
            // non-numeric entry makes Convert.ToInt32 throw, so the catch below falls back to 15
            // rows, the same as zero or a negative number.
            if (Convert.ToInt32(txt_num.Text.Trim()) > 0)
            {
                AspNetPager1.PageSize = Convert.ToInt32(txt_num.Text.Trim());
            }
            else
            {
                AspNetPager1.PageSize = 15;
            }
        }
        catch (Exception err)
        {
            AspNetPager1.PageSize = 15;
        }
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                // Response.End stops the request here, so nothing is bound for a visitor who is
                // not logged in.
                Response.End();
                return;
            }
            else
            {
                // Login and permission 24 are checked only on the first request. Postbacks skip
                // this whole block.
                if (!op.CheckLimit(Session["aID"].ToString(), 24))
                {
                    Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
                    Response.End();
                    return;
                }
            }
            // The lists must be filled before any saved value is put back into them. Setting Text
            // on a list to a value it does not contain throws.
            databind_ddlJF();//绑定机房
            // ddl_cRoom was just reset to its 机房 placeholder, so this call leaves the cabinet list
            // holding only 机柜.
            databind_ddlCabinet();//绑定机柜
            databind_ddlBZpeizhi();
            databind_ddl_ZBxh();
            databind_ddl_CPUxh();
            databind_ddl_NCxh();
            databind_ddl_YPxh();
            // Each query parameter binds the grid on its own. If several are given, the last
            // binding wins.
            if (Request.QueryString["IP"] != null || Request.QueryString["sPeizhi"] != null||Request.QueryString["sID"]!=null)
            {
                if (Request.QueryString["IP"] != null)
                {
                    string strIP = Request.QueryString["IP"].ToString().Trim();
                    // IP地址 and 服务器编号 are ddl_type field names. The two-argument overload puts the
                    // field into ddl_type and the query value into txt_value.
                    databind_gvServerByCondition("IP地址", strIP);
                }
                if (Request.QueryString["sPeizhi"] != null)
                {
                    string strSPeizhi = Request.QueryString["sPeizhi"].ToString();
                    // A config search lists only servers in the 空闲 state with this standard
                    // config. The two session keys record the search mode and the config value.
                    databind_gvServerByCondition(strSPeizhi);
                    Session["serverfangshi"] = "服务器配置";
                    Session["serverSPeizhi"] = strSPeizhi;
                }
                if(Request.QueryString["sID"]!=null)
                {
                    string strsID = Request.QueryString["sID"].ToString();
                    databind_gvServerByCondition("服务器编号", strsID);
                }
            }
            else
            {
                // Only JQCXfs is tested. Every other session key read below must also be set, or
                // ToString throws on null.
                if (Session["JQCXfs"] != null)
                {
                    this.ddl_type.Text = Session["JQCXfs"].ToString();
                    this.txt_value.Text = Session["JQCXvalue"].ToString();
                    this.ddl_sDaikuan.Text = Session["DAIKUAN"].ToString();
                    this.ddl_cRoom.Text = Session["MFCXjf"].ToString();
                    this.ddl_cID.Text = Session["MFCXjg"].ToString();
                    this.ddl_sXingzhi.Text = Session["MFCXxz"].ToString();
                    this.ddl_sState.Text = Session["MFCXzt"].ToString();
                    this.ddl_BZpeizhi.Text = Session["MFCXpz"].ToString();
                    this.ddl_ZBxh.Text = Session["MFCXzbxh"].ToString();               
                    this.ddl_CPUxh.Text = Session["MFCXcpuxh"].ToString();
                    this.ddl_NCxh.Text = Session["MFCXncxh"].ToString();
                    this.ddl_NCsl.Text = Session["MFCXncsl"].ToString();
                    this.ddl_YPxh.Text = Session["MFCXypxh"].ToString();
                    this.ddl_YPsl.Text = Session["MFCXypsl"].ToString();
                    // This binding also sets GridView1.PageIndex from JQCXpage, which the earlier
                    // binding saved, so the user lands on the same grid page.
                    databind_gvServer2();
                    // Cleared so the saved search is put back only once.
                    Session["JQCXfs"] = null;
                }
                else
                {
                    // A first visit with no saved search binds using each list as it was just
                    // filled.
                    databind_gvServer();
                }
            }
        }


    }
    /// <summary>
    /// Writes a loading bar straight into the response and flushes it, so it shows before the rest
    /// of the page arrives. The page must call remove_loading to hide it.
    /// </summary>
    public void initJavascript()
    {
        HttpContext.Current.Response.Write(" <script language=JavaScript type=text/javascript>");
        HttpContext.Current.Response.Write("var t_id = setInterval(animate,20);");
        HttpContext.Current.Response.Write("var pos=0;var dir=2;var len=0;");
        HttpContext.Current.Response.Write("function animate(){");
        HttpContext.Current.Response.Write("var elem = document.getElementById('progress');");
        HttpContext.Current.Response.Write("if(elem != null) {");
        // create the bounce in the animation
        HttpContext.Current.Response.Write("if (pos==0) len += dir;");
        // The bar grows 2px per 20ms tick until it is over 32px wide. It then slides right,
        // shrinks once it passes 79px, and restarts at the left when its width is back to 0.
        HttpContext.Current.Response.Write("if (len>32 || pos>79) pos += dir;");
        HttpContext.Current.Response.Write("if (pos>79) len -= dir;");
        HttpContext.Current.Response.Write(" if (pos>79 && len==0) pos=0;");
        HttpContext.Current.Response.Write("elem.style.left = pos;");
        HttpContext.Current.Response.Write("elem.style.width = len;");
        HttpContext.Current.Response.Write("}}");
        // function to remove the loading bar 
        HttpContext.Current.Response.Write("function remove_loading() {");
        // t_id is the handle returned by setInterval above. Clearing it stops animate before the
        // container is hidden.
        HttpContext.Current.Response.Write(" this.clearInterval(t_id);");
        HttpContext.Current.Response.Write("var targelem = document.getElementById('loader_container');");
        HttpContext.Current.Response.Write("targelem.style.display='none';");
        HttpContext.Current.Response.Write("targelem.style.visibility='hidden';");
        HttpContext.Current.Response.Write("}");
        HttpContext.Current.Response.Write("</script>");
        HttpContext.Current.Response.Write("<style>");
        // The container is centred 40% down the page. The inner bar moves inside loader_bg, which
        // is 113px wide.
        HttpContext.Current.Response.Write("#loader_container {text-align:center; position:absolute; top:40%; width:100%; left: 0;}");
        HttpContext.Current.Response.Write("#loader {font-family:Tahoma, Helvetica, sans; font-size:11.5px; color:#000000; background-color:#FFFFFF; padding:10px 0 16px 0; margin:0 auto; display:block; width:130px; border:1px solid #5a667b; text-align:left; z-index:2;}");
        HttpContext.Current.Response.Write("#progress {height:5px; font-size:1px; width:1px; position:relative; top:1px; left:0px; background-color:#8894a8;}");
        HttpContext.Current.Response.Write("#loader_bg {background-color:#e4e7eb; position:relative; top:8px; left:8px; height:7px; width:113px; font-size:1px;}");
        HttpContext.Current.Response.Write("</style>");
        HttpContext.Current.Response.Write("<div id=loader_container>");
        HttpContext.Current.Response.Write("<div id=loader>");
        HttpContext.Current.Response.Write("<div align=center>页面正在加载中 ...</div>");
        HttpContext.Current.Response.Write("<div id=loader_bg><div id=progress> </div></div>");
        HttpContext.Current.Response.Write("</div></div>");
        // Flush sends the bar to the browser at once. After it, the response headers are already
        // sent and can no longer be changed.
        HttpContext.Current.Response.Flush();
    }
    /// <summary>
    /// Fills the standard-config filter from SearchBZpeizhi, using bPeizhi as both text and value.
    /// This is needed because setting Text on a list selects the item whose value matches, which is
    /// how databind_gvServerByCondition selects a config by name.
    /// </summary>
    protected void databind_ddlBZpeizhi()
    {
        ddl_BZpeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_BZpeizhi.DataTextField="bPeizhi";
        ddl_BZpeizhi.DataValueField="bPeizhi";
        ddl_BZpeizhi.DataBind();
        // The placeholder is both the text and the value, and it means "no filter".
        // databind_gvServerAll selects these same strings, so the two must match.
        ddl_BZpeizhi.Items.Insert(0,"配置标准");
        ddl_BZpeizhi.SelectedIndex=0;
    }
    /// <summary>
    /// 机房 is also the value that databind_ddlCabinet tests to decide whether any cabinets should be
    /// loaded.
    /// </summary>
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
        ddl_cRoom.Items.Insert(0, "机房");
        ddl_cRoom.SelectedIndex = 0;
    }

    /// <summary>
    /// The four part-model lists share SearchPeijian, filtered by part category. Each list's
    /// placeholder is the category name itself: 主板, CPU, 内存 or 硬盘.
    /// </summary>
    protected void databind_ddl_ZBxh()
    {
        ddl_ZBxh.DataSource = op.SearchPeijian("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
        ddl_ZBxh.Items.Insert(0, "主板");
        ddl_ZBxh.SelectedIndex = 0;
    }

    /// <summary>
    /// Same pattern as the mainboard list, for the CPU category.
    /// </summary>
    protected void databind_ddl_CPUxh()
    {
        ddl_CPUxh.DataSource = op.SearchPeijian("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
        ddl_CPUxh.Items.Insert(0, "CPU");
        ddl_CPUxh.SelectedIndex = 0;
    }

    /// <summary>
    /// Same pattern, for the memory category, whose placeholder 内存 is restored by the reset
    /// methods.
    /// </summary>
    protected void databind_ddl_NCxh()
    {
        ddl_NCxh.DataSource = op.SearchPeijian("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
        ddl_NCxh.Items.Insert(0, "内存");
        ddl_NCxh.SelectedIndex = 0;
    }

    /// <summary>
    /// Same pattern, for the disk category, whose placeholder 硬盘 is restored by the reset methods.
    /// </summary>
    protected void databind_ddl_YPxh()
    {
        ddl_YPxh.DataSource = op.SearchPeijian("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
        ddl_YPxh.Items.Insert(0, "硬盘");
        ddl_YPxh.SelectedIndex = 0;
    }

    /// <summary>
    /// Counts distinct servers by rebinding the grid page by page and comparing the lbtn_sID
    /// argument of neighbouring rows. The count is right only when rows of one server sit next to
    /// each other. key carries the last ID of the previous page, so a server split across two pages
    /// is counted once.
    /// </summary>
    public void rowTotal()
    {
        // i is the running count of distinct server IDs over all pages.
        int i = 0;
        string key = "";
        // Each pass sets PageIndex and calls DataBind, reusing whatever DataSource the grid
        // already holds in this request.
        for (int j = 0; j < GridView1.PageCount; j++)
        {
            // The last page can be shorter than PageSize, so its count starts from Rows.Count.
            if (j == GridView1.PageCount - 1)
            {
                GridView1.PageIndex = GridView1.PageCount - 1;
                GridView1.DataBind();
                // startjuqi bounds the loop, while startLine is decremented once for a key match
                // and once for each repeated neighbour. Example: key A and last-page rows A,B,B
                // give 3, then 2, then 1, so only B is new.
                int startLine = GridView1.Rows.Count;
                int startjuqi = GridView1.Rows.Count;
                if (((LinkButton)GridView1.Rows[0].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim() == key)
                {
                    startLine--;
                }
                // At m equal to startjuqi minus 1, reading Rows[m + 1] throws and the catch ends
                // the loop.
                for (int m = 0; m < startjuqi; m++)
                {
                    try
                    {
                        if (((LinkButton)GridView1.Rows[m + 1].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim() ==
                          ((LinkButton)GridView1.Rows[m].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim())
                        { startLine--; }
                    }
                    catch
                    {
                        break;
                    }
                }

                // The last page ends the walk, so key is not updated here.
                i = i + startLine;
                break;
            }
            int RowCount, AddCount;
            // A page before the last one is full, so PageSize is both its row count and the
            // starting count of new IDs.
            RowCount = this.GridView1.PageSize;
            AddCount = this.GridView1.PageSize;
            this.GridView1.PageIndex = j;
            this.GridView1.DataBind();
            // Example: the previous page ended with A and this page reads A,A,B,C,C. AddCount
            // starts at 5. The first row matches key (4), and the pairs A-A and C-C are repeats
            // (2). That counts only B and C as new.
            if (((LinkButton)GridView1.Rows[0].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim() == key)
            {
                AddCount--;
            }
            for (int k = 0; k < RowCount; k++)
            {
                try
                {
                    if (((LinkButton)GridView1.Rows[k + 1].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim() ==
                        ((LinkButton)GridView1.Rows[k].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim())
                    { AddCount--; }
                }
                catch
                {
                    // Comparing the last row with a row past the end throws. That is where the
                    // last ID is kept as key for the next page.
                    key = ((LinkButton)GridView1.Rows[k].Cells[0].FindControl("lbtn_sID")).CommandArgument.Trim();
                    break;
                }
            }
            i = i + AddCount;
        }
        this.lbl_total.Text = i.ToString();
        // Leaves the grid back on its first page after the walk.
        GridView1.PageIndex = 0;
        GridView1.DataBind();
    }

    /// <summary>
    /// Resets every filter to its placeholder and clears the search text before binding. ddl_type
    /// keeps its selection.
    /// </summary>
    protected void databind_gvServerAll()
    {
        // Each Text assignment selects the item whose value equals the string, so every
        // placeholder used here must exist in its list.
        this.txt_value.Text = "";
        this.ddl_sDaikuan.Text = "带宽";
        this.ddl_cRoom.Text = "机房";
        this.ddl_cID.Text = "机柜";
        this.ddl_sXingzhi.Text = "性质";
        this.ddl_sState.Text = "状态";
        this.ddl_BZpeizhi.Text = "配置标准";
        this.ddl_ZBxh.Text = "主板";
        this.ddl_CPUxh.Text = "CPU";
        this.ddl_NCxh.Text = "内存";
        this.ddl_NCsl.Text = "数量";
        this.ddl_YPxh.Text = "硬盘";
        this.ddl_YPsl.Text = "数量";
        databind_gvServer();
    }

    /// <summary>
    /// Cabinets depend on the selected room. With the room placeholder the list becomes just 机柜.
    /// Otherwise it is loaded from SelectCabinetCRoom for that room with 机柜 put first, and in both
    /// cases 机柜 is selected.
    /// </summary>
    protected void databind_ddlCabinet()
    {//绑定机柜的方法
        if (ddl_cRoom.SelectedValue == "机房")
        {
            ddl_cID.Items.Clear();
            ddl_cID.Items.Insert(0, "机柜");
            ddl_cID.SelectedIndex = 0;
        }
        else
        {
            ddl_cID.DataSource = op.SelectCabinetCRoom(ddl_cRoom.SelectedValue).Tables[0].DefaultView;
            ddl_cID.DataTextField = "cID";
            ddl_cID.DataValueField = "cID";
            ddl_cID.DataBind();
            ddl_cID.Items.Insert(0, "机柜");
            ddl_cID.SelectedIndex = 0;
        }

    }

    /// <summary>
    /// Config search: clears the other filters, fixes the state to 空闲 and selects sPeizhi in
    /// ddl_BZpeizhi, so sPeizhi must be one of that list's values. ddl_type keeps its current
    /// selection.
    /// </summary>
    private void databind_gvServerByCondition(string sPeizhi)
    {
        //将搜索条件及分页置初则始
        txt_value.Text = "";
        ddl_sDaikuan.Text = "带宽";
        ddl_cRoom.Text = "机房";
        ddl_cID.Text = "机柜";
        ddl_sXingzhi.Text = "性质";
        ddl_sState.Text = "空闲";
        ddl_BZpeizhi.Text = sPeizhi;
        ddl_ZBxh.Text = "主板";
        ddl_CPUxh.Text = "CPU";
        ddl_NCxh.Text = "内存";
        ddl_NCsl.Text = "数量";
        ddl_YPxh.Text = "硬盘";
        ddl_YPsl.Text = "数量";

        //服务器信息显示绑定
        int i;
        DataSet ds;
        //计算数据的条数
        i = op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim());
        // RecordCount is set before SelectServer because the pager's StartRecordIndex and
        // EndRecordIndex, which bound the rows fetched next, come from RecordCount, PageSize and
        // CurrentPageIndex. For example, 15 rows per page on page 2 gives rows 16 to 30.
        AspNetPager1.RecordCount = i;
        //按条件查询数据并按查询连接数据库
        ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
        //绑定到GridView
        GridView1.DataSource = ds.Tables[0].DefaultView;
        // sID as the data key lets GridView1_SelectedIndexChanging read the selected server's ID
        // from DataKeys.
        GridView1.DataKeyNames = new string[] { "sID" };
        GridView1.DataBind();

        //统计
        lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
        //session
        Session["JQCXpage"] = GridView1.PageIndex.ToString();
    }

    /// <summary>
    /// Single-field search: resets every filter to its placeholder, then sets ddl_type to the field
    /// name and txt_value to the value. For example, 服务器编号 with the sID query value.
    /// </summary>
    private void databind_gvServerByCondition(string type, string value)
    {
        //将搜索条件及分页置初则始
        txt_value.Text = "";
        ddl_sDaikuan.Text = "带宽";
        ddl_cRoom.Text = "机房";
        ddl_cID.Text = "机柜";
        ddl_sXingzhi.Text = "性质";
        ddl_sState.Text = "状态";
        ddl_BZpeizhi.Text = "配置标准";
        ddl_ZBxh.Text = "主板";
        ddl_CPUxh.Text = "CPU";
        ddl_NCxh.Text = "内存";
        ddl_NCsl.Text = "数量";
        ddl_YPxh.Text = "硬盘";
        ddl_YPsl.Text = "数量";

        // This runs after the resets, so the txt_value cleared above ends up holding the given
        // value.
        ddl_type.Text = type;
        txt_value.Text = value;



        //服务器信息显示绑定

        AspNetPager1.RecordCount = op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

        ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
            //session
            Session["JQCXpage"] = GridView1.PageIndex.ToString();
      
    }

    /// <summary>
    /// Binds with the controls exactly as they are. The search button, both paging events, the
    /// reset button and the first load all use it.
    /// </summary>
    private void databind_gvServer()
    {
        // lbl_total below comes from SelectServerTotal, a separate query from this
        // SelectServerTotalAll count that sizes the pager.
        AspNetPager1.RecordCount = op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

            ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
            //session
            Session["JQCXpage"] = GridView1.PageIndex.ToString();


    }
    /// <summary>
    /// Like databind_gvServer, but it sets PageIndex from JQCXpage before DataBind and does not
    /// save the index back. JQCXpage must hold a number, or Convert.ToInt32 throws.
    /// </summary>
    private void databind_gvServer2()
    {
        AspNetPager1.RecordCount = op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

           ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.PageIndex = Convert.ToInt32(Session["JQCXpage"].ToString());
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
           
       

    }

    /// <summary>
    /// Searches with the filters as they are now on the controls. The pager keeps its current page.
    /// </summary>
    protected void btn_search_Click(object sender, EventArgs e)
    {
        databind_gvServer();
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new index is set before rebinding, so databind_gvServer stores it in JQCXpage.
        GridView1.PageIndex = e.NewPageIndex;
        databind_gvServer();
    }
    /// <summary>
    /// For each data row this adds hover colours, sets the header-cell hover images again, and
    /// hides column 10 when permission 26 is missing.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

                for (int i = GridView1.HeaderRow.Cells.Count, z = 0; z < i; z++)
                {
                    GridView1.HeaderRow.Cells[z].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    GridView1.HeaderRow.Cells[z].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");


                }

                //权限控制
                if (!op.CheckLimit(Session["aID"].ToString(), 26))//查询带权限控制
                {
                    GridView1.Columns[10].Visible = false;//查询列

                }

            }
        }
        catch (Exception)
        {

            // A null Session["aID"] makes ToString above throw and lands here, which writes the
            // login alert. With a session present, the message depends on permission 24.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 24))
            {
                Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
            }


        }

    }

  
    /// <summary>
    /// Clears every filter and lists all servers, keeping the search field chosen in ddl_type.
    /// </summary>
    protected void btn_quanxian_Click1(object sender, EventArgs e)
    {
        databind_gvServerAll();
    }
    /// <summary>
    /// Leaves this page for the config-condition page. Nothing about the current search is saved
    /// first.
    /// </summary>
    protected void lbtn_pzCondition_Click(object sender, EventArgs e)
    {
        Response.Redirect("PeizhiCondition.aspx");
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    /// <summary>
    /// Saves all fourteen search values under the session keys Page_Load reads back, then shows the
    /// server's details. The restore runs only on a first load without an IP, sPeizhi or sID query
    /// parameter.
    /// </summary>
    protected void lbtn_sID_Click(object sender, EventArgs e)
    {
        string sID = ((LinkButton)sender).CommandArgument.Trim();

        // JQCXfs is the only key Page_Load tests before it reads all the others, so every key here
        // must be written together.
        Session["JQCXfs"] = ddl_type.Text.Trim();
        Session["JQCXvalue"] = txt_value.Text.Trim();
        Session["DAIKUAN"] = ddl_sDaikuan.Text.Trim();
        Session["MFCXjf"] = ddl_cRoom.Text.Trim();
        Session["MFCXjg"] = ddl_cID.Text.Trim();
        Session["MFCXxz"] = ddl_sXingzhi.Text.Trim();
        Session["MFCXzt"] = ddl_sState.Text.Trim();
        Session["MFCXpz"] = ddl_BZpeizhi.Text.Trim();
        Session["MFCXzbxh"] = ddl_ZBxh.Text.Trim();
        Session["MFCXcpuxh"] = ddl_CPUxh.Text.Trim();
        Session["MFCXncxh"] = ddl_NCxh.Text.Trim();
        Session["MFCXncsl"] = ddl_NCsl.Text.Trim();
        Session["MFCXypxh"] = ddl_YPxh.Text.Trim();
        Session["MFCXypsl"] = ddl_YPsl.Text.Trim();
        // When checked, this page stays and the details load in the if_server frame inside
        // div_server_m. When unchecked, the browser is redirected to the details page.
        if (cb_serverManage.Checked)
        {
            div_server_m.Visible = true;
            if_server.Attributes.Add("src", "DetailsServer.aspx?sID=" + sID);
        }
        else
        {  //服务器详细信息页面
            Response.Redirect("DetailsServer.aspx?sID=" + sID);
        }
    }
    /// <summary>
    /// Toggles a server between 空闲 and 使用 based on the link's own text and logs each change through
    /// InsertOperate. Permission 22 is required.
    /// </summary>
    protected void lbtn_ssID_Click(object sender, EventArgs e)
    {
        //修改服务器状态
        try
        {
            //判断是否登陆状态
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            }
            //权限是否存在
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器修改权限！');", true);
                return;
            }


            string sID = ((LinkButton)sender).CommandArgument.Trim();
            string sState = ((LinkButton)sender).Text.Trim();
            if (sState == "空闲")
            {
                // The two state updates differ in their last argument: --- when marking the server
                // used and 领取 when freeing it. Freeing also calls deleteSPwd.
                op.UpdateServerState2(sID, "使用", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now, "---");
                op.InsertOperate("修改", "服务器状态", Session["aID"].ToString() + "将服务器状态修改为使用", Session["aID"].ToString(), Session["aName"].ToString());
            }
            else if (sState == "使用")
            {
                op.UpdateServerState2(sID, "空闲", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now, "领取");
                //空闲时候删除该服务器上的临时密码
                op.deleteSPwd(sID);
                op.InsertOperate("修改", "服务器状态", Session["aID"].ToString() + "将服务器状态修改为空闲", Session["aID"].ToString(), Session["aName"].ToString());
            }
            else
            {
                // This alert and the success alert below share the same type and key "click".
                // Because a second script under one key is ignored, only this message appears for
                // any other state.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('在此页面不能修改此状态！');", true);
            }

            //修改后再另页面重新加载查看修改后的结果
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器状态修改成功！');location='SearchServer.aspx'", true);
        }
        catch (Exception) { ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('修改状态出现错误！')", true); }


    }
    //脚本地方
    protected void lbtn_ba_Click(object sender, EventArgs e)
    {
        // The link's CommandArgument goes out as the sIP query parameter of the filing search
        // page.
        string sID = ((LinkButton)sender).CommandArgument.Trim();
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../NetSafeSystem/SearchBeiAnExt.aspx?sIP=" + ScriptUrlValue(sID) + "';", true);
    }
    //脚本
    protected void lbtn_ff_Click(object sender, EventArgs e)
    {
        // Same pattern as lbtn_ba_Click, for the violation search page.
        string sID = ((LinkButton)sender).CommandArgument.Trim();
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../NetSafeSystem/SearchFeiFa.aspx?sIP=" + ScriptUrlValue(sID) + "';", true);
    }
    /// <summary>
    /// URL-encodes the value first, then escapes it for a JavaScript string literal, because the
    /// result sits inside single quotes in a location= script. For example, "a b" becomes "a+b".
    /// </summary>
    private static string ScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    /// <summary>
    /// Reloads the cabinet list for the room just selected and resets the selection to 机柜.
    /// </summary>
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlCabinet();
    }
    /// <summary>
    /// By this point the pager has moved to the new page, so databind_gvServer fetches that page's
    /// row range.
    /// </summary>
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        databind_gvServer();
    }
    /// <summary>
    /// Sends the file at path as an attachment. Earlier output and headers are cleared, the name is
    /// URL-encoded as UTF-8 and the length is taken from FileInfo. Exceptions are caught and
    /// ignored, so a missing file gives no message.
    /// </summary>
    private void DownLoad(string path)//自定义下载文件的路径方法
    {
        try
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(path);//获取文件信息
            Response.Clear();//清楚此页面中曾经输出过的所有页面内容
            Response.ClearHeaders();//清除缓冲区中的所有头
            Response.Buffer = false;//指示服务器是否对响应进行缓冲处理
            Response.ContentType = "application/octet-stream";//指定内存字节流的的类型
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fi.Name, System.Text.Encoding.UTF8) + ";charset=GB2312");//google浏览器则是已UTF-8编码为准
            Response.AppendHeader("Content-Length", fi.Length.ToString());//制定长度
            Response.WriteFile(fi.FullName);//指定文件内容及长度输出
            Response.Flush();//向当前客服端发送所有缓冲输出，并使它们发送


        }
        catch
        {

        }
    }
    /// <summary>
    /// Opens VPS management for the selected row. Users with permission 22 go straight there, and
    /// others only when the row's sID appears in their selectProducts list.
    /// </summary>
    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        string sID = GridView1.DataKeys[e.NewSelectedIndex].Value.ToString();
        string sIP = ((Label)GridView1.Rows[e.NewSelectedIndex].Cells[5].FindControl("Label1")).Text.Trim();
        // Both the data-key sID and the IP from Label1 in cell 5 must be non-empty, or the row
        // cannot be managed.
        if (sID == "" || sIP == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器信息不全，不能进行管理！');", true);
            return;
        }
        if (Session["aID"] != null)
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                DataSet ds = op.selectProducts(Session["aID"].ToString());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each matching row and the denial after the loop all register under key
                    // "click". The first registration is kept, so a match leads to the redirect
                    // and no match shows the alert.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["sID"].ToString() == sID)
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../Question/Vps.aspx?sID=" + ScriptUrlValue(sID) + "&sIP=" + ScriptUrlValue(sIP) + "';", true);
                        }
                    }
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有管理此台服务器的权限！');", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有管理此台服务器的权限！');", true);
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../Question/Vps.aspx?sID=" + ScriptUrlValue(sID) + "&sIP=" + ScriptUrlValue(sIP) + "';", true);
            }

        }
        else
        {
            // Without a session the whole parent window returns to the login page.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录，或是登录超时！');parent.location='../Default.aspx';", true);
        }
    }
}
