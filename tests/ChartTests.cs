/*
 * Checks CHART.aspx's per-ULB totals. Rows with slno 2000 to 2999 are seeded and the page is
 * loaded. Each ULB's Y in the Chart1 table must then equal its seeded sum plus what rows outside
 * that range already hold.
 */
using System;
using System.Linq;
using Xunit;

namespace SiteTests
{
    public class ChartTests
    {
        [Fact]
        public void ChartShowsEachUlbWithItsSummedQuantity()
        {
            // Runs before seeding and again in finally, so rows left by an interrupted run don't
            // collide with the inserts.
            const string clean = "delete from scaleup_plan_legacywst_dtl where slno between 2000 and 2999";
            Site.Exec(clean);
            try
            {
                Site.Exec("insert into scaleup_plan_legacywst_dtl (slno, ulb_code, ulb_name, dumpsite_name, date_ref_challan, qnty_prcd_ontheday_inert) values " +
                          "(2001,'102','Barasat','D1','2024-01-01',10.5),(2002,'102','Barasat','D1','2024-01-02',4),(2003,'103','Howrah','D2','2024-01-01',7.25)");
                // Rows other tests may hold for these ULBs add to the sums.
                double Others(string ulb) => Convert.ToDouble(Site.Rows("select coalesce(sum(qnty_prcd_ontheday_inert),0) s from scaleup_plan_legacywst_dtl " +
                    "where ulb_name=@u and slno not between 2000 and 2999", ("@u", ulb))[0]["s"]);
                var site = new Site();
                site.Get("CHART.aspx");
                var rows = site.Table("Chart1");
                // Barasat's two rows give 10.5 + 4 = 14.5 and Howrah's one row gives 7.25; column
                // 1 of a row is X and column 2 is Y.
                Assert.Equal(14.5 + Others("Barasat"), double.Parse(rows.Single(r => r[1] == "Barasat")[2]));
                Assert.Equal(7.25 + Others("Howrah"), double.Parse(rows.Single(r => r[1] == "Howrah")[2]));
            }
            finally { Site.Exec(clean); }
        }
    }
}
