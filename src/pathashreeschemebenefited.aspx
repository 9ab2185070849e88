<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="pathashreeschemebenefited.aspx.cs" Inherits="sybevan.pathashreeschemebenefited" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Pathashree Urban - Scheme Benefited Entry</title>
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
        <h2>Pathashree Urban - Scheme Benefited</h2>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <table>
                    <tr><td>ULB</td><td><asp:DropDownList ID="ddlULB" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlULB_SelectedIndexChanged" /></td></tr>
                    <tr><td>Ward No</td><td><asp:DropDownList ID="ddlWard" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWard_SelectedIndexChanged" /></td></tr>
                    <tr><td>Work Name/Road</td><td><asp:DropDownList ID="ddlRoad" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoad_SelectedIndexChanged" /></td></tr>
                    <tr><td>Implementing Agency</td><td><asp:TextBox ID="txtagncy_nm" runat="server" ReadOnly="true" /></td></tr>
                    <tr><td>Total Executed Road Length</td><td><asp:TextBox ID="txtexecrdlngth" runat="server" ReadOnly="true" /></td></tr>
                    <tr><td>Household Benefited</td><td><asp:TextBox ID="txtHHbenefited" runat="server" /></td></tr>
                    <tr><td>Population Benefited</td><td><asp:TextBox ID="txtPopbenefited" runat="server" /></td></tr>
                    <tr><td>Para Benefited</td><td><asp:TextBox ID="txtAreabenefited" runat="server" /></td></tr>
                </table>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
    </form>
</body>
</html>
