public partial class ProductAdmin_showApProduct
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label lbl_pName;
    protected System.Web.UI.WebControls.Label lbl_pPrice;
    protected System.Web.UI.WebControls.Label lbl_pPrimePrice;
    protected System.Web.UI.WebControls.Label lbl_pTime;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
