public partial class MasterPage
{
    protected System.Web.UI.WebControls.ContentPlaceHolder head;
    protected System.Web.UI.WebControls.Label lbl_aLimit;
    protected System.Web.UI.WebControls.Label lbl_aName;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.LinkButton lbtn_quie;
    protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    protected System.Web.UI.Timer Timer1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
