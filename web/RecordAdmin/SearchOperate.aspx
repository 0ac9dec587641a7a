<%@ Page Language="C#" AutoEventWireup="true" CodeFile="SearchOperate.aspx.cs" Inherits="RecordAdmin_SearchOperateExt" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>操作记录</title></head>
<body>
<form id="form1" runat="server">
  <p><asp:DropDownList ID="ddl_oType" runat="server">
      <asp:ListItem>操作类型</asp:ListItem><asp:ListItem>添加</asp:ListItem><asp:ListItem>修改</asp:ListItem><asp:ListItem>删除</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="ddl_cType" runat="server">
      <asp:ListItem>内容类型</asp:ListItem><asp:ListItem>用户信息</asp:ListItem><asp:ListItem>系统设置</asp:ListItem><asp:ListItem>数据导出</asp:ListItem>
      <asp:ListItem>机房</asp:ListItem><asp:ListItem>机柜</asp:ListItem><asp:ListItem>VLAN</asp:ListItem><asp:ListItem>IP地址</asp:ListItem>
      <asp:ListItem>服务器状态</asp:ListItem><asp:ListItem>服务器密码</asp:ListItem><asp:ListItem>服务器锁定</asp:ListItem><asp:ListItem>服务器领取</asp:ListItem>
      <asp:ListItem>订单</asp:ListItem><asp:ListItem>财务</asp:ListItem><asp:ListItem>备案信息</asp:ListItem><asp:ListItem>非法信息</asp:ListItem><asp:ListItem>反馈信息</asp:ListItem>
      <asp:ListItem>产品信息</asp:ListItem><asp:ListItem>附加产品</asp:ListItem><asp:ListItem>客户产品</asp:ListItem><asp:ListItem>标准配置</asp:ListItem><asp:ListItem>服务器</asp:ListItem><asp:ListItem>服务器配置</asp:ListItem><asp:ListItem>服务器配置状态</asp:ListItem>
      <asp:ListItem>托管申请</asp:ListItem><asp:ListItem>托管服务器配置</asp:ListItem><asp:ListItem>配件型号</asp:ListItem><asp:ListItem>配件库存</asp:ListItem><asp:ListItem>反馈信息处理</asp:ListItem>
    </asp:DropDownList>
    操作人：<asp:TextBox ID="txt_aName" runat="server" />
    <asp:DropDownList ID="ddl_oDate" runat="server">
      <asp:ListItem>不限</asp:ListItem><asp:ListItem>一天内</asp:ListItem><asp:ListItem>一周内</asp:ListItem><asp:ListItem>一个月内</asp:ListItem><asp:ListItem>三个月内</asp:ListItem><asp:ListItem>半年内</asp:ListItem><asp:ListItem>一年内</asp:ListItem>
    </asp:DropDownList>
    内容：<asp:TextBox ID="txt_content" runat="server" />
    <asp:Button ID="btn_chaxun" runat="server" Text="查询" OnClick="btn_chaxun_Click" />
    <asp:Button ID="btn_quanxian" runat="server" Text="全部" OnClick="btn_quanxian_Click" /></p>
  <p>删除 <asp:DropDownList ID="ddl_operateDate" runat="server">
      <asp:ListItem>一周前</asp:ListItem><asp:ListItem>一个月前</asp:ListItem><asp:ListItem>三个月前</asp:ListItem><asp:ListItem>半年前</asp:ListItem><asp:ListItem>一年前</asp:ListItem>
    </asp:DropDownList> 的操作记录
    <asp:Button ID="btn_shanchu" runat="server" Text="删除" OnClick="btn_shanchu_Click" /></p>
  <asp:ObjectDataSource ID="ods_operate" runat="server" TypeName="cylatro.Operation" SelectMethod="SearchOperate">
    <SelectParameters>
      <asp:SessionParameter Name="oType" SessionField="operateOType" Type="String" />
      <asp:SessionParameter Name="cType" SessionField="operateCtype" Type="String" />
      <asp:SessionParameter Name="aName" SessionField="operateAName" Type="String" />
      <asp:SessionParameter Name="oDate" SessionField="operateODate" Type="String" />
      <asp:SessionParameter Name="content" SessionField="operateContent" Type="String" />
      <asp:SessionParameter Name="lDate" SessionField="operatelDate" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:GridView ID="gv_operate" runat="server" DataSourceID="ods_operate" AutoGenerateColumns="False" AllowPaging="True" PageSize="13" EmptyDataText="没有符合条件的操作记录">
    <Columns>
      <asp:BoundField DataField="oType" HeaderText="操作类型" />
      <asp:BoundField DataField="cType" HeaderText="内容类型" />
      <asp:BoundField DataField="oContent" HeaderText="内容" />
      <asp:BoundField DataField="aID" HeaderText="帐号" />
      <asp:BoundField DataField="aName" HeaderText="操作人" />
      <asp:BoundField DataField="oDate" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
      <asp:HyperLinkField Text="删除" DataNavigateUrlFields="oID" DataNavigateUrlFormatString="deleteLoginRecord.aspx?oID={0}" />
    </Columns>
  </asp:GridView>
</form>
</body>
</html>
