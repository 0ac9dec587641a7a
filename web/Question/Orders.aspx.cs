/*
 * Code-behind for an order grid. On first load it requires a session aID and otherwise alerts and
 * sends the parent frame to ../Default.aspx. The loadData, deleting and command handlers have
 * empty bodies. Row binding locks the action cells of any order whose status is not 未处理.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;
public partial class Question_Orders : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {

                // The cast throws if aID holds a non-string. The catch repeats the redirect only
                // when aID is null, so other failures produce no output.
                string uID = (string)Session["aID"];
                if (uID == null || uID == "")
                {

                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                }
                else
                {
                    loadData(uID);

                }

            }
        }
        catch (Exception)
        {
            if (this.Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
        }

    }
    public void loadData(string aID)
    {
    }

    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Rows with five or fewer cells, such as a one-cell empty-data row, are skipped.
        if (e.Row.Cells.Count > 5)
        {
            string proest = e.Row.Cells[5].Text;
            if (proest != "未处理")
            {
                // Cells 7 and 8 are disabled for every row whose column 5 is not 未处理, including
                // header rows.
                e.Row.Cells[7].Enabled = false;
                e.Row.Cells[8].Enabled = false;
            }
        }
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
}
