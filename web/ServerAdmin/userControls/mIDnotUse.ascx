<%@ Control Language="C#" AutoEventWireup="true" CodeFile="mIDnotUse.ascx.cs" Inherits="ServerAdmin_userControls_mIDnotUse" %>
<asp:Label ID="lbl_cRoom" runat="server" /> 空闲机位：<asp:LinkButton ID="lbtn_cIDdetails" runat="server" />
