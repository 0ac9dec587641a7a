/*
 * Shows one product's full details, chosen by the pID query value, and, when sID and orderID are
 * also given, the server password tied to that order. Page_Load runs the session, query-right and
 * link checks only on first load and returns early on failure, so an alert is written but the page
 * still renders. databind_productInfo copies the first SearchProduct row into labels and builds a
 * stock summary from the same per-room inventory queries the product list uses. databind_sPwd then
 * shows the password only when the order exists, is not revoked and names the same sID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ProductAdmin_showProductDetails : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    protected void Page_Load(object sender, EventArgs e)
    {
        // All checks sit inside !IsPostBack, so postbacks skip them; each failure uses return
        // rather than Response.End, so the page's markup is still sent after the alert.
        if (!IsPostBack)
        {
            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('超时！请重新登录！');parent.location='../Default.aspx';</script>");
                return;
            }
            if (!op.CheckLimit(Session["aID"].ToString(), 32))
            {
                // Right 32 is the one whose failure message reports a missing product-query right.
                Response.Write("<script>alert('您没有产品查询权限！');parent.mainFrame.history.go(-1)</script>");
                return;
            }

            if (Request.QueryString["pID"] == null)
            {
                cylatro.WebMessageBox.Show("非正常链接！");
                return;
            }
            // Both sID and orderID must be present to try the password; if either is missing the
            // password label is hidden and only product info is shown.
            if (Request.QueryString["sID"] != null && Request.QueryString["orderID"] != null)
            {
                string _pID = Request.QueryString["pID"].ToString().Trim();
                string _sID = Request.QueryString["sID"].ToString().Trim();
                string _orderID = Request.QueryString["orderID"].ToString().Trim();
                databind_productInfo(_pID);
                databind_sPwd(_sID,_orderID);
            }
            else
            {
                lblPwd.Visible = false;
                
                #region 产品信息
                string _pID = Request.QueryString["pID"].ToString().Trim();
                databind_productInfo(_pID);
                #endregion
            }
        }
    }

    private void databind_productInfo(string pID)
    {
        // Every label reads Rows[0], so an empty result throws, and a non-numeric pID makes
        // Convert.ToInt32 throw.
        DataTable _dt = op.SearchProduct(Convert.ToInt32(pID)).Tables[0];

        lbl_pName.Text = _dt.Rows[0]["pName"].ToString().Trim();                         //产品名称
        lbl_pState.Text = _dt.Rows[0]["pState"].ToString().Trim();                       //产品状态
        lbl_pType.Text = _dt.Rows[0]["pType"].ToString().Trim();                         //产品类型
        // Price and original price are each joined to pPriceAllot with a slash.
        lbl_pPrice.Text = _dt.Rows[0]["pPrice"].ToString().Trim() + "/" + _dt.Rows[0]["pPriceAllot"].ToString().Trim();              //价格类型
        lbl_pPrimePrice.Text = _dt.Rows[0]["pPrimePrice"].ToString().Trim() + "/" + _dt.Rows[0]["pPriceAllot"].ToString().Trim();     //原价

        lbl_cRoom.Text = _dt.Rows[0]["pRoom"].ToString().Trim();                         //存放机房（供应商）
        lbl_sDaikuan.Text = _dt.Rows[0]["pTable"].ToString().Trim();                     //机架
        lbl_mHeight.Text = _dt.Rows[0]["pTableHeight"].ToString().Trim();                //机架U位

        lbl_sPeizhi.Text = _dt.Rows[0]["pCfg"].ToString().Trim();                        //配置类型
        lbl_sRemarks.Text = _dt.Rows[0]["pRemarks"].ToString().Trim();                   //配置明细

        lbl_jxxh.Text = _dt.Rows[0]["pBox"].ToString().Trim();                             //机箱型号
        lbl_jxsl.Text = _dt.Rows[0]["pBoxNum"].ToString().Trim();                          //机箱配置数量

        lbl_zbxh.Text = _dt.Rows[0]["pMainBoard"].ToString().Trim();                       //主板型号
        lbl_zbsl.Text = _dt.Rows[0]["pMainBoardNum"].ToString().Trim();                    //主板配置数量

        lbl_dyxh.Text = _dt.Rows[0]["pPower"].ToString().Trim();                           //电源型号
        lbl_dysl.Text = _dt.Rows[0]["pPowerNum"].ToString().Trim();                        //电源配置数量

        lbl_cpuxh.Text = _dt.Rows[0]["pCPU"].ToString().Trim();                            //CPU型号
        lbl_cpusl.Text = _dt.Rows[0]["pCPUNum"].ToString().Trim();                         //CPU配置数量

        lbl_fsxh.Text = _dt.Rows[0]["pCPUFan"].ToString().Trim();                          //风扇型号
        lbl_fssl.Text = _dt.Rows[0]["pCPUFanNum"].ToString().Trim();                       //风扇配置数量

        lbl_ncxh.Text = _dt.Rows[0]["pMemory"].ToString().Trim();                          //内存型号
        lbl_ncsl.Text = _dt.Rows[0]["pMemoryNum"].ToString().Trim();                       //内存配置数量

        lbl_ypxh.Text = _dt.Rows[0]["pHD"].ToString().Trim();                              //硬盘型号
        lbl_ypsl.Text = _dt.Rows[0]["pHDNum"].ToString().Trim();                           //硬盘配置数量

        lbl_pIPNum.Text = _dt.Rows[0]["pIP"].ToString().Trim();                            //IP段 
        lbl_pYumingNum.Text = _dt.Rows[0]["pDomainName"].ToString().Trim();                //IP段动态域名个数
        
        
        #region
        //如果产品类型为租赁，承载机房就跟租赁的机房绑定。
        if (_dt.Rows[0]["pType"].ToString().Trim() == "租赁")
        {
            // Stock text is built as in the product list's RowDataBound: parts, cabinet slots and
            // IP stock for leased products, the same without parts for hosted ones, a bare IP
            // quotient for IP products, and unlimited for anything else.
            string _pc_cRoom = _dt.Rows[0]["pRoom"].ToString().Trim();                     //机房(pRoom)
            string _pcIP = _dt.Rows[0]["pIP"].ToString().Trim();                           //产品IP(pIP)
            // A pIP such as "8个" yields 8, and IP stock is the room's free IP rows divided by it,
            // so 20 rows give 2.
            int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());                       //IP数量
            
            if (_pIP == 0)//机位
            {
                // The parts count takes its id from the pID query value again rather than from the
                // fetched row.
                lbl_productKucun.Text = "配件:" + op.selectProductNum(Convert.ToInt32(Request.QueryString["pID"].ToString().Trim()))
                    + " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString();
            }
            else
            {
                lbl_productKucun.Text = "配件:" + op.selectProductNum(Convert.ToInt32(Request.QueryString["pID"].ToString().Trim()))
                    + " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString()
                    + " IP:" + op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP;
            }
        }
        //托管
        else if (_dt.Rows[0]["pType"].ToString().Trim() == "托管")
        {
            string _pc_cRoom = _dt.Rows[0]["pRoom"].ToString().Trim();                     //机房(pRoom)

            //原机位库存统计
            string _pcIP = _dt.Rows[0]["pIP"].ToString().Trim();                           //产品IP(pIP)
            int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());                       //IP数量
            if (_pIP == 0)
            {
                lbl_productKucun.Text = " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString();
            }
            else
            {
                lbl_productKucun.Text = " 机位:" + op.SelectCabinemIDNumTotal(_pc_cRoom).Tables[0].Rows[0][0].ToString()
                   + " IP:" + op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP;
            }
        }
        else if (_dt.Rows[0]["pType"].ToString().Trim() == "IP")
        {
            string _pcIP = _dt.Rows[0]["pIP"].ToString().Trim();                           //产品IP(pIP)
            int _pIP = Convert.ToInt32(_pcIP.Split('个')[0].Trim());                       //IP数量
            string _pc_cRoom = _dt.Rows[0]["pRoom"].ToString().Trim();                     //机房(pRoom)
            lbl_productKucun.Text = (op.selectIPkcsy(_pc_cRoom).Tables[0].Rows.Count / _pIP).ToString();
        }
        else
        {
            lbl_productKucun.Text = "无限";
        } 
        #endregion
    }

    /// <summary>
    /// The password shows only when the order row exists, its state is not 已撤销 and its sID equals
    /// the requested one; a revoked or mismatched order hides both password labels.
    /// </summary>
    private void databind_sPwd(string sID,string orderID)
    { 
        //服务器信息
        DataTable _dt_other = op.SearchSPwd(sID).Tables[0];
        //查询出此订单
        DataTable _dtSearchOrderList = op.searchOrderList(Convert.ToInt32(orderID)).Tables[0];

        // If the order is not found nothing changes, so lblPwd stays visible and lblPwdTxt keeps
        // its markup text.
        if(_dtSearchOrderList.Rows.Count > 0)
        {
            if (_dtSearchOrderList.Rows[0]["orderState"].ToString() != "已撤销" && _dtSearchOrderList.Rows[0]["sID"].ToString() == sID)
            {
                // A matching order with no server row leaves lblPwdTxt unchanged.
                if(_dt_other.Rows.Count>0)
                {
                    lblPwdTxt.Text = _dt_other.Rows[0]["sPwd"].ToString();
                }
            }
            else
            {
                lblPwd.Visible = false;
                lblPwdTxt.Visible = false;
            }
        }
    }
}
