<%@ Page Language="C#" AutoEventWireup="true" CodeFile="deleteCabinet.aspx.cs" Inherits="ResourceAdmin_deleteCabinet" %>
