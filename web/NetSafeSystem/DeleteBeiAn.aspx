<%@ Page Language="C#" AutoEventWireup="true" CodeFile="DeleteBeiAn.aspx.cs" Inherits="NetSafeSystem_DeleteBeiAn" %>
