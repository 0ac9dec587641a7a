<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ApendProduct.aspx.cs" Inherits="Question_ApendProduct" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>附加产品</title>
<script type="text/javascript">
// The hidden field holds the link's text: x shows element a, any other text element b.
function swap(link, hidden, x, y, a, b) {
  var h = document.getElementById(hidden);
  h.value = h.value == x ? y : x;
  link.innerHTML = h.value;
  document.getElementById(a).style.display = h.value == x ? '' : 'none';
  if (b) document.getElementById(b).style.display = h.value == x ? 'none' : '';
  return false;
}
</script>
</head>
<body>
<form id="form1" runat="server">
  <input type="hidden" id="hd_Np" runat="server" value="新添产品" />
  <input type="hidden" id="hd_Tl" runat="server" value="不设时限" />
  <table>
    <tr><td>产品：</td><td><asp:DropDownList ID="ddl_product" runat="server" DataTextField="proApName" DataValueField="proApName" />
      <asp:TextBox ID="txt_product" runat="server" style="display:none" />
      <asp:Label ID="lbl_product" runat="server" Visible="False" />
      <a id="a_Newpro" runat="server" href="#" onclick="return swap(this,'hd_Np','新添产品','选择产品','ddl_product','txt_product');">新添产品</a></td></tr>
    <tr id="tr_dqTime" runat="server" visible="false"><td>当前期限：</td><td><asp:Label ID="lbl_dqTime" runat="server" /></td></tr>
    <tr><td>期限：</td><td><asp:DropDownList ID="ddl_Time" runat="server">
        <asp:ListItem>1个月</asp:ListItem><asp:ListItem>3个月</asp:ListItem><asp:ListItem>半年</asp:ListItem><asp:ListItem>1年</asp:ListItem>
      </asp:DropDownList>
      <a id="a_Tlimit" runat="server" href="#" onclick="return swap(this,'hd_Tl','不设时限','设置时限','ddl_Time');">不设时限</a></td></tr>
    <tr><td>价格：</td><td><asp:TextBox ID="txt_bPrice" runat="server" /></td></tr>
    <tr><td>成本：</td><td><asp:TextBox ID="txt_cPrice" runat="server" /></td></tr>
  </table>
  <asp:Button ID="btn_sure" runat="server" Text="确定" OnClick="btn_sure_Click" />
</form>
</body>
</html>
