/*
 * Collects a hosting request for a new server: the operator picks an ID prefix, room, cabinet,
 * free position, purpose and IP addresses, names a customer, and submits. The dropdowns form a
 * chain in which the prefix selects rooms and the next ID number, the room selects cabinets, the
 * cabinet lists its unused positions, and the position's VLAN supplies free IPs. Each
 * SelectedIndexChanged handler reruns the part of the chain below it, so later lists follow
 * earlier choices. On submit, the session, permission 26 and required fields are checked, the
 * customer must have the current user as agent, and the request is stored through op.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ServerAdmin_ServerTrustship : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }

            #region 权限验证
            if (op.CheckLimit(Session["aID"].ToString(), 26) == false)
            {
                Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            #endregion

            // Shows the logged-in admin ID. The bind calls run in dependency order, because each
            // one reads the selected value of a list filled before it.
            lbl_aName.Text = Session["aID"].ToString();
            databind_ddl_sIDhead();
            databind_ddlJF();
            databind_ddlCabinet();
            databind_ddlMid();
            lBox_allIP();
            databind_lblsID();
            databind_ddl_serverYT();


        }

    }
    /// <summary>
    /// 绑定服务器编号头部
    /// </summary>
    protected void databind_ddl_sIDhead()
    {
        // Text is the prefix and value is the cRoom column, so the SelectedValue passed on to
        // SearchJF and SelectServerSbh is that column's value.
        ddl_sIDhead.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_sIDhead.DataTextField = "sIDhead";
        ddl_sIDhead.DataValueField = "cRoom";
        ddl_sIDhead.DataBind();

    }
    /// <summary>
    /// 绑定机房
    /// </summary>
    protected void databind_ddlJF()
    {
        ddl_cRoom.DataSource = op.SearchJF(ddl_sIDhead.SelectedValue).Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    /// <summary>
    /// 绑定服务器编号尾部
    /// </summary>
    protected void databind_lblsID()
    {
        string lastsID = "";
        try
        {
            // Takes the last used ID for the prefix, reads four digits from index 2 and adds one:
            // XX0042 gives 43, padded to 0043. No row, a short ID or non-numeric digits all fall
            // back to 0001.
            lastsID = op.SelectServerSbh(ddl_sIDhead.SelectedValue).Tables[0].Rows[0][0].ToString();
            lbl_sID.Text = (Convert.ToInt32(lastsID.Substring(2, 4)) + 1).ToString().PadLeft(4, '0');
        }
        catch
        {
            lbl_sID.Text = "0001";
        }
    }
    /// <summary>
    /// Same as the parameterless overload, but takes the prefix as an argument instead of reading
    /// ddl_sIDhead.
    /// </summary>
    protected void databind_lblsID(string sIDhead)
    {
        string lastsID = "";
        try
        {
            lastsID = op.SelectServerSbh(sIDhead).Tables[0].Rows[0][0].ToString();
            lbl_sID.Text = (Convert.ToInt32(lastsID.Substring(2, 4)) + 1).ToString().PadLeft(4, '0');
        }
        catch
        {
            lbl_sID.Text = "0001";
        }
    }
    /// <summary>
    /// 绑定机柜
    /// </summary>
    protected void databind_ddlCabinet()
    {
        // Fills the cabinet list for the selected room from SelectCabinetCRoomNuse;
        // databind_ddlMid then reads the chosen cabinet.
        ddl_cID.DataSource = op.SelectCabinetCRoomNuse(ddl_cRoom.SelectedValue).Tables[0].DefaultView;
        ddl_cID.DataTextField = "cID";
        ddl_cID.DataValueField = "cID";
        ddl_cID.DataBind();
    }
    /// <summary>
    /// 绑定机位
    /// </summary>
    protected void databind_ddlMid()
    {
        // Any failure, such as no cabinet selected, is swallowed; ddl_mID keeps whatever it held
        // when the error occurred, and the IP refresh is skipped.
        try
        {
            // Column 3 of the cabinet row gives the number of positions. Each position from 1 to
            // mNumber is queried on its own and kept only if its dcState is the 未使用 text.
            int mNumber = Convert.ToInt32(op.SelectCabinet(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue).Tables[0].Rows[0][3].ToString());
            string[] mID = new string[100];
            ddl_mID.Items.Clear();
            for (int i = 1; i <= mNumber; i++)
            {

                if (op.SelectCabinetJWNuse(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue, i.ToString()).Tables[0].Rows[0]["dcState"].ToString() == "未使用")
                {
                    mID[i] = i.ToString();
                    ddl_mID.Items.Add(mID[i]);
                }
            }

            lBox_allIP();
        }
        catch
        {

        }
    }
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlCabinet();
        databind_ddlMid();
        lBox_allIP();
    }
    protected void ddl_cID_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlMid();
        lBox_allIP();
    }
    /// <summary>
    /// 服务器用途
    /// </summary>
    protected void databind_ddl_serverYT()
    {
        ddl_rYongtu.DataSource = op.SearchServerYT().Tables[0].DefaultView;
        ddl_rYongtu.DataTextField = "rUse";
        ddl_rYongtu.DataValueField = "rUse";
        ddl_rYongtu.DataBind();
    }
    protected void ddl_sIDhead_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_lblsID();
        databind_ddlJF();
        databind_ddlCabinet();
        databind_ddlMid();
        lBox_allIP();
    }
    /// <summary>
    /// 根据机位找到当前机位关联的Vlan里的可用IP。
    /// </summary>
    protected void lBox_allIP()
    {
        try
        {
            // Reads the vlan linked to the chosen room, cabinet and position, then lists that
            // vlan's addresses in the room. On any failure, for example with no position chosen,
            // the list keeps its previous items.
            string vlan = op.SelectCabinetVlan(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim()).Tables[0].Rows[0]["vlan"].ToString().Trim();
            lBox_allVlanIP.DataSource = op.SelectCabinetVlanIP(ddl_cRoom.Text.Trim(), vlan).Tables[0].DefaultView;
            lBox_allVlanIP.DataTextField = "ip";
            lBox_allVlanIP.DataValueField = "ip";
            lBox_allVlanIP.DataBind();
        }
        catch
        {

        }
    }
    /// <summary>
    /// 服务器托管申请
    /// </summary>
    protected void btn_shenqing_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            return;
        }

        #region 权限验证
        // Permission is checked again on submit because the page-load check runs only on the first
        // request.
        if (op.CheckLimit(Session["aID"].ToString(), 26) == false)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器托管申请权限！');parent.mainFrame.history.go(-1);", true);
            return;
        }
        #endregion


        if (ddl_cRoom.Text.Trim() == "" || ddl_cID.Text.Trim() == "" || ddl_mID.Text.Trim() == "" || ddl_rYongtu.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('机房、机柜、机位、用途不能为空！');", true);
            return;
        }
        if (txt_kehu.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('客户不能为空！');", true);
            return;
        }
        // The customer must be found in the 其他 category with the current admin as agent; otherwise
        // the request is refused.
        if (op.SearchAdminPeople("其他", txt_kehu.Text.Trim(), Session["aID"].ToString().Trim()).Tables[0].Rows.Count == 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('该客户不存在！或者你不是他的代理人！请先注册或让管理员更改代理人！');", true);
            return;
        }
        else
        {
            // Column 2 of the prefix's room row supplies the leading part of the new ID, followed
            // by the number shown in lbl_sID.
            string sID = op.SearchJF(ddl_sIDhead.SelectedValue).Tables[0].Rows[0][2].ToString() + lbl_sID.Text.Trim();
            string useIP = "";
            // Joins the chosen addresses with hyphens and no trailing one: items A, B, C give
            // A-B-C, and an empty list gives an empty string.
            for (int i = 0; i < lBox_useIP.Items.Count; i++)
            {
                if (i == lBox_useIP.Items.Count - 1)
                {
                    useIP = useIP + lBox_useIP.Items[i].Text.Trim();
                }
                else
                {
                    useIP = useIP + lBox_useIP.Items[i].Text.Trim() + "-";
                }
            }
            // A positive return from InsertServerTSpro counts as success and opens myApply.aspx;
            // zero or less shows the failure alert.
            if (op.InsertServerTSpro(sID, txt_kehu.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim(), useIP, ddl_sDaikuan.Text.Trim(), ddl_mHeight.Text.Trim(), txt_sRemark.Text.Trim(), ddl_rYongtu.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器申请成功！');location='myApply.aspx'", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器申请失败！');", true);
            }
        }
    }
    /// <summary>
    /// Moves the selected address from the available list to the chosen list; Remove by text drops
    /// the first item with that text.
    /// </summary>
    protected void imgBtn_insert_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_allVlanIP.SelectedItem == null)
        {
            return;
        }
        lBox_useIP.Items.Add(lBox_allVlanIP.SelectedItem.Text.Trim());
        lBox_allVlanIP.Items.Remove(lBox_allVlanIP.SelectedItem.Text.Trim());
    }
    /// <summary>
    /// Reverse move: the address goes back to the end of the available list and is removed from the
    /// chosen list.
    /// </summary>
    protected void imgBtn_delete_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_useIP.SelectedItem == null)
        {
            return;
        }
        lBox_allVlanIP.Items.Add(lBox_useIP.SelectedItem.Text.Trim());
        lBox_useIP.Items.Remove(lBox_useIP.SelectedItem.Text.Trim());
    }
    protected void ddl_mID_SelectedIndexChanged(object sender, EventArgs e)
    {
        lBox_allIP();
    }
}
