/*
 * Lets a signed-in user attach IP addresses to a rented server product and record where that
 * server sits. Page_Load sends IP and 托管 products to their own pages and otherwise fills the grid
 * and the remaining-IP label. After that, loadTable, loadTablePosition and loadUnUseIP cascade
 * from cabinet to position to the free IPs of that position's VLAN. ButtonLeft_Click and
 * ButtonRight_Click move addresses between the free list and ListBoxPreUse, and
 * ButtonSConfig_Click rechecks and saves each picked address, then calls insertUP to record the
 * server. State passes between postbacks only through controls: TextBoxSID, HDuProductID,
 * LabelRoom and LabelsurplusIP, whose text is always written with a trailing 个 that later code
 * strips before parsing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Question_ConfigProduct : System.Web.UI.Page
{
    /// <summary>
    /// Single Operation instance used for every data call on this page; a new page object, and so a
    /// new instance, is created for each request.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; postbacks rely on the controls filled here and are
        // driven by the event handlers.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                // Without a signed-in user the page only shows an alert and stays empty.
                Page.RegisterStartupScript("load", "<script>alert('你还未登录,请先登录!');</script>");
                return;
            }
            string sID = Request.Params["sID"];
            string pType = Request.Params["pType"];
            string uProductID = Request.Params["uProductID"];
            // IP products are configured on ConfigIP.aspx; a missing or empty uProductID stops
            // here with an alert instead of redirecting.
            if (pType.ToUpper() == "IP")
            {
                if (uProductID == null || uProductID == "")
                {
                    Page.RegisterStartupScript("load", "<script>alert('读取产品失败!');</script>");
                    return;
                }
                else
                {
                    // Response.Redirect ends the response, so nothing below runs after it.
                    Response.Redirect("ConfigIP.aspx?uProductID=" + uProductID);
                }
            }
            // This is an exact string match, unlike the case-insensitive IP test above.
            if (pType == "托管")
            {
                Response.Redirect("ConfigTG.aspx?uProductID=" + uProductID+"&sID="+sID);
                return;
            }
            // Only a non-empty sID loads data; otherwise the page renders with empty controls.
            if (sID != null && sID != "")
            {
                loadData(sID, uProductID);
            }
        }
    }
    protected void loadData(string upID, string uProductID)
    {
        // Seeds the state later handlers read back: the product ID goes to the hidden field for
        // insertUP and ButtonSConfig_Click, and upID goes to TextBoxSID for loadTable and the
        // save. The two lookups differ only in letter case: the string one fills the grid by sID,
        // and the int one supplies the product's ips count from its first row.
        HDuProductID.Value = uProductID;
        TextBoxSID.Text = upID;
        GridView1.DataSource = op.SelectuProductByID(upID);
        GridView1.DataBind();
        DataTable dt = op.selectuProductByID(Convert.ToInt32(uProductID)).Tables[0];
        // Stored as, for example, "5个"; loadTablePosition and ButtonLeft_Click drop the last
        // character and parse the rest.
        LabelsurplusIP.Text = dt.Rows[0]["ips"].ToString() + "个";
    }
    protected void insertUP()
    {
        // Records the configured server after every IP was saved. Cabinet and position come from
        // the dropdowns as they are now. The position is read from its Text (the mID) because its
        // Value is the dcID when filled by loadTablePosition but the mID when locked by loadTable.
        string uProductID=HDuProductID.Value.Trim();
        string sID = TextBoxSID.Text.Trim();
        DataTable productDT = op.selectuProductByID(Convert.ToInt32(uProductID)).Tables[0];
        DataTable dt= op.SelectuProductByID(sID).Tables[0];
        // userServerTrue is true exactly when slecteUserServerIDT returns 0; only the other case
        // first calls InsertUserServer with the aID taken from the product row.
        if (userServerTrue(sID))
        {
            op.InsertServer(sID, "租赁", dt.Rows[0]["pMainBoard"].ToString(), "", dt.Rows[0]["pRoom"].ToString(),
                 DropDownListTb.SelectedValue.Trim(), DropDownListTb_Position.SelectedItem.Text.Trim(), "", "", dt.Rows[0]["aID"].ToString(), dt.Rows[0]["aName"].ToString());
        }
        else
        {
            op.InsertUserServer(sID, productDT.Rows[0]["aID"].ToString());
            op.InsertServer(sID, "租赁", dt.Rows[0]["pMainBoard"].ToString(), "", dt.Rows[0]["pRoom"].ToString(),
           DropDownListTb.SelectedValue.Trim(), DropDownListTb_Position.SelectedItem.Text.Trim(), "", "", dt.Rows[0]["aID"].ToString(), dt.Rows[0]["aName"].ToString());
        }
    }
    protected bool userServerTrue(string upID)
    {
        if (op.slecteUserServerIDT(upID) == 0)
        {
            return true;
        }
        return false;
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    /// <summary>
    /// 读取托管数据
    /// </summary>
    /// <param name="room"></param>
    /// <param name="pIP"></param>
    /// <returns></returns>
    protected string loadTable(string room, string pIP)
    {
        // Lists the IPs already bound to the server in TextBoxSID and prepares the cabinet
        // controls. It always returns an empty string, so all of its work is in the controls it
        // fills.
        string upID = TextBoxSID.Text;
        LabelRoom.Text = room;
        try
        {
        
            DataSet ds = op.selectIPBySID(TextBoxSID.Text);
       
            ListBoxUseIP.DataSource = ds;
            ListBoxUseIP.DataValueField="sIP";
            ListBoxUseIP.DataTextField = "sIP";
            ListBoxUseIP.DataBind();
            
            //剩余ip数量
            int sIP = int.Parse(pIP.Substring(0, pIP.Length - 1));
            // Remaining equals the purchased count in pIP minus the addresses already bound; for
            // example, pIP "8个" with 3 bound gives "5个".
            LabelsurplusIP.Text = (sIP - ListBoxUseIP.Items.Count) + "个";
            LabelsurplusIP.ForeColor = System.Drawing.Color.Red;

            // A server that already has IPs keeps its cabinet and position: both dropdowns are
            // replaced by that single fixed item and disabled, and the free list loads directly
            // for its dcID.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataSet dsServer = op.SelectServerBySID(upID);
                /**************************载入ip*/
                if (dsServer.Tables[0].Rows.Count > 0)
                {
                    //获得机柜编号，机位编号
                    string c = dsServer.Tables[0].Rows[0]["cID"].ToString();
                    string m = dsServer.Tables[0].Rows[0]["mID"].ToString();

                    //根据机柜编号机位编号查询返回当前服务器所在机位的dcID
                    DataSet dsPosition = op.selectPosition(c, m);
                    // Rows[0] requires selectPosition to find the cabinet/position pair; an empty
                    // result throws into the catch below.
                    string dc_id = dsPosition.Tables[0].Rows[0]["dcID"].ToString();
                    DropDownListTb.Items.Clear();
                    DropDownListTb.Items.Add(new ListItem(c, c));
                    DropDownListTb.Enabled = false;

                    DropDownListTb_Position.Items.Clear();
                    // Here both value and text are the mID, not the dcID that loadTablePosition
                    // uses as the value.
                    DropDownListTb_Position.Items.Add(new ListItem(m, m));
                    DropDownListTb_Position.Enabled = false;
                    
                    loadUnUseIP(dc_id);
                }
            }
            else
            {
                // With no bound IPs the user chooses a cabinet, and SelectTableByRoom receives the
                // purchased count sIP. The blank-value placeholder lets loadTablePosition clear
                // the positions when it is chosen again.
                DataSet ds1 = op.SelectTableByRoom(room, sIP);
                DropDownListTb.DataSource = ds1;
                DropDownListTb.DataTextField = "cID";
                DropDownListTb.DataValueField = "cID";
                DropDownListTb.DataBind();
                DropDownListTb.Items.Insert(0, new ListItem("请选择", ""));
            }
        }
        catch (Exception er)
        {
            // Any failure in the lookups or the parsing ends in this single alert; controls keep
            // whatever was set before the error.
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(),
           "click", "alert('ip个数读取失败');",
           true);
        }
        return "";
    }
    protected void loadTablePosition(string tableName)
    {
        // The placeholder has an empty value, so choosing it resets the position list instead of
        // querying.
        if (tableName != "")
        {
            try
            {
                string siP = LabelsurplusIP.Text;
                // Positions are requested with the remaining count, not the purchased one.
                int sIP = int.Parse(siP.Substring(0, siP.Length - 1));
                DataSet ds1 = op.SelectTablePName(tableName, LabelRoom.Text, sIP);
                DropDownListTb_Position.DataSource = ds1;
                DropDownListTb_Position.DataTextField = "mID";
                // Text is the mID shown to the user; Value is the dcID that
                // DropDownListTb_Position_SelectedIndexChanged passes to loadUnUseIP.
                DropDownListTb_Position.DataValueField = "dcID";
                DropDownListTb_Position.DataBind();
                DropDownListTb_Position.Items.Insert(0, new ListItem("请选择", ""));
            }
            catch
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(),
          "click", "alert('ip个数读取失败');",
          true);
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
        // An empty dcID (the placeholder) only clears the free list; ListBoxPreUse keeps its
        // items.
        if (dcID == "")
        {
            ListBoxIP.Items.Clear();
            return;
        }
        DataSet dsVlan = op.SelectVlan(dcID);
        // When SelectVlan returns no rows nothing changes, so both lists keep their previous
        // contents.
        if (dsVlan.Tables[0].Rows.Count > 0)
        {
            //得到这一机位的网段
            string v = dsVlan.Tables[0].Rows[0]["vlan"].ToString();
            if (v == "")
            {
                LabelIPSection.Text = "没有数据";
                ListBoxIP.Items.Clear();
                ListBoxPreUse.Items.Clear();
                return;
            }

            LabelIPSection.Text = v;
            //搜索未被使用的ip和已预使用的ip             
            ListBoxIP.DataSource = op.SelectUnUseIP(LabelRoom.Text, v);
            ListBoxIP.DataTextField = "IP";
            ListBoxIP.DataValueField = "IP";
            ListBoxIP.DataBind();
            // Picks made for another position are dropped whenever a new free list is loaded.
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
    /// <summary>
    /// 购买ip
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonSConfig_Click(object sender, EventArgs e)
    {
        try
        {
            // The checks run in this order: picks present, then session, then sID; each failure
            // alerts and stops before any data call.
            if (ListBoxPreUse.Items.Count == 0)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('你没有选择IP!');", true);
                return;
            }

            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('你还未登录!');parent.parent.location='../Default.aspx';", true);
                return;
            }
            string sID = TextBoxSID.Text.Trim();
            if (sID == "" || sID == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('产品未找到!');", true);
                return;
            }
            string s = "";
            string str = "";
            //判断IP是否被占用了??
            foreach (ListItem li in ListBoxPreUse.Items)
            {
                // Every picked IP is rechecked against its stored ipState before any is saved, and
                // a single taken address aborts the whole save.
                DataSet ds = op.SelectIP(li.Text);
                if (ds.Tables[0].Rows[0]["ipState"].ToString() == "已使用")
                {
                    // The C# "\\n" puts a backslash-n into the script, which JavaScript reads as a
                    // newline inside the alert text.
                    s += li.Text + "  已被占用\\n";
                }
                str += li.Text + ",";
            }
            if (s != "")
            {
                // Reloading the page resets the lists, so the user must pick again.
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('" + s + "');location=location.href;", true);
                return;
            }
            s = "";
            foreach (ListItem li in ListBoxPreUse.Items)
            {
                //循环插入ip
                int i;
                // Each address is saved with the session user, sID, the cabinet value, the
                // position text (the mID) and the product ID. A return of -1 marks a failure, and
                // the loop continues with the rest without undoing earlier calls.
                i = op.newServerIP(li.Text, Session["aID"].ToString(), sID, DropDownListTb.SelectedValue,DropDownListTb_Position.SelectedItem.Text,HDuProductID.Value);
                if (i == -1)
                {
                    s += li.Text + "  配置错误!\\n";
                }
            }
            // insertUP runs only when no address failed; after any failure the failed addresses
            // are listed and the server is not recorded.
            if (s == "")
            {
                insertUP();
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('配置成功!');location='Servers.aspx';", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('" + s + "');", true);
            }
        }
        catch (Exception er)
        {
            // Exceptions from any lookup or save end here; calls already made are not reversed by
            // this handler.
            ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('配置失败!');", true);
        }
    }
    /// <summary>
    /// 按钮左
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonLeft_Click(object sender, EventArgs e)
    {
        // Moves the selected free IP into ListBoxPreUse; when nothing is selected, nothing
        // happens.
        if (ListBoxIP.SelectedValue == "")
        {
            return;
        }
            int i = 0;
            try
            {
                //剩余的ip个数
                i = int.Parse(LabelsurplusIP.Text.Substring(0, LabelsurplusIP.Text.Length - 1));
                // A remaining count below 1 means no address is left to assign.
                if (i - 1 < 0)
                {
                    //如果剩余ip为0
                    ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('你的IP已经分配完,请购买新IP!');", true);
                    return;
                }
                else
                {
                    //如果剩余ip小于等于已配置的ip
                    if (i - ListBoxPreUse.Items.Count <= 0)
                    {
                        // The label is not decremented as IPs are picked, so the cap compares it
                        // with the number already in ListBoxPreUse. For example, with "2个" left
                        // and two picks made, 2 - 2 = 0 and a third pick is refused.
                        ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('你只能再分配" + i + "个IP!');", true);
                        return;
                    }
                }
            }
            catch
            {
                // A label without a parsable number before its suffix lands here.
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('ip分配出错!');", true);
                return;
            }
            //判断选中的ip在之前是否已经分配给用户
            ListItem li = ListBoxIP.SelectedItem;
            //判断你选中的ip是否已经被分配给自己
            foreach (ListItem l in ListBoxUseIP.Items)
            {
                // Addresses already bound to this server in ListBoxUseIP are refused.
                if (l.Text == li.Text)
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('此IP已配置!');", true);
                    return; 
                }
            }
            for (int k = 0; k < ListBoxPreUse.Items.Count; k++)
            {
                // A repeated pick only selects the existing entry instead of adding it twice.
                if (li.Text == ListBoxPreUse.Items[k].Text)
                {
                    ListBoxPreUse.SelectedIndex = k;
                    return;
                }
            }

            // The same ListItem object is moved to the top of ListBoxPreUse and stays selected
            // there.
            ListBoxPreUse.Items.Insert(0, li);
            ListBoxIP.Items.Remove(li);
            ListBoxPreUse.SelectedIndex = 0;
    }
    /// <summary>
    /// 按钮右
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ButtonRight_Click(object sender, EventArgs e)
    {
        // Returns a picked IP to the free list, the reverse of ButtonLeft_Click.
        if (ListBoxPreUse.SelectedValue == "")
        {
            return;
        }
        ListItem li = ListBoxPreUse.SelectedItem;
        //判断你选中的ip是否已经被分配给自己
        foreach (ListItem l in ListBoxIP.Items)
        {
            // If the same text already appears in ListBoxIP, the move is refused with an alert.
            if (l.Text == li.Text)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel2, this.GetType(), "click", "alert('此IP已配置!');", true);
                return;
            }
        }

        for (int k = 0; k < ListBoxIP.Items.Count; k++)
        {
            if (li.Text == ListBoxIP.Items[k].Text)
            {
                ListBoxIP.SelectedIndex = k;
                return;
            }
        }
        // The item goes to the top of the free list, so that list's order no longer follows the
        // data source.
        ListBoxIP.Items.Insert(0, li);
        ListBoxPreUse.Items.Remove(li);
        ListBoxIP.SelectedIndex = 0;
        // Asks UpdatePanel2 to render in the partial-page response so both lists show the move.
        UpdatePanel2.Update();
    }
}
