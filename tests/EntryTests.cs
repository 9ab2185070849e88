/*
 * Each test seeds rows straight into the database, drives a page the way a browser would (login,
 * Get, Change on lists, Click with posted fields), reads the alert the page raises, and then reads
 * the tables back to check what was stored. Target rows hang off a plant through slno_plantno,
 * with isopening Y for the total target, N for a weekly target still open and A once its
 * achievement is in. The try/finally around every test that writes leaves the two tables without
 * Bally and Barasat rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace SiteTests
{
    /// <summary>
    /// Fresh-waste data entry: plant master, total target, weekly target and weekly
    /// achievement. These tests own freshwaste_plantmaster and freshwasteplant_tartet_achivement
    /// rows of the ULBs Bally (101) and Barasat (102) and remove them again.
    /// </summary>
    public class EntryTests
    {
        /// <summary>
        /// Declared const so that the InlineData attributes below can take them as arguments.
        /// </summary>
        const string PlantMaster = "freshwaste_plantmaster.aspx", TotalTarget = "freshwaste_totaltarget.aspx",
            WeeklyTarget = "freshwaste_weeklytarget.aspx", WeeklyAchievement = "freshwaste_weeklyachievement.aspx";
        /// <summary>
        /// Written in the same ten-digit zero-padded form in which the plant master page numbers
        /// new plants, as PlantMasterSavesPlantsWithNextSlnoAndTypedDates expects.
        /// </summary>
        const string Plant = "0000000701";   // the plant the target tests seed, in Barasat

        /// <summary>
        /// Joins the named columns with "|" in invariant culture, so 12.5 stays 12.5 and an empty
        /// value becomes an empty field (the "N|" case below). One assertion can then check several
        /// columns at once.
        /// </summary>
        static string Vals(Dictionary<string, object> row, params string[] keys) =>
            string.Join("|", keys.Select(k => Convert.ToString(row[k], CultureInfo.InvariantCulture)));

        /// <summary>
        /// Deletes the target rows first, since the subquery finds them through their plants, which
        /// would already be gone otherwise; Howrah rows are left alone.
        /// </summary>
        static void Clean()
        {
            Site.Exec("delete from freshwasteplant_tartet_achivement where slno_plantno in (select slno from freshwaste_plantmaster where ulb_name in ('Bally','Barasat'))");
            Site.Exec("delete from freshwaste_plantmaster where ulb_name in ('Bally','Barasat')");
        }

        /// <summary>
        /// The single plant the target tests work on: Barasat (102), capacity 10, slno Plant.
        /// </summary>
        static void SeedPlant() =>
            Site.Exec("insert into freshwaste_plantmaster(slno,ulb_code,ulb_name,plant_name,capacity) values(@s,'102','Barasat','Target test plant',10)", ("@s", Plant));

        /// <summary>A row of the target table for the seeded plant's Trommel screen (Machinery, 4).</summary>
        static void SeedTarget(string slno, string isopening, double? target = null, double? cumulative = null,
            string setDt = null, string targetDt = null, double? target7 = null, double? achievement7 = null) =>
            Site.Exec("insert into freshwasteplant_tartet_achivement(slno_plantno,slno,component_type,component_cd,component_nm,unit,target_aspertender,achievement_sofar,achievement_cumulative,set_dt,target_dt,target_7days,achievement_7days,isopening,ins_dt) " +
                      "values(@p,@s,'Machinery','4','Trommel screen','Nos',@t,@c,@c,@sd,@td,@t7,@a7,@o,now())",
                ("@p", Plant), ("@s", slno), ("@t", target), ("@c", cumulative), ("@sd", setDt), ("@td", targetDt), ("@t7", target7), ("@a7", achievement7), ("@o", isopening));

        /// <summary>
        /// Numbers and dates are cast to char, so they compare as the database prints them (dates
        /// as yyyy-MM-dd) and not as driver types. Ordering by slno makes Last() the newest row.
        /// </summary>
        static List<Dictionary<string, object>> Targets() =>
            Site.Rows("select slno,isopening,cast(target_aspertender as char) target,cast(achievement_sofar as char) sofar,cast(achievement_cumulative as char) cum," +
                      "cast(set_dt as char) set_dt,cast(target_dt as char) target_dt,cast(target_7days as char) t7,cast(achievement_7days as char) a7," +
                      "cast(achievement_dt as char) achievement_dt,unit,upd_dt from freshwasteplant_tartet_achivement where slno_plantno=@p order by slno", ("@p", Plant));

        /// <summary>Opens a target page as the Administrator and picks Barasat, the seeded plant and the Trommel screen.</summary>
        static Site OpenTargetPage(string page)
        {
            var site = Site.Login("admin", "admin@123");
            site.Get(page);
            // The order matters: in the tests the plant list follows the ULB and the component
            // names follow the type, so each choice must come after the one it depends on. Code 4
            // is Trommel screen.
            site.Change("ddlULB", "102");
            site.Change("ddlplant_name", Plant);
            site.Change("ddlcomponent_type", "Machinery");
            site.Change("ddlcomponent_nm", "4");
            return site;
        }

        /// <summary>
        /// Runs once for each of the four data entry pages, all of which show the logged-in name
        /// and the logout link.
        /// </summary>
        [Theory]
        [InlineData(PlantMaster)]
        [InlineData(TotalTarget)]
        [InlineData(WeeklyTarget)]
        [InlineData(WeeklyAchievement)]
        public void LogoutEndsTheSession(string page)
        {
            var site = Site.Login("admin", "admin@123");
            site.Get(page);
            Assert.Contains("<span id=\"lblUser\">Administrator</span>", site.Html);
            // Posting __EVENTTARGET linkLogout with an empty __EVENTARGUMENT is the postback that
            // a click on the logout link makes.
            site.Post(new() { ["__EVENTTARGET"] = "linkLogout", ["__EVENTARGUMENT"] = "" });
            Assert.EndsWith("/Account/Login.aspx", site.Url.AbsolutePath);
            // Opening the page again must also land on login, which shows the session was ended
            // and not merely left.
            site.Get(page);
            Assert.EndsWith("/Account/Login.aspx", site.Url.AbsolutePath);
        }

        [Fact]
        public void PlantMasterSavesPlantsWithNextSlnoAndTypedDates()
        {
            // Empties both tables entirely, not only the Bally and Barasat rows, so the page's
            // next slno starts from 1. Target rows go first because they refer to plants.
            Site.Exec("delete from freshwasteplant_tartet_achivement");
            Site.Exec("delete from freshwaste_plantmaster");
            try
            {
                var site = Site.Login("admin", "admin@123");
                site.Get(PlantMaster);
                site.Click("btnSave", new()
                {
                    ["ddlULB"] = "102", ["txtplant_name"] = "Barasat compost plant", ["txtcapacity"] = "12.5",
                    ["txtcivil_work_aafs_memo_dt"] = "05/03/2024", ["txttender_dt"] = "20/04/2024", ["txttimeline_tentative"] = "31/12/2024",
                    ["txtelectrical_work_aafs_memo_dt"] = "01/02/2024", ["txttimeline_tentative_electrical"] = "15/01/2025",
                    ["ddltender_called"] = "Yes", ["ddltender_finalized_call"] = "2", ["ddltender_finalized_call_electrical"] = "3",
                    ["ddlimplementing_authority"] = "ULB", ["txtremarks"] = "first",
                });
                Assert.Equal("Record saved Successfully", site.Alert());
                // The second save posts only ULB, name and capacity, so every other field is
                // optional.
                site.Click("btnSave", new() { ["ddlULB"] = "101", ["txtplant_name"] = "Bally compost plant", ["txtcapacity"] = "8" });
                Assert.Equal("Record saved Successfully", site.Alert());

                var rows = Site.Rows("select slno,ulb_code,ulb_name,plant_name,capacity,tender_called,tender_finalized_call,tender_finalized_call_electrical,implementing_authority,remarks," +
                    "cast(civil_work_aafs_memo_dt as char) memo,cast(tender_dt as char) tender,cast(timeline_tentative as char) tentative," +
                    "cast(electrical_work_aafs_memo_dt as char) emem,cast(timeline_tentative_electrical as char) etent from freshwaste_plantmaster order by slno");
                Assert.Equal(2, rows.Count);
                var a = rows[0];
                // The slno is the next number padded to ten digits: 1 for the first plant and 2
                // for the second.
                Assert.Equal("0000000001|102|Barasat|Barasat compost plant|12.5", Vals(a, "slno", "ulb_code", "ulb_name", "plant_name", "capacity"));
                // Each date typed as dd/MM/yyyy is stored as a date and comes back as yyyy-MM-dd,
                // with day and month put in place.
                Assert.Equal("2024-03-05|2024-04-20|2024-12-31|2024-02-01|2025-01-15", Vals(a, "memo", "tender", "tentative", "emem", "etent"));
                Assert.Equal("Yes|2|3|ULB|first", Vals(a, "tender_called", "tender_finalized_call", "tender_finalized_call_electrical", "implementing_authority", "remarks"));
                Assert.Equal("0000000002|101|Bally", Vals(rows[1], "slno", "ulb_code", "ulb_name"));
            }
            finally { Clean(); }
        }

        /// <summary>
        /// Five cases are run against an existing Bally plant. The same name in the same ULB is a
        /// duplicate. An empty name, a capacity of 0 or the literal text dd/MM/YYYY counts as
        /// missing. A well-formed but impossible day (31 in February) passes those checks and fails
        /// only on saving.
        /// </summary>
        [Theory]
        [InlineData("Bally old plant", "8", "05/03/2024", "Record already exist")]
        [InlineData("", "8", "05/03/2024", "Fields are mandetory")]
        [InlineData("Bally new plant", "0", "05/03/2024", "Fields are mandetory")]
        [InlineData("Bally new plant", "8", "dd/MM/YYYY", "Fields are mandetory")]
        [InlineData("Bally new plant", "8", "31/02/2024", "Record not saved")]
        public void PlantMasterRefusesDuplicateAndMissingFields(string name, string capacity, string memoDate, string alert)
        {
            Site.Exec("insert into freshwaste_plantmaster(slno,ulb_code,ulb_name,plant_name,capacity) values('0000000801','101','Bally','Bally old plant',8)");
            try
            {
                var site = Site.Login("admin", "admin@123");
                site.Get(PlantMaster);
                site.Click("btnSave", new() { ["ddlULB"] = "101", ["txtplant_name"] = name, ["txtcapacity"] = capacity, ["txtcivil_work_aafs_memo_dt"] = memoDate });
                Assert.Equal(alert, site.Alert());
                // After a refusal the typed capacity is still in the box, so the user's input is
                // kept.
                Assert.Contains($"value=\"{capacity}\"", site.Tag("txtcapacity"));
                // Only the seeded plant is there, so the refused save added nothing.
                Assert.Single(Site.Rows("select slno from freshwaste_plantmaster where ulb_name='Bally'"));
            }
            finally { Clean(); }
        }

        [Fact]
        public void UlbUserIsHeldToHisUlbWhileTheAdministratorPicksAny()
        {
            // Nothing is seeded; the finally clause removes the plant the ULB user saves.
            try
            {
                var admin = Site.Login("admin", "admin@123");
                admin.Get(PlantMaster);
                // For the Administrator the list is enabled and holds all three ULBs in this
                // order.
                Assert.DoesNotContain("disabled", admin.Tag("ddlULB"), StringComparison.OrdinalIgnoreCase);
                Assert.Equal(new[] { "Bally", "Barasat", "Howrah" }, admin.Options("ddlULB").Select(o => o.Text));

                // A ULB login gets the list disabled and preset to its own ULB.
                var ulb = Site.Login("bally", "bally@123");
                ulb.Get(PlantMaster);
                Assert.Contains("disabled=\"disabled\"", ulb.Tag("ddlULB"));
                Assert.Equal("Bally", ulb.Options("ddlULB").Single(o => o.Selected).Text);
                // No ddlULB is posted, yet the saved row must carry Bally's code and name, so the
                // page takes the ULB from the login itself.
                ulb.Click("btnSave", new() { ["txtplant_name"] = "Bally own plant", ["txtcapacity"] = "4" });
                Assert.Equal("Record saved Successfully", ulb.Alert());
                var row = Site.Rows("select ulb_code,ulb_name from freshwaste_plantmaster where plant_name='Bally own plant'").Single();
                Assert.Equal("101|Bally", Vals(row, "ulb_code", "ulb_name"));
            }
            finally { Clean(); }
        }

        [Fact]
        public void TotalTargetSavesTheOpeningRowOfPlantAndComponent()
        {
            SeedPlant();
            try
            {
                var site = Site.Login("admin", "admin@123");
                site.Get(TotalTarget);
                site.Change("ddlULB", "102");
                // Picking the ULB already selects the seeded plant, so no plant change is needed.
                Assert.Equal(Plant, site.Options("ddlplant_name").Single(o => o.Selected).Value);
                site.Change("ddlcomponent_type", "Machinery");
                // Machinery offers Shredder and Trommel screen. Code 4 is Trommel screen, and
                // choosing it fills the unit box with Nos.
                Assert.Equal(new[] { "Shredder", "Trommel screen" }, site.Options("ddlcomponent_nm").Select(o => o.Text));
                site.Change("ddlcomponent_nm", "4");
                Assert.Contains("value=\"Nos\"", site.Tag("txtunit"));
                site.Click("btnSave", new() { ["txttarget_aspertender"] = "100", ["txtachievement_sofar"] = "20" });
                Assert.Equal("Record saved Successfully", site.Alert());

                var row = Targets().Single();
                // The total target is saved as the opening row (isopening Y), and
                // achievement_sofar is also written to achievement_cumulative: 20 and 20.
                Assert.Equal("Y|100|20|20|Nos", Vals(row, "isopening", "target", "sofar", "cum", "unit"));
                Assert.Equal("Trommel screen", Site.Rows("select component_nm from freshwasteplant_tartet_achivement where slno_plantno=@p", ("@p", Plant)).Single()["component_nm"]);
            }
            finally { Clean(); }
        }

        [Fact]
        public void TotalTargetSavesTheUnitOfTheComponentShownAfterPlantAndTypeChanges()
        {
            SeedPlant();
            // A second Barasat plant, so that switching to Plant is a real change of plant.
            Site.Exec("insert into freshwaste_plantmaster(slno,ulb_code,ulb_name,plant_name,capacity) values('0000000702','102','Barasat','Another plant',5)");
            try
            {
                var site = Site.Login("admin", "admin@123");
                site.Get(TotalTarget);
                site.Change("ddlULB", "102");
                site.Change("ddlcomponent_type", "Machinery");
                Assert.Contains("value=\"Nos\"", site.Tag("txtunit"));
                // Changing the plant gives the component list other items, Composting shed and
                // Boundary wall, and the unit box follows them to Sq.m.
                site.Change("ddlplant_name", Plant);
                Assert.Equal(new[] { "Composting shed", "Boundary wall" }, site.Options("ddlcomponent_nm").Select(o => o.Text));
                Assert.Contains("value=\"Sq.m\"", site.Tag("txtunit"));
                // Choosing Machinery again leaves its first item, Shredder (code 3), selected. The
                // saved unit must be that of the component now shown, Nos, not the Sq.m shown
                // before.
                site.Change("ddlcomponent_type", "Machinery");
                site.Click("btnSave", new() { ["txttarget_aspertender"] = "100", ["txtachievement_sofar"] = "20" });
                Assert.Equal("Record saved Successfully", site.Alert());
                var row = Site.Rows("select component_type,component_cd,component_nm,unit from freshwasteplant_tartet_achivement where slno_plantno=@p", ("@p", Plant)).Single();
                Assert.Equal("Machinery|3|Shredder|Nos", Vals(row, "component_type", "component_cd", "component_nm", "unit"));
            }
            finally { Clean(); }
        }

        /// <summary>
        /// An existing opening row makes a second one a duplicate. A target of 0 or empty counts as
        /// missing, while non-numeric text passes the check and fails on saving.
        /// </summary>
        [Theory]
        [InlineData(true, "100", "Record already exist")]
        [InlineData(false, "0", "Fields are mandetory")]
        [InlineData(false, "", "Fields are mandetory")]
        [InlineData(false, "abc", "Record not saved")]
        public void TotalTargetRefusesSecondRowAndMissingTarget(bool existing, string target, string alert)
        {
            SeedPlant();
            if (existing) SeedTarget("0000000701", "Y", 50, 5);
            try
            {
                var site = OpenTargetPage(TotalTarget);
                site.Click("btnSave", new() { ["txttarget_aspertender"] = target, ["txtachievement_sofar"] = "20" });
                Assert.Equal(alert, site.Alert());
                // The count shows the refused save added no row: only the seeded one, or none.
                Assert.Equal(existing ? 1 : 0, Targets().Count);
            }
            finally { Clean(); }
        }

        [Theory]
        [InlineData("28/02/2024")]
        [InlineData(null)]   // the set date the page fills in: today
        public void WeeklyTargetSavesTargetDueSevenDaysAfterTheSetDate(string setDate)
        {
            SeedPlant();
            SeedTarget("0000000701", "Y", 100, 20);
            try
            {
                var site = OpenTargetPage(WeeklyTarget);
                // Today is taken in the Asia/Kolkata zone to match the date the page fills in,
                // whatever zone the test machine runs in.
                var set = setDate == null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("Asia/Kolkata")).Date
                    : DateTime.ParseExact(setDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                if (setDate != null) site.Change("txtset_dt", setDate);
                // Changing the set date makes the page fill the target date seven days later,
                // across month ends as well.
                Assert.Contains($"value=\"{set.AddDays(7):dd/MM/yyyy}\"", site.Tag("txttarget_dt"));
                site.Click("btnSave", new() { ["txttarget_7days"] = "12.5" });
                Assert.Equal("Record saved Successfully", site.Alert());

                var row = Targets().Last();
                // The weekly row is isopening N and carries the set and target dates, the 7-day
                // target and the unit of the component.
                Assert.Equal($"N|{set:yyyy-MM-dd}|{set.AddDays(7):yyyy-MM-dd}|12.5|Nos", Vals(row, "isopening", "set_dt", "target_dt", "t7", "unit"));
            }
            finally { Clean(); }
        }

        /// <summary>
        /// Three refusals: there is no opening row at all; the last weekly row is still N with no
        /// achievement; or the last row is A and its target date lies after the new set date.
        /// </summary>
        [Theory]
        [InlineData(null, "Total Target must be entered first")]
        [InlineData("N", "First enter acheivement for previous target")]
        [InlineData("A", "Date must be greater than previous target date")]
        public void WeeklyTargetRefusesWithoutTotalOrAchievementOrOnEarlierDate(string lastRow, string alert)
        {
            SeedPlant();
            if (lastRow != null)
            {
                SeedTarget("0000000701", "Y", 100, 20);
                // The second row's target date falls after the set date posted below, which the A
                // case needs in order to reach the date check. Cumulative 28 = 20 + achievement 8
                // keeps the A row consistent.
                SeedTarget("0000000702", lastRow, cumulative: lastRow == "A" ? 28 : null, setDt: "2024-03-08", targetDt: "2024-03-15", target7: 10, achievement7: lastRow == "A" ? 8 : null);
            }
            try
            {
                var site = OpenTargetPage(WeeklyTarget);
                site.Change("txtset_dt", "10/03/2024");
                site.Click("btnSave", new() { ["txttarget_7days"] = "10" });
                Assert.Equal(alert, site.Alert());
                // 0 or 2 rows: the refused save adds none.
                Assert.Equal(lastRow == null ? 0 : 2, Targets().Count);
            }
            finally { Clean(); }
        }

        [Fact]
        public void WeeklyAchievementCompletesTheLatestTarget()
        {
            SeedPlant();
            SeedTarget("0000000701", "Y", 100, 20);
            SeedTarget("0000000702", "N", setDt: "2024-03-01", targetDt: "2024-03-08", target7: 10);
            try
            {
                var site = OpenTargetPage(WeeklyAchievement);
                // The list offers only the open N row, with its slno as value and its target date
                // as dd/MM/yyyy text.
                Assert.Equal(("0000000702", "08/03/2024"), site.Options("ddltarget_dt").Select(o => (o.Value, o.Text)).Single());
                Assert.Contains("value=\"10\"", site.Tag("txttarget_7days"));
                // The last achievement shown is the opening row's cumulative 20, since no week has
                // been achieved yet.
                Assert.Contains("value=\"20\"", site.Tag("txtlastachievement"));
                site.Click("btnSave", new() { ["txtachievement_7days"] = "8" });
                Assert.Equal("Record saved Successfully", site.Alert());

                var row = Targets().Last();
                // Saving completes the open row: isopening becomes A, a7 is 8, achievement_dt
                // takes the target date, and cumulative is 20 + 8 = 28.
                Assert.Equal("A|8|2024-03-08|28", Vals(row, "isopening", "a7", "achievement_dt", "cum"));
                Assert.NotNull(row["upd_dt"]);

                site.Change("ddlULB", "101");   // Bally has no plant: nothing of Barasat's plant stays
                Assert.Empty(site.Options("ddltarget_dt"));
                // With no plant chosen the target falls back to 0, and the unit box changes too,
                // so no value of the Barasat plant stays on screen.
                Assert.Contains("value=\"0\"", site.Tag("txttarget_aspertender"));
                Assert.Contains("value=\"Sq.m\"", site.Tag("txtunit"));
            }
            finally { Clean(); }
        }

        [Fact]
        public void WeeklyAchievementAddsToTheLastAchievedWeekPastAnotherComponentsRow()
        {
            SeedPlant();
            SeedTarget("0000000701", "Y", 50, 20);
            SeedTarget("0000000702", "A", cumulative: 28, setDt: "2024-03-01", targetDt: "2024-03-08", target7: 10, achievement7: 8);
            // A Shredder opening row (slno 0000000703) lies between the achieved Trommel week
            // (0000000702) and the open one (0000000704).
            Site.Exec("insert into freshwasteplant_tartet_achivement(slno_plantno,slno,component_type,component_cd,component_nm,unit,target_aspertender,achievement_sofar,achievement_cumulative,isopening,ins_dt) " +
                      "values(@p,'0000000703','Machinery','3','Shredder','Nos',40,0,0,'Y',now())", ("@p", Plant));
            SeedTarget("0000000704", "N", setDt: "2024-03-08", targetDt: "2024-03-15", target7: 10);
            try
            {
                var site = OpenTargetPage(WeeklyAchievement);
                // The last achievement must come from the Trommel row's cumulative 28, passing
                // over the Shredder row's 0. Saving 5 then gives 28 + 5 = 33.
                Assert.Contains("value=\"28\"", site.Tag("txtlastachievement"));
                site.Click("btnSave", new() { ["txtachievement_7days"] = "5" });
                Assert.Equal("Record saved Successfully", site.Alert());
                Assert.Equal("0000000704|A|5|33", Vals(Targets().Last(), "slno", "isopening", "a7", "cum"));
            }
            finally { Clean(); }
        }

        /// <summary>
        /// With the last row A, a new achievement would be a second entry for the same target. With
        /// an open N row, 25 on top of the cumulative 28 makes 53, more than the total target of
        /// 50.
        /// </summary>
        [Theory]
        [InlineData("A", "5", "Achivement already entered for this Target")]
        [InlineData("N", "25", "Achievement can not more than Target")]
        public void WeeklyAchievementRefusesSecondEntryAndPassingTheTargetOverWeeks(string lastRow, string achievement, string alert)
        {
            SeedPlant();
            SeedTarget("0000000701", "Y", 50, 20);
            SeedTarget("0000000702", "A", cumulative: 28, setDt: "2024-03-01", targetDt: "2024-03-08", target7: 10, achievement7: 8);
            if (lastRow == "N") SeedTarget("0000000703", "N", setDt: "2024-03-08", targetDt: "2024-03-15", target7: 10);
            try
            {
                var site = OpenTargetPage(WeeklyAchievement);
                site.Click("btnSave", new() { ["txtachievement_7days"] = achievement });
                Assert.Equal(alert, site.Alert());
                var row = Targets().Last();
                // The last row is unchanged: A with 8 kept, or still N with a7 empty.
                Assert.Equal(lastRow == "A" ? "A|8" : "N|", Vals(row, "isopening", "a7"));
            }
            finally { Clean(); }
        }

        [Theory]
        [InlineData("admin", "admin@123", WeeklyAchievement, true, false)]
        [InlineData("bally", "bally@123", TotalTarget, false, false)]
        [InlineData("brivelor", "brivelor@123", PlantMaster, false, true)]
        [InlineData("brivelor", "brivelor@123", WeeklyTarget, false, true)]
        public void RoleMenuShowsTheRolesLinks(string user, string password, string page, bool admin, bool brivelor)
        {
            // Across these logins and pages, AA45, AA49 and A921 appear exactly for the
            // Administrator and AA47 exactly for the others. AA46, AA48, A922 and A923 appear for
            // none of them, and dd1 to dd11 appear for all but brivelor.
            var site = Site.Login(user, password);
            site.Get(page);
            foreach (var id in new[] { "AA45", "AA49", "A921" }) Assert.Equal(admin, site.Tag(id) != null);
            Assert.Equal(!admin, site.Tag("AA47") != null);
            foreach (var id in new[] { "AA46", "AA48", "A922", "A923" }) Assert.Null(site.Tag(id));
            for (int i = 1; i <= 11; i++) Assert.Equal(!brivelor, site.Tag("dd" + i) != null);
        }
    }
}
