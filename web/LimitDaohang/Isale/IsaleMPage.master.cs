/*
 * Ties the sales-area master page to a logged-in session. On first load it checks the session ID,
 * name and role, then shows the role and name. A timer checks the session again on each tick and,
 * once those values are gone, shows an alert and sends the browser to the login page. The logout
 * link clears the session and redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class LimitDaohang_Isale_IsaleMPage : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            try
            {
                // If aLimitBelong is missing, this line throws instead of failing the test, and
                // the catch shows the same login prompt.
                if ((Session["aID"] == null) || (Session["aName"] == null) || (Session["aLimitBelong"].ToString() != "业务员"))
                {
                    cylatro.WebMessageBox.Show("请先登录！", "../../Default.aspx");
                }
                
                lbl_aLimit.Text = Session["aLimitBelong"].ToString().Trim();

                lbl_aName.Text = Session["aName"].ToString();
            }
            catch
            {
                cylatro.WebMessageBox.Show("请先登录！", "../../Default.aspx");
            }


        }
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        try
        {
            // A null key makes ToString throw, so the catch handles missing values; the explicit
            // test here handles empty strings.
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
                // Registering the script through UpdatePanel1 makes the alert and redirect run
                // after a partial postback.
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！');location='../../Default.aspx'", true);
            }
            else
            {
                Session["aID"] = Session["aID"].ToString();
                Session["aName"] = Session["aName"].ToString();
                Session["aLimit"] = Session["aLimit"].ToString();
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！');location='../../Default.aspx'", true);
        }
    }

    protected void lbtn_quie_Click(object sender, EventArgs e)
    {
        Session.Clear();

        Response.Redirect("../../Default.aspx");
    }
}
