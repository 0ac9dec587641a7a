public partial class LimitDaohang_Admin_SMSTemple
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
