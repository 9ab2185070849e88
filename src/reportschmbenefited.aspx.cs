/*
 * Shows, and exports to Excel or CSV, a list of works with their executable road lengths and the
 * households, population and areas they benefit, for one local body or for all of them. Page_Load
 * turns away requests with no "name" in session, opens the database connections and, on the first
 * load only, fills the local-body drop-down and then restricts it to the signed-in user. The show,
 * Excel and CSV handlers each build the same sixteen-column query from the check box and the
 * drop-down and differ only in what they produce. Every handler depends on the drop-down state and
 * on the check box visibility set during that first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Text;
using OfficeOpenXml;




namespace sybevan
{
    public partial class reportschmbenefited : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm;

        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        /// <summary>
        /// Runs on every request, postbacks included, so the database connections exist before any
        /// click handler issues a query.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // With endResponse true the redirect ends the request, so the code below never reads a
            // missing session name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // Reset only on the first load, so postbacks from the buttons keep whatever value
                // other code has left in it.
                clsContant.intTempSlNo = 1;
                // LoadULB has to run before LockControls, because LockControls looks for the
                // user's local body among the drop-down items that LoadULB adds.
                LoadULB();
                LockControls();
                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if(Session["role"].ToString()=="CVC")
                {

                }
                else if (Session["role"].ToString() == "ULBUPHC")
                {

                }
                else if (Session["role"].ToString() == "ULB")
                {

                }
                
            }
        }
        /// <summary>
        /// Fills the drop-down from ulb_master in name order, using ulb_name as the text and
        /// ulb_code as the value, and selects the first entry.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> li = new System.Collections.Generic.List<ListItem>();
                // The old items are cleared only when rows come back, so an empty table leaves the
                // drop-down as it was.
                if (dt.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        li.Add(new ListItem(dt.Rows[i]["ulb_name"].ToString(), dt.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(li.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Decides what the signed-in user may choose. Only the one administrator name tested below
        /// sees the all-bodies check box. Any other user whose session name matches a ulb_name gets
        /// that body selected and the drop-down locked.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                lblAllULB.Visible = false;
                chkAllULB.Visible = false;
                if (Session["name"].ToString() == "PATHASHREE Administrator")
                {
                    lblAllULB.Visible = true;
                    chkAllULB.Visible = true;
                }
                else
                {
                    // The session name is escaped and compared with ulb_name, so the name a user
                    // signs in with has to equal a local body's name exactly.
                    DataTable dt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                    if (dt.Rows.Count > 0)
                    {
                        
                        // The match is on the item text, not the ulb_code value, and if nothing
                        // matches, the first item stays selected.
                        ListItem li = ddlULB.Items.FindByText(dt.Rows[0]["ulb_name"].ToString().Trim());
                        if (li != null)
                        {
                            ddlULB.ClearSelection();
                            li.Selected = true;

                        }
                        // The drop-down is locked whenever the row exists, even if no item
                        // matched. A name with no row at all leaves the drop-down open and the
                        // check box hidden.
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
        /// Signs out of forms authentication, clears the session keys this page reads and abandons
        /// the session, so the next request fails the check in Page_Load.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                System.Web.Security.FormsAuthentication.SignOut();

                // Remove User data from session
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;

                // Then abandon the session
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
                    // With endResponse false the rest of this request still runs before the
                    // browser follows the redirect.
                    Response.Redirect("~/default.aspx", false);
                
               
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Reads the same rows as btnShow_Click and passes them to ExportToExcel. When there are no
        /// rows, nothing is sent and no message is shown.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dt = null;
            int intTableFlag = 0;
            string strQry = "";


            // As in the shown report and the CSV, every local body is exported, ordered by ulb_code
            // and then slno, only when the check box is visible and ticked. Otherwise only the
            // works of the local body chosen in the drop-down are exported.
            if (chkAllULB.Visible == true && chkAllULB.Checked == true)
            {
                strQry = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works order by ulb_code,slno";
            }
            else
            {
                strQry = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from  pathashree_works where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.Text.Trim()) + "' order by slno";
            }


            dt = objDataTransaction.SelectDataTable(strQry);
            if (dt.Rows.Count > 0)
            {
                // intTableFlag is always 0 at this point.
                ExportToExcel(dt, intTableFlag);
            }
        }
        /// <summary>
        /// Takes a fixed-position day, month, year string and returns it as year/month/day. For
        /// example, "25/03/2024" becomes "2024/03/25". Only the positions count, so any separator
        /// works.
        /// </summary>
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                // A string shorter than ten characters makes Substring throw. The assignment never
                // happens, so the catch logs the error and returns the input unchanged.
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
        /// Swaps the first two slash-separated parts, pads each to two digits and keeps only the
        /// first four characters of the third. For example, "3/7/2024 10:15:00" gives "07/03/2024".
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            // A null argument throws here, outside the try. Malformed text inside the try, such as
            // fewer than three parts or a year part under four characters, falls through to the
            // catch and comes back unchanged.
            var szDate = strDateTime.ToString();
            try
            {
                string[] szTemp = szDate.Split('/');
                if (szTemp[0].Length == 1)
                {
                    szTemp[0] = "0" + szTemp[0];
                }
                if (szTemp[1].Length == 1)
                {
                    szTemp[1] = "0" + szTemp[1];
                }
                szTemp[2] = szTemp[2].Substring(0, 4);
                szDate = szTemp[1] + "/" + szTemp[0] + "/" + szTemp[2];
                return szDate;
            }
            catch (Exception)
            {
                return szDate;
            }

        }
        /// <summary>
        /// Uses the same parsing as LocalDateTime but outputs the third part, then the first, then
        /// the second, joined by hyphens. For example, "3/7/2024 10:15:00" gives "2024-03-07".
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            var szDate = strDateTime.ToString();
            try
            {
                string[] szTemp = szDate.Split('/');
                if (szTemp[0].Length == 1)
                {
                    szTemp[0] = "0" + szTemp[0];
                }
                if (szTemp[1].Length == 1)
                {
                    szTemp[1] = "0" + szTemp[1];
                }
                szTemp[2] = szTemp[2].Substring(0, 4);
                szDate = szTemp[2] + "-" + szTemp[0] + "-" + szTemp[1];
                return szDate;
            }
            catch (Exception)
            {

                return szDate;
            }

        }
        /// <summary>
        /// Appends one HTML table row per result row, with one cell per column, to tableReport.
        /// Only this handler adds these rows, so they are not rebuilt on later postbacks.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible==true && chkAllULB.Checked == true)
                {
                    strSql = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works order by ulb_code,slno";
                }
                else
                {

                    // ListItem.ToString returns the item text, so this filters the same way as the
                    // Excel export, which uses SelectedItem.Text.
                    strSql = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

                }

                DataTable dt = objDataTransaction.SelectDataTable(strSql);
               
                if (dt.Rows.Count > 0)
                {
                   
                    // Toggles between 0 and 1 after each row, so the second, fourth and later
                    // even-numbered rows get the active-row class.
                    int intICount = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        HtmlTableRow tRow = new HtmlTableRow();
                        if (intICount == 1)
                        {
                            tRow.Attributes.Add("class", "active-row");

                        }
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {

                            HtmlTableCell tCell = new HtmlTableCell();
                            // A database null leaves the cell empty instead of writing text.
                            if (dt.Rows[i][j] != DBNull.Value)
                            {
                                tCell.InnerText = dt.Rows[i][j].ToString();
                            }

                            tRow.Cells.Add(tCell);
                        }
                        tableReport.Rows.Add(tRow);

                        if (intICount == 0)
                        {
                            intICount = 1;
                        }
                        else
                        {
                            intICount = 0;
                        }

                    }
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('No Recor exist')", true);
                   
                }
            }
            catch (Exception ex)
            { clsLogWriter.writeEx(ex, this); }

        }
        /// <summary>
        /// Builds an EPPlus workbook and streams it to the browser. Row 1 is a title merged across
        /// 16 columns, row 2 holds the headers and data starts at row 3, with its columns matching
        /// the query's column order. Any exception is logged and nothing is sent. intTableFlag is
        /// not read.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, int intTableFlag)
        {
            try
            {
                using (ExcelPackage pack = new ExcelPackage())
                {
                    //Create the worksheet
                    ExcelWorksheet ws = pack.Workbook.Worksheets.Add("Pathashree Urban-Scheme Benefited");

                    int intRowStart = 1;
                    int intColStart = 1;

                    // Only the first ten columns get fixed widths. Columns 11 to 16 keep the
                    // default width and depend on the header wrap text.
                    ws.Column(1).Width =20;
                    ws.Column(2).Width =24;
                    ws.Column(3).Width =23;
                    ws.Column(4).Width = 23;
                    ws.Column(5).Width = 35;                   
                    ws.Column(6).Width = 15;
                    ws.Column(7).Width = 22;
                    ws.Column(8).Width = 22;
                    ws.Column(9).Width = 40;
                    ws.Column(10).Width = 15;


                    if (dtExelData.Rows.Count > 0)
                    {


                        ws.Cells[intRowStart, intColStart].Value = "Pathashree Urban 25-26 - Scheme Benefited";
                        // The title is merged across columns 1 to 16, one column for each query
                        // field.
                        using (ExcelRange Rng = ws.Cells[intRowStart, intColStart, intRowStart, 16])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Merge = true;
                            Rng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            Rng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                            Rng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                            Rng.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                            Rng.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            Rng.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);

                        }
                        intRowStart++;

                        ws.Cells[intRowStart, 1].Value = "District";
                        ws.Cells[intRowStart, 2].Value = "Assembly";

                        ws.Cells[intRowStart, 3].Value = "ULB";
                        ws.Cells[intRowStart, 4].Value = "Ward No";
                        ws.Cells[intRowStart, 5].Value = "Work Name/Road";
                        ws.Cells[intRowStart, 6].Value = "Ref. No.";
                        ws.Cells[intRowStart, 7].Value = "Implementing Agency";
                        ws.Cells[intRowStart, 8].Value = "Type of Work";
                        ws.Cells[intRowStart, 9].Value = "Type of Road";
                        ws.Cells[intRowStart, 10].Value = "Executable BT Length";
                        ws.Cells[intRowStart, 11].Value = "Executable CC Length";
                        ws.Cells[intRowStart, 12].Value = "Executable Paver Block Length";
                        ws.Cells[intRowStart, 13].Value = "Total Executable Road Length";
                        ws.Cells[intRowStart, 14].Value = "Household Benefited";
                        ws.Cells[intRowStart, 15].Value = "Population Benefited";
                        ws.Cells[intRowStart, 16].Value = "Para Benefited";



                        using (ExcelRange Rng = ws.Cells[intRowStart, 1, intRowStart, 16])
                        {
                            Rng.Style.Font.Bold = true;
                            Rng.Style.WrapText = true;
                            Rng.Style.HorizontalAlignment
                            = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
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
                        intRowStart++;
                        // Records the first data row so the border block below can start there and
                        // skip the title and header rows.
                        int intdtStartRow = intRowStart;
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {

                            intColStart = 1;
                            for (int j = 0; j < dtExelData.Columns.Count; j++)
                            {
                                // The case number is the query column index. Columns 0 to 8 are
                                // written as text, 9 to 12 (the lengths) as doubles and 13 to 15
                                // (the benefit counts) as integers, so Excel can sum the numeric
                                // ones.
                                switch (j)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                        if (dtExelData.Rows[i][j] != DBNull.Value)
                                        {
                                            ws.Cells[intRowStart, intColStart].Value = dtExelData.Rows[i][j].ToString();
                                        }
                                        break;
                              
                                 
                                    case 13:
                                    case 14:
                                    case 15:
                                        if (dtExelData.Rows[i][j] != DBNull.Value)
                                        {
                                            // Int32.Parse throws on a decimal or non-numeric
                                            // value. The outer catch then logs the error and no
                                            // file is downloaded.
                                            ws.Cells[intRowStart, intColStart].Value = Int32.Parse(dtExelData.Rows[i][j].ToString());
                                        }
                                        break;
                                    case 9:
                                    case 10:
                                    case 11:
                                    case 12:
                                        if (dtExelData.Rows[i][j] != DBNull.Value)
                                        {
                                            // Parsing uses the server's current culture for the
                                            // decimal separator.
                                            ws.Cells[intRowStart, intColStart].Value = double.Parse(dtExelData.Rows[i][j].ToString());
                                        }
                                        break;
                                }
                                // Incremented for every column, even one no case handles, so cells
                                // stay lined up with their headers.
                                intColStart++;



                            }
                            intRowStart++;

                        }
                        // After the loop intRowStart is one past the last data row. For example,
                        // with 5 rows the data fills rows 3 to 7, intRowStart ends at 8 and the
                        // border covers rows 3 to 7.
                        using (ExcelRange Rng = ws.Cells[intdtStartRow, 1, intRowStart - 1, 16])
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
                            Rng.Style.HorizontalAlignment
                            = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                            Rng.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Center;
                        }

                    }


                    // This range ends at intRowStart, so it covers one blank row after the last
                    // data row.
                    using (ExcelRange Rng = ws.Cells[1, 1, intRowStart, 16])
                    {
                        Rng.Style.Font.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    }

                    ws.Protection.IsProtected = false;
                    ws.Protection.AllowSelectLockedCells = false;


                    Response.Clear();
                    // The file name uses the drop-down text even when the all-bodies check box
                    // exported every local body.
                    Response.AddHeader("content-disposition",
                         "attachment;  filename=\"" + ddlULB.SelectedItem.Text + "_Schmeme Benefited Report.xlsx\"");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    // GetAsByteArray has to be called before the package is disposed at the end of
                    // the using block.
                    Response.BinaryWrite(pack.GetAsByteArray());
                    Response.Flush();
                    // Flushing, suppressing later page output and calling CompleteRequest ends the
                    // request without Response.End, so the page markup is not added to the file.
                    Response.SuppressContent = true;
                    Context.ApplicationInstance.CompleteRequest();
                }


            }
            catch (Exception ex)
            { clsLogWriter.writeEx(ex, this); }
        }
        protected void setCalculation(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Builds CSV text from the table. The header row holds the column names and each data row
        /// holds every value wrapped in double quotes, a quote inside doubled. Every line ends with
        /// a comma followed by CRLF. With no columns, it returns an empty string.
        /// </summary>
        public static string ToCSV(DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();

            if (dataTable.Columns.Count != 0)
            {
                foreach (DataColumn col in dataTable.Columns)
                {
                    // Column names are written without quotes, so a comma in a name would split it
                    // across two columns.
                    sb.Append(col.ColumnName + ',');
                }
                sb.Append("\r\n");
                foreach (DataRow dr in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // A DBNull value's ToString is empty, so a null field is written as a pair
                        // of quotes with nothing between them.
                        sb.Append("\"" + dr[column].ToString().Replace("\"", "\"\"") + "\",");
                    }
                    sb.Append("\r\n");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Uses the same query choice as btnShow_Click but sends the rows as a CSV attachment. A
        /// null or empty result sends nothing and shows no message.
        /// </summary>
        protected void linkDownload_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                if (chkAllULB.Visible == true && chkAllULB.Checked == true)
                {
                    strSql = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works order by ulb_code,slno";
                }
                else
                {
                    strSql = "select district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "' order by slno";

                }
                DataTable table = objDataTransaction.SelectDataTable(strSql);

                if (table != null)
                {
                    if (table.Rows.Count > 0)
                    {
                        // Headers and content are cleared so that only the CSV text and its own
                        // disposition header reach the client.
                        Response.Clear();
                        Response.ClearHeaders();
                        Response.ClearContent();

                        Response.ContentType = "text/CSV";
                        Response.AddHeader("content-disposition", "attachment; filename=\"scheme benefited.csv\"");
                        Response.Write(ToCSV(table));
                        Response.Flush();
                        Response.SuppressContent = true;
                        Context.ApplicationInstance.CompleteRequest();
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
