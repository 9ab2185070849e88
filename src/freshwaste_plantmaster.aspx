<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="freshwaste_plantmaster.aspx.cs" Inherits="sybevan.freshwaste_plantmaster" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Fresh Waste Plant Master</title>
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
        <h2>Fresh Waste Plant Master</h2>
        <asp:UpdatePanel ID="UpdatePanel4" runat="server">
            <ContentTemplate>
                <table>
                    <tr><td>ULB</td><td>
                    <asp:DropDownList ID="ddlULB" runat="server" /></td></tr>
                    <tr><td>Plant name</td><td>
                    <asp:TextBox ID="txtplant_name" runat="server" /></td></tr>
                    <tr><td>Capacity (TPD)</td><td>
                    <asp:TextBox ID="txtcapacity" runat="server" /></td></tr>
                    <tr><td colspan="2"><b>Civil works</b></td></tr>
                    <tr><td>AAFS memo no.</td><td>
                    <asp:TextBox ID="txtcivil_work_aafs_memo_no" runat="server" /></td></tr>
                    <tr><td>AAFS memo date</td><td>
                    <asp:TextBox ID="txtcivil_work_aafs_memo_dt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender8" runat="server" TargetControlID="txtcivil_work_aafs_memo_dt" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender8" runat="server" TargetControlID="txtcivil_work_aafs_memo_dt" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>AAFS amount</td><td>
                    <asp:TextBox ID="txtcivil_work_aafs_amt" runat="server" /></td></tr>
                    <tr><td>Tender called</td><td>
                    <asp:DropDownList ID="ddltender_called" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender finalized</td><td>
                    <asp:DropDownList ID="ddltender_finalized" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender finalized in call no.</td><td>
                    <asp:DropDownList ID="ddltender_finalized_call" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender no.</td><td>
                    <asp:TextBox ID="txttender_no" runat="server" /></td></tr>
                    <tr><td>Tender date</td><td>
                    <asp:TextBox ID="txttender_dt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txttender_dt" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender1" runat="server" TargetControlID="txttender_dt" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Tender amount</td><td>
                    <asp:TextBox ID="txttender_amt" runat="server" /></td></tr>
                    <tr><td>No. of participants</td><td>
                    <asp:TextBox ID="txtno_of_participants" runat="server" /></td></tr>
                    <tr><td>L1 bidder</td><td>
                    <asp:TextBox ID="txtL1_bidder_nm" runat="server" /></td></tr>
                    <tr><td>Work order issued</td><td>
                    <asp:DropDownList ID="ddlwkord_issued" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Work order no.</td><td>
                    <asp:TextBox ID="txtwkord_no" runat="server" /></td></tr>
                    <tr><td>Work order date</td><td>
                    <asp:TextBox ID="txtwkord_dt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender6" runat="server" TargetControlID="txtwkord_dt" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender6" runat="server" TargetControlID="txtwkord_dt" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Work order amount</td><td>
                    <asp:TextBox ID="txtwkord_amt" runat="server" /></td></tr>
                    <tr><td>Transformer installed at plant</td><td>
                    <asp:DropDownList ID="ddlinstall_tranformer_plant" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Timeline as per work order</td><td>
                    <asp:TextBox ID="txttimeline_asper_wkord" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="txttimeline_asper_wkord" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender2" runat="server" TargetControlID="txttimeline_asper_wkord" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Tentative timeline</td><td>
                    <asp:TextBox ID="txttimeline_tentative" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender7" runat="server" TargetControlID="txttimeline_tentative" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender7" runat="server" TargetControlID="txttimeline_tentative" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td colspan="2"><b>Electrical works</b></td></tr>
                    <tr><td>AAFS memo no.</td><td>
                    <asp:TextBox ID="txtelectrical_work_aafs_memo_no" runat="server" /></td></tr>
                    <tr><td>AAFS memo date</td><td>
                    <asp:TextBox ID="txtelectrical_work_aafs_memo_dt" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender3" runat="server" TargetControlID="txtelectrical_work_aafs_memo_dt" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender3" runat="server" TargetControlID="txtelectrical_work_aafs_memo_dt" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>AAFS amount</td><td>
                    <asp:TextBox ID="txtelectrical_work_aafs_amt" runat="server" /></td></tr>
                    <tr><td>Tender called</td><td>
                    <asp:DropDownList ID="ddltender_called_electrical" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender finalized</td><td>
                    <asp:DropDownList ID="ddltender_finalized_electrical" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender finalized in call no.</td><td>
                    <asp:DropDownList ID="ddltender_finalized_call_electrical" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Tender no.</td><td>
                    <asp:TextBox ID="txttender_no_electrical" runat="server" /></td></tr>
                    <tr><td>Tender date</td><td>
                    <asp:TextBox ID="txttender_dt_electrical" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender4" runat="server" TargetControlID="txttender_dt_electrical" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender4" runat="server" TargetControlID="txttender_dt_electrical" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Tender amount</td><td>
                    <asp:TextBox ID="txttender_amt_electrical" runat="server" /></td></tr>
                    <tr><td>No. of participants</td><td>
                    <asp:TextBox ID="txtno_of_participants_electrical" runat="server" /></td></tr>
                    <tr><td>L1 bidder</td><td>
                    <asp:TextBox ID="txtL1_bidder_nm_electrical" runat="server" /></td></tr>
                    <tr><td>Work order issued</td><td>
                    <asp:DropDownList ID="ddlwkord_issued_electrical" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Work order no.</td><td>
                    <asp:TextBox ID="txtwkord_no_electrical" runat="server" /></td></tr>
                    <tr><td>Work order date</td><td>
                    <asp:TextBox ID="txtwkord_dt_electrical" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender5" runat="server" TargetControlID="txtwkord_dt_electrical" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender5" runat="server" TargetControlID="txtwkord_dt_electrical" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Work order amount</td><td>
                    <asp:TextBox ID="txtwkord_amt_electrical" runat="server" /></td></tr>
                    <tr><td>Timeline as per work order</td><td>
                    <asp:TextBox ID="txttimeline_asper_wkord_electrical" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender9" runat="server" TargetControlID="txttimeline_asper_wkord_electrical" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender9" runat="server" TargetControlID="txttimeline_asper_wkord_electrical" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td>Tentative timeline</td><td>
                    <asp:TextBox ID="txttimeline_tentative_electrical" runat="server" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender10" runat="server" TargetControlID="txttimeline_tentative_electrical" Format="dd/MM/yyyy" />
                    <ajaxToolkit:TextBoxWatermarkExtender ID="TextBoxWatermarkExtender10" runat="server" TargetControlID="txttimeline_tentative_electrical" WatermarkText="dd/MM/YYYY" /></td></tr>
                    <tr><td colspan="2"><b>Other</b></td></tr>
                    <tr><td>Agency (civil)</td><td>
                    <asp:TextBox ID="txtagncy_nm_civil" runat="server" /></td></tr>
                    <tr><td>Agency (electrical)</td><td>
                    <asp:TextBox ID="txtagncy_nm_electrical" runat="server" /></td></tr>
                    <tr><td>Implementing authority</td><td>
                    <asp:DropDownList ID="ddlimplementing_authority" runat="server"><asp:ListItem Text="" Value="" /><asp:ListItem>ULB</asp:ListItem><asp:ListItem>Other agency</asp:ListItem></asp:DropDownList></td></tr>
                    <tr><td>Remarks</td><td>
                    <asp:TextBox ID="txtremarks" runat="server" TextMode="MultiLine" /></td></tr>
                </table>
                <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
