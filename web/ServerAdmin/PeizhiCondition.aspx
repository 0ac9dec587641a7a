<%@ Page Language="C#" AutoEventWireup="true" CodeFile="PeizhiCondition.aspx.cs" Inherits="PeizhiCondition" %>
<%@ Reference Control="~/ServerAdmin/userControls/mIDnotUse.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>配置状况</title></head>
<body>
<form id="form1" runat="server">
  <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="False" OnSelectedIndexChanged="GridView2_SelectedIndexChanged" OnRowDataBound="GridView2_RowDataBound" />
  <p>各机房空闲机位：</p>
  <asp:Table ID="Table1" runat="server" />
</form>
</body>
</html>
