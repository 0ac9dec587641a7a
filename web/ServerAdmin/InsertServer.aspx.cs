/*
 * Adds one server. The location lists cascade: the head list's value is a room, which drives the
 * room list, then the cabinet list, then the free slots, then the IPs for that slot's VLAN. Each
 * binder reads the selection made by the one before it, so they must run in this order. Query keys
 * cRoom/cID/mID or cRoom/IP preselect a location. btn_next checks the server id, slot, MAC lines,
 * the stock of every part in the chosen configuration and IP usage, then calls InsertServerPro.
 * The id it builds is also left in Session["sID"].
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;

public partial class serverAdmin_InsertServer : System.Web.UI.Page
{

    /// <summary>
    /// One Operation instance is shared by every binder and handler of this request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Any exception in first-load setup, for example a lookup that returns no rows, goes to
        // the catch at the end. That catch repeats the login and permission alerts.
        try
        {
            if (!IsPostBack)
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    if (op.CheckLimit(Session["aID"].ToString(), 21) == false)
                    {
                        Response.Write("<script>alert('您没有服务器添加权限！');parent.mainFrame.history.go(-1);</script>");
                    }
                }
                lbl_aName.Text = Session["aName"].ToString();
                string mode = "";
                // Calling ToString() on a missing query key throws, so each try sets mode only
                // when all of its keys are present. The IP block runs second, so ?cRoom=A&IP=x
                // gives "IP", while ?cRoom=A&cID=1&mID=3 gives "cRoom".
                try
                {
                    Request.QueryString["cRoom"].ToString();
                    Request.QueryString["cID"].ToString();
                    Request.QueryString["mID"].ToString();
                    mode = "cRoom";
                }
                catch
                {

                }
                try
                {
                    Request.QueryString["IP"].ToString();
                    mode = "IP";
                }
                catch
                {

                }
                if (mode == "cRoom")
                {
                    string JZ = Request.QueryString["cRoom"].ToString();
                    // Column 2 of the room row is put into the head list's Text. Because that
                    // list's value field is cRoom, the SelectedValue assignment with the room is
                    // what finally decides the selection.
                    string xq = op.SearchJFbycRoom(JZ).Tables[0].Rows[0][2].ToString();
                    databind_ddl_sIDhead();
                    ddl_sIDhead.Text = xq;
                    ddl_sIDhead.SelectedValue = JZ;
                    // The binders run one at a time, each after the selection it depends on has
                    // been set. Setting cabinet and slot from the query string only works once
                    // their lists contain those values.
                    databind_ddlJF();
                    ddl_cRoom.Text = JZ;
                    databind_ddlCabinet();
                    ddl_cID.Text = Request.QueryString["cID"].ToString();
                    databind_ddlMid();
                    ddl_mID.Text = Request.QueryString["mID"].ToString();
                    databind_lblsID();
                    databind_ddl_BZpeizhi();
                }
                else if (mode == "IP")
                {
                    // IP mode also reads cRoom, so a request with IP but no cRoom throws here and
                    // goes to the catch.
                    string JZ = Request.QueryString["cRoom"].ToString();
                    string xq = op.SearchJFbycRoom(JZ).Tables[0].Rows[0][2].ToString();
                    databind_ddl_sIDhead();
                    ddl_sIDhead.Text = xq;
                    ddl_sIDhead.SelectedValue = JZ;
                    databind_ddlJF();
                    ddl_cRoom.Text = JZ;
                    databind_ddlCabinet();
                    databind_ddlMid();
                    databind_lblsID();
                    databind_ddl_BZpeizhi();
                }
                else
                {
                    databind_ddl_sIDhead();
                    databind_ddlJF();
                    databind_ddlCabinet();
                    databind_ddlMid();
                    databind_lblsID();
                    databind_ddl_BZpeizhi();
                }
                // lBox_allIP clears the chosen IP list, so the IP from the query must be inserted
                // after it runs, or it would be wiped.
                lBox_allIP();
                if (mode == "IP") lBox_useIP.Items.Insert(0, Request.QueryString["IP"].ToString().Trim());
            }
        }
        catch (Exception)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else
            {
                if (op.CheckLimit(Session["aID"].ToString(), 21) == false)
                {
                    Response.Write("<script>alert('您没有服务器添加权限！');parent.mainFrame.history.go(-1);</script>");
                }
            }
        }
    }
    protected void databind_ddl_BZpeizhi()
    {
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
    }
    protected void databind_ddl_sIDhead()
    {
        // The head list shows sIDhead but uses cRoom as its value. SelectedValue is therefore a
        // room, and the room list and the serial lookup both query by it.
        ddl_sIDhead.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_sIDhead.DataTextField = "sIDhead";
        ddl_sIDhead.DataValueField = "cRoom";
        ddl_sIDhead.DataBind();
    }
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF(ddl_sIDhead.SelectedValue).Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    /// <summary>
    /// Proposes the next serial number. It takes four characters starting at index 2 of the sID
    /// that SelectServerSbh returns, adds one and pads to four digits, so "AB0041" gives "0042". If
    /// there is no row, the id is too short or the digits do not parse, it proposes "0001".
    /// </summary>
    protected void databind_lblsID()
    {
        string newsID = "";
        try
        {
            newsID = op.SelectServerSbh(ddl_sIDhead.SelectedValue).Tables[0].Rows[0]["sID"].ToString();
            txt_sID.Text = (Convert.ToInt32(newsID.Substring(2, 4)) + 1).ToString().PadLeft(4, '0');
        }
        catch (Exception)
        {
            txt_sID.Text = "0001";
        }
    }
    /// <summary>
    /// Same rule as above, but for a head value passed in by the caller instead of the current
    /// selection.
    /// </summary>
    protected void databind_lblsID(string sIDhead)
    {
        string newsID = "";
        try
        {
            newsID = op.SelectServerSbh(sIDhead).Tables[0].Rows[0]["sID"].ToString();
            txt_sID.Text = (Convert.ToInt32(newsID.Substring(2, 4)) + 1).ToString().PadLeft(4, '0');
        }
        catch
        {
            txt_sID.Text = "0001";
        }
    }

    protected void databind_ddlCabinet()
    {
        // Only cabinets that SelectCabinetCRoomNuse returns for the selected room are listed.
        ddl_cID.DataSource = op.SelectCabinetCRoomNuse(ddl_cRoom.SelectedValue).Tables[0].DefaultView;
        ddl_cID.DataTextField = "cID";
        ddl_cID.DataValueField = "cID";
        ddl_cID.DataBind();
    }
    protected void databind_ddlMid()
    {
        try
        {
            // Column 3 of the cabinet row gives the slot count. If this lookup fails, the old slot
            // items stay, because Clear has not run yet.
            int mNumber = Convert.ToInt32(op.SelectCabinet(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue).Tables[0].Rows[0][3].ToString());
            string[] slist = new string[100];
            ddl_mID.Items.Clear();
            // Slots 1 to mNumber are queried one at a time, and only those whose dcState is "未使用"
            // are added. A failure partway through keeps the slots already added.
            for (int i1 = 1; i1 <= mNumber; i1++)
            {
                if (op.SelectCabinetJWNuse(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue, i1.ToString()).Tables[0].Rows[0]["dcState"].ToString() == "未使用")
                {
                    slist[i1] = i1.ToString();
                    ddl_mID.Items.Add(slist[i1]);
                }

            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// When the room changes, its cabinets, then slots, then IPs are rebound in dependency order.
    /// </summary>
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlCabinet();
        databind_ddlMid();
        lBox_allIP();
    }
    /// <summary>
    /// When the cabinet changes, only its slots and IPs need rebinding.
    /// </summary>
    protected void ddl_cID_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlMid();
        lBox_allIP();
    }
    protected void btn_next_Click(object sender, EventArgs e)
    {

        // The session and permission checks are repeated here because Page_Load only checks on the
        // first request. Each check that fails alerts and returns before anything is written.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }
        else
        {
            if (op.CheckLimit(Session["aID"].ToString(), 21) == false)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器添加权限！');parent.mainFrame.history.go(-1);", true);
                return;
            }
        }
        // Only the length is checked here. For example, "42" is rejected and "0042" passes.
        if (txt_sID.Text.Length < 4)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('服务器编号必须为4位！');", true);
            return;
        }
        if (ddl_sIDhead.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('请先初始化机房！');location='../ResourceAdmin/InsertJF.aspx';", true);
            return;
        }
        if (ddl_sPeizhi.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('请先初始化服务器配置！');location='../ServerAdmin/InsertPeizhi.aspx';", true);
            return;
        }
        if (ddl_cID.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('请先初始化机柜数据！');location='../ResourceAdmin/InsertCabinet.aspx';", true);
            return;
        }
        if (ddl_mID.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('机位不能为空！');", true);
            return;
        }
        // The full server id is column 2 of the head's room row followed by the four-character
        // serial. It is checked for duplicates before the slot is checked.
        String sIDServer = op.SearchJF(ddl_sIDhead.SelectedValue).Tables[0].Rows[0][2].ToString() + txt_sID.Text.Trim();
        if (op.SelectServerSID(sIDServer).Tables[0].Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('该服务器编号已存在！');", true);
            return;
        }
        // Any server already recorded at room, cabinet and slot blocks the insert.
        if (op.SelectServer(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim()).Tables[0].Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('机柜位置(" + ddl_cRoom.Text.Trim() + "-" + ddl_cID.Text.Trim() + "-" + ddl_mID.Text.Trim() + ")已被其他服务器使用！');", true);
            return;
        }

        String sMAC = "";
        // The MAC box is split on '\n' and each trimmed line is checked. The last line is queried
        // as it is, while earlier lines are queried with "\n" appended. Blank lines are skipped by
        // the non-empty test. When a line is found, a second query with "," appended supplies the
        // sID shown in the alert.
        for (int k = 0; k < txt_MAC.Text.Trim().Split('\n').Length; k++)
        {
            if (k == txt_MAC.Text.Trim().Split('\n').Length - 1)
            {
                if ((op.SelectServerJudgeMAC(txt_MAC.Text.Trim().Split('\n')[k].Trim()).Tables[0].Rows.Count > 0) && (txt_MAC.Text.Trim().Split('\n')[k].Trim() != ""))
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('MAC地址" + EscapeJs(txt_MAC.Text.Trim().Split('\n')[k].Trim()) + "已存在(" + EscapeJs(op.SelectServerJudgeMAC(txt_MAC.Text.Trim().Split('\n')[k].Trim() + ",").Tables[0].Rows[0]["sID"].ToString()) + ")!');", true);
                    return;
                }
            }
            else
            {
                if ((op.SelectServerJudgeMAC(txt_MAC.Text.Trim().Split('\n')[k].Trim() + "\n").Tables[0].Rows.Count > 0) && (txt_MAC.Text.Trim().Split('\n')[k].Trim() != ""))
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('MAC地址" + EscapeJs(txt_MAC.Text.Trim().Split('\n')[k].Trim()) + "已存在(" + EscapeJs(op.SelectServerJudgeMAC(txt_MAC.Text.Trim().Split('\n')[k].Trim() + ",").Tables[0].Rows[0]["sID"].ToString()) + ")!');", true);
                    return;
                }
            }
        }
        // The stored MAC value is the whole trimmed box text, with its line breaks kept.
        sMAC += txt_MAC.Text.Trim();
        string sXz = ddl_sXingzhi.Text.Trim();
        string sPeizhi = ddl_sPeizhi.Text.Trim();
        string cRoom = ddl_cRoom.Text.Trim();
        string cID = ddl_cID.Text.Trim();
        string mID = ddl_mID.Text.Trim();
        string mHeight = ddl_mHeight.Text.Trim();
        string sRemark = txt_sRemark.Text.Trim();
        try
        {
            // The new id is put in the session before the stock checks, so it stays there even
            // when a later check returns early.
            Session["sID"] = sIDServer;
            // The configuration's columns 2–15 hold model and quantity pairs in the same layout
            // that InsertPeizhi's query handler reads.
            string sJX = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][2].ToString();
            int sJXnu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][3].ToString());
            string sDy = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][6].ToString();
            int sDynu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][7].ToString());
            string sZb = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][4].ToString();
            int sZbnu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][5].ToString());
            string sCpu = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][8].ToString();
            int sCpunu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][9].ToString());
            string sCpusr = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][10].ToString();
            int sCpusrnu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][11].ToString());
            string sNc = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][12].ToString();
            int sNcnu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][13].ToString());
            string sYp = op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][14].ToString();
            int sYpnu = Convert.ToInt32(op.SearchBZpeizhi(sPeizhi).Tables[0].Rows[0][15].ToString());

            try
            {
                // Column 5 of the room's row for that part is compared with the quantity the
                // configuration needs. For example, stock 3 against a need of 4 alerts and stops.
                // A missing part row or a value that will not parse goes to the catch below.
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "机箱", sJX).Tables[0].Rows[0][5].ToString()) < sJXnu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sJX + " 的机箱！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "电源", sDy).Tables[0].Rows[0][5].ToString()) < sDynu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sDy + " 的电源！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "主板", sZb).Tables[0].Rows[0][5].ToString()) < sZbnu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sZb + " 的主板！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "CPU", sCpu).Tables[0].Rows[0][5].ToString()) < sCpunu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sCpu + " 的CPU！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "CPU散热风扇", sCpusr).Tables[0].Rows[0][5].ToString()) < sCpusrnu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sCpusr + " 的CPU散热风扇！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "内存", sNc).Tables[0].Rows[0][5].ToString()) < sNcnu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sNc + " 的内存！请及时补充库存！');", true);
                    return;
                }
                if (Convert.ToInt32(op.SearchPeijian(cRoom, "硬盘", sYp).Tables[0].Rows[0][5].ToString()) < sYpnu)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + "库存中已无 型号为 " + sYp + " 的硬盘！请及时补充库存！');", true);
                    return;
                }
            }
            catch
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：" + cRoom + " 中有未入库的配件型号！请初始化完！');location='../peijianAdmin/PeijianIO.aspx';", true);
                return;
            }
            // The id is checked for duplicates a second time just before inserting.
            if (op.SelectServerSID(sIDServer).Tables[0].Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：该服务器已存在！');location='InsertServer.aspx';", true);
                return;
            }
            String sVlanIP = "";
            for (int i = 0; i < lBox_useIP.Items.Count; i++)
            {
                // Each chosen IP is checked with SearchIPserver. The first one already in use
                // alerts with column 1 of the row found.
                if (op.SearchIPserver(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows.Count > 0)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('" + EscapeJs(lBox_useIP.Items[i].Text.Trim()) + "已被服务器：" + EscapeJs(op.SearchIPserver(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows[0][1].ToString()) + "使用！');", true);
                    return;
                }
                // The chosen IPs are joined, each followed by "-", so two IPs a and b give "a-b-".
                sVlanIP += lBox_useIP.Items[i].Text.Trim() + "-";
            }
            if (op.InsertServerPro(sIDServer, sXz, sPeizhi, sMAC, cRoom, cID, mID, mHeight, sRemark, sVlanIP, sJX, sJXnu, sZb, sZbnu, sDy, sDynu, sCpu, sCpunu, sCpusr, sCpusrnu, sNc, sNcnu, sYp, sYpnu, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
            {
                // On success the browser moves to PeizhiServer.aspx. On a zero count or any
                // exception the browser reloads this page with a failure alert.
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('服务器" + sIDServer + "配置成功！');location='PeizhiServer.aspx';", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：服务器" + sIDServer + "配置失败！');location='InsertServer.aspx';", true);
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('注意：服务器" + sIDServer + "配置失败！');location='InsertServer.aspx';", true);
        }
    }
    protected void ddl_sIDhead_SelectedIndexChanged(object sender, EventArgs e)
    {
        // When the head changes, the serial number is recomputed for it, and then rooms, cabinets,
        // slots and IPs are rebound in dependency order.
        databind_lblsID();
        databind_ddlJF();
        databind_ddlCabinet();
        databind_ddlMid();
        lBox_allIP();
    }
    protected void btn_addPeizhi_Click(object sender, EventArgs e)
    {
        Response.Redirect("InsertPeizhi.aspx");
    }
    /// <summary>
    /// Marks a key as handled unless it is a digit, a period or backspace (char 8).
    /// </summary>
    private void txt_sID_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        if ((char.IsDigit(e.KeyChar)) || (e.KeyChar.ToString() == ".") || (e.KeyChar == (char)8))
        {
            e.Handled = false;
        }
        else
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Empties the chosen IP list, then fills the available list. If the selected slot's vlan is
    /// empty, it lists every IP of the room; otherwise it lists only that vlan's IPs. A failure
    /// such as no slot selected leaves the chosen list empty and the available list as it was.
    /// </summary>
    protected void lBox_allIP()
    {
        try
        {
            lBox_useIP.Items.Clear();
            String sVlan = op.SelectCabinetVlan(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim()).Tables[0].Rows[0]["vlan"].ToString().Trim();
            if (sVlan == "")
            {
                lBox_allVlanIP.DataSource = op.SelectCabinetIP(ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                lBox_allVlanIP.DataTextField = "ip";
                lBox_allVlanIP.DataValueField = "ip";
                lBox_allVlanIP.DataBind();
            }
            else
            {
                lBox_allVlanIP.DataSource = op.SelectCabinetVlanIP(ddl_cRoom.Text.Trim(), sVlan).Tables[0].DefaultView;
                lBox_allVlanIP.DataTextField = "ip";
                lBox_allVlanIP.DataValueField = "ip";
                lBox_allVlanIP.DataBind();
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Moves the selected IP from the available list to the chosen list. With nothing selected it
    /// does nothing.
    /// </summary>
    protected void imgBtn_insert_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_allVlanIP.SelectedItem == null)
        {
            return;
        }
        else
        {
            lBox_useIP.Items.Add(lBox_allVlanIP.SelectedItem.Text.Trim());
            lBox_allVlanIP.Items.Remove(lBox_allVlanIP.SelectedItem.Text.Trim());
        }
    }
    /// <summary>
    /// Moves the selected IP from the chosen list back to the available list.
    /// </summary>
    protected void imgBtn_delete_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_useIP.SelectedItem == null)
        {
            return;
        }
        else
        {
            lBox_allVlanIP.Items.Add(lBox_useIP.SelectedItem.Text.Trim());
            lBox_useIP.Items.Remove(lBox_useIP.SelectedItem.Text.Trim());
        }
    }




    protected void ddl_mID_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Each slot can have its own vlan, so changing the slot rebinds the IP lists.
        lBox_allIP();
    }

    private static string EscapeJs(string value)
    {
        if (value == null)
        {
            return "";
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
