<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CHART.aspx.cs" Inherits="sybevan.CHART" %>
<!DOCTYPE html>
<html>
<head>
    <title>Legacy Waste Processed per ULB</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Legacy Waste Processed per ULB</h2>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server"
            ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
            ProviderName="<%$ ConnectionStrings:ConnectionString.ProviderName %>"
            SelectCommand="SELECT ulb_name, SUM(qnty_prcd_ontheday_inert) AS qnty_prcd FROM scaleup_plan_legacywst_dtl GROUP BY ulb_name" />
        <asp:Chart ID="Chart1" runat="server" DataSourceID="SqlDataSource1">
            <Series>
                <asp:Series Name="Series1" XValueMember="ulb_name" YValueMembers="qnty_prcd" />
            </Series>
            <ChartAreas>
                <asp:ChartArea Name="ChartArea1" />
            </ChartAreas>
        </asp:Chart>
    </form>
</body>
</html>
