<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DetailsServer.aspx.cs" Inherits="serverAdmin_DetailsServer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器详细信息</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>编号：<asp:Label ID="lbl_sID" runat="server" /> <asp:Label ID="lbl_kID" runat="server" />
    性质：<asp:Label ID="lbl_sXingzhi" runat="server" />
    状态：<asp:DropDownList ID="ddl_sState" runat="server"><asp:ListItem>空闲</asp:ListItem><asp:ListItem>使用</asp:ListItem><asp:ListItem>维护</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btn_updateState" runat="server" Text="修改状态" OnClick="btn_updateState_Click" /></p>
  <p>带宽：<asp:DropDownList ID="ddl_sDaikuan" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>10M</asp:ListItem><asp:ListItem>100M</asp:ListItem><asp:ListItem>1000M</asp:ListItem></asp:DropDownList></p>
  <p>机房：<asp:DropDownList ID="ddl_cRoom" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cRoom_SelectedIndexChanged" />
    机柜：<asp:DropDownList ID="ddl_cID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_cID_SelectedIndexChanged" />
    机位：<asp:DropDownList ID="ddl_mID" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_mID_SelectedIndexChanged" /></p>
  <p>可用IP：<asp:ListBox ID="lBox_nUseIP" runat="server" />
    <asp:ImageButton ID="imgBtn_insert" runat="server" AlternateText="添加" OnClick="imgBtn_insert_Click" />
    <asp:ImageButton ID="imgBtn_delete" runat="server" AlternateText="移除" OnClick="imgBtn_delete_Click" />
    使用IP：<asp:ListBox ID="lBox_useIP" runat="server" />
    <asp:TextBox ID="txt_AddIP" runat="server" /><asp:ImageButton ID="Imgbtn_ip" runat="server" AlternateText="添加IP" OnClick="Imgbtn_ip_Click" /></p>
  <p>MAC：<asp:ListBox ID="lBox_sMAC" runat="server" AutoPostBack="True" OnSelectedIndexChanged="lBox_sMAC_SelectedIndexChanged" />
    <asp:TextBox ID="txt_sMac" runat="server" />
    <asp:ImageButton ID="iBtn_macInsert" runat="server" AlternateText="添加MAC" OnClick="iBtn_macInsert_Click" />
    <asp:ImageButton ID="iBtn_macRemove" runat="server" AlternateText="删除MAC" OnClick="iBtn_macRemove_Click" /></p>
  <p>用途：<asp:DropDownList ID="ddl_yongtu" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_yongtu_SelectedIndexChanged" />
    <asp:LinkButton ID="lbtn_InsertYongtu" runat="server" OnClick="lbtn_InsertYongtu_Click">添加用途</asp:LinkButton>
    监控方式：<asp:DropDownList ID="ddl_jiankong" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>全监控</asp:ListItem><asp:ListItem>Ping</asp:ListItem><asp:ListItem>URL</asp:ListItem><asp:ListItem>FTP端</asp:ListItem><asp:ListItem>邮件端</asp:ListItem><asp:ListItem>Nulix</asp:ListItem></asp:DropDownList>
    端口：<asp:TextBox ID="txt_duankou" runat="server" />
    主页：<asp:TextBox ID="txt_zhuye" runat="server" /></p>
  <p>配置标准：<asp:DropDownList ID="ddl_sPeizhi" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sPeizhi_SelectedIndexChanged" /></p>
  <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:DropDownList ID="ddl_JXsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:DropDownList ID="ddl_ZBsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem></asp:DropDownList></p>
  <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:DropDownList ID="ddl_DYsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
  <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:DropDownList ID="ddl_CPUsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>CPU散热风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:DropDownList ID="ddl_FSsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
  <p>内存：<asp:ListBox ID="lBox_nc" runat="server" />
    <asp:ImageButton ID="iBtn_ncInsert" runat="server" AlternateText="添加内存" OnClick="iBtn_ncInsert_Click" />
    <asp:ImageButton ID="iBtn_ncRemove" runat="server" AlternateText="删除内存" OnClick="iBtn_ncRemove_Click" />
    <span id="ncInsert" runat="server" visible="false">型号<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></span></p>
  <p>硬盘：<asp:ListBox ID="lBox_yp" runat="server" />
    <asp:ImageButton ID="iBtn_ypInsert" runat="server" AlternateText="添加硬盘" OnClick="iBtn_ypInsert_Click" />
    <asp:ImageButton ID="iBtn_ypRemove" runat="server" AlternateText="删除硬盘" OnClick="iBtn_ypRemove_Click" />
    <span id="ypInsert" runat="server" visible="false">型号<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></span></p>
  <p>备注：<asp:TextBox ID="txt_sRemark" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Button ID="btn_update" runat="server" Text="保存修改" OnClick="btn_update_Click" />
    <asp:Button ID="btn_delete" runat="server" Text="删除" OnClick="btn_delete_Click" />
    <asp:Button ID="btn_fanhui" runat="server" Text="返回" OnClick="btn_fanhui_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
