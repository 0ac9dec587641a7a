/*
 * Lets an administrator swap the hardware parts of the server named by Session["sID"] away from
 * its standard configuration. On the first request, Page_Load checks login and permission 21,
 * fills seven model dropdowns with the parts stocked in the server's room, and preselects the
 * standard models and quantities named by the server's sPeizhi field, keeping that name in
 * lbl_sPeizhi. btn_baocun_Click depends on that label: it reloads the standard configuration,
 * refuses a selection identical to it, checks room stock one category at a time, and passes old
 * parts, new parts and memory and disk totals to op.UpdateServerSPstatePro. The save path reads
 * Session keys aID, aName and sID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class serverAdmin_PeizhiServer : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object shared by every handler; all lookups and the final update go through it.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    cylatro.StringFormat sf = new cylatro.StringFormat();

    /// <summary>
    /// The server's room, for the first load of this page only. The save handler does not read
    /// it; it reloads the room into its own local.
    /// </summary>
    string cRoom = null;
    /// <summary>
    /// Runs the login and permission gate, then fills and presets the dropdowns, but only on the
    /// first request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Binding and presetting happen only here, so a postback from the save button does not
        // rebind the lists and reset the administrator's choices.
        if (!IsPostBack)
        {
            #region 检查管理员登陆状态后决定是否执行后面的语句

            if (Session["aID"] == null)
            {
                // The script sends the parent frame to the login page; the return skips all data
                // loading.
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }

            else if (!op.CheckLimit(Session["aID"].ToString(), 21))
            {
                // Permission 21 is checked again in the save handler, because that handler is
                // reached by postback and never passes this branch.
                Response.Write("<script>alert('您没有服务器添加权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            #endregion
            try
            {
                // The server row must exist; a missing Session["sID"] or an empty result throws
                // here and ends in the catch below.
                DataSet ds = op.SelectServerSID(Session["sID"].ToString());
                cRoom = ds.Tables[0].Rows[0]["cRoom"].ToString();
                ds.Dispose();

                // The lists must be bound before their Text is set below, because setting Text
                // selects the item whose value matches, and an unknown value throws once items are
                // present.
                databind_ddlJXxh(cRoom);
                databind_ddlDYxh(cRoom);
                databind_ddlZBxh(cRoom);
                databind_ddlCPUxh(cRoom);
                databind_ddlFSxh(cRoom);
                databind_ddlNCxh(cRoom);
                databind_ddlYPxh(cRoom);
                // The configuration name goes into the label so that the save handler can find the
                // same standard configuration on postback.
                lbl_sPeizhi.Text= op.SelectServerSID(Session["sID"].ToString()).Tables[0].Rows[0]["sPeizhi"].ToString();
                // Every ddl_*xh value set from this row must be a model stocked in the room, or
                // the assignment throws and the catch alert is shown.
                DataSet ds_bzpeizhi = op.SearchBZpeizhi(lbl_sPeizhi.Text.Trim());
                ddl_JXxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["JXxh"].ToString();
                // The quantity lists are not bound here, so the stored quantity has to match one
                // of their existing item values.
                ddl_JXsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["JXsl"].ToString();
                ddl_DYxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["DYxh"].ToString();

                ddl_DYsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["DYsl"].ToString();
                ddl_ZBxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["ZBxh"].ToString();

                ddl_ZBsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["ZBsl"].ToString();
                ddl_CPUxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["CPUxh"].ToString();
                ddl_CPUsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["CPUsl"].ToString();
                ddl_FSxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["FSxh"].ToString();
                ddl_FSsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["FSsl"].ToString();
                ddl_NCxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["NCxh"].ToString();
                ddl_NCsl.Text= ds_bzpeizhi.Tables[0].Rows[0]["NCsl"].ToString();
                ddl_YPxh.Text = ds_bzpeizhi.Tables[0].Rows[0]["YPxh"].ToString();
                // The disk quantity is matched by item text instead of value; if no item has that
                // text, FindByText returns null and the resulting exception goes to the catch.
                ddl_YPsl.Items.FindByText(ds_bzpeizhi.Tables[0].Rows[0]["YPsl"].ToString()).Selected = true;
            }
            catch
            {
                // Any failure in the loading block ends in one generic alert; lists already bound
                // stay filled.
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('dddddd');", true);
            }
        }
    }

    /// <summary>
    /// All seven binders follow the same pattern: SearchPeijian(room, category) lists that room's
    /// parts, and pXinghao serves as both text and value, so the selected value is the model string
    /// that the save handler compares and stores.
    /// </summary>
    protected void databind_ddlJXxh(string cRoom)
    {
        this.ddl_JXxh.DataSource = op.SearchPeijian(cRoom,"机箱").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_JXxh.DataTextField = "pXinghao";
        this.ddl_JXxh.DataValueField = "pXinghao";
        this.ddl_JXxh.DataBind();
    }

    /// <summary>
    /// Power supplies.
    /// </summary>
    protected void databind_ddlDYxh(string cRoom)
    {
        this.ddl_DYxh.DataSource = op.SearchPeijian(cRoom, "电源").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_DYxh.DataTextField = "pXinghao";
        this.ddl_DYxh.DataValueField = "pXinghao";
        this.ddl_DYxh.DataBind();
    }

    /// <summary>
    /// Mainboards.
    /// </summary>
    protected void databind_ddlZBxh(string cRoom)
    {
        this.ddl_ZBxh.DataSource = op.SearchPeijian(cRoom, "主板").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_ZBxh.DataTextField = "pXinghao";
        this.ddl_ZBxh.DataValueField = "pXinghao";
        this.ddl_ZBxh.DataBind();
    }

    /// <summary>
    /// CPUs.
    /// </summary>
    protected void databind_ddlCPUxh(string cRoom)
    {
        this.ddl_CPUxh.DataSource =op.SearchPeijian(cRoom, "CPU").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_CPUxh.DataTextField = "pXinghao";
        this.ddl_CPUxh.DataValueField = "pXinghao";
        this.ddl_CPUxh.DataBind();
    }

    /// <summary>
    /// CPU cooling fans.
    /// </summary>
    protected void databind_ddlFSxh(string cRoom)
    {
        this.ddl_FSxh.DataSource = op.SearchPeijian(cRoom, "CPU散热风扇").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_FSxh.DataTextField = "pXinghao";
        this.ddl_FSxh.DataValueField = "pXinghao";
        this.ddl_FSxh.DataBind();
    }

    /// <summary>
    /// Memory modules.
    /// </summary>
    protected void databind_ddlNCxh(string cRoom)
    {
        this.ddl_NCxh.DataSource = op.SearchPeijian(cRoom, "内存").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_NCxh.DataTextField = "pXinghao";
        this.ddl_NCxh.DataValueField = "pXinghao";
        this.ddl_NCxh.DataBind();
    }

    /// <summary>
    /// Hard disks.
    /// </summary>
    protected void databind_ddlYPxh(string cRoom)
    {
        this.ddl_YPxh.DataSource = op.SearchPeijian(cRoom, "硬盘").Tables[0].DefaultView;//先将配置界面的所有配件查出来
        this.ddl_YPxh.DataTextField = "pXinghao";
        this.ddl_YPxh.DataValueField = "pXinghao";
        this.ddl_YPxh.DataBind();

    }

    /// <summary>
    /// Saves a changed configuration only after confirming that it differs from the standard one
    /// and that every chosen part is available; alerts are registered against UpdatePanel1 so they
    /// still run after a partial postback.
    /// </summary>
    protected void btn_baocun_Click(object sender, EventArgs e)
    {
        // The session can time out between page load and save, so it is checked again here.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 21))
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('您没有服务器添加权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }

        // The label text comes back with the postback; it names the standard configuration that
        // the current selection is compared against.
        string sPeizhi = lbl_sPeizhi.Text.Trim();
        // Positional column layout of tb_BZpeizhi: 2/3 case, 4/5 mainboard, 6/7 power supply, 8/9
        // CPU, 10/11 fan, 12/13 memory, 14/15 disk, each pair a model and a quantity.
        string jxxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][2].ToString();//从标准配置查询到的结果
        int jxsl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][3].ToString());

        string dyxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][6].ToString();
        int dysl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][7].ToString());

        string zbxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][4].ToString();
        int zbsl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][5].ToString());

        string cpuxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][8].ToString();
        int cpusl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][9].ToString());

        string fsxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][10].ToString();
        int fssl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][11].ToString());

        string ncxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][12].ToString();
        int ncsl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][13].ToString());

        string ypxh0 = op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][14].ToString();
        int ypsl0 = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables["tb_BZpeizhi"].Rows[0][15].ToString());

        DataSet ds = op.SelectServerSID(Session["sID"].ToString());
        // Column 6 of the part row is multiplied by the count to give a total; for example, a
        // module value of 8 with a count of 4 gives nc0 = 32.
        int nc0 = Convert.ToInt32(op.SelectPJxh("内存",ncxh0).Tables[0].Rows[0][6].ToString()) * ncsl0;
        int yp0 = Convert.ToInt32(op.SelectPJxh("硬盘", ypxh0).Tables[0].Rows[0][6].ToString()) * ypsl0;

        // The same total is computed for the current selection. This and the lines above run
        // outside the try, so a missing part row or a non-numeric value here is not turned into
        // the failure alert.
        int nc1 = Convert.ToInt32(op.SelectPJxh("内存",ddl_NCxh.Text.Trim()).Tables[0].Rows[0][6].ToString()) * Convert.ToInt32(ddl_NCsl.Text.Trim());//修改之后的内存大小
        int yp1 = Convert.ToInt32(op.SelectPJxh("硬盘", ddl_YPxh.Text.Trim()).Tables[0].Rows[0][6].ToString()) * Convert.ToInt32(ddl_YPsl.Text.Trim());//修改之后的硬盘大小

        // The room is read again here because the field set on first load is null on a postback.
        string cRoom = ds.Tables[0].Rows[0]["cRoom"].ToString();
        try
        {
            // Every one of the fourteen selections must match its standard value for this branch
            // to run; a change to any single model or count lets the save continue.
            if (ddl_JXxh.Text.Trim() == jxxh0 && Convert.ToInt32(ddl_JXsl.Text.Trim()) == jxsl0 && ddl_DYxh.Text.Trim() == dyxh0 && Convert.ToInt32(ddl_DYsl.Text.Trim()) == dysl0 && ddl_ZBxh.Text.Trim() == zbxh0 && Convert.ToInt32(ddl_ZBsl.Text.Trim()) == zbsl0 && ddl_CPUxh.Text.Trim() == cpuxh0 && Convert.ToInt32(ddl_CPUsl.Text.Trim()) == cpusl0 && ddl_FSxh.Text.Trim() == fsxh0 && Convert.ToInt32(ddl_FSsl.Text.Trim()) == fssl0 && ddl_NCxh.Text.Trim() == ncxh0 && Convert.ToInt32(ddl_NCsl.Text.Trim()) == ncsl0 && ddl_YPxh.Text.Trim() == ypxh0 && Convert.ToInt32(ddl_YPsl.Text.Trim()) == ypsl0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：未修改标准配置！');", true);
                return;
            }
            // Available stock is the room's count for the chosen model (column 5) plus column 4 of
            // this server's usage row for the category. For example, 1 in stock plus 2 gives 3,
            // which is less than a requested 4, so the save stops. The categories are checked in
            // order: case, power supply, mainboard, CPU, fan, memory, disk, and only the first
            // shortfall is reported.
            if (Convert.ToInt32(op.SearchPeijian(cRoom, "机箱", ddl_JXxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "机箱").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_JXsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_JXxh.Text.Trim() + " 的机箱！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "电源", ddl_DYxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "电源").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_DYsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_DYxh.Text.Trim() + " 的电源！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "主板", ddl_ZBxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "主板").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_ZBsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_ZBxh.Text.Trim() + " 的主板！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "CPU", ddl_CPUxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "CPU").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_CPUsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_CPUxh.Text.Trim() + " 的CPU！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "CPU散热风扇", ddl_FSxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "CPU散热风扇").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_FSsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_FSxh.Text.Trim() + " 的CPU散热风扇！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "内存", ddl_NCxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "内存").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_NCsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_NCxh.Text.Trim() + " 的内存！请及时补充库存！');", true);
                return;
            }
            else if (Convert.ToInt32(op.SearchPeijian(cRoom, "硬盘", ddl_YPxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(Session["sID"].ToString(), "硬盘").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_YPsl.Text.Trim()))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + ddl_YPxh.Text.Trim() + " 的硬盘！请及时补充库存！');", true);
                return;
            }
            else
            {
                // The new parts are passed in the order case, mainboard, power supply, CPU, fan,
                // memory, disk, followed by the standard parts in the same order, then new and old
                // memory totals, new and old disk totals, and the admin's ID and name. A result
                // greater than 0 counts as success.
                if (op.UpdateServerSPstatePro(Session["sID"].ToString().Trim(), cRoom,  ddl_JXxh.Text.Trim(), Int32.Parse(ddl_JXsl.Text.Trim()),
                ddl_ZBxh.Text.Trim(), Int32.Parse(ddl_ZBsl.Text.Trim()),
                ddl_DYxh.Text.Trim(), Int32.Parse(ddl_DYsl.Text.Trim()),
                ddl_CPUxh.Text.Trim(), Int32.Parse(ddl_CPUsl.Text.Trim()),
                ddl_FSxh.Text.Trim(), Int32.Parse(ddl_FSsl.Text.Trim()),
                ddl_NCxh.Text.Trim(), Int32.Parse(ddl_NCsl.Text.Trim()),
                ddl_YPxh.Text.Trim(), Int32.Parse(ddl_YPsl.Text.Trim()),
                jxxh0,jxsl0,zbxh0,zbsl0,dyxh0,dysl0,cpuxh0,cpusl0,fsxh0,fssl0,ncxh0,ncsl0,ypxh0,ypsl0,nc1,nc0,yp1, yp0,
                Session["aID"].ToString().Trim(),Session["aName"].ToString().Trim())>0)
                {
                    // On success the browser is sent to InsertServer.aspx.
                    ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('服务器配置修改成功');location='InsertServer.aspx';", true);
                    return;
                }
                else
                {
                    // A result of 0 or less leaves the page as it is, with only the alert shown.
                    ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：服务器配置修改失败！');", true);
                    return;
                }
            }
        }
        catch
        {
            // Exceptions from the stock queries, from parsing the quantity lists or from the
            // update all end here with the same message as a failed update.
            ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "click", "alert('注意：服务器配置修改失败！');", true);
            return;
        }
    }

    /// <summary>
    /// Leaves the page without saving anything.
    /// </summary>
    protected void btn_queding_Click(object sender, EventArgs e)
    {
        Response.Redirect("InsertServer.aspx");
    }
}
