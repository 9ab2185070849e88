/*
 * Serves a logged-in user a legacy-waste scale-up report in two forms: an on-screen table of
 * weekly RDF disposal against a weekly target for each ULB and dumpsite, and a downloadable Excel
 * workbook of daily processing and disposal figures for a chosen date range. Page_Load sends users
 * without a session name to the login page, opens the pooled database connections, and on the
 * first request shows or hides navigation links by session role. btnShow_Click runs
 * ExportToHtmlTable, which splits each ULB/dumpsite's detail rows into weeks of seven and appends
 * one row per week to tableReport. btnExprotExcel_Click loads the master table and passes it to
 * ExportToExcel, which queries detail rows per master row and streams the finished file as the
 * response. Every query goes through the shared objDataTransaction, so its connections must be
 * created before any handler runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using OfficeOpenXml;     // Add Excel using statements EPPlus.dll
using OfficeOpenXml.Style;

namespace sybevan
{
    public partial class reportscaleupplanlegacywaste_dtlrdf : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Database helper behind every query on the page. Page_Load calls createDbConnections on
        /// every request, postbacks included, and ASP.NET runs Page_Load before button handlers, so
        /// the connections exist before any query is sent.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId = "", strFileNm = "", strChildId = "", strChldCatg = "", strCategory = "", strChildNew = "";

        /// <summary>
        /// Runs on every request before any click handler. It checks for a login session and opens
        /// connections. On the first request only, it sets which links are visible for the current
        /// role. Session["role"] must be set, because its ToString is called without a null check.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // With endResponse set to true, the redirect ends the request at once, so lblUser and
            // the role checks below never see a null session name.
            if (Session["name"] == null)
            {
                // Redirect to the login page if the username is null     
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();

            // Everything in this block runs only on the initial GET, not when a button posts back.
            if (!IsPostBack)
            {
                // clsContant.intTempSlNo is reached through the class name, so it is static and
                // shared by every request in the application; each first load of this page sets it
                // back to 1.
                clsContant.intTempSlNo = 1;
                LoadULB();
                LockControls();

                //Hiding and Visibling Links

                if (Session["role"].ToString() == "Administrator")
                {

                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // Both BRIVELOR roles lose all eleven dd links. Other roles leave them as the
                    // markup declares them.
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

                // Administrators see AA45, AA49, A921 and A922, and every other role sees only
                // AA47. AA46, AA48 and A923 are hidden for everyone.
                if (Session["role"].ToString() == "Administrator") //if Administrator login(clsConstant.ADMINISTRATOR) then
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

        private void LoadULB()
        {
            try
            {

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        private void LockControls()
        {
            try
            {

            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Logs the user out. It clears the forms-authentication ticket and the three session keys
        /// that Page_Load and the role checks read, abandons the session, and sends the browser to
        /// the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                // The keys are set to null one by one because Session.Abandon only takes effect at
                // the end of the request; until then they would still hold their values.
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
                // Passing false lets the page finish its normal lifecycle after the redirect
                // header is set, instead of ending the request at once.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Handles the Excel button. It loads every master row, ordered by ulb_code then slno, and
        /// every detail row, then builds the workbook from the master rows. The two date text boxes
        /// that ExportToExcel reads must hold dates that clsContant.convDate_yyymmdd accepts.
        /// </summary>
        protected void btnExprotExcel_Click(object sender, EventArgs e)
        {
            DataTable dtMaster = null;
            DataTable dtMasterDtl = null;
            int intExeclFlag = 0;
            string strSQLMaster = "";
            string strSQLMasterDtl = "";
            strSQLMaster = "select * from scaleup_plan_legacywst_master order by ulb_code,slno";
            strSQLMasterDtl = "select * from scaleup_plan_legacywst_dtl order by ulb_code,slno";
            dtMaster = objDataTransaction.SelectDataTable(strSQLMaster);
            dtMasterDtl = objDataTransaction.SelectDataTable(strSQLMasterDtl);
            // With an empty master table no workbook is built, and the page renders normally with
            // no download.
            if (dtMaster.Rows.Count > 0)
            {
                ExportToExcel(dtMaster, dtMasterDtl, intExeclFlag);
            }

        }

        /// <summary>
        /// Returns null for null. Otherwise it returns MySqlHelper.EscapeString's output, with
        /// quotes and other special characters backslash-escaped, so a value can be placed inside
        /// the single-quoted literals that the queries in this class build by concatenation.
        /// </summary>
        private static string EscapeSql(string strValue)
        {
            return strValue == null ? null : MySql.Data.MySqlClient.MySqlHelper.EscapeString(strValue);
        }

        /// <summary>
        /// Builds the weekly RDF report in tableReport. After a header row, it takes each
        /// ULB/dumpsite group from the detail table and reads that group's rows in slno order, in
        /// consecutive chunks of seven. Each chunk becomes a "week" row: the chunk's first and last
        /// challan dates, the master's weekly RDF target, the summed RDF quantity, and the
        /// percentage of target, coloured by band. A final chunk shorter than seven still gets its
        /// own row.
        /// </summary>
        public void ExportToHtmlTable()
        {
            try
            {
                // Header row. Its six cells must stay in the same order as the cells appended to
                // every week row below.
                HtmlTableRow row00 = new HtmlTableRow();

                HtmlTableCell r001 = new HtmlTableCell();
                r001.InnerText = "Name of ULB";
                r001.Style.Add("background-color", "Fuchsia");
                HtmlTableCell r002 = new HtmlTableCell();
                r002.InnerText = "Name of Dumpsite";
                r002.Style.Add("background-color", "Fuchsia");
                HtmlTableCell r003 = new HtmlTableCell();
                r003.InnerText = "Week";
                r003.Style.Add("background-color", "Fuchsia");
                HtmlTableCell r004 = new HtmlTableCell();
                r004.InnerText = "Target for Weekly RDF Disposal";
                r004.Style.Add("font-weight", "bold");
                r004.Style.Add("background-color", "Fuchsia");
                HtmlTableCell r005 = new HtmlTableCell();
                r005.InnerText = "Quantity of RDF Disposed";
                r005.Style.Add("font-weight", "bold");
                r005.Style.Add("background-color", "Fuchsia");

                HtmlTableCell r006 = new HtmlTableCell();
                r006.InnerText = " % of RDF Disposed";
                r006.Style.Add("background-color", "Fuchsia");
                r006.Style.Add("font-weight", "bold");



                row00.Cells.Add(r001);
                row00.Cells.Add(r002);
                row00.Cells.Add(r003);
                row00.Cells.Add(r004);
                row00.Cells.Add(r005);
                row00.Cells.Add(r006);

                tableReport.Rows.Add(row00);

                // Column index 2 of each result row is count(*), the number of detail rows, and so
                // the number of days, for that ULB and dumpsite pair. Groups come back in whatever
                // order the server returns them, since there is no ORDER BY.
                DataTable dtulbdumpsite = objDataTransaction.SelectDataTable("select ulb_name, dumpsite_name,count(*) from scaleup_plan_legacywst_dtl group by ulb_name,dumpsite_name");
                if (dtulbdumpsite.Rows.Count < 0)
                {
                    return;
                }
                for (int k = 0; k < dtulbdumpsite.Rows.Count; k++)
                {
                    if (int.Parse(dtulbdumpsite.Rows[k][2].ToString()) == 0)
                    {

                    }
                    else
                    {
                        int intQs = 0;
                        int intRem = 0;
                        int intTemp = 0;
                        // Number of full weeks and leftover days. Example: 17 rows gives intQs =
                        // 17 / 7 = 2 and intRem = 17 % 7 = 3, so there are two full weeks and then
                        // a three-day week. 14 rows gives 2 and 0, so there is no partial week.
                        intQs = (int.Parse(dtulbdumpsite.Rows[k][2].ToString())) / (7);
                        intRem = (int.Parse(dtulbdumpsite.Rows[k][2].ToString())) % (7);
                        // Fewer than seven rows: the whole group is one partial week, read from
                        // offset 0 (intTemp is still 0 here).
                        if (intQs == 0)
                        {
                            if (intRem != 0)
                            {
                                // MySQL "LIMIT offset,count" selects rows intTemp to intTemp +
                                // intRem - 1 in slno order; with intTemp at 0 this is the first
                                // intRem rows.
                                DataTable dtWeek = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "' order by slno limit " + intTemp.ToString() + "," + intRem.ToString());
                                if (dtWeek.Rows.Count > 0)
                                {
                                    //Sum up qnty_disposd_ontheday of particular week
                                    double dblWeekSum = 0;
                                    for (int m = 0; m < dtWeek.Rows.Count; m++)
                                    {
                                        // A day with no RDF quantity adds nothing to the week.
                                        if (dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value)
                                        {
                                            dblWeekSum = dblWeekSum + (double.Parse(dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"].ToString()));
                                        }
                                    }
                                    //Sum up qnty_disposd_ontheday of particular week
                                    string strRefDt = "";
                                    // The "Week" label is the formatted date_ref_challan of the
                                    // chunk's first and last rows, joined with " -- ". It depends
                                    // on the slno order matching date order.
                                    strRefDt = (clsContant.convertDate2(dtWeek.Rows[0]["date_ref_challan"].ToString())) + " -- " + (clsContant.convertDate2(dtWeek.Rows[dtWeek.Rows.Count - 1]["date_ref_challan"].ToString()));
                                    double dbltrgtdtwklymsw = 0, dblPercentage = 0;
                                    // The weekly target comes from the first master row matching
                                    // this ULB and dumpsite, so every week of a group is measured
                                    // against the same target. With no master row, or a null
                                    // target, the target shows 0 and the percentage stays 0.
                                    DataTable dtWeekMaster = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "'");
                                    if (dtWeekMaster.Rows.Count > 0)
                                    {
                                        if (dtWeekMaster.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                        {
                                            dbltrgtdtwklymsw = double.Parse((dtWeekMaster.Rows[0]["trgywklyrdfdisposal"]).ToString().Trim());
                                            // Percentage of target. Example: 42 disposed against a
                                            // target of 60 gives 42 / 60 * 100 = 70, which is in
                                            // the red band below.
                                            dblPercentage = (dblWeekSum / dbltrgtdtwklymsw) * 100;
                                        }
                                        // In this branch, rounding to two places happens only for
                                        // positive values. The full-week and remainder branches
                                        // below round whenever a target was read.
                                        if (dblPercentage > 0)
                                        {
                                            dblPercentage = Math.Round(dblPercentage, 2);
                                        }
                                    }
                                    // Cells are added in header order (ULB, dumpsite, week range,
                                    // target, quantity, percentage), even though the variable
                                    // names are not in that order.
                                    HtmlTableRow r12 = new HtmlTableRow();

                                    HtmlTableCell r1210 = new HtmlTableCell();
                                    r1210.InnerText = dtulbdumpsite.Rows[k][0].ToString();
                                    r12.Cells.Add(r1210);
                                    HtmlTableCell r1200 = new HtmlTableCell();
                                    r1200.InnerText = dtulbdumpsite.Rows[k][1].ToString();
                                    r12.Cells.Add(r1200);
                                    HtmlTableCell r1201 = new HtmlTableCell();
                                    r1201.InnerText = strRefDt;
                                    r12.Cells.Add(r1201);
                                    HtmlTableCell r1202 = new HtmlTableCell();
                                    r1202.InnerText = dbltrgtdtwklymsw.ToString();
                                    r12.Cells.Add(r1202);
                                    HtmlTableCell r1204 = new HtmlTableCell();
                                    r1204.InnerText = dblWeekSum.ToString();
                                    r12.Cells.Add(r1204);
                                    HtmlTableCell r1203 = new HtmlTableCell();
                                    r1203.InnerText = dblPercentage.ToString() + "%";
                                    // Bands: above 99 is green, 80 to 99 is yellow, below 80 is
                                    // red. Example: 99.5 is green, 85 is yellow, 79.99 is red, and
                                    // a group with no target (0%) is red.
                                    if (dblPercentage > 99)
                                    {
                                        r1203.Style.Add("background-color", "Green");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage >= 80 && dblPercentage <= 99)
                                    {
                                        r1203.Style.Add("background-color", "Yellow");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage < 80)
                                    {
                                        r1203.Style.Add("background-color", "Red");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    r12.Cells.Add(r1203);
                                    tableReport.Rows.Add(r12);
                                }
                            }
                        }
                        else
                        {
                            // One pass per full week. Pass j reads rows j*7 to j*7+6. For 17 rows
                            // the passes use offsets 0 and 7, leaving intTemp at 14 for the
                            // remainder.
                            for (int j = 0; j < intQs; j++)
                            {
                                // Same query as in the short-group branch, but it always asks for
                                // seven rows starting at the current offset.
                                DataTable dtWeek = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "' order by slno limit " + intTemp.ToString() + ",7");
                                if (dtWeek.Rows.Count > 0)
                                {
                                    //Sum up qnty_disposd_ontheday of particular week
                                    double dblWeekSum = 0;
                                    for (int m = 0; m < dtWeek.Rows.Count; m++)
                                    {
                                        if (dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value)
                                        {
                                            dblWeekSum = dblWeekSum + (double.Parse(dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"].ToString()));
                                        }
                                    }
                                    //Sum up qnty_disposd_ontheday of particular week
                                    string strRefDt = "";
                                    strRefDt = (clsContant.convertDate2(dtWeek.Rows[0]["date_ref_challan"].ToString())) + " -- " + (clsContant.convertDate2(dtWeek.Rows[dtWeek.Rows.Count - 1]["date_ref_challan"].ToString()));
                                    double dbltrgtdtwklymsw = 0, dblPercentage = 0;
                                    DataTable dtWeekMaster = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "'");
                                    if (dtWeekMaster.Rows.Count > 0)
                                    {
                                        if (dtWeekMaster.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                        {
                                            dbltrgtdtwklymsw = double.Parse((dtWeekMaster.Rows[0]["trgywklyrdfdisposal"]).ToString().Trim());
                                            // Unlike the short-group branch, this always rounds to
                                            // two places once a target has been read.
                                            dblPercentage = (dblWeekSum / dbltrgtdtwklymsw) * 100;
                                            dblPercentage = Math.Round(dblPercentage, 2);
                                        }
                                    }

                                    HtmlTableRow r12 = new HtmlTableRow();

                                    HtmlTableCell r1210 = new HtmlTableCell();
                                    r1210.InnerText = dtulbdumpsite.Rows[k][0].ToString();
                                    r12.Cells.Add(r1210);
                                    HtmlTableCell r1200 = new HtmlTableCell();
                                    r1200.InnerText = dtulbdumpsite.Rows[k][1].ToString();
                                    r12.Cells.Add(r1200);
                                    HtmlTableCell r1201 = new HtmlTableCell();
                                    r1201.InnerText = strRefDt;
                                    r12.Cells.Add(r1201);
                                    HtmlTableCell r1202 = new HtmlTableCell();
                                    r1202.InnerText = dbltrgtdtwklymsw.ToString();
                                    r12.Cells.Add(r1202);

                                    HtmlTableCell r1204 = new HtmlTableCell();
                                    r1204.InnerText = dblWeekSum.ToString();
                                    r12.Cells.Add(r1204);

                                    HtmlTableCell r1203 = new HtmlTableCell();
                                    r1203.InnerText = dblPercentage.ToString() + "%";
                                    if (dblPercentage > 99)
                                    {
                                        r1203.Style.Add("background-color", "Green");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage >= 80 && dblPercentage <= 99)
                                    {
                                        r1203.Style.Add("background-color", "Yellow");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage < 80)
                                    {
                                        r1203.Style.Add("background-color", "Red");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    r12.Cells.Add(r1203);
                                    tableReport.Rows.Add(r12);
                                }
                                // The offset advances after every pass, even when the query came
                                // back empty, so the next week still starts seven rows further on.
                                intTemp = intTemp + 7;
                            }

                            // Leftover days after the full weeks. They start at offset intQs * 7.
                            // Example: 17 rows gives offset 14 and a limit of 3.
                            if (intRem != 0)
                            {
                                // Reads the trailing partial week. Its row is labelled and
                                // coloured exactly like a full week, but the sum covers only
                                // intRem days and is still measured against the full weekly
                                // target.
                                DataTable dtWeek = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "' order by slno limit " + intTemp.ToString() + "," + intRem.ToString());
                                if (dtWeek.Rows.Count > 0)
                                {
                                    //Sum up qnty_disposd_ontheday of particular week
                                    double dblWeekSum = 0;
                                    for (int m = 0; m < dtWeek.Rows.Count; m++)
                                    {
                                        if (dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"] != System.DBNull.Value)
                                        {
                                            dblWeekSum = dblWeekSum + (double.Parse(dtWeek.Rows[m]["qnty_disposd_ontheday_rdf"].ToString()));
                                        }
                                    }
                                    //Sum up qnty_disposd_ontheday of particular week
                                    string strRefDt = "";
                                    strRefDt = (clsContant.convertDate2(dtWeek.Rows[0]["date_ref_challan"].ToString())) + " -- " + (clsContant.convertDate2(dtWeek.Rows[dtWeek.Rows.Count - 1]["date_ref_challan"].ToString()));
                                    double dbltrgtdtwklymsw = 0, dblPercentage = 0;
                                    DataTable dtWeekMaster = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(dtulbdumpsite.Rows[k][0].ToString()) + "' and dumpsite_name='" + EscapeSql(dtulbdumpsite.Rows[k][1].ToString()) + "'");
                                    if (dtWeekMaster.Rows.Count > 0)
                                    {
                                        if (dtWeekMaster.Rows[0]["trgywklyrdfdisposal"] != System.DBNull.Value)
                                        {
                                            dbltrgtdtwklymsw = double.Parse((dtWeekMaster.Rows[0]["trgywklyrdfdisposal"]).ToString().Trim());
                                            dblPercentage = (dblWeekSum / dbltrgtdtwklymsw) * 100;
                                            dblPercentage = Math.Round(dblPercentage, 2);
                                        }
                                    }
                                    HtmlTableRow r12 = new HtmlTableRow();

                                    HtmlTableCell r1210 = new HtmlTableCell();
                                    r1210.InnerText = dtulbdumpsite.Rows[k][0].ToString();
                                    r12.Cells.Add(r1210);
                                    HtmlTableCell r1200 = new HtmlTableCell();
                                    r1200.InnerText = dtulbdumpsite.Rows[k][1].ToString();
                                    r12.Cells.Add(r1200);
                                    HtmlTableCell r1201 = new HtmlTableCell();
                                    r1201.InnerText = strRefDt;
                                    r12.Cells.Add(r1201);
                                    HtmlTableCell r1202 = new HtmlTableCell();
                                    r1202.InnerText = dbltrgtdtwklymsw.ToString();
                                    r12.Cells.Add(r1202);
                                    HtmlTableCell r1204 = new HtmlTableCell();
                                    r1204.InnerText = dblWeekSum.ToString();
                                    r12.Cells.Add(r1204);

                                    HtmlTableCell r1203 = new HtmlTableCell();
                                    r1203.InnerText = dblPercentage.ToString() + "%";
                                    if (dblPercentage > 99)
                                    {
                                        r1203.Style.Add("background-color", "Green");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage >= 80 && dblPercentage <= 99)
                                    {
                                        r1203.Style.Add("background-color", "Yellow");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    else if (dblPercentage < 80)
                                    {
                                        r1203.Style.Add("background-color", "Red");
                                        r1203.Style.Add("font-weight", "bold");
                                    }
                                    r12.Cells.Add(r1203);
                                    tableReport.Rows.Add(r12);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the loops is logged and the method returns. Rows
                // already appended to tableReport stay, so the table can show only part of the
                // groups.
                clsLogWriter.writeEx(ex, this);
            }
        }

        public void ExportToHtmlTable2()
        {

        }

        /// <summary>
        /// Rearranges a string by fixed positions: characters 6–9, then 3–4, then 0–1, joined with
        /// "/". Example: "dd/mm/yyyy" becomes "yyyy/mm/dd". Input shorter than ten characters makes
        /// Substring throw; the exception is logged and the input is returned unchanged.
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
        /// Splits on "/", pads the first two parts to two digits, and cuts the third to its first
        /// four characters, which drops anything after the year, such as a time. The first two
        /// parts then swap places. Example: "3/7/yyyy hh:mm:ss" becomes "07/03/yyyy". Input with
        /// fewer than three parts, or a third part shorter than four characters, is returned as its
        /// ToString. A null argument throws, because ToString is called before the try.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strDateTime2 = strDateTime.ToString();
            try
            {
                string[] strDT = strDateTime.ToString().Split('/');
                if (strDT[0].Length == 1)
                {
                    strDT[0] = "0" + strDT[0];
                }
                if (strDT[1].Length == 1)
                {
                    strDT[1] = "0" + strDT[1];
                }
                strDT[2] = strDT[2].Substring(0, 4);
                strDateTime2 = strDT[1] + "/" + strDT[0] + "/" + strDT[2];
                return strDateTime2;
            }
            catch (Exception)
            {
                return strDateTime2;
            }
        }

        /// <summary>
        /// Same splitting and padding as LocalDateTime, but the output is part 3, part 1, part 2
        /// joined with "-". Example: "3/7/yyyy hh:mm" becomes "yyyy-03-07". Input that does not
        /// split into three usable parts is returned unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDateTime2 = strDateTime.ToString();
            try
            {
                string[] strDT = strDateTime.ToString().Split('/');
                if (strDT[0].Length == 1)
                {
                    strDT[0] = "0" + strDT[0];
                }
                if (strDT[1].Length == 1)
                {
                    strDT[1] = "0" + strDT[1];
                }
                strDT[2] = strDT[2].Substring(0, 4);
                strDateTime2 = strDT[2] + "-" + strDT[0] + "-" + strDT[1];
                return strDateTime2;
            }
            catch (Exception)
            {
                return strDateTime2;
            }
        }

        /// <summary>
        /// Each click appends the header row and every week row to tableReport again through
        /// ExportToHtmlTable.
        /// </summary>
        protected void btnShow_Click(object sender, System.EventArgs e)
        {
            ExportToHtmlTable();
        }

        /// <summary>
        /// Writes the daily report workbook and sends it as the response. Row 1 is a title merged
        /// across columns 1–16, and row 2 holds the headings. Each master row then adds one sheet
        /// row per detail row whose date_ref_challan falls between the two date text boxes. A
        /// master row with no such detail rows adds one "Not Reported" row. intRowNo always points
        /// at the next empty row.
        /// </summary>
        public void ExportToExcel(DataTable dtExelData, DataTable dtExcelDataDtl, int intTableFlag)
        {
            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Scale Up Plan - Daily Report");
                    int intRowNo = 1;
                    // Only columns 1–10 get explicit widths. Columns 11–16 keep the worksheet
                    // default.
                    worksheet.Column(1).Width = 20;
                    worksheet.Column(2).Width = 24;
                    worksheet.Column(3).Width = 23;
                    worksheet.Column(4).Width = 23;
                    worksheet.Column(5).Width = 35;
                    worksheet.Column(6).Width = 15;
                    worksheet.Column(7).Width = 22;
                    worksheet.Column(8).Width = 22;
                    worksheet.Column(9).Width = 40;
                    worksheet.Column(10).Width = 15;


                    if (dtExelData.Rows.Count > 0)
                    {

                        worksheet.Cells[intRowNo, 1].Value = "Daily Processing Report";
                        // The title range spans all 16 data columns, so it lines up with the
                        // headings below.
                        using (var range = worksheet.Cells[intRowNo, 1, intRowNo, 16])
                        {
                            range.Style.Font.Bold = true;
                            range.Merge = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(184, 204, 228));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }

                        intRowNo++;

                        worksheet.Cells[intRowNo, 1].Value = "ULB";
                        worksheet.Cells[intRowNo, 2].Value = "Dumpiste Name";
                        worksheet.Cells[intRowNo, 3].Value = "Date";
                        worksheet.Cells[intRowNo, 4].Value = "Tendered quantity of legacy waste to be processed (In MT)";
                        worksheet.Cells[intRowNo, 5].Value = "Weighment";
                        worksheet.Cells[intRowNo, 6].Value = "Quantity of legacy waste to be processed Daily (In MT)";
                        worksheet.Cells[intRowNo, 7].Value = "Quantity processed on the day (In MT)";
                        worksheet.Cells[intRowNo, 8].Value = "% of Quantity processed on the day (In MT)";
                        worksheet.Cells[intRowNo, 9].Value = "Inert - Quantity Disposed on the Day (In MT)";
                        worksheet.Cells[intRowNo, 10].Value = "Good Earth - Quantity Disposed on the Day  (In MT)";
                        worksheet.Cells[intRowNo, 11].Value = "RDF - Quantity Disposed on the Day  (In MT)";
                        worksheet.Cells[intRowNo, 12].Value = "moisture content  - Quantity Disposed on the Day  (In MT)";
                        worksheet.Cells[intRowNo, 13].Value = "Quantity of legacy waste to be disposed Daily (In MT)";
                        worksheet.Cells[intRowNo, 14].Value = "Total - Quantity Disposed on the Day  (In MT)";
                        worksheet.Cells[intRowNo, 15].Value = "% of Quantity disposed on the day (In MT)";
                        worksheet.Cells[intRowNo, 16].Value = "Remarks";
                        using (var range = worksheet.Cells[intRowNo, 1, intRowNo, 16])
                        {
                            range.Style.Font.Bold = true;
                            range.Style.WrapText = true;
                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 178, 255));
                            range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                            range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                            range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                        }
                        intRowNo++;
                        // Master columns used by position: 2 is the ULB name, 3 the dumpsite name,
                        // 40 goes under the tendered-quantity heading, and 41 is both the daily
                        // processing target and the divisor for the processed percentage.
                        for (int i = 0; i < dtExelData.Rows.Count; i++)
                        {
                            // Both bounds are inclusive and compared against date_ref_challan
                            // after clsContant.convDate_yyymmdd converts the text box values. Rows
                            // are listed in date order. The query runs once per master row.
                            string strSQLDtl = "select * from scaleup_plan_legacywst_dtl where ulb_name='" + EscapeSql(dtExelData.Rows[i][2].ToString()) + "' and dumpsite_name='" + EscapeSql(dtExelData.Rows[i][3].ToString()) + "' and (date_ref_challan>='" + EscapeSql(clsContant.convDate_yyymmdd(txtdate_report.Text)) + "' and date_ref_challan<='" + EscapeSql(clsContant.convDate_yyymmdd(txtdate_reportTo.Text)) + "') order by date_ref_challan";
                            DataTable dtDtl = objDataTransaction.SelectDataTable(strSQLDtl);
                            if (dtDtl.Rows.Count > 0)
                            {
                                for (int j = 0; j < dtDtl.Rows.Count; j++)
                                {
                                    // Detail columns used by position: 2 and 3 are the names, 5
                                    // the date, 8 the weighment, 7 the daily processing figure, 9
                                    // the quantity processed, 15 to 18 the four disposal figures,
                                    // 22 the daily disposal target, and 4 the remarks.
                                    if (dtDtl.Rows[j][2] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 1].Value = (dtDtl.Rows[j][2]).ToString();
                                    }
                                    if (dtDtl.Rows[j][3] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 2].Value = (dtDtl.Rows[j][3]).ToString();
                                    }
                                    worksheet.Cells[intRowNo, 3].Value = clsContant.convertDate2(dtDtl.Rows[j][5].ToString());
                                    // The tendered quantity comes from the master row, so it
                                    // repeats on every detail row of that master.
                                    if (dtExelData.Rows[i][40] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 4].Value = dtExelData.Rows[i][40];
                                    }
                                    if (dtDtl.Rows[j][8] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 5].Value = dtDtl.Rows[j][8];
                                    }
                                    if (dtDtl.Rows[j][7] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 6].Value = dtDtl.Rows[j][7];
                                    }
                                    if (dtDtl.Rows[j][9] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 7].Value = dtDtl.Rows[j][9];
                                    }
                                    // NaN, when the figures are missing, writes an empty cell
                                    // and matches no colour band.
                                    double dblPercent = double.NaN;
                                    try
                                    {
                                        // Processed percentage = detail column 9 / master column
                                        // 41 * 100. Example: 45 / 60 * 100 = 75, which falls in
                                        // the 50–80 band. If either value does not parse, the
                                        // catch logs the row's ULB, dumpsite, date and processed
                                        // cells and leaves dblPercent unset.
                                        dblPercent = ((double.Parse(dtDtl.Rows[j][9].ToString()) / (double.Parse(dtExelData.Rows[i][41].ToString()))) * 100);
                                        dblPercent = Math.Round(dblPercent, 2);
                                    }
                                    catch (Exception)
                                    {
                                        clsLogWriter.writeExMsg(Convert.ToString(worksheet.Cells[intRowNo, 1].Value), this);
                                        clsLogWriter.writeExMsg(Convert.ToString(worksheet.Cells[intRowNo, 2].Value), this);
                                        clsLogWriter.writeExMsg(Convert.ToString(worksheet.Cells[intRowNo, 3].Value), this);
                                        clsLogWriter.writeExMsg(Convert.ToString(worksheet.Cells[intRowNo, 7].Value), this);
                                    }
                                    worksheet.Cells[intRowNo, 8].Value = dblPercent;
                                    // Bands for this export: below 50 gets the (253, 218, 203)
                                    // fill, 50 to 80 gets (255, 255, 51), and above 80 gets (102,
                                    // 255, 102). These thresholds differ from the 80 and 99 used
                                    // by the on-screen table.
                                    if (dblPercent < 50)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 8, intRowNo, 8])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(253, 218, 203));
                                        }
                                    }
                                    if (dblPercent >= 50 && dblPercent <= 80)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 8, intRowNo, 8])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                        }
                                    }
                                    if (dblPercent > 80)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 8, intRowNo, 8])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                        }
                                    }
                                    // Disposal figures are copied only when not null. The total
                                    // below is recomputed from columns 15–17 rather than read from
                                    // a stored value.
                                    if (dtDtl.Rows[j][15] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 9].Value = dtDtl.Rows[j][15];
                                    }
                                    if (dtDtl.Rows[j][16] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 10].Value = dtDtl.Rows[j][16];
                                    }
                                    if (dtDtl.Rows[j][17] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 11].Value = dtDtl.Rows[j][17];
                                    }
                                    if (dtDtl.Rows[j][18] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 12].Value = dtDtl.Rows[j][18];
                                    }
                                    if (dtDtl.Rows[j][22] != System.DBNull.Value)
                                    {
                                        worksheet.Cells[intRowNo, 13].Value = dtDtl.Rows[j][22];
                                    }
                                    // Inert, good earth and RDF (columns 15 to 17); a missing one
                                    // counts as 0.
                                    double dblInert, dblGoodEarth, dblRDF, dblDisposalTarget;
                                    double.TryParse(dtDtl.Rows[j][15].ToString(), out dblInert);
                                    double.TryParse(dtDtl.Rows[j][16].ToString(), out dblGoodEarth);
                                    double.TryParse(dtDtl.Rows[j][17].ToString(), out dblRDF);
                                    // Example: inert 10, good earth 5 and RDF 3 give a total of
                                    // 18. Moisture content (column 18) is shown but is not part of
                                    // the total.
                                    double dblDisposed = dblInert + dblGoodEarth + dblRDF;
                                    worksheet.Cells[intRowNo, 14].Value = (dblDisposed).ToString();//14
                                    double dblPercent2 = double.NaN;
                                    // Disposed percentage = total / daily disposal target (detail
                                    // column 22) * 100, e.g. 18 / 20 * 100 = 90, which falls in
                                    // the green band. With no target it stays empty, like dblPercent.
                                    if (double.TryParse(dtDtl.Rows[j][22].ToString(), out dblDisposalTarget))
                                    {
                                        dblPercent2 = ((dblDisposed / dblDisposalTarget) * 100);
                                        dblPercent2 = Math.Round(dblPercent2, 2);
                                    }
                                    worksheet.Cells[intRowNo, 15].Value = dblPercent2;//15
                                    // Same three fills and thresholds as the processed-percentage
                                    // cell in column 8.
                                    if (dblPercent2 < 50)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 15, intRowNo, 15])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(253, 218, 203));
                                        }
                                    }
                                    if (dblPercent2 >= 50 && dblPercent2 <= 80)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 15, intRowNo, 15])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 255, 51));
                                        }
                                    }
                                    if (dblPercent2 > 80)
                                    {
                                        using (var range = worksheet.Cells[intRowNo, 15, intRowNo, 15])
                                        {
                                            range.Style.Font.Bold = true;
                                            range.Style.WrapText = true;
                                            range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                            range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                            range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(102, 255, 102));
                                        }
                                    }
                                    // Remarks are written without a null check; a DBNull value
                                    // becomes an empty string through ToString.
                                    worksheet.Cells[intRowNo, 16].Value = (dtDtl.Rows[j][4].ToString());
                                    // Thin black borders, wrapping and centring are applied to all
                                    // 16 columns, so blank cells in the row are framed too.
                                    using (var range = worksheet.Cells[intRowNo, 1, intRowNo, 16])
                                    {
                                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                        range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                        range.Style.WrapText = true;
                                        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                        range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    }

                                    intRowNo++;

                                }
                            }
                            else
                            {
                                // With no detail rows in the range, the row shows the master's
                                // names, tendered quantity and daily processing target. "Not
                                // Reported" goes in the date and processed-percentage cells, and
                                // columns 1–3 and 8 get the (255, 153, 153) fill.
                                worksheet.Cells[intRowNo, 1].Value = (dtExelData.Rows[i][2]).ToString();
                                worksheet.Cells[intRowNo, 2].Value = (dtExelData.Rows[i][3]).ToString();

                                if (dtExelData.Rows[i][40] != System.DBNull.Value)
                                {
                                    worksheet.Cells[intRowNo, 4].Value = dtExelData.Rows[i][40];
                                }
                                if (dtExelData.Rows[i][41] != System.DBNull.Value)
                                {
                                    worksheet.Cells[intRowNo, 6].Value = dtExelData.Rows[i][41];
                                }
                                worksheet.Cells[intRowNo, 3].Value = "Not Reported";
                                worksheet.Cells[intRowNo, 8].Value = "Not Reported";
                                using (var range = worksheet.Cells[intRowNo, 1, intRowNo, 16])
                                {
                                    range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                    range.Style.Border.Top.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Bottom.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Left.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.Border.Right.Color.SetColor(System.Drawing.Color.Black);
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                }
                                using (var range = worksheet.Cells[intRowNo, 1, intRowNo, 3])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                }
                                using (var range = worksheet.Cells[intRowNo, 8, intRowNo, 8])
                                {
                                    range.Style.Font.Bold = true;
                                    range.Style.WrapText = true;
                                    range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    range.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                    range.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                    range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.FromArgb(255, 153, 153));
                                }
                                intRowNo++;
                            }

                        }

                    }
                    // intRowNo is one past the last written row here, so the font range includes
                    // one empty row beyond the data.
                    var allCells = worksheet.Cells[1, 1, intRowNo, 16];
                    var cellFont = allCells.Style.Font;
                    cellFont.SetFromFont(new System.Drawing.Font("Times New Roman", 12));
                    worksheet.Protection.IsProtected = false;
                    worksheet.Protection.AllowSelectLockedCells = false;
                    // Clearing drops any page output already buffered, so the response body holds
                    // only the workbook bytes.
                    Response.Clear();
                    // The attachment disposition makes the browser save the file under this name
                    // instead of showing it.
                    Response.AddHeader("content-disposition", "attachment;  filename=\"" + "All ULB_Scalup Plan-Legacy Waste-Detail Report.xlsx\"");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excelPackage.GetAsByteArray());
                    // The request ends here without the page's own output.
                    Response.Flush();
                    Response.SuppressContent = true;
                    // CompleteRequest skips to the end of the request pipeline without the thread
                    // abort that Response.End raises, so the using block still disposes the
                    // package.
                    Context.ApplicationInstance.CompleteRequest();

                }


            }
            catch (Exception ex)
            {
                // Any exception while building or sending the file is logged and goes no further.
                // If it happens before Response.Clear, the page renders as usual without a
                // download.
                clsLogWriter.writeEx(ex, this);
            }


        }
        public void ExportToExcel2()
        {



        }

        /// <summary>
        /// Percentage of a dumpsite's daily processing estimate: dbldailyprocqnty /
        /// estm_qnty_tobe_processed_perday * 100, not rounded. Example: 30 against an estimate of
        /// 40 gives 75. It reads the first master row matching the ULB and dumpsite and returns 0
        /// when none matches. If the estimate fails to parse, the error is logged and 0 is
        /// returned, because the percentage is assigned only after the parse succeeds.
        /// </summary>
        private double CalculatePercentage(string strULB, string strDumpsiteNm, double dbldailyprocqnty)
        {
            double dblestm_qnty_tobe_processed_perday = 0, dblPercentage = 0;
            try
            {
                DataTable dtLegacy = objDataTransaction.SelectDataTable("select * from scaleup_plan_legacywst_master where ulb_name='" + EscapeSql(strULB) + "' and dumpsite_name='" + EscapeSql(strDumpsiteNm) + "'");
                if (dtLegacy.Rows.Count > 0)
                {
                    dblestm_qnty_tobe_processed_perday = double.Parse((dtLegacy.Rows[0]["estm_qnty_tobe_processed_perday"]).ToString().Trim());
                    dblPercentage = dbldailyprocqnty / dblestm_qnty_tobe_processed_perday * 100;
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
