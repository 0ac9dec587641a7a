public partial class ProductAdmin_list_ApProduct
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.Label lblProName;
    protected System.Web.UI.WebControls.TextBox txt_proName;
    protected System.Web.UI.WebControls.Button btn_fined;
    protected System.Web.UI.WebControls.Button btn_all;
    protected System.Web.UI.WebControls.LinkButton lbl_Insert;
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
