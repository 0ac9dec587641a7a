<%@ Page Language="C#" AutoEventWireup="true" CodeFile="deleteFk.aspx.cs" Inherits="Question_deleteFk" %>
