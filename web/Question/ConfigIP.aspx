<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" CodeFile="ConfigIP.aspx.cs" Inherits="NetSafeSystem_ConfigIP" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配置IP</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <input type="hidden" id="HDuPID" runat="server" />
  <input type="hidden" id="HDState" runat="server" />
  <input type="hidden" id="HDIP" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="您还没有服务器">
    <Columns>
      <asp:BoundField DataField="sID" HeaderText="服务器" />
      <asp:BoundField DataField="sXingzhi" HeaderText="性质" />
      <asp:BoundField DataField="sPeizhi" HeaderText="配置" />
      <asp:BoundField DataField="cID" HeaderText="机柜" />
      <asp:BoundField DataField="mID" HeaderText="机位" />
      <asp:BoundField DataField="cRoom" HeaderText="机房" />
    </Columns>
  </asp:GridView>
  <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional"><ContentTemplate>
    <p>机房：<asp:Label ID="LabelRoom" runat="server" /> 剩余IP：<asp:Label ID="LabelsurplusIP" runat="server" /> 网段：<asp:Label ID="LabelIPSection" runat="server" /></p>
    <p>机柜：<asp:DropDownList ID="DropDownListTb" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownListTb_SelectedIndexChanged" />
      机位：<asp:DropDownList ID="DropDownListTb_Position" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownListTb_Position_SelectedIndexChanged" /></p>
    <table><tr>
      <td>已配置IP<br /><asp:ListBox ID="ListBoxUseIP" runat="server" Rows="8" /></td>
      <td>预选IP<br /><asp:ListBox ID="ListBoxPreUse" runat="server" Rows="8" /></td>
      <td><asp:Button ID="ButtonLeft" runat="server" Text="&lt;&lt;" OnClick="ButtonLeft_Click" /><br /><asp:Button ID="ButtonRight" runat="server" Text="&gt;&gt;" OnClick="ButtonRight_Click" /></td>
      <td>可用IP<br /><asp:ListBox ID="ListBoxIP" runat="server" Rows="8" /></td>
    </tr></table>
    <asp:Button ID="ButtonSConfig" runat="server" Text="配置" OnClick="ButtonSConfig_Click" />
  </ContentTemplate></asp:UpdatePanel>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
