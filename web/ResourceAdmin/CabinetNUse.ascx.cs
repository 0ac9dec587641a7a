/*
 * Shows one unused cabinet slot. The host sets CRoom, CID, MID and MHeight before Page_Load runs.
 * Page_Load labels and sizes the slot, looks up its VLAN, then URL-encodes the room name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class test_CabinetNUse : System.Web.UI.UserControl
{
    cylatro.Operation op = new cylatro.Operation();

    private string cID, cRoom, mID,mHeight,vlan;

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
        set { vlan = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

        lbl_cID.Text = mID;
        cNUse.Height = mHeight;
        // Rows[0] throws when no VLAN row matches, and an empty VLAN is shown as "未设定".
        vlan = op.SelectCabinetVlan(cRoom, cID, mID).Tables[0].Rows[0]["vlan"].ToString().Trim();
        if (vlan == "")
        {
            vlan = "未设定";
        }
        // Encoding comes after the lookup, which needs the raw room name; from here CRoom returns
        // the encoded form.
        cRoom = Server.UrlEncode(cRoom);//机房名称URL编码传递

    }

}
