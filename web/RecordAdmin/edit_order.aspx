<%@ Page Language="C#" AutoEventWireup="true" CodeFile="edit_order.aspx.cs" Inherits="RecordAdmin_edit_order" %>
