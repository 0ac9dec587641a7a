public partial class LimitDaohang_Admin_Email
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox txt_eHost;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox txt_eAccount;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected System.Web.UI.WebControls.TextBox txt_ePwd;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
    protected System.Web.UI.WebControls.TextBox txt_eFrom;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
    protected System.Web.UI.WebControls.Button btn_baocun;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
