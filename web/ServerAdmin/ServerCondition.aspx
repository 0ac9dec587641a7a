<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerCondition.aspx.cs" Inherits="serverAdmin_ServerCondition" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器监控</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:Timer ID="Timer1" runat="server" Interval="10000" OnTick="Timer1_Tick" />
  <asp:Timer ID="Timer2" runat="server" Interval="60000" OnTick="Timer2_Tick" />
  <bgsound id="bgSound" runat="server" src="alarm.wav" loop="-1" />
  <p><asp:CheckBox ID="cBoxJiankong" runat="server" Text="监控方式" />
    <asp:DropDownList ID="ddl_jiankong" runat="server">
      <asp:ListItem>全监控</asp:ListItem><asp:ListItem>Ping</asp:ListItem><asp:ListItem>URL</asp:ListItem>
      <asp:ListItem>FTP端</asp:ListItem><asp:ListItem>邮件端</asp:ListItem><asp:ListItem>Nulix</asp:ListItem>
    </asp:DropDownList>
    <asp:CheckBox ID="cBoxRunState" runat="server" Text="运行状况" />
    <asp:DropDownList ID="ddl_runState" runat="server">
      <asp:ListItem>不正常</asp:ListItem><asp:ListItem>正常</asp:ListItem>
    </asp:DropDownList>
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_closeYY" runat="server" Text="关闭铃声" OnClick="btn_closeYY_Click" /></p>
  <asp:GridView ID="gv_serverCondition" runat="server" AutoGenerateColumns="False" EmptyDataText="没有服务器" OnRowDataBound="gv_serverCondition_RowDataBound">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器编号" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
      <asp:BoundField DataField="sIP" HeaderText="IP地址" />
      <asp:BoundField DataField="rUse" HeaderText="用途" />
      <asp:BoundField DataField="rJiankong" HeaderText="监控方式" />
      <asp:BoundField DataField="rState" HeaderText="运行状况" />
    </Columns>
  </asp:GridView>
  <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
