/*
 * Checks five legacy-waste and plant report pages, both their on-screen tables and their Excel
 * downloads, against rows the constructor writes straight into four tables. Clean deletes fixed
 * slno bands before the inserts and again in Dispose, so each test starts from the same three
 * dumpsites, eleven daily rows and one plant with three component rows. A test calls Open to log
 * in and load a page, presses btnShow or the image button btnExprotExcel with ULB or date fields
 * set, and reads the result through Site.Table or through Sheet over Site.Workbook. AlphaHead and
 * BetaHead hold the first sixteen cells shared by three of the pages, worked out from the fixture
 * figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>
    /// The legacy-waste and plant reports, on rows each test puts in: legacy master/dtl slno 1000-1999
    /// (dumpsites "T4 Alpha" and "T4 Beta" of Bally, "T4 Gamma" of Howrah) and Howrah plant rows
    /// '0000009001'.. . The constructor clears and inserts them, Dispose deletes them.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Page paths shared by the theories below.
        /// </summary>
        const string Summary = "freshwaste_reportsummary.aspx", Plant = "freshwaste_reportplant.aspx",
            Progress = "report_scale_up_plan_legacy_waste_dtlmstr.aspx", MasterDetail = "reportscaleupplanlegacywaste.aspx",
            Daily = "reportscaleupplanlegacywaste_dtlrdf.aspx";

        public ReportTests()
        {
            // Clearing first keeps rows left in these bands by an interrupted run out of the
            // fixture.
            Clean();
            // Beta has no actual completion date, and Gamma belongs to Howrah (103) and gets no
            // daily rows, which later shows as "Not Reported" in the daily export.
            Site.Exec("insert into scaleup_plan_legacywst_master (slno, ulb_code, ulb_name, dumpsite_name, area_dumpsite, agency, estm_qnty_tobe_processed, " +
                "estm_qnty_tobe_processed_perday, qntyprocdtilldt, trgywklyrdfdisposal, trgt_dt_tender, trgt_dt_extended, actual_dt_completion) values " +
                "(1001,'101','Bally','T4 Alpha',12.5,'Agency A',5000,50,1200,70,'2025-03-31','2025-06-30','2025-05-15')," +
                "(1002,'101','Bally','T4 Beta',3,'Agency B',1000,20,100,40,'2025-12-31','2026-03-31',NULL)," +
                "(1003,'103','Howrah','T4 Gamma',1,'Agency C',100,10,10,5,'2025-01-01',NULL,NULL)");
            // Alpha: days 1-9 of Jan 2001, processed 10*d, inert 2, good earth 1, RDF d, moisture 0.5, total 3.5+d.
            // Beta: 10 and 11 Feb 2001, processed 5, inert 1.5, good earth 0.5, RDF 2, moisture 0.25, total 4.25.
            var days = Enumerable.Range(1, 9).Select(d => $"({1000 + d},'101','Bally','T4 Alpha','R{d}','2001-01-0{d}',50,'W{d}',{10 * d},2,1,{d},0.5,{3.5 + d},10)")
                .Concat(new[] { 10, 11 }.Select(d => $"({1000 + d},'101','Bally','T4 Beta','B{d}','2001-02-{d}',20,'V{d}',5,1.5,0.5,2,0.25,4.25,4)"));
            // Daily rows take slno 1001-1011. The day is written after a literal zero in the date,
            // so d must stay below 10.
            Site.Exec("insert into scaleup_plan_legacywst_dtl (slno, ulb_code, ulb_name, dumpsite_name, remarks, date_ref_challan, qnty_tobe_processed_daily, " +
                "weighment, qnty_prcd_ontheday_inert, qnty_disposd_ontheday_inert, qnty_disposd_ontheday_goodearth, qnty_disposd_ontheday_rdf, " +
                "qnty_disposd_ontheday_moisture, qnty_disposd_ontheday_total, qnty_tobe_disposed_daily) values " + string.Join(",", days));
            // Plant slno values are zero-padded strings, so the text range in Clean orders them
            // the same way numbers would.
            Site.Exec("insert into freshwaste_plantmaster (slno, ulb_code, ulb_name, plant_name, capacity, civil_work_aafs_memo_no, civil_work_aafs_memo_dt, " +
                "civil_work_aafs_amt, wkord_no, wkord_dt, wkord_amt, electrical_work_aafs_memo_no) values " +
                "('0000009001','103','Howrah','T4 Plant',50,'CM-1','2024-04-01',1250000.5,'WO-1','2024-05-02',1000000,'EM-1')");
            // One component, the composting shed, has an opening row ('Y', no target date) and a
            // weekly row ('A', target 50, achieved 40, cumulative 140). The shredder has only an
            // opening row.
            Site.Exec("insert into freshwasteplant_tartet_achivement (slno, slno_plantno, component_type, component_cd, component_nm, unit, target_aspertender, " +
                "achievement_sofar, achievement_cumulative, target_dt, target_7days, achievement_7days, isopening) values " +
                "('0000009001','0000009001','Civil Works','1','Composting shed','Sq.m',500,100,100,NULL,NULL,NULL,'Y')," +
                "('0000009002','0000009001','Civil Works','1','Composting shed','Sq.m',500,100,140,'2025-01-07',50,40,'A')," +
                "('0000009003','0000009001','Machinery','3','Shredder','Nos',2,0,0,NULL,NULL,NULL,'Y')");
        }

        public void Dispose() => Clean();

        static void Clean()
        {
            // Master and daily rows share the 1000-1999 band but sit in separate tables, so each
            // table needs its own delete.
            Site.Exec("delete from scaleup_plan_legacywst_master where slno between 1000 and 1999");
            Site.Exec("delete from scaleup_plan_legacywst_dtl where slno between 1000 and 1999");
            Site.Exec("delete from freshwasteplant_tartet_achivement where slno between '0000009001' and '0000009999'");
            Site.Exec("delete from freshwaste_plantmaster where slno between '0000009001' and '0000009999'");
        }

        /// <summary>
        /// Defaults to the administrator account; each call logs in with a new session and its own
        /// cookies.
        /// </summary>
        static Site Open(string page, string user = "admin", string password = "admin@123")
        {
            var site = Site.Login(user, password);
            site.Get(page);
            return site;
        }

        /// <summary>The downloaded sheet's rows, each as its cells A.. up to the given column ("" where empty).</summary>
        static Dictionary<int, string[]> Sheet(Site site, int columns)
        {
            // Row numbers come from the digits of each cell reference, and each row is padded to a
            // fixed width. For example "P3" goes to row 3, column index 15, and cells beyond the
            // width are dropped. A row with no cells has no key, so ContainsKey shows where the
            // sheet ends.
            var cells = site.Workbook();
            return cells.Keys.Select(k => int.Parse(Regex.Match(k, @"\d+").Value)).Distinct().ToDictionary(r => r,
                r => Enumerable.Range(0, columns).Select(c => cells.TryGetValue((char)('A' + c) + r.ToString(), out var v) ? v : "").ToArray());
        }

        // Alpha: 1200 + 450 processed of 5000 = 33%; Beta: 100 + 10 of 1000 = 11%, no actual completion date.
        static readonly string[] AlphaHead = { "Bally", "T4 Alpha", "Agency A", "12.5", "5000", "50", "1650", "33%", "70", "31/03/2025", "30/06/2025", "15/05/2025", "18", "9", "45", "4.5" };
        /// <summary>
        /// The last four cells are Alpha's nine-day sums (inert 2 × 9 = 18, good earth 9, RDF 1+…+9
        /// = 45, moisture 4.5) and Beta's two days (3, 1, 4, 0.5).
        /// </summary>
        static readonly string[] BetaHead = { "Bally", "T4 Beta", "Agency B", "3", "1000", "20", "110", "11%", "40", "31/12/2025", "31/03/2026", "", "3", "1", "4", "0.5" };

        /// <summary>
        /// Alpha's daily totals are 4.5 through 12.5, which sum to 76.5, while 18 + 9 + 45 = 72.
        /// For Beta, 2 × 4.25 = 8.5 and 3 + 1 + 4 = 8.
        /// </summary>
        [Theory]
        [InlineData(Summary, "76.5", "8.5")]   // Total Disposed = sum of the daily totals
        [InlineData(Plant, "76.5", "8.5")]
        [InlineData(Progress, "72", "8")]      // Total Disposed = inert + good earth + RDF
        public void ShowBuildsProgressTableWithEveryValueUnderItsHeading(string page, string alphaTotal, string betaTotal)
        {
            var site = Open(page);
            // ULB 101 keeps only Bally's two dumpsites, so the table holds the header plus two
            // rows and Gamma is absent.
            site.Click("btnShow", new() { ["ddlULB"] = "101" });
            var rows = site.Table("tableReport");
            Assert.Equal(3, rows.Count);
            // Sixteen head cells plus the total column.
            Assert.Equal(17, rows[0].Count);
            Assert.Equal("Actual Date of completion", rows[0][11]);
            Assert.Equal(AlphaHead.Append(alphaTotal), rows[1]);
            Assert.Equal(BetaHead.Append(betaTotal), rows[2]);
        }

        [Theory]
        [InlineData(Summary, "76.5")]
        [InlineData(Progress, "72")]
        public void ExcelSendsProgressWorkbook(string page, string alphaTotal)
        {
            var site = Open(page);
            // image: true sends btnExprotExcel.x and .y, as a browser does for an image button.
            site.Click("btnExprotExcel", new() { ["ddlULB"] = "101" }, image: true);
            var sheet = Sheet(site, 17);
            // Headings are on row 2, Alpha on row 3 and Beta on row 4, whose completion cell is
            // empty. Nothing follows on row 5.
            Assert.Equal("Total Disposed (in MT)", sheet[2][16]);
            Assert.Equal(AlphaHead.Append(alphaTotal), sheet[3]);
            Assert.Equal("", sheet[4][11]);
            Assert.Equal("T4 Beta", sheet[4][1]);
            Assert.False(sheet.ContainsKey(5));
        }

        [Fact]
        public void PlantExcelSendsPlantRowThenItsComponents()
        {
            var site = Open(Plant);
            // Howrah holds the only plant.
            site.Click("btnExprotExcel", new() { ["ddlULB"] = "103" }, image: true);
            var sheet = Sheet(site, 15);
            Assert.Equal("Plant Wise Report", sheet[1][0]);
            Assert.Equal("Civil Works AA&FS Memo Date", sheet[2][4]);
            // The plant row fills ten columns; Sheet pads the other five with "".
            Assert.Equal(new[] { "Howrah", "T4 Plant", "50", "CM-1", "01/04/2024", "1250000.5", "WO-1", "02/05/2024", "1000000", "EM-1", "", "", "", "", "" }, sheet[3]);
            // Row 4 is the heading row for the component block that follows.
            Assert.Equal("Cummulative Achievement", sheet[4][11]);
            // Opening row (no target date) first, then the week, then the next component.
            Assert.Equal(new[] { "Howrah", "T4 Plant", "Civil Works", "1", "Composting shed", "Sq.m", "500", "100", "", "", "", "100" }, sheet[5].Take(12));
            Assert.Equal(new[] { "Howrah", "T4 Plant", "Civil Works", "1", "Composting shed", "Sq.m", "500", "100", "07/01/2025", "50", "40", "140" }, sheet[6].Take(12));
            Assert.Equal(new[] { "Howrah", "T4 Plant", "Machinery", "3", "Shredder", "Nos", "2", "0", "", "", "", "0" }, sheet[7].Take(12));
            Assert.False(sheet.ContainsKey(8));
        }

        [Fact]
        public void MasterDetailExcelSendsEachDumpsiteBlockThenItsDays()
        {
            // Day 3's processed figure and Beta's daily target become NULL, to show which cells
            // and percentages stay empty.
            Site.Exec("update scaleup_plan_legacywst_dtl set qnty_prcd_ontheday_inert=NULL where slno=1003");
            Site.Exec("update scaleup_plan_legacywst_master set estm_qnty_tobe_processed_perday=NULL where slno=1002");
            var site = Open(MasterDetail);
            // The page offers only the export, no Show button.
            Assert.Null(site.Tag("btnShow"));
            site.Click("btnExprotExcel", new() { ["ddlULB"] = "101" }, image: true);
            var sheet = Sheet(site, 14);
            // The master block orders its columns differently from AlphaHead: area before agency,
            // and processed-till-date before the per-day figure.
            Assert.Equal(new[] { "Bally", "T4 Alpha", "12.5", "Agency A", "5000", "1200", "50", "70", "31/03/2025", "30/06/2025", "15/05/2025" }, sheet[3].Take(11));
            // Day d of Alpha sits on row 5 + d, so day 2 is row 7 and day 9 is row 14.
            Assert.Equal("Daily Processing Report", sheet[4][0]);
            // Day 2: processed 20 of the daily 50 = 40%.
            Assert.Equal(new[] { "Bally", "T4 Alpha", "02/01/2001", "5000", "W2", "50", "20", "40", "2", "1", "2", "0.5", "5.5", "R2" }, sheet[7]);
            // Day 3 has no processed quantity and Beta no daily target: those cells and the % stay empty.
            Assert.Equal(new[] { "Bally", "T4 Alpha", "03/01/2001", "5000", "W3", "50", "", "", "2", "1", "3", "0.5", "6.5", "R3" }, sheet[8]);
            Assert.Equal("09/01/2001", sheet[14][2]);
            // Beta's block starts on row 18, with its two days on rows 21 and 22.
            Assert.Equal(new[] { "Bally", "T4 Beta", "3", "Agency B", "1000", "100", "", "40", "31/12/2025", "31/03/2026", "" }, sheet[18].Take(11));
            Assert.Equal(new[] { "10/02/2001", "11/02/2001" }, new[] { sheet[21][2], sheet[22][2] });
            // Beta has no daily target, so the target and percentage cells are empty while the
            // processed 5 remains.
            Assert.Equal(new[] { "", "5", "" }, sheet[21].Skip(5).Take(3));
            // Gamma is outside ULB 101, so nothing follows Beta's last day.
            Assert.False(sheet.ContainsKey(23));
        }

        [Fact]
        public void DailyExcelKeepsDateRangeAndMarksDumpsitesWithoutDaysNotReported()
        {
            // Day 3 loses its processed, RDF and disposal-target figures, so its total and both
            // percentages can be checked with gaps.
            Site.Exec("update scaleup_plan_legacywst_dtl set qnty_prcd_ontheday_inert=NULL, qnty_disposd_ontheday_rdf=NULL, qnty_tobe_disposed_daily=NULL where slno=1003");
            var site = Open(Daily);
            // The range includes both ends, days 2 to 5. Gamma is listed later, so this export is
            // not limited to one ULB.
            site.Click("btnExprotExcel", new() { ["txtdate_report"] = "02/01/2001", ["txtdate_reportTo"] = "05/01/2001" }, image: true);
            var rows = Sheet(site, 16).Values.ToList();
            var alpha = rows.Where(r => r[1] == "T4 Alpha").ToList();
            Assert.Equal(new[] { "02/01/2001", "03/01/2001", "04/01/2001", "05/01/2001" }, alpha.Select(r => r[2]));
            // Day 2: 20 of 50 processed = 40%; disposed 2 + 1 + 2 = 5 of 10 = 50%.
            Assert.Equal(new[] { "Bally", "T4 Alpha", "02/01/2001", "5000", "W2", "50", "20", "40", "2", "1", "2", "0.5", "10", "5", "50", "R2" }, alpha[0]);
            // Day 3 has no processed, RDF or disposal target figure: its total is 2 + 1 and both % stay empty.
            Assert.Equal(new[] { "Bally", "T4 Alpha", "03/01/2001", "5000", "W3", "50", "", "", "2", "1", "", "0.5", "", "3", "", "R3" }, alpha[1]);
            var beta = Assert.Single(rows, r => r[1] == "T4 Beta");
            // Beta's days fall outside the range, so it gets one row with "Not Reported" in place
            // of a date and a processed figure.
            Assert.Equal(new[] { "Bally", "T4 Beta", "Not Reported", "1000", "", "20", "", "Not Reported" }, beta.Take(8));
            Assert.Equal("Not Reported", Assert.Single(rows, r => r[1] == "T4 Gamma")[2]);
        }

        [Fact]
        public void ShowBuildsWeeklyRdfTable()
        {
            // Day 3 loses its RDF figure, so it drops out of Alpha's first-week sum.
            Site.Exec("update scaleup_plan_legacywst_dtl set qnty_disposd_ontheday_rdf=NULL where slno=1003");
            var site = Open(Daily);
            site.Click("btnShow");
            // Percentages are rounded to two places with trailing zeros dropped: 25/70 gives
            // 35.71% and 4/40 gives 10%.
            var rows = site.Table("tableReport");
            Assert.Equal(new[] { "Name of ULB", "Name of Dumpsite", "Week", "Target for Weekly RDF Disposal", "Quantity of RDF Disposed", "% of RDF Disposed" }, rows[0]);
            // Alpha's 9 days: a full week (RDF 1..7 without day 3's = 25 of 70) and the 2 days left (8 + 9 = 17 of 70).
            Assert.Equal(new[] {
                new List<string> { "Bally", "T4 Alpha", "01/01/2001 -- 07/01/2001", "70", "25", "35.71%" },
                new List<string> { "Bally", "T4 Alpha", "08/01/2001 -- 09/01/2001", "70", "17", "24.29%" },
                new List<string> { "Bally", "T4 Beta", "10/02/2001 -- 11/02/2001", "40", "4", "10%" } },
                rows.Where(r => r[1].StartsWith("T4 ")));
        }

        [Theory]
        [InlineData(Summary)]
        [InlineData(Plant)]
        [InlineData(Progress)]
        [InlineData(MasterDetail)]
        public void UlbUserIsLockedToHisUlbAndAdministratorsGetAllUlb(string page)
        {
            // A ULB user gets his own ULB selected and the list disabled, with no all-ULB
            // checkbox.
            var ulb = Open(page, "bally", "bally@123");
            Assert.Contains("disabled=\"disabled\"", ulb.Tag("ddlULB"));
            Assert.Equal("Bally", ulb.Options("ddlULB").Single(o => o.Selected).Text);
            Assert.Null(ulb.Tag("chkAllULB"));
            // Both administrator accounts must get an enabled list and the checkbox.
            foreach (var (user, password) in new[] { ("admin", "admin@123"), ("brivelor", "brivelor@123") })
            {
                var admin = Open(page, user, password);
                Assert.DoesNotContain("disabled", admin.Tag("ddlULB"));
                Assert.NotNull(admin.Tag("chkAllULB"));
            }
        }

        [Theory]
        [InlineData("admin", "admin@123", true)]
        [InlineData("brivelor", "brivelor@123", true)]
        [InlineData("admin", "admin@123", false)]
        public void TickingAllUlbReportsEveryUlb(string user, string password, bool tick)
        {
            var site = Open(Summary, user, password);
            // The same dictionary is reused for both presses; Click copies it, so the first press
            // leaves no button name in it.
            var values = new Dictionary<string, string> { ["ddlULB"] = "101" };
            // "on" is what a browser posts for a ticked checkbox with no value.
            if (tick) values["chkAllULB"] = "on";
            site.Click("btnShow", values);
            var sites = site.Table("tableReport").Select(r => r[1]).ToList();
            Assert.Contains("T4 Alpha", sites);
            Assert.Contains("T4 Beta", sites);
            // Only ticking brings in Howrah's Gamma, although ddlULB stays at 101.
            Assert.Equal(tick, sites.Contains("T4 Gamma"));
            site.Click("btnExprotExcel", values, image: true);
            // Two columns are enough to read each row's dumpsite name.
            Assert.Equal(tick, Sheet(site, 2).Values.Any(r => r[1] == "T4 Gamma"));
        }
    }
}
