/*
 * Records stock-in or stock-out movements for up to seven kinds of PC parts in one chosen room. On
 * first load it checks the session login and permission code 6 through Operation. It then fills
 * the room list and one model list per part type, each bound with display as text and configID as
 * value. The register button repeats the login check and makes two passes over the ticked part
 * check boxes. The first pass validates and stops at the first problem without writing anything;
 * the second calls storage once per ticked part and gathers per-part success and failure text.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;

public partial class KuCunAdmin_StockManage : System.Web.UI.Page
{
    /// <summary>
    /// One Operation instance per page object; every lookup, permission check and storage write on
    /// this page goes through it.
    /// </summary>
    cylatro.Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Login and permission are checked here only on the first GET; on postbacks
        // btn_dengji_Click repeats the checks before writing.
        if (!Page.IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                // Ends the response so nothing below, including the list binding, runs once the
                // alert script has been sent.
                Response.End();
            }
            else
            {
                // A false result from CheckLimit for code 6 is treated as lacking the add-stock
                // permission named in the alert; the script then sends the frame back one page.
                if (!op.CheckLimit(Session["aID"].ToString(), 6))
                {
                    Response.Write("<script>alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);</script>");
                    Response.End();
                }
            }
            // Lists are bound only on the first load; on postback they keep their items and
            // selection from view state, which the register handler reads.
            databind_ddlJF();

            databind_ddlJXxh();
            databind_ddlZBxh();
            databind_ddlDYxh();
            databind_ddlCPUxh();
            databind_ddlFSxh();
            databind_ddlNCxh();
            databind_ddlYPxh();
        }

    }
    /// <summary>
    /// Uses cRoom as both text and value, so the room name itself is what later goes to
    /// searchParts, selectCountParts and storage.
    /// </summary>
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    /// <summary>
    /// 绑定机箱型号
    /// </summary>
    protected void databind_ddlJXxh()
    {
        // Each part list shows display and carries configID as value; the register handler
        // converts SelectedValue to int, so configID must be numeric or the operation fails in the
        // catch.
        ddl_JXxh.DataSource = op.selectPartsByType("机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField ="display";
        ddl_JXxh.DataValueField = "configID";
        ddl_JXxh.DataBind();

    }
    /// <summary>
    /// 绑定类别为主板的型号
    /// </summary>
    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.selectPartsByType("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "display";
        ddl_ZBxh.DataValueField = "configID";
        ddl_ZBxh.DataBind();
    }
    /// <summary>
    /// 绑定类别为电源的型号
    /// </summary>
    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.selectPartsByType("电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "display";
        ddl_DYxh.DataValueField = "configID";
        ddl_DYxh.DataBind();
    }
    /// <summary>
    /// 绑定类别为CPU的型号
    /// </summary>
    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.selectPartsByType("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "display";
        ddl_CPUxh.DataValueField = "configID";
        ddl_CPUxh.DataBind();


    }
    /// <summary>
    /// 绑定类别为风扇的型号
    /// </summary>
    protected void databind_ddlFSxh()
    {
        // Fan models are filtered by this full type text, so it must match the stored part type
        // exactly.
        ddl_FSxh.DataSource = op.selectPartsByType("CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "display";
        ddl_FSxh.DataValueField = "configID";
        ddl_FSxh.DataBind();

    }
    /// <summary>
    /// 绑定内存型号
    /// </summary>
    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.selectPartsByType("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "display";
        ddl_NCxh.DataValueField = "configID";
        ddl_NCxh.DataBind();
    }
    /// <summary>
    /// 绑定硬盘型号
    /// </summary>
    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.selectPartsByType("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "display";
        ddl_YPxh.DataValueField = "configID";
        ddl_YPxh.DataBind();



    }
    /// <summary>
    /// 登记
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_dengji_Click(object sender, EventArgs e)
    {
        // The session may have expired between page load and this postback, so login and
        // permission are checked again; return instead of Response.End lets the page still render
        // after the alert.
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>"); return;
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 6))
            {
                Response.Write("<script>alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);</script>"); return;
            }
        }
        // bl is true for stock-in and false for stock-out; sl carries the same choice as the text
        // passed to storage and shown in every message. Any state other than the in button checked
        // counts as stock-out.
        bool bl = false;
        string sl = "";
        if (rrbtn_ruku.Checked == true)
        {
            bl = true;
            sl = "入库";
        }
        else
        {
            bl = false;
            sl = "出库";
        }
        #region 判断
        // Validation pass: every ticked part is checked before any write, so a failure here leaves
        // stock untouched. Any exception, such as a non-numeric quantity or configID, lands in the
        // catch below and reports the whole operation as failed.
        try
        {
            // At least one part check box must be ticked; otherwise there is nothing to register.
            if (cBox_JX.Checked == false && cBox_DY.Checked == false && cBox_ZB.Checked == false && cBox_DY.Checked == false && cBox_CPU.Checked == false && cBox_FS.Checked == false && cBox_NC.Checked == false && cBox_YP.Checked == false)
            {
                WebMessageBox.Show("注意：入库对象不能为空！");
                return;
            }

            //机箱检查
            if (cBox_JX.Checked == true)
            {
                // Per part the order is: model chosen, quantity entered, quantity numeric, then
                // the stock check against the chosen room.
                if (ddl_JXxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：机箱型号不能为空！");
                    return;
                }
                if (txt_JXsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：机箱数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_JXsl.Text.Trim());//数量须为数字，否则转到catch，一件也不登记
                // Any row from searchParts means this model already has stock in the room. For
                // stock-out, selectCountParts must return at least the requested quantity: with 5
                // in stock, asking for 6 fails and asking for 5 passes. Stock-in passes either
                // way.
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_JXxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_JXxh.SelectedValue.Trim())) < Convert.ToInt32(txt_JXsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中机箱库存没有那么多数量！出库失败！");
                        return;
                    }

                }
                else
                {
                    // A model with no stock entry in the room blocks only stock-out; stock-in is
                    // allowed to start new stock.
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的机箱！出库失败！");
                        return;
                    }
                }
            }
            //主板检查
            if (cBox_ZB.Checked == true)
            {
                if (ddl_ZBxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：主板型号不能为空！");
                    return;
                }
                if (txt_ZBsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：主板数量不能为空！");
                    return;
                }
                // Same checks as the case block above, applied to the motherboard selection.
                Convert.ToInt32(txt_ZBsl.Text.Trim());
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_ZBxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_ZBxh.SelectedValue.Trim())) < Convert.ToInt32(txt_ZBsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中主板库存没有那么多数量！出库失败！");
                        return;
                    }

                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的主板！出库失败！");
                        return;
                    }
                }
            }
            //电源检查
            if (cBox_DY.Checked == true)
            {
                if (ddl_DYxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：电源型号不能为空！");
                    return;
                }
                if (txt_DYsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：电源数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_DYsl.Text.Trim());

                // Same stock check as above; the room text and configID must both resolve or the
                // catch reports failure.
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_DYxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_DYxh.SelectedValue.Trim())) < Convert.ToInt32(txt_DYsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中电源库存没有那么多数量！出库失败！");
                        return;
                    }

                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的电源！出库失败！");
                        return;
                    }
                }
            }
            //CPU检查
            if (cBox_CPU.Checked == true)
            {
                if (ddl_CPUxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：CPU型号不能为空！");
                    return;
                }
                if (txt_CPUsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：CPU数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_CPUsl.Text.Trim());

                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_CPUxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_CPUxh.SelectedValue.Trim())) < Convert.ToInt32(txt_CPUsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中CPU库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的CPU！出库失败！");
                        return;
                    }
                }
            }
            //风扇
            if (cBox_FS.Checked == true)
            {
                if (ddl_FSxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：CPU散热风扇型号不能为空！");
                    return;
                }
                if (txt_FSsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：CPU散热风扇数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_FSsl.Text.Trim());
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_FSxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_FSxh.SelectedValue.Trim())) < Convert.ToInt32(txt_FSsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中CPU散热风扇库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的CPU散热风扇！出库失败！");
                        return;
                    }
                }
            }
            //内存
            if (cBox_NC.Checked == true)
            {
                if (ddl_NCxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：内存型号不能为空！");
                    return;
                }
                if (txt_NCsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：内存数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_NCsl.Text.Trim());
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_NCxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_NCxh.SelectedValue.Trim())) < Convert.ToInt32(txt_NCsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中内存库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的内存！出库失败！");
                        return;
                    }
                }
            }
            //硬盘
            if (cBox_YP.Checked == true)
            {
                if (ddl_YPxh.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：硬盘型号不能为空！");
                    return;
                }
                if (txt_YPsl.Text.Trim() == "")
                {
                    WebMessageBox.Show("注意：硬盘数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_YPsl.Text.Trim());
                if (op.searchParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_YPxh.SelectedValue.Trim())).Tables[0].Rows.Count > 0)
                {
                    if (bl == false && op.selectCountParts(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_YPxh.SelectedValue.Trim())) < Convert.ToInt32(txt_YPsl.Text.Trim()))
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中硬盘库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (bl == false)
                    {
                        WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的硬盘！出库失败！");
                        return;
                    }
                }
            }
        
        }
        catch
        {
            // One message for any exception in the validation pass; it does not say which part
            // caused it.
            WebMessageBox.Show("注意：" + sl + "失败！");
            return;
        }
        #endregion
        #region 入出库操作

        // s collects per-part failure text and n per-part success text, always in the order case,
        // motherboard, power, CPU, fan, memory, disk.
        string s = "";
        string n = "";
        try
        {
            if (cBox_JX.Checked == true)
            {
                // storage gets room, configID, direction text, quantity, the shared reason and the
                // session user ID; a return of 0 counts as success, anything else as failure.
                // Parts are written one by one, so earlier successes stand when a later part
                // fails.
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_JXxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_JXsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n =n+ "机箱" + sl  + "成功！ ";
                }
                else
                {
                    s = s + "机箱" + sl + "失败！ ";
                }

            }
            if (cBox_ZB.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_ZBxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_ZBsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n =n+ "主板" + sl + "成功！ ";
                }
                else
                {
                    s = s + "主板" + sl + "失败！ ";
                }

            }
            if (cBox_DY.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_DYxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_DYsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n =n+"电源" + sl + "成功！ ";
                }
                else
                {
                    s = s + "电源" + sl + "失败！ ";
                }

            }
            if (cBox_CPU.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_CPUxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_CPUsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n = n + "CPU" + sl + "成功！ ";
                }
                else
                {
                    s = s + "CPU" + sl + "失败！ ";
                }

            }
            if (cBox_FS.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_FSxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_FSsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n = n + "CPU散热风扇" + sl + "成功！ ";
                }
                else
                {
                    s = s + "CPU散热风扇" + sl + "失败！ ";
                }

            }
            if (cBox_NC.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_NCxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_NCsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n =n+ "内存" + sl  + "成功！ ";
                }
                else
                {
                    s = s + "内存" + sl + "失败！ ";
                }
            }
            if (cBox_YP.Checked == true)
            {
                if (op.storage(ddl_cRoom.Text.Trim(), Convert.ToInt32(ddl_YPxh.SelectedValue.Trim()), sl, Convert.ToInt32(txt_YPsl.Text.Trim()), txt_reason.Text.Trim(), Session["aID"].ToString()) == 0)
                {
                    n = n + "硬盘" + sl + "成功！ ";
                }
                else
                {
                    s = s + "硬盘" + sl + "失败！ ";
                }
            }
            // With no failures one success alert is shown and the page reloads itself, resetting
            // the form. Otherwise both texts are shown together, e.g. case succeeds and CPU fails
            // on stock-in gives 机箱入库成功！ followed by CPU入库失败！.
            if (s.Length == 0)
            {
                Response.Write("<script language='javascript'>alert('" + sl + "成功！');location=location.href;</script>");
            }
            else
            {
                WebMessageBox.Show(n+"   "+s);
            }
        }
        catch
        {
            // Writes already made before an exception stay in place; this message does not say
            // which parts were stored.
            WebMessageBox.Show("注意：" + sl + "失败！");
        }
        #endregion
    }
    protected void lbtn_insert_Click(object sender, EventArgs e)
    {
        // Opens the page for adding new part models.
        Response.Redirect("addParts.aspx");
    }
}
