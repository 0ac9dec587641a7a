/*
 * Shows one record's details read-only: on first load it checks the session login and permission
 * level 14, reads iID from the query string, and copies columns from the first row of
 * op.SearchIPYM into labels and two list boxes. A failed check writes an alert script and returns
 * from Page_Load, but the page itself still renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class baDetails : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {


        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                return;
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 14))
            {
                Response.Write("<script>alert('您没有网安查询权限！');parent.mainFrame.history.go(-1);</script>");
                return;
            }

            // A missing or non-numeric iID, or no matching row, is swallowed by the empty catch:
            // labels already set keep their values and the rest stay blank. Every column read
            // calls SearchIPYM again.
            try
            {
                //获取传送的参数
                int iID = Convert.ToInt32(Request.QueryString["iID"].ToString());
                lbl_iIP.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iIP"].ToString();
                lbl_iYuming.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iYuming"].ToString();
                lbl_baResult.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["baState"].ToString();
                lbl_iCompany.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["iCompany"].ToString();
                lbl_baState.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["bState"].ToString();
                lbl_wsState.Text = op.SearchIPYM(iID).Tables[0].Rows[0]["wsState"].ToString();
                string iLYuming = op.SearchIPYM(iID).Tables[0].Rows[0]["iLYuming"].ToString();
                string wsShouye = op.SearchIPYM(iID).Tables[0].Rows[0]["wsShouye"].ToString();
                lbl_iName.Text = cylatro.StringFormat.Out(op.SearchIPYM(iID).Tables[0].Rows[0]["iName"].ToString(), 20) + "(" + op.SearchIPYM(iID).Tables[0].Rows[0]["iType"].ToString() + ")";
                // Split(',') on text with no comma returns the whole text as a single element, so
                // both branches add it as one item; a.com,b.com gives two items, and an empty
                // value gives one empty item.
                if (iLYuming.Split(',').Length > 1)
                {
                    for (int i = 0; i < iLYuming.Split(',').Length; i++)
                    {

                        lbox_iLYuming.Items.Add(iLYuming.Split(',')[i]);
                    }
                }
                else
                {
                    lbox_iLYuming.Items.Add(iLYuming);
                }



                if (wsShouye.Split(',').Length > 1)
                {
                    for (int j = 0; j < wsShouye.Split(',').Length; j++)
                    {

                        lbox_wsShouye.Items.Add(wsShouye.Split(',')[j]);
                    }
                }
                else
                {
                    lbox_wsShouye.Items.Add(wsShouye);
                }


            }
            catch
            {
            }
        }     
    }
}
