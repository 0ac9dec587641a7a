/*
 * Records stock-in or stock-out of seven kinds of PC parts (chassis, motherboard, power supply,
 * CPU, CPU fan, memory, hard disk) for one chosen machine room. Page_Load checks the session and
 * permission on first load, then fills the room dropdown and one model dropdown per part type
 * through the shared Operation object. btn_dengji_Click works in two passes. The first pass
 * validates every ticked part and stops the whole request at the first problem. The second pass
 * writes one record per ticked part and reports which parts succeeded and which failed. The
 * select-all checkbox handler only toggles the seven part checkboxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class peijianAdmin_PeijianIO : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access object for every lookup and write on the page; a new one is created with
    /// each page instance, so nothing in it survives between requests.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login and permission check runs only on the first GET, so postbacks are not checked
        // here; btn_dengji_Click repeats the check itself.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // The script sends the parent frame to the login page, and the return skips all
                // dropdown binding, so the form is left empty.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 6))//入出权限模块为6
            {
                Response.Write("<script>alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            // If a lookup returns no rows, that dropdown stays empty and its Text is "", which the
            // click handler rejects for that part with a "model cannot be empty" message.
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
    /// Uses the cRoom column as both text and value, so ddl_cRoom.Text is the room name that every
    /// stock query and record insert receives.
    /// </summary>
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }

    /// <summary>
    /// Lists chassis models from SelectPJxh. The same pattern repeats in the six methods below,
    /// each with its own part-type string. That string must equal the one btn_dengji_Click passes
    /// to SearchPeijian and InsertPjRecordPro for the same part, or no stock row is matched.
    /// </summary>
    protected void databind_ddlJXxh()
    {
        ddl_JXxh.DataSource = op.SelectPJxh("机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }

    protected void databind_ddlZBxh()
    {
        ddl_ZBxh.DataSource = op.SelectPJxh("主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
    }

    protected void databind_ddlDYxh()
    {
        ddl_DYxh.DataSource = op.SelectPJxh("电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }

    protected void databind_ddlCPUxh()
    {
        ddl_CPUxh.DataSource = op.SelectPJxh("CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }

    protected void databind_ddlFSxh()
    {
        ddl_FSxh.DataSource = op.SelectPJxh("CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }

    protected void databind_ddlNCxh()
    {
        ddl_NCxh.DataSource = op.SelectPJxh("内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }

    protected void databind_ddlYPxh()
    {
        ddl_YPxh.DataSource = op.SelectPJxh("硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }

    /// <summary>
    /// Handles the submit in two passes: validate all ticked parts, then write them. The session
    /// and permission check is repeated because a posted form can arrive after the session has
    /// expired.
    /// </summary>
    protected void btn_dengji_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 6))//入出权限模块为6
        {
            Response.Write("<script>alert('您没有库存添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        #region select
        // str holds the direction, 入库 (in) when rrbtn_ruku is ticked and 出库 (out) otherwise. It
        // goes to InsertPjRecordPro and is also used in every message.
        string str = "";
        if (rrbtn_ruku.Checked)
        {
            str = "入库";
        }
        else
        {
            str = "出库";
        }

        // Validation pass: every ticked part is checked before anything is written, so one
        // rejected part means no part is recorded. Any exception, such as a non-numeric or
        // out-of-range quantity, lands in the catch below.
        try
        {
            // With no part ticked there is nothing to record.
            if (!cBox_JX.Checked && !cBox_DY.Checked && !cBox_ZB.Checked && !cBox_DY.Checked && !cBox_CPU.Checked && !cBox_FS.Checked && !cBox_NC.Checked && !cBox_YP.Checked)
            {
                cylatro.WebMessageBox.Show("注意：入库对象不能为空！");
                return;
            }
            if (cBox_JX.Checked)
            {
                if (ddl_JXxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：机箱型号不能为空！");
                    return;
                }
                if (txt_JXsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：机箱数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_JXsl.Text.Trim());//数量须为数字，否则转到catch，一件也不登记
                // Looks up the stock row for this room, type and model. When one exists and the
                // direction is out, column index 5 of the first row is read as the quantity on
                // hand. For example, on hand 3 and requested 5 is refused, while requested 3
                // passes.
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "机箱", ddl_JXxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "机箱", ddl_JXxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_JXsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中机箱库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    // No stock row for this model: stock-out is refused, but stock-in passes with
                    // no further check.
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的机箱！出库失败！");
                        return;
                    }
                }
            }

            // Motherboard checks, identical to the chassis block: non-empty model, non-empty
            // numeric quantity, and enough stock for an outbound move. The power supply, CPU, fan,
            // memory and disk blocks below follow the same steps.
            if (cBox_ZB.Checked)
            {
                if (ddl_ZBxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：主板型号不能为空！");
                    return;
                }
                if (txt_ZBsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：主板数量不能为空！");
                    return;
                }
                // The parse result is discarded; it only forces the catch for bad input before any
                // write happens.
                Convert.ToInt32(txt_ZBsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "主板", ddl_ZBxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "主板", ddl_ZBxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_ZBsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中主板库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的主板！出库失败！");
                        return;
                    }
                }
            }

            if (cBox_DY.Checked)
            {
                if (ddl_DYxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：电源型号不能为空！");
                    return;
                }
                if (txt_DYsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：电源数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_DYsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "电源", ddl_DYxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "电源", ddl_DYxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_DYsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中电源库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的电源！出库失败！");
                        return;
                    }
                }
            }

            if (cBox_CPU.Checked)
            {
                if (ddl_CPUxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：CPU型号不能为空！");
                    return;
                }
                if (txt_CPUsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：CPU数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_CPUsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU", ddl_CPUxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU", ddl_CPUxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_CPUsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中CPU库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的CPU！出库失败！");
                        return;
                    }
                }
            }

            if (cBox_FS.Checked)
            {
                if (ddl_FSxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：CPU散热风扇型号不能为空！");
                    return;
                }
                if (txt_FSsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：CPU散热风扇数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_FSsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU散热风扇", ddl_FSxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU散热风扇", ddl_FSxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_FSsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中CPU散热风扇库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的CPU散热风扇！出库失败！");
                        return;
                    }
                }
            }

            if (cBox_NC.Checked)
            {
                if (ddl_NCxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：内存型号不能为空！");
                    return;
                }
                if (txt_NCsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：内存数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_NCsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "内存", ddl_NCxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "内存", ddl_NCxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_NCsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中内存库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的内存！出库失败！");
                        return;
                    }
                }
            }

            if (cBox_YP.Checked)
            {
                if (ddl_YPxh.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：硬盘型号不能为空！");
                    return;
                }
                if (txt_YPsl.Text.Trim() == "")
                {
                    cylatro.WebMessageBox.Show("注意：硬盘数量不能为空！");
                    return;
                }
                Convert.ToInt32(txt_YPsl.Text.Trim());
                if (op.SearchPeijian(ddl_cRoom.Text.Trim(), "硬盘", ddl_YPxh.Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    if (str == "出库" && Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "硬盘", ddl_YPxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(txt_YPsl.Text.Trim()))
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + "中硬盘库存没有那么多数量！出库失败！");
                        return;
                    }
                }
                else
                {
                    if (str == "出库")
                    {
                        cylatro.WebMessageBox.Show("注意：" + ddl_cRoom.Text.Trim() + " 库存中无此型号的硬盘！出库失败！");
                        return;
                    }
                }
            }
        }
        catch
        {
            // A generic failure message; the return ensures the write pass never runs after a
            // validation exception.
            cylatro.WebMessageBox.Show("注意：" + str + "失败！");
            return;
        }
        #endregion

        // Write pass. Each ticked part is sent separately to InsertPjRecordPro with the room,
        // type, model, direction, quantity, reason, and the operator's ID and name from Session. A
        // return value above 0 counts as success.
        try
        {
            // Collect per-part outcome text. The writes are independent, so a failure on one part
            // does not undo parts already recorded.
            string strFail = "";
            string strSucceed = "";
            if (cBox_JX.Checked)
            {
                // The quantity is parsed again here; the validation pass has already shown that it
                // converts.
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "机箱",
                                            ddl_JXxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_JXsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "机箱" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "机箱" + str + "失败！ ";
                }
            }
            if (cBox_ZB.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "主板",
                                            ddl_ZBxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_ZBsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "主板" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "主板" + str + "失败！ ";
                }
            }
            if (cBox_DY.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "电源",
                                            ddl_DYxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_DYsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "电源" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "电源" + str + "失败！ ";
                }
            }
            if (cBox_CPU.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "CPU",
                                            ddl_CPUxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_CPUsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "CPU" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "CPU" + str + "失败！ ";
                }
            }
            if (cBox_FS.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "CPU散热风扇",
                                            ddl_FSxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_FSsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "CPU散热风扇" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "CPU散热风扇" + str + "失败！ ";
                }
            }
            if (cBox_NC.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "内存",
                                            ddl_NCxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_NCsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "内存" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "内存" + str + "失败！ ";
                }
            }
            if (cBox_YP.Checked)
            {
                if (op.InsertPjRecordPro(ddl_cRoom.Text.Trim(),
                                            "硬盘",
                                            ddl_YPxh.Text.Trim(),
                                            str,
                                            Convert.ToInt32(txt_YPsl.Text.Trim()),
                                            txt_reason.Text.Trim(),
                                            Session["aID"].ToString(),
                                            Session["aName"].ToString()
                                            ) > 0)
                {
                    strSucceed = strSucceed + "硬盘" + str + "成功！ ";
                }
                else
                {
                    strFail = strFail + "硬盘" + str + "失败！ ";
                }
            }
            // Only when no ticked part failed is the short overall success shown. Otherwise the
            // successes are listed before the failures, so the user can see which parts were
            // recorded.
            if (strFail.Length == 0)
            {
                cylatro.WebMessageBox.Show(str + "成功！", "PeijianIO.aspx");
            }
            else
            {
                cylatro.WebMessageBox.Show(strSucceed + "   " + strFail);
            }
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：" + str + "失败！");
        }

    }
    /// <summary>
    /// Opens the page for adding a new part type or model.
    /// </summary>
    protected void lbtn_insert_Click(object sender, EventArgs e)
    {
        Response.Redirect("pjTypeInsert.aspx");
    }
    /// <summary>
    /// Select-all toggle: when ticked, the label changes to 反选 and all seven part boxes are ticked.
    /// When cleared, the label returns to 全选 and all seven are cleared. Checked is set to the value
    /// it already holds.
    /// </summary>
    protected void cBox_qx_CheckedChanged(object sender, EventArgs e)
    {
        if (cBox_qx.Checked)
        {
            cBox_qx.Text = "反选";
            cBox_qx.Checked = true;
            cBox_CPU.Checked = true;
            cBox_DY.Checked = true;
            cBox_FS.Checked = true;
            cBox_JX.Checked = true;
            cBox_NC.Checked = true;
            cBox_YP.Checked = true;
            cBox_ZB.Checked = true;
        }
        else
        {
            cBox_qx.Text = "全选";
            cBox_qx.Checked = false;
            cBox_CPU.Checked = false;
            cBox_DY.Checked = false;
            cBox_FS.Checked = false;
            cBox_JX.Checked = false;
            cBox_NC.Checked = false;
            cBox_YP.Checked = false;
            cBox_ZB.Checked = false;
        }
    }
}
