/*
 * Adds and updates IP address records for a chosen room and VLAN, in three forms: one address, a
 * newline-separated list, or a range of last-octet numbers under three fixed octets. First load
 * checks the session and access code 17, fills the admin labels and binds both drop-downs from
 * SearchJF and SearchVlan. Each action handler rechecks the session and its access code, validates
 * the inputs, calls InsertIP or UpdateIP per address and records the action through InsertOperate.
 * lbtn_xiugai switches the visible buttons between the add set and the update set, and JsEncode
 * escapes addresses placed inside alert scripts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ipAdmin_InsertIP : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                    return;
                }
                else if (!op.CheckLimit(Session["aID"].ToString(), 17))
                {
                    Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
                lbl_aName1.Text = Session["aName"].ToString();
                lbl_aName2.Text = Session["aName"].ToString();
                lbl_aName3.Text = Session["aName"].ToString();
            }
            catch
            {
                Response.Write("<script>alert('未登录或超时,请登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
            }
            // A return inside the try above leaves the drop-downs unbound; after a caught
            // exception they are still bound.
            databind_ddlJF();
            databind_ddlVLAN();
        }
    } 
    /// <summary>
    /// 绑定机房
    /// </summary>
    protected void databind_ddlJF()
    {
        // The room name serves as both display text and value, so ddl_cRoom.Text later yields the
        // name itself.
        ddl_cRoom.DataSource = op.SearchJF().Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    /// <summary>
    /// 绑定VLAN
    /// </summary>
    protected void databind_ddlVLAN()
    {
        ddl_vlan.DataSource = op.SearchVlan().Tables[0].DefaultView;
        ddl_vlan.DataTextField = "vlan";
        ddl_vlan.DataValueField = "vlan";
        ddl_vlan.DataBind();
    } 
    //批量添加ip
    protected void btn_more_Click(object sender, EventArgs e)
    {
        // Only toggles which input panel shows; btn_more and Button1 keep these roles after
        // lbtn_xiugai relabels them for updating.
        single.Visible = false;
        multi.Visible = true;
    }
    //单个添加ip
    protected void Button1_Click(object sender, EventArgs e)
    {
        single.Visible = true;
        multi.Visible = false;
    }
    /// <summary>
    /// 添加IP
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_insert_Click(object sender, EventArgs e)
    {       
        //权限判断
       if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 17))
        {
            Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        // Text is the selected value, which is empty when a list has no items.
        if (ddl_vlan.Text == "" || ddl_cRoom.Text == "")
        {
            cylatro.WebMessageBox.Show("注意：机房或者VLAN不能为空！");        
            return;
        }
        try
        {
            // The address is looked up first and inserted only if absent; the audit record follows
            // the insert, so a failed insert writes no log entry.
            if (op.SelectIP(txt_ip.Text.Trim()).Tables[0].Rows.Count > 0)
            {
                cylatro.WebMessageBox.Show("注意：此IP已存在！");                
            }
            else
            {
                op.InsertIP(txt_ip.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                op.InsertOperate("添加", "IP地址", txt_ip.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());//插入操作事件
                cylatro.WebMessageBox.Show("此IP添加成功！", "InsertIP.aspx");
            }
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：IP添加失败！");            
        }
    }
    /// <summary>
    /// ip批量添加
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_addMulti_Click(object sender, EventArgs e)
    {       
        //权限判断
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 17))
        {
            Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        if (ddl_vlan.Text == "" || ddl_cRoom.Text == "")
        {
            cylatro.WebMessageBox.Show("注意：机房或者VLAN不能为空！");
            return;
        }

        string ipText = txt_ipMut.Text.Trim();
        string[] ipArr;
        int i; int j;
        // Splitting on \n alone leaves a \r at the end of Windows lines, which the Trim calls
        // below strip; the Trim on the whole text above removes leading and trailing blank lines.
        ipArr = ipText.Split('\n');
        try
        {
            // Every address is checked before any is inserted, so one duplicate leaves the whole
            // list unwritten; an exception part way through the insert loop keeps the rows already
            // inserted.
            for (i = 0; i < ipArr.Length; i++)
            {
                if (op.SelectIP(ipArr[i].Trim()).Tables[0].Rows.Count > 0)
                {
                    // JsEncode keeps the user's text from ending the alert's string literal.
                    Response.Write("<script>alert('注意：IP:" + JsEncode(ipArr[i].Trim()) + "已存在！')</script>");    
                    return;
                }
            }
            for (j = 0; j < ipArr.Length; j++)
            {
                op.InsertIP(ipArr[j].Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
                op.InsertOperate("添加", "IP地址", ipArr[j].Trim(), Session["aID"].ToString(), Session["aName"].ToString());//插入操作事件
            }
            cylatro.WebMessageBox.Show("IP添加成功！", "InsertIP.aspx");
        }
        catch
        {
            cylatro.WebMessageBox.Show("IP添加失败！");  
        }
    }
    /// <summary>
    /// ip批量添加
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_add_Click(object sender, EventArgs e)
    {
        //权限判断
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 17))
        {
            Response.Write("<script>alert('您没有资源添加权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        if (ddl_vlan.Text == "" || ddl_cRoom.Text == "")
        {            
            cylatro.WebMessageBox.Show("注意：机房或者VLAN不能为空！"); 
            return;
        }

        // All three fixed octets plus the range start and end boxes must be non-empty.
        if (txt_1.Text.Trim() == "" || txt_2.Text.Trim() == "" || txt_3.Text.Trim() == "" || txt_4.Text.Trim() == "" || txt_04.Text.Trim() == "")
        {
            cylatro.WebMessageBox.Show("注意：输入的IP项有空值！");
            return;
        }
        try
        {
            int strIDbegin = Convert.ToInt32(txt_4.Text.Trim());//IP段开始（号段）
            int strIDend = Convert.ToInt32(txt_04.Text.Trim());//IP段结束（号段）
            // If the start is above the end, neither loop runs.
            for (int i = strIDbegin; i <= strIDend; i++)
            {
                string ip = txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + i;
                if (op.SelectIP(ip).Tables[0].Rows.Count > 0)
                {
                    Response.Write("<script>alert('注意：IP:" + JsEncode(ip) + "已存在！')</script>");  
                    return;
                }                
            }
            for (int j = strIDbegin; j <= strIDend; j++)
            {
                  string ip = txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + j;
                  op.InsertIP(ip.Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());                
            }
            // One audit record covers the whole range, written as the first address followed by 至
            // and the end number.
            op.InsertOperate("添加", "IP地址", txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + txt_4.Text.Trim() + "至" + txt_04.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());//插入操作事件
            cylatro.WebMessageBox.Show("IP添加成功！", "InsertIP.aspx");
        }
        catch
        {
            cylatro.WebMessageBox.Show("IP添加失败！");
        }
    }
    /// <summary>
    /// 修改IP信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtn_xiugai_Click(object sender, EventArgs e)
    {
        //单个
        if (lbtn_xiugai.Text == "我要修改")
        {
            // The link's own text holds the mode: 我要修改 means add mode is showing, and clicking
            // swaps to the three update buttons and relabels the panel switches.
            lbtn_xiugai.Text = "我要添加";
            btn_add.Visible = false;
            btn_addMulti.Visible = false;
            btn_insert.Visible = false;
            btn_xiugai1.Visible = true;
            btn_xiugai2.Visible = true;
            btn_xiugai3.Visible = true;
            Button1.Text = "单个修改";
            btn_more.Text = "批量修改";
        }
        else
        {
            lbtn_xiugai.Text = "我要修改";
            btn_add.Visible = true;
            btn_addMulti.Visible = true;
            btn_insert.Visible = true;
            btn_xiugai1.Visible = false;
            btn_xiugai2.Visible = false;
            btn_xiugai3.Visible = false;
            Button1.Text = "单个添加";
            btn_more.Text = "批量添加";
        }
    }
    //单个修改
    protected void btn_xiugai1_Click(object sender, EventArgs e)
    {
        //权限判断
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 18))
        {
            Response.Write("<script>alert('您没有资源修改权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        // Updating checks access code 18 above, not the 17 used for adding. Only an existing
        // address is updated; the room and VLAN come from the drop-downs and the time from the
        // server clock.
        if (op.SelectIP(txt_ip.Text.Trim()).Tables[0].Rows.Count == 0)
        {
            cylatro.WebMessageBox.Show("注意：此IP不存在！");
            return;
        }
        try
        {
            //修改一个IP信息
            op.UpdateIP(txt_ip.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
            op.InsertOperate("修改", "IP地址", ddl_cRoom.Text.Trim() + " " + ddl_vlan.Text.Trim() + " " + txt_ip.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
            cylatro.WebMessageBox.Show(txt_ip.Text.Trim()+"IP信息修改成功！");
        }
        catch
        {
            cylatro.WebMessageBox.Show("注意：" + txt_ip.Text.Trim()+"IP信息修改失败！");
        }
    }
    //批量修改
    protected void btn_xiugai2_Click(object sender, EventArgs e)
    {
        //权限判断
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 18))
        {
            Response.Write("<script>alert('您没有资源修改权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        string ipText = txt_ipMut.Text.Trim();
        string[] ipArr;
        int i; int j;
        ipArr = ipText.Split('\n');
        for (i = 0; i < ipArr.Length; i++)
        {
            // Each missing address adds its own alert script to the response.
            if (op.SelectIP(ipArr[i].Trim()).Tables[0].Rows.Count == 0)
            {
                Response.Write("<script>alert('注意：IP:"+JsEncode(ipArr[i].Trim())+"不存在！')</script>");
            }
        }
        try
        {
            // Each address gets its own update and its own audit record, with room, VLAN and
            // address joined by spaces.
            for (j = 0; j < ipArr.Length; j++)
            {
                op.UpdateIP(ipArr[j].Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
                op.InsertOperate("修改", "IP地址", ddl_cRoom.Text.Trim() + " " + ddl_vlan.Text.Trim() + " " + ipArr[j].Trim(), Session["aID"].ToString(), Session["aName"].ToString());
            }
            cylatro.WebMessageBox.Show("IP信息修改成功！");
        }
        catch
        {
            cylatro.WebMessageBox.Show("IP信息修改失败！");  
        }
    }
    //段修改
    protected void btn_xiugai3_Click(object sender, EventArgs e)
    {
        //权限判断
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 18))
        {
            Response.Write("<script>alert('您没有资源修改权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }

        try
        {
            // Same inclusive range parsing as btn_add_Click; a non-numeric bound is reported as a
            // failed update.
            int strIDbegin = Convert.ToInt32(txt_4.Text.Trim());//IP段开始（号段）
            int strIDend = Convert.ToInt32(txt_04.Text.Trim());//IP段结束（号段）
            for (int i = strIDbegin; i <= strIDend; i++)
            {
                string ip = txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + i;
                if (op.SelectIP(ip).Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>alert('注意：IP:" + JsEncode(ip) + "不存在！')</script>"); 
                }
            }
            for (int j = strIDbegin; j <= strIDend; j++)
            {
                string ip = txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + j;
                op.UpdateIP(ip.Trim(), ddl_cRoom.Text.Trim(), ddl_vlan.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now);
            }
            // One audit record for the whole range, prefixed with the room and VLAN.
            op.InsertOperate("修改", "IP地址", ddl_cRoom.Text.Trim() + " " + ddl_vlan.Text.Trim() + " " + txt_1.Text.Trim() + "." + txt_2.Text.Trim() + "." + txt_3.Text.Trim() + "." + txt_4.Text.Trim() + "至" + txt_04.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString());
            cylatro.WebMessageBox.Show("IP信息修改成功！");
        }
        catch
        {
            cylatro.WebMessageBox.Show("IP信息修改失败！");  
        }
    }
    /// <summary>
    /// 转义为JavaScript字符串字面量内容
    /// </summary>
    private static string JsEncode(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in value)
        {
            if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '.' || c == ':' || c == ' ')
                sb.Append(c);
            else
                sb.AppendFormat("\\u{0:x4}", (int)c);
        }
        return sb.ToString();
    }
}
