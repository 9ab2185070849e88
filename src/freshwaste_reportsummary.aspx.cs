/*
 * Builds a legacy-waste progress report for dumpsites, either for one ULB chosen in a dropdown or
 * for every ULB, and delivers it as an HTML table on the page or as an .xlsx download. Page_Load
 * opens the database helper, fills the ULB dropdown and locks it to the signed-in name before any
 * button handler runs. Both buttons run the same master query. For each master row, the export
 * methods query the detail table for summed daily quantities, add them to the stored processed
 * quantity and derive a completion percentage that picks a green, yellow or red band. Control
 * visibility by session role is set on first load only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;
using System.Web.Security;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    /// <summary>
    /// Each request gets a new instance, so objDataTransaction and the string fields start fresh
    /// every time. The click handlers rely on Page_Load having run earlier in the same request to
    /// open the connections.
    /// </summary>
    public class freshwaste_reportsummary : System.Web.UI.Page
    {
        /// <summary>
        /// These protected fields have names that match control IDs in the page markup. ASP.NET
        /// assigns them when it builds the control tree, so they are set before Page_Load runs and
        /// must keep the same names and types as the markup.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager_1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Span2;
        protected global::System.Web.UI.WebControls.Label lblUser;
        protected global::System.Web.UI.WebControls.LinkButton linkLogout;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A17;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A38;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A39;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A48;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd91;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd92;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li45;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3001;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3003;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A555;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A556;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A557;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A558;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A559;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A560;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A561;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A562;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A563;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A564;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A565;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A566;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A567;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A568;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A569;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A570;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A571;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A572;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A573;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A574;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A575;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A576;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A577;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A578;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A102;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A14;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A2;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A19;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A7;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd3;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A5;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A20;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A8;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd4;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A3;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A21;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A10;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd5;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A4;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A22;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A11;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd6;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A6;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A23;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A13;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd7;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A9;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A24;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A15;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd8;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A12;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A25;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A16;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd9;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A18;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A26;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A27;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd10;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A28;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A29;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A30;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd11;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA31;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA32;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB51;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB52;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA33;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA34;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA35;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA36;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA37;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA38;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA39;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA40;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA41;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA99;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA42;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA43;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AB53;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dd12;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA45;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA46;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA47;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA48;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor AA49;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A921;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A922;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A923;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Li4;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1200;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1201;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1202;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1203;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1205;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1204;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor A1206;
        protected global::System.Web.UI.WebControls.DropDownList ddlULB;
        protected global::System.Web.UI.WebControls.Label lblAllULB;
        protected global::System.Web.UI.WebControls.CheckBox chkAllULB;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.ImageButton btnExprotExcel;
        protected global::System.Web.UI.HtmlControls.HtmlTable tableReport;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;

        public string strGpId = "";
        public string strFileNm = "";
        public string strChildId = "";
        public string strChldCatg = "";
        public string strCategory = "";
        public string strChildNew = "";
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// Created along with the page, so there is one helper per request. Every SelectDataTable
        /// call in this class goes through it, which is why createDbConnections must run in
        /// Page_Load before LoadULB, LockControls or any click handler queries.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        /// <summary>
        /// On every request this redirects unauthenticated users, opens the database connections
        /// and shows the user name. On the first load only, it also fills the dropdown, locks it
        /// and sets role-based visibility. Postbacks skip that block, so on a postback the
        /// dropdown's items and selection are not refreshed from the database.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so the Session["name"].ToString() calls
                // below are never reached with a null name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // This must run before any query, including those in the button handlers, because
            // ASP.NET raises Page_Load ahead of postback click events.
            objDataTransaction.createDbConnections();
            // The redirect above ensures Session["name"] is set by this point.
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // intTempSlNo is reached through the class name, so it is a static member shared
                // by every request in the application. It is reset to 1 on each first load of this
                // page.
                clsContant.intTempSlNo = 1;
                // LoadULB must come before LockControls, since LockControls looks up the user's
                // ULB among the dropdown items by text.
                LoadULB();
                LockControls();
                // Menu groups dd1 to dd11 are hidden for the BRIVELOR roles only. The other
                // branches leave the markup defaults in place.
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    dd1.Visible = false;
                    dd2.Visible = false;
                    dd3.Visible = false;
                    dd4.Visible = false;
                    dd5.Visible = false;
                    dd6.Visible = false;
                    dd7.Visible = false;
                    dd8.Visible = false;
                    dd9.Visible = false;
                    dd10.Visible = false;
                    dd11.Visible = false;
                }
                else if ((Session["role"].ToString() == "ULB")||(Session["role"].ToString() == "ULBUPHC"))
                {
                   
                }
                else
                {

                }
                // Administrator sees AA45, AA49 and A921, while every other role, the BRIVELOR
                // ones included, sees only AA47 of these eight anchors.
                if (Session["role"].ToString() == "Administrator")
                {
                    AA45.Visible = true;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;

                    AA49.Visible = true;
                    A921.Visible = true;
                    A922.Visible = false;
                    A923.Visible = false;
                }
                else
                {
                    AA45.Visible = false;
                    AA46.Visible = false;
                    AA47.Visible = true;
                    AA48.Visible = false;

                    AA49.Visible = false;
                    A921.Visible = false;
                    A922.Visible = false;
                    A923.Visible = false;
                }


            }
        }
        /// <summary>
        /// Fills ddlULB from ulb_master sorted by name, using ulb_name as each item's text and
        /// ulb_code as its value, then selects the first item. Items are collected in a list and
        /// added with one AddRange call. When the table returns no rows the dropdown is neither
        /// cleared nor changed, so any items from the markup stay. A query failure is logged and
        /// the page carries on.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                // Every column is loaded, but only ulb_name and ulb_code are read below.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<System.Web.UI.WebControls.ListItem> items = new List<System.Web.UI.WebControls.ListItem>();
                if (dt.Rows.Count > 0)
                {
                    // Clearing only after rows are known to exist keeps the existing items when
                    // the query returns nothing.
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(items.ToArray());
                    // Index 0 makes the alphabetically first ULB the default until LockControls
                    // selects the user's own.
                    ddlULB.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                // After logging, the dropdown keeps whatever it held before the failed query.
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Decides whether the user may report on all ULBs or only on one. The names
        /// "Administrator" and "BRIVELOR Administrator" get the all-ULB label and checkbox and keep
        /// the dropdown enabled. Any other name is looked up in ulb_master by ulb_name; on a match,
        /// the matching dropdown item is selected and the dropdown is disabled. When no ULB
        /// matches, the checkbox stays hidden and the dropdown stays enabled.
        /// </summary>
        private void LockControls()
        {
            try
            {
                // The method first resets everything to the restricted state. The early return for
                // administrators and the lookup below then only need to switch on what each case
                // allows.
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                // Only these two exact strings unlock the all-ULB option, and the comparison is
                // case-sensitive.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {

                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;

                    return;
                }
                // The session name is passed through MySqlHelper.EscapeString before it is
                // embedded in the quoted literal, so a quote inside the name cannot end the
                // string.
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dt.Rows.Count > 0)
                {
                    // FindByText matches the trimmed ulb_name exactly against item text. When
                    // LoadULB added no item with that text, ulbname is null and only the disabling
                    // below takes effect.
                    ListItem ulbname = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                    if (ulbname != null)
                    {
                        ddlULB.ClearSelection();
                        ulbname.Selected = true;
                    }
                    // The dropdown is disabled even when no item was found, so a user tied to a
                    // ULB cannot switch to another ULB in the UI.
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }





        /// <summary>
        /// Ends the forms-authentication ticket, clears the three session keys this page reads,
        /// abandons the session and sends the user to the login page. The keys are set to null
        /// before Abandon so that code running later in this same request sees them empty, because
        /// Abandon only takes effect at the end of the request.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                // Abandon ends the ASP.NET session, so the browser's next request starts a new
                // one.
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        /// <summary>
        /// Passing false lets the current request finish its normal lifecycle instead of ending it
        /// at the redirect; the browser still receives the redirect to default.aspx.
        /// </summary>
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Chooses the master rows and hands them to ExportToExcel. The all-ULB branch is taken
        /// only when chkAllULB is both visible and checked, so a user whose checkbox LockControls
        /// hid always gets the single-ULB query. All-ULB rows come back ordered by ulb_code and
        /// then slno. Single-ULB rows are filtered by the selected item's text (ulb_name), not its
        /// value, and ordered by slno. When no rows match, nothing is written and the page simply
        /// renders again.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            string strSql = "";

            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }
             
            dtExelData = objDataTransaction.SelectDataTable(strSql);
            if (dtExelData.Rows.Count > 0)
            {
                ExportToExcel(dtExelData);
            }
            
        }
        /// <summary>
        /// Rearranges a dd/MM/yyyy string by fixed positions: characters 0-1 are the day, 3-4 the
        /// month and 6-9 the year, and the result is yyyy/MM/dd. The separators themselves are
        /// never checked, only the positions. An input shorter than ten characters makes Substring
        /// throw; the exception is logged and the original string is returned unchanged.
        /// </summary>
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }

        }

        /// <summary>
        /// Splits the text on '/' into three parts p0/p1/p2, pads p0 and p1 to two digits and keeps
        /// only the first four characters of p2. It then returns p1/p0/p2, swapping the first two
        /// parts, so an M/d/yyyy value with a trailing time becomes dd/MM/yyyy. Fewer than three
        /// parts, or a third part shorter than four characters, throws inside the try and the
        /// unconverted text is returned. A null argument throws before the try and reaches the
        /// caller.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strNewDateTime.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                // Truncating to four characters drops anything after the year, such as a time of
                // day.
                strDate[2] = strDate[2].Substring(0, 4);
                strNewDateTime = strDate[1] + "/" + strDate[0] + "/" + strDate[2];
                return strNewDateTime;
            }
            catch (Exception)
            {
                return strNewDateTime;
            }
        }
        /// <summary>
        /// Uses the same split, padding and four-character year trimming as LocalDateTime, but
        /// returns p2-p0-p1, so an M/d/yyyy input becomes yyyy-MM-dd. Malformed or null input falls
        /// back in the same way as in LocalDateTime.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strNewDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strNewDateTime.Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strNewDateTime =  strDate[2] + "-" + strDate[0] + "-" + strDate[1];
                return strNewDateTime;
            }
            catch (Exception)
            {
                return strNewDateTime;
            }
        }
        /// <summary>
        /// Runs the same master query as btnExprotExcel_Click, with the same rule that the checkbox
        /// counts only when visible. The rows go to ExportToHtmlTable, which adds them to
        /// tableReport on the page. When there are no rows, not even a header row is added.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable dtExelData = null;
            string strSql = "";

            if (chkAllULB.Visible && chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            dtExelData = objDataTransaction.SelectDataTable(strSql);
            if (dtExelData.Rows.Count > 0)
            {
                ExportToHtmlTable(dtExelData);
            }
        }



        /// <summary>
        /// Builds one worksheet with a merged title row, a 17-column header row and one row per
        /// master record, then streams it as the response. For each record it runs a grouped detail
        /// query, adds the summed daily processed quantity to the stored till-date quantity, and
        /// derives the completion percentage and its colour band. Most source values are read by
        /// column position, so the master table's column order is a precondition. Any exception is
        /// logged and is not rethrown.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData)
        {
            try
            {
                using (ExcelPackage excel = new ExcelPackage())
                {
                    // The workbook lives only in memory until GetAsByteArray serialises it below.
                    ExcelWorksheet worksheet = excel.Workbook.Worksheets.Add("Legacy Waste - Progress Report");
                    int rowIndex = 1;
                    int colIndex = 1;
                    // Only columns 1 to 12 get explicit widths; columns 13 to 17 keep the sheet's
                    // default width.
                    worksheet.Column(1).Width = 40;
                    worksheet.Column(2).Width = 40;
                    worksheet.Column(3).Width = 13;
                    worksheet.Column(4).Width = 18;
                    worksheet.Column(5).Width = 18;
                    worksheet.Column(6).Width = 18;
                    worksheet.Column(7).Width = 18;
                    worksheet.Column(8).Width = 40;
                    worksheet.Column(9).Width = 15;
                    worksheet.Column(10).Width = 15; 
                    worksheet.Column(11).Width = 15;
                    worksheet.Column(12).Width = 15;
                    if (dtExelData.Rows.Count > 0)
                    {
                        worksheet.Cells[rowIndex, colIndex].Value = "Scale Up Plan - Legacy Waste - Progress Report";
                        // The title is merged across columns 1 to 17, the same span as the header
                        // and data rows below.
                        using (var range = worksheet.Cells[rowIndex, colIndex, rowIndex, 17])
                        {
                            range.Style.Font.Bold = true;
                            range.Merge = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184, 204, 228));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(Color.Black);
                            range.Style.Border.Left.Color.SetColor(Color.Black);
                            range.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        // Row 2 holds the 17 header labels, in the same column order that each
                        // record's cells are filled.
                        rowIndex = rowIndex + 1;
                        worksheet.Cells[rowIndex, 1].Value = "Name of ULB";
                        worksheet.Cells[rowIndex, 2].Value = "Name of Dumpsite";
                        worksheet.Cells[rowIndex, 3].Value = "Name of the Agency";
                        worksheet.Cells[rowIndex, 4].Value = "Area of Dumpsite (in Acre)";
                        worksheet.Cells[rowIndex, 5].Value = "Tendered Quantity (in MT)";
                        worksheet.Cells[rowIndex, 6].Value = "Daily Processing Target (in MT)";
                        worksheet.Cells[rowIndex, 7].Value = "Quantity Processed till date (in MT)";
                        worksheet.Cells[rowIndex, 8].Value = "% of Quantity Processed till date (in MT)";
                        worksheet.Cells[rowIndex, 9].Value = "Target for Weekly RDF Disposal";
                        worksheet.Cells[rowIndex, 10].Value = "Target Date of completion as per Tender";
                        worksheet.Cells[rowIndex, 11].Value = "Target Date of completion as extended";
                        worksheet.Cells[rowIndex, 12].Value = "Actual Date of completion";
                        worksheet.Cells[rowIndex, 13].Value = "Total Inert Disposed (in MT)";
                        worksheet.Cells[rowIndex, 14].Value = "Total Good Earth Disposed (in MT)";
                        worksheet.Cells[rowIndex, 15].Value = "Total RDF Disposed (in MT)";
                        worksheet.Cells[rowIndex, 16].Value = "Total moisture content (in MT)";
                        worksheet.Cells[rowIndex, 17].Value = "Total Disposed (in MT)";
                       

                        using (var range = worksheet.Cells[rowIndex, 1, rowIndex, 17])
                        {
                            range.Style.Font.Bold = true;
                            range.Style.WrapText = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(Color.Black);
                            range.Style.Border.Left.Color.SetColor(Color.Black);
                            range.Style.Border.Right.Color.SetColor(Color.Black);
                        }
                        rowIndex = rowIndex + 1;
                        // start records the first data row (row 3), so the border block after the
                        // loop covers exactly the data rows.
                        int start = rowIndex ;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            // All totals are reset for each record, so one dumpsite's sums never
                            // carry into the next row.
                            double dblqntyprocdtilldt = 0;
                            double dbldailyqntyprocessed = 0;
                            double dbldailyqntyestimgprcssd = 0;
                            double dblestmqntytobeprocessed = 0;
                            double dbldailyqntyRDF = 0;
                            double dbldailyqntyMoisture = 0;
                            double dbldailyqntyInert = 0;
                            double dbldailyqntyGoodEarth = 0;
                            double dblDisposeTotal = 0;
                            // A DBNull till-date quantity counts as 0.
                            if (dtExelData.Rows[i]["qntyprocdtilldt"] != System.DBNull.Value)
                            {
                                dblqntyprocdtilldt = double.Parse(dtExelData.Rows[i]["qntyprocdtilldt"].ToString());
                            }
                            // Columns 2 and 3 of the master row hold the ULB and dumpsite names
                            // that key the detail table. Grouping by dumpsite_name under this
                            // filter yields at most one row, and none when the dumpsite has no
                            // detail rows, in which case every daily total stays 0. Result
                            // positions 1 to 6 are the six SUM columns, in the order they are
                            // selected.
                            DataTable dtDailyTotal = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf),sum(qnty_disposd_ontheday_moisture),sum(qnty_disposd_ontheday_total) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][3].ToString()) + "' group by dumpsite_name");
                            if (dtDailyTotal.Rows.Count > 0)
                            {
                                // In MySQL, SUM over values that are all NULL returns NULL, so
                                // each total is checked for DBNull and left at 0 in that case.
                                if (dtDailyTotal.Rows[0][1] != System.DBNull.Value)
                                {
                                    dbldailyqntyprocessed = double.Parse(dtDailyTotal.Rows[0][1].ToString());
                                }
                                if (dtDailyTotal.Rows[0][2] != System.DBNull.Value)
                                {
                                    dbldailyqntyInert = double.Parse(dtDailyTotal.Rows[0][2].ToString());
                                }
                                if (dtDailyTotal.Rows[0][3] != System.DBNull.Value)
                                {
                                    dbldailyqntyGoodEarth = double.Parse(dtDailyTotal.Rows[0][3].ToString());
                                }
                                if (dtDailyTotal.Rows[0][4] != System.DBNull.Value)
                                {
                                    dbldailyqntyRDF = double.Parse(dtDailyTotal.Rows[0][4].ToString());
                                }
                                if (dtDailyTotal.Rows[0][5] != System.DBNull.Value)
                                {
                                    dbldailyqntyMoisture = double.Parse(dtDailyTotal.Rows[0][5].ToString());
                                }
                                if (dtDailyTotal.Rows[0][6] != System.DBNull.Value)
                                {
                                    dblDisposeTotal = double.Parse(dtDailyTotal.Rows[0][6].ToString());
                                }
                            }
                            if (dtExelData.Rows[i]["estm_qnty_tobe_processed"] != System.DBNull.Value)
                            {
                                dblestmqntytobeprocessed = double.Parse(dtExelData.Rows[i]["estm_qnty_tobe_processed"].ToString());
                            }
                            // Percentage = (stored till-date quantity + summed daily processed
                            // quantity) / estimated quantity × 100. For example, 1000 stored, 500
                            // from daily rows and 2000 estimated give 1500 / 2000 × 100 = 75,
                            // which is written as "75%" and banded red below.
                            dbldailyqntyestimgprcssd = (dblqntyprocdtilldt + dbldailyqntyprocessed) / dblestmqntytobeprocessed * 100;
                            // Values are rounded to two decimals only when positive; for example,
                            // 33.3333 becomes 33.33.
                            if (dbldailyqntyestimgprcssd > 0)
                            {
                                dbldailyqntyestimgprcssd = Math.Round(dbldailyqntyestimgprcssd, 2);
                            }
                            
                            // Column 7 holds the combined processed quantity as a number. Column 8
                            // holds the percentage as text with a "%" suffix, so spreadsheet apps
                            // treat it as a string, not a number.
                            worksheet.Cells[rowIndex, 7].Value = (dblqntyprocdtilldt + dbldailyqntyprocessed);
                            worksheet.Cells[rowIndex, 8].Value = dbldailyqntyestimgprcssd.ToString() + "%";

                            // Columns 13 to 17 take the detail totals directly, which are 0 when
                            // the dumpsite has no detail rows.
                            worksheet.Cells[rowIndex, 13].Value = dbldailyqntyInert;
                            worksheet.Cells[rowIndex, 14].Value = dbldailyqntyGoodEarth;
                            worksheet.Cells[rowIndex, 15].Value = dbldailyqntyRDF;
                            worksheet.Cells[rowIndex, 16].Value = dbldailyqntyMoisture;
                            worksheet.Cells[rowIndex, 17].Value = dblDisposeTotal;

                            // Maps source column positions onto sheet columns. Positions 2 and 3
                            // go to columns 1 and 2, 39 to 3, 5 to 4, 40 to 5, 41 to 6, 43 to 9,
                            // and 44, 45 and 47 to 10, 11 and 12. Every other position is skipped.
                            // The loop stops before Columns.Count - 2, so a position is written
                            // only when it is below that bound, and null cells are left blank.
                            for (int j = 2; j < dtExelData.Columns.Count-2; j++)
                            {
                                if (j == 2)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 1].Value = dtExelData.Rows[i][j].ToString();
                                    }

                                }
                                else if (j == 3)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 2].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else if (j == 39)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 3].Value = dtExelData.Rows[i][j].ToString();
                                    }
                                }
                                else if (j == 5)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        // Numeric columns are parsed with double.Parse on their
                                        // text form, which follows the current culture, so each
                                        // cell holds a real number. A value that is not numeric
                                        // throws and ends the whole export through the outer
                                        // catch.
                                        worksheet.Cells[rowIndex, 4].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 40)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 5].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 41)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 6].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 43)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 9].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 44)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        // Date columns go through clsContant.convertDate2 and are
                                        // stored as whatever that call returns.
                                        worksheet.Cells[rowIndex, 10].Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 45)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 11].Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                                else if (j == 47)
                                {
                                    if (dtExelData.Rows[i][j] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[rowIndex, 12].Value = clsContant.convertDate2(dtExelData.Rows[i][j].ToString());
                                    }
                                }
                               
                            }
                            // Above 99 is green, 80 to 99 inclusive is yellow and below 80 is red;
                            // a value such as 99.5 therefore falls in green. The fill is applied
                            // to column 7, the processed-quantity cell, whereas the HTML view
                            // colours the percentage cell.
                            if (dbldailyqntyestimgprcssd > 99)
                            {
                                // The range is the single cell in column 7 of the current row.
                                using (var range = worksheet.Cells[rowIndex, 7, rowIndex, 7])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(102, 255, 102));
                                }
                            }
                            else if ((dbldailyqntyestimgprcssd >= 80) && (dbldailyqntyestimgprcssd <= 99))
                            {
                                using (var range = worksheet.Cells[rowIndex, 7, rowIndex, 7])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 255, 51));
                                }
                            }
                            else if (dbldailyqntyestimgprcssd < 80)
                            {
                                using (var range = worksheet.Cells[rowIndex, 7, rowIndex, 7])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 153, 153));
                                }
                            }
                            // Advancing only after the styling keeps every cell of one record on
                            // the same row.
                            rowIndex = rowIndex + 1;

                        }
                        // Applies borders, wrapping and centring to rows start through rowIndex -
                        // 1. That is the last data row, because rowIndex was advanced past it at
                        // the end of the loop.
                        using (var range = worksheet.Cells[start, 1, rowIndex-1, 17])
                        {
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(Color.Black);
                            range.Style.Border.Left.Color.SetColor(Color.Black);
                            range.Style.Border.Right.Color.SetColor(Color.Black);

                            range.Style.WrapText = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                        }
                    }
                    // Calibri 11 is applied to the title, header and data rows, and also to the
                    // empty row just after them, since rowIndex already points past the last
                    // record.
                    var cells = worksheet.Cells[1, 1, rowIndex, 17];
                    var font = cells.Style.Font;
                    font.SetFromFont(new Font("Calibri", 11));

                    // Sheet protection is left off, so the downloaded workbook can be edited.
                    worksheet.Protection.IsProtected = false;
                    worksheet.Protection.AllowSelectLockedCells = false;

                    // After the file is written the page's own output is suppressed, so no page
                    // markup is appended to the spreadsheet.
                    Response.Clear();
                    // The file name follows the same visible-and-checked rule as the query, so it
                    // names either all ULBs or the selected ULB's text.
                    if (chkAllULB.Visible && chkAllULB.Checked)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=\"All ULB_Scalup Plan-Legacy Waste-Progress Report.xlsx\"");
                    }
                    else
                    {
                        // The selected ULB name goes into the quoted file name, so a name
                        // containing spaces or commas is kept whole.
                        Response.AddHeader("content-disposition", "attachment;  filename=\"" + ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Progress Report.xlsx\"");
                    }
                    // This content type marks the response body as an .xlsx workbook.
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excel.GetAsByteArray());
                    Response.Flush();
                    Response.SuppressContent = true;
                    // CompleteRequest skips the remaining pipeline events without the thread abort
                    // that Response.End raises, so a normal finish does not reach the catch below.
                    Context.ApplicationInstance.CompleteRequest();
                }
               
            }
            catch (Exception ex)
            {

                // The exception is logged against this page and not rethrown.
                clsLogWriter.writeEx(ex, this);
            }



        }
        /// <summary>
        /// Appends a 17-cell header row and one row per master record to tableReport, using the
        /// same detail query and percentage rule as ExportToExcel. Every source column gets a cell,
        /// or an empty one when the value is null, so every row keeps 17 cells aligned with the
        /// header. Unlike the sheet, area, tendered quantity and daily target are shown as raw
        /// text, and the colour band goes on the percentage cell. Exceptions are logged, and any
        /// rows already added remain.
        /// </summary>
        public void ExportToHtmlTable(DataTable dtExelData)
        {
            try
            {
                // The header row is added only when at least one record exists.
                if (dtExelData.Rows.Count > 0)
                {
                    // Header labels are set through InnerText, so they are HTML-encoded when the
                    // page renders.
                    HtmlTableRow row = new HtmlTableRow();
                    HtmlTableCell c1 = new HtmlTableCell();
                    c1.InnerText = "Name of ULB";
                    HtmlTableCell c2 = new HtmlTableCell();
                    c2.InnerText = "Name of Dumpsite";
                    HtmlTableCell c3 = new HtmlTableCell();
                    c3.InnerText = "Name of the Agency";
                    HtmlTableCell c4 = new HtmlTableCell();
                    c4.InnerText = "Area of Dumpsite (in Acre)";
                    HtmlTableCell c5 = new HtmlTableCell();
                    c5.InnerText = "Tendered Quantity (in MT)";
                    HtmlTableCell c6 = new HtmlTableCell();
                    c6.InnerText = "Daily Processing Target (in MT)";
                    HtmlTableCell c7 = new HtmlTableCell();
                    c7.InnerText = "Quantity Processed till date (in MT)";
                    HtmlTableCell c8 = new HtmlTableCell();
                    c8.InnerText = "% of Quantity Processed till date (in MT)";
                    HtmlTableCell c9 = new HtmlTableCell();
                    c9.InnerText = "Target for Weekly RDF Disposal";
                    HtmlTableCell c10 = new HtmlTableCell();
                    c10.InnerText = "Target Date of completion as per Tender";
                    HtmlTableCell c11 = new HtmlTableCell();
                    c11.InnerText = "Target Date of completion as extended";
                    HtmlTableCell c12 = new HtmlTableCell();
                    c12.InnerText = "Actual Date of completion";
                    HtmlTableCell c13 = new HtmlTableCell();
                    c13.InnerText = "Total Inert Disposed (in MT)";
                    HtmlTableCell c14 = new HtmlTableCell();
                    c14.InnerText = "Total Good Earth Disposed (in MT)";
                    HtmlTableCell c15 = new HtmlTableCell();
                    c15.InnerText = "Total RDF Disposed (in MT)";
                    HtmlTableCell c16 = new HtmlTableCell();
                    c16.InnerText = "Total moisture content (in MT)";
                    HtmlTableCell c17 = new HtmlTableCell();
                    c17.InnerText = "Total Disposed (in MT)";
                    row.Cells.Add(c1);
                    row.Cells.Add(c2);
                    row.Cells.Add(c3);
                    row.Cells.Add(c4);
                    row.Cells.Add(c5);
                    row.Cells.Add(c6);
                    row.Cells.Add(c7);
                    row.Cells.Add(c8);
                    row.Cells.Add(c9);
                    row.Cells.Add(c10);
                    row.Cells.Add(c11);
                    row.Cells.Add(c12);
                    row.Cells.Add(c13);
                    row.Cells.Add(c14);
                    row.Cells.Add(c15);
                    row.Cells.Add(c16);
                    row.Cells.Add(c17);
                    // The header row is added before any data row, so it stays first in
                    // tableReport.
                    tableReport.Rows.Add(row);

                    for (int i = 0; i < dtExelData.Rows.Count; i++)
                    {
                        double dblqntyprocdtilldt = 0;
                        double dbldailyqntyprocessed = 0;
                        double dbldailyqntyestimgprcssd = 0;
                        double dblestmqntytobeprocessed = 0;
                        double dbldailyqntyRDF = 0;
                        double dbldailyqntyMoisture = 0;
                        double dbldailyqntyInert = 0;
                        double dbldailyqntyGoodEarth = 0;
                        double dblDisposeTotal = 0;
                        if (dtExelData.Rows[i]["qntyprocdtilldt"] != System.DBNull.Value)
                        {
                            dblqntyprocdtilldt = double.Parse(dtExelData.Rows[i]["qntyprocdtilldt"].ToString());
                        }
                        // This is the same grouped detail query as in the workbook path, keyed by
                        // master columns 2 and 3; each total stays 0 when it is missing or NULL.
                        DataTable dtDailyTotal = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf),sum(qnty_disposd_ontheday_moisture),sum(qnty_disposd_ontheday_total) from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][3].ToString()) + "' group by dumpsite_name");
                        if (dtDailyTotal.Rows.Count > 0)
                        {
                            if (dtDailyTotal.Rows[0][1] != System.DBNull.Value)
                            {
                                dbldailyqntyprocessed = double.Parse(dtDailyTotal.Rows[0][1].ToString());
                            }
                            if (dtDailyTotal.Rows[0][2] != System.DBNull.Value)
                            {
                                dbldailyqntyInert = double.Parse(dtDailyTotal.Rows[0][2].ToString());
                            }
                            if (dtDailyTotal.Rows[0][3] != System.DBNull.Value)
                            {
                                dbldailyqntyGoodEarth = double.Parse(dtDailyTotal.Rows[0][3].ToString());
                            }
                            if (dtDailyTotal.Rows[0][4] != System.DBNull.Value)
                            {
                                dbldailyqntyRDF = double.Parse(dtDailyTotal.Rows[0][4].ToString());
                            }
                            if (dtDailyTotal.Rows[0][5] != System.DBNull.Value)
                            {
                                dbldailyqntyMoisture = double.Parse(dtDailyTotal.Rows[0][5].ToString());
                            }
                            if (dtDailyTotal.Rows[0][6] != System.DBNull.Value)
                            {
                                dblDisposeTotal = double.Parse(dtDailyTotal.Rows[0][6].ToString());
                            }
                        }
                        // The stored till-date quantity is overwritten with the combined total, so
                        // both the processed cell and the percentage below use it; for example,
                        // 1000 stored plus 500 daily becomes 1500.
                        dblqntyprocdtilldt = dblqntyprocdtilldt + dbldailyqntyprocessed;
                       
                        if (dtExelData.Rows[i]["estm_qnty_tobe_processed"] != System.DBNull.Value)
                        {
                            dblestmqntytobeprocessed = double.Parse(dtExelData.Rows[i]["estm_qnty_tobe_processed"].ToString());
                        }
                        // The result matches the sheet's formula, since dblqntyprocdtilldt already
                        // includes the daily sum; 1500 / 2000 × 100 gives 75.
                        dbldailyqntyestimgprcssd = (dblqntyprocdtilldt / dblestmqntytobeprocessed) * 100;
                        if (dbldailyqntyestimgprcssd > 0)
                        {
                            dbldailyqntyestimgprcssd = Math.Round(dbldailyqntyestimgprcssd, 2);
                        }

                        // One new row per record, built left to right in header order.
                        HtmlTableRow rowx = new HtmlTableRow();
                        // Each source value gets its own cell, or an empty placeholder when it is
                        // DBNull, so later values stay under the right header.
                        if (dtExelData.Rows[i][2] != System.DBNull.Value)
                        {
                            HtmlTableCell cx1 = new HtmlTableCell();
                            cx1.InnerText = dtExelData.Rows[i][2].ToString();
                            rowx.Cells.Add(cx1);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][3] != System.DBNull.Value)
                        {
                            HtmlTableCell cx2 = new HtmlTableCell();
                            cx2.InnerText = dtExelData.Rows[i][3].ToString();
                            rowx.Cells.Add(cx2);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][39] != System.DBNull.Value)
                        {
                            HtmlTableCell cx3 = new HtmlTableCell();
                            cx3.InnerText = dtExelData.Rows[i][39].ToString();
                            rowx.Cells.Add(cx3);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][5] != System.DBNull.Value)
                        {
                            HtmlTableCell cx4 = new HtmlTableCell();
                            cx4.InnerText = dtExelData.Rows[i][5].ToString();
                            rowx.Cells.Add(cx4);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][40] != System.DBNull.Value)
                        {
                            HtmlTableCell cx5 = new HtmlTableCell();
                            cx5.InnerText = dtExelData.Rows[i][40].ToString();
                            // Tendered quantity, daily target and processed quantity are shown in
                            // bold through inline CSS.
                            cx5.Style.Add("font-weight", "bold");
                            rowx.Cells.Add(cx5);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][41] != System.DBNull.Value)
                        {
                            HtmlTableCell cx6 = new HtmlTableCell();
                            cx6.InnerText = dtExelData.Rows[i][41].ToString();
                            cx6.Style.Add("font-weight", "bold");
                            rowx.Cells.Add(cx6);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        HtmlTableCell cx7 = new HtmlTableCell();
                        // This is the combined till-date quantity, not the stored value alone.
                        cx7.InnerText = (dblqntyprocdtilldt).ToString();
                        cx7.Style.Add("font-weight", "bold");
                        rowx.Cells.Add(cx7);

                        HtmlTableCell cx8 = new HtmlTableCell();
                       
                            cx8.InnerText = dbldailyqntyestimgprcssd.ToString() + "%";
					
                        // The thresholds are the same as in the sheet: above 99 green, 80 to 99
                        // yellow, below 80 red. They are set as inline CSS colour names on the
                        // percentage cell.
                        if (dbldailyqntyestimgprcssd > 99)
                        {
                            cx8.Style.Add("background-color", "Green");
                            cx8.Style.Add("font-weight", "bold");
                        }
                        else if ((dbldailyqntyestimgprcssd >= 80) && (dbldailyqntyestimgprcssd <= 99))
                        {
                            cx8.Style.Add("background-color", "Yellow");
                            cx8.Style.Add("font-weight", "bold");
                        }
                        else if (dbldailyqntyestimgprcssd < 80)
                        {
                            cx8.Style.Add("background-color", "Red");
                            cx8.Style.Add("font-weight", "bold");
                        }
                        rowx.Cells.Add(cx8);

                        if (dtExelData.Rows[i][43] != System.DBNull.Value)
                        {
                            HtmlTableCell cx9 = new HtmlTableCell();
                            // Parsing and then printing normalises the number's text; for example,
                            // "12.50" is shown as "12.5".
                            cx9.InnerText = double.Parse(dtExelData.Rows[i][43].ToString()).ToString();
                            rowx.Cells.Add(cx9);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][44] != System.DBNull.Value)
                        {
                            HtmlTableCell cx10 = new HtmlTableCell();
                            // Dates go through clsContant.convertDate2, as in the workbook, so
                            // both outputs show the same text.
                            cx10.InnerText = clsContant.convertDate2(dtExelData.Rows[i][44].ToString());
                            rowx.Cells.Add(cx10);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][45] != System.DBNull.Value)
                        {
                            HtmlTableCell cx11 = new HtmlTableCell();
                            cx11.InnerText = clsContant.convertDate2(dtExelData.Rows[i][45].ToString());
                            rowx.Cells.Add(cx11);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[i][47] != System.DBNull.Value)
                        {
                            HtmlTableCell cx12 = new HtmlTableCell();
                            cx12.InnerText = clsContant.convertDate2(dtExelData.Rows[i][47].ToString());
                            rowx.Cells.Add(cx12);
                        }
                        else { rowx.Cells.Add(new HtmlTableCell()); }
                        // Detail totals are printed with double.ToString and show 0 when the
                        // dumpsite has no detail rows.
                        HtmlTableCell cx13 = new HtmlTableCell();
                        cx13.InnerText = dbldailyqntyInert.ToString();
                        rowx.Cells.Add(cx13);
                        HtmlTableCell cx14 = new HtmlTableCell();
                        cx14.InnerText = dbldailyqntyGoodEarth.ToString();
                        rowx.Cells.Add(cx14);
                        HtmlTableCell cx15 = new HtmlTableCell();
                        cx15.InnerText = dbldailyqntyRDF.ToString();
                        rowx.Cells.Add(cx15);
                        HtmlTableCell cx16 = new HtmlTableCell();
                        cx16.InnerText = dbldailyqntyMoisture.ToString();
                        rowx.Cells.Add(cx16);
                        HtmlTableCell cx17 = new HtmlTableCell();
                        cx17.InnerText = dblDisposeTotal.ToString();
                        rowx.Cells.Add(cx17);
                        
                        
                        // The row is added to tableReport only after all 17 of its cells are in
                        // place.
                        tableReport.Rows.Add(rowx);
                    }
                               
                }

            }
            catch (Exception ex)
            {

                // The exception is only logged; rows added before the failure stay in tableReport
                // and are rendered.
                clsLogWriter.writeEx(ex, this);
            }



        }
        /// <summary>
        /// Looks up the master row for one ULB and dumpsite and returns the given quantity as a
        /// percentage of estm_qnty_tobe_processed_perday. For example, 50 with a per-day estimate
        /// of 200 gives 50 / 200 × 100 = 25. Only the first matching row counts, and with no
        /// matching row the result is 0. A query or parse failure is logged and the value so far,
        /// 0, is returned.
        /// </summary>
        private double CalculatePercentage(string strULB, string strDumpsiteNm, double dbldailyprocqnty)
        {
            double dblEstmTnPerDay = 0;
            double dblPercntdata = 0;
            try
            {

                // Both names are escaped before they are embedded in the quoted literals.
                DataTable dt = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(strULB) + "' and dumpsite_name='" + MySqlHelper.EscapeString(strDumpsiteNm) + "'");
                if (dt.Rows.Count > 0)
                {
                    // The per-day estimate is trimmed and parsed with double.Parse. A DBNull value
                    // becomes an empty string and throws, so the method falls back to 0.
                    dblEstmTnPerDay = double.Parse(dt.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim());
                    dblPercntdata = ((dbldailyprocqnty / dblEstmTnPerDay) * 100);

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // The result is 0 unless a row was found and the division completed.
            return dblPercntdata;
        }
        protected void setCalculation(object sender, EventArgs e)
        {

        }

    }
}
