<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Client.aspx.cs" Inherits="Client" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问题反馈</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="dataList" runat="server" OnRowDeleting="dataList_RowDeleting" OnDataBound="dataList_DataBound">
    <Columns>
      <asp:CommandField ShowDeleteButton="True" DeleteText="删除" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
