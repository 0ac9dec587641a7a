using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

public partial class serverAdmin_SearchServer : System.Web.UI.Page
{
    cylatro.Operation op = new cylatro.Operation();

    protected void databind_ddlCabinet()
    {//绑定机柜的方法
        if (ddl_cRoom.SelectedValue.ToString() == "机房")
        {
            ddl_cID.Items.Clear();
            ddl_cID.Items.Insert(0, "机柜");
            ddl_cID.SelectedIndex = 0;
        }
        else
        {
            ddl_cID.DataSource = op.SelectCabinetCRoom(ddl_cRoom.SelectedValue.ToString()).Tables[0].DefaultView;
            ddl_cID.DataTextField = "cID";
            ddl_cID.DataValueField = "cID";
            ddl_cID.DataBind();
            ddl_cID.Items.Insert(0, "机柜");
            ddl_cID.SelectedIndex = 0;
        }

    }

    private void databind_gvServerByCondition(string sPeizhi)
    {
        //将搜索条件及分页置初则始
        txt_value.Text = "";
        ddl_sDaikuan.Text = "带宽";
        ddl_cRoom.Text = "机房";
        ddl_cID.Text = "机柜";
        ddl_sXingzhi.Text = "性质";
        ddl_sState.Text = "空闲";
        ddl_BZpeizhi.Text = sPeizhi;
        ddl_ZBxh.Text = "主板";
        ddl_CPUxh.Text = "CPU";
        ddl_NCxh.Text = "内存";
        ddl_NCsl.Text = "数量";
        ddl_YPxh.Text = "硬盘";
        ddl_YPsl.Text = "数量";

        //服务器信息显示绑定
        int i;
        DataSet ds;
        //计算数据的条数
        int obj = op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim());
        i = Convert.ToInt32(obj.ToString());
        AspNetPager1.RecordCount = i;
        //按条件查询数据并按查询连接数据库
        ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
        //绑定到GridView
        GridView1.DataSource = ds.Tables[0].DefaultView;
        GridView1.DataKeyNames = new string[] { "sID" };
        GridView1.DataBind();

