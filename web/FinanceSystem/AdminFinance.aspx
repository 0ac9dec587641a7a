<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AdminFinance.aspx.cs" Inherits="FinanceSystem_AdminFinance" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>财务出入登记</title></head>
<body>
<form id="form1" runat="server">
  <asp:ScriptManager ID="ScriptManager1" runat="server" />
  <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
  <p>客户帐号：<asp:TextBox ID="txt_kehu" runat="server" AutoPostBack="True" OnTextChanged="txt_kehu_TextChanged" />
    余额：<asp:Label ID="lbl_useMoney" runat="server" /></p>
  <p><asp:RadioButton ID="rbtn_ru" runat="server" GroupName="io" Text="入款" Checked="True" />
    <asp:RadioButton ID="rbtn_chu" runat="server" GroupName="io" Text="出款" /></p>
  <p>金额：<asp:TextBox ID="txt_ioMoney" runat="server" OnTextChanged="txt_ioMoney_TextChanged" /> 元</p>
  <p>原因：<asp:TextBox ID="txt_ioReason" runat="server" /></p>
  <p>服务器编号：<asp:TextBox ID="txt_sID" runat="server" /></p>
  <p>到期时间：<asp:TextBox ID="txt_outDate" runat="server" /></p>
  <p>最低消费：<asp:TextBox ID="txt_minMoney" runat="server" /></p>
  <p>经办人：<asp:Label ID="lbl_aName" runat="server" />
    <asp:Button ID="btn_queding" runat="server" Text="确定" OnClick="btn_queding_Click" />
    <a href="SearchFinance.aspx">财务查询</a></p>
  </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
