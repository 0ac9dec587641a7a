/*
 * Admin page that adds a product record. On first load it checks the session and the CheckLimit
 * permission, then fills the standard-configuration, component-model and machine-room drop-down
 * lists from op. Choosing a product type changes which input panels are visible. Choosing a
 * standard configuration copies its stored component models and quantities into the lists. The
 * next button repeats the session and permission checks, normalizes the price period, and calls
 * op.InsertProduct with a field set that depends on the type; only the 租赁 type also calls
 * op.insertApendPro after a successful insert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_ProductAdmin_InsertProduct :System.Web.UI.Page
{
    /// <summary>
    /// Data-access object used by every handler on this page; each request builds a new page
    /// instance, so each request gets its own Operation.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and list bindings run only on the first request; postbacks skip this block, so
        // handlers see the user's current selections rather than freshly rebound lists.
        if (!IsPostBack)
        {
            // A missing aID is treated as an expired login: the script alerts and sends the parent
            // frame back to the login page, and nothing is bound.
            if (Session["aID"] == null)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
                return;
            }
            // Permission test with code 31 for the current admin id; on failure the script steps
            // the mainFrame frame back one history entry.
            if (!op.CheckLimit(Session["aID"].ToString(), 31))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
                return;
            }
            //先绑定下拉菜单
            databind_ddl_BZpeizhi();
            // Every component list binds pXinghao as both text and value, so a model string read
            // back from a standard configuration can be selected just by setting Text.
            databind_ddlJXxh();
            databind_ddlDYxh();
            databind_ddlZBxh();
            databind_ddlCPUxh();
            databind_ddlFSxh();
            databind_ddlNCxh();
            databind_ddlYPxh();
            // ddl_cRoom and ddl_ipCroom are filled from separate calls to SearchJF; btn_next_Click
            // reads the first for the 租赁 and 托管 types and the second for the IP type.
            databind_ddlJF();
            databind_ddlJF2();
            // Shows the admin name stored in the session next to aID.
            lbl_aName.Text = Session["aName"].ToString().Trim();
        }

    }

    /// <summary>
    /// Uses SearchBZpeizhi with no argument to list every standard configuration; the bPeizhi name
    /// is both text and value and is passed to SearchBZpeizhi(string) when one is selected.
    /// </summary>
    protected void databind_ddl_BZpeizhi()
    {
        DataSet ds = new DataSet();
        ds = op.SearchBZpeizhi();
        ddl_sPeizhi.DataSource = ds.Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
    }
    protected void databind_ddlJF()
    {
        DataSet ds = new DataSet();
        ds = op.SearchJF();
        ddl_cRoom.DataSource = ds.Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    protected void databind_ddlJF2()
    {
        DataSet ds = new DataSet();
        ds = op.SearchJF();
        ddl_ipCroom.DataSource = ds.Tables[0].DefaultView;
        ddl_ipCroom.DataTextField = "cRoom";
        ddl_ipCroom.DataValueField = "cRoom";
        ddl_ipCroom.DataBind();
    }
    protected void databind_ddlJXxh()
    {
        DataSet ds = new DataSet();
        // Each component list calls SearchPeijian with its category string and binds only the
        // first table of the returned DataSet.
        ds = op.SearchPeijian("机箱");
        ddl_JXxh.DataSource = ds.Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }
    protected void databind_ddlDYxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("电源");
        ddl_DYxh.DataSource = ds.Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }
    protected void databind_ddlZBxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("主板");
        ddl_ZBxh.DataSource = ds.Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();

    }
    protected void databind_ddlCPUxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("CPU");
        ddl_CPUxh.DataSource = ds.Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }
    protected void databind_ddlFSxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("CPU散热风扇");
        ddl_FSxh.DataSource = ds.Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }
    protected void databind_ddlNCxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("内存");
        ddl_NCxh.DataSource = ds.Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }
    protected void databind_ddlYPxh()
    {
        DataSet ds = new DataSet();
        ds = op.SearchPeijian("硬盘");
        ddl_YPxh.DataSource = ds.Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }
    //选择产品性质时触发
    protected void ddl_pType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Visibility per type: 租赁 shows tuoguan, zulin, IP and yuming; 托管 also hides tuoguan; IP
        // shows only IP and cRoom; any other value shows only yuming. cRoom stays hidden except
        // for IP.
        if (ddl_pType.Text == "租赁")
        {
            cRoom.Visible = false;
            tuoguan.Visible = true;
            zulin.Visible = true;
            IP.Visible = true;
            yuming.Visible = true;
        }
        else if (ddl_pType.Text == "托管")
        {
            cRoom.Visible = false;
            tuoguan.Visible = false;
            zulin.Visible = true;
            IP.Visible = true;
            yuming.Visible = true;
        }
        else if (ddl_pType.Text=="IP")
        {
            tuoguan.Visible = false;
            zulin.Visible = false;
            IP.Visible = true;
            cRoom.Visible = true;
            yuming.Visible = false;

        }else
        {
            cRoom.Visible = false;
            tuoguan.Visible = false;
            zulin.Visible = false;
            IP.Visible = false;
            yuming.Visible = true;
        }
    }
    /// <summary>
    /// Copies the chosen configuration into the lists by column position in the first row, model
    /// then quantity: 2–3 ddl_JXxh/ddl_JXsl, 4–5 ddl_ZBxh/ddl_ZBsl, 6–7 ddl_DYxh/ddl_DYsl, 8–9 CPU,
    /// 10–11 FS, 12–13 NC, 14–15 YP. The statements set DY before ZB although ZB's columns come
    /// first. Rows[0] needs a matching row, and each value must match an existing item in its list.
    /// </summary>
    protected void ddl_sPeizhi_SelectedIndexChanged(object sender, EventArgs e)
    {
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


    /// <summary>
    /// Leaves this page for the InsertPeizhi page under ServerAdmin so a new standard configuration
    /// can be defined; unsaved input here is dropped.
    /// </summary>
    protected void btn_addPeizhi_Click(object sender, EventArgs e)
    {
        Response.Redirect("../ServerAdmin/InsertPeizhi.aspx");
    }

    //产品添加
    protected void btn_next_Click(object sender, EventArgs e)
    {
        // Postbacks skip the checks in Page_Load, so the session and permission tests are repeated
        // here before anything is written.
        if (Session["aID"] == null)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
            return;
        }
        if (!op.CheckLimit(Session["aID"].ToString(), 31))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有产品管理权限！');parent.mainFrame.history.go(-1)", true);
            return;
        }

        // Only the name is checked up front; price or quantity text that int.Parse rejects throws
        // inside the try, and the catch shows that message.
        if (txt_productName.Text.Trim() == "")
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品名称不能为空！');", true);
            return;
        }
        try
        {
            string priceAllot = "";
            // Normalizes the billing period: "1年" is stored as "12个月", "半年" as "6个月", and any
            // other choice passes through as its trimmed text.
            if (ddl_pPriceAllot.Text == "1年")
            {
                priceAllot = "12个月";
            }
            else if (ddl_pPriceAllot.Text == "半年")
            {
                priceAllot = "6个月";
            }
            else
            {
                priceAllot = ddl_pPriceAllot.Text.Trim();
            }
            if (ddl_pType.Text.Trim() == "租赁")
            {
                // 租赁 sends every component model with its quantity parsed as int, then the
                // ddl_cRoom, ddl_sDaikuan, ddl_mHeight, ddl_IP and ddl_yuming values and the
                // session's admin id and name. A result above zero counts as success, and only
                // then is insertApendPro called, with the prices passed as their raw text.
                if (op.InsertProduct(txt_productName.Text.Trim(), int.Parse(txt_price.Text.Trim()), int.Parse(txt_PrimePrice.Text.Trim()), priceAllot, txt_pRemarks.Text.Trim(), ddl_pType.Text.Trim(),
                    ddl_sPeizhi.Text.Trim(), ddl_JXxh.Text.Trim(), int.Parse(ddl_JXsl.Text.Trim()), ddl_DYxh.Text.Trim(), int.Parse(ddl_DYsl.Text.Trim()),
                    ddl_ZBxh.Text.Trim(), int.Parse(ddl_ZBsl.Text.Trim()), ddl_CPUxh.Text.Trim(), int.Parse(ddl_CPUsl.Text.Trim()), ddl_FSxh.Text.Trim(), int.Parse(ddl_FSsl.Text.Trim()),
                    ddl_NCxh.Text.Trim(), int.Parse(ddl_NCsl.Text.Trim()), ddl_YPxh.Text.Trim(), int.Parse(ddl_YPsl.Text.Trim()),
                    ddl_cRoom.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_mHeight.Text.Trim(), ddl_IP.Text.Trim(), ddl_yuming.Text.Trim(),Session["aID"].ToString(),Session["aName"].ToString()) > 0)
                {
                    //提前续费添加
                    op.insertApendPro(txt_productName.Text.Trim(),txt_price.Text.Trim(),txt_PrimePrice.Text.Trim(),priceAllot,Session["aID"].ToString(),Session["aName"].ToString());

                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加成功！');location='SearchProduct.aspx'", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加失败！');", true);
                }
            }
            else if (ddl_pType.Text.Trim() == "托管")
            {
                // 托管 keeps the same argument order but sends empty strings and zero quantities for
                // every component slot, while still passing the room, ddl_sDaikuan, ddl_mHeight,
                // IP and domain values.
                if (op.InsertProduct(txt_productName.Text.Trim(), int.Parse(txt_price.Text.Trim()), int.Parse(txt_PrimePrice.Text.Trim()), priceAllot, txt_pRemarks.Text.Trim(), ddl_pType.Text.Trim(),
                "", "", 0, "", 0,
                "", 0, "", 0, "", 0,
                "", 0, "", 0,
                ddl_cRoom.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_mHeight.Text.Trim(), ddl_IP.Text.Trim(), ddl_yuming.Text.Trim(),Session["aID"].ToString(),Session["aName"].ToString()) > 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加成功！');location='SearchProduct.aspx'", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加失败！');", true);
                }
            }
            else if(ddl_pType.Text.Trim()=="IP")
            {
                // An IP product with the "0个" choice is rejected before any database call.
                if (ddl_IP.Text.Trim() == "0个")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('IP个数不能为0！');", true);
                    return;
                }
                // IP products take their room from ddl_ipCroom instead of ddl_cRoom and leave
                // every field blank except the room and the IP count.
                if (op.InsertProduct(txt_productName.Text.Trim(), int.Parse(txt_price.Text.Trim()), int.Parse(txt_PrimePrice.Text.Trim()), priceAllot, txt_pRemarks.Text.Trim(), ddl_pType.Text.Trim(),
                "", "", 0, "", 0,
                "", 0, "", 0, "", 0,
                "", 0, "", 0,
                ddl_ipCroom.Text.Trim(), "", "", ddl_IP.Text.Trim(), "",Session["aID"].ToString(),Session["aName"].ToString()) > 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加成功！');location='SearchProduct.aspx'", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加失败！');", true);
                }
            }
            else
            {
                // Any other type stores only name, prices, period, remarks, type and the
                // ddl_yuming value, with all component, room and IP fields blank.
                if (op.InsertProduct(txt_productName.Text.Trim(), int.Parse(txt_price.Text.Trim()), int.Parse(txt_PrimePrice.Text.Trim()), priceAllot, txt_pRemarks.Text.Trim(), ddl_pType.Text.Trim(),
                "", "", 0, "", 0,
                "", 0, "", 0, "", 0,
                "", 0, "", 0,
                "", "", "", "", ddl_yuming.Text.Trim(),Session["aID"].ToString(),Session["aName"].ToString()) > 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加成功！');location='SearchProduct.aspx'", true);
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('产品添加失败！');", true);
                }
            }
                       

        }
        catch (Exception ex)
        {
            // If the session has been lost, the timeout redirect replaces the error; otherwise
            // ex.Message is inserted into the alert script.
            if (Session["aID"] == null)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
                return;
            }

            System.Web.UI.ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + ex.Message + "');", true);
        }

    }

}
