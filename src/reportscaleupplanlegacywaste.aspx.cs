/*
 * Serves a page that exports the legacy waste scale-up plan as an Excel workbook. On first load it
 * checks the session for a logged-in user and fills the ULB drop-down from ulb_master. It then
 * either locks the drop-down to the user's own ULB or, for the two administrator names, offers an
 * all-ULB checkbox, and it shows or hides controls by role. The export button reads master rows
 * for one ULB or for all of them and passes them to ExportToExcel. ExportToExcel queries each
 * master row's daily detail records, lays out both on one EPPlus worksheet and streams the file as
 * the response. All queries go through the one database helper, which Page_Load opens on every
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using MySql.Data.MySqlClient;
using System.Data;
using OfficeOpenXml;
using OfficeOpenXml.Style;




namespace sybevan
{
    public partial class reportscaleupplanlegacywaste : System.Web.UI.Page
    {

        public reportscaleupplanlegacywaste()
        {
          
        }

        public string strCurVaccin = "";
        public string strCurCode = "";
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        private int intFlag = 0;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// One helper per page instance. Page_Load opens its connections before LoadULB,
        /// LockControls or any click handler queries through it, because ASP.NET runs Page_Load
        /// ahead of postback event handlers.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();



        protected void Page_Load(object sender, EventArgs e)
        {
            // With no name in session the user goes to the login page. Passing true ends the
            // response, so nothing below runs for an anonymous request.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Connections are opened on postbacks too, because the export handler runs after this
            // and queries through the same helper.
            objDataTransaction.createDbConnections();
               lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // This is reset only on the first GET, not on postbacks. It is assigned through
                // the class name, so it is a static value shared by every request in the
                // application.
                clsContant.intTempSlNo = 1;
                // LoadULB must run before LockControls, because LockControls looks up the user's
                // ULB among the items LoadULB adds.
                LoadULB();
                LockControls();
              
                // Only the two BRIVELOR roles hide dd1 to dd11. The Administrator branch and the
                // ULBUPHC/ULB/CVCDISTRICT branch leave those controls untouched. Session["role"]
                // is read outside any try, so a missing role throws here.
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
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                   
                }
                // This is a second, independent role check. Administrator sees AA45, AA49, A921
                // and A922, while every other role, the BRIVELOR ones included, sees only AA47.
                // AA46, AA48 and A923 are hidden for every role.
                if (Session["role"].ToString() == "Administrator")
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

        #region' SHOW ULB '

        /// <summary>
        /// Fills ddlULB with one item per ulb_master row, sorted by name, showing ulb_name and
        /// carrying ulb_code as the item value. The list is cleared and rebuilt only when the query
        /// returns rows; with none, the existing items stay. A failing query is logged and
        /// swallowed, so the page still renders.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> items = new List<ListItem>();
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();

                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        items.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
                    }

                    // Items are gathered first and added in one call. Selecting index 0 makes the
                    // alphabetically first ULB the default scope for the export.
                    ddlULB.Items.AddRange(items.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        #endregion

        #region ' LOCK CONTROLS '

        /// <summary>
        /// Decides whether the user may pick any ULB. It starts from an enabled drop-down with the
        /// all-ULB checkbox hidden. For the two administrator names it reveals the checkbox and
        /// stops. If the session name matches a ulb_master name, it selects that ULB and disables
        /// the drop-down. A user matching neither keeps an enabled drop-down with no checkbox.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;

                // unlock all ulb selection checkbox if user is admin
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                    // Returning here leaves the drop-down enabled, so an administrator can still
                    // export a single ULB.
                    return;
                }

                // unlock controls of user specific ulb
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                // The session name is treated as a ULB name, and only the first matching row is
                // used.
                if (dtbl.Rows.Count > 0)
                {
                    // lock ulb selection
                    ListItem li = ddlULB.Items.FindByText(dtbl.Rows[0]["ulb_name"].ToString().Trim());
                    // When no item has exactly this text, li is null and the current selection
                    // stays, but the drop-down is still disabled below.
                    if (li != null)
                    {
                        ddlULB.ClearSelection();
                        li.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        #endregion

        #region " Logout from website '

        /// <summary>
        /// Signs out of forms authentication, clears the user_id, name and role keys, abandons the
        /// session and sends the user to the login page. Failures are logged.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();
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

        #endregion

        #region ' Button to redirect previous page '

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the rest of the page lifecycle finish before the browser
                // follows the redirect.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        #endregion

        #region ' Excel Report Events '

        /// <summary>
        /// Builds the master and detail queries for the chosen scope and exports only when at least
        /// one master row exists. With no master rows nothing is written and the page re-renders as
        /// a normal postback.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtbl = null;
            DataTable dtbl2 = null;
            int intCheckBox = 0;


            string strSQL = "";
            string strSQL1 = "";

            // The all-ULB path needs the checkbox to be both visible and ticked, so for users
            // whose checkbox LockControls hid, the scope stays the selected ULB.
            if (chkAllULB.Visible && chkAllULB.Checked)
            {

                // The all-ULB master query orders by ulb_code then slno, so the blocks follow ULB
                // code order rather than the name order of the drop-down.
                strSQL = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";

                strSQL1 = "select * from scaleup_plan_legacywst_dtl order by ulb_code,slno";

            }
            else
            {
                // The single-ULB queries filter on the selected item's displayed name, not its
                // ulb_code value. SelectedItem.ToString() in the next query returns the same text.
                strSQL = "select * from  scaleup_plan_legacywst_master where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";

                strSQL1 = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

            }



            dtbl = objDataTransaction.SelectDataTable(strSQL);

            dtbl2 = objDataTransaction.SelectDataTable(strSQL1);


            if (dtbl.Rows.Count > 0)
            {

                // Only the master table decides whether a file is produced. ExportToExcel fetches
                // the daily records again for each dumpsite.
                ExportToExcel(dtbl, dtbl2, intCheckBox);
            }
        }


        /// <summary>
        /// Reorders a fixed-position DD?MM?YYYY string into YYYY/MM/DD using character offsets, so
        /// any single-character separator works: DD-MM-YYYY also gives YYYY/MM/DD. Input shorter
        /// than ten characters makes Substring throw; the error is logged and the input is returned
        /// unchanged.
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
        /// Splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the third part (dropping any time after the year) and swaps the first two parts.
        /// Example: 3/7/YYYY 10:15 AM becomes 07/03/YYYY. Fewer than three parts, or a third part
        /// under four characters, falls into the catch and the string comes back as given. The
        /// argument must not be null, because ToString runs before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {

                string[] o_date2 = strDate.Split('/');

                if (o_date2[0].Length == 1)
                {
                    o_date2[0] = "0" + o_date2[0];
                }

                if (o_date2[1].Length == 1)
                {
                    o_date2[1] = "0" + o_date2[1];
                }

                o_date2[2] = o_date2[2].Substring(0, 4);
                strDate = o_date2[1] + "/" + o_date2[0] + "/" + o_date2[2];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        /// <summary>
        /// Parses like LocalDateTime but joins year, first part and second part with dashes.
        /// Example: 3/7/YYYY 10:15 AM becomes YYYY-03-07, with the first input part in the middle
        /// field. Any failure returns the input unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDate = strDateTime.ToString();
            try
            {

                string[] o_date2 = strDate.Split('/');

                if (o_date2[0].Length == 1)
                {
                    o_date2[0] = "0" + o_date2[0];
                }

                if (o_date2[1].Length == 1)
                {
                    o_date2[1] = "0" + o_date2[1];
                }

                o_date2[2] = o_date2[2].Substring(0, 4);
                strDate = o_date2[2] + "-" + o_date2[0] + "-" + o_date2[1];
                return strDate;
            }
            catch (Exception)
            {
                return strDate;
            }
        }

        #endregion



        protected void btnShow_Click(object sender, EventArgs e)
        {

      }





        /// <summary>
        /// Writes one worksheet with a block per master row: a header row and a data row for the
        /// dumpsite plan, then, if the dumpsite has daily records, a merged title, a header and one
        /// row per record. intRow is the only cursor; each block advances it, and the rows it skips
        /// become the gaps between blocks. Exceptions are logged and swallowed. A non-numeric value
        /// reaching double.Parse fails before Response.Clear, so no file is sent in that case.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {

                using (ExcelPackage pck = new OfficeOpenXml.ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pck.Workbook.Worksheets.Add("Scale Up Plan - Detail Report");

                    // intSNO is used only as the first column of the merged report title.
                    int intSNO = 1;
                    int intRow = 1;

                    // Widths are set for columns 1 to 10; columns 11 to 14 keep the default width.
                    ws.Column(1).Width = 20;
                    ws.Column(2).Width = 24;
                    ws.Column(3).Width = 23;
                    ws.Column(4).Width = 23;
                    ws.Column(5).Width = 35;
                    ws.Column(6).Width = 15;
                    ws.Column(7).Width = 22;
                    ws.Column(8).Width = 22;
                    ws.Column(9).Width = 40;
                    ws.Column(10).Width = 15;

                    if (dtExelData.Rows.Count > 0)
                    {
                        // The report title goes in row 1, merged across columns 1 to 11, the width
                        // of the master table.
                        ws.Cells[intRow, intSNO].Value = "Scale Up Plan - Legacy Waste - Master Report";

                        using (ExcelRange r = ws.Cells[intRow, intSNO, intRow, 11])
                        {
                            r.Style.Font.Bold = true;
                            r.Merge = true;
                            r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                            r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRow++;


                        // Each master row gets its own header, so header rows repeat down the
                        // sheet. Trace with two daily records: header row 2, data row 3, detail
                        // title 4, detail header 5, records 6 and 7, rows 8 and 9 blank, and the
                        // next header at 10. A dumpsite with no daily records leaves no gap: data
                        // at row 3 and the next header at 4.
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            ws.Cells[intRow, 1].Value = "ULB";
                            ws.Cells[intRow, 2].Value = "Dumpiste Name";
                            ws.Cells[intRow, 3].Value = "Dumpsite Area (in Acre)";
                            ws.Cells[intRow, 4].Value = "Agency Name";
                            ws.Cells[intRow, 5].Value = "Tendered quantity (in MT)";
                            ws.Cells[intRow, 6].Value = "Quantity processed till date (in MT)";
                            ws.Cells[intRow, 7].Value = "Daily Target for Processing (in MT)";
                            ws.Cells[intRow, 8].Value = "Target for Weekly RDF Disposal (in MT)";
                            ws.Cells[intRow, 9].Value = "Target Date of completion as per Tender";
                            ws.Cells[intRow, 10].Value = "Target Date of completion as extended";
                            ws.Cells[intRow, 11].Value = "Actual Date of completion";


                            // Headers are bold and wrapped. The long captions depend on wrapping
                            // because the column widths are fixed above.
                            using (ExcelRange r = ws.Cells[intRow, 1, intRow, 11])
                            {
                                r.Style.Font.Bold = true;
                                r.Style.WrapText = true;
                                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                r.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(133, 255, 174));
                                r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                            }
                            intRow++;

                            // Start of the bordered range, which covers only the single data row
                            // written next.
                            int intCheckRowCount = intRow;

                            // Master values are read by column position in the select * result, so
                            // reordering the table's columns changes what lands under each
                            // heading. Positions 2 and 3 fill ULB and dumpsite name.
                            ws.Cells[intRow, 1].Value = dtExelData.Rows[i][2].ToString();
                            ws.Cells[intRow, 2].Value = dtExelData.Rows[i][3].ToString();
                            // Numeric columns are parsed to double so Excel stores them as
                            // numbers. A null value leaves its cell empty.
                            if (dtExelData.Rows[i][5] != DBNull.Value)
                            {
                                ws.Cells[intRow, 3].Value = double.Parse(dtExelData.Rows[i][5].ToString());
                            }
                            // Positions 39 to 43 fill agency, tendered quantity, quantity
                            // processed, daily target and weekly target. Position 42 goes to
                            // column 6 and 41 to column 7, out of ordinal order.
                            ws.Cells[intRow, 4].Value = dtExelData.Rows[i][39].ToString();
                            if (dtExelData.Rows[i][40] != DBNull.Value)
                            {
                                ws.Cells[intRow, 5].Value = double.Parse(dtExelData.Rows[i][40].ToString());
                            }
                            if (dtExelData.Rows[i][42] != DBNull.Value)
                            {
                                ws.Cells[intRow, 6].Value = double.Parse(dtExelData.Rows[i][42].ToString());
                            }
                            if (dtExelData.Rows[i][41] != DBNull.Value)
                            {
                                ws.Cells[intRow, 7].Value = double.Parse(dtExelData.Rows[i][41].ToString());
                            }
                            if (dtExelData.Rows[i][43] != DBNull.Value)
                            {
                                ws.Cells[intRow, 8].Value = double.Parse(dtExelData.Rows[i][43].ToString());
                            }
                            // Date positions 44, 45 and 47 go through clsContant.convertDate2 and
                            // are written as whatever it returns, with no null check.
                            ws.Cells[intRow, 9].Value = clsContant.convertDate2(dtExelData.Rows[i][44].ToString());
                            ws.Cells[intRow, 10].Value = clsContant.convertDate2(dtExelData.Rows[i][45].ToString());
                            ws.Cells[intRow, 11].Value = clsContant.convertDate2(dtExelData.Rows[i][47].ToString());


                            // Thin black borders on all four edges of each cell in the range draw
                            // a full grid around the data row.
                            using (ExcelRange r = ws.Cells[intCheckRowCount, 1, intRow, 11])
                            {
                                r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                r.Style.WrapText = true;
                                r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            }

                            /// Get Detail Report

                            string strSQLDtl = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + MySqlHelper.EscapeString(dtExelData.Rows[i][3].ToString()) + "'";
                            // Daily records are matched to the master row by both ULB name and
                            // dumpsite name. There is no ordering clause, so they appear in
                            // whatever order the database returns.
                            DataTable dtblDtl = objDataTransaction.SelectDataTable(strSQLDtl);
                            if (dtblDtl.Rows.Count > 0)
                            {
                                intRow++;
                                // The detail title is merged across 14 columns, wider than the
                                // 11-column master title, to match the 14-column daily table.
                                ws.Cells[intRow, 1].Value = "Daily Processing Report";

                                using (ExcelRange r = ws.Cells[intRow, 1, intRow, 14])
                                {
                                    r.Style.Font.Bold = true;
                                    r.Merge = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    r.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                intRow++;

                                ws.Cells[intRow, 1].Value = "ULB";
                                ws.Cells[intRow, 2].Value = "Dumpiste Name";
                                ws.Cells[intRow, 3].Value = "Date";
                                ws.Cells[intRow, 4].Value = "Tendered quantity of legacy waste to be processed (In MT)";
                                ws.Cells[intRow, 5].Value = "Weighment";
                                ws.Cells[intRow, 6].Value = "Quantity of legacy waste to be processed Daily (In MT)";
                                ws.Cells[intRow, 7].Value = "Quantity processed on the day (In MT)";
                                ws.Cells[intRow, 8].Value = "% of Quantity processed on the day (In MT)";
                                ws.Cells[intRow, 9].Value = "Inert - Quantity Disposed on the Day (In MT)";
                                ws.Cells[intRow, 10].Value = "Good Earth - Quantity Disposed on the Day  (In MT)";
                                ws.Cells[intRow, 11].Value = "RDF - Quantity Disposed on the Day  (In MT)";
                                ws.Cells[intRow, 12].Value = "moisture content  - Quantity Disposed on the Day  (In MT)";
                                ws.Cells[intRow, 13].Value = "Total - Quantity Disposed on the Day  (In MT)";
                                ws.Cells[intRow, 14].Value = "Remarks";

                                using (ExcelRange r = ws.Cells[intRow, 1, intRow, 14])
                                {
                                    r.Style.Font.Bold = true;
                                    r.Style.WrapText = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    r.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    r.Style.Fill.BackgroundColor.SetColor(Color.FromArgb(102, 178, 255));
                                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                }
                                intRow++;

                                // Start of the record rows, used for the border box drawn after
                                // the loop.
                                int intCheckRowCount2 = intRow;
                                for (int j = 0; j < dtblDtl.Rows.Count; j++)
                                {
                                    // Detail cells are written only for non-null values, so a null
                                    // leaves the cell empty rather than holding an empty string.
                                    if (dtblDtl.Rows[j][2] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 1].Value = dtblDtl.Rows[j][2].ToString();
                                    }
                                    if (dtblDtl.Rows[j][3] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 2].Value = dtblDtl.Rows[j][3].ToString();
                                    }


                                    // Position 5 is the record date. It is always converted, with
                                    // no null check.
                                    ws.Cells[intRow, 3].Value = clsContant.convertDate2(dtblDtl.Rows[j][5].ToString());

                                    // Columns 4 and 6 repeat the master row's tendered quantity
                                    // and daily target on every record row, written as text rather
                                    // than parsed numbers.
                                    if (dtExelData.Rows[i][40] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 4].Value = dtExelData.Rows[i][40].ToString();
                                    }

                                    if (dtblDtl.Rows[j][8] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 5].Value = dtblDtl.Rows[j][8].ToString();
                                    }

                                    if (dtExelData.Rows[i][41] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 6].Value = dtExelData.Rows[i][41].ToString();
                                    }

                                    if (dtblDtl.Rows[j][9] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 7].Value = dtblDtl.Rows[j][9].ToString();
                                    }

                                    double dblPercent = double.NaN;
                                    // Percentage of the plan's daily target reached on this day.
                                    // Example: 45 MT processed against a daily target of 60 MT
                                    // gives 45 / 60 * 100 = 75. The value is rounded to two
                                    // decimals before the colour bands are tested, so 79.996
                                    // becomes 80 and lands in the middle band. Without either
                                    // figure the cell stays empty and, as NaN, gets no fill.
                                    if (dtblDtl.Rows[j][9] != DBNull.Value && dtExelData.Rows[i][41] != DBNull.Value)
                                    {
                                        dblPercent = double.Parse(dtblDtl.Rows[j][9].ToString()) / double.Parse(dtExelData.Rows[i][41].ToString()) * 100;
                                        dblPercent = Math.Round(dblPercent, 2);


                                        // The percentage is written as text, so Excel does not
                                        // treat column 8 as numeric.
                                        ws.Cells[intRow, 8].Value = dblPercent.ToString();
                                    }

                                    // Bands: below 50 gets a light red fill, 50 to 80 inclusive
                                    // yellow, above 80 green. Each branch restyles only column 8
                                    // of the current row.
                                    if (dblPercent < 50)
                                    {
                                        using (ExcelRange r25 = ws.Cells[intRow, 8, intRow, 8])
                                        {

                                            r25.Style.Font.Bold = true;
                                            r25.Style.WrapText = true;
                                            r25.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            r25.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            r25.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            r25.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                        }

                                    }

                                    // A NaN result matches none of the three comparisons, so the
                                    // cell keeps no fill. NaN comes from a missing figure, or from
                                    // a 0/0 daily target and processed quantity.
                                    if (dblPercent >= 50 && dblPercent <= 80)
                                    {
                                        using (ExcelRange r25 = ws.Cells[intRow, 8, intRow, 8])
                                        {

                                            r25.Style.Font.Bold = true;
                                            r25.Style.WrapText = true;
                                            r25.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            r25.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            r25.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            r25.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                        }

                                    }

                                    // A daily target of zero with a nonzero processed quantity
                                    // gives positive infinity. Rounding keeps it infinite, so it
                                    // passes this test and gets the green fill.
                                    if (dblPercent > 80)
                                    {
                                        using (ExcelRange r25 = ws.Cells[intRow, 8, intRow, 8])
                                        {

                                            r25.Style.Font.Bold = true;
                                            r25.Style.WrapText = true;
                                            r25.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            r25.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            r25.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            r25.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                        }

                                    }


                                    // Positions 15 to 19 fill the inert, good earth, RDF, moisture
                                    // and total disposal columns, in that order.
                                    if (dtblDtl.Rows[j][15] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 9].Value = dtblDtl.Rows[j][15].ToString();
                                    }

                                    if (dtblDtl.Rows[j][16] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 10].Value = dtblDtl.Rows[j][16].ToString();
                                    }

                                    if (dtblDtl.Rows[j][17] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 11].Value = dtblDtl.Rows[j][17].ToString().ToString();
                                    }

                                    if (dtblDtl.Rows[j][18] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 12].Value = dtblDtl.Rows[j][18].ToString();
                                    }

                                    if (dtblDtl.Rows[j][19] != DBNull.Value)
                                    {
                                        ws.Cells[intRow, 13].Value = dtblDtl.Rows[j][19].ToString();
                                    }
                                    // Remarks come from position 4 and are written even when null,
                                    // because DBNull converts to an empty string.
                                    ws.Cells[intRow, 14].Value = dtblDtl.Rows[j][4].ToString();

                                    // Advancing after each record leaves intRow one past the last
                                    // record when the loop ends, hence intRow - 1 in the border
                                    // range below.
                                    intRow++;
                                }
                                using (ExcelRange r = ws.Cells[intCheckRowCount2, 1, intRow - 1, 14])
                                {
                                    r.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    r.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                    r.Style.WrapText = true;
                                    r.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    r.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                }
                                // Leaves a blank row after the daily table.
                                intRow++;
                            }

                            // Steps past the last row used, either the data row or the blank after
                            // a daily table, before the next dumpsite's header.
                            intRow++;
                        }





                    }


                    // intRow ends at or past the last written row, and column 14 is the widest any
                    // block reaches, so this range covers every written cell.
                    using (ExcelRange r = ws.Cells[1, 1, intRow, 14])
                    {
                        r.Style.Font.SetFromFont(new Font("Times New Roman", 12));
                    }

                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;

                    // Clearing drops any page output already buffered, so the response body holds
                    // only the workbook bytes.
                    Response.Clear();

                    // The download name uses the same visible-and-checked test as the query
                    // choice, so the name matches the exported scope. The single-ULB name takes
                    // the drop-down's displayed text.
                    if (chkAllULB.Visible && chkAllULB.Checked)
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=\"All ULB_Scalup Plan-Legacy Waste-Detail Report.xlsx\"");
                    }
                    else
                    {
                        Response.AddHeader("content-disposition", "attachment;  filename=\"" + ddlULB.SelectedItem.Text + "_Scalup Plan-Legacy Waste-Detail Report.xlsx\"");
                    }
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(pck.GetAsByteArray());
                    // The request ends here without the page's own output.
                    Response.Flush();
                    Response.SuppressContent = true;
                    Context.ApplicationInstance.CompleteRequest();
                }

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }





        protected void setCalculation(object sender, EventArgs e)
        {

        }

    }
}
