<%@ Page Language="C#" AutoEventWireup="true" CodeFile="deleteLoginRecord.aspx.cs" Inherits="RecordAdmin_deleteLoginRecord" %>
