<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddFeedBack.aspx.cs" Inherits="AddFeedBack" %>
