<%@ Page Language="C#" AutoEventWireup="true" Inherits="addYM" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>网站备案信息</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <asp:Timer ID="Timer1" runat="server" Interval="300000" OnTick="Timer1_Tick" />
  <table>
    <tr><td>IP：</td><td><asp:TextBox ID="txt_iIP" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_iIP" ErrorMessage="请输入IP" /></td></tr>
    <tr><td>域名：</td><td><asp:TextBox ID="txt_iYuming" runat="server" />
      <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_iYuming" ErrorMessage="请输入域名" /></td></tr>
    <tr id="txt_ym" runat="server"><td>来源域名：</td><td><asp:TextBox ID="txt_iLYuming" runat="server" Columns="60" />(多个用逗号间隔)</td></tr>
    <tr id="lbox_ym" runat="server" visible="false"><td>来源域名：</td><td><asp:ListBox ID="lbox_lym" runat="server" Rows="5" />
      <asp:ImageButton ID="iBtn_upMove" runat="server" AlternateText="上移" OnClick="iBtn_upMove_Click" />
      <asp:ImageButton ID="iBtn_downMove" runat="server" AlternateText="下移" OnClick="iBtn_downMove_Click" /></td></tr>
    <tr id="lbox_ym2" runat="server" visible="false"><td></td><td><asp:ImageButton ID="iBtn_ymRemove" runat="server" AlternateText="删除" OnClick="iBtn_ymRemove_Click" /></td></tr>
    <tr id="lbox_ym3" runat="server" visible="false"><td></td><td><asp:TextBox ID="txt_lym" runat="server" />
      <asp:ImageButton ID="iBtn_ymInsert" runat="server" AlternateText="添加" OnClick="iBtn_ymInsert_Click" /></td></tr>
    <tr id="txt_sy" runat="server"><td>网站首页：</td><td><asp:TextBox ID="txt_wsShouye" runat="server" Columns="60" />(多个用逗号间隔)</td></tr>
    <tr id="lbox_sy" runat="server" visible="false"><td>网站首页：</td><td><asp:ListBox ID="lbox_wsSY" runat="server" Rows="5" />
      <asp:ImageButton ID="iBtn_syRemove" runat="server" AlternateText="删除" OnClick="iBtn_syRemove_Click" /></td></tr>
    <tr id="lbox_sy2" runat="server" visible="false"><td></td><td><asp:TextBox ID="txt_wsSY" runat="server" />
      <asp:ImageButton ID="iBtn_syInsert" runat="server" AlternateText="添加" OnClick="iBtn_syInsert_Click" /></td></tr>
    <tr><td>主办单位：</td><td><asp:TextBox ID="txt_iCompany" runat="server" /></td></tr>
    <tr><td>备案结果：</td><td><asp:TextBox ID="txt_baState" runat="server" /></td></tr>
    <tr><td>备案状态：</td><td><asp:DropDownList ID="ddl_bState" runat="server">
        <asp:ListItem>已备案</asp:ListItem><asp:ListItem>未备案</asp:ListItem><asp:ListItem Text="未填" Value="" />
      </asp:DropDownList></td></tr>
    <tr><td>网站状况：</td><td><asp:DropDownList ID="ddl_wsState" runat="server">
        <asp:ListItem>正常</asp:ListItem><asp:ListItem>关闭</asp:ListItem><asp:ListItem Text="未填" Value="" />
      </asp:DropDownList></td></tr>
    <tr><td>操作人：</td><td><asp:Label ID="lbl_oID" runat="server" /></td></tr>
  </table>
  <p><asp:Button ID="btn_insert" runat="server" Text="添加" OnClick="btn_insert_Click" />
    <asp:Button ID="btn_update" runat="server" Text="修改" OnClick="btn_update_Click" />
    <asp:Button ID="btn_reset" runat="server" Text="重置" OnClick="btn_reset_Click" CausesValidation="false" />
    <asp:Button ID="Button1" runat="server" Text="取消" OnClick="Button1_Click" CausesValidation="false" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
