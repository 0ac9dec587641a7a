<%@ Page Language="C#" AutoEventWireup="true" CodeFile="userDelete.aspx.cs" Inherits="UserSystem_userDelete" %>
