/*
 * Lists every machine room from op.SearchJF in Table1, with the room's name followed by one
 * cabinet.ascx control per cabinet from op.SelectCabinetCRoom. Session and permission 20 are
 * checked before the first build, and a link button goes to SearchCabinet.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class cabinetAdmin_CabinetList : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    /// <summary>
    /// Cabinets per table row before a new row starts.
    /// </summary>
    int numrow = 10;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)               //首次执行初始化内容
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                // With no Response.End here, return only skips building the table; the rest of the
                // page still renders while the alert redirects the parent frame.
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 20))
            {
                Response.Write("<script>alert('您没有资源查询权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }
            databind_cabinet();
        }
    }

    protected void databind_cabinet()
    {
        DataSet dsCRoom = op.SearchJF();
        for (int i = 0; i < dsCRoom.Tables[0].Rows.Count; i++)
        {
            databind_laojifang(dsCRoom.Tables[0].Rows[i]["cRoom"].ToString().Trim());
        }
    }

    protected void databind_laojifang(string cRoom)            //机柜展示
    {
        DataSet dsCabinet = op.SelectCabinetCRoom(cRoom);
        int numi = 0;
        TableRow tr = new TableRow();

        //机房名称
        TableCell tcCRoom = new TableCell();
        // The room name is HTML-encoded and gets a row of its own above that room's cabinets.
        tcCRoom.Text = Server.HtmlEncode(cRoom) + "：";
        tr.Controls.Add(tcCRoom);
        Table1.Rows.Add(tr);
        tr = new TableRow();

        for (int i = 0; i < dsCabinet.Tables[0].Rows.Count; i++)
        {
            numi++;
            TableCell tc = new TableCell();
            cabinetAdmin_cabinet cabinet1 = (cabinetAdmin_cabinet)LoadControl("cabinet.ascx");
            cabinet1.cRoom1 = cRoom;
            // Column 2 of each row is taken as the cabinet ID passed to the control.
            cabinet1.cID1 = dsCabinet.Tables[0].Rows[i][2].ToString();
            tc.Controls.Add(cabinet1);
            tr.Controls.Add(tc);
            // With numrow at 10, the 10th, 20th and later cabinets close the current row, so the
            // next cabinet starts a fresh one.
            if (numi % numrow == 0)
            {
                Table1.Rows.Add(tr);
                tr = new TableRow();
            }
            else { Table1.Rows.Add(tr); }
        }

    }


    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("SearchCabinet.aspx");
    }
}
