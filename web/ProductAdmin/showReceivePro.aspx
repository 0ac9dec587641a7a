<%@ Page Language="C#" AutoEventWireup="true" CodeFile="showReceivePro.aspx.cs" Inherits="ProductAdmin_showReceivePro" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品续费</title></head>
<body>
<form id="form1" runat="server">
<p>到期日：<asp:Label ID="lbl_DqTime" runat="server" /></p>
<p>购买时长（月）：<asp:Label ID="lbl_SyTime" runat="server" /></p>
<p>购买价格：<asp:Label ID="lbl_GmPrice" runat="server" /></p>
<p>续费时长（月）：<asp:DropDownList ID="ddl_XfTime" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddl_XfTime_SelectedIndexChanged">
    <asp:ListItem>1</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>12</asp:ListItem>
  </asp:DropDownList> 费用：<asp:Label ID="lbl_Price" runat="server" /></p>
<p><asp:Button ID="btn_sure" runat="server" Text="确认续费" OnClick="btn_sure_Click" /></p>
</form>
</body>
</html>
