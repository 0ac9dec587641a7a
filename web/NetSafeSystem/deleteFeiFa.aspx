<%@ Page Language="C#" AutoEventWireup="true" CodeFile="deleteFeiFa.aspx.cs" Inherits="NetSafeSystem_deleteFeiFa" %>
