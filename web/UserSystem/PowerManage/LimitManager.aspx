<%@ Page Language="C#" AutoEventWireup="true" CodeFile="limitManager.aspx.cs" Inherits="Question_LimitManager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>权限管理</title></head>
<body>
<form id="form1" runat="server">
  <p>权限管理</p>
  <asp:ObjectDataSource ID="ods_role" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchALimit" />
  <p>角色：<asp:DropDownList ID="ddl_role" runat="server" DataSourceID="ods_role" DataTextField="roleName" DataValueField="roleID" AutoPostBack="True" /></p>
  <asp:ObjectDataSource ID="ods_limit" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchRoleLimit" InsertMethod="InsertRoleLimit" DeleteMethod="DeleteRoleLimit">
    <SelectParameters>
      <asp:ControlParameter Name="roleID" ControlID="ddl_role" PropertyName="SelectedValue" Type="Int32" />
      <asp:Parameter Name="held" DefaultValue="true" Type="Boolean" />
    </SelectParameters>
    <InsertParameters>
      <asp:ControlParameter Name="roleID" ControlID="ddl_role" PropertyName="SelectedValue" Type="Int32" />
      <asp:Parameter Name="limitID" Type="Int32" />
      <asp:SessionParameter Name="aID" SessionField="aID" Type="String" />
      <asp:SessionParameter Name="aName" SessionField="aName" Type="String" />
    </InsertParameters>
    <DeleteParameters>
      <asp:ControlParameter Name="roleID" ControlID="ddl_role" PropertyName="SelectedValue" Type="Int32" />
      <asp:Parameter Name="limitID" Type="Int32" />
      <asp:SessionParameter Name="aID" SessionField="aID" Type="String" />
      <asp:SessionParameter Name="aName" SessionField="aName" Type="String" />
    </DeleteParameters>
  </asp:ObjectDataSource>
  <asp:ObjectDataSource ID="ods_notHeld" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchRoleLimit">
    <SelectParameters>
      <asp:ControlParameter Name="roleID" ControlID="ddl_role" PropertyName="SelectedValue" Type="Int32" />
      <asp:Parameter Name="held" DefaultValue="false" Type="Boolean" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_limit" runat="server" DataSourceID="ods_limit" DataKeyNames="limitID" AutoGenerateColumns="False" EmptyDataText="此角色没有权限">
    <Columns>
      <asp:BoundField DataField="limitID" HeaderText="编号" />
      <asp:BoundField DataField="limitName" HeaderText="权限" />
      <asp:CommandField ShowDeleteButton="True" DeleteText="取消此权限" />
    </Columns>
  </asp:GridView>
  <asp:FormView ID="fv_limit" runat="server" DataSourceID="ods_limit" DefaultMode="Insert">
    <InsertItemTemplate>
      <p>添加权限：<asp:DropDownList ID="ddl_limit" runat="server" DataSourceID="ods_notHeld" DataTextField="limitName" DataValueField="limitID" SelectedValue='<%# Bind("limitID") %>' />
        <asp:RequiredFieldValidator ID="rfv_limit" runat="server" ControlToValidate="ddl_limit" ErrorMessage="没有可添加的权限" />
        <asp:Button ID="btn_add" runat="server" Text="添加" CommandName="Insert" /></p>
    </InsertItemTemplate>
  </asp:FormView>
</form>
</body>
</html>
