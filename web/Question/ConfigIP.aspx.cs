/*
 * Lets a logged-in user assign IP addresses from a product record to one of their servers. The
 * first load reads the product's state into hidden fields and lists the user's servers. Clicking a
 * row selects a server, and loadTable then either locks the table and position to where the server
 * already has IPs or offers tables in its room. Picking a position calls loadUnUseIP to list free
 * IPs. ButtonLeft_Click and ButtonRight_Click move IPs between ListBoxIP and the pending
 * ListBoxPreUse within the count shown in LabelsurplusIP. ButtonSConfig_Click rechecks everything
 * before calling ConfigServerIP.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class NetSafeSystem_ConfigIP : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup runs on the first request only; postbacks rely on view state for the hidden
        // fields, labels and lists.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                this.Page.RegisterStartupScript("load", "<script>alert('你还未登录,请先登录!');</script>");
                return;
            }
            string uProductID = Request.Params["uProductID"];
            if (uProductID == null || uProductID == "")
            {
                this.Page.RegisterStartupScript("load", "<script>alert('读取产品失败!');</script>");
                return;
            }
            loadData(uProductID);
        }
    }

    public void loadData(string uProductID)
    {
        try
        {
            // A non-numeric id or a missing row throws here; the catch then shows the login alert
            // only when the session has gone, and otherwise nothing is shown.
            DataSet datas = op.selectuProductByID(Convert.ToInt32(uProductID));
            HDuPID.Value = uProductID;
            HDState.Value = datas.Tables[0].Rows[0]["state"].ToString();
            string temp = datas.Tables[0].Rows[0]["state"].ToString();
            // A numeric state gets "个" appended, e.g. state "5" gives "5个", which loadTable and
            // the buttons later strip back to 5; the two text states are kept as they are.
            HDIP.Value = (temp == "已使用" || temp == "未使用") ? temp : temp + "个";

            // The server grid lists servers for the session's aID; its rows become clickable in
            // GridView1_RowDataBound.
            GridView1.DataSource = op.SelectServerByUserID((string)Session["aID"]);
            GridView1.DataBind();
        }
        catch (Exception)
        {
            if (Session["aID"] == null)
            {
                this.Page.RegisterStartupScript("load", "<script>alert('你还未登录,请先登录!');</script>");
                return;
            }
        }

    }
    protected string loadTable(string room, string pIP, string sID)
    {
        // A product in state "已使用" or "0" is treated as having none left, so the count is forced
        // to "0个", which makes ButtonLeft_Click refuse every IP.
        if (HDState.Value == "已使用" || HDState.Value == "0")
        {
            pIP = "0个";
        }
        LabelRoom.Text = room;
        try
        {
            DataSet dsUseIP = op.selectIPBySID(sID);
            ListBoxUseIP.DataSource = dsUseIP;
            ListBoxUseIP.DataValueField = "sIP";
            ListBoxUseIP.DataTextField = "sIP";
            ListBoxUseIP.DataBind();

            // Drops the trailing character, so "5个" parses to 5; if pIP holds "未使用", this parse
            // throws and the catch shows the read-failure alert.
            int ip = int.Parse(pIP.Substring(0, pIP.Length - 1));
            LabelsurplusIP.Text = pIP;
            LabelsurplusIP.ForeColor = System.Drawing.Color.Red;
            
            // A server that already has IPs keeps its place: the table and position lists are cut
            // to its cID and mID and disabled, and the free IPs come straight from that position's
            // dcID.
            if (dsUseIP.Tables[0].Rows.Count > 0)
            {
                DataSet dsServer = op.SelectServerBySID(sID);
                if (dsServer.Tables[0].Rows.Count > 0)
                {
                    string tbName = dsServer.Tables[0].Rows[0]["cID"].ToString();
                    string position = dsServer.Tables[0].Rows[0]["mID"].ToString();
                    DataSet positionds = op.selectPosition(tbName, position);
                    string dcID = positionds.Tables[0].Rows[0]["dcID"].ToString();
                    DropDownListTb.Items.Clear();
                    DropDownListTb.Items.Add(new ListItem(tbName, tbName));
                    DropDownListTb.Enabled = false;
                    DropDownListTb_Position.Items.Clear();
                    DropDownListTb_Position.Items.Add(new ListItem(position, position));
                    DropDownListTb_Position.Enabled = false;
                    loadUnUseIP(dcID);
                }
            }
            else
            {


                // A server with no IPs yet gets the tables in its room that SelectTableByRoom
                // returns for the remaining count, headed by an empty-valued placeholder so
                // loadTablePosition can tell when nothing is chosen.
                DataSet ds = op.SelectTableByRoom(room, ip);
                DropDownListTb.DataSource = ds;
                DropDownListTb.DataTextField = "cID";
                DropDownListTb.DataValueField = "cID";
                DropDownListTb.DataBind();
                DropDownListTb.Items.Insert(0, new ListItem("请选择", ""));
            }

        }
        catch (Exception)
        {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('ip个数读取失败');", true);
        }
        // Always returns an empty string; the work is done through the controls it fills.
        return "";
    }
    protected void loadTablePosition(string tableName)
    {
        // The empty value comes from the placeholder item and resets the position list.
        if (tableName != "")
        {
            try
            {
                // The count is reread from LabelsurplusIP, whose text set by loadTable is kept
                // across postbacks in view state.
                string pIP = this.LabelsurplusIP.Text;
                int ip = int.Parse(pIP.Substring(0, pIP.Length - 1));
                
                DataSet ds = op.SelectTablePName(tableName, LabelRoom.Text, ip);
                DropDownListTb_Position.DataSource = ds;
                DropDownListTb_Position.DataTextField = "mID";
                // Positions show mID but carry dcID as their value, which
                // DropDownListTb_Position_SelectedIndexChanged passes to loadUnUseIP.
                DropDownListTb_Position.DataValueField = "dcID";
                DropDownListTb_Position.DataBind();
                DropDownListTb_Position.Items.Insert(0, new ListItem("请选择", ""));


            }
            catch
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('ip个数读取失败');", true);
            }
        }
        else
        {
            DropDownListTb_Position.Items.Clear();
            DropDownListTb_Position.Items.Insert(0, new ListItem("请选择", ""));
        }
    }

    protected void loadUnUseIP(string dcID)
    {
        // An empty dcID from the placeholder clears only the free list; the pending list stays as
        // it is.
        if (dcID == "")
        {
            ListBoxIP.Items.Clear();
            return;
        }
        DataSet dsVlan = op.SelectVlan(dcID);
        // With no row for the position, both lists and LabelIPSection are left unchanged.
        if (dsVlan.Tables[0].Rows.Count > 0)
        {
            string vlan = dsVlan.Tables[0].Rows[0]["vlan"].ToString();
            if (vlan == "")
            {
                LabelIPSection.Text = "没有数据";
                ListBoxIP.Items.Clear();
                ListBoxPreUse.Items.Clear();
                return;
            }
            LabelIPSection.Text = vlan;
            // Free IPs are looked up by room and vlan, and the pending list is cleared so no IP
            // picked at another position stays pending.
            DataSet ds = op.SelectUnUseIP(LabelRoom.Text, vlan);
            ListBoxIP.DataSource = ds;
            ListBoxIP.DataTextField = "IP";
            ListBoxIP.DataValueField = "IP";
            ListBoxIP.DataBind();
            ListBoxPreUse.Items.Clear();
        }
    }



    protected void DropDownListTb_SelectedIndexChanged(object sender, EventArgs e)
    {
        loadTablePosition(DropDownListTb.SelectedValue);
    }
    protected void DropDownListTb_Position_SelectedIndexChanged(object sender, EventArgs e)
    {
        loadUnUseIP(DropDownListTb_Position.SelectedValue);
    }
    protected void ButtonLeft_Click(object sender, EventArgs e)
    {
        if (ListBoxIP.SelectedValue == "")
        {
            return;
        }
        try
        {
            
            // The remaining count caps the pending list: a count of 0 is refused outright, and
            // with "3个" a fourth IP is refused once three are pending, since 3 - 3 <= 0.
            int surplusIP = int.Parse(LabelsurplusIP.Text.Substring(0, LabelsurplusIP.Text.Length - 1));
            if (surplusIP - 1 < 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你的IP已经分配完,请购买新IP!');", true);
                return;
            }
             if (surplusIP - ListBoxPreUse.Items.Count <= 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你只能再分配"+surplusIP+"个IP!');", true);
                return;
            }
        
            
        }
        catch
        {
            // A label whose text, minus its last character, is not a number lands here.
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('ip分配出错!');", true);
            return;
        }
        // The selected free IP is refused when the server already uses it, and only reselected
        // when it is already pending.
        ListItem li = ListBoxIP.SelectedItem;
        foreach (ListItem content in ListBoxUseIP.Items)
        {
            if (content.Text == li.Text)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('此IP已配置!');", true);
                return;
            }
        }
        for (int i = 0; i < ListBoxPreUse.Items.Count; i++)
        {
            if (li.Text == ListBoxPreUse.Items[i].Text)
            {
                ListBoxPreUse.SelectedIndex = i;
                return;
            }
        }
        // The same ListItem object moves to the top of the pending list and is selected there;
        // removing it from ListBoxIP matches by its text and value.
        ListBoxPreUse.Items.Insert(0, li);
        ListBoxIP.Items.Remove(li);
        ListBoxPreUse.SelectedIndex = 0;

    }
    protected void ButtonRight_Click(object sender, EventArgs e)
    {
        if (ListBoxPreUse.SelectedValue == "")
        {
            return;
        }
        // Moving back is refused when the free list already holds an IP with the same text.
        ListItem li = ListBoxPreUse.SelectedItem;
        foreach (ListItem content in ListBoxIP.Items)
        {
            if (content.Text == li.Text)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('此IP已配置!');", true);
                return;
            }
        }
        for (int i = 0; i < ListBoxIP.Items.Count; i++)
        {
            if (li.Text == ListBoxIP.Items[i].Text)
            {
                ListBoxIP.SelectedIndex = i;
                return;
            }
        }
        ListBoxIP.Items.Insert(0, li);
        ListBoxPreUse.Items.Remove(li);
        ListBoxIP.SelectedIndex = 0;
        this.UpdatePanel2.Update();

    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The server id is the text of the clicked row's first cell.
        GridViewRow gvr = GridView1.SelectedRow;
        string sID = gvr.Cells[0].Text;
        if (sID == "" || sID == null)
        {
            return;
        }
        DataSet ds = op.SelectServerBySID(sID);
        if (ds.Tables[0].Rows.Count == 0)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "select", "alert('未找到服务器');", true);
            return;
        }

        // GridView renders empty cells as "&nbsp;", so that is stripped before testing that cells
        // 3 and 4 are filled; a server missing either is refused.
        if (gvr.Cells[3].Text.Replace("&nbsp;", "").Trim() == "" || gvr.Cells[4].Text.Replace("&nbsp;", "").Trim() == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "select", "alert('服务器的位置不确定,请重新选择');", true);
            return;
        }
        
            // HDIP carries the product count from loadData, and the server's cRoom decides which
            // tables are offered.
            loadTable(ds.Tables[0].Rows[0]["cRoom"].ToString(), HDIP.Value, sID);
        



    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking anywhere in a row posts back the grid's Select$index command, which raises
            // GridView1_SelectedIndexChanged. The script also resets every sibling row to white
            // with hover colours and leaves the clicked row highlighted without hover changes.
            e.Row.Attributes.Add("onClick", "javascript:__doPostBack('" + GridView1.ID + "','Select$" + e.Row.RowIndex + "');for(var i=0;i<this.parentNode.children.length;i++){this.parentNode.children[i].style.backgroundColor='#FFF';this.parentNode.children[i].onmouseover=function(){this.style.backgroundColor='#D6DFF7';};this.parentNode.children[i].onmouseout=function(){this.style.backgroundColor='#FFF';};};this.style.backgroundColor='#579AF5';this.onmouseover='';this.onmouseout='';");
            e.Row.Attributes.Add("style", "cursor:pointer;");
            e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='#D6DFF7';");
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor='#FFF';");
        }
    }
    protected void ButtonSConfig_Click(object sender, EventArgs e)
    {

        try
        {

            // Checks run in order, and each failure shows an alert and stops: pending IPs, login,
            // product state, IP supply, server position, server id, product id.
            if (ListBoxPreUse.Items.Count == 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你没有选择IP!');", true);
                return;
            }
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你还未登录!');", true);
                return;
            }
            if (HDState.Value == "已使用" || HDState.Value == "0")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('此产品已经配置过了!');", true);
                return;
            }
            // Leftover count after this allocation, e.g. "5个" with 3 pending gives 2; a positive
            // leftover is refused only when the free list is empty, so a partial allocation passes
            // while free IPs remain.
            int surplus = Convert.ToInt32(LabelsurplusIP.Text.Substring(0, LabelsurplusIP.Text.Length - 1)) - ListBoxPreUse.Items.Count;
            if (surplus > 0 && ListBoxIP.Items.Count == 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('此位置的IP不够,请联系管理员!');", true);
                return;
            }
            GridViewRow gvr = GridView1.SelectedRow;
            if (gvr.Cells[3].Text.Replace("&nbsp;", "").Trim() == "" || gvr.Cells[4].Text.Replace("&nbsp;", "").Trim() == "")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "select", "alert('您选择的服务器不正确!');", true);
                return;
            }


            // Same row as gvr, read through SelectedIndex.
            string sID = GridView1.Rows[GridView1.SelectedIndex].Cells[0].Text;

            if (sID == "" || sID == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('服务器未找到!');", true);
                return;
            }
            string uPID = HDuPID.Value;
            if (uPID == "" || uPID == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('用户产品未找到!');", true);
                return;
            }
            string usedIP = "";
            string ips = "";
            foreach (ListItem li in ListBoxPreUse.Items)
            {
                // Each pending IP is checked again in the database, since it may have been taken
                // after the list was loaded. Every taken one is listed in a single alert, and
                // "\\n" becomes a line break inside the script string.
                if (op.SelectIP(li.Text).Tables[0].Rows[0]["ipState"].ToString() == "已使用")
                {
                    usedIP += li.Text + "  已被占用\\n";
                }
                ips += li.Text + ",";


            }
            if (usedIP != "")
            {
                // Assigning location.href to location reloads the page, so the lists are rebuilt
                // from current data.
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('" + usedIP + "');location=location.href;", true);
                return;
            }
            // Drops the trailing comma, e.g. "a,b," becomes "a,b"; the list is never empty here
            // because the first check required pending IPs.
            ips = ips.Substring(0, ips.Length - 1);

            // This record is looked up by the selected server's id text, and its "ips" column must
            // be "0" before configuring goes on.
            DataSet product = op.SelectuProductByID(GridView1.SelectedRow.Cells[0].Text);
            if (product.Tables[0].Rows[0]["ips"].ToString() != "0")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('您的服务器还未配置完IP,请先配置完再分配IP!');location=location.href;", true);
                return;
            }

            // ConfigServerIP returns 0 on success, which sends the parent frame to MyProduct.aspx;
            // any other value is reported as a failure.
            int value = op.ConfigServerIP(sID, ips, Session["aID"].ToString(), uPID);
            if (value == 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('配置成功!');parent.location='MyProduct.aspx';", true);
                return;
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('配置失败');", true);
            }

        }
        catch (Exception)
        {
            // Any exception in the chain, such as a missing row or a count that cannot be parsed,
            // ends in this generic failure alert.
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('配置失败!');", true);
        }
    }
}
