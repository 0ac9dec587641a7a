/*
 * Lists the feedback rows from op.SelectFeedBack in the dataList grid and deletes a row by its id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

public partial class OnlineServer : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding on every request, postbacks included, means dataList.DataSource is set when the
        // delete handler reads it back.
        DisplayByGv();
    }

    public void Display()
    {
        DataTable table = op.SelectFeedBack().Tables[0];
        var str = "<ul>";
        foreach (DataRow row in table.Rows)
        {
            str += "<li>";
            str += "<div class='feedBackTitle'>" + row["feedBack_title"].ToString() + "</div>";
            
            // A stat of "1" shows as 已处理; any other value, including empty, shows as 未处理.
            str += "<div class='stat'>" + (row["stat"].ToString() == "1" ? "已处理" : "未处理") + "</div>";

            str += "</li>";
        }
        str += "</ul>";
        dataRow.InnerHtml = str;
    }
    

    public void DisplayByGv()
    {
        DataSet ds = op.SelectFeedBack();
        dataList.DataSource = ds;
        dataList.DataBind();
    }

    protected void dataList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        DataSet ds = (DataSet)dataList.DataSource;
        // e.RowIndex is matched to the same position in the freshly loaded table, so the grid and
        // the table must list rows in the same order.
        op.DeleteFeedBack(ds.Tables[0].Rows[e.RowIndex]["id"].ToString());
        Response.Write("<script>alert('删除成功');</script>");
        DisplayByGv();
    }
}
