<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="TechnicianM.master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<!-- #include file="../StaffMenu.inc" -->
</asp:Content>
