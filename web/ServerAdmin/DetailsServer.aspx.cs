/*
 * Shows one server's record on an admin page and lets a permitted admin edit it, change only its
 * state, or delete it. On the first request Page_Load checks the session and permissions, then
 * fills the form in one of three ways, depending on the query string. The first, "server", reads a
 * record row by column position. The second, "sID", reads live data. The third, cRoom/cID/mID,
 * first looks up the server ID for that location. The dropdowns must be bound in a fixed order:
 * room, then cabinet, then slot, then the IP lists, because each binder reads the selection made
 * before it. On postback, btn_update_Click checks location, IP ownership and part stock, then
 * sends the old, standard and new values to a lease or hosting update. updateServerString builds
 * the change-log text for that update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
public partial class serverAdmin_DetailsServer : System.Web.UI.Page
{
    /// <summary>
    /// The one data-access object every method here uses. Each call returns a DataSet and the page
    /// reads Tables[0], so a query that returns no rows makes any Rows[0] access throw.
    /// </summary>
    cylatro.Operation op = new cylatro.Operation();
    cylatro.StringFormat sf = new cylatro.StringFormat();
    //记录宽带IP地址
    private static String ip;

    
    /// <summary>
    /// The work happens only on the first request. Later postbacks keep the filled controls through
    /// view state, so the event handlers work on what the user edited, not on fresh database
    /// values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding again on postback would overwrite the user's edits to dropdowns and list boxes
        // before the click handlers read them.
        if (!IsPostBack)
        {
            // With no admin ID in the session, a script alert is written and the parent frame is
            // sent to the login page. The return stops loading before any data is read.
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else
            {
                // CheckLimit must return true for this admin ID and code 24. If it does not, the
                // browser goes back one step in history and nothing is loaded.
                if (!op.CheckLimit(Session["aID"].ToString(), 24))
                {
                    Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
                
            }

            // One try covers all three query forms. Any exception inside them, such as Rows[0] on
            // an empty result or a missing query key, is shown to the user through WebMessageBox
            // with its message.
            try
            {
                // The "server" form fills the page from SearchServerRecordBysID and reads fields
                // by column index, not by name. Changing the column order of that query would
                // silently shift every field below.
                if (Request.QueryString["server"] != null)
                {
                    String sid = Request.QueryString["server"].ToString();

                    // The three action buttons are disabled, so this form is view-only. The "sID"
                    // and location forms leave them enabled.
                    btn_updateState.Enabled = false;  //添加状态
                    btn_delete.Enabled = false;       //删除
                    btn_update.Enabled = false;       //更新

                    DataSet server = op.SearchServerRecordBysID(sid);
                    
                    // The label is filled before databind_ddlJF, because that binder takes the
                    // first two characters of this label to choose rooms. HtmlEncode keeps the raw
                    // query value out of the markup.
                    lbl_sID.Text = Server.HtmlEncode(sid); 
                    // Assigning Text to a DropDownList selects the item with that value. If the
                    // list has items but none matches, ListControl throws, and the outer catch
                    // reports it.
                    ddl_sState.Text = server.Tables[0].Rows[0][5].ToString();  //状态
                    lbl_sXingzhi.Text = server.Tables[0].Rows[0][2].ToString();//性质
                    // The standard-configuration list must be bound before ddl_sPeizhi.Text is
                    // assigned, or the stored value has no item to match.
                    databind_ddl_BZpeizhi();
                    ddl_sPeizhi.Text = server.Tables[0].Rows[0][4].ToString(); //配置
                    //MAC
                    for (int n = 0; n < server.Tables[0].Rows[0][3].ToString().Split('\n').Length; n++)
                    {
                        // The MAC column holds addresses separated by newlines, and empty pieces
                        // are skipped. For example, "A\nB\n" splits into "A", "B" and "", and only
                        // A and B are added. The split runs again on each pass.
                        if (server.Tables[0].Rows[0][3].ToString().Split('\n')[n].Trim() != "")
                        {
                            lBox_sMAC.Items.Add(server.Tables[0].Rows[0][3].ToString().Split('\n')[n].Trim());
                        }
                    }
                    // Bandwidth comes from column 28 of the same record row.
                    ddl_sDaikuan.Text = server.Tables[0].Rows[0][28].ToString();  //带宽

                    //机房/机柜/机位
                    databind_ddlJF();
                    // The room must be selected before databind_ddlCabinet runs, because that
                    // binder reads ddl_cRoom.SelectedValue.
                    ddl_cRoom.Text = server.Tables[0].Rows[0][8].ToString();
                    databind_ddlCabinet();
                    // The cabinet list holds only unused cabinets, so the server's own cabinet is
                    // appended before it is selected. Without the Add, the Text assignment could
                    // find no matching item.
                    ddl_cID.Items.Add(server.Tables[0].Rows[0][9].ToString());
                    ddl_cID.Text = server.Tables[0].Rows[0][9].ToString();
                    // databind_ddlMid clears ddl_mID and lists only free slots. The current slot
                    // is therefore added after that call, not before, or it would be cleared away.
                    databind_ddlMid();
                    ddl_mID.Items.Add(server.Tables[0].Rows[0][10].ToString());
                    ddl_mID.Text = server.Tables[0].Rows[0][10].ToString();

                    //客户编号

                    if (op.searchServerBelongKehu(sid).Tables[0].Rows.Count > 0)
                    {
                        
                        // The customer label reads "(aID-oID)". For example, aID "12" and oID
                        // "345" give "(12-345)". searchServerBelongKehu runs three times here:
                        // once for the count and once for each field.
                        lbl_kID.Text = "(" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["aID"].ToString().Trim() + "-" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["oID"].ToString().Trim() + ")";
                    }
                    // lBox_allIP starts by clearing lBox_useIP and fills the available list for
                    // the chosen location. The stored IPs are added after it so they are not
                    // wiped.
                    lBox_allIP();
                    //IP
                    for (int n = 0; n < server.Tables[0].Rows[0][7].ToString().Split('\n').Length; n++)
                    {
                        // IPs are stored the same way as MACs, one per line, and empty lines are
                        // dropped.
                        if (server.Tables[0].Rows[0][7].ToString().Split('\n')[n].Trim() != "")
                        {
                            lBox_useIP.Items.Add(server.Tables[0].Rows[0][7].ToString().Split('\n')[n].Trim());
                        }
                    }
                    // The purpose list is bound, but this form never selects a stored purpose in
                    // it.
                    databind_ddl_serverYT();
                    //配件型号
                    databind_ddlJXxh(ddl_cRoom.Text.Trim());
                    // Part model lists are limited to what SearchPeijian returns for the selected
                    // room. That is why they are bound after the room is set and before the stored
                    // models are assigned.
                    databind_ddlDYxh(ddl_cRoom.Text.Trim());
                    databind_ddlZBxh(ddl_cRoom.Text.Trim());
                    databind_ddlCPUxh(ddl_cRoom.Text.Trim());
                    databind_ddlFSxh(ddl_cRoom.Text.Trim());
                    databind_ddlNCxh(ddl_cRoom.Text.Trim());
                    databind_ddlYPxh(ddl_cRoom.Text.Trim());

                    //配件
                    ddl_JXxh.Text = server.Tables[0].Rows[0][11].ToString();
                    // Each part has a model dropdown and a quantity dropdown, filled from adjacent
                    // columns 11 to 20.
                    ddl_JXsl.Text = server.Tables[0].Rows[0][12].ToString();
                    ddl_ZBxh.Text = server.Tables[0].Rows[0][13].ToString();
                    ddl_ZBsl.Text = server.Tables[0].Rows[0][14].ToString();
                    ddl_DYxh.Text = server.Tables[0].Rows[0][15].ToString();
                    ddl_DYsl.Text = server.Tables[0].Rows[0][16].ToString();
                    ddl_CPUxh.Text = server.Tables[0].Rows[0][17].ToString();
                    ddl_CPUsl.Text = server.Tables[0].Rows[0][18].ToString();
                    ddl_FSxh.Text = server.Tables[0].Rows[0][19].ToString();
                    ddl_FSsl.Text = server.Tables[0].Rows[0][20].ToString();

                    //内存
                    for (int i = 0; i < server.Tables[0].Rows[0][21].ToString().Split('\n').Length; i++)
                    {
                        // Unlike MAC and IP, memory lines are added without skipping blanks. An
                        // empty column therefore produces one empty list item.
                        lBox_nc.Items.Add(server.Tables[0].Rows[0][21].ToString().Split('\n')[i].Trim());
                    }
                    //硬盘
                    for (int i = 0; i < server.Tables[0].Rows[0][23].ToString().Split('\n').Length; i++)
                    {
                        // Disk lines use the same newline split with no blank filter.
                        lBox_yp.Items.Add(server.Tables[0].Rows[0][23].ToString().Split('\n')[i].Trim());
                    }


                }
                // The "sID" form reads current data: IPs from the IP assignment table, the server
                // row by column name, and parts from the per-type usage table. Edit buttons stay
                // enabled.
                if (Request.QueryString["sID"] != null)
                {
                    String sid = Request.QueryString["sID"].ToString();
                    DataSet server = null;
                    // The ID is set first because databind_ddlJF reads it through lbl_sID.
                    lbl_sID.Text = Server.HtmlEncode(sid);
                    // The IP load has its own try. On failure an alert is written, but the rest of
                    // the form still loads below.
                    try
                    {
                        // Each pass queries SearchIPserverbySID again, both for the row count and
                        // for the row it reads.
                        for (int m = 0; m < op.SearchIPserverbySID(sid).Tables[0].Rows.Count; m++)
                        {
                            lBox_useIP.Items.Add(op.SearchIPserverbySID(sid).Tables[0].Rows[m]["sIP"].ToString().Trim());  //IP
                        }
                    }
                    catch (Exception)
                    {
                        
                        Response.Write("<script>alert('出错了！');parent.mainFrame.history.go(-1);</script>");
                    }


                    // The server row is read by column name in this branch.
                    server = op.SelectServerSID(sid);

                    lbl_sXingzhi.Text = server.Tables[0].Rows[0]["sXingzhi"].ToString();  //性质
                    databind_ddl_BZpeizhi();
                    ddl_sPeizhi.Text = server.Tables[0].Rows[0]["sPeizhi"].ToString();  //配置
                    //机房/机柜/机位

                    databind_ddlJF();
                    ddl_cRoom.Text = server.Tables[0].Rows[0]["cRoom"].ToString();
                    databind_ddlCabinet();
                    // The stored cabinet is appended to the unused-cabinet list so it can be
                    // selected, as in the first form.
                    ddl_cID.Items.Add(server.Tables[0].Rows[0]["cID"].ToString());
                    ddl_cID.Text = server.Tables[0].Rows[0]["cID"].ToString();
                    databind_ddlMid();
                    // The stored slot is added after databind_ddlMid has cleared and refilled the
                    // free slots.
                    ddl_mID.Items.Add(server.Tables[0].Rows[0]["mID"].ToString());
                    ddl_mID.Text = server.Tables[0].Rows[0]["mID"].ToString();
                    //客户编号:(客户ID-订单ID)
                    if (op.searchServerBelongKehu(sid).Tables[0].Rows.Count > 0)
                    {
                        
                        // The customer is shown as "(customer ID-order ID)" only when the server
                        // has an owner row.
                        lbl_kID.Text = "(" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["aID"].ToString().Trim() + "-" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["oID"].ToString().Trim()+ ")";
                    }

                   
                    

                    // lBox_allIP clears lBox_useIP first. The IPs loaded above are replaced by
                    // whatever it adds back for this location's vlan.
                    lBox_allIP();

                    // The purpose list is bound before ddl_yongtu.Text is assigned further down.
                    databind_ddl_serverYT();
                    //MAC
                    for (int j = 0; j < server.Tables[0].Rows[0][13].ToString().Split('\n').Length; j++)
                    {
                        // The MAC text is split on newlines, and non-blank pieces go into the MAC
                        // list.
                        if (server.Tables[0].Rows[0][13].ToString().Split('\n')[j].Trim() != "")
                        {
                            lBox_sMAC.Items.Add(server.Tables[0].Rows[0]["sMac"].ToString().Split('\n')[j].Trim());
                        }
                    }

                    // These assignments need the matching items to exist already. ddl_yongtu was
                    // bound above, and the other dropdowns get their items from markup.
                    ddl_sDaikuan.Text = server.Tables[0].Rows[0]["sDaikuan"].ToString();
                    ddl_sState.Text = server.Tables[0].Rows[0]["sState"].ToString();
                    txt_sRemark.Text = server.Tables[0].Rows[0]["sRemark"].ToString();
                    ddl_yongtu.Text = server.Tables[0].Rows[0]["rUse"].ToString();
                    ddl_jiankong.Text = server.Tables[0].Rows[0]["rJiankong"].ToString();
                    txt_duankou.Text = server.Tables[0].Rows[0]["rDuankou"].ToString();
                    txt_zhuye.Text = server.Tables[0].Rows[0]["rZhuye"].ToString();
               
                    // The part model lists are bound for the chosen room before the server's
                    // current models are selected in them.
                    databind_ddlJXxh(ddl_cRoom.Text.Trim());
                    databind_ddlDYxh(ddl_cRoom.Text.Trim());
                    databind_ddlZBxh(ddl_cRoom.Text.Trim());
                    databind_ddlCPUxh(ddl_cRoom.Text.Trim());
                    databind_ddlFSxh(ddl_cRoom.Text.Trim());
                    databind_ddlNCxh(ddl_cRoom.Text.Trim());
                    databind_ddlYPxh(ddl_cRoom.Text.Trim());
                    //配件
                    ddl_JXxh.Text = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][3].ToString();
                    ddl_JXsl.Text = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][4].ToString();
                    ddl_DYxh.Text = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][3].ToString();
                    ddl_DYsl.Text = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][4].ToString();
                    ddl_ZBxh.Text = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][3].ToString();
                    ddl_ZBsl.Text = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][4].ToString();
                    ddl_CPUxh.Text = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][3].ToString();
                    ddl_CPUsl.Text = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][4].ToString();
                    ddl_FSxh.Text = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
                    ddl_FSsl.Text = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][4].ToString();

                    //内存
                    for (int k = 0; k < op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count; k++)
                    {
                        // Memory can span several rows. Each row becomes "model(count)", for
                        // example "M(2)". btn_update_Click later parses this format back by
                        // splitting on '(' and ')'.
                        lBox_nc.Items.Add(op.SearchPeijianUse(sid, "内存").Tables[0].Rows[k]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[k]["cNum"].ToString() + ")");
                    }
                    //硬盘

                    for (int v = 0; v < op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count; v++)
                    {
                        // Disk rows use the same "model(count)" format as memory.
                        lBox_yp.Items.Add(op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[v]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[v]["cNum"].ToString() + ")");
                    }
                }

                // The location form needs cRoom, cID and mID. If cID or mID is missing, ToString
                // on null throws and the outer catch reports it.
                if (Request.QueryString["cRoom"] != null)
                {
                    String cRoom = Request.QueryString["cRoom"].ToString();
                    String cID = Request.QueryString["cID"].ToString();
                    String mID = Request.QueryString["mID"].ToString();

                    // The first column of the first row from SelectServer is taken as the server
                    // ID. If no server sits at that location, Rows[0] throws.
                    String sid = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0][0].ToString();
                    lbl_sID.Text = sid;
                    for (int m = 0; m < op.SearchIPserverbySID(sid).Tables[0].Rows.Count; m++)
                    {
                        // IPs here are read from column index 2, where the "sID" branch uses the
                        // "sIP" name.
                        lBox_useIP.Items.Add(op.SearchIPserverbySID(sid).Tables[0].Rows[m][2].ToString().Trim());  //IP
                    }
                    DataSet server = op.SelectServerSID(sid);
                    // This branch reads the server row by index. A maintainer changing the
                    // SelectServerSID query must keep these positions in step.
                    lbl_sXingzhi.Text = server.Tables[0].Rows[0][1].ToString();  //性质
                    databind_ddl_BZpeizhi();
                    ddl_sPeizhi.Text = server.Tables[0].Rows[0][2].ToString();  //配置
                    //机房/机柜/机位

                    databind_ddlJF();
                    ddl_cRoom.Text = server.Tables[0].Rows[0][3].ToString();
                    databind_ddlCabinet();
                    // The stored cabinet and slot are added so they can be selected, because their
                    // lists show only unused entries.
                    ddl_cID.Items.Add(server.Tables[0].Rows[0][4].ToString());
                    ddl_cID.Text = server.Tables[0].Rows[0][4].ToString();
                    databind_ddlMid();
                    ddl_mID.Items.Add(server.Tables[0].Rows[0][5].ToString());
                    ddl_mID.Text = server.Tables[0].Rows[0][5].ToString();
                    //客户编号:(客户ID-订单ID)
                    if (op.searchServerBelongKehu(sid).Tables[0].Rows.Count > 0)
                    {
                        
                        // The same customer/order label is built as in the other forms.
                        lbl_kID.Text = "(" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["aID"].ToString().Trim() + "-" + op.searchServerBelongKehu(sid).Tables[0].Rows[0]["oID"].ToString().Trim()+ ")";
                    }

                    

                    // This runs after the cabinet and slot are set, because lBox_allIP looks up
                    // the vlan for exactly that room, cabinet and slot.
                    lBox_allIP();

                    databind_ddl_serverYT(); //用途
                    //MAC
                    for (int j = 0; j < server.Tables[0].Rows[0][13].ToString().Split('\n').Length; j++)
                    {
                        // Non-blank MAC lines from column 13 are listed.
                        if (server.Tables[0].Rows[0][13].ToString().Split('\n')[j].Trim() != "")
                        {
                            lBox_sMAC.Items.Add(server.Tables[0].Rows[0][13].ToString().Split('\n')[j].Trim());
                        }
                    }

                    // Bandwidth, state and remark come from indexes 14, 7 and 8.
                    // updateServerString compares against the same indexes.
                    ddl_sDaikuan.Text = server.Tables[0].Rows[0][14].ToString();
                    ddl_sState.Text = server.Tables[0].Rows[0][7].ToString();
                    txt_sRemark.Text = server.Tables[0].Rows[0][8].ToString();

                    // Purpose, monitoring, homepage and port come from 16, 17, 18 and 19. Note
                    // that txt_duankou takes 19 and txt_zhuye takes 18.
                    ddl_yongtu.Text = server.Tables[0].Rows[0][16].ToString();
                    ddl_jiankong.Text = server.Tables[0].Rows[0][17].ToString();
                    txt_duankou.Text = server.Tables[0].Rows[0][19].ToString();
                    txt_zhuye.Text = server.Tables[0].Rows[0][18].ToString();
                   
                    // The room-limited part lists are bound before the server's current parts are
                    // selected.
                    databind_ddlJXxh(ddl_cRoom.Text.Trim());
                    databind_ddlDYxh(ddl_cRoom.Text.Trim());
                    databind_ddlZBxh(ddl_cRoom.Text.Trim());
                    databind_ddlCPUxh(ddl_cRoom.Text.Trim());
                    databind_ddlFSxh(ddl_cRoom.Text.Trim());
                    databind_ddlNCxh(ddl_cRoom.Text.Trim());
                    databind_ddlYPxh(ddl_cRoom.Text.Trim());
                    //配件
                    ddl_JXxh.Text = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][3].ToString();
                    ddl_JXsl.Text = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][4].ToString();
                    ddl_DYxh.Text = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][3].ToString();
                    ddl_DYsl.Text = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][4].ToString();
                    ddl_ZBxh.Text = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][3].ToString();
                    ddl_ZBsl.Text = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][4].ToString();
                    ddl_CPUxh.Text = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][3].ToString();
                    ddl_CPUsl.Text = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][4].ToString();
                    ddl_FSxh.Text = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
                    ddl_FSsl.Text = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][4].ToString();

                    //内存
                    for (int k = 0; k < op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count; k++)
                    {
                        // Memory and disk rows are listed as "model(count)", which is the format
                        // the update handler parses.
                        lBox_nc.Items.Add(op.SearchPeijianUse(sid, "内存").Tables[0].Rows[k]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[k]["cNum"].ToString() + ")");
                    }
                    //硬盘
                    for (int v = 0; v < op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count; v++)
                    {
                        lBox_yp.Items.Add(op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[v]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[v]["cNum"].ToString() + ")");
                    }
                }


            }
            catch (Exception ex)
            {
                cylatro.WebMessageBox.Show(ex.Message);
            }
        }


    }
    //服务器用途
    protected void databind_ddl_serverYT()
    {
        // Text and value are both rUse, so assigning the stored purpose string to Text selects it.
        ddl_yongtu.DataSource = op.SearchServerYT().Tables[0].DefaultView;
        ddl_yongtu.DataTextField = "rUse";
        ddl_yongtu.DataValueField = "rUse";
        ddl_yongtu.DataBind();
    }

    //验收配置标准
    protected void databind_ddl_BZpeizhi()
    {
        // The standard configurations are listed by bPeizhi for both text and value.
        // ddl_sPeizhi_SelectedIndexChanged looks up the same name.
        ddl_sPeizhi.DataSource = op.SearchBZpeizhi().Tables[0].DefaultView;
        ddl_sPeizhi.DataTextField = "bPeizhi";
        ddl_sPeizhi.DataValueField = "bPeizhi";
        ddl_sPeizhi.DataBind();
    }
    //机房绑定
    protected void databind_ddlJF()
    {
        // Rooms are filtered by the first two characters of the server ID label. A label shorter
        // than two characters makes Substring throw, so lbl_sID must be set before this call.
        ddl_cRoom.DataSource = op.SearchJFbysIDhead(lbl_sID.Text.Trim().Substring(0, 2)).Tables[0].DefaultView;
        ddl_cRoom.DataTextField = "cRoom";
        ddl_cRoom.DataValueField = "cRoom";
        ddl_cRoom.DataBind();
    }
    //机柜绑定
    protected void databind_ddlCabinet()
    {
        // Uses the room's SelectedValue, so the room must already be bound and selected.
        ddl_cID.DataSource = op.SelectCabinetCRoomNuse(ddl_cRoom.SelectedValue).Tables[0].DefaultView;      //选择该机房下没使用的机柜
        ddl_cID.DataTextField = "cID";
        ddl_cID.DataValueField = "cID";
        ddl_cID.DataBind();
    }
    //机位绑定:用当前选择的机柜机房去找该机柜的机位
    protected void databind_ddlMid()
    {
        // Any exception is swallowed. The slot list then stays as it was when the failure
        // happened: cleared, partly filled, or untouched if the cabinet lookup itself failed.
        try
        {
            // Column 3 of the cabinet row is read as the number of slots to scan. Convert.ToInt32
            // throws on non-numeric text, and the empty catch absorbs it.
            int smosum = Convert.ToInt32(op.SelectCabinet(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue).Tables[0].Rows[0][3].ToString());

            // Slot numbers are used as array indexes. A slot count of 100 or more reaches index
            // 100 and throws, which stops the list at slot 99.
            string[] cabinetNused = new string[100];
            ddl_mID.Items.Clear();

            // Slots are numbered from 1. For example, a count of 3 queries slots "1", "2" and "3",
            // one database call each.
            for (int i = 1; i <= smosum; i++)
            {
                // Only slots whose dcState is "未使用" (unused) are listed. The slot number's text is
                // both the item text and its value.
                if (op.SelectCabinetJWNuse(ddl_cRoom.SelectedValue, ddl_cID.SelectedValue, i.ToString()).Tables[0].Rows[0]["dcState"].ToString() == "未使用")
                {
                    cabinetNused[i] = i.ToString();
                    ddl_mID.Items.Add(cabinetNused[i]);
                }
            }


        }
        catch { }
    }

    //配件型号绑定
    protected void databind_ddlJXxh(String cRoom)
    {
        // Each part-type binder lists the pXinghao values that SearchPeijian returns for the room
        // and the fixed type name.
        ddl_JXxh.DataSource = op.SearchPeijian(cRoom, "机箱").Tables[0].DefaultView;
        ddl_JXxh.DataTextField = "pXinghao";
        ddl_JXxh.DataValueField = "pXinghao";
        ddl_JXxh.DataBind();
    }
    protected void databind_ddlDYxh(String cRoom)
    {
        ddl_DYxh.DataSource = op.SearchPeijian(cRoom, "电源").Tables[0].DefaultView;
        ddl_DYxh.DataTextField = "pXinghao";
        ddl_DYxh.DataValueField = "pXinghao";
        ddl_DYxh.DataBind();
    }
    protected void databind_ddlZBxh(String cRoom)
    {
        ddl_ZBxh.DataSource = op.SearchPeijian(cRoom, "主板").Tables[0].DefaultView;
        ddl_ZBxh.DataTextField = "pXinghao";
        ddl_ZBxh.DataValueField = "pXinghao";
        ddl_ZBxh.DataBind();
    }
    protected void databind_ddlCPUxh(String cRoom)
    {
        ddl_CPUxh.DataSource = op.SearchPeijian(cRoom, "CPU").Tables[0].DefaultView;
        ddl_CPUxh.DataTextField = "pXinghao";
        ddl_CPUxh.DataValueField = "pXinghao";
        ddl_CPUxh.DataBind();
    }
    protected void databind_ddlFSxh(String cRoom)
    {
        ddl_FSxh.DataSource = op.SearchPeijian(cRoom, "CPU散热风扇").Tables[0].DefaultView;
        ddl_FSxh.DataTextField = "pXinghao";
        ddl_FSxh.DataValueField = "pXinghao";
        ddl_FSxh.DataBind();
    }
    protected void databind_ddlNCxh(String cRoom)
    {
        ddl_NCxh.DataSource = op.SearchPeijian(cRoom, "内存").Tables[0].DefaultView;
        ddl_NCxh.DataTextField = "pXinghao";
        ddl_NCxh.DataValueField = "pXinghao";
        ddl_NCxh.DataBind();
    }
    protected void databind_ddlYPxh(String cRoom)
    {
        ddl_YPxh.DataSource = op.SearchPeijian(cRoom, "硬盘").Tables[0].DefaultView;
        ddl_YPxh.DataTextField = "pXinghao";
        ddl_YPxh.DataValueField = "pXinghao";
        ddl_YPxh.DataBind();
    }

    /// <summary>
    /// Reads the stored server row and compares its state (column 7) with the selected state.
    /// Leaving idle ("空闲") calls UpdatePeizhiStateTestDelete. Returning to idle calls
    /// UpdatePeizhiStateTest, or InsertPeizhiStateTest when SearchPeizhiState returns no row. The
    /// configuration passed is always the stored one, column 2.
    /// </summary>
    protected void updatePeizhiState()
    {
        DataSet server = op.SelectServerSID(lbl_sID.Text.Trim());
        //空闲->处于验收、运行、使用
        if (server.Tables[0].Rows[0][7].ToString() == "空闲" && ddl_sState.Text.Trim() != "空闲")
        {
            // Adds columns 2 and 3 of the configuration's state row. A total above one passes "有"
            // (has), otherwise "无" (none). For example, 1+1=2 gives "有" and 1+0=1 gives "无".
            if (Convert.ToInt32(op.SearchPeizhiState(server.Tables[0].Rows[0][2].ToString()).Tables[0].Rows[0][2].ToString()) + Convert.ToInt32(op.SearchPeizhiState(server.Tables[0].Rows[0][2].ToString()).Tables[0].Rows[0][3].ToString()) > 1)  //确定已有其他空闲的该配置的服务器
            {
                // The last two arguments are 1,0 for the "老机房" room and 0,1 for any other room.
                if (server.Tables[0].Rows[0][3].ToString() == "老机房")
                {
                    op.UpdatePeizhiStateTestDelete(server.Tables[0].Rows[0][2].ToString(), "有", 1, 0);

                }
                else
                {
                    op.UpdatePeizhiStateTestDelete(server.Tables[0].Rows[0][2].ToString(), "有", 0, 1);
                }

            }
            else
            {
                if (server.Tables[0].Rows[0][3].ToString() == "老机房")
                {
                    op.UpdatePeizhiStateTestDelete(server.Tables[0].Rows[0][2].ToString(), "无", 1, 0);
                }
                else
                {
                    op.UpdatePeizhiStateTestDelete(server.Tables[0].Rows[0][2].ToString(), "无", 0, 1);

                }
            }
        }
        //验收、运行、使用->空闲
        if (server.Tables[0].Rows[0][7].ToString() != "空闲" && ddl_sState.Text.Trim() == "空闲")
        {
            // The existence check uses the configuration chosen on the form. The update or insert
            // below uses the stored configuration from column 2.
            if (op.SearchPeizhiState(ddl_sPeizhi.Text.Trim()).Tables[0].Rows.Count > 0)  //存在该配置的空闲服务器
            {
                if (server.Tables[0].Rows[0][3].ToString() == "老机房")
                {
                    op.UpdatePeizhiStateTest(server.Tables[0].Rows[0][2].ToString(), "有", 1, 0);
                }
                else
                {
                    op.UpdatePeizhiStateTest(server.Tables[0].Rows[0][2].ToString(), "有", 0, 1);
                }
            }
            else//不存在该配置的空闲服务器
            {
                if (server.Tables[0].Rows[0][3].ToString() == "老机房")
                {
                    op.InsertPeizhiStateTest(server.Tables[0].Rows[0][2].ToString(), "有", 1, 0);

                }
                else
                {
                    op.InsertPeizhiStateTest(server.Tables[0].Rows[0][2].ToString(), "有", 0, 1);
                }
            }
        }
    }

    /// <summary>
    /// Builds the change-log text. It starts with the server ID and a space, then adds
    /// "field：由old变为new " for each field whose stored value differs from the form. For example,
    /// state 空闲→使用 gives "S1 状态：由空闲变为使用 ". It reads the database, so it must run before the update
    /// is written.
    /// </summary>
    protected String updateServerString()
    {
        String sid = lbl_sID.Text.Trim();
        String msg = sid + " ";
        DataSet server = op.SelectServerSID(sid);

        //状态
        String ssState = server.Tables[0].Rows[0][7].ToString();
        // Each check compares raw stored text with trimmed form text. A stored value with trailing
        // spaces is therefore logged as changed even when the form shows it unchanged.
        if (ssState != ddl_sState.Text.Trim())
        {
            msg += "状态：由" + ssState + "变为" + ddl_sState.Text.Trim() + " ";
        }
        //带宽
        String ssDaikuan = server.Tables[0].Rows[0][14].ToString();
        if (ssDaikuan != ddl_sDaikuan.Text.Trim())
        {
            msg += "带宽：由" + ssDaikuan + "变为" + ddl_sDaikuan.Text.Trim() + " ";
        }
        //性质
        String ssXingzhi = server.Tables[0].Rows[0][1].ToString();
        if (ssXingzhi != lbl_sXingzhi.Text.Trim())
        {
            msg += "性质：由" + ssXingzhi + "变为" + lbl_sXingzhi.Text.Trim() + " ";
        }
        //配置
        String ssPeizhi = server.Tables[0].Rows[0][2].ToString();
        if (ssPeizhi != ddl_sPeizhi.Text.Trim())
        {
            msg += "配置：由" + ssPeizhi + "变为" + ddl_sPeizhi.Text.Trim() + " ";
        }
        //IP
        String beforeIp = "";
        String afterIp = "";
        // The stored IPs are joined with "\n" and no trailing newline. For example, rows a and b
        // give "a\nb", matching how afterIp is joined below.
        for (int j = 0; j < op.SearchIPserverbySID(sid).Tables[0].Rows.Count; j++)
        {
            if (j == op.SearchIPserverbySID(sid).Tables[0].Rows.Count - 1)
            {
                beforeIp += op.SearchIPserverbySID(sid).Tables[0].Rows[j][2].ToString();
            }
            else
            {
                beforeIp = beforeIp + op.SearchIPserverbySID(sid).Tables[0].Rows[j][2].ToString() + "\n";
            }
        }
        for (int j = 0; j < lBox_useIP.Items.Count; j++)
        {
            if (j == lBox_useIP.Items.Count - 1)
            {
                afterIp += lBox_useIP.Items[j].Text.Trim();
            }
            else
            {
                afterIp = afterIp + lBox_useIP.Items[j].Text.Trim() + "\n";
            }
        }
        // Only the stored side is trimmed before comparing. afterIp is built from trimmed items
        // already.
        if (beforeIp.Trim()!=afterIp)
        {
            msg += "IP：由" + beforeIp.Trim() + "变为" + afterIp + " ";
        }
        //MAC
        String ssMac = server.Tables[0].Rows[0][13].ToString();
        String ssRenewMac = "";
        for (int j = 0; j < lBox_sMAC.Items.Count; j++)
        {
            if (j == lBox_sMAC.Items.Count - 1)
            {
                ssRenewMac += lBox_sMAC.Items[j].Text.Trim();
            }
            else
            {
                ssRenewMac = ssRenewMac + lBox_sMAC.Items[j].Text.Trim() + "\n";
            }
        }
        if (ssMac != ssRenewMac)
        {
            msg += "MAC：由" + ssMac + "变为" + ssRenewMac + " ";
        }
        //备注
        String beforeRemark = server.Tables[0].Rows[0][8].ToString();
        if (beforeRemark != txt_sRemark.Text.Trim())
        {
            msg += "备注：由" + beforeRemark + "变为" + txt_sRemark.Text.Trim() + " ";
        }
        //机房/机柜/机位
        String ssRoom = server.Tables[0].Rows[0][3].ToString();
        String ssCid = server.Tables[0].Rows[0][4].ToString();
        String ssMid = server.Tables[0].Rows[0][5].ToString();
        // A change to any of room, cabinet or slot logs the whole location as "room-cabinet-slot",
        // old and new.
        if (ssRoom != ddl_cRoom.Text.Trim() || ssCid != ddl_cID.Text.Trim() || ssMid != ddl_mID.Text.Trim())
        {
            msg += "机位：由" + ssRoom.Trim() + "-" + ssCid.Trim() + "-" + ssMid.Trim() + "变为" + ddl_cRoom.Text.Trim() + "-" + ddl_cID.Text.Trim() + "-" + ddl_mID.Text.Trim() + " ";
        }
        //用途
        String beforeYT = server.Tables[0].Rows[0][16].ToString();
        if (ddl_yongtu.Text.Trim() != beforeYT)
        {
            msg += "用途：由" + beforeYT + "变为" + ddl_yongtu.Text.Trim() + " ";
        }
        //监控方式
        String beforeJK = server.Tables[0].Rows[0][17].ToString();
        if (ddl_jiankong.Text.Trim() != beforeJK)
        {
            msg += "监控方式：由" + beforeJK + "变为" + ddl_jiankong.Text.Trim() + " ";
        }
        //网站主页
        String beforeHomepage = server.Tables[0].Rows[0][18].ToString().Trim();
        if (txt_zhuye.Text.Trim() != beforeHomepage)
        {
            msg += "网站主页：由" + beforeHomepage + "变为" + txt_zhuye.Text.Trim() + " ";
        }
        //获取之前的服务器配件
        //机箱
        String jx = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][3].ToString();
        String jxSum = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][4].ToString();
        //电源
        String dy = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][3].ToString();
        String dySum = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][4].ToString();
        //主板
        String zb = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][3].ToString();
        String zbSum = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][4].ToString();
        //CPU
        String cpu = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][3].ToString();
        String cpuSum = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][4].ToString();
        //CPU散热风扇
        String cpufs = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
        String cpufsSum = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][4].ToString();
        //内存
        String nc = "";
        // Old memory is joined as "model(count)" lines separated by "\n". That is the same format
        // as the list items, so an unchanged list compares equal.
        for (int m = 0; m < op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count; m++)
        {
            if (m == op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count - 1)
            {
                nc += op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["cNum"].ToString().Trim() + ")";
            }
            else
            {
                nc = nc + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["cNum"].ToString().Trim() + ")\n";
            }
        }
        //硬盘
        String yp = "";
        for (int m = 0; m < op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count; m++)
        {
            if (m == op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count - 1)
            {
                yp += op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["cNum"].ToString().Trim() + ")";
            }
            else
            {
                yp = yp + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["cNum"].ToString().Trim() + ")\n";
            }
        }
        //修改后的服务器配件
        //内存
        String renewnc = "";
        // The form's memory items are joined with "\n" in list order.
        for (int m = 0; m < lBox_nc.Items.Count; m++)
        {
            if (m == lBox_nc.Items.Count - 1)
            {
                renewnc += lBox_nc.Items[m].Text.Trim();
            }
            else
            {
                renewnc = renewnc + lBox_nc.Items[m].Text.Trim() + "\n";
            }
        }
        //硬盘
        String renewyp = "";
        for (int m = 0; m < lBox_yp.Items.Count; m++)
        {
            if (m == lBox_yp.Items.Count - 1)
            {
                renewyp += lBox_yp.Items[m].Text.Trim();
            }
            else
            {
                renewyp = renewyp + lBox_yp.Items[m].Text.Trim() + "\n";
            }
        }
        //机箱
        String renewjx = ddl_JXxh.Text.Trim();
        String renewjxSum = ddl_JXsl.Text.Trim();
        //电源
        String renewdy = ddl_DYxh.Text.Trim();
        String renewdySum = ddl_DYsl.Text.Trim();
        //主板
        String renewzb = ddl_ZBxh.Text.Trim();
        String renewzbSum = ddl_ZBsl.Text.Trim();
        //CPU
        String renewcpu = ddl_CPUxh.Text.Trim();
        String renewcpuSum = ddl_CPUsl.Text.Trim();
        //CPU散热风扇
        String renewcpufs = ddl_FSxh.Text.Trim();
        String renewcpufsSum = ddl_FSsl.Text.Trim();
        // A part counts as changed when either its model or its quantity text differs.
        if (jx != renewjx || jxSum != renewjxSum)
        {
            msg += "机箱：由" + jx + "-" + jxSum + "变为" + renewjx + "-" + renewjxSum + " ";
        }
        if (zb != renewzb || zbSum != renewzbSum)
        {
            msg += "主板：由" + zb + "-" + zbSum + "变为" + renewzb + "-" + renewzbSum + " ";
        }
        if (dy != renewdy || dySum != renewdySum)
        {
            msg += "电源：由" + dy + "-" + dySum + "变为" + renewdy + "-" + renewdySum + " ";
        }

        if (cpu != renewcpu || cpuSum != renewcpuSum)
        {
            msg += "CPU：由" + cpu + "-" + cpuSum + "变为" + renewcpu + "-" + renewcpuSum + " ";
        }
        if (cpufs != renewcpufs || cpufsSum != renewcpufsSum)
        {
            msg += "CPU散热风扇：由" + cpufs + "-" + cpufsSum + "变为" + renewcpufs + "-" + renewcpufsSum + " ";
        }
        if (nc != renewnc)
        {
            // Memory and disk entries are appended without a trailing space, unlike the other
            // fields.
            msg += "内存：由" + nc + "变为" + renewnc;
        }
        if (yp != renewyp)
        {
            msg += "硬盘：由" + yp + "变为" + renewyp;
        }
        return msg;
    }

    /// <summary>
    /// Saves all edits. Steps, in order: session check; permission code 22; required
    /// location/configuration fields; read standard, old and new parts; IP ownership check;
    /// location conflict check; for lease servers with changed parts, a stock check; then one
    /// stored-procedure update. Any failing check registers an alert and returns before anything is
    /// written.
    /// </summary>
    protected void btn_update_Click(object sender, EventArgs e)
    {
        // Alerts are registered with ScriptManager so they run after the UpdatePanel1 partial
        // postback, rather than being written into the response.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');parent.location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器修改权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                // Room, cabinet, slot and standard configuration must all be non-empty. This check
                // runs before any lookup that would use them.
                if (ddl_mID.Text.Trim() == "" || ddl_cRoom.Text.Trim() == "" || ddl_cID.Text.Trim() == "" || ddl_sPeizhi.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('机房/机柜/机位/配置标准不能为空！');", true);
                }
                else
                {
                    // The chosen standard configuration is queried once per field. Models and
                    // counts come in paired columns. There is no try around these conversions, so
                    // a non-numeric count throws out of the handler.
                    String cSystem = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][2].ToString();
                    int cSkSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][3].ToString());//机箱
                    String cDy = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][6].ToString();
                    int cDySum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][7].ToString());//电源
                    String cZB = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][4].ToString();
                    int cZBSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][5].ToString());//主板
                    String cCPU = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][8].ToString();
                    int cCPUSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][9].ToString());//CPU
                    String cFS = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][10].ToString();
                    int cFSSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][11].ToString());//CPU散热风扇
                    String cNC = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][12].ToString();
                    int cNCSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][13].ToString());//内存
                    String cYP = op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][14].ToString();
                    int cYPSum = Convert.ToInt32(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][15].ToString());//硬盘
                    // The server ID comes from the label, which keeps its value across postbacks
                    // through view state.
                    String sid = lbl_sID.Text.Trim();
                    //获取之前的服务器配件
                    //机箱
                    String jx = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][3].ToString();
                    // The old quantities are converted to int here. In updateServerString they
                    // stay strings.
                    int jxSum = Convert.ToInt32(op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][4].ToString());
                    //电源
                    String dy = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][3].ToString();
                    int dySum = Convert.ToInt32(op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][4].ToString());
                    //主板
                    String zb = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][3].ToString();
                    int zbSum = Convert.ToInt32(op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][4].ToString());
                    //CPU
                    String cpu = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][3].ToString();
                    int cpuSum = Convert.ToInt32(op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][4].ToString());
                    //CPU散热风扇
                    String cpufs = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
                    int cpufsSum = Convert.ToInt32(op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][4].ToString());
                    //内存
                    String nc = "";
                    String ncSum = "";
                    // Old memory is split into two '-' joined strings, one of models and one of
                    // counts. For example, rows (A,2) and (B,1) give nc "A-B" and ncSum "2-1". The
                    // stock check later indexes both by the same position.
                    for (int m = 0; m < op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count; m++)
                    {

                        if (m == op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count - 1)
                        {
                            nc += op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["pXinghao"].ToString().Trim();
                            ncSum += op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["cNum"].ToString().Trim();
                        }
                        else
                        {
                            nc = nc + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "-";
                            ncSum = ncSum + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m]["cNum"].ToString().Trim() + "-";
                        }
                    }
                    //硬盘
                    String yp = "";
                    String ypSum = "";
                    for (int m = 0; m < op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count; m++)
                    {

                        if (m == op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count - 1)
                        {
                            yp += op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["pXinghao"].ToString().Trim();
                            ypSum += op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["cNum"].ToString().Trim();
                        }
                        else
                        {
                            yp = yp + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["pXinghao"].ToString().Trim() + "-";
                            ypSum = ypSum + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m]["cNum"].ToString().Trim() + "-";
                        }
                    }
                    //修改后的服务器配件
                    //机箱
                    String renewjx = ddl_JXxh.Text.Trim();
                    // Quantity dropdown text must be numeric, or Convert.ToInt32 throws with no
                    // catch here.
                    int renewjxSum = Convert.ToInt32(ddl_JXsl.Text.Trim());
                    //电源
                    String renewdy = ddl_DYxh.Text.Trim();
                    int renewdySum = Convert.ToInt32(ddl_DYsl.Text.Trim());
                    //主板
                    String renewzb = ddl_ZBxh.Text.Trim();
                    int renewzbSum = Convert.ToInt32(ddl_ZBsl.Text.Trim());
                    //CPU
                    String renewcpu = ddl_CPUxh.Text.Trim();
                    int renewcpuSum = Convert.ToInt32(ddl_CPUsl.Text.Trim());
                    //CPU散热风扇
                    String renewcpufs = ddl_FSxh.Text.Trim();
                    int renewcpufsSum = Convert.ToInt32(ddl_FSsl.Text.Trim());
                    //内存
                    String renewnc = "";
                    String renewncSum = "";
                    // Each item is parsed as "model(count)". Split('(')[0] gives the model and the
                    // part between '(' and ')' gives the count, so "A(2)" becomes "A" and "2".
                    // Models must not contain '(' or '-', or the parsing and later '-' splitting
                    // go out of step.
                    for (int m = 0; m < lBox_nc.Items.Count; m++)
                    {
                        if (m == lBox_nc.Items.Count - 1)
                        {
                            renewnc += lBox_nc.Items[m].Text.Split('(')[0].Trim();
                            renewncSum += lBox_nc.Items[m].Text.Split('(')[1].Split(')')[0].Trim();
                        }
                        else
                        {
                            renewnc = renewnc + lBox_nc.Items[m].Text.Split('(')[0].Trim() + "-";
                            renewncSum = renewncSum + lBox_nc.Items[m].Text.Split('(')[1].Split(')')[0].Trim() + "-";
                        }
                    }
                    //硬盘
                    String renewyp = "";
                    String renewypSum = "";
                    for (int m = 0; m < lBox_yp.Items.Count; m++)
                    {
                        if (m == lBox_yp.Items.Count - 1)
                        {
                            renewyp += lBox_yp.Items[m].Text.Split('(')[0].Trim();
                            renewypSum += lBox_yp.Items[m].Text.Split('(')[1].Split(')')[0].Trim();
                        }
                        else
                        {
                            renewyp = renewyp + lBox_yp.Items[m].Text.Split('(')[0].Trim() + "-";
                            renewypSum = renewypSum + lBox_yp.Items[m].Text.Split('(')[1].Split(')')[0].Trim() + "-";
                        }
                    }

                    // Each standard total is the value in column 6 of the model's SelectPJxh row
                    // times the standard count. For example, 8 × 2 = 16.
                    int cNCTotal = Convert.ToInt32(op.SelectPJxh("内存", cNC).Tables[0].Rows[0][6].ToString()) * cNCSum;
                    int cYPTotal = Convert.ToInt32(op.SelectPJxh("硬盘", cYP).Tables[0].Rows[0][6].ToString()) * cYPSum;
                    int renewNcTotal = 0;
                    int renewYpTotal = 0;
                    // New totals add up value × count over the list items. For example, "A(2)"
                    // with 8 and "B(1)" with 4 give 16 + 4 = 20. A model missing from SelectPJxh
                    // throws here.
                    for (int m = 0; m < lBox_nc.Items.Count; m++)
                    {
                        renewNcTotal += Convert.ToInt32(op.SelectPJxh("内存", lBox_nc.Items[m].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_nc.Items[m].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }
                    for (int m = 0; m < lBox_yp.Items.Count; m++)
                    {
                        renewYpTotal += Convert.ToInt32(op.SelectPJxh("硬盘", lBox_yp.Items[m].Text.Trim().Split('(')[0].Trim()).Tables[0].Rows[0][6].ToString().Trim()) * Convert.ToInt32(lBox_yp.Items[m].Text.Trim().Split('(')[1].Split(')')[0].Trim());
                    }


                    // This local ip hides the static field of the same name. It collects the new
                    // IPs joined with '-', for example "a-b", and stays "" when no IP is chosen.
                    String ip = "";
                    if (lBox_useIP.Items.Count > 0)
                    {
                        for (int i = 0; i < lBox_useIP.Items.Count; i++)
                        {
                            // Each IP must exist in SelectIP. If it does not, the alert says it
                            // does not belong to the company and the whole update stops at that
                            // IP.
                            if (op.SelectIP(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows.Count > 0)
                            {
                                if (op.SearchIPserver(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows.Count > 0)
                                {
                                    // If SearchIPserver lists the IP under a different server ID
                                    // in column 1, the update stops and names that server. An IP
                                    // already held by this server passes.
                                    if (op.SearchIPserver(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows[0][1].ToString() != lbl_sID.Text.Trim())
                                    {
                                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + lBox_useIP.Items[i].Text.Trim() + "已被服务器：" + op.SearchIPserver(lBox_useIP.Items[i].Text.Trim()).Tables[0].Rows[0][1].ToString() + "使用！');", true);
                                        return;
                                    }

                                }

                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：IP地址" + lBox_useIP.Items[i].Text.Trim() + "不属于我们公司！');", true);
                                return;
                            }
                            if (i == lBox_useIP.Items.Count - 1)
                            {

                                ip += lBox_useIP.Items[i].Text.Trim();
                            }
                            else
                            {
                                ip += lBox_useIP.Items[i].Text.Trim() + '-';
                            }

                        }
                    }
                    // sCabinet holds the room name and is used only in the missing-part alert.
                    String sCabinet = ddl_cRoom.Text.Trim();
                    String sMac = "";
                    // The MAC list is joined with '\n', the same format updateServerString
                    // compares against.
                    for (int i = 0; i < lBox_sMAC.Items.Count; i++)
                    {
                        if (i == lBox_sMAC.Items.Count - 1)
                        {

                            sMac += lBox_sMAC.Items[i].Text.Trim();
                        }
                        else
                        {
                            sMac += lBox_sMAC.Items[i].Text.Trim() + '\n';
                        }
                    }
                    
                    // The occupancy check runs only when the location differs from the stored one.
                    // Without that guard, an unchanged location would always find this server
                    // itself and be refused.
                    DataSet chackserverJF = op.SelectServerSID(lbl_sID.Text.Trim());
                    if (!((ddl_cRoom.Text.Trim() == chackserverJF.Tables[0].Rows[0]["cRoom"].ToString()) && (ddl_cID.Text.Trim() == chackserverJF.Tables[0].Rows[0]["cID"].ToString()) && (ddl_mID.Text.Trim() == chackserverJF.Tables[0].Rows[0]["mID"].ToString())))
                     {
                         if (op.SelectServer(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim()).Tables[0].Rows.Count > 0)
                         {
                             ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('机柜位置(" + ddl_cRoom.Text.Trim() + "-" + ddl_cID.Text.Trim() + "-" + ddl_mID.Text.Trim() + ")已被其他服务器使用！');", true);
                             return;
                         }
                    
                       
                     }

                    // Lease servers ("租赁") go through the stock check when any part model or count
                    // changed. All other servers skip stock checks and call the hosting update.
                    if (lbl_sXingzhi.Text.Trim() == "租赁")
                    {
                        // The comparison covers every single-part model and count, plus the '-'
                        // joined memory and disk strings, so reordering list items also counts as
                        // a change.
                        if (jx != renewjx || jxSum != renewjxSum || dy != renewdy || dySum != renewdySum || zb != renewzb || zbSum != renewzbSum || cpu != renewcpu || cpuSum != renewcpuSum || cpufs != renewcpufs || cpufsSum != renewcpufsSum || nc != renewnc || ncSum != renewncSum || yp != renewyp || ypSum != renewypSum)
                        {
                            try
                            {


                                // The stock rule is: room stock for the model (column 5) plus what
                                // this server already holds of that type (column 4) must be at
                                // least the requested quantity. For example, stock 1 plus held 1
                                // is 2; a request for 3 triggers the alert.
                                if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "机箱", ddl_JXxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "机箱").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_JXsl.Text.Trim()))
                                {
                                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，型号为" + ddl_JXxh.Text.Trim() + " 的机箱库存不足！请及时补充库存！');", true);
                                    return;
                                }
                                else if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "电源", ddl_DYxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "电源").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_DYsl.Text.Trim()))
                                {
                                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，型号为" + ddl_DYxh.Text.Trim() + " 的电源库存不足！请及时补充库存！');", true);
                                    return;
                                }
                                else if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "主板", ddl_ZBxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "主板").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_ZBsl.Text.Trim()))
                                {
                                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，型号为" + ddl_ZBxh.Text.Trim() + " 的主板库存不足！请及时补充库存！');", true);
                                    return;
                                }
                                else if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU", ddl_CPUxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "CPU").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_CPUsl.Text.Trim()))
                                {
                                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，型号为" + ddl_CPUxh.Text.Trim() + " 的CPU库存不足！请及时补充库存！');", true);
                                    return;
                                }
                                else if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "CPU散热风扇", ddl_FSxh.Text.Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "CPU散热风扇").Tables[0].Rows[0][4].ToString()) < Convert.ToInt32(ddl_FSsl.Text.Trim()))
                                {
                                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，型号为" + ddl_FSxh.Text.Trim() + " 的CPU散热风扇库存不足！请及时补充库存！');", true);
                                    return;
                                }
                                else
                                {
                                    // Each new memory model is checked. If the server already uses
                                    // that model, its held count is added to stock; otherwise
                                    // stock alone must cover the request. An empty list still
                                    // splits into one empty model, which is looked up too.
                                    for (int i = 0; i < renewnc.Split('-').Length; i++)
                                    {
                                        if (op.SearchPeijianUse(lbl_sID.Text.Trim(), "内存", renewnc.Split('-')[i].Trim()).Tables[0].Rows.Count > 0)
                                        {
                                            if ((Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "内存", renewnc.Split('-')[i].Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "内存", renewnc.Split('-')[i].Trim()).Tables[0].Rows[0][4].ToString())) < Convert.ToInt32(renewncSum.Split('-')[i].Trim()))
                                            {
                                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，库存中型号为" + renewnc.Split('-')[i].Trim() + " 的内存库存不足！请及时补充库存！');", true);
                                                return;
                                            }

                                        }
                                        else
                                        {
                                            if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "内存", renewnc.Split('-')[i].Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(renewncSum.Split('-')[i].Trim()))
                                            {
                                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，库存中型号为" + renewnc.Split('-')[i].Trim() + " 的内存库存不足！请及时补充库存！');", true);
                                                return;
                                            }

                                        }
                                    }

                                    // Disk models are checked with the same rule as memory,
                                    // position by position across renewyp and renewypSum.
                                    for (int i = 0; i < renewyp.Split('-').Length; i++)
                                    {
                                        if (op.SearchPeijianUse(lbl_sID.Text.Trim(), "硬盘", renewyp.Split('-')[i].Trim()).Tables[0].Rows.Count > 0)
                                        {
                                            if ((Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "硬盘", renewyp.Split('-')[i].Trim()).Tables[0].Rows[0][5].ToString()) + Convert.ToInt32(op.SearchPeijianUse(lbl_sID.Text.Trim(), "硬盘", renewyp.Split('-')[i].Trim()).Tables[0].Rows[0][4].ToString())) < Convert.ToInt32(renewypSum.Split('-')[i].Trim()))
                                            {
                                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，库存中型号为" + renewyp.Split('-')[i].Trim() + " 的硬盘库存不足！请及时补充库存！');", true);
                                                return;
                                            }

                                        }
                                        else
                                        {
                                            if (Convert.ToInt32(op.SearchPeijian(ddl_cRoom.Text.Trim(), "硬盘", renewyp.Split('-')[i].Trim()).Tables[0].Rows[0][5].ToString()) < Convert.ToInt32(renewypSum.Split('-')[i].Trim()))
                                            {
                                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：" + ddl_cRoom.Text.Trim() + "，库存中型号为" + renewyp.Split('-')[i].Trim() + " 的硬盘库存不足！请及时补充库存！');", true);
                                                return;
                                            }
                                        }
                                    }


                                }


                            }
                            catch
                            {
                                // Any exception in the stock checks is reported as "no part of
                                // this model in the room". This includes Rows[0] on a model
                                // missing from SearchPeijian and a non-numeric count.
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('" + sCabinet + "中无此型号的配件！请先入库！');", true);
                                return;
                            }
                        }

                        try
                        {
                            // updateServerString is evaluated as an argument before
                            // UpdateServerZLPro runs, so the log is built against pre-update data.
                            // Any result above zero counts as success and the page returns to
                            // SearchServer.aspx. An empty or non-numeric port text throws and
                            // shows the failure alert.
                            if (op.UpdateServerZLPro(lbl_sID.Text.Trim(), ip, updateServerString(), ddl_sDaikuan.Text.Trim(), sMac, lbl_sXingzhi.Text.Trim(), ddl_sPeizhi.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim(), ddl_sState.Text.Trim(), txt_sRemark.Text.Trim(), ddl_yongtu.Text.Trim(), ddl_jiankong.Text.Trim(), txt_zhuye.Text.Trim(), Convert.ToInt32(txt_duankou.Text.Trim()), jx, jxSum, zb, zbSum, dy, dySum, cpu, cpuSum, cpufs, cpufsSum, nc, ncSum, yp, ypSum, cSystem, cSkSum, cZB, cZBSum, cDy, cDySum, cCPU, cCPUSum, cFS, cFSSum, cNC, cNCSum, cYP, cYPSum, renewjx, renewjxSum, renewzb, renewzbSum, renewdy, renewdySum, renewcpu, renewcpuSum, renewcpufs, renewcpufsSum, renewnc, renewncSum, renewyp, renewypSum, renewNcTotal, cNCTotal, renewYpTotal, cYPTotal, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                            {
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('租赁服务器信息修改成功！');location='SearchServer.aspx';", true);

                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：租赁服务器信息修改失败!');", true);
                                return;
                            }
                        }
                        catch
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：租赁服务器信息修改失败!');", true);
                            return;
                        }

                    }
                    else
                    {
                        try
                        {
                            // The hosting path passes the same arguments to UpdateServerTGPro,
                            // with no stock check beforehand.
                            if (op.UpdateServerTGPro(lbl_sID.Text.Trim(), ip, updateServerString(), ddl_sDaikuan.Text.Trim(), sMac, lbl_sXingzhi.Text.Trim(), ddl_sPeizhi.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim(), ddl_sState.Text.Trim(), txt_sRemark.Text.Trim(), ddl_yongtu.Text.Trim(), ddl_jiankong.Text.Trim(), txt_zhuye.Text.Trim(), Convert.ToInt32(txt_duankou.Text.Trim()), jx, jxSum, zb, zbSum, dy, dySum, cpu, cpuSum, cpufs, cpufsSum, nc, ncSum, yp, ypSum, cSystem, cSkSum, cZB, cZBSum, cDy, cDySum, cCPU, cCPUSum, cFS, cFSSum, cNC, cNCSum, cYP, cYPSum, renewjx, renewjxSum, renewzb, renewzbSum, renewdy, renewdySum, renewcpu, renewcpuSum, renewcpufs, renewcpufsSum, renewnc, renewncSum, renewyp, renewypSum, renewNcTotal, cNCTotal, renewYpTotal, cYPTotal, Session["aID"].ToString().Trim(), Session["aName"].ToString().Trim()) > 0)
                            {
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('托管服务器信息修改成功！');location='SearchServer.aspx';", true);

                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：托管服务器信息修改失败！');", true);
                                return;
                            }
                        }
                        catch
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：托管服务器信息修改失败！');", true);
                            return;
                        }
                    }
                }
            }


        }
    }
    //机房下拉框选择
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the room rebinds cabinets and then IPs. The slot list is not rebound here, so
        // lBox_allIP uses whatever slot is still selected.
        databind_ddlCabinet(); //选择最新机房下的机柜填充机柜ddl

        lBox_allIP(); //选择最新机房下的IP填充IP listBox
    }
    //机柜下拉框选择
    protected void ddl_cID_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The chosen IPs are copied before rebinding, because lBox_allIP clears lBox_useIP. setIP
        // then puts back the copied IPs that fit the new cabinet's vlan.
        List<string> ip_ls = new List<string>();
        if (lBox_useIP.Items.Count > 0)
        {
            for (int i = 0; i < lBox_useIP.Items.Count; i++)
            {
                ip_ls.Add(lBox_useIP.Items[i].Value);
            }
        }

        databind_ddlMid(); //由机柜ddl值衍生出机位ddl

        lBox_allIP(); //填充IP

        setIP(ip_ls);
    }
    //状态更改
    protected void btn_updateState_Click(object sender, EventArgs e)
    {
        // Changes only the state, using the same session and code-22 permission checks as the full
        // update.
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器修改权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                DataSet server = op.SelectServerSID(lbl_sID.Text.Trim());


                
                String zt = server.Tables[0].Rows[0][7].ToString();
                // The stored state is column 7. An unchanged selection gives an alert and sends
                // the browser back, and no update call is made.
                if (zt == ddl_sState.Text.Trim())
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器状态未变更！');parent.mainFrame.history.go(-1);", true);
                }
                else
                {
                    try
                    {
                        // UpdateServerPro receives the old and new state plus the admin ID and
                        // name. A result above zero counts as success.
                        if (op.UpdateServerPro(lbl_sID.Text.Trim(), zt, ddl_sState.Text.Trim(), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器状态修改成功！目前状态为：" + ddl_sState.Text.Trim() + "');location='SearchServer.aspx';", true);
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：服务器状态修改失败');", true);
                            return;
                        }
                    }
                    catch
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：服务器状态修改失败');", true);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Resets the part fields to the newly chosen standard configuration. SearchBZpeizhi is queried
    /// once per assignment, and each model must exist in its dropdown or the assignment throws.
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

        // Both lists are cleared, then given one "model(count)" item each from the standard. This
        // keeps them in the format the update handler parses.
        lBox_nc.Items.Clear();
        lBox_yp.Items.Clear();
        lBox_nc.Items.Add(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][12].ToString() + "(" + op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][13].ToString() + ")");
        lBox_yp.Items.Add(op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][14].ToString() + "(" + op.SearchBZpeizhi(ddl_sPeizhi.Text.Trim()).Tables[0].Rows[0][15].ToString() + ")");
    }
    //删除服务器
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        // Deletion needs permission code 23 and is refused while the server state is "使用" (in
        // use).
        if (Session["aID"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
        }
        else
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 23))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器删除权限！');parent.mainFrame.history.go(-1);", true);
            }
            else
            {
                // The in-use check comes first. For a server that no longer exists, Select finds
                // nothing, and the next check reports it as already deleted.
                if (op.SelectServerSID(lbl_sID.Text.Trim()).Tables[0].Select("sState='使用'").Length > 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：已使用的服务器不能删除！');", true);
                    return;
                }
                if (op.SelectServerSID(lbl_sID.Text.Trim()).Tables[0].Rows.Count == 0)
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：该服务器已被其他人删除！');", true);
                    return;
                }
                String sid = lbl_sID.Text.Trim();
                // The part snapshot is read outside the try. A part type with no usage row throws
                // out of the handler before any write.
                String jx = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][3].ToString();
                String jxSum = op.SearchPeijianUse(sid, "机箱").Tables[0].Rows[0][4].ToString();
                //电源
                String dy = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][3].ToString();
                String dySum = op.SearchPeijianUse(sid, "电源").Tables[0].Rows[0][4].ToString();
                //主板
                String zb = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][3].ToString();
                String zbSum = op.SearchPeijianUse(sid, "主板").Tables[0].Rows[0][4].ToString();
                //CPU
                String cpu = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][3].ToString();
                String cpuSum = op.SearchPeijianUse(sid, "CPU").Tables[0].Rows[0][4].ToString();
                //CPU散热风扇
                String cpufs = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][3].ToString();
                String cpufsSum = op.SearchPeijianUse(sid, "CPU散热风扇").Tables[0].Rows[0][4].ToString();
                //内存
                String nc = "";
                // Memory is joined as "model(count)" lines separated by "\n".
                for (int m = 0; m < op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count; m++)
                {

                    if (m == op.SearchPeijianUse(sid, "内存").Tables[0].Rows.Count - 1)
                    {
                        nc += op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m][3].ToString() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m][4].ToString() + ")";
                    }
                    else
                    {
                        nc = nc + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m][3].ToString() + "(" + op.SearchPeijianUse(sid, "内存").Tables[0].Rows[m][4].ToString() + ")" + "\n";
                    }
                }
                // ncSum holds only the first memory row's count, and ypSum only the first disk
                // row's count. A server with no memory or disk rows throws here.
                String ncSum = op.SearchPeijianUse(sid, "内存").Tables[0].Rows[0][4].ToString();
                //硬盘
                String yp = "";
                String ypSum = op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[0][4].ToString();

                for (int m = 0; m < op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count; m++)
                {

                    if (m == op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows.Count - 1)
                    {
                        yp += op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m][3].ToString() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m][4].ToString() + ")";
                    }
                    else
                    {
                        yp = yp + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m][3].ToString() + "(" + op.SearchPeijianUse(sid, "硬盘").Tables[0].Rows[m][4].ToString() + ")" + "\n";
                    }
                }
                try
                {
                    DataSet server = op.SelectServerSID(lbl_sID.Text.Trim());
                    String exRoom = server.Tables[0].Rows[0]["cRoom"].ToString();

                
                    // The current IPs are joined with "\n" for the snapshot.
                    String exIp = "";
                        for (int j = 0; j < op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows.Count; j++)
                        {
                            if (j == op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows.Count - 1)
                            {
                                exIp += op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows[j][2].ToString();
                            }
                            else
                            {
                                exIp = exIp + op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows[j][2].ToString() + "\n";
                            }
                        }
                    // This handler writes nothing else. Success of the deletion is judged only by
                    // InsertServerRecordPro returning more than zero. It receives the server row,
                    // IPs, location, parts and the admin's ID and name.
                    if (op.InsertServerRecordPro(lbl_sID.Text.Trim(), server.Tables[0].Rows[0]["sXingzhi"].ToString(), server.Tables[0].Rows[0]["sDaikuan"].ToString(), server.Tables[0].Rows[0]["sMac"].ToString(), server.Tables[0].Rows[0]["sPeizhi"].ToString(), server.Tables[0].Rows[0]["sState"].ToString(), server.Tables[0].Rows[0]["spState"].ToString(), exIp, server.Tables[0].Rows[0]["cRoom"].ToString(), server.Tables[0].Rows[0]["cID"].ToString(), server.Tables[0].Rows[0]["mID"].ToString(), jx, Convert.ToInt32(jxSum), zb, Convert.ToInt32(zbSum), dy, Convert.ToInt32(dySum), cpu, Convert.ToInt32(cpuSum), cpufs, Convert.ToInt32(cpufsSum), nc, Convert.ToInt32(ncSum), yp, Convert.ToInt32(ypSum), Session["aID"].ToString(), Session["aName"].ToString()) > 0)
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器：" + lbl_sID.Text.Trim() + "删除成功！');location='SearchServer.aspx';", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：服务器：" + lbl_sID.Text.Trim() + "删除失败！');", true);
                    }

                }
                catch
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('注意：服务器：" + lbl_sID.Text.Trim() + "删除失败！');", true);
                }
            }


        }
    }
    //获取可以使用机器的IP方法
    protected void lBox_allIP()
    {
        // Fills the available-IP list for the selected location and rebuilds the used list. The
        // whole body sits in an empty catch. If the slot has no vlan row, Rows[0] throws right
        // after lBox_useIP is cleared, leaving the used list empty and the available list
        // unchanged.
        try
        {
            lBox_useIP.Items.Clear();
            // The vlan is looked up from room, cabinet and slot together, so all three dropdowns
            // must hold their final values before this call.
            String vlan = op.SelectCabinetVlan(ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_mID.Text.Trim()).Tables[0].Rows[0]["vlan"].ToString().Trim();
           
            // With no vlan, every IP that SelectCabinetIP returns for the room is offered.
            if (vlan == "")
            {
                lBox_nUseIP.DataSource = op.SelectCabinetIP(ddl_cRoom.Text.Trim()).Tables[0].DefaultView;
                lBox_nUseIP.DataTextField = "ip";
                lBox_nUseIP.DataValueField = "ip";
                lBox_nUseIP.DataBind();
            
                // The server's assigned IPs are refilled into the used list, skipping blank sIP
                // values.
                DataTable dt = op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0];

                //原服务器中存在IP:sIP为空的现象？
                if (dt.Rows.Count > 0)
                {
                    lBox_useIP.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows.Count > 0)
                        {
                            if (dt.Rows[i]["sIP"].ToString().Trim() != "")
                            {
                                lBox_useIP.Items.Add(dt.Rows[i]["sIP"].ToString().Trim());
                            }
                        }
                        else
                            lBox_useIP.Items.Clear();
                    }
                }
            }
            else
            {
                // With a vlan, only that vlan's IPs are offered.
                lBox_nUseIP.DataSource = op.SelectCabinetVlanIP(ddl_cRoom.Text.Trim(), vlan).Tables[0].DefaultView;
                lBox_nUseIP.DataTextField = "ip";
                lBox_nUseIP.DataValueField = "ip";
                lBox_nUseIP.DataBind();

                // A server IP is kept in the used list only if it appears in the vlan's full IP
                // list. For example, assigned IPs a and b against vlan IPs b and c keep only b.
                // Every pass of both loops queries the database again.
                for (int i = 0; i < op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows.Count; i++)
                {
                    for (int j = 0; j < op.SelectCabinetVlanAllIP(ddl_cRoom.Text.Trim(), vlan).Tables[0].Rows.Count; j++)
                    {
                        if (op.SelectCabinetVlanAllIP(ddl_cRoom.Text.Trim(), vlan).Tables[0].Rows[j]["ip"].ToString().Trim() == op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows[i]["sIP"].ToString().Trim())
                        {
                            if (op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows.Count > 0)
                            {
                                lBox_useIP.Items.Add(op.SearchIPserverbySID(lbl_sID.Text.Trim()).Tables[0].Rows[i]["sIP"].ToString().Trim());
                            }
                            else
                                lBox_useIP.Items.Clear();
                        
                        }
                    }
                }
               
            }
            
        }
        catch
        {
        }

    }
    //返回操作
    protected void btn_fanhui_Click(object sender, EventArgs e)
    {
        // Before going back, the "Back" action records which search mode led here. Any mode other
        // than the three named ones sets the "全部" (all) flag, the same as "全部" itself.
        if (Session["serverfangshi"] == null)
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "parent.mainFrame.history.go(-1);", true);
        }
        else
        {
            if (Session["serverfangshi"].ToString() == "精确查询")
            {
                Session["serverfangshiJQ"] = "精确查询";
            }
            else if (Session["serverfangshi"].ToString() == "模糊查询")
            {
                Session["serverfangshiMF"] = "模糊查询";
            }
            else if (Session["serverfangshi"].ToString() == "带宽")
            {
                Session["serverfangshiDK"] = "带宽";
            }
            else if (Session["serverfangshi"].ToString() == "全部")
            {
                Session["serverfangshiQB"] = "全部";
            }
            else
            {
                Session["serverfangshiQB"] = "全部";
            }
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "parent.mainFrame.history.go(-1);", true);
        }
    }

    //跳转到用途录入页面
    protected void lbtn_InsertYongtu_Click(object sender, EventArgs e)
    {
        // Purposes are managed on YongtuAdmin.aspx. Unsaved edits on this page are lost by the
        // redirect.
        Response.Redirect("YongtuAdmin.aspx");
    }
    //用途变化时产生的事件
    protected void ddl_yongtu_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The monitoring dropdown follows the chosen purpose, from column 2 of its purpose row. A
        // purpose with no row throws.
        ddl_jiankong.Text = op.SearchServerYT(ddl_yongtu.Text.Trim()).Tables[0].Rows[0][2].ToString();
    }
    //删除配件事件
    protected void iBtn_ypRemove_Click(object sender, ImageClickEventArgs e)
    {
        // When the disk-add panel is showing, the first click only hides it. A later click removes
        // the selected disk item.
        if (ypInsert.Visible == true)
        {
            ypInsert.Visible = false;
        }
        else
        {
            if (lBox_yp.SelectedItem != null)
            {
                lBox_yp.Items.Remove(lBox_yp.SelectedItem);
            }

        }

    }
    //添加配件事件
    protected void iBtn_ypInsert_Click(object sender, ImageClickEventArgs e)
    {
        // The first click shows the disk-add panel. Once it is visible, each click adds
        // "model(count)" from the two dropdowns, provided a model is chosen.
        if (ypInsert.Visible == false)
        {
            ypInsert.Visible = true;
        }
        else
        {
            if (ddl_YPxh.Text.Trim() != "")
            {
                lBox_yp.Items.Add(ddl_YPxh.Text.Trim() + "(" + ddl_YPsl.Text.Trim() + ")");
            }

        }
    }

    /// <summary>
    /// Memory add behaves like the disk add: show the panel first, then add "model(count)".
    /// </summary>
    protected void iBtn_ncInsert_Click(object sender, ImageClickEventArgs e)
    {
        if (ncInsert.Visible == false)
        {
            ncInsert.Visible = true;
        }
        else
        {
            if (ddl_NCxh.Text.Trim() != "")
            {
                lBox_nc.Items.Add(ddl_NCxh.Text.Trim() + "(" + ddl_NCsl.Text.Trim() + ")");
            }

        }
    }
    /// <summary>
    /// Memory remove mirrors the disk remove: hide the panel if it is open, otherwise remove the
    /// selected item.
    /// </summary>
    protected void iBtn_ncRemove_Click(object sender, ImageClickEventArgs e)
    {
        if (ncInsert.Visible == true)
        {
            ncInsert.Visible = false;
        }
        else
        {
            if (lBox_nc.SelectedItem != null)
            {
                lBox_nc.Items.Remove(lBox_nc.SelectedItem);
            }

        }
    }

    //机位下拉框选择
    protected void ddl_mID_SelectedIndexChanged(object sender, EventArgs e)
    {
        lBox_allIP();
    }
    //将未使用的IP加入已使用的
    protected void imgBtn_insert_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_nUseIP.SelectedItem == null)
        { return; }
        // The selected available IP moves to the used list. Remove by text deletes the first item
        // with that text.
        lBox_useIP.Items.Add(lBox_nUseIP.SelectedItem.Text.Trim());

        lBox_nUseIP.Items.Remove(lBox_nUseIP.SelectedItem.Text.Trim());
    }
    //将已使用IP移出已使用ListBox
    protected void imgBtn_delete_Click(object sender, ImageClickEventArgs e)
    {
        if (lBox_useIP.SelectedItem == null)
        { return; }
        // The selected used IP goes back to the available list. It is not checked against the
        // location's vlan.
        lBox_nUseIP.Items.Add(lBox_useIP.SelectedItem.Text.Trim());
        lBox_useIP.Items.Remove(lBox_useIP.SelectedItem.Text.Trim());
    }
    //添加MAC地址
    protected void iBtn_macInsert_Click(object sender, ImageClickEventArgs e)
    {
        // Only text that passes checkMac is added. Duplicates are not checked.
        if (checkMac(txt_sMac.Text.Trim()))
        {
            lBox_sMAC.Items.Add(txt_sMac.Text.Trim());
        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('MAC地址格式错误！');", true);
        }
    }
    //验证MAC地址
    private bool checkMac(String value)
    {
        // The pattern is six pairs of uppercase hex digits joined by '-'. For example,
        // "00-1A-2B-3C-4D-5E" matches and "00-1a-2b-3c-4d-5e" does not. The pattern has no
        // anchors, so a longer string that contains a match also passes.
        String strPatten = "[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]-[0-9A-F][0-9A-F]";

        if (System.Text.RegularExpressions.Regex.IsMatch(value, strPatten))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //删除MAC地址
    protected void iBtn_macRemove_Click(object sender, ImageClickEventArgs e)
    {
        // Only the selected MAC is removed. With nothing selected, the click does nothing.
        if (lBox_sMAC.SelectedItem != null)
        {
            lBox_sMAC.Items.Remove(lBox_sMAC.SelectedItem);
        }

    }

    protected void lBox_sMAC_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Copies the selected MAC into the text box for viewing or re-entry.
        txt_sMac.Text = lBox_sMAC.SelectedItem.Text.Trim();
    }

    protected void Imgbtn_ip_Click(object sender, ImageClickEventArgs e)
    {
        // Empty input triggers an alert, but the loop below still runs. A typed IP is only moved
        // when it appears in the available list; any other address is ignored without a message.
        if (txt_AddIP.Text == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('IP地址输入不能为空！');", true);
        }
        for (int i = 0; i < lBox_nUseIP.Items.Count; i++)
        {
            if (lBox_nUseIP.Items[i].Text == txt_AddIP.Text.Trim())
            {
                if (lBox_useIP.Items.Count > 0)
                {
                    for (int j = 0; j < lBox_useIP.Items.Count; j++)
                    {
                        if (lBox_useIP.Items[j].Text == txt_AddIP.Text.Trim())
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您输入的IP地址已添加！');", true);
                        }
                        else
                        {
                            lBox_nUseIP.Items.Remove(lBox_nUseIP.Items[i].Text.Trim());
                            lBox_useIP.Items.Add(txt_AddIP.Text.Trim());
                            break;
                        }
                    }
                }
                else
                {
                    lBox_nUseIP.Items.Remove(lBox_nUseIP.Items[i].Text.Trim());
                    lBox_useIP.Items.Add(txt_AddIP.Text.Trim());
                }
            }
        }

    }
    /// <summary>
    /// 切换机柜时，判断那些IP是属于新的机柜的，将相关IP设置到IP ListBox中
    /// </summary>
    /// <param name="ip_ls"></param>
    private void setIP(List<string> ip_ls)
    {
        // Rebuilds the used list from the IPs saved before the cabinet change. An IP is kept when
        // its ipVlan equals the new cabinet's vlan, or when the cabinet has no vlan. For example,
        // IP vlan "10" with cabinet vlan "10" is kept, and with "20" it is dropped.
        lBox_useIP.Items.Clear();
        if (ip_ls.Count > 0)
        {
            for (int i = 0; i < ip_ls.Count; i++)
            {
                String ipVlan = op.SelectIP(ip_ls[i]).Tables[0].Rows[0]["ipVlan"].ToString().Trim();
                // The cabinet is looked up by cabinet value alone, without the room, and again for
                // every IP. An IP missing from SelectIP throws, since there is no catch here.
                String vlan = op.SelectCabinetCID(this.ddl_cID.SelectedItem.Value).Tables[0].Rows[0]["vlan"].ToString().Trim();

                if (ipVlan.Equals(vlan))
                {
                    lBox_useIP.Items.Add(ip_ls[i]);
                }
                else if (vlan == "" || vlan == null)
                {
                    lBox_useIP.Items.Add(ip_ls[i]);
                }              
            }
        }
    }
    
   
}
