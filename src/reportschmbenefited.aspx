<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="reportschmbenefited.aspx.cs" Inherits="sybevan.reportschmbenefited" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Pathashree Urban - Scheme Benefited Report</title>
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
        <h2>Pathashree Urban 25-26 - Scheme Benefited</h2>
        <div>
            ULB <asp:DropDownList ID="ddlULB" runat="server" />
            <asp:Label ID="lblAllULB" runat="server" Text="All ULB" AssociatedControlID="chkAllULB" />
            <asp:CheckBox ID="chkAllULB" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:LinkButton ID="Linkdownload" runat="server" OnClick="linkDownload_Click">Download CSV</asp:LinkButton>
            <asp:ImageButton ID="btnExprotExcel" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel" OnClick="btnExprotExcel_Click" />
        </div>
        <table id="tableReport" runat="server">
            <tr>
                <th>District</th><th>Assembly</th><th>ULB</th><th>Ward No</th><th>Work Name/Road</th><th>Ref. No.</th>
                <th>Implementing Agency</th><th>Type of Work</th><th>Type of Road</th><th>Executable BT Length</th>
                <th>Executable CC Length</th><th>Executable Paver Block Length</th><th>Total Executable Road Length</th>
                <th>Household Benefited</th><th>Population Benefited</th><th>Para Benefited</th>
            </tr>
        </table>
    </form>
</body>
</html>
