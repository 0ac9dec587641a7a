public partial class LimitDaohang_Admin_ToSetSystem
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.TextBox txt_sName;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox txt_sUrl;
    protected System.Web.UI.WebControls.TextBox txt_cUrl;
    protected System.Web.UI.WebControls.TextBox txt_recordID;
    protected System.Web.UI.WebControls.RadioButton rbtn_yanzheng1;
    protected System.Web.UI.WebControls.RadioButton rbtn_yanzheng2;
    protected System.Web.UI.WebControls.TextBox txtDateAllot;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
    protected System.Web.UI.WebControls.Button btn_baocun;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
