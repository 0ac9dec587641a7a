<%@ Page Language="C#" AutoEventWireup="true" CodeFile="InsertUser.aspx.cs" Inherits="SystemAdmin_InsertUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加用户</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
  <p>帐号：<asp:TextBox ID="txt_aID" runat="server" /></p>
  <p>姓名：<asp:TextBox ID="txt_aName" runat="server" /></p>
  <p>密码：<asp:TextBox ID="txt_aPwd" runat="server" TextMode="Password" /></p>
  <p>类别：<asp:DropDownList ID="ddl_topLimit" runat="server">
      <asp:ListItem>管理员</asp:ListItem><asp:ListItem>技术员</asp:ListItem><asp:ListItem>业务员</asp:ListItem><asp:ListItem>客户</asp:ListItem>
    </asp:DropDownList>
    角色：<asp:DropDownList ID="ddl_aLimit" runat="server" />
    <asp:LinkButton ID="lbtn_addLimit" runat="server" OnClick="lbtn_addLimit_Click">权限管理</asp:LinkButton></p>
  <p>代理人：<asp:TextBox ID="txt_daili" runat="server" /></p>
  <p><asp:Button ID="btn_insert" runat="server" Text="添加" OnClick="btn_insert_Click" />
    <asp:Button ID="btn_update" runat="server" Text="修改" OnClick="btn_update_Click" />
    <asp:Button ID="btn_Delete" runat="server" Text="删除" OnClick="btn_Delete_Click" /></p>
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
