/*
 * Lets an administrator create a product of one of three types (租赁, 托管, IP) from a form inside
 * UpdatePanel1. The first load checks the session and a CheckLimit code, then fills the template,
 * component and room dropdowns from Operation. Picking a template makes the server emit client
 * additem calls that fill seven hidden inputs with comma-separated component IDs. Those inputs are
 * the state the save step reads. btn_next_Click rechecks the session, validates the form, reuses
 * or creates a configuration for 租赁, calls the type-specific add method and reports every outcome
 * through a registered startup script.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class ProductAdmin_AddProduct : System.Web.UI.Page
{    
    /// <summary>
    /// One Operation instance serves every handler in a request, for permission checks, lookups and
    /// inserts.
    /// </summary>
    private Operation op = new Operation();
    Random r = new Random();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check, permission check and dropdown binding run only on the first request.
        // Postbacks skip them, so btn_next_Click repeats the session and permission checks itself.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // Registered against UpdatePanel1 so the same call works on full loads and partial
                // postbacks. It alerts and sends the parent frame to the login page, and the
                // return stops all dropdown binding.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                    "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
                return;
            }
            // 31 is the code passed to CheckLimit here. On failure the main frame goes back one
            // history step and nothing is bound.
            if (!op.CheckLimit(Session["aID"].ToString(),31))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                    "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
                return;
            }

            // Fills the template dropdown, the seven component dropdowns and both room dropdowns
            // before the form is shown.
            databind_ddl_BZpeizhi();
            loadconfigs();
            databind_ddlJF();
            databind_ddlJF2();            
            
            // Shows the administrator name stored in the session alongside aID.
            lbl_aName.Text = Session["aName"].ToString().Trim();
        }
    }

    /// <summary>
    /// Distributes every configuration row into one of seven component dropdowns by pTypeID. Each
    /// item shows "configType--configParam" and carries configID as its value. For example, a row
    /// with pTypeID 4, configType X, configParam Y and configID 12 becomes item "X--Y" with value
    /// 12 in ddl_CPUxh.
    /// </summary>
    protected void loadconfigs()
    {
        DataTable dt = op.loadConfigs().Tables[0];
        ListItem itm;
        foreach (DataRow dr in dt.Rows)
        {
            itm = new ListItem(dr["configType"].ToString() + "--" + dr["configParam"].ToString(), dr["configID"].ToString());
            // The cast requires pTypeID to be an int column. A row whose pTypeID falls outside 1–7
            // matches no case and is left out without error.
            switch ((int)dr["pTypeID"])
            {
                case 4:
                    ddl_CPUxh.Items.Add(itm);
                    break;
                case 7:
                    ddl_YPxh.Items.Add(itm);
                    break;
                case 5:
                    ddl_FSxh.Items.Add(itm);
                    break;
                case 3:
                    ddl_DYxh.Items.Add(itm);
                    break;
                case 6:
                    ddl_NCxh.Items.Add(itm);
                    break;
                case 2:
                    ddl_ZBxh.Items.Add(itm);
                    break;
                case 1:
                    ddl_JXxh.Items.Add(itm);
                    break;
            }
        }
    }

    /// <summary>
    /// Binds the saved configuration templates returned by op.loadConfig(0, 100), showing cfName
    /// and carrying cfID. That cfID is what ddl_sPeizhi_SelectedIndexChanged and btn_next_Click
    /// later match against.
    /// </summary>
    protected void databind_ddl_BZpeizhi()
    {
        ddl_sPeizhi.DataSource = op.loadConfig(0,100);
        ddl_sPeizhi.DataTextField = "cfName";
        ddl_sPeizhi.DataValueField = "cfID";
        ddl_sPeizhi.DataBind();
    }
    
    /// <summary>
    /// Binds the SearchJF rooms with cRoom as both text and value. ddl_cRoom supplies the room for
    /// 租赁 and 托管 products.
    /// </summary>
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();     
    }
    /// <summary>
    /// Runs a separate SearchJF query for the room list that only the IP branch of btn_next_Click
    /// reads.
    /// </summary>
    protected void databind_ddlJF2()
    {
        ddl_ipCroom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_ipCroom.DataTextField = "cRoom";
        ddl_ipCroom.DataValueField = "cRoom";
        ddl_ipCroom.DataBind();  
    }
    
    //机箱选项
    protected void databind_ddlJXxh()
    {
        ddl_JXxh.DataSource = op.SearchPeijian("机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();     
    }
    //电源选项
    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.SearchPeijian("电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();     
    }
    //主板选项
    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.SearchPeijian("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();     
    }
    //CPU选项
    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.SearchPeijian("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();     
    }
    //风扇选项
    protected void databind_ddlFSxh()
    {
        ddl_FSxh.DataSource = op.SearchPeijian("CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();     
    }
    //内存选项
    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.SearchPeijian("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();     
    }
    //硬盘选项
    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.SearchPeijian("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }

    //根据产品类型显示相应选项
    protected void ddl_pType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Chooses which form sections are visible for the selected type. 租赁 shows tuoguan, zulin
        // and IP; 托管 shows zulin and IP; IP shows IP and cRoom; any other value hides all four.
        if (ddl_pType.Text == "租赁")
        {
            cRoom.Visible = false;
            tuoguan.Visible = true;
            zulin.Visible = true;
            IP.Visible = true;
        }
        else if (ddl_pType.Text == "托管")
        {
            cRoom.Visible = false;
            tuoguan.Visible = false;
            zulin.Visible = true;
            IP.Visible = true;
        }
        else if (ddl_pType.Text == "IP")
        {
            tuoguan.Visible = false;
            zulin.Visible = false;
            IP.Visible = true;
            cRoom.Visible = true;
        }
        else
        {
            cRoom.Visible = false;
            tuoguan.Visible = false;
            zulin.Visible = false;
            IP.Visible = false;
        }
    }

    /// <summary>
    /// Turns a comma-separated list of component IDs into a chain of client additem(list, text, id,
    /// inputClientID) calls, looking up each ID through searchPartsByID. type is a configuration
    /// column name and selects the target list and hidden input. For example, ids "12,15," with
    /// type "pCPU" yields two additem('cpus',…) calls, and the trailing empty entry is skipped.
    /// </summary>
    protected string sItem(string ids, string type)
    {
        // A value without a comma, such as the numeric cfID column, returns nothing. This is how
        // the non-component columns passed in by ddl_sPeizhi_SelectedIndexChanged produce no
        // script.
        if (ids.IndexOf(',') == -1)
        {
            return ("");
        }
        string[] sAy = ids.Split(',');
        string sRet = "";
        DataSet ds;
        DataRow dr;
        for (int k = 0; k < sAy.Length; k++)
        {
            if (sAy[k] == "") continue;
            // Convert.ToInt32 throws FormatException on a non-numeric entry, and that exception is
            // not caught here. An ID with no matching row is skipped.
            ds = op.searchPartsByID(Convert.ToInt32(sAy[k]));
            if (ds.Tables[0].Rows.Count > 0)
            {
                dr = ds.Tables[0].Rows[0];
                // The encoding escapes quotes and backslashes, so database text and IDs stay
                // inside the single-quoted literals of the generated script.
                string sText = HttpUtility.JavaScriptStringEncode(dr["configType"].ToString() + "--" + dr["configParam"].ToString());
                string sId = HttpUtility.JavaScriptStringEncode(sAy[k]);
                // A column name outside these seven adds nothing to the script.
                switch (type)
                {
                    case "pBox":
                        sRet = sRet + "additem('jxs','" + sText + "','" + sId + "','" + jx_input.ClientID + "');";
                        break;
                    case "pPower":
                        sRet = sRet + "additem('dys','" + sText + "','" + sId + "','" + dy_input.ClientID + "');";
                        break;
                    case "pHD":
                        sRet = sRet + "additem('yps','" + sText + "','" + sId + "','" + yp_input.ClientID + "');";
                        break;
                    case "pMemory":
                        sRet = sRet + "additem('ncs','" + sText + "','" + sId + "','" + nc_input.ClientID + "');";
                        break;
                    case "pCPU":
                        sRet = sRet + "additem('cpus','" + sText + "','" + sId + "','" + cpu_input.ClientID + "');";
                        break;
                    case "pMainboard":
                        sRet = sRet + "additem('zbs','" + sText + "','" + sId + "','" + zb_input.ClientID + "');";
                        break;
                    case "pCPUFan":
                        sRet = sRet + "additem('fss','" + sText + "','" + sId + "','" + fs_input.ClientID + "');";
                        break;
                }
            }
        }
        return (sRet);
    }

    /// <summary>
    /// Rebuilds the component lists for the chosen template. It finds the row whose cfID equals the
    /// selected value, passes every column except cfName to sItem, and sends the joined script to
    /// the browser.
    /// </summary>
    protected void ddl_sPeizhi_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataSet ds = op.loadConfig(0, 100);
        string retStr = "";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (ddl_sPeizhi.SelectedValue == dr["cfID"].ToString())
            {
                foreach (DataColumn col in ds.Tables[0].Columns)
                {
                    if (col.ColumnName == "cfName") continue;
                    retStr += sItem(dr[col.ColumnName].ToString(), col.ColumnName);
                }
            }
        }
        // The hidden inputs are cleared on the server before the script runs, so the previous
        // template's IDs are not carried into the new selection. The additem calls receive each
        // input's ClientID to fill.
        jx_input.Value = "";
        dy_input.Value = "";
        yp_input.Value = "";
        nc_input.Value = "";
        cpu_input.Value = "";
        zb_input.Value = "";
        fs_input.Value = "";
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", retStr, true);
    }
    
    //配置链接--跳转到Configs.aspx
    protected void btn_addPeizhi_Click(object sender, EventArgs e)
    {
        Response.Redirect("./Configs.aspx");
    }

    //下一步按钮
    protected void btn_next_Click(object sender, EventArgs e)
    {
        // Rechecked here because button postbacks skip the first-load branch of Page_Load, and the
        // session may have expired since then.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(),31))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }
        //判断产品名称是否为空
        if (txt_productName.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                "click", "alert('产品名称不能为空！');", true);
            return;
        }

        // Every conversion below (prices, ddl_IP, ddl_pPriceAllot) throws on non-integer text. The
        // catch turns any such error into an alert; for example, a price of "99.5" shows
        // FormatException's message.
        try
        {
            if (ddl_pType.Text.Trim() == "租赁")
            {
                // Only the 租赁 branch saves components, so all seven hidden inputs must hold at
                // least one ID before a configuration is looked up or created.
                if (jx_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个机箱！');", true);
                    return;
                }
                if (dy_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个电源！');", true);
                    return;
                }
                if (zb_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个主板！');", true);
                    return;
                }
                if (yp_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个硬盘！');", true);
                    return;
                }
                if (nc_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个内存！');", true);
                    return;
                }
                if (cpu_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个CPU！');", true);
                    return;
                }
                if (fs_input.Value == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(),
                        "click", "alert('至少要添加1个风扇！');", true);
                    return;
                }
                
                //验证当前配置是否已在配置表存在，如果存在，则使用已存在的配置ID
                int cfID = 0;
                // The selected template's cfID is reused only when all seven stored ID strings
                // equal the hidden inputs exactly. Any difference, even "15,12" against "12,15",
                // falls through to creating a new configuration.
                if (ddl_sPeizhi.SelectedValue != "")
                {
                    DataSet ds = op.loadConfigByID(Convert.ToInt32(ddl_sPeizhi.SelectedValue));
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        if (dr["pBox"].ToString() == jx_input.Value
                            && dr["pPower"].ToString() == dy_input.Value
                            && dr["pMainboard"].ToString() == zb_input.Value
                            && dr["pMemory"].ToString() == nc_input.Value
                            && dr["pHD"].ToString() == yp_input.Value
                            && dr["pCPU"].ToString() == cpu_input.Value
                            && dr["pCPUFan"].ToString() == fs_input.Value)
                        {
                            cfID = (int)dr["cfID"];
                        }
                    }
                }

                if (cfID == 0)
                {
                    // The new configuration is named after the product and receives the
                    // administrator ID. A first element of "0" counts as success, with the new ID
                    // in the second element; any other result leaves cfID at 0.
                    string[] cfret = op.newConfig("产品:" + txt_productName.Text.Trim() + "(配置)",
                                jx_input.Value.Trim(), dy_input.Value.Trim(), zb_input.Value.Trim(),
                                cpu_input.Value.Trim(), fs_input.Value.Trim(), nc_input.Value.Trim(),
                                yp_input.Value.Trim(), Session["aID"].ToString());
                    if (cfret[0] == "0")
                    {
                        cfID = Convert.ToInt32(cfret[1]);
                    }
                }
                // cfID is still 0 only when neither reuse nor creation produced an ID, so no
                // product is inserted.
                if (cfID == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('配置出现错误!');", true);
                    return;
                }

                // A return of 0 means success. cfID is passed as a string, and cb_sj picks 上架 or
                // 下架 as the listing state.
                int ret = op.addProductRent(
                    txt_productName.Text.Trim(), "租赁",
                    (cb_sj.Checked ? "上架" : "下架"),
                    Convert.ToInt32(txt_price.Text.Trim()),
                    Convert.ToInt32(txt_PrimePrice.Text.Trim()),
                    txt_pRemarks.Text.Trim(), Session["aID"].ToString(),
                    ddl_cRoom.SelectedValue.Trim(),
                    cfID.ToString(),
                    Convert.ToInt32(ddl_IP.SelectedValue),
                    ddl_sDaikuan.SelectedValue.Trim(),
                    ddl_mHeight.SelectedValue.Trim(),
                    Convert.ToInt32(ddl_pPriceAllot.SelectedValue.Trim())
                );
                if (ret == 0)
                {
                    // On success the page reloads AddProduct.aspx, giving a fresh empty form.
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加租赁产品成功!');window.location='AddProduct.aspx'", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加租赁产品失败!');", true);
                }
            }
            else if (ddl_pType.Text.Trim() == "托管")
            {
                // 托管 products are saved without a configuration. They use the same ddl_cRoom,
                // ddl_IP, ddl_sDaikuan, ddl_mHeight and ddl_pPriceAllot values as 租赁, but no cfID.
                int ret = op.addProductT(
                    txt_productName.Text.Trim(), "托管",
                    (cb_sj.Checked ? "上架" : "下架"),
                    Convert.ToInt32(txt_price.Text.Trim()),
                    Convert.ToInt32(txt_PrimePrice.Text.Trim()),
                    txt_pRemarks.Text.Trim(), Session["aID"].ToString(),
                    ddl_cRoom.SelectedValue.Trim(),
                    Convert.ToInt32(ddl_IP.SelectedValue),
                    ddl_sDaikuan.SelectedValue.Trim(),
                    ddl_mHeight.SelectedValue.Trim(),
                    Convert.ToInt32(ddl_pPriceAllot.SelectedValue.Trim())
                   );

                if (ret == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加租赁产品成功!');window.location='AddProduct.aspx'", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加租赁产品失败!');", true);
                }
            }
            else if (ddl_pType.Text.Trim() == "IP")
            {
                // IP products take their room from ddl_ipCroom and pass neither ddl_sDaikuan nor
                // ddl_mHeight.
                int ret = op.addProductIP(
                    txt_productName.Text.Trim(), "IP",
                    (cb_sj.Checked ? "上架" : "下架"),
                    Convert.ToInt32(txt_price.Text.Trim()),
                    Convert.ToInt32(txt_PrimePrice.Text.Trim()),
                    txt_pRemarks.Text.Trim(), Session["aID"].ToString(),
                    ddl_ipCroom.SelectedValue.Trim(),
                    Convert.ToInt32(ddl_IP.SelectedValue),
                    Convert.ToInt32(ddl_pPriceAllot.SelectedValue.Trim())
                );
                if (ret == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加IP产品成功!');window.location='AddProduct.aspx'", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('添加IP产品失败!');", true);
                }
            }
            else
            {
                // Reached when the ddl_pType text matches none of the three known types.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品类型未知！');", true);
            }
        }
        catch (Exception ex)
        {
            // Single quotes in the message become double quotes, so the message cannot close the
            // alert's string literal early.
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + ex.Message.Replace("'", "\"") + "');", true);
        }
    }
}
