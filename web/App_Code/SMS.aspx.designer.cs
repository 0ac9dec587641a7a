public partial class LimitDaohang_Admin_SMS
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox txt_userName;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox txt_MD5;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected System.Web.UI.WebControls.Button btn_baocun;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
