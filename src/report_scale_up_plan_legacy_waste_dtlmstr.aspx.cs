/*
 * Serves a report page that lists legacy-waste dumpsite progress, either for one ULB or, for the
 * two administrator names, for all of them. The result is shown as an on-page HTML table or
 * downloaded as an Excel workbook built with EPPlus. Page_Load checks the session, opens database
 * connections, fills the ULB dropdown and then pins it to the signed-in user's ULB on first load.
 * The Show and Export buttons run the same master-table query and pass the rows to a renderer.
 * Each renderer runs a per-row aggregate query on the detail table, adds the master's till-date
 * figure, and derives a completion percentage that drives cell colouring.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Collections.Generic;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportscaleupplanlegacywaste_dtlmstr : System.Web.UI.Page
    {
        /// <summary>
        /// One data-access object per page instance, and every query on this page goes through it.
        /// Page_Load must therefore call createDbConnections on it before LoadULB, LockControls or
        /// any button handler issues SQL.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing name means there is no signed-in session. Redirect with true ends the
            // request here, so the later reads of Session["name"] on this request do not run
            // without one.
            if ((HttpContext.Current.Session["name"] == null))
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // Runs on every request, postbacks included, because the button handlers below query
            // through the same object.
            objDataTransaction.createDbConnections();
            lblUser.Text = HttpContext.Current.Session["name"].ToString();
			// Dropdown contents and control visibility are set only when IsPostBack is false, so a
			// change in this block affects only the first render of the page.
			if (!IsPostBack)
            {
                // Sets a static value on clsContant to 1. Because it is static, it is shared by
                // every request in the application, not only this user's.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, which searches the dropdown's items for
                // the user's ULB name.
                LoadULB();
                this.LockControls();
				
				// The two BRIVELOR roles get dd1 to dd11 hidden. Every other role leaves those
				// controls as declared in markup.
				if ((HttpContext.Current.Session["role"].ToString() == "BRIVELOR") || (HttpContext.Current.Session["role"].ToString() == "BRIVELOR Administrator"))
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
				
				// Exactly one of these two branches runs, so every role has AA45 to AA49 and A921
				// to A923 set explicitly. The comparison is exact: Administrator shows AA45, AA49,
				// A921 and A922, while anyone else, BRIVELOR Administrator included, shows only
				// AA47.
				if (HttpContext.Current.Session["role"].ToString() == "Administrator")
                {
                   	AA45.Visible = true;
                    AA46.Visible = false;
                    AA47.Visible = false;
                    AA48.Visible = false;
                    AA49.Visible = true;
                    A921.Visible = true;
                    A922.Visible = true;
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
        /// Prepares a value for a single-quoted SQL literal by doubling each backslash and each
        /// single quote, so a\b'c becomes a\\b''c. A null input is returned as null, and string
        /// concatenation in the callers then inserts nothing in its place.
        /// </summary>
        private string EscapeSqlValue(string strValue)
        {
            if (strValue == null)
            {
                return strValue;
            }
            return strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, sorted by name, taking the text from
        /// ulb_name and the value from ulb_code. Items are cleared only when the query returns
        /// rows, so an empty table leaves the markup's items untouched. Any failure is logged and
        /// swallowed, leaving the dropdown as it was.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtULBDetails = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULBs = new List<ListItem>();
                if (dtULBDetails.Rows.Count > 0)
                {
                    this.ddlULB.Items.Clear();
                    for (int intCount = 0; intCount < dtULBDetails.Rows.Count; intCount++)
                    {
                        lstULBs.Add(new ListItem(dtULBDetails.Rows[intCount]["ulb_name"].ToString(), dtULBDetails.Rows[intCount]["ulb_code"].ToString()));
                    }
                    // Items are gathered into a list and added in one AddRange call. The
                    // alphabetically first ULB becomes the default selection.
                    this.ddlULB.Items.AddRange(lstULBs.ToArray());
                    this.ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Decides whether the user may report across all ULBs or is pinned to one. The test is
        /// made on the session name, not the role, against the two administrator strings.
        /// </summary>
        private void LockControls()
        {
            try
            {
                // Starts from the unlocked, checkbox-hidden state, so each outcome below changes
                // only what differs from it.
                this.ddlULB.Enabled = true;
                this.lblAllULB.Visible = false;
                this.chkAllULB.Visible = false;
                // Names matching either administrator string get the all-ULB checkbox and keep a
                // free dropdown. Returning early skips the ULB lookup below.
                if ((this.Session["name"].ToString() == "Administrator") || (this.Session["name"].ToString() == "BRIVELOR Administrator"))
                {
                    this.lblAllULB.Visible = true;
                    this.chkAllULB.Visible = true;
                    return;
                }
                // Every other user is matched to the ULB whose ulb_name equals the trimmed session
                // name. If no row matches, nothing is selected or disabled, so the dropdown stays
                // enabled on its first item.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSqlValue(this.Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    // The lookup key is trimmed but the dropdown texts from LoadULB are not, so a
                    // match needs the stored name to carry no surrounding spaces. When no item
                    // matches, the selection is left alone, but the dropdown is still disabled
                    // below.
                    ListItem li = this.ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (li != null)
                    {
                        // ClearSelection comes first because a DropDownList throws when more than
                        // one item is marked selected.
                        this.ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    // Disabled only when a matching ULB row exists, so a pinned user cannot switch
                    // to another ULB's report.
                    this.ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the forms-authentication ticket and the session keys Page_Load depends
                // on, then abandons the session, so a later request carries no name and is sent to
                // login.
                FormsAuthentication.SignOut();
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

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Redirect with false lets the current request finish its page cycle instead of
                // ending at this call.
                Response.Redirect("~/default.aspx",false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Sends the report as a workbook download. When the query returns nothing, no workbook is
        /// sent and the page simply re-renders.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtReportData = null;
            string strSql;

            strSql = "";
            // Visible is tested as well as Checked, so the all-ULB query, with all master rows
            // ordered by ulb_code then slno, is reachable only for users LockControls shows the
            // checkbox to.
            if (this.chkAllULB.Visible && this.chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                // Filters on the selected item's text (ulb_name) rather than its value (ulb_code),
                // ordering that ULB's rows by slno.
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(this.ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }
            dtReportData = objDataTransaction.SelectDataTable(strSql);
            if (dtReportData.Rows.Count > 0)
            {
				ExportToExcel(dtReportData);
            }
        }

        /// <summary>
        /// Rearranges a dd/MM/yyyy string into yyyy/MM/dd purely by position: characters 6-9 become
        /// the year, 3-4 the month and 0-1 the day, whatever the separators are. A null input or
        /// one shorter than ten characters throws inside the try, and the error is logged with the
        /// input returned unchanged.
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
        /// Splits on '/', pads the first two parts to two digits and swaps them, then keeps the
        /// first four characters of the third part, which drops any time suffix. An M/d/yyyy
        /// h:mm:ss value therefore comes back as dd/MM/yyyy. Fewer than three parts, or a third
        /// part under four characters, throws inside the try and returns the original text. A null
        /// argument throws at the first line, outside the try, so it reaches the caller.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strReturnDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strDateTime.ToString().Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strReturnDateTime = strDate[1] + "/" + strDate[0] + '/' + strDate[2];

                return strReturnDateTime;
            }
            catch (Exception)
            {
                return strReturnDateTime;
            }
        }

        /// <summary>
        /// Same parsing and failure handling as LocalDateTime, but the parts a, b, y are joined as
        /// y-a-b with no swap. An M/d/yyyy input therefore yields yyyy-MM-dd.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strReturnDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strDateTime.ToString().Split('/');
                if (strDate[0].Length == 1)
                {
                    strDate[0] = "0" + strDate[0];
                }
                if (strDate[1].Length == 1)
                {
                    strDate[1] = "0" + strDate[1];
                }
                strDate[2] = strDate[2].Substring(0, 4);
                strReturnDateTime = strDate[2] + "-" + strDate[0] + '-' + strDate[1];

                return strReturnDateTime;
            }
            catch (Exception)
            {
                return strReturnDateTime;
            }
        }
		
		/// <summary>
		/// Builds the on-page report from the same query as btnExprotExcel_Click. With no rows,
		/// tableReport gets neither a header nor data rows.
		/// </summary>
		protected void btnShow_Click(object sender, EventArgs e)
        {
            DataTable dtReportData = null;
            string strSql;

            strSql = "";
            // Same all-ULB test as the export handler, so both buttons always report the same set
            // of master rows.
            if (this.chkAllULB.Visible && this.chkAllULB.Checked)
            {
                strSql = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            }
            else
            {
                strSql = "select * from  scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(this.ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }
            dtReportData = objDataTransaction.SelectDataTable(strSql);
            if (dtReportData.Rows.Count > 0)
            {
				ExportToHtmlTable(dtReportData);
            }
        }

        /// <summary>
        /// Writes the rows into one worksheet and streams it as the HTTP response. Row 1 is a
        /// merged title across A to Q, row 2 holds seventeen headings, and data starts at row 3
        /// with one sheet row per master row. Each data row also triggers one aggregate query on
        /// the detail table, so n master rows cost n extra queries. Any exception is logged and
        /// swallowed; if it happens before Response.Clear, the page renders normally.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData)
        {
            try
            {
                using (ExcelPackage pck = new ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Legacy Waste - Progress Report");

                    int rowCount = 1;
                    int columnCount = 1;
					
					// Widths are set only for A to L. Columns M to Q, the five disposal figures,
					// keep the default width.
					ws.Column(1).Width = 40.00;
					ws.Column(2).Width = 40.00;
                    ws.Column(3).Width = 13.00;
                    ws.Column(4).Width = 18.00;
                    ws.Column(5).Width = 18.00;
                    ws.Column(6).Width = 18.00;
					ws.Column(7).Width = 18.00;
                    ws.Column(8).Width = 40.00;
                    ws.Column(9).Width = 15.00;
                    ws.Column(10).Width = 15.00;
                    ws.Column(11).Width = 15.00;
                    ws.Column(12).Width = 15.00;
					
                    // Always true when called from btnExprotExcel_Click, which checks the row
                    // count first. A caller passing an empty table would get a sheet with neither
                    // title nor header.
                    if (dtExelData.Rows.Count > 0)
                    {
                        ws.Cells[rowCount, columnCount].Value = "Scale Up Plan - Legacy Waste - Progress Report";
                        // The using block disposes only the range handle; the merge and styles
                        // stay on the sheet.
                        using (var range = ws.Cells[rowCount, columnCount, rowCount, 17])
                        {
                            range.Style.Font.Bold = true;
                            range.Merge = true;
							range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
							range.Style.Fill.PatternType = ExcelFillStyle.Solid;
							range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(184,204,228));
							range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Top.Color.SetColor(Color.Black);
							range.Style.Border.Bottom.Color.SetColor(Color.Black);
							range.Style.Border.Left.Color.SetColor(Color.Black);
							range.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        rowCount = rowCount + 1;
						ws.Cells[rowCount, 1].Value = "Name of ULB";
						ws.Cells[rowCount, 2].Value = "Name of Dumpsite";
						ws.Cells[rowCount, 3].Value = "Name of the Agency";
						ws.Cells[rowCount, 4].Value = "Area of Dumpsite (in Acre)";
						ws.Cells[rowCount, 5].Value = "Tendered Quantity (in MT)";
						ws.Cells[rowCount, 6].Value = "Daily Processing Target (in TPD)";
						ws.Cells[rowCount, 7].Value = "Quantity Processed till date (in MT)";
						ws.Cells[rowCount, 8].Value = "% of Quantity Processed till date (in MT)";
						ws.Cells[rowCount, 9].Value = "Daily Disposal Target (in TPD)";
						ws.Cells[rowCount, 10].Value = "Target Date of completion as per Tender";
						ws.Cells[rowCount, 11].Value = "Target Date of completion as extended";
						ws.Cells[rowCount, 12].Value = "Actual Date of completion";
						ws.Cells[rowCount, 13].Value = "Total Inert Disposed (in MT)";
						ws.Cells[rowCount, 14].Value = "Total Good Earth Disposed (in MT)";
						ws.Cells[rowCount, 15].Value = "Total RDF Disposed (in MT)";
						ws.Cells[rowCount, 16].Value = "Total moisture content (in MT)";
						ws.Cells[rowCount, 17].Value = "Total Disposed (in MT)";
                        using (var range = ws.Cells[rowCount, 1, rowCount, 17])
                        {
                            range.Style.Font.Bold = true;
							range.Style.WrapText = true;
							range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
							range.Style.Fill.PatternType = ExcelFillStyle.Solid;
							range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133,255,174));
							range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
							range.Style.Border.Top.Color.SetColor(Color.Black);
							range.Style.Border.Bottom.Color.SetColor(Color.Black);
							range.Style.Border.Left.Color.SetColor(Color.Black);
							range.Style.Border.Right.Color.SetColor(Color.Black);
                        }

                        rowCount = rowCount + 1;
						// Remembered so the border block after the loop covers exactly the data
						// rows.
						int intStartRow = rowCount;
						double dblQntyTotPrec;
						double dblQntyProcdYday;
                        double dblQntyRDFDispYday;
                        double dblQntyGrdErthDispYday;
                        double dblQntyInertDispYday;
                        double dblQntyprocdtilldt;
						double dblTotAvgPerTnPrcDr;
						double dblTotalQnty;
						double dblQntyEstm;
                        double dblmoisture;
                        DataTable dt1stHalfData;
                        string strSql;
						
						for (int intRowCnt = 0; intRowCnt < dtExelData.Rows.Count; intRowCnt++)
						{
                            // Every accumulator is reset per row, so a missing value shows as 0
                            // rather than the previous row's figure.
                            dblQntyprocdtilldt = 0;
							dblQntyProcdYday = 0;
							dblQntyTotPrec = 0;
							dblQntyEstm = 0;
							dblTotAvgPerTnPrcDr = 0;
                            dblQntyRDFDispYday = 0;
                            dblQntyInertDispYday = 0;
                            dblQntyGrdErthDispYday = 0;
                            dblmoisture = 0;
                            dblTotalQnty = 0;

                            // The master row's till-date quantity is the base that the detail sums
                            // are added to.
                            if (!(dtExelData.Rows[intRowCnt]["qntyprocdtilldt"] == DBNull.Value))
                            {
                                dblQntyprocdtilldt = double.Parse(dtExelData.Rows[intRowCnt]["qntyprocdtilldt"].ToString());
                            }

                            // Sums the detail rows for this row's ULB and dumpsite, read from
                            // master columns 2 and 3 by position. Grouping by dumpsite_name gives
                            // at most one result row, with the six sums at positions 1 to 6. When
                            // no detail rows match, zero rows come back and all figures stay 0.
                            strSql = "select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf),sum(qnty_disposd_ontheday_moisture),sum(qnty_disposd_ontheday_total) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(dtExelData.Rows[intRowCnt][2].ToString()) + "' and dumpsite_name='" + EscapeSqlValue(dtExelData.Rows[intRowCnt][3].ToString()) + "' group by dumpsite_name";
                            dt1stHalfData = objDataTransaction.SelectDataTable(strSql);
                            if (dt1stHalfData.Rows.Count > 0)
                            {
                                // SQL SUM is null when every summed value is null, so each sum is
                                // checked on its own and left at 0 in that case.
                                if (!(dt1stHalfData.Rows[0][1] == DBNull.Value))
                                {
                                    dblQntyProcdYday = double.Parse(dt1stHalfData.Rows[0][1].ToString());
                                }
                                if (!(dt1stHalfData.Rows[0][2] == DBNull.Value))
                                {
                                    dblQntyInertDispYday = double.Parse(dt1stHalfData.Rows[0][2].ToString());
                                }
                                if (!(dt1stHalfData.Rows[0][3] == DBNull.Value))
                                {
                                    dblQntyGrdErthDispYday = double.Parse(dt1stHalfData.Rows[0][3].ToString());
                                }
                                if (!(dt1stHalfData.Rows[0][4] == DBNull.Value))
                                {
                                    dblQntyRDFDispYday = double.Parse(dt1stHalfData.Rows[0][4].ToString());
                                }
                                if (!(dt1stHalfData.Rows[0][5] == DBNull.Value))
                                {
                                    dblmoisture = double.Parse(dt1stHalfData.Rows[0][5].ToString());
                                }
                                // The total shown is inert plus good earth plus RDF. The moisture
                                // sum and the detail total column are not added in; that column
                                // only decides, by being non-null, whether a total is filled at
                                // all.
                                if (!(dt1stHalfData.Rows[0][6] == DBNull.Value))
                                {
                                    dblTotalQnty = dblQntyInertDispYday + dblQntyGrdErthDispYday + dblQntyRDFDispYday;
                                }
                            }

                            // Processed till date is the master figure plus the detail sum of
                            // processed inert, for example 1200 + 300 = 1500.
                            dblQntyTotPrec = dblQntyprocdtilldt + dblQntyProcdYday;
                            
                            if (!(dtExelData.Rows[intRowCnt]["estm_qnty_tobe_processed"] == DBNull.Value))
                            {
                                dblQntyEstm = double.Parse(dtExelData.Rows[intRowCnt]["estm_qnty_tobe_processed"].ToString());
                            }
							
							// Percentage of the estimated quantity: 1500 processed against an
							// estimate of 5000 gives 1500 / 5000 * 100 = 30.
							dblTotAvgPerTnPrcDr = (dblQntyTotPrec / dblQntyEstm) * 100;
							if (dblTotAvgPerTnPrcDr > 0)
							{
								// Rounded to two places only when positive. The colour bands below
								// test this rounded value.
								dblTotAvgPerTnPrcDr = Math.Round(dblTotAvgPerTnPrcDr, 2);
							}
							
                            ws.Cells[rowCount, 7].Value = dblQntyTotPrec;
                            // Written as text with a percent sign appended, so Excel holds "30%"
                            // as a string, not a number it can sum or reformat.
                            ws.Cells[rowCount, 8].Value = dblTotAvgPerTnPrcDr + "%";

                            ws.Cells[rowCount, 13].Value = dblQntyInertDispYday;
                            ws.Cells[rowCount, 14].Value = dblQntyGrdErthDispYday;
                            ws.Cells[rowCount, 15].Value = dblQntyRDFDispYday;
                            ws.Cells[rowCount, 16].Value = dblmoisture;
                            ws.Cells[rowCount, 17].Value = dblTotalQnty;

                            // Walks master columns from index 2 up to Count - 3 and copies the
                            // ones it recognises into fixed sheet columns. The mapping is 2 to A,
                            // 3 to B, 39 to C, 5 to D, 40 to E, 41 to F, 43 to I, and 44, 45 and
                            // 47 to J, K and L as dates. Index 47 is reached only when the master
                            // table has at least 50 columns, and unlisted indexes are skipped.
                            for (int intColumn = 2; intColumn < dtExelData.Columns.Count - 2; intColumn++)
                            {
                                if (intColumn == 2)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 1].Value = dtExelData.Rows[intRowCnt][intColumn].ToString();
                                    }
                                }
                                else if (intColumn == 3)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 2].Value = dtExelData.Rows[intRowCnt][intColumn].ToString();
                                    }
                                }
                                else if (intColumn == 39)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 3].Value = dtExelData.Rows[intRowCnt][intColumn].ToString();
                                    }
                                }
                                else if (intColumn == 5)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        // Numeric columns are parsed from their string form, so
                                        // the sheet stores real numbers. A value that does not
                                        // parse throws and abandons the whole export through the
                                        // outer catch.
                                        ws.Cells[rowCount, 4].Value = double.Parse(dtExelData.Rows[intRowCnt][intColumn].ToString());
                                    }
                                }
                                else if (intColumn == 40)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 5].Value = double.Parse(dtExelData.Rows[intRowCnt][intColumn].ToString());
                                    }
                                }
                                else if (intColumn == 41)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 6].Value = double.Parse(dtExelData.Rows[intRowCnt][intColumn].ToString());
                                    }
                                }
                                else if (intColumn == 43)
                                {
                                    if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
                                    {
                                        ws.Cells[rowCount, 9].Value = double.Parse(dtExelData.Rows[intRowCnt][intColumn].ToString());
                                    }
                                }
								else if (intColumn == 44)
								{
									if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
									{
										// Date columns go through clsContant.convertDate2, and the
										// sheet stores whatever it returns.
										ws.Cells[rowCount, 10].Value = clsContant.convertDate2(dtExelData.Rows[intRowCnt][intColumn].ToString());
									}
								}
								else if (intColumn == 45)
								{
									if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
									{
										ws.Cells[rowCount, 11].Value = clsContant.convertDate2(dtExelData.Rows[intRowCnt][intColumn].ToString());
									}
								}
								else if (intColumn == 47)
								{
									if (!(dtExelData.Rows[intRowCnt][intColumn] == DBNull.Value))
									{
										ws.Cells[rowCount, 12].Value = clsContant.convertDate2(dtExelData.Rows[intRowCnt][intColumn].ToString());
									}
								}
							}
							// Colours cells G and H by the rounded percentage: above 80 green, 50
							// to 80 inclusive yellow, below 50 red. The 30 from the example takes
							// the red branch.
							if (dblTotAvgPerTnPrcDr > 80)
							{
								using (var range = ws.Cells[rowCount, 7, rowCount, 8])
								{
									range.Style.Font.Bold = true;
									range.Style.WrapText = true;
									range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
									range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
									range.Style.Fill.PatternType = ExcelFillStyle.Solid;
									range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(102, 255, 102));
								}
							}
							else if ((dblTotAvgPerTnPrcDr >= 50) && (dblTotAvgPerTnPrcDr <= 80))
							{
								using (var range = ws.Cells[rowCount, 7, rowCount, 8])
								{
									range.Style.Font.Bold = true;
									range.Style.WrapText = true;
									range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
									range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
									range.Style.Fill.PatternType = ExcelFillStyle.Solid;
									range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 255, 51));
								}
							}
							else if (dblTotAvgPerTnPrcDr < 50)
							{							
								using (var range = ws.Cells[rowCount, 7, rowCount, 8])
								{
									range.Style.Font.Bold = true;
									range.Style.WrapText = true;
									range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
									range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
									range.Style.Fill.PatternType = ExcelFillStyle.Solid;
									range.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(255, 153, 153));
								}
							}

                            // Advances after each data row, so once the loop ends rowCount is one
                            // past the last data row.
                            rowCount = rowCount + 1;
                        }
                        // rowCount - 1 is the last data row; with three master rows this range is
                        // A3:Q5.
                        using (var range = ws.Cells[intStartRow, 1, rowCount - 1, 17])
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
				
				// Sets Calibri 11 on rows 1 to rowCount, which includes the empty row just after
				// the data.
				var formattedCells = ws.Cells[1, 1, rowCount, 17];
                var cellFont = formattedCells.Style.Font;
                cellFont.SetFromFont(new Font("Calibri", 11));
								
				// Protection is explicitly off, so the downloaded sheet opens editable.
				ws.Protection.IsProtected = false;
				ws.Protection.AllowSelectLockedCells = false;
				
				// Anything already buffered for the page is cleared before the workbook bytes go
				// out, and the rest of the page is then kept out of the download.
				Response.Clear();
                // The download name follows the same all-ULB test as the query; otherwise it
                // starts with the selected ULB's text.
                if (this.chkAllULB.Visible && this.chkAllULB.Checked)
                {
                    Response.AddHeader("content-disposition", "attachment;  filename=\"All ULB_Scalup Plan-Legacy Waste-Progress Report.xlsx\"");
                }
                else
                {
                    Response.AddHeader("content-disposition", "attachment;  filename=\"" + this.ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Progress Report.xlsx\"");
                }
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                // GetAsByteArray serialises the whole package in memory before any byte is written
                // to the response.
                Response.BinaryWrite(pck.GetAsByteArray());
                Response.Flush();
                Response.SuppressContent = true;
                // Skips the remaining application events for this request, instead of aborting the
                // thread as Response.End would.
                Context.ApplicationInstance.CompleteRequest();
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Renders the same report into the server table tableReport: one header row of seventeen
        /// cells, then one row per master row. Per-row figures come from the same detail query and
        /// arithmetic as ExportToExcel, but the cells hold display text and the percentage bands
        /// differ. Any exception is logged, and rows already added stay in the table.
        /// </summary>
        public void ExportToHtmlTable(DataTable dtExelData)
        {
            try
            {
                if (dtExelData.Rows.Count > 0)
                {
					HtmlTableRow trHead = new HtmlTableRow();
					HtmlTableCell tcULB = new HtmlTableCell();
					tcULB.InnerText = "Name of ULB";
					HtmlTableCell tcDumpsite = new HtmlTableCell();
					tcDumpsite.InnerText = "Name of Dumpsite";
					HtmlTableCell tcNmAgency = new HtmlTableCell();
					tcNmAgency.InnerText = "Name of the Agency";
					HtmlTableCell tcTotArea = new HtmlTableCell();
					tcTotArea.InnerText = "Area of Dumpsite (in Acre)";
					HtmlTableCell tcTotTonnage = new HtmlTableCell();
					tcTotTonnage.InnerText = "Tendered Quantity (in MT)";
					HtmlTableCell tcTotProcQnty = new HtmlTableCell();
					tcTotProcQnty.InnerText = "Daily Processing Target (in MT)";
					HtmlTableCell tcQntyPrecYday = new HtmlTableCell();
					tcQntyPrecYday.InnerText = "Quantity Processed till date (in MT)";
					HtmlTableCell tcAvgPerTnPrc = new HtmlTableCell();
					tcAvgPerTnPrc.InnerText = "% of Quantity Processed till date (in MT)";
					HtmlTableCell tcPerRDFWKDisp = new HtmlTableCell();
					tcPerRDFWKDisp.InnerText = "Target for Weekly RDF Disposal";
					HtmlTableCell tcdtTndrCmpAg = new HtmlTableCell();
					tcdtTndrCmpAg.InnerText = "Target Date of completion as per Tender";
					HtmlTableCell tcdtTndrCmpExtAg = new HtmlTableCell();
					tcdtTndrCmpExtAg.InnerText = "Target Date of completion as extended";
					HtmlTableCell tcdtTndrCmpAct = new HtmlTableCell();
					tcdtTndrCmpAct.InnerText = "Actual Date of completion";
					HtmlTableCell tcInert = new HtmlTableCell();
					tcInert.InnerText = "Total Inert Disposed (in MT)";
					HtmlTableCell tcGrdErth = new HtmlTableCell();
					tcGrdErth.InnerText = "Total Good Earth Disposed (in MT)";
					HtmlTableCell tcRDF = new HtmlTableCell();
					tcRDF.InnerText = "Total RDF Disposed (in MT)";
					HtmlTableCell tcmoisture = new HtmlTableCell();
					tcmoisture.InnerText = "Total moisture content (in MT)";
					HtmlTableCell tcTotalQnty = new HtmlTableCell();
					tcTotalQnty.InnerText = "Total Disposed (in MT)";
					trHead.Cells.Add(tcULB);
					trHead.Cells.Add(tcDumpsite);
					trHead.Cells.Add(tcNmAgency);
					trHead.Cells.Add(tcTotArea);
					trHead.Cells.Add(tcTotTonnage);
					trHead.Cells.Add(tcTotProcQnty);
					trHead.Cells.Add(tcQntyPrecYday);
					trHead.Cells.Add(tcAvgPerTnPrc);
					trHead.Cells.Add(tcPerRDFWKDisp);
					trHead.Cells.Add(tcdtTndrCmpAg);
					trHead.Cells.Add(tcdtTndrCmpExtAg);
					trHead.Cells.Add(tcdtTndrCmpAct);
					trHead.Cells.Add(tcInert);
					trHead.Cells.Add(tcGrdErth);
					trHead.Cells.Add(tcRDF);
					trHead.Cells.Add(tcmoisture);
					trHead.Cells.Add(tcTotalQnty);
					// Header cells are appended in display order. The data cells below must be
					// appended in the same order to line up under them.
					tableReport.Rows.Add(trHead);
					
					double dblQntyTotPrec;
					double dblQntyProcdYday;
                    double dblQntyRDFDispYday;
                    double dblQntyGrdErthDispYday;
                    double dblQntyInertDispYday;
                    double dblQntyprocdtilldt;
					double dblTotAvgPerTnPrcDr;
					double dblTotalQnty;
					double dblQntyEstm;
                    double dblmoisture;
                    DataTable dt1stHalfData;
                    string strSql;

                    for (int intRowCnt = 0; intRowCnt < dtExelData.Rows.Count; intRowCnt++)
                    {                   
                        dblQntyprocdtilldt = 0;
						dblQntyProcdYday = 0;
                        dblQntyTotPrec = 0;
                        dblQntyEstm = 0;
						dblTotAvgPerTnPrcDr = 0;
                        dblQntyRDFDispYday = 0;
                        dblQntyInertDispYday = 0;
                        dblQntyGrdErthDispYday = 0;
                        dblmoisture = 0;
                        dblTotalQnty = 0;

                        if (!(dtExelData.Rows[intRowCnt]["qntyprocdtilldt"] == DBNull.Value))
                        {
                            dblQntyprocdtilldt = double.Parse(dtExelData.Rows[intRowCnt]["qntyprocdtilldt"].ToString());
                        }

                        // One aggregate query per master row, with the same shape and null
                        // handling as in ExportToExcel.
                        strSql = "select dumpsite_name,sum(qnty_prcd_ontheday_inert),sum(qnty_disposd_ontheday_inert),sum(qnty_disposd_ontheday_goodearth),sum(qnty_disposd_ontheday_rdf),sum(qnty_disposd_ontheday_moisture),sum(qnty_disposd_ontheday_total) from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSqlValue(dtExelData.Rows[intRowCnt][2].ToString()) + "' and dumpsite_name='" + EscapeSqlValue(dtExelData.Rows[intRowCnt][3].ToString()) + "' group by dumpsite_name";
                        dt1stHalfData = objDataTransaction.SelectDataTable(strSql);
                        if (dt1stHalfData.Rows.Count > 0)
                        {
                            if (!(dt1stHalfData.Rows[0][1] == DBNull.Value))
                            {
                                dblQntyProcdYday = double.Parse(dt1stHalfData.Rows[0][1].ToString());
                            }
                            if (!(dt1stHalfData.Rows[0][2] == DBNull.Value))
                            {
                                dblQntyInertDispYday = double.Parse(dt1stHalfData.Rows[0][2].ToString());
                            }
                            if (!(dt1stHalfData.Rows[0][3] == DBNull.Value))
                            {
                                dblQntyGrdErthDispYday = double.Parse(dt1stHalfData.Rows[0][3].ToString());
                            }
                            if (!(dt1stHalfData.Rows[0][4] == DBNull.Value))
                            {
                                dblQntyRDFDispYday = double.Parse(dt1stHalfData.Rows[0][4].ToString());
                            }
                            if (!(dt1stHalfData.Rows[0][5] == DBNull.Value))
                            {
                                dblmoisture = double.Parse(dt1stHalfData.Rows[0][5].ToString());
                            }
                            if (!(dt1stHalfData.Rows[0][6] == DBNull.Value))
                            {
                                dblTotalQnty = dblQntyInertDispYday + dblQntyGrdErthDispYday + dblQntyRDFDispYday;
                            }
                        }

                        dblQntyTotPrec = dblQntyprocdtilldt + dblQntyProcdYday;
                            
                        if (!(dtExelData.Rows[intRowCnt]["estm_qnty_tobe_processed"] == DBNull.Value))
                        {
                            dblQntyEstm = double.Parse(dtExelData.Rows[intRowCnt]["estm_qnty_tobe_processed"].ToString());
                        }
							
						dblTotAvgPerTnPrcDr = (dblQntyTotPrec / dblQntyEstm) * 100;
						if (dblTotAvgPerTnPrcDr > 0)
						{
							dblTotAvgPerTnPrcDr = Math.Round(dblTotAvgPerTnPrcDr, 2);
						}

                        // Every column gets a cell even when its value is null, because the else
                        // branches add an empty cell. Each row thus keeps exactly seventeen cells
                        // under the header.
                        HtmlTableRow tr = new HtmlTableRow();
                        if (!(dtExelData.Rows[intRowCnt][2] == DBNull.Value))
                        {
                            HtmlTableCell tcULBValue = new HtmlTableCell();
                            tcULBValue.InnerText = dtExelData.Rows[intRowCnt][2].ToString();
                            tr.Cells.Add(tcULBValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
                        if (!(dtExelData.Rows[intRowCnt][3] == DBNull.Value))
                        {
                            HtmlTableCell tcDumpsiteValue = new HtmlTableCell();
                            tcDumpsiteValue.InnerText = dtExelData.Rows[intRowCnt][3].ToString();
                            tr.Cells.Add(tcDumpsiteValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
                        if (!(dtExelData.Rows[intRowCnt][39] == DBNull.Value))
                        {
                            HtmlTableCell tcNameAgencyValue = new HtmlTableCell();
                            tcNameAgencyValue.InnerText = dtExelData.Rows[intRowCnt][39].ToString();
                            tr.Cells.Add(tcNameAgencyValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
                        if (!(dtExelData.Rows[intRowCnt][5] == DBNull.Value))
                        {
                            HtmlTableCell tcAreaValue = new HtmlTableCell();
                            // Area is shown as the raw string, whereas the Excel export parses it
                            // to a number.
                            tcAreaValue.InnerText = dtExelData.Rows[intRowCnt][5].ToString();
                            tr.Cells.Add(tcAreaValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						if (!(dtExelData.Rows[intRowCnt][40] == DBNull.Value))
                        {
                            HtmlTableCell tcAreaValue = new HtmlTableCell();
                            tcAreaValue.InnerText = dtExelData.Rows[intRowCnt][40].ToString();
							// Columns 40 and 41 are shown in bold, as are the computed processed
							// total and the percentage.
							tcAreaValue.Style.Add("font-weight", "bold");
                            tr.Cells.Add(tcAreaValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						if (!(dtExelData.Rows[intRowCnt][41] == DBNull.Value))
                        {
                            HtmlTableCell tcAreaValue = new HtmlTableCell();
                            tcAreaValue.InnerText = dtExelData.Rows[intRowCnt][41].ToString();                           
							tcAreaValue.Style.Add("font-weight", "bold");
                            tr.Cells.Add(tcAreaValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						HtmlTableCell tcqntyValue = new HtmlTableCell();
                        tcqntyValue.InnerText = dblQntyTotPrec.ToString();
						tcqntyValue.Style.Add("font-weight", "bold");
                        tr.Cells.Add(tcqntyValue);
						HtmlTableCell tcPercenValue = new HtmlTableCell();
                        tcPercenValue.InnerText = dblTotAvgPerTnPrcDr.ToString() + "%";
						// Screen bands are above 99 green, 80 to 99 inclusive yellow, below 80
						// red. A 30% row is red here and in Excel, but a 90% row is yellow here
						// and green in the workbook.
						if (dblTotAvgPerTnPrcDr > 99)
						{
							tcPercenValue.Style.Add("background-color", "Green");
							tcPercenValue.Style.Add("font-weight", "bold");
						}
						else if ((dblTotAvgPerTnPrcDr >= 80) && (dblTotAvgPerTnPrcDr <= 99))
						{
							tcPercenValue.Style.Add("background-color", "Yellow");
							tcPercenValue.Style.Add("font-weight", "bold");
						}
						else if (dblTotAvgPerTnPrcDr < 80)
						{
							tcPercenValue.Style.Add("background-color", "Red");
							tcPercenValue.Style.Add("font-weight", "bold");
						}
                        tr.Cells.Add(tcPercenValue);
                        if (!(dtExelData.Rows[intRowCnt][43] == DBNull.Value))
                        {
                            HtmlTableCell tcPerRDFWkValue = new HtmlTableCell();
                            // Column 43 is parsed and turned back into a string, which puts its
                            // number format in .NET's default form for the current culture.
                            tcPerRDFWkValue.InnerText = double.Parse(dtExelData.Rows[intRowCnt][43].ToString()).ToString();
                            tr.Cells.Add(tcPerRDFWkValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						if (!(dtExelData.Rows[intRowCnt][44] == DBNull.Value))
                        {
                            HtmlTableCell tcPerRDFWkValue = new HtmlTableCell();
                            // The date columns 44, 45 and 47 go through clsContant.convertDate2,
                            // as in the workbook.
                            tcPerRDFWkValue.InnerText = clsContant.convertDate2(dtExelData.Rows[intRowCnt][44].ToString());
                            tr.Cells.Add(tcPerRDFWkValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						if (!(dtExelData.Rows[intRowCnt][45] == DBNull.Value))
                        {
                            HtmlTableCell tcPerRDFWkValue = new HtmlTableCell();
                            tcPerRDFWkValue.InnerText = clsContant.convertDate2(dtExelData.Rows[intRowCnt][45].ToString());
                            tr.Cells.Add(tcPerRDFWkValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }
						if (!(dtExelData.Rows[intRowCnt][47] == DBNull.Value))
                        {
                            HtmlTableCell tcPerRDFWkValue = new HtmlTableCell();
                            tcPerRDFWkValue.InnerText = clsContant.convertDate2(dtExelData.Rows[intRowCnt][47].ToString());
                            tr.Cells.Add(tcPerRDFWkValue);
                        }
                        else { tr.Cells.Add(new HtmlTableCell()); }

                        // The five disposal figures are always present and show 0 when the detail
                        // query returned nothing.
                        HtmlTableCell tcInertValue = new HtmlTableCell();
                        tcInertValue.InnerText = dblQntyInertDispYday.ToString();
                        tr.Cells.Add(tcInertValue);
                        HtmlTableCell tcGrdErthValue = new HtmlTableCell();
                        tcGrdErthValue.InnerText = dblQntyGrdErthDispYday.ToString();
                        tr.Cells.Add(tcGrdErthValue);
                        HtmlTableCell tcRDFValue = new HtmlTableCell();
                        tcRDFValue.InnerText = dblQntyRDFDispYday.ToString();
                        tr.Cells.Add(tcRDFValue);
                        HtmlTableCell tcmoistureValue = new HtmlTableCell();
                        tcmoistureValue.InnerText = dblmoisture.ToString();
                        tr.Cells.Add(tcmoistureValue);
                        HtmlTableCell tcTotalQntyValue = new HtmlTableCell();
                        tcTotalQntyValue.InnerText = dblTotalQnty.ToString();
                        tr.Cells.Add(tcTotalQntyValue);

                        tableReport.Rows.Add(tr);
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Returns the daily processed quantity as a percentage of the master row's per-day
        /// estimate for the given ULB and dumpsite; 45 processed against an estimate of 150 gives
        /// 30. It returns 0 when no master row matches, and also when the estimate fails to parse,
        /// since the exception is logged and dblPercentage still holds its initial 0.
        /// </summary>
        private double CalculatePercentage(string strULB,string strDumpsiteNm,double dbldailyprocqnty)
        {
            double dblPercentage = 0;
            double dblEstmTnPerDay = 0;
            try
            {
                DataTable dtLegacy = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSqlValue(strULB) + "' and dumpsite_name='" + EscapeSqlValue(strDumpsiteNm) + "'");
                if (dtLegacy.Rows.Count > 0)
                {
                    dblEstmTnPerDay = double.Parse(dtLegacy.Rows[0]["estm_qnty_tobe_processed_perday"].ToString().Trim());
                    dblPercentage = (dbldailyprocqnty / dblEstmTnPerDay) * 100;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            return dblPercentage;
        }

        protected void setCalculation(object sender, EventArgs e)
        {
        }
    }
}
