/*
 * Serves a logged-in page where a user picks a ULB from ulb_master and produces two reports from
 * MySQL tables through objDataTransaction. btnShow_Click fills the tableReport HTML table with one
 * row per dumpsite from scaleup_plan_legacywst_master, adding totals summed from
 * scaleup_plan_legacywst_dtl. btnExprotExcel_Click streams an .xlsx workbook built with
 * OfficeOpenXml, which groups freshwasteplant_tartet_achivement rows into plant blocks headed by
 * freshwaste_plantmaster details. On the first request Page_Load fills the ULB list, then
 * LockControls either offers the all-ULB checkbox or pins the list to the ULB matching the session
 * name. Both report handlers read chkAllULB and ddlULB to choose an all-ULB query or a query
 * filtered by ULB name, passing text through EscapeSqlValue first.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MySql.Data.MySqlClient;
using OfficeOpenXml;

namespace sybevan
{


    /// <summary>
    /// Code-behind for the page. Every query in it goes through the objDataTransaction field, and
    /// every handler relies on Page_Load having run first on the same request.
    /// </summary>
    public class freshwaste_reportplant : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        public string strCurVaccin = "", strCurCode = "";
        private int intFlag = 0;

        /// <summary>
        /// ASP.NET assigns each protected field below to the markup control with the same ID, so
        /// renaming a field without renaming its control leaves that field null at run time.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager_1;
        protected HtmlGenericControl Span1;
        protected HtmlGenericControl Span2;
        protected Label lblUser;
        protected LinkButton linkLogout;
        protected HtmlAnchor A17;
        protected HtmlAnchor A38;
        protected HtmlAnchor A39;
        protected HtmlAnchor A48;
        protected HtmlGenericControl dd91;
        protected HtmlGenericControl dd92;
        protected HtmlGenericControl Li45;
        protected HtmlAnchor A3001;
        protected HtmlAnchor A3003;
        protected HtmlGenericControl Li1;
        protected HtmlAnchor A555;
        protected HtmlAnchor A556;
        protected HtmlAnchor A557;
        protected HtmlAnchor A558;
        protected HtmlAnchor A559;
        protected HtmlAnchor A560;
        protected HtmlAnchor A561;
        protected HtmlAnchor A562;
        protected HtmlAnchor A563;
        protected HtmlAnchor A564;
        protected HtmlAnchor A565;
        protected HtmlAnchor A566;
        protected HtmlAnchor A567;
        protected HtmlAnchor A568;
        protected HtmlAnchor A569;
        protected HtmlAnchor A570;
        protected HtmlAnchor A571;
        protected HtmlAnchor A572;
        protected HtmlAnchor A573;
        protected HtmlAnchor A574;
        protected HtmlAnchor A575;
        protected HtmlAnchor A576;
        protected HtmlAnchor A577;
        protected HtmlAnchor A578;
        protected HtmlGenericControl dd1;
        protected HtmlAnchor A1;
        protected HtmlAnchor A102;
        protected HtmlAnchor A14;
        protected HtmlGenericControl dd2;
        protected HtmlAnchor A2;
        protected HtmlAnchor A19;
        protected HtmlAnchor A7;
        protected HtmlGenericControl dd3;
        protected HtmlAnchor A5;
        protected HtmlAnchor A20;
        protected HtmlAnchor A8;
        protected HtmlGenericControl dd4;
        protected HtmlAnchor A3;
        protected HtmlAnchor A21;
        protected HtmlAnchor A10;
        protected HtmlGenericControl dd5;
        protected HtmlAnchor A4;
        protected HtmlAnchor A22;
        protected HtmlAnchor A11;
        protected HtmlGenericControl dd6;
        protected HtmlAnchor A6;
        protected HtmlAnchor A23;
        protected HtmlAnchor A13;
        protected HtmlGenericControl dd7;
        protected HtmlAnchor A9;
        protected HtmlAnchor A24;
        protected HtmlAnchor A15;
        protected HtmlGenericControl dd8;
        protected HtmlAnchor A12;
        protected HtmlAnchor A25;
        protected HtmlAnchor A16;
        protected HtmlGenericControl dd9;
        protected HtmlAnchor A18;
        protected HtmlAnchor A26;
        protected HtmlAnchor A27;
        protected HtmlGenericControl dd10;
        protected HtmlAnchor A28;
        protected HtmlAnchor A29;
        protected HtmlAnchor A30;
        protected HtmlGenericControl dd11;
        protected HtmlAnchor AA31;
        protected HtmlAnchor AA32;
        protected HtmlAnchor AB51;
        protected HtmlAnchor AB52;
        protected HtmlAnchor AA33;
        protected HtmlAnchor AA34;
        protected HtmlAnchor AA35;
        protected HtmlAnchor AA36;
        protected HtmlAnchor AA37;
        protected HtmlAnchor AA38;
        protected HtmlAnchor AA39;
        protected HtmlAnchor AA40;
        protected HtmlAnchor AA41;
        protected HtmlAnchor AA99;
        protected HtmlAnchor AA42;
        protected HtmlAnchor AA43;
        protected HtmlAnchor AB53;
        protected HtmlGenericControl dd12;
        protected HtmlAnchor AA45;
        protected HtmlAnchor AA46;
        protected HtmlAnchor AA47;
        protected HtmlAnchor AA48;
        protected HtmlAnchor AA49;
        protected HtmlAnchor A921;
        protected HtmlAnchor A922;
        protected HtmlAnchor A923;
        protected HtmlGenericControl Li4;
        protected HtmlAnchor A1200;
        protected HtmlAnchor A1201;
        protected HtmlAnchor A1202;
        protected HtmlAnchor A1203;
        protected HtmlAnchor A1205;
        protected HtmlAnchor A1204;
        protected HtmlAnchor A1206;
        /// <summary>
        /// ddlULB shows ULB names as item text and holds ulb_code as item value; every report query
        /// here filters on the selected item's text, not its value.
        /// </summary>
        protected DropDownList ddlULB;
        protected Label lblAllULB;
        /// <summary>
        /// Both report handlers require this checkbox to be visible as well as checked, so hiding
        /// it in LockControls is enough to keep the all-ULB queries off for that user.
        /// </summary>
        protected CheckBox chkAllULB;
        protected Button btnShow;
        protected ImageButton btnExprotExcel;
        /// <summary>
        /// Receives the header row and the dumpsite rows built by ExportToHtmlTable.
        /// </summary>
        protected HtmlTable tableReport;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        protected HtmlInputHidden Hidden3;
        protected HtmlInputHidden Hidden4;

        /// <summary>
        /// Runs on every request before the button handlers. It checks the session, opens the
        /// database connections, and only on the first request fills and locks the ULB list and
        /// sets menu visibility by role.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Redirect with true ends the request here, so the lines below, which read
                // Session["name"], do not run for a request without a login.
                Response.Redirect("~/Account/Login.aspx", true);

            }
            // Called on every request, postbacks included, because the click handlers query
            // through the same object after Page_Load returns.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();


            // The list load, locking and menu settings happen only on the first request. Calling
            // LoadULB again on a postback would clear the items and select index 0, losing the
            // user's choice before the click handler reads it.
            if (!IsPostBack)
            {

                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, which searches the items LoadULB adds for
                // the user's ULB by text.
                LoadULB();
                LockControls();

                // Administrator keeps every menu group. The two BRIVELOR roles lose dd1 to dd11,
                // and any other role falls through this chain, leaving the groups as the markup
                // declares them.
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // Only dd1 to dd11 are hidden here; dd12 and the groups after it stay as
                    // declared.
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


                // Administrator sees AA45, AA49 and A921; every other role, BRIVELOR included,
                // sees only AA47.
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

        // Escape a text value before it is placed inside a quoted SQL literal
        private static string EscapeSqlValue(string value)
        {
            // A null value becomes an empty string, so the caller's surrounding quotes produce the
            // literal ''. Otherwise MySqlHelper.EscapeString escapes quote and backslash
            // characters, so the value cannot close the literal early.
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Fills ddlULB from ulb_master in ulb_name order, with the name as text and ulb_code as
        /// value, then selects the first name. If the query returns no rows, the existing items are
        /// left untouched.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                // Items are gathered into a list and added in one AddRange call after the old
                // items are cleared.
                List<ListItem> lstItem = new List<ListItem>();
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtbl.Rows.Count; ++i)
                    {
                        lstItem.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstItem.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown, so Page_Load goes on into LockControls
                // with whatever items the list then holds.
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Decides whether the user may choose any ULB. The list is first enabled and the all-ULB
        /// controls hidden. The session name then decides: the two administrator names show the
        /// checkbox, and any other name is looked up in ulb_master to pin the list.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                if ((Session["name"].ToString() == "Administrator") || (Session["name"].ToString() == "BRIVELOR Administrator"))
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    // The session name is trimmed and escaped before the lookup. When no ULB has
                    // that name, the list stays enabled on its current selection and the all-ULB
                    // checkbox stays hidden.
                    DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(Session["name"].ToString().Trim()) + "'");
                    if (dtULB.Rows.Count > 0)
                    {
                        // The match is on item text, so it depends on LoadULB having already
                        // filled the list.
                        ListItem liULB = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                        if (liULB != null)
                        {
                            // ClearSelection comes first because LoadULB has already selected
                            // index 0, and a DropDownList cannot render with two items selected.
                            ddlULB.ClearSelection();
                            liULB.Selected = true;
                        }
                        // The list is disabled whenever the name matched a ulb_master row, even
                        // when no list item had that text.
                        ddlULB.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }


        /// <summary>
        /// Signs the user out of forms authentication, clears the three session keys, abandons the
        /// session and sends the browser to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
                // The keys are cleared explicitly because Abandon takes effect only when the
                // request ends; until then the rest of this request still sees the old values.
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// The initializer runs when the page object is created, before Page_Load, so the object
        /// exists for createDbConnections wherever the field is declared. Each request gets its own
        /// page and so its own object.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        // Previous Page

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the rest of the page lifecycle run before the redirect
                // reaches the browser, unlike the redirects that pass true.
                Response.Redirect("~/default.aspx", false);

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }




        /// <summary>
        /// Chooses the rows for the workbook. When the all-ULB checkbox is visible and checked, it
        /// takes every plant's target and achievement rows; otherwise it takes only the rows whose
        /// plant belongs to the selected ULB. Both queries sort by slno_plantno first, which
        /// ExportToExcel needs to group rows into one block per plant.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtbl = null;

            string str = "";

            if ((chkAllULB.Visible == true) && (chkAllULB.Checked == true))
            {
                // Within a plant, rows are ordered by component type, code and name and then by
                // target date, so a component's dated rows sit together.
                str = "select * from freshwasteplant_tartet_achivement order by slno_plantno,component_type,component_cd,component_nm,target_dt";
            }
            else
            {
                // The join matches a.slno_plantno to the master's slno and filters on the master's
                // ulb_name. Target rows whose plant has no master row are therefore dropped here,
                // while the all-ULB query keeps them.
                str = "SELECT a.* FROM freshwasteplant_tartet_achivement AS a, freshwaste_plantmaster AS b WHERE a.slno_plantno=b.slno AND b.ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' ORDER BY a.slno_plantno,a.component_type,a.component_cd,a.component_nm,a.target_dt";
            }

            dtbl = objDataTransaction.SelectDataTable(str);

            // With no rows, nothing is written to the response, so the postback renders the page
            // again without a download.
            if (dtbl.Rows.Count > 0)
            {
                ExportToExcel(dtbl);
            }

        }

        // Convert Date from dd/MM/yyyy to yyyy/MM/dd
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                // Works by fixed positions, so it expects two-digit day and month and a four-digit
                // year: "27/09/2010" becomes "2010/09/27". A string too short for these positions
                // throws on Substring; the error is logged and the input is returned unchanged.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);

                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        // Convert Date from dd/MM/yyyy to MM/dd/yyyy
        protected string LocalDateTime(Object strDateTime)
        {

            //-------------------------
            // Declare local varaibles
            //-------------------------

            String Dt = "";


            // Take value from Parameter and convert into object type
            Dt = strDateTime.ToString();

            // Split the string using '/'

            // eg : 27/09/2010 01:20:49 is input
            // utcDateT_YMD[0] = 27
            // utcDateT_YMD[1] = 09
            // utcDateT_YMD[2] = 2010 01:20:49

            try
            {
                // Swaps the first two parts and keeps only the first four characters after the
                // second slash, so any time part is dropped: "3/7/2015 10:00:00" becomes
                // "07/03/2015".
                String[] utcDateT_YMD = Dt.Split('/');

                // checking condition if length of spliting string value
                // is 1 then append '0' in front of string

                if (utcDateT_YMD[0].Length == 1)
                {
                    utcDateT_YMD[0] = '0' + utcDateT_YMD[0];

                }
                if (utcDateT_YMD[1].Length == 1)
                {
                    utcDateT_YMD[1] = '0' + utcDateT_YMD[1];
                }


                // eg : 27/09/2010 01:20:49
                // utcDateT_YMD[2] = 2010 01:20:49

                utcDateT_YMD[2] = utcDateT_YMD[2].Substring(0, 4);

                // concatenate date and time in order to return it
                Dt = utcDateT_YMD[1] + "/" + utcDateT_YMD[0] + "/" + utcDateT_YMD[2];


                return Dt;
            }
            catch (Exception)
            {
                // With fewer than two slashes, or fewer than four characters after the second one,
                // the indexing throws and the input string is returned unchanged. A null argument
                // throws earlier, in the ToString call outside the try.
                return Dt;
            }
        }

        // Convert Local DateTime into Database DateTime
        protected string DatabaseDateTime(Object strDateTime)
        {

            //-------------------------
            // Declare local varaibles
            //-------------------------

            String Dt = "";


            // Take value from Parameter and convert into object type
            Dt = strDateTime.ToString();

            // Split the string using '/'

            // eg : 27/09/2010 01:20:49 is input
            // utcDateT_YMD[0] = 27
            // utcDateT_YMD[1] = 09
            // utcDateT_YMD[2] = 2010 01:20:49

            try
            {
                // Splits and pads like LocalDateTime, but joins the third, first and second parts
                // with hyphens: "3/7/2015" becomes "2015-03-07".
                String[] utcDateT_YMD = Dt.Split('/');

                // checking condition if length of spliting string value
                // is 1 then append '0' in front of string
                if (utcDateT_YMD[0].Length == 1)
                {
                    utcDateT_YMD[0] = '0' + utcDateT_YMD[0];

                }
                if (utcDateT_YMD[1].Length == 1)
                {
                    utcDateT_YMD[1] = '0' + utcDateT_YMD[1];
                }


                // eg : 27/09/2010 01:20:49
                // utcDateT_YMD[2] = 2010 01:20:49

                utcDateT_YMD[2] = utcDateT_YMD[2].Substring(0, 4);

                // concatenate date and time in order to return it
                Dt = utcDateT_YMD[2] + "-" + utcDateT_YMD[0] + "-" + utcDateT_YMD[1];


                return Dt;
            }
            catch (Exception)
            {
                // On a split or length failure the unchanged input comes back, so a caller can
                // receive a slash-separated string.
                return Dt;
            }
        }



        /// <summary>
        /// Selects dumpsite rows from scaleup_plan_legacywst_master and passes them to
        /// ExportToHtmlTable. When the visible all-ULB checkbox is checked, it takes every ULB,
        /// ordered by ulb_code and then slno; otherwise it takes the selected ULB name, ordered by
        /// slno.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable dtbl = null;

            string str = "";

            if ((chkAllULB.Visible == true) && (chkAllULB.Checked == true))
            {
                str = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                str = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }

            dtbl = objDataTransaction.SelectDataTable(str);

            if (dtbl.Rows.Count > 0)
            {
                // With no rows ExportToHtmlTable is not called, so tableReport renders without
                // even a header row.
                ExportToHtmlTable(dtbl);
            }

        }



        /// <summary>
        /// Builds a single-sheet workbook in memory and writes it to the response as a download.
        /// Row index i moves down the sheet as content is written, so each section's row depends on
        /// how many rows came before it; column index j is used only for the title.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData)
        {
            try
            {
                // The package exists only for this call; its bytes are written to the response
                // before the using block disposes it.
                using (ExcelPackage pckg = new ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pckg.Workbook.Worksheets.Add("Legacy Waste - Progress Report");

                    int i = 1;
                    int j = 1;



                    // Widths are set for columns 1 to 12 only. The plant header and detail rows
                    // also fill columns 13 to 15, which keep the default width.
                    ws.Column(1).Width = 40;
                    ws.Column(2).Width = 40;
                    ws.Column(3).Width = 13;
                    ws.Column(4).Width = 18;
                    ws.Column(5).Width = 18;
                    ws.Column(6).Width = 18;
                    ws.Column(7).Width = 18;
                    ws.Column(8).Width = 40;
                    ws.Column(9).Width = 15;
                    ws.Column(10).Width = 15;
                    ws.Column(11).Width = 15;
                    ws.Column(12).Width = 15;
                    //----------------------------------------------------------
                    DataTable tbl = null;

                    // When called with no rows, only the font and protection settings below are
                    // applied, and the sheet is still sent as a download.
                    if (dtExelData.Rows.Count > 0)
                    {
                        //----------------------------------------------------------------------
                        //----------------Head Title--------------------------------------------
                        ws.Cells[i, j].Value = "Plant Wise Report";


                        // The title is merged across columns 1 to 15, matching the widest header
                        // row.
                        using (ExcelRange Rng = ws.Cells[i, j, i, 15])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Merge = true;
                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;

                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(37, 150, 190));

                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }
                        //-------------------Head Title----------------------------------------
                        //----------------------------------------------------------------------
                        i = i + 1;
                        // intStartRow records the first row under the title, so the final styling
                        // covers everything written after it.
                        int intStartRow = i;
                        string strPlantNo = "";
                        for (int k = 0; k < dtExelData.Rows.Count; k++)
                        {

                            // strPlantNo holds the last plant number seen; rows are sorted
                            // by slno_plantno, so a new plant block starts only when that number
                            // changes.
                            if (dtExelData.Rows[k]["slno_plantno"].ToString() != strPlantNo)
                            {
                                //----------------Head Title--------------------------------------------
                                //-------------------------------------------------------------------
                                ws.Cells[i, 1].Value = "ULB";
                                ws.Cells[i, 2].Value = "Plant";
                                ws.Cells[i, 3].Value = "Capacity of Plant";
                                ws.Cells[i, 4].Value = "Civil Works AA&FS Memo No.";
                                ws.Cells[i, 5].Value = "Civil Works AA&FS Memo Date";
                                ws.Cells[i, 6].Value = "Civil Works AA&FS Amount";
                                ws.Cells[i, 7].Value = "Civil Works Work Order No.";
                                ws.Cells[i, 8].Value = "Civil Works Work Order Date";
                                ws.Cells[i, 9].Value = "Civil Works Work Order Amount";
                                ws.Cells[i, 10].Value = "Electrical Works AA&FS Memo No.";
                                ws.Cells[i, 11].Value = "Electrical Works AA&FS Memo Date";
                                ws.Cells[i, 12].Value = "Electrical Works AA&FS Amount";
                                ws.Cells[i, 13].Value = "Electrical Works Work Order No.";
                                ws.Cells[i, 14].Value = "Electrical Works Work Order Date";
                                ws.Cells[i, 15].Value = "Electrical Works Work Order Amount";

                                using (ExcelRange Rng = ws.Cells[i, 1, i, 15])
                                {
                                    Rng.Style.Font.Bold = true;
                                    Rng.Style.WrapText = true;
                                    Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                    Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;

                                    Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    Rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(182, 221, 232));

                                    Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                    Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                    Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                    Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                                    Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                                }


                                // After this step i points at the plant detail row: for the first
                                // plant that is row 3, below the title in row 1 and this header in
                                // row 2.
                                i = i + 1;

                                //-------------------Head Title----------------------------------------
                                //----------------------------------------------------------------------
                                tbl = objDataTransaction.SelectDataTable("select * from freshwaste_plantmaster where slno='" + EscapeSqlValue(dtExelData.Rows[k]["slno_plantno"].ToString()) + "'");
                                // If the plant master has no row for this plant, tbl is empty and
                                // the plant row and the ULB and plant cells below stay empty.
                                if (tbl.Rows.Count > 0)
                                {
                                    ws.Cells[i, 1].Value = tbl.Rows[0]["ulb_name"].ToString();
                                    ws.Cells[i, 2].Value = tbl.Rows[0]["plant_name"].ToString();
                                    ws.Cells[i, 3].Value = tbl.Rows[0]["capacity"].ToString();
                                    ws.Cells[i, 4].Value = tbl.Rows[0]["civil_work_aafs_memo_no"].ToString();
                                    // The four date columns go through clsContant.convertDate2.
                                    // The other master values are assigned as strings from
                                    // ToString, so amounts land in the sheet as text cells.
                                    ws.Cells[i, 5].Value = clsContant.convertDate2(tbl.Rows[0]["civil_work_aafs_memo_dt"].ToString());
                                    ws.Cells[i, 6].Value = tbl.Rows[0]["civil_work_aafs_amt"].ToString();
                                    ws.Cells[i, 7].Value = tbl.Rows[0]["wkord_no"].ToString();
                                    ws.Cells[i, 8].Value = clsContant.convertDate2(tbl.Rows[0]["wkord_dt"].ToString());
                                    ws.Cells[i, 9].Value = tbl.Rows[0]["wkord_amt"].ToString();
                                    ws.Cells[i, 10].Value = tbl.Rows[0]["electrical_work_aafs_memo_no"].ToString();
                                    ws.Cells[i, 11].Value = clsContant.convertDate2(tbl.Rows[0]["electrical_work_aafs_memo_dt"].ToString());
                                    ws.Cells[i, 12].Value = tbl.Rows[0]["electrical_work_aafs_amt"].ToString();
                                    ws.Cells[i, 13].Value = tbl.Rows[0]["wkord_no_electrical"].ToString();
                                    ws.Cells[i, 14].Value = clsContant.convertDate2(tbl.Rows[0]["wkord_dt_electrical"].ToString());
                                    ws.Cells[i, 15].Value = tbl.Rows[0]["wkord_amt_electrical"].ToString();
                                    // i now points at the component header row, which is written
                                    // only when the plant master row was found.
                                    i = i + 1;

                                    ws.Cells[i, 1].Value = "ULB";
                                    ws.Cells[i, 2].Value = "Plant";
                                    ws.Cells[i, 3].Value = "Component Type";
                                    ws.Cells[i, 4].Value = "Component Code";
                                    ws.Cells[i, 5].Value = "Component Name";
                                    ws.Cells[i, 6].Value = "Unit";
                                    ws.Cells[i, 7].Value = "Total Target as per Tender";
                                    ws.Cells[i, 8].Value = "Opening Achievement";
                                    ws.Cells[i, 9].Value = "Target Date";
                                    ws.Cells[i, 10].Value = "Target for 7 days";
                                    ws.Cells[i, 11].Value = "Achievement done as per Target";
                                    ws.Cells[i, 12].Value = "Cummulative Achievement";

                                    // This second header spans only 12 columns because component
                                    // rows use columns 1 to 12.
                                    using (ExcelRange Rng = ws.Cells[i, 1, i, 12])
                                    {
                                        Rng.Style.Font.Bold = true;
                                        Rng.Style.WrapText = true;
                                        Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                        Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;

                                        Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                        Rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(133, 255, 174));

                                        Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                        Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                        Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                        Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                                        Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                        Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                        Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                        Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                                    }

                                }


                                // This step runs whether or not the plant was found. With a found
                                // plant it moves past the component header, so the first plant's
                                // first component lands in row 5. Without one it skips the empty
                                // detail row, leaving row 3 blank and starting components at row
                                // 4.
                                i = i + 1;

                                //-------------------Head Title----------------------------------------
                                //----------------------------------------------------------------------
                                strPlantNo = dtExelData.Rows[k]["slno_plantno"].ToString();
                            }


                            // Every component row repeats the ULB and plant names from tbl; those
                            // two cells stay empty when the master had no row.
                            if (tbl.Rows.Count > 0)
                            {
                                ws.Cells[i, 1].Value = tbl.Rows[0]["ulb_name"].ToString();
                                ws.Cells[i, 2].Value = tbl.Rows[0]["plant_name"].ToString();
                            }
                            ws.Cells[i, 3].Value = dtExelData.Rows[k]["component_type"].ToString();
                            ws.Cells[i, 4].Value = dtExelData.Rows[k]["component_cd"].ToString();
                            ws.Cells[i, 5].Value = dtExelData.Rows[k]["component_nm"].ToString();
                            ws.Cells[i, 6].Value = dtExelData.Rows[k]["unit"].ToString();

                            // Each optional column is written only when it holds a value, so a
                            // NULL leaves the cell unassigned rather than set to an empty string.
                            if (dtExelData.Rows[k]["target_aspertender"] != DBNull.Value)
                            {
                                ws.Cells[i, 7].Value = dtExelData.Rows[k]["target_aspertender"].ToString();
                            }


                            if (dtExelData.Rows[k]["achievement_sofar"] != DBNull.Value)
                            {
                                ws.Cells[i, 8].Value = dtExelData.Rows[k]["achievement_sofar"].ToString();
                            }


                            if (dtExelData.Rows[k]["target_dt"] != DBNull.Value)
                            {
                                // target_dt is converted with clsContant.convertDate2, like the
                                // master dates.
                                ws.Cells[i, 9].Value = clsContant.convertDate2(dtExelData.Rows[k]["target_dt"].ToString());
                            }


                            if (dtExelData.Rows[k]["target_7days"] != DBNull.Value)
                            {
                                ws.Cells[i, 10].Value = dtExelData.Rows[k]["target_7days"].ToString();
                            }


                            if (dtExelData.Rows[k]["achievement_7days"] != DBNull.Value)
                            {
                                ws.Cells[i, 11].Value = dtExelData.Rows[k]["achievement_7days"].ToString();
                            }


                            if (dtExelData.Rows[k]["achievement_cumulative"] != DBNull.Value)
                            {
                                ws.Cells[i, 12].Value = dtExelData.Rows[k]["achievement_cumulative"].ToString();
                            }


                            // One sheet row per component row. After the loop, i is one past the
                            // last written row, which is why the closing border range ends at i -
                            // 1.
                            i = i + 1;

                        }


                        // intStartRow is the first row after the title, so borders, wrapping and
                        // centring cover every header and data row, but only the first 12 columns.
                        using (ExcelRange Rng = ws.Cells[intStartRow, 1, i - 1, 12])
                        {


                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;

                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;

                        }
                    }

                    //-------------------------------------------------------------------                       



                    OfficeOpenXml.ExcelRange rg = ws.Cells[1, 1, i, 15];

                    OfficeOpenXml.Style.ExcelFont font = rg.Style.Font;
                    font.SetFromFont(new System.Drawing.Font("Calibri", 11));

                    // Protection is switched off, so the downloaded sheet can be edited freely.
                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    // Clear discards any page markup already buffered, so the body holds only the
                    // workbook bytes.
                    Response.Clear();
                    if ((chkAllULB.Visible == true) && (chkAllULB.Checked == true))
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=\"All ULB_Fresh Waste-Progress Report.xlsx\"");
                    }
                    else
                    {
                        // The ULB name goes into the quoted file name as it stands.
                        Response.AddHeader("content-disposition", "attachment;  filename=\"" + ddlULB.SelectedItem.Text + "_Fresh Waste-Progress Report.xlsx\"");
                    }
                    // The Open XML spreadsheet MIME type, which matches the .xlsx extension in the
                    // file name.
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(pckg.GetAsByteArray());
                    // The workbook is sent and the rest of the page's output is suppressed.
                    Response.Flush();
                    Response.SuppressContent = true;
                    Context.ApplicationInstance.CompleteRequest();
                }

            }
            catch (Exception Ex)
            {
                // Any failure while building or sending is logged and not rethrown. If it happens
                // before Response.Clear, the page renders normally with no download.
                clsLogWriter.writeEx(Ex, this);
            }
        }



        /// <summary>
        /// Appends a 17-column header and one row per dumpsite to tableReport. For each master row
        /// it runs an aggregate query over scaleup_plan_legacywst_dtl for the same ULB and dumpsite
        /// names. It adds the summed value to the master's qntyprocdtilldt and derives a
        /// colour-coded percentage against estm_qnty_tobe_processed. Rows added in code exist for
        /// this response only and are not rebuilt on later postbacks.
        /// </summary>
        public void ExportToHtmlTable(DataTable dtExelData)
        {
            try
            {
                if (dtExelData.Rows.Count > 0)
                {
                    //----------------------------------------------------------------------
                    //----------------Head Title--------------------------------------------
                    HtmlTableRow hTR = new HtmlTableRow();
                    HtmlTableCell hTC1 = new HtmlTableCell();
                    hTC1.InnerText = "Name of ULB";

                    HtmlTableCell hTC2 = new HtmlTableCell();
                    hTC2.InnerText = "Name of Dumpsite";

                    HtmlTableCell hTC3 = new HtmlTableCell();
                    hTC3.InnerText = "Name of the Agency";

                    HtmlTableCell hTC4 = new HtmlTableCell();
                    hTC4.InnerText = "Area of Dumpsite (in Acre)";

                    HtmlTableCell hTC5 = new HtmlTableCell();
                    hTC5.InnerText = "Tendered Quantity (in MT)";

                    HtmlTableCell hTC6 = new HtmlTableCell();
                    hTC6.InnerText = "Daily Processing Target (in MT)";

                    HtmlTableCell hTC7 = new HtmlTableCell();
                    hTC7.InnerText = "Quantity Processed till date (in MT)";

                    HtmlTableCell hTC8 = new HtmlTableCell();
                    hTC8.InnerText = "% of Quantity Processed till date (in MT)";

                    HtmlTableCell hTC9 = new HtmlTableCell();
                    hTC9.InnerText = "Target for Weekly RDF Disposal";

                    HtmlTableCell hTC10 = new HtmlTableCell();
                    hTC10.InnerText = "Target Date of completion as per Tender";

                    HtmlTableCell hTC11 = new HtmlTableCell();
                    hTC11.InnerText = "Target Date of completion as extended";

                    HtmlTableCell hTC12 = new HtmlTableCell();
                    hTC12.InnerText = "Actual Date of completion";

                    HtmlTableCell hTC13 = new HtmlTableCell();
                    hTC13.InnerText = "Total Inert Disposed (in MT)";

                    HtmlTableCell hTC14 = new HtmlTableCell();
                    hTC14.InnerText = "Total Good Earth Disposed (in MT)";

                    HtmlTableCell hTC15 = new HtmlTableCell();
                    hTC15.InnerText = "Total RDF Disposed (in MT)";

                    HtmlTableCell hTC16 = new HtmlTableCell();
                    hTC16.InnerText = "Total moisture content (in MT)";

                    HtmlTableCell hTC17 = new HtmlTableCell();
                    hTC17.InnerText = "Total Disposed (in MT)";

                    hTR.Cells.Add(hTC1);
                    hTR.Cells.Add(hTC2);                    
                    hTR.Cells.Add(hTC3);
                    hTR.Cells.Add(hTC4);
                    hTR.Cells.Add(hTC5);
                    hTR.Cells.Add(hTC6);
                    hTR.Cells.Add(hTC7);
                    hTR.Cells.Add(hTC8);
                    hTR.Cells.Add(hTC9);
                    hTR.Cells.Add(hTC10);
                    hTR.Cells.Add(hTC11);
                    hTR.Cells.Add(hTC12);
                    hTR.Cells.Add(hTC13);
                    hTR.Cells.Add(hTC14);
                    hTR.Cells.Add(hTC15);
                    hTR.Cells.Add(hTC16);
                    hTR.Cells.Add(hTC17); 
                     

                    // The header row is added before the loop, so it renders above the data rows.
                    tableReport.Rows.Add(hTR);
                    //-------------------Head Title----------------------------------------
                    //----------------------------------------------------------------------

                    for (int k = 0; k < dtExelData.Rows.Count; k++)
                    {
                        // All totals start at zero for each dumpsite, so a dumpsite with no detail
                        // rows shows zeros in the summed columns.
                        double dblqntyprocdtilldt = 0;

                        double dblestmqntytobeprocessed = 0;
                        double dbldailyqntyprocessed = 0;
                        double dbltotalprocqntypertill = 0;
                        double dblpercentage = 0;

                        double dblinert = 0, dblgoodearth = 0, dblrdf = 0;

                        double dblDisposeTotal = 0, dbltotalMoistureContant =0;
                        if (dtExelData.Rows[k]["qntyprocdtilldt"] != DBNull.Value)
                        {
                            // Double.Parse throws on a non-numeric value. The exception leaves the
                            // loop and is logged, and the rows already added stay in the table.
                            dblqntyprocdtilldt = Double.Parse(dtExelData.Rows[k]["qntyprocdtilldt"].ToString());
                        }

                        // Master columns 2 and 3 supply the ULB and dumpsite names. The result
                        // columns are dumpsite_name followed by the six sums in the order listed.
                        // GROUP BY gives no row at all when nothing matches, which leaves every
                        // total at zero.
                        DataTable dtbl = objDataTransaction.SelectDataTable("select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf),sum(qnty_disposd_ontheday_moisture),sum(qnty_disposd_ontheday_total) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(dtExelData.Rows[k][2].ToString()) + "' and dumpsite_name='" + EscapeSqlValue(dtExelData.Rows[k][3].ToString()) + "' group by dumpsite_name");

                        if (dtbl.Rows.Count > 0)
                        {

                            // Index 1, the summed qnty_prcd_ontheday_inert, feeds the processed
                            // total rather than a displayed column of its own.
                            if (dtbl.Rows[0][1] != DBNull.Value)
                            {
                                dbldailyqntyprocessed = Double.Parse(dtbl.Rows[0][1].ToString());
                            } 


                            if (dtbl.Rows[0][2] != DBNull.Value)
                            {
                                dblinert += Double.Parse(dtbl.Rows[0][2].ToString());
                            }

                            if (dtbl.Rows[0][3] != DBNull.Value)
                            {
                                dblgoodearth += Double.Parse(dtbl.Rows[0][3].ToString());
                            }

                            if (dtbl.Rows[0][4] != DBNull.Value)
                            {
                                dblrdf += Double.Parse(dtbl.Rows[0][4].ToString());
                            }
                            // The column-count checks read the moisture and total sums only when
                            // the result has those positions.
                            if (dtbl.Columns.Count > 5 && dtbl.Rows[0][5] != DBNull.Value)
                            {
                                dbltotalMoistureContant += Double.Parse(dtbl.Rows[0][5].ToString());
                            }

                            if (dtbl.Columns.Count > 6 && dtbl.Rows[0][6] != DBNull.Value)
                            {
                                dblDisposeTotal += Double.Parse(dtbl.Rows[0][6].ToString());
                            }


                        }


                        // Example: a qntyprocdtilldt of 1000 plus a detail sum of 500 gives 1500,
                        // which is shown in the seventh column.
                        dbltotalprocqntypertill = dblqntyprocdtilldt + dbldailyqntyprocessed;
                        if (dtExelData.Rows[k]["estm_qnty_tobe_processed"] != DBNull.Value)
                        {
                            dblestmqntytobeprocessed = double.Parse(dtExelData.Rows[k]["estm_qnty_tobe_processed"].ToString());
                        }

                        // With an estimate of 6000, the 1500 above gives 25, which falls in the
                        // red band below.
                        dblpercentage = (dbltotalprocqntypertill / dblestmqntytobeprocessed) * 100;

                        // Only positive results are rounded to two places; zero and negative
                        // results are shown as computed.
                        if (dblpercentage > 0)
                        {
                            dblpercentage = Math.Round(dblpercentage, 2);
                        }

                        HtmlTableRow hTR1 = new HtmlTableRow();

                        // Master cells are read by position, not name: 2, 3, 39, 5, 40 and 41
                        // here, then 43, 44, 45 and 47 below. A change to the column order of
                        // scaleup_plan_legacywst_master shifts what each report column shows. A
                        // NULL still adds an empty cell, so every row keeps 17 cells in line with
                        // the header.
                        if (dtExelData.Rows[k][2] != DBNull.Value)
                        {
                            HtmlTableCell hTC11r = new HtmlTableCell();
                            hTC11r.InnerText = dtExelData.Rows[k][2].ToString();
                            hTR1.Cells.Add(hTC11r);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        if (dtExelData.Rows[k][3] != DBNull.Value)
                        {
                            HtmlTableCell hTC21 = new HtmlTableCell();
                            hTC21.InnerText = dtExelData.Rows[k][3].ToString();
                            hTR1.Cells.Add(hTC21);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }


                        if (dtExelData.Rows[k][39] != DBNull.Value)
                        {
                            HtmlTableCell hTC31 = new HtmlTableCell();
                            hTC31.InnerText = dtExelData.Rows[k][39].ToString();
                            hTR1.Cells.Add(hTC31);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        if (dtExelData.Rows[k][5] != DBNull.Value)
                        {
                            HtmlTableCell hTC41 = new HtmlTableCell();
                            hTC41.InnerText = dtExelData.Rows[k][5].ToString();
                            hTR1.Cells.Add(hTC41);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        if (dtExelData.Rows[k][40] != DBNull.Value)
                        {
                            HtmlTableCell hTC51 = new HtmlTableCell();
                            hTC51.InnerText = dtExelData.Rows[k][40].ToString();
                            // Report columns 5 and 6, from positions 40 and 41, are bold, as is
                            // the processed total.
                            hTC51.Style.Add("font-weight", "bold");
                            hTR1.Cells.Add(hTC51);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }
                        if (dtExelData.Rows[k][41] != DBNull.Value)
                        {
                            HtmlTableCell hTC61 = new HtmlTableCell();
                            hTC61.InnerText = dtExelData.Rows[k][41].ToString();
                            hTC61.Style.Add("font-weight", "bold");
                            
                            hTR1.Cells.Add(hTC61);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }
                        HtmlTableCell hTC7r = new HtmlTableCell();
                        hTC7r.InnerText = dbltotalprocqntypertill.ToString();
                        hTC7r.Style.Add("font-weight", "bold");
                        hTR1.Cells.Add(hTC7r);


                        HtmlTableCell hTC8r = new HtmlTableCell();
                        hTC8r.InnerText = dblpercentage.ToString() + "%";
                        // Bands: above 99 is green, 80 to 99 inclusive is yellow, below 80 is red.
                        // For example, 99.5 is green, 99 is yellow and 79.99 is red.
                        if (dblpercentage > 99)
                        {
                            hTC8r.Style.Add("background-color", "Green");
                            hTC8r.Style.Add("font-weight", "bold");
                        }
                        else if (dblpercentage >= 80 && dblpercentage <= 99)
                        {
                            hTC8r.Style.Add("background-color", "Yellow");
                            hTC8r.Style.Add("font-weight", "bold");
                        }
                        else if (dblpercentage < 80)
                        {
                            hTC8r.Style.Add("background-color", "Red");
                            hTC8r.Style.Add("font-weight", "bold");
                        }
                        hTR1.Cells.Add(hTC8r);

                        if (dtExelData.Rows[k][43] != DBNull.Value)
                        {
                            HtmlTableCell hTC91 = new HtmlTableCell();
                            // Parsing and printing again rewrites the number in its shortest form,
                            // so "12.50" shows as "12.5". A non-numeric value throws and ends the
                            // loop.
                            hTC91.InnerText = Double.Parse(dtExelData.Rows[k][43].ToString()).ToString();
                            hTR1.Cells.Add(hTC91);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }


                        if (dtExelData.Rows[k][44] != DBNull.Value)
                        {
                            HtmlTableCell hTC101 = new HtmlTableCell();
                            // Positions 44, 45 and 47 hold dates and go through
                            // clsContant.convertDate2.
                            hTC101.InnerText = clsContant.convertDate2(dtExelData.Rows[k][44].ToString());
                            hTR1.Cells.Add(hTC101);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        if (dtExelData.Rows[k][45] != DBNull.Value)
                        {
                            HtmlTableCell hTC111 = new HtmlTableCell();
                            hTC111.InnerText = clsContant.convertDate2(dtExelData.Rows[k][45].ToString());
                            hTR1.Cells.Add(hTC111);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        if (dtExelData.Rows[k][47] != DBNull.Value)
                        {
                            HtmlTableCell hTC121 = new HtmlTableCell();
                            hTC121.InnerText = clsContant.convertDate2(dtExelData.Rows[k][47].ToString());
                            hTR1.Cells.Add(hTC121);
                        }
                        else { hTR1.Cells.Add(new HtmlTableCell()); }

                        // The last five cells show the detail sums, or 0 when the dumpsite had no
                        // detail rows.
                        HtmlTableCell hTC13r = new HtmlTableCell();
                        hTC13r.InnerText = dblinert.ToString();
                        hTR1.Cells.Add(hTC13r);

                        HtmlTableCell hTC14r = new HtmlTableCell();
                        hTC14r.InnerText = dblgoodearth.ToString();
                        hTR1.Cells.Add(hTC14r);

                        HtmlTableCell hTC15r = new HtmlTableCell();
                        hTC15r.InnerText = dblrdf.ToString();
                        hTR1.Cells.Add(hTC15r);

                        HtmlTableCell hTC16r = new HtmlTableCell();
                        hTC16r.InnerText = dbltotalMoistureContant.ToString();
                        hTR1.Cells.Add(hTC16r);

                        HtmlTableCell hTC17r = new HtmlTableCell();
                        hTC17r.InnerText = dblDisposeTotal.ToString();
                        hTR1.Cells.Add(hTC17r);                         
                        

                        tableReport.Rows.Add(hTR1);

                    }



                }




            }
            catch (Exception Ex)
            {
                clsLogWriter.writeEx(Ex, this);
            }
        }

        /// <summary>
        /// Returns dbldailyprocqnty as a percentage of the first matching master row's
        /// estm_qnty_tobe_processed_perday for the given ULB and dumpsite: 50 against 200 gives 25.
        /// With no matching row, or when the stored value fails to parse (the error is logged), it
        /// returns 0.
        /// </summary>
        private double CalculatePercentage(string strULB, string strDumpsiteNm, double dbldailyprocqnty)
        {
            double estmqntytobeproc = 0;
            double percentage = 0;
            try
            {
                DataTable dtLegacy = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(strULB) + "' and dumpsite_name='" + EscapeSqlValue(strDumpsiteNm) + "'");

                if (dtLegacy.Rows.Count > 0)
                {
                    estmqntytobeproc = double.Parse(dtLegacy.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim());
                    percentage = (dbldailyprocqnty / estmqntytobeproc) * 100;
                }


            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            return percentage;
        }


        protected void setCalculation(object sender, EventArgs e)
        {

        }
    }
}
