/*
 * Shows one cabinet's ID with its used and free counts; the host sets cRoom1 and cID1 before
 * Page_Load runs SelectCabinet.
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

public partial class cabinetAdmin_cabinet : System.Web.UI.UserControl
{
    cylatro.Operation op = new cylatro.Operation();

    private string cRoom;
    public string cRoom1
    {
        get { return cRoom; }
        set { this.cRoom = value.ToString(); }
    }
    private string cID;
    public string cID1
    {
        get { return cID; }

        set { this.cID = value.ToString(); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        // Rows[0] below requires at least one matching row.
        DataSet ds = op.SelectCabinet(cRoom, cID);

        lbl_cabinet.Text = cID;
        // Used is column 3 minus column 8 of the first row, e.g. 42 - 10 = 32; column 8 itself is
        // shown as the free count.
        lbl_use.Text = Convert.ToString(Convert.ToInt32(ds.Tables[0].Rows[0][3].ToString()) - Convert.ToInt32(ds.Tables[0].Rows[0][8].ToString()));
        lbl_notUse.Text = ds.Tables[0].Rows[0][8].ToString();
        //URL编码，防止Request.QueryString做特殊符号对于ASCII码的编码错乱，如中文，产生乱码
        cRoom = Server.UrlEncode(cRoom);
    }
}
