/*
 * Shows one used cabinet slot with its server. The host sets CRoom, CID, MID and MHeight before
 * Page_Load runs. Page_Load finds the server row for that slot and fills the IP, state, bandwidth
 * and configuration labels and the Details and Vlan properties. It then URL-encodes the room name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CabinetUse : System.Web.UI.UserControl
{
    cylatro.Operation op = new cylatro.Operation();

    private string sID, details;
    private string cID,cRoom, mID,mHeight,vlan;

    public string SID
    {
        get { return sID; }
        set { sID = value; }
    }

    public string Details
    {
        get { return details; }
        set { details = value; }
    }

    public string CID
    {
        get { return cID; }
        set { cID= value; }
    }

    public string CRoom
    {
        get { return cRoom; }
        set { cRoom= value; }
    }

    public string MID
    {
        get { return mID; }
        set { mID= value; }
    }
    public string MHeight
    {
        get { return mHeight; }
        set { mHeight= value; }
    }
    public string Vlan
    {
        get { return vlan; }
        set { vlan = value;}
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        lbl_cID.Text = mID;
        cUse.Height = mHeight;
        // The server ID from the first matching row drives the IP lookup; each later SelectServer
        // call runs the same query again.
        sID = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0]["sID"].ToString().Trim();
        // Any failure in the IP lookup, such as no row for this server, leaves the IP label empty
        // instead of stopping the load.
        try
        {
            lbl_sIP.Text = op.SearchIPserverbySID(sID).Tables[0].Rows[0]["sIP"].ToString();
        }
        catch
        {
            lbl_sIP.Text = "";
        }
        
        lbl_sState.Text = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0]["sState"].ToString();
        lbl_daikuan.Text = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0]["sDaikuan"].ToString();
        lbl_sPeizhi.Text = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0]["sPeizhi"].ToString();
        // Details takes the mHeight column of the server row, not the MHeight property.
        details = op.SelectServer(cRoom, cID, mID).Tables[0].Rows[0]["mHeight"].ToString();
        vlan = op.SelectCabinetVlan(cRoom, cID, mID).Tables[0].Rows[0]["vlan"].ToString().Trim();
         if (vlan == "")
        {
            vlan = "未设定";
        }
        // Encoded only after every query, since they all need the raw name.
        cRoom = Server.UrlEncode(cRoom);//机房名称URL编码传递
        
    }

}
