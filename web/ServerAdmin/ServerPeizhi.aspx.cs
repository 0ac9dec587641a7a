/*
 * Shows one server hosting request, picked by the sID query value, and lets an operator set its
 * part configuration and submit it. On first load it checks the session, fills the plan and part
 * dropdowns from op, loads the request's saved details, and then shows or hides panels based on
 * the request's tState and on whether a "type" query value is present. Memory and disk choices
 * live in list boxes as "model(count)" text, which the confirm handler parses back into totals and
 * dash-joined strings. Submitting needs permission code 27 and the state "未处理" before
 * InsertServerTrustshipPro is called.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class ServerAdmin_ServerPeizhi : System.Web.UI.Page
{
    /// <summary>
    /// Every database read and write on this page goes through this one instance, which is created
    /// again for each request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// Set only in the first-load branch of Page_Load; on postbacks this field is back to "", so
    /// postback handlers read the ID from lbl_sID.Text instead.
    /// </summary>
    private string sID = "";

    public string SID
    {
        get { return sID; }
        set { sID = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything below runs only on the first request; later postbacks rely on the controls'
        // view state.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // The script sends the browser back to the login page, and the return skips all
                // other setup.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            if (Request.QueryString["sID"] != null)
            {
                // Order matters below: setting a DropDownList's Text selects the item with that
                // value, so every dropdown is bound before databind_bzPeizhi and databind_info set
                // their Text.
                sID = Request.QueryString["sID"].ToString().Trim();           
                databind_ddl_BZpeizhi();
                databind_ddlJXxh();
                databind_ddlDYxh();
                databind_ddlZBxh();
                databind_ddlCPUxh();
                databind_ddlFSxh();
                databind_ddlNCxh();
                databind_ddlYPxh();
                // Fills the part fields from the plan first selected in ddl_sPeizhi; databind_info
                // then overwrites them with the saved usage where its lookups succeed.
                databind_bzPeizhi();
                databind_info(sID);               
            }
            else
            {
                cylatro.WebMessageBox.Show("非正常连接！");
            }
            
            // Default handler shown is the logged-in user; the processed and other-state branches
            // below replace it with the stored handler.
            lbl_jAName.Text = Session["aID"].ToString();

            // Without "type" the page is view only, so the "未处理" case hides both refuse and
            // peizhi; with "type" that case shows refuse and the confirm button and names the
            // current user as handler.
            if (Request.QueryString["type"] == null)
            {
                // lbl_sID.Text was filled by databind_info, so this check must come after that
                // call.
                if (op.SelectServerApplyBySID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["tState"].ToString().Trim() == "未处理")
                {
                    refuse.Visible = false;
                    peizhi.Visible = false;
                }
                else if (op.SelectServerApplyBySID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["tState"].ToString().Trim() == "已处理")
                {
                    refuse.Visible = false;
                    peizhi.Visible = true;
                    btn_queren.Visible = false;
                    // Without "type" the stored handler comes from aNameEnd; the "type" branch
                    // below uses aIDEnd instead.
                    lbl_jAName.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["aNameEnd"].ToString();
                }
                else
                {
                    refuse.Visible = false;
                    btn_queren.Visible = false;
                    refuseReason.Visible = true;
                    lbl_jAName.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["aNameEnd"].ToString();
                    lbl_reason.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["jReason"].ToString();
                }
            }
            else
            {
                if (op.SelectServerApplyBySID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["tState"].ToString().Trim() == "未处理")
                {
                    refuse.Visible = true;
                    peizhi.Visible = false;
                    btn_queren.Visible = true;
                    lbl_jAName.Text = Session["aID"].ToString().Trim();
                }
                else if (op.SelectServerApplyBySID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["tState"].ToString().Trim() == "已处理")
                {
                    refuse.Visible = false;
                    peizhi.Visible = true;
                    btn_queren.Visible = false;
                    lbl_jAName.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["aIDEnd"].ToString();
                }
                else
                {
                    refuse.Visible = false;
                    btn_queren.Visible = false;
                    refuseReason.Visible = true;
                    lbl_jAName.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["aIDEnd"].ToString();
                    lbl_reason.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["jReason"].ToString();
                }
            }
            
            // The pState value is shown whatever branch ran above.
            lbl_pState.Text = op.SelectServerApply(sID).Tables[0].Rows[0]["pState"].ToString();
        }
    }

    #region 绑定配置方案
    /// <summary>
    /// 绑定ddl_sPeizhi
    /// </summary>
    protected void databind_ddl_BZpeizhi()
    {
        // The plan name is both the shown text and the value, so databind_bzPeizhi can search by
        // ddl_sPeizhi.Text.
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
    }
    /// <summary>
    /// 配置方案自动绑定
    /// </summary>
    protected void ddl_sPeizhi_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Choosing another plan replaces all part choices, including the memory and disk lists,
        // with that plan's defaults.
        databind_bzPeizhi();
    }
    private void databind_bzPeizhi()
    {
        // Plan row columns: 2/3 chassis model/count, 4/5 mainboard, 6/7 power, 8/9 CPU, 10/11 fan,
        // 12/13 memory model/count, 14/15 disk model/count; each line runs the query again.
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
        // Both lists are cleared because a plan holds exactly one memory entry and one disk entry.
        lBox_nc.Items.Clear();
        lBox_yp.Items.Clear();
        // Builds the "model(count)" text that btn_queren_Click1 splits apart, e.g. model M with
        // count 2 becomes "M(2)".
        lBox_nc.Items.Add(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][12].ToString() + "(" + op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][13].ToString() + ")");
        lBox_yp.Items.Add(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][14].ToString() + "(" + op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][15].ToString() + ")");
    }
    #endregion

    #region 绑定配件型号
    /// <summary>
    /// 绑定ddl_JXxh
    /// </summary>
    protected void databind_ddlJXxh()
    {
        // Each part dropdown lists the models of one category passed to SearchPeijian, with
        // pXinghao as both text and value.
        ddl_JXxh.DataSource = op.SearchPeijian("机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_DYxh
    /// </summary>
    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.SearchPeijian("电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_ZBxh
    /// </summary>
    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.SearchPeijian("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_CPUxh
    /// </summary>
    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.SearchPeijian("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_Fsxh
    /// </summary>
    protected void databind_ddlFSxh()
    {
        ddl_FSxh.DataSource = op.SearchPeijian("CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_NCxh
    /// </summary>
    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.SearchPeijian("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }
    /// <summary>
    /// 绑定ddl_YPxh
    /// </summary>
    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.SearchPeijian("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }
    #endregion

    #region 把服务器配置信息绑定到各个控件
    /// <summary>
    /// 把服务器配置信息绑定到各个控件
    /// </summary>
    /// <param name="sID">服务器编号</param>
    private void databind_info(string sID)
    {
        // lbl_sID keeps the ID across postbacks, and both the state checks and btn_queren_Click1
        // read it.
        lbl_sID.Text = sID;

        DataSet ds_server = op.SelectServerApply(sID);
        lbl_sDaikuan.Text = ds_server.Tables[0].Rows[0]["sDaikuan"].ToString();
        // Location is shown as cRoom, cID and mID joined by "-".
        lbl_weizhi.Text = ds_server.Tables[0].Rows[0]["cRoom"].ToString() + "-" + ds_server.Tables[0].Rows[0]["cID"].ToString() + "-" + ds_server.Tables[0].Rows[0]["mID"].ToString();
        lbl_mHeight.Text = ds_server.Tables[0].Rows[0]["mHeight"].ToString();
        txt_sRemark0.Text = ds_server.Tables[0].Rows[0]["sRemark"].ToString();
        // The same remark fills two boxes; only txt_sRemark is sent on confirm.
        txt_sRemark.Text = ds_server.Tables[0].Rows[0]["sRemark"].ToString();
        lbl_rYongtu.Text = ds_server.Tables[0].Rows[0]["rUse"].ToString();
        lbl_aName.Text = ds_server.Tables[0].Rows[0]["aID"].ToString();

        DataSet ds_ip = op.SearchIPserverbySID(sID);
        // Every IP row is appended; the list is not cleared, which works because this runs only on
        // first load.
        for (int i = 0; i < ds_ip.Tables[0].Rows.Count; i++)
        {
            lBox_ip.Items.Add(ds_ip.Tables[0].Rows[i]["sIP"].ToString());
        }      

        // If any lookup here returns no row, Rows[0] throws and the empty catch stops the rest of
        // the block quietly, leaving the plan defaults in place for whatever was not yet set.
        try
        {
            DataSet ds_server0 = op.SelectServerSID(sID);
            // Column 2 of SelectServerSID is the plan name; in SearchPeijianUse rows, column 3 is
            // the model and column 4 the count.
            ddl_sPeizhi.Text = ds_server0.Tables[0].Rows[0][2].ToString();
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
            // sMAC holds newline-separated addresses in the format macList builds; Trim also drops
            // a trailing "\r", and blank pieces are skipped, so "A\n\nB" gives two items. These
            // MACs load only after every part lookup above has succeeded.
            for (int i = 0; i < ds_server.Tables[0].Rows[0]["sMAC"].ToString().Split('\n').Length; i++)
            {
                if (ds_server.Tables[0].Rows[0]["sMAC"].ToString().Split('\n')[i].Trim() != "")
                lBox_sMAC.Items.Add(ds_server.Tables[0].Rows[0]["sMAC"].ToString().Split('\n')[i].Trim());
            }          
            // Clearing removes the plan's single entries so that the saved usage replaces them.
            lBox_nc.Items.Clear();
            lBox_yp.Items.Clear();
            // Memory and disk may have several usage rows, and each becomes a "pXinghao(cNum)"
            // item.
            for (int i = 0; i < op.SearchPeijianUse(sID, "内存").Tables[0].Rows.Count; i++)
            {
                lBox_nc.Items.Add(op.SearchPeijianUse(sID, "内存").Tables[0].Rows[i]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sID, "内存").Tables[0].Rows[i]["cNum"].ToString() + ")");
            }
            for (int i = 0; i < op.SearchPeijianUse(sID, "硬盘").Tables[0].Rows.Count; i++)
            {
                lBox_yp.Items.Add(op.SearchPeijianUse(sID, "硬盘").Tables[0].Rows[i]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sID, "硬盘").Tables[0].Rows[i]["cNum"].ToString() + ")");
            }
        }
        catch
        {
        }
    }
    #endregion

    #region 托管配置
    #region 手动配置点击控制显示
    /// <summary>
    /// 点击手动配置，显示panel
    /// </summary>

    protected void btn_peizhi_Click1(object sender, EventArgs e)
    {
        // Only reveals the manual configuration panel; nothing is saved here.
        peizhi.Visible = true;
    }
    #endregion

    #region 服务器托管配置、入库申请
    /// <summary>
    /// 服务器托管配置、入库申请
    /// </summary>  
    protected void btn_queren_Click1(object sender, EventArgs e)
    {
        // Checked again because a postback can arrive after the session has timed out.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            // CheckLimit is asked for permission code 27 for the logged-in user; if it fails, the
            // browser is sent back in history.
            if (op.CheckLimit(Session["aID"].ToString(), 27))
            {
                #region macList转字符串
                // Items are joined with "\n" and no trailing separator, e.g. A,B,C becomes
                // "A\nB\nC"; an empty list gives "".
                string macList = "";
                for (int j = 0; j < lBox_sMAC.Items.Count; j++)
                {
                    if (j == lBox_sMAC.Items.Count - 1)
                    {
                        macList += lBox_sMAC.Items[j].Text.Trim();
                    }
                    else
                    {
                        macList += lBox_sMAC.Items[j].Text.Trim() + "\n";
                    }
                }
                #endregion

                // These are the plan's own memory and disk model and count (columns 12 to 15);
                // Convert.ToInt32 throws on text that is not a number.
                string bIDnc = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][12].ToString();
                int bZslnc = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][13].ToString());
                string bIDyp = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][14].ToString();
                int bZslyp = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][15].ToString());
                //申请的方案
                DataSet ds_server = op.SelectServerSID(lbl_sID.Text.Trim());

                #region 总的内存和硬盘大小
                // Plan totals use column 6 of the part row as the size of one unit times the plan
                // count, e.g. size 8 times count 2 gives 16.
                int bServerMemory = Convert.ToInt32(op.SelectPJxh("内存", bIDnc).Tables[0].Rows[0][6].ToString()) * bZslnc;
                int bServerDisk = Convert.ToInt32(op.SelectPJxh("硬盘", bIDyp).Tables[0].Rows[0][6].ToString()) * bZslyp;
                int mServerMemory = 0;
                int mServerDisk = 0;
                // Actual totals add size times count for each list item: "X(4)" with size 16 adds
                // 64. An item without "(" makes Split(...)[1] throw.
                for (int i = 0; i < lBox_nc.Items.Count; i++)
                {
                    if (i == lBox_nc.Items.Count - 1)
                    {
                        mServerMemory = mServerMemory + Convert.ToInt32(op.SelectPJxh("内存", lBox_nc.Items[i].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_nc.Items[i].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }
                    else
                    {
                        mServerMemory = mServerMemory + Convert.ToInt32(op.SelectPJxh("内存", lBox_nc.Items[i].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_nc.Items[i].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }
                }
                for (int j = 0; j < lBox_yp.Items.Count; j++)
                {
                    if (j == lBox_yp.Items.Count - 1)
                    {
                        mServerDisk = mServerDisk + Convert.ToInt32(op.SelectPJxh("硬盘", lBox_yp.Items[j].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_yp.Items[j].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }
                    else
                    {
                        mServerDisk = mServerDisk + Convert.ToInt32(op.SelectPJxh("硬盘", lBox_yp.Items[j].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_yp.Items[j].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }
                }
                #endregion

                string jxxh = ddl_JXxh.Text.Trim();
                // Each count must be a whole number, or the handler throws before anything is
                // written.
                int jxsl = Convert.ToInt32(ddl_JXsl.Text.Trim());
                string dyxh = ddl_DYxh.Text.Trim();
                int dysl = Convert.ToInt32(ddl_DYsl.Text.Trim());
                string zbxh = ddl_ZBxh.Text.Trim();
                int zbsl = Convert.ToInt32(ddl_ZBsl.Text.Trim());
                string cpuxh = ddl_CPUxh.Text.Trim();
                int cpusl = Convert.ToInt32(ddl_CPUsl.Text.Trim());
                string fsxh = ddl_FSxh.Text.Trim();
                int fssl = Convert.ToInt32(ddl_FSsl.Text.Trim());

                string pXinghao = "";
                string pNum = "";
                // Memory models and counts are joined with "-" in the same order, e.g.
                // "A(2)","B(4)" gives pXinghao "A-B" and pNum "2-4".
                for (int i = 0; i < lBox_nc.Items.Count; i++)
                {
                    if (i == lBox_nc.Items.Count - 1)
                    {
                        pXinghao = pXinghao + lBox_nc.Items[i].Text.Split('(')[0].Trim();
                        pNum = pNum + lBox_nc.Items[i].Text.Split('(')[1].Split(')')[0].Trim();
                    }
                    else
                    {
                        pXinghao = pXinghao + lBox_nc.Items[i].Text.Split('(')[0].Trim() + "-";
                        pNum = pNum + lBox_nc.Items[i].Text.Split('(')[1].Split(')')[0].Trim() + "-";
                    }
                }

                string pXinghao2 = "";
                string pNum2 = "";
                // Disks are joined the same way into pXinghao2 and pNum2.
                for (int i = 0; i < lBox_yp.Items.Count; i++)
                {
                    if (i == lBox_yp.Items.Count - 1)
                    {
                        pXinghao2 = pXinghao2 + lBox_yp.Items[i].Text.Split('(')[0].Trim();
                        pNum2 = pNum2 + lBox_yp.Items[i].Text.Split('(')[1].Split(')')[0].Trim();
                    }
                    else
                    {
                        pXinghao2 = pXinghao2 + lBox_yp.Items[i].Text.Split('(')[0].Trim() + "-";
                        pNum2 = pNum2 + lBox_yp.Items[i].Text.Split('(')[1].Split(')')[0].Trim() + "-";
                    }
                }



                // The state is checked again at submit time, so a request already handled cannot
                // be configured a second time.
                if (op.SelectServerApplyBySID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["tState"].ToString().Trim() == "未处理")
                {
                    // A return value above zero counts as success; Session["aName"] must also be
                    // set, or ToString throws.
                    if (op.InsertServerTrustshipPro(lbl_sID.Text.Trim(), ddl_sPeizhi.Text.Trim(), macList, txt_sRemark.Text.Trim(), jxxh, jxsl, zbxh, zbsl, dyxh, dysl, cpuxh, cpusl, fsxh, fssl, pXinghao, pNum, pXinghao2, pNum2, mServerMemory, bServerMemory, mServerDisk, bServerDisk, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                    {
                        // After the alert, the browser goes to TrustshipApply.aspx.
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器配置成功！');location='TrustshipApply.aspx'", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器配置失败！');", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该服务器已被处理过，不能进行二次操作！');", true);
                }

               
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器托管配置权限！');parent.mainFrame.history.go(-1);", true);
            }
        }
    }
    #endregion
    #endregion

    #region 返回
    /// <summary>
    /// 返回列表
    /// </summary> 
    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        // Steps back in the history of the parent's mainFrame instead of loading a fixed page.
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "parent.mainFrame.history.go(-1);", true);
    }
    #endregion

    #region 选择配件的型号和数量
    /// <summary>
    /// 内存删除插入
    /// </summary>
    protected void iBtn_ncRemove_Click(object sender, ImageClickEventArgs e)
    {
        // The remove button does two jobs: if the insert panel is open it only closes it;
        // otherwise it removes the selected memory item.
        if (ncInsert.Visible)
        {
            ncInsert.Visible = false;
        }
        else
        {
            if (lBox_nc.SelectedItem != null)
            {
                lBox_nc.Items.Remove(lBox_nc.SelectedItem);
            }
        }
    }
    /// <summary>
    /// The first click opens the insert panel, and later clicks add "model(count)"; the count is
    /// not checked here, so bad input only fails when confirming.
    /// </summary>
    protected void iBtn_ncInsert_Click(object sender, ImageClickEventArgs e)
    {
        if (!ncInsert.Visible)
        {
            ncInsert.Visible = true;
        }
        else
        {
            if (ddl_NCxh.Text.Trim() != "")
            {
                lBox_nc.Items.Add(ddl_NCxh.Text.Trim() + "(" + ddl_NCsl.Text.Trim()+")");
            }
        }
    }
    /// <summary>
    /// 硬盘删除插入
    /// </summary>
    protected void iBtn_ypRemove_Click(object sender, ImageClickEventArgs e)
    {
        // Same two-job behaviour as the memory remove button, for disks.
        if (ypInsert.Visible)
        {
            ypInsert.Visible = false;
        }
        else
        {
            if (lBox_yp.SelectedItem != null)
            {
                lBox_yp.Items.Remove(lBox_yp.SelectedItem);
            }
        }
    }
    /// <summary>
    /// Same open-then-add behaviour as memory, for disks.
    /// </summary>
    protected void iBtn_ypInsert_Click(object sender, ImageClickEventArgs e)
    {
        if (!ypInsert.Visible)
        {
            ypInsert.Visible = true;
        }
        else
        {
            if (ddl_YPxh.Text.Trim() != "")
            {
                lBox_yp.Items.Add(ddl_YPxh.Text.Trim() + "(" + ddl_YPsl.Text.Trim() + ")");
            }
        }
    }
    #endregion

    #region MAC地址格式检验
    /// <summary>
    /// 检验MAC地址格式
    /// </summary>
    private bool checkMac(string value)
    {
        // Six pairs of uppercase hex digits joined by dashes; the pattern has no anchors, so
        // IsMatch is also true when the pattern only appears inside longer text, and lowercase
        // letters fail.
        string regex = @"[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]";
        if (System.Text.RegularExpressions.Regex.IsMatch(value, regex))
            {
                return true;
            }
            return false;
    }
     #endregion

    #region MAC地址删除插入
    protected void iBtn_macRemove_Click(object sender, ImageClickEventArgs e)
    {
        // Does nothing when no MAC is selected.
        if (lBox_sMAC.SelectedItem != null)
        {
            lBox_sMAC.Items.Remove(lBox_sMAC.SelectedItem);
        }
    }
    protected void iBtn_macInsert_Click(object sender, ImageClickEventArgs e)
    {
        // Only text that passes checkMac is added; duplicates are not checked.
        if (checkMac(txt_sMac.Text.Trim()) == false)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('MAC地址格式错误！');", true);
        }
        else
        {
            lBox_sMAC.Items.Add(txt_sMac.Text.Trim());
        }
    }
    protected void lBox_sMAC_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Copies the selected MAC into the text box so it can be edited and added again.
        txt_sMac.Text = lBox_sMAC.SelectedItem.Text.Trim();
    }
    #endregion


    protected void btn_insertPeizhi_Click(object sender, EventArgs e)
    {
        // Leaves this page for InsertPeizhi.aspx, and Response.Redirect ends this response.
        Response.Redirect("InsertPeizhi.aspx");
    }
}
