<%@ Page Language="C#" AutoEventWireup="true" CodeFile="showMyApplyDetails.aspx.cs" Inherits="ServerAdmin_showMyApplyDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>托管申请详细</title></head>
<body>
<form id="form1" runat="server">
  <p>服务器编号：<asp:Label ID="lbl_sID" runat="server" /></p>
  <p>带宽：<asp:Label ID="lbl_sDaikuan" runat="server" /> 位置：<asp:Label ID="lbl_weizhi" runat="server" /> 高度：<asp:Label ID="lbl_mHeight" runat="server" /></p>
  <p>用途：<asp:Label ID="lbl_rYongtu" runat="server" /> 状态：<asp:Label ID="lbl_pState" runat="server" /> 管理员：<asp:Label ID="lbl_jAName" runat="server" /></p>
  <p>IP：<asp:ListBox ID="lBox_ip" runat="server" /></p>
  <p>描述：<asp:TextBox ID="txt_sRemark0" runat="server" TextMode="MultiLine" ReadOnly="true" /></p>
  <div id="peizhi" runat="server" visible="false">
    <p>配置标准：<asp:DropDownList ID="ddl_sPeizhi" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_sPeizhi_SelectedIndexChanged" /></p>
    <p>机箱：<asp:DropDownList ID="ddl_JXxh" runat="server" /> 数量<asp:DropDownList ID="ddl_JXsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>主板：<asp:DropDownList ID="ddl_ZBxh" runat="server" /> 数量<asp:DropDownList ID="ddl_ZBsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem></asp:DropDownList></p>
    <p>电源：<asp:DropDownList ID="ddl_DYxh" runat="server" /> 数量<asp:DropDownList ID="ddl_DYsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem></asp:DropDownList></p>
    <p>CPU：<asp:DropDownList ID="ddl_CPUxh" runat="server" /> 数量<asp:DropDownList ID="ddl_CPUsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
    <p>CPU散热风扇：<asp:DropDownList ID="ddl_FSxh" runat="server" /> 数量<asp:DropDownList ID="ddl_FSsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem></asp:DropDownList></p>
    <p>内存：<asp:DropDownList ID="ddl_NCxh" runat="server" /> 数量<asp:DropDownList ID="ddl_NCsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
    <p>硬盘：<asp:DropDownList ID="ddl_YPxh" runat="server" /> 数量<asp:DropDownList ID="ddl_YPsl" runat="server"><asp:ListItem></asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList></p>
  </div>
  <p><asp:Button ID="btn_fanhui" runat="server" Text="返回" OnClick="btn_fanhui_Click" /></p>
</form>
</body>
</html>
