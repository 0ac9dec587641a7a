/*
 * Shows the slots of one cabinet, picked by room and cabinet ID from the query string, and lets a
 * user add a slot. Page_Load checks Session["aID"] and permission 20 through op.CheckLimit on
 * every request, then on first load fills tableCabinet with one user control per slot row from
 * op.SelectDetailsCabinetAll. Empty slots get CabinetNUse.ascx and the rest get CabinetUse.ascx,
 * sized from the server's height. The add-slot click inserts a slot, updates the cabinet's totals
 * and reloads the page so the table is rebuilt.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Cabinet : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Slots per table row; at 1, every slot gets its own row, so the cabinet is stacked
    /// vertically.
    /// </summary>
    int numrow = 1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            // Response.End stops page processing here, so only the alert script is sent.
            Response.End();
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(),20))
        {
            Response.Write("<script>alert('您没有资源查询权限！');parent.mainFrame.history.go(-1);</script>");
            Response.End();
            return;
        }
        if (!IsPostBack)               //首次执行初始化内容
        {
            // cRoom and cID must be in the query string; cRoom is URL-decoded after trimming.
            string cRoom = Request.QueryString["cRoom"].ToString().Trim();
            cRoom=Server.UrlDecode(cRoom);
            string cID = Request.QueryString["cID"].ToString().Trim();
            cRoomcID.Text = Server.HtmlEncode(cRoom + "-" + cID);
            databindCabinet(cRoom, cID);                            //机柜信息
        }

    }
    protected void databindCabinet(string cRoom, string cID)      //机柜展示
    {
        try
        {
            DataSet dscabinet = op.SelectDetailsCabinetAll(cRoom, cID);
            int numi = 0;
            TableRow tr = new TableRow();
            if (dscabinet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dscabinet.Tables[0].Rows.Count; i++)
                {
                    numi++;
                    // Each slot's state is looked up separately by its mID; only the exact trimmed
                    // text 未使用 selects the empty-slot control.
                    if (op.SelectCabinetJWNuse(cRoom, cID, dscabinet.Tables[0].Rows[i]["mID"].ToString()).Tables[0].Rows[0]["dcState"].ToString().Trim() == "未使用")
                    {
                        TableCell tc = new TableCell();
                        test_CabinetNUse use = (test_CabinetNUse)LoadControl("CabinetNUse.ascx");
                        use.CRoom = cRoom;
                        use.CID = cID;
                        use.MID = dscabinet.Tables[0].Rows[i]["mID"].ToString();
                        use.MHeight = "10px";
                        tc.Controls.Add(use);
                        tr.Controls.Add(tc);
                        if (numi % numrow == 0)
                        {
                            tableCabinet.Rows.Add(tr);
                            tr = new TableRow();
                        }
                        else { tableCabinet.Rows.Add(tr); }
                    }
                    else
                    {
                        TableCell tc = new TableCell();
                        CabinetUse use2 = (CabinetUse)LoadControl("CabinetUse.ascx");
                        use2.CRoom = cRoom;
                        use2.CID = cID;
                        use2.MID = dscabinet.Tables[0].Rows[i]["mID"].ToString();
                        // Height comes from the mounted server's mHeight, read up to the first 'U'
                        // and scaled by 20 px per unit, so "2U" gives 2 * 20 = "40px".
                        use2.MHeight = Convert.ToInt32(op.SelectServer(cRoom, cID, dscabinet.Tables[0].Rows[i]["mID"].ToString()).Tables[0].Rows[0]["mHeight"].ToString().Split(new char[] { 'U' })[0].Trim()) * 20 + "px";
                        tc.Controls.Add(use2);
                        tr.Controls.Add(tc);
                        if (numi % numrow == 0)
                        {
                            tableCabinet.Rows.Add(tr);
                            tr = new TableRow();
                        }
                        else { tableCabinet.Rows.Add(tr); }
                    }
                }
            }

        }
        catch (Exception)
        {
            // Any failure during lookup or height parsing, such as a value Convert.ToInt32 can't
            // read, shows this message and keeps whatever rows were already added.
            cylatro.WebMessageBox.Show("您查询的目标暂无数据!");
            return;
        }
    }
    protected void lbtn_addDC_Click(object sender, EventArgs e)
    {
        string cRoom = Request.QueryString["cRoom"].ToString().Trim();
        cRoom=Server.UrlDecode(cRoom);
        string cID = Request.QueryString["cID"].ToString().Trim();
        DataTable dtJWNuse = op.SelectCabinetJWNuse(cRoom, cID).Tables[0];
        if (dtJWNuse.Rows.Count > 0)
        {
            // The new slot number is the first returned row's mID plus one (for example, 5 gives
            // 6), and the new slot takes that row's vlan.
            int MID = Convert.ToInt32(dtJWNuse.Rows[0]["mID"].ToString()) + 1;
            string vlan = dtJWNuse.Rows[0]["vlan"].ToString();
            // Session aID and aName are set: Page_Load's checks end any other request, postbacks
            // included.
            op.InsertDetailsCabinet(cRoom, cID, MID.ToString(), vlan, Session["aID"].ToString(), Session["aName"].ToString());   //添加机位
            op.UpdateCabinetMNumUse(cRoom, cID);                //机位总数改变
            op.UpdateCabinetMNotUseDel(cRoom, cID);             //删除未用机位
        }
        // The table is built only on first load, so after this async postback the script reloads
        // the page to show the new slot.
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='javascript:history.go(0)';", true);
    }
}
