<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dashboard2.aspx.cs" Inherits="sybevan.dashboard2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Dashboard</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <div>Welcome <asp:Label ID="lblUser" runat="server" /></div>
        <h2>Dashboard</h2>
        <ul>
            <li><a href="freshwaste_plantmaster.aspx">Plant Master</a></li>
            <li><a href="freshwaste_totaltarget.aspx">Total Target</a></li>
            <li><a href="freshwaste_weeklytarget.aspx">Weekly Target</a></li>
            <li><a href="freshwaste_weeklyachievement.aspx">Weekly Achievement</a></li>
            <li><a href="freshwaste_reportplant.aspx">Fresh Waste Plant Report</a></li>
            <li><a href="freshwaste_reportsummary.aspx">Legacy Waste Summary</a></li>
            <li><a href="report_scale_up_plan_legacy_waste_dtlmstr.aspx">Legacy Waste Progress</a></li>
            <li><a href="reportscaleupplanlegacywaste.aspx">Legacy Waste Master/Detail</a></li>
            <li><a href="reportscaleupplanlegacywaste_dtlrdf.aspx">Daily Processing and RDF</a></li>
            <li><a href="pathashreeschemebenefited.aspx">Pathashree Benefit Entry</a></li>
            <li><a href="reportschmbenefited.aspx">Pathashree Scheme Report</a></li>
            <li><a href="CHART.aspx">Legacy Waste Processed per ULB (chart)</a></li>
        </ul>
    </form>
</body>
</html>
