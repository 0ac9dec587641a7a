/*
 * Guards a customer master page with session state. Page_Load shows the visitor's role and name
 * only when "aID" is set and "aLimitBelong" equals 客户; otherwise it shows a login message and ends
 * the response. Timer1 ticks re-check the session and send the browser back to the start page when
 * values are gone. The company link is read from the system settings.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Profile;

public class LimitDaohang_Customer_CustomerMPage : System.Web.UI.MasterPage
{
    protected HtmlHead Head1;
    protected ScriptManager ScriptManager1;
    protected Label lbl_aLimit;
    protected Label lbl_aName;
    protected HtmlAnchor GSurl;
    protected LinkButton lbtn_quie;
    protected ContentPlaceHolder ContentPlaceHolder1;
    protected Timer Timer1;
    protected UpdatePanel UpdatePanel1;
    protected HtmlForm form1;

    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        bool signedIn;
        try
        {
            // If "aID" is set but "aLimitBelong" is null, ToString throws and the catch treats the
            // visitor as not signed in.
            signedIn = Session["aID"] != null && Session["aLimitBelong"].ToString() == "客户";
            if (signedIn)
            {
                lbl_aLimit.Text = Session["aLimitBelong"].ToString().Trim();
                lbl_aName.Text = Session["aName"].ToString();
                setUrl();
            }
        }
        catch
        {
            signedIn = false;
        }
        if (!signedIn)
        {
            cylatro.WebMessageBox.Show("请先登录！", "../../Default.aspx");
            // Ending the response keeps the master and content pages from rendering for an
            // unauthenticated visitor.
            Response.End();
        }
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        try
        {
            // A missing key makes ToString throw, so the catch below registers the same alert and
            // redirect as an empty value.
            if (Session["aID"].ToString() == "" || Session["aName"].ToString() == "" || Session["aLimit"].ToString() == "")
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click",
                    "alert('超时！');location='../../Default.aspx'", true);
            }
            else
            {
                // Each value is written back to the session unchanged.
                Session["aID"] = Session["aID"].ToString();
                Session["aName"] = Session["aName"].ToString();
                Session["aLimit"] = Session["aLimit"].ToString();
            }
        }
        catch
        {
            ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click",
                   "alert('超时！');location='../../Default.aspx'", true);
        }
    }
    protected void lbtn_quie_Click(object sender, EventArgs e)
    {
        Session.Clear();
        Response.Redirect("../../Default.aspx");
    }
    private void setUrl()
    {
        try
        {
            DataSet ds = op.searchSystemSet();
            // Only the first row of the first table is used; an empty result throws and falls
            // through to the fixed address.
            GSurl.HRef = "http://" + ds.Tables[0].Rows[0]["cUrl"].ToString().Trim();
        }
        catch (Exception)
        {
            GSurl.HRef = "http://www.company.example";
        }
    }
}
