/*
 * Master page for the technician area that lets a request through only when the session holds a
 * signed-in technician and shows that user's role and name. Timer ticks recheck the session in the
 * background and send the browser back to the login page once values are gone. The logout button
 * empties the session.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class LimitDaohang_Technician_TechnicianMPage : System.Web.UI.MasterPage
{
    protected HtmlHead Head1;
    protected ScriptManager ScriptManager1;
    protected Label lbl_aLimit;
    protected Label lbl_aName;
    protected LinkButton lbtn_quie;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected Timer Timer1;
    protected UpdatePanel UpdatePanel1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The check runs only on the first request; postbacks from the timer or logout skip it.
        if (!IsPostBack)
        {
            bool signedIn;
            // Any exception while reading the session counts as not signed in.
            try
            {
                signedIn = Session["aID"] != null && Session["aName"] != null && Session["aLimitBelong"] != null && Session["aLimitBelong"].ToString() == "技术员";
            }
            catch
            {
                signedIn = false;
            }

            if (!signedIn)
            {
                cylatro.WebMessageBox.Show("请先登录！", "../../Default.aspx");
                // Ends the response so the page body never renders for a visitor who is not signed
                // in.
                Response.End();
                return;
            }

            lbl_aLimit.Text = Session["aLimitBelong"].ToString().Trim();
            lbl_aName.Text = Session["aName"].ToString();
        }
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        
        try
        {
            // A missing key makes ToString throw, so that case reaches the catch below and gets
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
        // Clearing the session makes the Page_Load check fail on later requests.
        Session.Clear();

        Response.Redirect("../../Default.aspx");
    }
}
