<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportscaleupplanlegacywaste_dtlrdf.aspx.cs" Inherits="sybevan.reportscaleupplanlegacywaste_dtlrdf" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Legacy Waste - Daily Processing and RDF</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager_1" runat="server" />
        <div>
            Welcome <asp:Label ID="lblUser" runat="server" />
            | <asp:LinkButton ID="linkLogout" runat="server" OnClick="linkLogout_Click">Logout</asp:LinkButton>
            | <asp:LinkButton runat="server" OnClick="linkPreviousPage_Click">Back</asp:LinkButton>
        </div>
        <ul>
            <li id="dd1" runat="server"><a href="freshwaste_plantmaster.aspx">Plant Master</a></li>
            <li id="dd2" runat="server"><a href="freshwaste_totaltarget.aspx">Total Target</a></li>
            <li id="dd3" runat="server"><a href="freshwaste_weeklytarget.aspx">Weekly Target</a></li>
            <li id="dd4" runat="server"><a href="freshwaste_weeklyachievement.aspx">Weekly Achievement</a></li>
            <li id="dd5" runat="server"><a href="freshwaste_reportplant.aspx">Fresh Waste Plant Report</a></li>
            <li id="dd6" runat="server"><a href="freshwaste_reportsummary.aspx">Legacy Waste Summary</a></li>
            <li id="dd7" runat="server"><a href="report_scale_up_plan_legacy_waste_dtlmstr.aspx">Legacy Waste Progress</a></li>
            <li id="dd8" runat="server"><a href="reportscaleupplanlegacywaste.aspx">Legacy Waste Master/Detail</a></li>
            <li id="dd9" runat="server"><a href="reportscaleupplanlegacywaste_dtlrdf.aspx">Daily Processing and RDF</a></li>
            <li id="dd10" runat="server"><a href="pathashreeschemebenefited.aspx">Pathashree Benefit Entry</a></li>
            <li id="dd11" runat="server"><a href="reportschmbenefited.aspx">Pathashree Scheme Report</a></li>
        </ul>
        <div>
            <a id="AA45" runat="server" href="~/CHART.aspx">Chart</a>
            <a id="AA46" runat="server" href="~/dashboard2.aspx">Dashboard</a>
            <a id="AA47" runat="server" href="~/dashboard2.aspx">Dashboard</a>
            <a id="AA48" runat="server" href="~/dashboard2.aspx">Dashboard</a>
            <a id="AA49" runat="server" href="~/freshwaste_reportsummary.aspx">Summary of all ULBs</a>
            <a id="A921" runat="server" href="~/freshwaste_reportplant.aspx">Plants of all ULBs</a>
            <a id="A922" runat="server" href="~/dashboard2.aspx">Dashboard</a>
            <a id="A923" runat="server" href="~/dashboard2.aspx">Dashboard</a>
        </div>
        <h2>Scale Up Plan - Legacy Waste - Daily Processing and Weekly RDF Disposal</h2>
        <div>
            From
            <asp:TextBox ID="txtdate_report" runat="server" />
            <asp:ImageButton ID="ImageButton3" runat="server" ImageUrl="~/images/blank.png" AlternateText="Calendar" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtdate_report" Format="dd/MM/yyyy" PopupButtonID="ImageButton3" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender3" runat="server" TargetControlID="txtdate_report" WatermarkText="dd/mm/yyyy" />
            To
            <asp:TextBox ID="txtdate_reportTo" runat="server" />
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl="~/images/blank.png" AlternateText="Calendar" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtdate_reportTo" Format="dd/MM/yyyy" PopupButtonID="ImageButton1" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender1" runat="server" TargetControlID="txtdate_reportTo" WatermarkText="dd/mm/yyyy" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:ImageButton ID="btnExprotExcel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" />
        </div>
        <table id="tableReport" runat="server"></table>
    </form>
</body>
</html>
