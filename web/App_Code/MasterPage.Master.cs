/*
 * Master page that guards the admin pages and shows who is logged in. On first load it needs aID,
 * a non-empty aName, and aLimitBelong equal to "管理员". Otherwise it calls
 * cylatro.WebMessageBox.Show with a login prompt and the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class MasterPage : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // A missing aName or aLimitBelong makes ToString throw, and the catch turns that
                // into the same login prompt.
                if ((Session["aID"] == null) || Session["aName"].ToString() == "" || Session["aLimitBelong"].ToString() != "管理员")
            {

                cylatro.WebMessageBox.Show("请先登录！", "../../Default.aspx");
            }
            lbl_aLimit.Text = Session["aLimitBelong"].ToString();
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
            // Runs on each Timer1 tick. A missing value throws and reaches the catch, which gives
            // the same timeout alert.
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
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
        // Clear removes every session key, so the checks above fail on the next request.
        Session.Clear();
        Response.Redirect("../../Default.aspx");
    }
}
