/*
 * Assigns IP addresses to a server (sID) under a purchased product (uProductID). On first load,
 * after session and parameter checks, loadData fills the grid and shows the remaining count.
 * loadTable binds the server's configured IPs, recomputes the remaining count, locks the location
 * dropdowns and loads free addresses. ButtonLeft and ButtonRight move addresses between the free
 * list and the pre-selection, and ButtonSConfig commits the pre-selection. The remaining count is
 * kept only as LabelsurplusIP text in the form "N个", which each handler parses back by dropping
 * the last character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

//配置ip用这个类
public partial class Question_ConfigTG : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Page.RegisterStartupScript("load", "<script>alert('你还未登录,请先登录!');</script>");
                return;
            }
            string sID = Request.Params["sID"];
            string uProductID = Request.Params["uProductID"];
            // Both parameters are required; if either is missing, an alert is registered and
            // loadData never runs, so the hidden fields stay empty.
            if (uProductID == null || uProductID == "")
            {
                Page.RegisterStartupScript("load", "<script>alert('读取产品失败!');</script>");
                return;
            }
            if (sID == "" || sID == null)
            {
                Page.RegisterStartupScript("load", "<script>alert('读取产品失败!');</script>");
                return;
            }
            loadData(uProductID, sID);
        }
    }
    protected void loadData(string uProductID, string sID)
    {
        // TextBoxSID and HDuProductID carry the two keys across postbacks; the later handlers read
        // them instead of the request.
        TextBoxSID.Text = sID;
        HDuProductID.Value = uProductID;

        // The grid comes from the lookup keyed by sID. The count comes from the "ips" column of
        // row 0 of the lookup keyed by the numeric uProductID, and Convert.ToInt32 throws if that
        // value is not numeric.
        GridView1.DataSource = op.SelectuProductByID(sID);
        GridView1.DataBind();
        DataTable dt=op.selectuProductByID(Convert.ToInt32(uProductID)).Tables[0];
        // For example, an ips value of 5 gives "5个", which the other handlers turn back into 5.
        LabelsurplusIP.Text = dt.Rows[0]["ips"].ToString() + "个";
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    /// <summary>
    /// 加载下拉表格和sip和群组
    /// </summary>
    protected string loadTable(string room,string pIP)
    {
        // pIP must use the same "N个" form: with pIP "5个" and 2 configured addresses, the label
        // becomes "3个". The method always returns "".
        string sID=TextBoxSID.Text;
        LabelRoom.Text = room;
        try
        {
            DataSet dsUseIP = op.selectIPBySID(this.TextBoxSID.Text);
            ListBoxUseIP.DataSource = dsUseIP;
            ListBoxUseIP.DataValueField = "sIP";
            ListBoxUseIP.DataTextField = "sIP";
            ListBoxUseIP.DataBind();
            //剩余IP
            int temp=int.Parse(pIP.Substring(0,pIP.Length-1));
            LabelsurplusIP.Text = (temp - ListBoxUseIP.Items.Count)+"个";
            LabelsurplusIP.ForeColor = System.Drawing.Color.Red;

            //取群组和服务器群建立关系
            DataSet ds = op.SelectServerBySID(sID);
            // The dropdowns and free list change only when a server row exists, and row 0's cID
            // and mID are used.
            if(ds.Tables[0].Rows.Count>0)
            {
                string cID = ds.Tables[0].Rows[0]["cID"].ToString();
                string mID = ds.Tables[0].Rows[0]["mID"].ToString();

                // Row 0 of the position lookup supplies the dcID; an empty result throws and ends
                // in the catch below.
                DataSet ds1 = op.selectPosition(cID, mID);
                string dcID = ds1.Tables[0].Rows[0]["dcID"].ToString();


                //绑定下拉表格
                DropDownListTb.Items.Clear();
                DropDownListTb.Items.Add(new ListItem(cID, cID));
                // Each dropdown holds a single item and is disabled, so commits always use the
                // server's existing location.
                DropDownListTb.Enabled = false;
                //绑定下拉类型群组
                DropDownListTb_Position.Items.Clear();
                DropDownListTb_Position.Items.Add(new ListItem(mID, mID));
                DropDownListTb_Position.Enabled = false;

                //绑定未使用的IP
                loadUnUseIP(dcID);
            }
        }
        catch (Exception)
        {
            // One generic alert covers every failure in this sequence, and assignments made before
            // the failure stay on the page.
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('ip个数读取失败');", true);
        }
        return "";
    }
    /// <summary>
    /// 加载下拉类型群组
    /// </summary>
    protected void loadTablePosition(string tableName)
    {
        // The current remaining count, parsed from the label, is passed with the room to
        // SelectTablePName. Items show mID as text and dcID as value, and the selected value feeds
        // loadUnUseIP.
        if (tableName != "")
        {
            try
            {
                string sIP = LabelsurplusIP.Text;
                int sum = int.Parse(sIP.Substring(0, sIP.Length - 1));
                DataSet ds = op.SelectTablePName(tableName, LabelRoom.Text, sum);

                DropDownListTb_Position.DataSource = ds;
                DropDownListTb_Position.DataTextField = "mID";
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
            // An empty table name leaves only the placeholder, whose empty value makes loadUnUseIP
            // clear the free list.
            DropDownListTb_Position.Items.Clear();
            DropDownListTb_Position.Items.Insert(0, new ListItem("请选择", ""));
        }
    }
    /// <summary>
    /// 加载未使用的ip
    /// </summary>
    protected void loadUnUseIP(string dcID)
    {
        // An empty dcID clears only the free list and leaves the pre-selection as it is.
        if (dcID == "")
        {
            ListBoxIP.Items.Clear();
            return;
        }
        // If no vlan row is found, neither list changes.
        DataSet dsVlan = op.SelectVlan(dcID);
        if (dsVlan.Tables[0].Rows.Count > 0)
        {
            string v=dsVlan.Tables[0].Rows[0]["vlan"].ToString();
            // An empty vlan value shows "没有数据" and empties both lists.
            if(v=="")
            {
                LabelIPSection.Text = "没有数据";
                ListBoxIP.Items.Clear();
                ListBoxPreUse.Items.Clear();
                return;
            }
            LabelIPSection.Text = v;
            // Free addresses for the room and vlan replace the list, and the pre-selection is
            // cleared along with it.
            ListBoxIP.DataSource = op.SelectUnUseIP(LabelRoom.Text, v);
            ListBoxIP.DataTextField = "IP";
            ListBoxIP.DataValueField = "IP";
            ListBoxIP.DataBind();
            ListBoxPreUse.Items.Clear();
        }
    }
    /// <summary>
    /// 选择下拉表格后
    /// </summary>
    protected void DropDownListTb_SelectedIndexChanged(object sender, EventArgs e)
    {
        loadTablePosition(DropDownListTb.SelectedValue);
    }
    /// <summary>
    /// 选择下拉类型群组
    /// </summary>
    protected void DropDownListTb_Position_SelectedIndexChanged(object sender, EventArgs e)
    {
        loadUnUseIP(DropDownListTb_Position.SelectedValue);
    }

    protected void ButtonSConfig_Click(object sender, EventArgs e)
    {
        try
        {
            // The checks run in order (something picked, logged in, server key set), and the first
            // failure alerts and stops.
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
            if (TextBoxSID.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('服务器编号错误!');", true);
                return;
            }
            string msg = "";
            string s = "";
            //先判断预选的在未使用主机IP中是否存在
            foreach (ListItem li in ListBoxPreUse.Items)
            {
                // First pass: row 0 of each address lookup is read, and every pre-selected address
                // whose ipState is "已使用" is collected. If any is found, the page reloads and
                // nothing is configured.
                if (op.SelectIP(li.Text).Tables[0].Rows[0]["ipState"].ToString() == "已使用")
                {
                    // The doubled backslash leaves a literal \n in the script, which the browser's
                    // alert shows as a line break.
                    msg += li.Text + "  已被占用\\n";
                }
                s += li.Text + ",";
            }
            if (msg != "")
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('" + msg + "');location=location.href;", true);
                return;
            }
            //开始配置
            msg = "";
            // Second pass: each address is configured on its own, and a -1 result is recorded
            // without stopping the rest, so some addresses can succeed while others fail. The
            // location passed is the table's selected value and the position item's text (the
            // mID).
            foreach (ListItem li in ListBoxPreUse.Items)
            {
                int i = op.newServerIP(li.Text, Session["aID"].ToString(), TextBoxSID.Text.Trim(), DropDownListTb.SelectedValue, DropDownListTb_Position.SelectedItem.Text, HDuProductID.Value);
                if (i == -1)
                {
                    msg += li.Text + "  配置错误!\\n";
                }
            }
            if (msg == "")
            {
                // Only a fully clean run reloads the page; a partial failure just alerts the
                // failed addresses.
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('配置成功!');location=location.href;", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('" + msg + "');", true);
            }
        }
        catch (Exception)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('配置失败!');", true);
        }
    }

    /// <summary>
    /// Moves the selected free address into the pre-selection, within the remaining count.
    /// </summary>
    protected void ButtonLeft_Click(object sender, EventArgs e)
    {
        if (ListBoxIP.SelectedValue == "")
            return;

        try
        {
            // A count of 0 means everything is allocated. Otherwise the pre-selection must stay
            // below the count: with 3 remaining and 2 pre-selected, a third is accepted, and a
            // fourth is refused.
            int sum = int.Parse(LabelsurplusIP.Text.Substring(0, LabelsurplusIP.Text.Length - 1));
            if (sum - 1 < 0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你的IP已经分配完,请购买新IP!');", true);
                return;
            }
            else if((sum-ListBoxPreUse.Items.Count)<=0)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('你只能再分配"+sum+"个IP!');", true);
                return;
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('ip分配出错!');", true);
            return;
        }
        ListItem li = ListBoxIP.SelectedItem;
        //是否已配置
        foreach (ListItem item in ListBoxUseIP.Items)
        {
            if (item.Text == li.Text)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel2, this.GetType(), "click", "alert('此IP已配置!');", true);
                return;
            }
        }
        //是否预选
        for (int i = 0; i < ListBoxPreUse.Items.Count; i++)
        {
            if (li.Text == ListBoxPreUse.Items[i].Text)
            {
                ListBoxPreUse.SelectedIndex = i;
                return;
            }
        }
        // The address goes to the top of the pre-selection, leaves the free list, and is selected.
        ListBoxPreUse.Items.Insert(0, li);
        ListBoxIP.Items.Remove(li);
        ListBoxPreUse.SelectedIndex = 0;
    }
    /// <summary>
    /// Moves the selected pre-selected address back to the free list and refuses one whose text is
    /// already listed there.
    /// </summary>
    protected void ButtonRight_Click(object sender, EventArgs e)
    {
        if (ListBoxPreUse.SelectedValue == "")
            return;

        ListItem li = ListBoxPreUse.SelectedItem;
        foreach (ListItem item in ListBoxIP.Items)
        {
            if (item.Text == li.Text)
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
        // The address goes back to the top of the free list and leaves the pre-selection.
        // UpdatePanel2.Update() then refreshes the partial-page region.
        ListBoxIP.Items.Insert(0, li);
        ListBoxPreUse.Items.Remove(li);
        ListBoxIP.SelectedIndex = 0;
        UpdatePanel2.Update();
    }
}
