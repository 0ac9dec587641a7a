/*
 * Displays one server trust application, named by sID in the query string, in read-only labels and
 * preset lists. After the session and right-26 checks, Page_Load fills every list from the
 * standard configurations and the parts tables, then databind_info reads the application, its IPs
 * and its recorded parts and selects the matching items. Choosing a standard configuration refills
 * the part controls from that configuration's row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_showMyApplyDetails : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (this.Session["aID"] == null)
            {
                this.Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                // Response.End stops the request, so no query runs without a session.
                this.Response.End();
            }
            else
            {
                //判断权限
                if (!op.CheckLimit(this.Session["aID"].ToString(), 26))
                {
                    this.Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
                    this.Response.End();
                }
            }

            if (Request.QueryString["sID"] != null)//表单有跳转参数
            {
                String sID = Request.QueryString["sID"].ToString().Trim();
                // The lists are bound before databind_info because setting a list control's Text
                // selects the item with that value, and the items must already exist.
                databind_ddl_BZpeizhi();//绑定配置单下拉

                databind_ddlJXxh();//绑定机箱型号下拉
                databind_ddlDYxh();//绑定电源型号下拉
                databind_ddlZBxh();//绑定主板型号下拉
                databind_ddlCPUxh();//绑定cpu型号下拉
                databind_ddlFSxh();//绑定风扇型号下拉
                databind_ddlNCxh();//绑定内存型号下拉
                databind_ddlYPxh();//绑定硬盘型号下拉

                databind_info(sID);
            }
            else
            {
                // Without sID only a message box is shown and nothing is loaded.
                cylatro.WebMessageBox.Show("非正常连接！");
            }
        }

    }

    protected void databind_ddl_BZpeizhi()
    {
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;//绑定类别下拉框
        // Text and value are the same column, so selecting by Text later matches on the
        // configuration name.
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();

    }
    protected void databind_ddlJXxh()
    {
        ddl_JXxh.DataSource = op.SearchPeijian("机箱").Tables[0].DefaultView;//绑定机箱型号下拉框
        // Each parts list is filtered by its type name and uses pXinghao as both text and value.
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }
    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.SearchPeijian("电源").Tables[0].DefaultView;//绑定电源型号下拉框
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }
    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.SearchPeijian("主板").Tables[0].DefaultView;//绑定主板型号下拉框
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
    }
    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.SearchPeijian("CPU").Tables[0].DefaultView;//绑定CPU型号下拉框
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }
    protected void databind_ddlFSxh()
    {
        ddl_FSxh.DataSource = op.SearchPeijian("CPU散热风扇").Tables[0].DefaultView;//绑定风扇型号下拉框
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }
    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.SearchPeijian("内存").Tables[0].DefaultView;//绑定内存型号下拉框
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }
    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.SearchPeijian("硬盘").Tables[0].DefaultView;//绑定硬盘型号下拉框
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }

    /// <summary>
    /// 加载数据库中服务器的信息
    /// </summary>
    /// <param name="sID"></param>
    private void databind_info(string sID)//数据库中配置项
    {
        lbl_sID.Text = sID;
        // Every label reads the first row, so an sID with no application row throws from Rows[0].
        DataSet TrustDS = op.SelectServerApply(sID);//托管申请项
        lbl_sDaikuan.Text = TrustDS.Tables[0].Rows[0]["sDaikuan"].ToString();//托管申请代管时间
        // The position joins cRoom, cID and mID with dashes, so 2, 5 and 10 show as 2-5-10.
        lbl_weizhi.Text = TrustDS.Tables[0].Rows[0]["cRoom"].ToString() + "-" + TrustDS.Tables[0].Rows[0]["cID"].ToString() + "-" + TrustDS.Tables[0].Rows[0]["mID"].ToString();//托管申请位置
        lbl_mHeight.Text = TrustDS.Tables[0].Rows[0]["mHeight"].ToString();//托管申请高度
        lbl_pState.Text = TrustDS.Tables[0].Rows[0]["pState"].ToString();
        // The text box shows jReason for 已拒绝 and sRemark otherwise; only states other than 未处理 and
        // 已拒绝 make peizhi visible.
        if (lbl_pState.Text == "未处理")
        {
            txt_sRemark0.Text = TrustDS.Tables[0].Rows[0]["sRemark"].ToString();//托管申请描述
        }
        else if (lbl_pState.Text == "已拒绝")
        {
            txt_sRemark0.Text = TrustDS.Tables[0].Rows[0]["jReason"].ToString();//托管申请被拒绝原因
        }
        else
        {
            txt_sRemark0.Text = TrustDS.Tables[0].Rows[0]["sRemark"].ToString();//托管申请描述
            peizhi.Visible = true;
        }
        lbl_jAName.Text = TrustDS.Tables[0].Rows[0]["aNameEnd"].ToString();//管理员


        lbl_rYongtu.Text = TrustDS.Tables[0].Rows[0]["rUse"].ToString();              //用途
        DataSet ipDS = op.SearchIPserverbySID(sID);
        //绑定IP的DataBind
        for (int i = 0; i < ipDS.Tables[0].Rows.Count; i++)
        {
            // Items are appended without clearing, and this method runs only on the first load.
            lBox_ip.Items.Add(ipDS.Tables[0].Rows[i]["sIP"].ToString());
        }
        //配置相关
        try
        {
            DataSet serverDS = op.SelectServerSID(sID);
            // Column 2 of the server row is the configuration name selected in ddl_sPeizhi.
            ddl_sPeizhi.Text = serverDS.Tables[0].Rows[0][2].ToString();

            // For each part type, column 3 of the usage row fills the xh control and column 4 the
            // sl control, each from its own query. A missing row or a value not in the list
            // throws, and the empty catch below stops at that point, leaving later controls as
            // bound.
            ddl_JXxh.Text = op.SearchPeijianUse(sID, "机箱").Tables[0].Rows[0][3].ToString();
            ddl_JXsl.Text = op.SearchPeijianUse(sID, "机箱").Tables[0].Rows[0][4].ToString();

            ddl_DYxh.Text = op.SearchPeijianUse(sID, "电源").Tables[0].Rows[0][3].ToString();
            ddl_DYsl.Text = op.SearchPeijianUse(sID, "电源").Tables[0].Rows[0][4].ToString();

            ddl_ZBxh.Text = op.SearchPeijianUse(sID, "主板").Tables[0].Rows[0][3].ToString();
            ddl_ZBsl.Text = op.SearchPeijianUse(sID, "主板").Tables[0].Rows[0][4].ToString();

            ddl_CPUxh.Text = op.SearchPeijianUse(sID, "CPU").Tables[0].Rows[0][3].ToString();
            ddl_CPUsl.Text = op.SearchPeijianUse(sID, "CPU").Tables[0].Rows[0][4].ToString();

            ddl_FSxh.Text = op.SearchPeijianUse(sID, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
            ddl_FSsl.Text = op.SearchPeijianUse(sID, "CPU散热风扇").Tables[0].Rows[0][4].ToString();

            ddl_NCxh.Text = op.SearchPeijianUse(sID, "内存").Tables[0].Rows[0][3].ToString();
            ddl_NCsl.Text = op.SearchPeijianUse(sID, "内存").Tables[0].Rows[0][4].ToString();

            ddl_YPxh.Text = op.SearchPeijianUse(sID, "硬盘").Tables[0].Rows[0][3].ToString();
            ddl_YPsl.Text = op.SearchPeijianUse(sID, "硬盘").Tables[0].Rows[0][4].ToString();
        }
        catch
        { }
    }




    /// <summary>
    /// 根据配置情况绑定配件数据库信息
    /// </summary>
    protected void ddl_sPeizhi_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Columns of the chosen configuration row go in pairs: ddl_JXxh and ddl_JXsl take 2 and 3,
        // ddl_ZBxh and ddl_ZBsl 4 and 5, ddl_DYxh and ddl_DYsl 6 and 7, then the CPU, FS, NC and
        // YP pairs 8 to 15. There is no catch here, so a missing row or an unknown value raises an
        // unhandled exception.
        ddl_JXxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][2].ToString();
        ddl_JXsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][3].ToString();

        ddl_DYxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][6].ToString();
        ddl_DYsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][7].ToString();

        ddl_ZBxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][4].ToString();
        ddl_ZBsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][5].ToString();

        ddl_CPUxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][8].ToString();
        ddl_CPUsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][9].ToString();

        ddl_FSxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][10].ToString();
        ddl_FSsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][11].ToString();

        ddl_NCxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][12].ToString();
        ddl_NCsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][13].ToString();

        ddl_YPxh.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][14].ToString();
        ddl_YPsl.Text = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][15].ToString();
    }

    //返回
    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        // The script steps mainFrame back two history entries rather than one.
        Response.Write("<script>parent.mainFrame.history.go(-2);</script>");
    }
}