        //统计
        lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
        //session
        Session["JQCXpage"] = GridView1.PageIndex.ToString();
    }

    private void databind_gvServerByCondition(string type, string value)
    {
        //将搜索条件及分页置初则始
        txt_value.Text = "";
        ddl_sDaikuan.Text = "带宽";
        ddl_cRoom.Text = "机房";
        ddl_cID.Text = "机柜";
        ddl_sXingzhi.Text = "性质";
        ddl_sState.Text = "状态";
        ddl_BZpeizhi.Text = "配置标准";
        ddl_ZBxh.Text = "主板";
        ddl_CPUxh.Text = "CPU";
        ddl_NCxh.Text = "内存";
        ddl_NCsl.Text = "数量";
        ddl_YPxh.Text = "硬盘";
        ddl_YPsl.Text = "数量";

        ddl_type.Text = type;
        txt_value.Text = value;



        //服务器信息显示绑定

        AspNetPager1.RecordCount = Convert.ToInt32(op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

        ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
            //session
            Session["JQCXpage"] = GridView1.PageIndex.ToString();
      
    }

    private void databind_gvServer()
    {
        AspNetPager1.RecordCount = Convert.ToInt32(op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

            ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
            //session
            Session["JQCXpage"] = GridView1.PageIndex.ToString();


    }
    private void databind_gvServer2()
    {
        AspNetPager1.RecordCount = Convert.ToInt32(op.SelectServerTotalAll(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString());
        //按条件查询数据并按查询连接数据库
        DataSet ds;

           ds = op.SelectServer(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim(), AspNetPager1.StartRecordIndex, AspNetPager1.EndRecordIndex);
            //绑定到GridView

            GridView1.DataSource = ds.Tables[0].DefaultView;
            GridView1.DataKeyNames = new string[] { "sID" };
            GridView1.PageIndex = Convert.ToInt32(Session["JQCXpage"].ToString());
            GridView1.DataBind();

            //统计
            lbl_total.Text = op.SelectServerTotal(ddl_type.Text.Trim(), txt_value.Text.Trim(), ddl_sDaikuan.Text.Trim(), ddl_cRoom.Text.Trim(), ddl_cID.Text.Trim(), ddl_sXingzhi.Text.Trim(), ddl_sState.Text.Trim(), ddl_BZpeizhi.Text.Trim(), ddl_ZBxh.Text.Trim(), ddl_CPUxh.Text.Trim(), ddl_NCxh.Text.Trim(), ddl_NCsl.Text.Trim(), ddl_YPxh.Text.Trim(), ddl_YPsl.Text.Trim()).ToString();
           
       

    }

    protected void btn_search_Click(object sender, EventArgs e)
    {
        databind_gvServer();
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView1.PageIndex = e.NewPageIndex;
        databind_gvServer();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onMouseOver", "Color=this.style.backgroundColor;this.style.backgroundColor='#EFEFEF'");
                e.Row.Attributes.Add("onMouseOut", "this.style.backgroundColor=Color;");

                for (int i = GridView1.HeaderRow.Cells.Count, z = 0; z < i; z++)
                {
                    GridView1.HeaderRow.Cells[z].Attributes.Add("onMouseOver", "background=this.style.backgroundImage;this.style.backgroundImage='url(../images/grid3-hrow-overl.gif)'");
                    GridView1.HeaderRow.Cells[z].Attributes.Add("onMouseOut", "this.style.backgroundImage=background;");


                }

                //权限控制
                if (!op.CheckLimit(Session["aID"].ToString(), 26))//查询带权限控制
                {
                    GridView1.Columns[10].Visible = false;//查询列

                }

            }
        }
        catch (Exception)
        {

            if (Session["aID"] == null)
            {
                Response.Write("<script>alert('未登录或超时,请登录！');parent.location='../Default.aspx'</script>");
            }
            else if (!op.CheckLimit(Session["aID"].ToString(), 24))
            {
                Response.Write("<script>alert('您没有服务器查询权限！');parent.mainFrame.history.go(-1);</script>");
            }


        }

    }

  
    protected void btn_quanxian_Click1(object sender, EventArgs e)
    {
        databind_gvServerAll();
    }
    protected void lbtn_pzCondition_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/SpzState.aspx");
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    protected void lbtn_sID_Click(object sender, EventArgs e)
    {
        string sID = ((LinkButton)sender).CommandArgument.ToString().Trim();

        Session["JQCXfs"] = ddl_type.Text.Trim();
        Session["JQCXvalue"] = txt_value.Text.Trim();
        Session["DAIKUAN"] = ddl_sDaikuan.Text.Trim();
        Session["MFCXjf"] = ddl_cRoom.Text.Trim();
        Session["MFCXjg"] = ddl_cID.Text.Trim();
        Session["MFCXxz"] = ddl_sXingzhi.Text.Trim();
        Session["MFCXzt"] = ddl_sState.Text.Trim();
        Session["MFCXpz"] = ddl_BZpeizhi.Text.Trim();
        Session["MFCXzbxh"] = ddl_ZBxh.Text.Trim();
        Session["MFCXcpuxh"] = ddl_CPUxh.Text.Trim();
        Session["MFCXncxh"] = ddl_NCxh.Text.Trim();
        Session["MFCXncsl"] = ddl_NCsl.Text.Trim();
        Session["MFCXypxh"] = ddl_YPxh.Text.Trim();
        Session["MFCXypsl"] = ddl_YPsl.Text.Trim();
        if (cb_serverManage.Checked)
        {
            div_server_m.Visible = true;
            if_server.Attributes.Add("src", "DetailsServer.aspx?sID=" + sID);
        }
        else
        {  //服务器详细信息页面
            Response.Redirect("DetailsServer.aspx?sID=" + sID);
        }
    }
    protected void lbtn_ssID_Click(object sender, EventArgs e)
    {
        //修改服务器状态
        try
        {
            //判断是否登陆状态
            if (Session["aID"] == null)
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('超时！请重新登录！');location='../Default.aspx'", true);
            }
            //权限是否存在
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有服务器修改权限！');", true);
                return;
            }


            string sID = ((LinkButton)sender).CommandArgument.ToString().Trim();
            string sState = ((LinkButton)sender).Text.ToString().Trim();
            if (sState == "空闲")
            {
                op.UpdateServerState2(sID, "使用", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now, "---");
                op.InsertOperate("修改", "服务器状态", Session["aID"].ToString() + "将服务器状态修改为使用", Session["aID"].ToString(), Session["aName"].ToString());
            }
            else if (sState == "使用")
            {
                op.UpdateServerState2(sID, "空闲", Session["aID"].ToString(), Session["aName"].ToString(), DateTime.Now, "领取");
                //空闲时候删除该服务器上的临时密码
                op.deleteSPwd(sID);
                op.InsertOperate("修改", "服务器状态", Session["aID"].ToString() + "将服务器状态修改为空闲", Session["aID"].ToString(), Session["aName"].ToString());
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('在此页面不能修改此状态！');", true);
            }

            //修改后再另页面重新加载查看修改后的结果
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器状态修改成功！');location='SearchServer.aspx'", true);
        }
        catch (Exception) { ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('修改状态出现错误！')", true); }


    }
    //脚本地方
    protected void lbtn_ba_Click(object sender, EventArgs e)
    {
        string sID = ((LinkButton)sender).CommandArgument.ToString().Trim();
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../NetSafeSystem/SearchBeiAnExt.aspx?sIP=" + ScriptUrlValue(sID) + "';", true);
    }
    //脚本
    protected void lbtn_ff_Click(object sender, EventArgs e)
    {
        string sID = ((LinkButton)sender).CommandArgument.ToString().Trim();
        ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../NetSafeSystem/SearchFeiFa.aspx?sIP=" + ScriptUrlValue(sID) + "';", true);
    }
    private static string ScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }
    protected void ddl_cRoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind_ddlCabinet();
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        databind_gvServer();
    }
    private void DownLoad(string path)//自定义下载文件的路径方法
    {
        try
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(path);//获取文件信息
            Response.Clear();//清楚此页面中曾经输出过的所有页面内容
            Response.ClearHeaders();//清除缓冲区中的所有头
            Response.Buffer = false;//指示服务器是否对响应进行缓冲处理
            Response.ContentType = "application/octet-stream";//指定内存字节流的的类型
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fi.FullName, System.Text.Encoding.UTF8) + ";charset=GB2312");//google浏览器则是已UTF-8编码为准
            Response.AppendHeader("Content-Length", fi.Length.ToString());//制定长度
            Response.WriteFile(fi.FullName);//指定文件内容及长度输出
            Response.Flush();//向当前客服端发送所有缓冲输出，并使它们发送


        }
        catch
        {

        }
    }
    protected void GridView1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        string sID = GridView1.DataKeys[e.NewSelectedIndex].Value.ToString();
        string sIP = ((Label)GridView1.Rows[e.NewSelectedIndex].Cells[5].FindControl("Label1")).Text.Trim();
        if (sID == "" || sIP == "")
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('服务器信息不全，不能进行管理！');", true);
            return;
        }
        if (Session["aID"] != null)
        {
            if (!op.CheckLimit(Session["aID"].ToString(), 22))
            {
                DataSet ds = op.selectProducts(Session["aID"].ToString());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["sID"].ToString() == sID)
                        {
                            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../Question/Vps.aspx?sID=" + ScriptUrlValue(sID) + "&sIP=" + ScriptUrlValue(sIP) + "';", true);
                        }
                    }
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有管理此台服务器的权限！');", true);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('您没有管理此台服务器的权限！');", true);
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "location='../Question/Vps.aspx?sID=" + ScriptUrlValue(sID) + "&sIP=" + ScriptUrlValue(sIP) + "';", true);
            }

        }
        else
        {
            ScriptManager.RegisterStartupScript(UpdatePanel1, this.GetType(), "click", "alert('未登录，或是登录超时！');parent.location='../Default.aspx';", true);
        }
    }
}
