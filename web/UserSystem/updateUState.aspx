<%@ Page Language="C#" AutoEventWireup="true" CodeFile="updateUState.aspx.cs" Inherits="UserSystem_updateUState" %>
