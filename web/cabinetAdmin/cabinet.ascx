<%@ Control Language="C#" AutoEventWireup="true" CodeFile="cabinet.ascx.cs" Inherits="cabinetAdmin_cabinet" %>
<a href="../ResourceAdmin/Cabinet.aspx?cRoom=<%= cRoom1 %>&cID=<%= Server.UrlEncode(cID1) %>"><asp:Label ID="lbl_cabinet" runat="server" /></a>
已用：<asp:Label ID="lbl_use" runat="server" /> 空闲：<asp:Label ID="lbl_notUse" runat="server" />
