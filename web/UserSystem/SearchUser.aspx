<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchUser.aspx.cs" Inherits="SystemAdmin_SearchUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户查询</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:DropDownList ID="ddl_sType" runat="server">
      <asp:ListItem>帐号</asp:ListItem><asp:ListItem>姓名</asp:ListItem><asp:ListItem>类别</asp:ListItem><asp:ListItem>代理人</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txt_value" runat="server" />
    <asp:Button ID="btn_search" runat="server" Text="查询" OnClick="btn_search_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="清空" OnClick="btn_quanxian_Click" />
    <a href="InsertUser.aspx">添加用户</a> <a href="UserRg.aspx">注册客户</a></p>
  <asp:ObjectDataSource ID="ods_user" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchUserList">
    <SelectParameters>
      <asp:SessionParameter Name="uType" SessionField="uType" Type="String" />
      <asp:SessionParameter Name="uName" SessionField="uName" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_user" runat="server" DataSourceID="ods_user" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" EmptyDataText="没有符合条件的用户">
    <Columns>
      <asp:HyperLinkField DataTextField="aID" HeaderText="帐号" DataNavigateUrlFields="aID" DataNavigateUrlFormatString="showUserDetails.aspx?aID={0}" />
      <asp:BoundField DataField="aName" HeaderText="姓名" />
      <asp:BoundField DataField="aLimit" HeaderText="角色" />
      <asp:BoundField DataField="aLimitBelong" HeaderText="类别" />
      <asp:BoundField DataField="oID" HeaderText="代理人" />
      <asp:BoundField DataField="aState" HeaderText="状态" />
      <asp:TemplateField HeaderText="操作">
        <ItemTemplate>
          <a href='<%# Eval("aLimitBelong").ToString() == "客户" ? "UserRg.aspx?aID=" + Server.UrlEncode(Eval("aID").ToString()) + "&aLimit=" + Server.UrlEncode(Eval("aLimit").ToString()) : "InsertUser.aspx?aID=" + Server.UrlEncode(Eval("aID").ToString()) %>'>修改</a>
          <a href='updateUState.aspx?aID=<%# Server.UrlEncode(Eval("aID").ToString()) %>&aLimitBelong=<%# Server.UrlEncode(Eval("aLimitBelong").ToString()) %>&aName=<%# Server.UrlEncode(Session["aName"].ToString()) %>&uState=<%# Server.UrlEncode(Eval("aState").ToString()) %>'><%# Eval("aState").ToString() == "已锁定" ? "解锁" : "锁定" %></a>
          <a href='userDelete.aspx?aID=<%# Server.UrlEncode(Eval("aID").ToString()) %>&aLimitBelong=<%# Server.UrlEncode(Eval("aLimitBelong").ToString()) %>&aName=<%# Server.UrlEncode(Session["aName"].ToString()) %>' onclick="return confirm('确定删除此用户？')">删除</a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
