/*
 * Builds a configuration-standard page with two parts. The first is a GridView whose columns are
 * rebuilt from whatever columns SearchPeizhiConditionPro returns. The second is a table of
 * mIDnotUse user controls, one per room returned by SearchJF. Both are bound only on the first
 * request, and only when Session["aID"] is set and CheckLimit passes with code 24; otherwise a
 * script alert is written instead. Selecting a grid row redirects to SearchServer.aspx with that
 * row's first-column value, so the first column must stay sPeizhi.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;

public partial class PeizhiCondition : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    /// <summary>
    /// Cells per row in the room table; databindMidNUse starts a new TableRow each time its counter
    /// reaches a multiple of this value.
    /// </summary>
    int numrow = 3;//数字跟布局有关的
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)//第一次进入页面时执行
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 24))
            {
                Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
            }
            else
            {
                this.databindPeizhi();
                this.databindMidNUse();
            }

        }
    }

    /// <summary>
    /// Loads one mIDnotUse control per room row, passes it the trimmed cRoom value, and lays the
    /// controls out numrow cells wide. With 7 rooms and numrow 3, a new row starts after the 3rd
    /// and 6th cell, leaving one cell in the last row. The controls are created in code and
    /// Page_Load binds only on the first request, so they are built only on that request.
    /// </summary>
    protected void databindMidNUse()
    {
        DataSet dsJF = op.SearchJF();
        int num = 0;//数字跟布局有关的
        TableRow row = new TableRow();

        for (int k = 0; k < dsJF.Tables[0].Rows.Count; k++)
        {
            num++;//数字跟布局有关的

            TableCell cell = new TableCell();

            

            ServerAdmin_userControls_mIDnotUse mIDnotUse1 = (ServerAdmin_userControls_mIDnotUse)LoadControl("userControls/mIDnotUse.ascx");

            mIDnotUse1.CRoom = dsJF.Tables[0].Rows[k]["cRoom"].ToString().Trim();

            cell.Controls.Add(mIDnotUse1);
            row.Controls.Add(cell);
  
            //数字跟布局有关的
            if (num % numrow == 0)
            {
                Table1.Rows.Add(row);
                //重新new一行出来，继续添加数据
                row = new TableRow();
            }
            else
            {
                Table1.Rows.Add(row);
            }
         
        }

    }

    protected void databindPeizhi()
    {
        //清空原gridview数据
        int ColumnNum = GridView2.Columns.Count; //初始gridview里的含有的列数 
        // Removing index 0 ColumnNum times empties the column collection, so a rebind does not
        // stack new columns on top of the old ones.
        for (int i = 0; i < ColumnNum; i++)
        {
            GridView2.Columns.RemoveAt(0);
        }
        GridView2.DataSource = op.SearchPeizhiConditionPro().Tables[0].DefaultView;
        // Columns are added by hand in a fixed order: sPeizhi first, then every remaining result
        // column, then the select button. GridView2_SelectedIndexChanged relies on Cells[0] being
        // sPeizhi.
        GridView2.AutoGenerateColumns = false;
        InsertFirColumn();
        InsertDTbind();//将前台显示的数据源插入到GridView2
        InsertSelectColumn();


        GridView2.DataBind();


    }

    
    private void InsertFirColumn()
    {
        BoundField bfield = new BoundField();
        bfield.DataField = "sPeizhi";
        bfield.HeaderText = "配置标准";
        bfield.ItemStyle.ForeColor = Color.DarkGreen;
        GridView2.Columns.Add(bfield);
    }
    //绑定一个数据源作为gridview的前台显示数据
    private void InsertDTbind()
    {
        
        // Starts at index 1, skipping the result's first column, and uses the raw column name as
        // header text.
        for (int i = 1; i < op.SearchPeizhiConditionPro().Tables[0].Columns.Count; i++)
        {
            BoundField bfield = new BoundField();
            bfield.DataField = op.SearchPeizhiConditionPro().Tables[0].Columns[i].ColumnName;
            bfield.HeaderText = op.SearchPeizhiConditionPro().Tables[0].Columns[i].ColumnName;

            GridView2.Columns.Add(bfield);
        }
    }

    private void InsertSelectColumn()
    {
        CommandField cfield = new CommandField();
        cfield.HeaderText = "点击查看";
        cfield.SelectText = "点击查看";
        cfield.ShowSelectButton = true;
        cfield.ItemStyle.ForeColor = Color.Blue;
        GridView2.Columns.Add(cfield);
    }

    protected void GridView2_SelectedIndexChanged(object sender, EventArgs e)
    {
        // BoundField cells hold HTML-encoded text, so the value is decoded back to plain text
        // before it is URL-encoded into the query string.
        Response.Redirect("SearchServer.aspx?sPeizhi=" + Server.UrlEncode(Server.HtmlDecode(GridView2.SelectedRow.Cells[0].Text.Trim())));
    }
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows are skipped; only data rows get the hover handlers.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //鼠标经过时，行背景色变 
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
            //鼠标移开时，行背景色变 
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

            //GridView 头部效果
            int ColumnNum = GridView2.HeaderRow.Cells.Count; //新建立的查询总列数 
            // Runs again for every data row; HeaderRow already exists at this point because the
            // header row is created before the data rows are bound.
            for (int i = 0; i < ColumnNum; i++)
            {
                //鼠标经过表头变色 
                GridView2.HeaderRow.Cells[i].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                //鼠标移开时，变为原来颜色 
                GridView2.HeaderRow.Cells[i].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");
            }
        }
    }


}
