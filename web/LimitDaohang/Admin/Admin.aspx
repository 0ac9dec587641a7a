<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPage.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<!-- #include file="../StaffMenu.inc" -->
</asp:Content>
