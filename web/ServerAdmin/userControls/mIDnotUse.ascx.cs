/*
 * Shows the room given in CRoom in a label and, on each load, sets a link button's text to the
 * first cell of what SelectCabinemIDNumUse returns for that room.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ServerAdmin_userControls_mIDnotUse: System.Web.UI.UserControl {
    private string cRoom;
    public string CRoom {
        get {
            return this.cRoom;
        }
        set {
            this.cRoom = value;
        }
    }
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e) {
        this.lbl_cRoom.Text = this.cRoom;
        // Reads table 0, row 0, column 0 directly, so a result with no table or no rows throws
        // here.
        lbtn_cIDdetails.Text = op.SelectCabinemIDNumUse(this.cRoom).Tables[0].Rows[0][0].ToString();
    }

}
