using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cylatro;
using System.Windows.Forms;
public partial class serverAdmin_Serverlock : System.Web.UI.Page
{
    Operation op = new Operation();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!this.IsPostBack)
            {
                if (Session["aID"] == null)
                {
                    Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
                    return;
                }
                else if (!op.CheckLimit(Session["aID"].ToString(), 26))
                {
                    Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
                    return;
                }
            }
            try
            {
                lbl_sID.Text = Server.HtmlEncode(Request.QueryString["sID"].ToString());
                Session["sIDLock"] = Request.QueryString["sID"].ToString();
                Session["pzhi"] = Request.QueryString["pzhi"].ToString();
            }
            catch
            {
                lbl_sID.Text = Server.HtmlEncode(Session["sIDLock"].ToString());
            }
            lbl_state.Text = op.SelectServerSIDPz(lbl_sID.Text.Trim(), Session["pzhi"].ToString()).Tables[0].Rows[0]["sLockState"].ToString();
            lbl_aID.Text = Session["aName"].ToString();
            if (lbl_state.Text.Trim() == "---" || lbl_state.Text.Trim() == "")//不允许修改权限检测
            {
                lbl_pwd.Text = "******";
                btn_suoding.Enabled = false;
            }
            else if (lbl_state.Text.Trim() == "领取")
            {
                lbl_state.Text = "可领取";
            }
            else
            {
                btn_suoding.Enabled = false;
                lbl_state.Text = "已领取";
                try
                {
                    lbl_aID.Text = op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oName"].ToString().Trim();
                }
                catch
                {
                    lbl_aID.Text = Session["aName"].ToString();
                }
            }
            if (lbl_state.Text.Trim() == "可领取")
            {
                lbl_pwd.Text = "******";
            }
            else
            {
                try
                {
                    if (op.CheckLimit(Session["aID"].ToString(), 26) && op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oID"].ToString()==Session["aID"].ToString())
                    {
                        try
                        {
                            lbl_pwd.Text = op.SearchSPwd(lbl_sID.Text.Trim()).Tables[0].Rows[0]["sPwd"].ToString().Trim();
                            if (lbl_pwd.Text.Trim() == "")
                            {
                                lbl_pwd.Text = "该服务器还未录入密码！";
                            }
                        }
                        catch
                        {
                            lbl_pwd.Text = "该服务器还未录入密码！";
                        }
                    }
                    else
                    {
                        lbl_pwd.Text = "******";
                    }
                }
                catch
                {
                    lbl_pwd.Text = "******";
                }
            }
        }
        catch (Exception)
        {
            Response.Write("<script>alert('信息读取失败！');parent.mainFrame.history.go(-1)</script>");
        }
    }
    protected void copy(string pwd)
    {
        System.Windows.Forms.Clipboard.SetDataObject(pwd);
    }
    protected void btn_updateLockState_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return;
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 26))
        {
            Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
            return;
        }
    }
    protected void lbtn_showPwd_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["aID"].ToString() == "")
            {
                Response.Write("<script>alert('超时！请重新登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
                return;
            }
        }
        catch
        {
            Response.Write("<script>alert('超时！请重新登录！')</script>");
            Response.Write("<script>parent.location='../Default.aspx'</script>");
            return;
        }
        try
        {
            if (op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oID"].ToString() == Session["aID"].ToString()
                || op.SearchALimit(Session["aLimit"].ToString()).Tables[0].Rows[0]["serverAdmin"].ToString()=="1")
            {
                try
                {
                    cylatro.WebMessageBox.Show("服务器" + lbl_sID.Text + "的密码：" + op.SearchSPwd(lbl_sID.Text.Trim()).Tables[0].Rows[0]["sPwd"].ToString()+"");           
                }
                catch
                {
                    cylatro.WebMessageBox.Show("该服务器还未录入密码！");
                }
            }
            else
            {
                cylatro.WebMessageBox.Show("该服务器器已被" + op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oID"].ToString() + "锁定！");
            }
        }
        catch
        {
            cylatro.WebMessageBox.Show("该服务器未锁定前无法查看密码！");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Session["serverfangshi"] == null) Session["serverfangshi"] = "全部";
        if (Session["serverfangshi"].ToString() == "精确查询")
        {
            Session["serverfangshiJQ"] = "精确查询";
        }
        else if (Session["serverfangshi"].ToString() == "模糊查询")
        {
            Session["serverfangshiMF"] = "模糊查询";
        }
        else if (Session["serverfangshi"].ToString() == "带宽")
        {
            Session["serverfangshiDK"] = "带宽";
        }
        else if (Session["serverfangshi"].ToString() == "全部")
        {
            Session["serverfangshiQB"] = "全部";
        }
        else
        {
            Session["serverfangshiQB"] = "全部";
        }
        Response.Write("<script>parent.mainFrame.history.go(-2)</script>");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            if (Session["aID"].ToString() == "")
            {
                Response.Write("<script>alert('超时！请重新登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
                return;
            }
        }
        catch
        {
            Response.Write("<script>alert('超时！请重新登录！')</script>");
            Response.Write("<script>parent.location='../Default.aspx'</script>");
            return;
        }
        try
        {
            if (op.SearchALimit(Session["aLimit"].ToString()).Tables[0].Rows[0]["serverAdmin"].ToString() != "1")
            {
                cylatro.WebMessageBox.Show("你无审核权限！");
            }
            else
            {
                if (op.SelectServerSID(lbl_sID.Text.Trim()).Tables[0].Rows[0]["sLockState"].ToString() == "未锁定")
                {
                    op.deleteSLock(lbl_sID.Text.Trim());
                    op.InsertOperate("删除", "服务器锁定", lbl_sID.Text.Trim() + "通过审核", Session["aID"].ToString(), Session["aName"].ToString());
                    cylatro.WebMessageBox.Show("审核完成！", "SearchServer.aspx");
                }
                else
                {
                    cylatro.WebMessageBox.Show("该服务器处于锁定状况下！无法完成审核！");
                }
            }
        }
        catch (Exception)
        {
            if (Session["aID"].ToString() == "")
            {
                Response.Write("<script>alert('超时！请重新登录！')</script>");
                Response.Write("<script>parent.location='../Default.aspx'</script>");
            }
        }
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#FFE0C0'");
            e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");
        }
    }
    protected void btn_suoding_Click(object sender, EventArgs e)
    {
        if (Session["aID"] == null)
        {
            Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            return; 
        }
        else if (!op.CheckLimit(Session["aID"].ToString(), 26))
        {
            Response.Write("<script>alert('您没有服务器申请与领取权限！');parent.mainFrame.history.go(-1);</script>");
            return; 
        }
        try
        {
            if (op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oID"].ToString() !=Session["aID"].ToString())
            {   
                cylatro.WebMessageBox.Show("服务器被" + op.searchSLock(lbl_sID.Text.Trim()).Tables[0].Rows[0]["oName"].ToString() + "抢了！", "SearchServer.aspx");
                return;
            }
        }
        catch { }
        DataSet otb = op.getProductByPeizhi(Session["pzhi"].ToString());
        if (otb.Tables[0].Rows.Count>0)
        {      
            if (op.newOrder_s(otb.Tables[0].Rows[0]["productID"].ToString(), Session["sIDLock"].ToString(), Session["aID"].ToString(), Session["aID"].ToString(), Session["aName"].ToString()) == 0)
            {
                Response.Redirect("showLockPwd.aspx?sID=" + Server.UrlEncode(lbl_sID.Text.Trim()));
            }
            else
            {
                cylatro.WebMessageBox.Show("服务器领取失败！");
            }    
        }
        else
        {
            cylatro.WebMessageBox.Show("对不起没有找到与您选中的机器相同配置的产品！");
        }
        
    }
}
