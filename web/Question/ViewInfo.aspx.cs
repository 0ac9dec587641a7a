/*
 * Shows one product chosen by the pID query value and handles its two purchase commands. A "buy"
 * command checks the user's balance against the price label in the grid, reloads the product and
 * dispatches on pType to buyIP, newOrder or buyTG. An "Orderbuy" command only places a
 * reservation. leaveProduct computes remaining stock: from component counts for 租赁, cabinet totals
 * for 托管 and free addresses for IP. Several steps reach grid controls by fixed child indexes, so
 * they depend on the grid's row and template layout.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Question_ViewInfo : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The grid is bound once; a missing or empty pID leaves it unbound.
        if (!IsPostBack) 
        {
            string pID = Request.Params["pID"];
            if (pID != null && pID != "")
            {
                loadData(pID);
            }
        }
     }
    public string rtpID() 
    {
       // Returns the pID query value, or null when it is missing or empty.
       string pID= Request.Params["pID"];
        if(pID!=null&&pID!="")
        {
            return pID;
        }
        return null;
    }
    public void loadData(string pID)
    {
        GridView1.DataSource =op.SelectProductByID(pID);
        GridView1.DataBind();
    }
    //服务器托管购买
    protected void LinkButtonBuy_Command(object sender, CommandEventArgs e)
    {
        if (e.CommandName == "buy")
        {
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                "click", "alert('你还未登录,请先登录!');",
                true);
                return;
            }
            // Reaches the price label by position: the grid's inner table, its row at index 1 (the
            // first data row when a header row is rendered), that row's first cell, then the
            // cell's child at index 1. Changing the template or the header order breaks this cast.
            Label lb = (Label)GridView1.Controls[0].Controls[1].Controls[0].Controls[1];
            DataSet ds=op.SelectUserDetails(Session["aID"].ToString());
            if(ds.Tables[0].Rows.Count>0)
            {
                int userM=int.Parse(lb.Text.Trim());
                // The balance check uses the price shown in the grid and the uMoney column, which
                // must hold an int for the cast; a price equal to the balance is allowed.
                if(userM>(int)ds.Tables[0].Rows[0]["uMoney"])
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                    "click", "alert('你的余额不足!');",
                    true);
                    return;
                }
                // The product is loaded again by the command argument, so the purchase uses its
                // stored values.
                DataSet dsp = op.SelectProductByID(e.CommandArgument.ToString());
                if (dsp.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = dsp.Tables[0].Rows[0];
                    // Starts at -1 so that a pType matching none of the three branches reports
                    // failure.
                    int i=-1;
                    if (dr["pType"].ToString().ToUpper() == "IP")
                    { 
                        // The IP purchase is charged with pPrice from the product row, not with
                        // the label price checked above.
                        i=op.buyIP((int)dr["productID"],Session["aID"].ToString(), (int)dr["pPrice"]);
                    }
                    if (dr["pType"].ToString() == "租赁")
                    {
                        // A rental order passes the label price userM, every component name and
                        // count, the room and the cabinet details.
                        i = op.newOrder((int)dr["productID"], userM,
                        dr["pType"].ToString(),
                        dr["pCfg"].ToString(),
                        dr["pBox"].ToString(), (int)dr["pBoxNum"],
                        dr["pPower"].ToString(), (int)dr["pPowerNum"],
                        dr["pMainBoard"].ToString(), (int)dr["pMainBoardNum"],
                        dr["pCPU"].ToString(), (int)dr["pCPUNum"],
                        dr["pCPUFan"].ToString(), (int)dr["pCPUFanNum"],
                        dr["pMemory"].ToString(), (int)dr["pMemoryNum"],
                        dr["pHD"].ToString(), (int)dr["pHDNum"],
                        dr["pRoom"].ToString(), dr["pTable"].ToString(), dr["pTableHeight"].ToString(), Session["aID"].ToString());
                    }
                    if (dr["pType"].ToString()== "托管")
                    {
                         i=op.buyTG(Session["aID"].ToString(), (int)dr["productID"]);
                        
                    }
                    
                    // All three purchase calls report success with 0.
                    if (i == 0)
                    {
                        ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                        "click", "alert('购买成功!');window.location='MyProduct.aspx';",
                        true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                        "click", "alert('购买失败!');",
                        true);
                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                    "click", "alert('产品已下架!');",
                    true);
                }
            }
            else
            {
                // Reached when no user details exist for the session aID.
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(),
                "click", "alert('读取信息出错!');",
                true);
                return;
            }
        }
        
        //预订物品
        if (e.CommandName == "Orderbuy")
        {
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "alert('你还未登录,请先登录!');", true);
                return;
            }
            // CommandArgument must be an integer product ID, or int.Parse throws.
            int productID = int.Parse(e.CommandArgument.ToString());
            int i = op.newUserOrder(productID, (string)Session["aID"]);
            if (i == 0)
            {
                // On success the message shows and the browser is then sent to Orders.aspx; a
                // failure only shows its message.
                cylatro.MsgBox.alert("成功","您已经成功定下此物品!");
                ScriptManager.RegisterStartupScript(this.UpdatePanel1, this.GetType(), "click", "location='Orders.aspx';", true);
            }
            else
            {
                cylatro.MsgBox.alert("失败","购买订单失败!");
            }
        }
    } 
    protected void GridView1_DataBound(object sender, EventArgs e)
    {
        // With no rows the control path below does not exist, so the method returns early.
        if (GridView1.Rows.Count == 0)
        {
            return;
        }
        LinkButton lb = (LinkButton)GridView1.Controls[0].Controls[1].Controls[0].Controls[3];
        // The link buttons at indexes 3 and 5 in the first data row's first cell ask for
        // confirmation; cancelling makes onclick return false, which stops the postback.
        lb.Attributes.Add("onclick", "return confirm('确定要购买?');");
        lb = (LinkButton)GridView1.Controls[0].Controls[1].Controls[0].Controls[5];
        lb.Attributes.Add("onclick", "return confirm('确定要购买?');");
    }
    /// <summary>
    /// 计算产品的剩余库存
    /// </summary>
    /// <param name="productID">产品ID</param>
    /// <returns>剩余库存</returns>
    public string leaveProduct(string productID) 
    {
        // For 租赁, only the column names of the store row are used, and each names a column in the
        // product row; they come in name/quantity pairs.
        DataSet dsP=op.SelectProductByID(productID);
        DataSet ds=op.selectProductStore(productID);
        string cfg="";
        int pQty=0;
        string Proom="";
        int leaveP=0;
        int num=1;
        if (dsP.Tables[0].Rows[0]["pType"].ToString()=="租赁")
        {
            int leaveThis=0;
            foreach(DataRow dr in dsP.Tables[0].Rows)
            {
                Proom=dr["pRoom"].ToString();
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    DataColumn dc=ds.Tables[0].Columns[i];
                    // An odd-indexed column holds the quantity of the part named by the preceding
                    // even column, which set cfg one step earlier.
                    if(i%2!=0)
                    {
                        pQty=(int)dr[dc.ColumnName];
                        DataSet ds1= op.selectPeiJian(cfg,Proom);
                        if(ds1.Tables[0].Rows.Count>0)
                        {
                            DataRow dr1=ds1.Tables[0].Rows[0];
                            // This is the stock of that part left in the product's room.
                            leaveP=(int)dr1["pTotal"]-(int)dr1["pUse"];
                            if(leaveP<=0)
                            {
                                num=0;
                            }
                            else
                            {
                                // num becomes the smallest leaveP/pQty over all parts, reset from
                                // its initial 1 at the first quantity column. For example, a CPU
                                // with 10 total, 4 used and 2 per unit gives 3; memory with 9, 1
                                // and 4 gives 2; so num is 2. A part with none left, or a needed
                                // part not found, forces 0.
                                if(i==1)
                                {num=leaveP/pQty;}
                                num= leaveP/pQty>num?num:leaveP/pQty;
                            }
                        }
                        else if(pQty>0)
                        {
                            num=0;
                        }
                    }
                    else
                    {
                        cfg=dr[dc.ColumnName].ToString();
                    }
                }
            }
            leaveThis=num;
            // The result is capped by the room's total from SelectCabinemIDNumTotal, so it never
            // exceeds that count.
            int totalCNum=Convert.ToInt32(op.SelectCabinemIDNumTotal(Proom).Tables[0].Rows[0][0].ToString());
            if(leaveThis<=totalCNum)
            {
                return leaveThis.ToString();
            }
            else
            {
                return totalCNum.ToString();
            }
        }
        if(dsP.Tables[0].Rows[0]["pType"].ToString()=="托管")
        {
            // For 托管, that room total is itself the stock.
            return op.SelectCabinemIDNumTotal(dsP.Tables[0].Rows[0]["pRoom"].ToString().Trim()).Tables[0].Rows[0][0].ToString().Trim();
        }
        if (dsP.Tables[0].Rows[0]["pType"].ToString() == "IP")
        {
            int ipCountStore = op.selectIPkcsy(dsP.Tables[0].Rows[0]["pRoom"].ToString().Trim()).Tables[0].Rows.Count;
            string ipspec = dsP.Tables[0].Rows[0]["pIP"].ToString().Trim();
            // Free-address rows are divided by the block size in pIP using integer division; for
            // example, 20 rows with "8个" give 2.
            return (ipCountStore / Convert.ToInt32(ipspec.Split('个')[0].Trim())).ToString();
        }
        // Any other pType reports no stock.
        return "0";
    }
}
