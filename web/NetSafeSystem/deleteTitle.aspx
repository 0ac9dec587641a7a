<%@ Page Language="C#" AutoEventWireup="true" CodeFile="deleteTitle.aspx.cs" Inherits="NetSafeSystem_deleteTitle" %>
