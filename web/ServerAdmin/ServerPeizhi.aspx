<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ServerPeizhi.aspx.cs" Inherits="ServerAdmin_ServerPeizhi" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>服务器配置</title>
    <link href="../Styleeee.css" rel="stylesheet" type="text/css" />
    <style type="text/css">         
        .ncyp{background-color:White;border:#808080 1px solid;height:80px;width:130px;position:absolute;top:163px;left:0px;}
        .asd{height:36px;}  
        .style1
        {
            width: 98px;
        }
        .style2
        {
            width: 108px;
        }
    </style>
    <script src="../js/tooltip.js" type="text/javascript"></script>
    <script src="../js/Tools.js" type="text/javascript"></script>

    <script type="text/javascript">
        function confirmCheck(){
            var ddlPeizhi = document.getElementById("ddl_sPeizhi");
            var listBoxMac = document.getElementById("lBox_sMAC");
            var ddlJXxh = document.getElementById("ddl_JXxh");
            var ddlJXsl = document.getElementById("ddl_JXsl");
            var ddlZBxh = document.getElementById("ddl_ZBxh");
            var ddlZBsl = document.getElementById("ddl_ZBsl");
            var ddlDYxh = document.getElementById("ddl_DYxh");
            var ddlDYsl = document.getElementById("ddl_DYsl");
            var ddlCPUxh = document.getElementById("ddl_CPUxh");
            var ddlCPUSL = document.getElementById("ddl_CPUsl");
            var ddlFSxh = document.getElementById("ddl_FSxh");
            var ddlFSsl = document.getElementById("ddl_FSsl");
            var listBoxNc = document.getElementById("lBox_nc");
            var listBoxYp = document.getElementById("lBox_yp");
            if (ddlPeizhi.options[ddlPeizhi.selectedIndex].value.trim() == "") {
                alert("请选择配置方案！");
                return false;
            }
            if (listBoxMac.length == 0) {
                alert("不能为空，请将MAC地址添加到列表！");
                return false;
            }
            if (ddlJXxh.options[ddlJXxh.selectedIndex].value.trim() == "") {
                alert("请选择机箱型号！");
                return false;
            }
            if (ddlJXsl.options[ddlJXsl.selectedIndex].value.trim() == "") {
                alert("请选择机箱数量！");
                return false;
            }
            if (ddlZBxh.options[ddlZBxh.selectedIndex].value.trim() == "") {
                alert("请选择主板型号！");
                return false;
            }
            if (ddlZBsl.options[ddlZBsl.selectedIndex].value.trim() == "") {
                alert("请选择主板数量！");
                return false;
            }
            if (ddlDYxh.options[ddlDYxh.selectedIndex].value.trim() == "") {
                alert("请选择电源型号！");
                return false;
            }
            if (ddlDYsl.options[ddlDYsl.selectedIndex].value.trim() == "") {
                alert("请选择电源数量！");
                return false;
            }
            if (ddlCPUxh.options[ddlCPUxh.selectedIndex].value.trim() == "") {
                alert("请选择CPU型号！");
                return false;
            }
            if (ddlCPUSL.options[ddlCPUSL.selectedIndex].value.trim() == "") {
                alert("请选择CPU数量！");
                return false;
            }
            if (ddlFSxh.options[ddlFSxh.selectedIndex].value.trim() == "") {
                alert("请选择CPU散热风扇型号！");
                return false;
            }
            if (ddlFSsl.options[ddlFSsl.selectedIndex].value.trim() == "") {
                alert("请选择CPU散热风扇数量！");
                return false;
            }
            if (listBoxNc.length == 0) {
                alert("不能为空，请将内存的型号和数量添加到列表！");
                return false;
            }
            if (listBoxYp.length == 0) {
                alert("不能为空，请将硬盘的型号和数量添加到列表！");
                return false;
            }

            if (confirm("核对信息无误，确认操作？"))
                return true;
            return false;
        }
        
        function swapValues(obj1, obj2) {
         var temp;
         var temp2;
         temp = obj1.value;
         temp2 = obj2.value;
         obj1.value = temp2;
         obj2.value = temp;
        }

        function orderListBox(box) {
         var i;
         var j;
         var m = box.length;
         if (m == 1) {
         box.options[0].selected = false;
         } else
         for (i = 0; i < m; i++) {
         if (i == 0) box.options[i].selected = false;
         if (box.options[i].selected) {
         swapValues(box.options[i - 1], box.options[i]);
         box.options[i - 1].selected = true;
         box.options[i].selected = false;
         }
         }
         }

        function moveDownListBox(box) {
         var i;
         var j;
         var m = box.length;
         if (m == 1) {
         box.options[0].selected = false;
         } else
         for (i = (m - 1); i >= 0; i--) {
         if (i == m - 1) box.options[i].selected = false;
         if (box.options[i].selected) {
         swapValues(box.options[i + 1], box.options[i]);
         box.options[i + 1].selected = true;
         box.options[i].selected = false;
         }
         }
         }

        function checkMac(val)
        { 
            var re = /^([0-9A-F][0-9A-F]-)+[0-9A-F][0-9A-F]$/;
        
            if (re.test(val.value)) {
                alert("验证MAC: OK"); 
            } else {
                alert ("错误的MAC地址，请重新输入！");
                var valueSN = id("txt_sMac");
                valueSN.value= "";
                return false;
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server">
    </asp:ScriptManager>
    <div align="center">
        <table width="80%" border="0" cellpadding="0" cellspacing="0" bordercolorlight="#C0C0C0"
            bordercolordark="#FFFFFF">
            <tr>
                <td>
                    <table width="100%" border="0" cellspacing="0" cellpadding="0" style="height: 102%">
                        <tr>
                            <td class="mokuai0">
                                <div class="mokuai1">
                                     <span class="mokuai3" style="padding-left: 0px">服务器配置</span></div>
                            </td>
                            <td align="right" bgcolor="#b2bfd7" valign="bottom">
                                <asp:Button ID="btn_fanhui" runat="server" Text="返回" CssClass="baocun2" 
                                    onclick="btn_fanhui_Click" />
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="1" bgcolor="#f2f2f2"
                        class="asd">
                        <tr>
                            <td>
                                <div align="right">
                                    <span class="STYLE1">*</span>申请编号：&nbsp;&nbsp;</div>
                            </td>
                            <td style="width: 110px">
                                <asp:Label ID="lbl_sID" runat="server" ForeColor="#4D6C8F"></asp:Label>
                            </td>
                            <td>
                                <div align="right">
                                    审批状态：&nbsp;&nbsp;</div>
                            </td>
                            <td width="10%">
                                <asp:Label ID="lbl_pState" runat="server" Width="10%" ForeColor="#4D6C8F"></asp:Label>
                            </td>
                            <td>
                                <div align="right">
                                    托管至：&nbsp;&nbsp;</div>
                            </td>
                            <td width="25%">
                                <asp:Label ID="lbl_sDaikuan" runat="server" ForeColor="#4D6C8F"></asp:Label>
                            </td>
                        </tr>
                        <tr>
                            <td>
                                <div align="right">
                                    位置信息：&nbsp;&nbsp;</div>
                            </td>
                            <td width="25%">
                                <asp:Label ID="lbl_weizhi" runat="server" ForeColor="#4D6C8F"></asp:Label>
                            </td>
                            <td>
                                <div align="right">
                                    服务器高度：&nbsp;&nbsp;</div>
                            </td>
                            <td colspan="3">
                                <asp:Label ID="lbl_mHeight" runat="server" ForeColor="#4D6C8F"></asp:Label>
                            </td>
                        </tr>
                        <tr>
                            <td>
                                <div align="right">
                                    IP列表：&nbsp;&nbsp;</div>
                            </td>
                            <td style="line-height: 20px;">
                                <asp:ListBox ID="lBox_ip" runat="server" ForeColor="#DEDEDE" Width="122px" Height="135px"
                                    EnableTheming="False" BorderColor="#3A77B9"></asp:ListBox>
                            </td>
                            <td>
                                <div align="right">
                                    用途&nbsp;：&nbsp;</div>
                            </td>
                            <td colspan="3">
                                <table width="100%">
                                    <tr>
                                        <td colspan="5">
                                            <asp:Label ID="lbl_rYongtu" runat="server" ForeColor="#4D6C8F"></asp:Label>
                                            &nbsp;
                                        </td>
                                    </tr>
                                    <tr>
                                        <td align="right">
                                            托管备注&nbsp;：&nbsp;
                                        </td>
                                        <td colspan="4">
                                            <asp:TextBox ID="txt_sRemark0" runat="server" BackColor="#DEDEDE" Height="100px"
                                                ReadOnly="True" TextMode="MultiLine" Width="377px"></asp:TextBox>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td align="right">
                                            托管申请人&nbsp;：&nbsp;
                                        </td>
                                        <td class="style1" colspan="4">
                                            <asp:Label ID="lbl_aName" runat="server" ForeColor="#003399"></asp:Label>
                                        </td>
                                    </tr>
                                    <tr id="refuse" runat="server">
                                        <td colspan="5">
                                            <div align="center" class="STYLE1">
                                            <asp:LinkButton ID="btn_peizhi" runat="server" OnClick="btn_peizhi_Click1">配置</asp:LinkButton>
                                            </div>
                                        </td>
                                    </tr>
                                    <tr runat="server" id="refuseReason" visible="False">
                                        <td align="right">
                                            <span class="STYLE1">拒绝理由&nbsp;：&nbsp;</span>
                                        </td>
                                        <td colspan="4">
                                            <asp:Label ID="lbl_reason" runat="server" ForeColor="#4D6C8F"></asp:Label>
                                        </td>
                                    </tr>
                                </table>
                            </td>
                        </tr>
                        <tr>
                            <td>
                            </td>
                            <td colspan="5" bgcolor="#F1F1F1">
                                <div id="peizhi" runat="server">
                                <table width="100%">
                                    <tr>
                                        <td align="right" width="100px">
                                            <span class="STYLE1">*III.托管服务器配置：</span>
                                        </td>
                                        <td align="left">
                                            <asp:Label ID="lbl_bzpz" runat="server" ForeColor="#4D6C8F" Text="标准配置方案："></asp:Label>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td align="right">
                                            &nbsp;
                                        </td>
                                        <td>
                                            <table width="100%">
                                                <tr>
                                                    <td align="right">
                                                        方案选择&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        <table width="100%">
                                                            <tr>
                                                                <td>
                                                                    <asp:DropDownList ID="ddl_sPeizhi" runat="server" Height="20px" 
                                                                        AutoPostBack="True" onselectedindexchanged="ddl_sPeizhi_SelectedIndexChanged">
                                                                    </asp:DropDownList>
                                                                    <asp:LinkButton ID="btn_insertPeizhi" runat="server" ForeColor="Black" 
                                                                        onclick="btn_insertPeizhi_Click">增加配置方案</asp:LinkButton>
                                                                </td>
                                                            </tr>
                                                            <tr>
                                                                <td>
                                                                    <asp:ListBox ID="lBox_sMAC" runat="server" Height="60px" Width="126px" 
                                                                        AutoPostBack="True" onselectedindexchanged="lBox_sMAC_SelectedIndexChanged"></asp:ListBox>
                                                                </td>
                                                            </tr>
                                                             <tr>
                                                                <td>
                                                                    <table width="100%">
                                                                        <tr>
                                                                            <td>
                                                                                <table align="left">
                                                                                    <tr>
                                                                                        <td>
                                                                                        <asp:ImageButton ID="iBtn_macRemove" runat="server" ImageUrl="~/images/xunhuan.jpg" 
                                                                        onclick="iBtn_macRemove_Click" />
                                                                    <asp:ImageButton ID="iBtn_macInsert" runat="server" ImageUrl="~/images/xinzeng.jpg" 
                                                                        Width="50px" onclick="iBtn_macInsert_Click"  />
                                                                                        </td>
                                                                                    </tr>
                                                                                    <tr>
                                                                                        <td>
                                                                                            <asp:TextBox ID="txt_sMac" runat="server" Height="22px" 
                                                                                                style="margin-bottom: 0px" Width="105px"></asp:TextBox>
                                                                                        </td>
                                                                                    </tr>
                                                                                </table>
                                                                            </td>
                                                                        </tr>
                                                                    </table>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right">机箱&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        &nbsp;型号<asp:DropDownList ID="ddl_JXxh" runat="server" Height="20px" 
                                                            Width="100px">
                                                        </asp:DropDownList>
                                                        &nbsp;&nbsp;数量<asp:DropDownList ID="ddl_JXsl" runat="server">
                                                            <asp:ListItem></asp:ListItem>
                                                            <asp:ListItem>1</asp:ListItem>
                                                            <asp:ListItem>2</asp:ListItem>
                                                            <asp:ListItem>3</asp:ListItem>
                                                            <asp:ListItem>4</asp:ListItem>
                                                            <asp:ListItem>5</asp:ListItem>
                                                            <asp:ListItem>6</asp:ListItem>
                                                            <asp:ListItem>7</asp:ListItem>
                                                            <asp:ListItem>8</asp:ListItem>
                                                            <asp:ListItem>9</asp:ListItem>
                                                        </asp:DropDownList>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right">电源&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        &nbsp;型号<asp:DropDownList ID="ddl_DYxh" runat="server" Height="20px" 
                                                            Width="100px">
                                                        </asp:DropDownList>
                                                        &nbsp;&nbsp;数量<asp:DropDownList ID="ddl_DYsl" runat="server">
                                                            <asp:ListItem></asp:ListItem>
                                                            <asp:ListItem>1</asp:ListItem>
                                                            <asp:ListItem>2</asp:ListItem>
                                                            <asp:ListItem>3</asp:ListItem>
                                                            <asp:ListItem>4</asp:ListItem>
                                                            <asp:ListItem>5</asp:ListItem>
                                                            <asp:ListItem>6</asp:ListItem>
                                                            <asp:ListItem>7</asp:ListItem>
                                                            <asp:ListItem>8</asp:ListItem>
                                                            <asp:ListItem>9</asp:ListItem>
                                                        </asp:DropDownList>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right">主板&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        &nbsp;型号<asp:DropDownList ID="ddl_ZBxh" runat="server" Height="20px" 
                                                            Width="100px">
                                                        </asp:DropDownList>
                                                        &nbsp;&nbsp;数量<asp:DropDownList ID="ddl_ZBsl" runat="server">
                                                            <asp:ListItem></asp:ListItem>
                                                            <asp:ListItem>1</asp:ListItem>
                                                            <asp:ListItem>2</asp:ListItem>
                                                            <asp:ListItem>3</asp:ListItem>
                                                            <asp:ListItem>4</asp:ListItem>
                                                            <asp:ListItem>5</asp:ListItem>
                                                            <asp:ListItem>6</asp:ListItem>
                                                            <asp:ListItem>7</asp:ListItem>
                                                            <asp:ListItem>8</asp:ListItem>
                                                        </asp:DropDownList>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right">CPU&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        &nbsp;型号<asp:DropDownList ID="ddl_CPUxh" runat="server" Height="20px" 
                                                            Width="100px">
                                                        </asp:DropDownList>
                                                        &nbsp;&nbsp;数量<asp:DropDownList ID="ddl_CPUsl" runat="server">
                                                            <asp:ListItem></asp:ListItem>
                                                            <asp:ListItem>1</asp:ListItem>
                                                            <asp:ListItem>2</asp:ListItem>
                                                            <asp:ListItem>3</asp:ListItem>
                                                            <asp:ListItem>4</asp:ListItem>
                                                        </asp:DropDownList>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right" style="height: 26px">CPU散热风扇&nbsp;：&nbsp;
                                                    </td>
                                                    <td style="height: 26px">
                                                        &nbsp;型号<asp:DropDownList ID="ddl_FSxh" runat="server" Height="20px" 
                                                            Width="100px">
                                                        </asp:DropDownList>
                                                        &nbsp;&nbsp;数量<asp:DropDownList ID="ddl_FSsl" runat="server">
                                                            <asp:ListItem></asp:ListItem>
                                                            <asp:ListItem>1</asp:ListItem>
                                                            <asp:ListItem>2</asp:ListItem>
                                                            <asp:ListItem>3</asp:ListItem>
                                                            <asp:ListItem>4</asp:ListItem>
                                                        </asp:DropDownList>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right">
                                                        备注&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        <asp:TextBox ID="txt_sRemark" runat="server" Height="50px" TextMode="MultiLine" 
                                                            Width="378px" BackColor="#FFF9FF"></asp:TextBox>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td colspan="2">
                                                        <table width="100%">
                                                            <tr>
                                                                <td>
                                                                    <asp:ListBox ID="lBox_nc" runat="server" Height="68px" Width="126px"></asp:ListBox>
                                                                </td>
                                                            </tr>
                                                            <tr>
                                                                <td>
                                                                    <table align="left">
                                                                        <tr>
                                                                            <td>
                                                                                        <asp:ImageButton ID="iBtn_ncRemove" runat="server" ImageUrl="~/images/xunhuan.jpg" 
                                                                        onclick="iBtn_ncRemove_Click" />
                                                                    <asp:ImageButton ID="iBtn_ncInsert" runat="server" ImageUrl="~/images/xinzeng.jpg" 
                                                                        Width="50px" onclick="iBtn_ncInsert_Click"  />
                                                                    <div id="ncInsert" runat="server" visible="false">
                                                                    <div id="ncyp" class="ncyp">
                                                                    型号<asp:DropDownList ID="ddl_NCxh" runat="server" Height="16px" Width="60px" 
                                                                            style="margin-top: 0px">
                                                                        </asp:DropDownList><br />
                                                                    数量<asp:DropDownList ID="ddl_NCsl" runat="server" Height="16px" Width="50px">
                                                                        <asp:ListItem></asp:ListItem>
                                                                        <asp:ListItem>1</asp:ListItem>
                                                                        <asp:ListItem>2</asp:ListItem>
                                                                        <asp:ListItem>3</asp:ListItem>
                                                                        <asp:ListItem>4</asp:ListItem>
                                                                        <asp:ListItem>5</asp:ListItem>
                                                                        <asp:ListItem>6</asp:ListItem>
                                                                        <asp:ListItem>7</asp:ListItem>
                                                                        <asp:ListItem>8</asp:ListItem>
                                                                        <asp:ListItem>9</asp:ListItem>
                                                                        <asp:ListItem>10</asp:ListItem>
                                                                    </asp:DropDownList>
                                                                    </div>
                                                                    </div> 
                                                                            </td>
                                                                        </tr>
                                                                    </table>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td colspan="2">
                                                        <table width="100%">
                                                            <tr>
                                                                <td>
                                                                    <asp:ListBox ID="lBox_yp" runat="server" Height="68px" Width="126px"></asp:ListBox>
                                                                </td>
                                                            </tr>
                                                            <tr>
                                                                <td>
                                                                    <table align="left">
                                                                        <tr>
                                                                            <td>
                                                                                        <asp:ImageButton ID="iBtn_ypRemove" runat="server" ImageUrl="~/images/xunhuan.jpg" 
                                                                        onclick="iBtn_ypRemove_Click" />
                                                                    <asp:ImageButton ID="iBtn_ypInsert" runat="server" ImageUrl="~/images/xinzeng.jpg" 
                                                                        Width="50px" onclick="iBtn_ypInsert_Click"  />
                                                                    <div id="ypInsert" runat="server" visible="false">
                                                                    <div id="ypyp" class="ncyp" style="top: 203px; left: 51px;">
                                                                    型号<asp:DropDownList ID="ddl_YPxh" runat="server" Height="16px" Width="60px" 
                                                                            style="margin-top: 0px">
                                                                        </asp:DropDownList><br />
                                                                    数量<asp:DropDownList ID="ddl_YPsl" runat="server" Height="16px" Width="50px">
                                                                        <asp:ListItem></asp:ListItem>
                                                                        <asp:ListItem>1</asp:ListItem>
                                                                        <asp:ListItem>2</asp:ListItem>
                                                                        <asp:ListItem>3</asp:ListItem>
                                                                        <asp:ListItem>4</asp:ListItem>
                                                                        <asp:ListItem>5</asp:ListItem>
                                                                        <asp:ListItem>6</asp:ListItem>
                                                                        <asp:ListItem>7</asp:ListItem>
                                                                        <asp:ListItem>8</asp:ListItem>
                                                                        <asp:ListItem>9</asp:ListItem>
                                                                        <asp:ListItem>10</asp:ListItem>
                                                                    </asp:DropDownList>
                                                                    </div>
                                                                    </div> 
                                                                            </td>
                                                                        </tr>
                                                                    </table>
                                                                </td>
                                                            </tr>
                                                        </table>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td align="right" class="style2">
                                                        托管配置人&nbsp;：&nbsp;
                                                    </td>
                                                    <td>
                                                        <asp:Label ID="lbl_jAName" runat="server" ForeColor="#003399"></asp:Label>
                                                    </td>
                                                </tr>
                                                <tr>
                                                    <td colspan="2">
                                                        <div align="center" class="STYLE1">
                                                        <asp:Button ID="btn_queren" runat="server" Text="确认托管配置" CssClass="baocun2" 
                                                                onclick="btn_queren_Click1" />
                                                        </div>
                                                    </td>
                                                </tr>
                                            </table>
                                        </td>
                                    </tr>
                                </table>
                                </div>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
            <tr>
                <td valign="top">
                    <table width="100%" border="0" cellpadding="2" cellspacing="1" bgcolor="#ffffff">
                        <asp:UpdatePanel id="UpdatePanel1" runat="server">
                            <contenttemplate>
                        <tr>
                        <td><div align="center"><Font id="traveLegend"></Font></div>
                        </td>
                        </tr>
                        </contenttemplate>
                        </asp:UpdatePanel>
                    </table>
                </td>
            </tr>
        </table>
    </div>
    </form>
</body>
</html>
