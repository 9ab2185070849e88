/*
 * Tests the Pathashree benefit entry page and its report through logged-in Site sessions, against
 * rows written straight into pathashree_works. The constructor first runs Dispose to clear the
 * 3000-3999 slno band, then inserts four works: three for ULB 101 across wards 1 and 2, one for
 * ULB 102, and none for 103. Each test logs in, drives the page by postbacks and button presses,
 * then checks the page markup, its alert, the stored row read back through Saved, or a downloaded
 * CSV or workbook. The tests share these rows, so they depend on the assembly-wide setting that
 * runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace SiteTests
{
    /// <summary>Pathashree benefit entry and its report, on pathashree_works rows 3001-3004 (Bally, Barasat; none in Howrah).</summary>
    public class PathashreeTests : IDisposable
    {
        /// <summary>
        /// Page paths, resolved against Site.Base by Site.Get.
        /// </summary>
        const string Entry = "pathashreeschemebenefited.aspx", Report = "reportschmbenefited.aspx";

        public PathashreeTests()
        {
            // Clearing first means rows left in the band by a run that stopped before Dispose do
            // not sit beside the four inserted below.
            Dispose();
            // Only 3001 carries benefit figures (10, 40, 1); the others hold NULL, which the
            // report shows as empty cells. Each exe_total is exe_bt + exe_cc + exe_pl, e.g. 1.5 +
            // 0.5 + 0 = 2 for 3001.
            Site.Exec(@"insert into pathashree_works (slno,ulb_code,ulb_name,district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited) values
                (3001,'101','Bally','Howrah','Bally','Bally Municipality','1','Bally Road A','R-1','PWD','New','BT',1.5,0.5,0,2,10,40,1),
                (3002,'101','Bally','Howrah','Bally','Bally Municipality','1','Bally Road B','R-2','KMDA','Repair','CC',0,3.25,0,3.25,NULL,NULL,NULL),
                (3003,'101','Bally','Howrah','Bally','Bally Municipality','2','Bally Road C','R-3','PWD','New','BT',1,0,0,1,NULL,NULL,NULL),
                (3004,'102','Barasat','North 24 Parganas','Barasat','Barasat Municipality','7','Barasat Road D','R-4','Barasat Mun','New','Paver',0,0,4.5,4.5,NULL,NULL,NULL)");
        }

        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so this runs
        /// after each test and removes the whole band, not just the four rows.
        /// </summary>
        public void Dispose() => Site.Exec("delete from pathashree_works where slno between 3000 and 3999");

        static object[] Saved(int slno)
        {
            // Reads the stored row directly, bypassing the site. Indexing [0] throws when the slno
            // is absent, and NULL columns come back as null.
            var r = Site.Rows("select hh_benefited h,pop_benefited p,area_benefited a from pathashree_works where slno=@s", ("@s", slno))[0];
            return new[] { r["h"], r["p"], r["a"] };
        }

        /// <summary>
        /// Keeps page order, so the assertions check the order of the options as well as their
        /// texts.
        /// </summary>
        static IEnumerable<string> Texts(Site site, string list) => site.Options(list).Select(o => o.Text);

        [Fact]
        public void UlbUserPicksWardAndRoadAndSavesBenefits()
        {
            // A ULB user bound to 101, so the ward list holds only Bally's wards 1 and 2.
            var site = Site.Login("bally", "bally@123");
            site.Get(Entry);
            Assert.Equal(new[] { "1", "2" }, Texts(site, "ddlWard"));
            // Change posts with __EVENTTARGET set, so the server refills ddlRoad for ward 2, which
            // has only 3003.
            site.Change("ddlWard", "2");
            Assert.Equal(new[] { "Bally Road C" }, Texts(site, "ddlRoad"));
            site.Change("ddlWard", "1");
            // Option values are the slno, which is why the next line selects a road by its row
            // number.
            Assert.Equal(new[] { ("3001", "Bally Road A"), ("3002", "Bally Road B") }, site.Options("ddlRoad").Select(o => (o.Value, o.Text)));
            site.Change("ddlRoad", "3002");
            // After a road is chosen, its agency and exe_total (3.25 for 3002) are shown in the
            // read-only boxes.
            Assert.Contains("value=\"KMDA\"", site.Tag("txtagncy_nm"));
            Assert.Contains("value=\"3.25\"", site.Tag("txtexecrdlngth"));
            // These values override the fields the current form would post; every other field goes
            // back as the page holds it.
            site.Click("btnSave", new() { ["txtHHbenefited"] = "120", ["txtPopbenefited"] = "480", ["txtAreabenefited"] = "3" });
            Assert.Equal("Record updated successfully", site.Alert());
            // 3002 held NULLs before, so these three figures can only come from this save.
            Assert.Equal(new object[] { 120, 480, 3 }, Saved(3002));
        }

        [Fact]
        public void BoxesShowTheSelectedRoadsFiguresSoOneCanBeChangedAlone()
        {
            var site = Site.Login("bally", "bally@123");
            // With nothing chosen, the first ward and first road (3001) are selected, so the boxes
            // show 3001's figures.
            site.Get(Entry);
            Assert.Contains("value=\"40\"", site.Tag("txtPopbenefited"));
            // Only the household box is overridden; the other two post their prefilled 40 and 1,
            // so nothing else changes.
            site.Click("btnSave", new() { ["txtHHbenefited"] = "12" });
            Assert.Equal(new object[] { 12, 40, 1 }, Saved(3001));
            // For this to read 12, 40, 2, the page returned by the first save must still hold 12
            // in the household box, since it is posted again unchanged.
            site.Click("btnSave", new() { ["txtAreabenefited"] = "2" });
            Assert.Equal(new object[] { 12, 40, 2 }, Saved(3001));
        }

        [Fact]
        public void NumberThatDoesNotParseIsNotSaved()
        {
            var site = Site.Login("bally", "bally@123");
            site.Get(Entry);
            Assert.Contains("value=\"10\"", site.Tag("txtHHbenefited"));
            // "12a" does not parse, and the whole save is refused: the valid 99 and 9 are not
            // written either, so 3001 keeps 10, 40, 1.
            site.Click("btnSave", new() { ["txtHHbenefited"] = "12a", ["txtPopbenefited"] = "99", ["txtAreabenefited"] = "9" });
            Assert.Equal("Record not saved", site.Alert());
            Assert.Equal(new object[] { 10, 40, 1 }, Saved(3001));
        }

        [Fact]
        public void AdministratorChoosesAnotherUlbAndGetsItsWardsAndRoads()
        {
            // An administrator login, free to pick any ULB.
            var site = Site.Login("pathashree", "pathashree@123");
            site.Get(Entry);
            Assert.DoesNotContain("isabled", site.Tag("ddlULB"));   // neither disabled="disabled" nor class aspNetDisabled
            // Howrah (103) is listed although the fixture gives it no works.
            Assert.Equal(new[] { "Bally", "Barasat", "Howrah" }, Texts(site, "ddlULB"));
            // Bally, the first ULB, is selected by default, so its wards 1 and 2 are listed.
            Assert.Equal(new[] { "1", "2" }, Texts(site, "ddlWard"));
            // One postback on the ULB list refills wards, roads and the boxes for the first road
            // of the new ULB.
            site.Change("ddlULB", "102");
            Assert.Equal(new[] { "7" }, Texts(site, "ddlWard"));
            Assert.Equal(new[] { ("3004", "Barasat Road D") }, site.Options("ddlRoad").Select(o => (o.Value, o.Text)));
            Assert.Contains("value=\"Barasat Mun\"", site.Tag("txtagncy_nm"));
            Assert.Contains("value=\"4.5\"", site.Tag("txtexecrdlngth"));
            site.Click("btnSave", new() { ["txtHHbenefited"] = "5", ["txtPopbenefited"] = "20", ["txtAreabenefited"] = "2" });
            Assert.Equal("Record updated successfully", site.Alert());
            Assert.Equal(new object[] { 5, 20, 2 }, Saved(3004));
        }

        [Fact]
        public void UlbUserIsHeldToHisUlb()
        {
            var site = Site.Login("bally", "bally@123");
            foreach (var page in new[] { Entry, Report })
            {
                site.Get(page);
                // Single throws unless exactly one option is marked selected.
                Assert.Equal("Bally", site.Options("ddlULB").Single(o => o.Selected).Text);
                Assert.Contains("disabled=\"disabled\"", site.Tag("ddlULB"));
            }
        }

        [Fact]
        public void UlbUserReportShowsHisWorksAsTableCsvAndWorkbook()
        {
            var site = Site.Login("bally", "bally@123");
            site.Get(Report);
            // The all-ULB checkbox is not rendered at all for a ULB user.
            Assert.Null(site.Tag("chkAllULB"));
            site.Click("btnShow");
            var rows = site.Table("tableReport");
            // One header row plus Bally's three works; 3004 belongs to Barasat and is left out.
            Assert.Equal(4, rows.Count);
            Assert.Equal("District", rows[0][0]);
            Assert.Equal(new[] { "Howrah", "Bally", "Bally Municipality", "1", "Bally Road A", "R-1", "PWD", "New", "BT", "1.5", "0.5", "0", "2", "10", "40", "1" }, rows[1]);
            // Column 13 is hh_benefited, empty for 3002's NULL.
            Assert.Equal(new[] { "Bally Road B", "" }, new[] { rows[2][4], rows[2][13] });
            Assert.All(rows, r => Assert.Equal(16, r.Count));

            // Fires the download link the way its postback script would, against the table page
            // btnShow returned.
            site.Post(new() { ["__EVENTTARGET"] = "Linkdownload", ["__EVENTARGUMENT"] = "" });
            Assert.Contains("scheme benefited.csv", site.Disposition);
            // Every line ends in a comma, values are quoted and NULLs become "". The final ""
            // comes from the CRLF after the last row.
            var lines = site.Html.Split("\r\n");
            Assert.Equal(new[] { "district,asmbly,ulb_pathashree,ward_no,wk_name,ref_no,impl_agency,type_wrk,type_rd,exe_bt,exe_cc,exe_pl,exe_total,hh_benefited,pop_benefited,area_benefited,",
                "\"Howrah\",\"Bally\",\"Bally Municipality\",\"1\",\"Bally Road A\",\"R-1\",\"PWD\",\"New\",\"BT\",\"1.5\",\"0.5\",\"0\",\"2\",\"10\",\"40\",\"1\",",
                "\"Howrah\",\"Bally\",\"Bally Municipality\",\"1\",\"Bally Road B\",\"R-2\",\"KMDA\",\"Repair\",\"CC\",\"0\",\"3.25\",\"0\",\"3.25\",\"\",\"\",\"\",",
                "\"Howrah\",\"Bally\",\"Bally Municipality\",\"2\",\"Bally Road C\",\"R-3\",\"PWD\",\"New\",\"BT\",\"1\",\"0\",\"0\",\"1\",\"\",\"\",\"\",", "" }, lines);

            // After the CSV, Html holds no form, so the page is loaded again before another button
            // can be posted.
            site.Get(Report);
            site.Click("btnExprotExcel", image: true);
            Assert.Contains("Bally_Schmeme Benefited Report.xlsx", site.Disposition);
            var cells = site.Workbook();
            // Row 1 holds the title, row 2 the headings, and data starts at row 3, so Bally's
            // third work lands on row 5 and row 6 is empty.
            Assert.Equal("Pathashree Urban 25-26 - Scheme Benefited", cells["A1"]);
            Assert.Equal(new[] { "District", "Para Benefited", "Howrah", "Bally Road A", "1.5", "2", "10", "1", "Bally Road C" },
                new[] { cells["A2"], cells["P2"], cells["A3"], cells["E3"], cells["J3"], cells["M3"], cells["N3"], cells["P3"], cells["E5"] });
            Assert.False(cells.ContainsKey("A6"));
        }

        [Fact]
        public void AdministratorReportsEmptyUlbAndAllUlbs()
        {
            var site = Site.Login("pathashree", "pathashree@123");
            site.Get(Report);
            Assert.NotNull(site.Tag("chkAllULB"));
            // Howrah has no works, so the alert appears and the table keeps only its header row.
            site.Click("btnShow", new() { ["ddlULB"] = "103" });
            Assert.Equal("No Recor exist", site.Alert());
            Assert.Single(site.Table("tableReport"));

            // With the box ticked, every ULB's works are listed in slno order, whatever ddlULB
            // holds.
            site.Click("btnShow", new() { ["chkAllULB"] = "on" });
            Assert.Equal(new[] { "Bally Road A", "Bally Road B", "Bally Road C", "Barasat Road D" },
                site.Table("tableReport").Skip(1).Select(r => r[4]));

            site.Click("btnExprotExcel", image: true);
            // Four data rows from row 3 put the Barasat work on row 6.
            Assert.Equal("Barasat Road D", site.Workbook()["E6"]);

            site.Get(Report);   // unticked: the chosen ULB alone
            // Only Barasat's single work follows the headings, on row 3.
            site.Click("btnExprotExcel", new() { ["ddlULB"] = "102" }, image: true);
            Assert.Contains("Barasat_Schmeme Benefited Report.xlsx", site.Disposition);
            Assert.Equal("Barasat Road D", site.Workbook()["E3"]);
            Assert.False(site.Workbook().ContainsKey("E4"));
        }
    }
}
