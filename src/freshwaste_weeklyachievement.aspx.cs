/*
 * Records a weekly achievement figure against a plant component's tendered target and shows the
 * running totals behind it. Selections cascade from ULB to plant to component type to component
 * name; each change reloads the lists below it, and LoadUnit then reads the component's unit, the
 * opening target row (isopening 'Y'), the row with the highest slno and the row just below it.
 * LoadUnit leaves the latest row's slno as the only entry in ddltarget_dt and flags an already
 * saved week in lblAchivementValidation. btnSave_Click reads both back on a later postback,
 * re-checks the target and updates that latest row to isopening 'A'. All database access goes
 * through one DbTransactionUsingPooling instance whose connections Page_Load opens on every
 * request.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class freshwaste_weeklyachievement : System.Web.UI.Page
    {
        public string strGpId;
        public string strFileNm;
        public string strCurVaccin = "";
        public string strChildId;
        public string strCurCode = "";
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        private int intFlag = 0;

        /// <summary>
        /// One instance per page object, so each request gets its own; Page_Load calls
        /// createDbConnections on it before any loader or event handler queries through it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

        /// <summary>
        /// Every user- or database-supplied value that is concatenated into the SQL text on this
        /// page passes through here. A null value becomes an empty string before
        /// MySqlHelper.EscapeString is applied.
        /// </summary>
        private static string Esc(string value)
        {
            return MySqlHelper.EscapeString(value ?? "");
        }

        protected  void Page_Load(object sender, EventArgs e)
        {
            // Redirecting with endResponse true stops the request here, so nothing below runs for
            // a request without a "name" session value.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // This runs on postbacks too, because the event handlers that follow Page_Load query
            // through the same object.
            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // intTempSlNo is reached through the type name, so it is a static member shared by
                // every request in the application, not per user.
                clsContant.intTempSlNo = 1;
                // The order matters. The ULB list must exist before LockControls can select the
                // user's ULB, and LoadPlant reads the selected ULB. It replaces the plant list
                // that LockControls filled. Component type, then name, then unit follow the same
                // chain of selected values.
                LoadULB();
                LockControls();
                LoadPlant();
                LoadComponentType();
                LoadComponentName();
                LoadUnit();
                // SetZero empties txtunit and txttarget_7days, so the second LoadUnit call is what
                // fills them again for the first render.
                SetZero();
                LoadUnit();
                // Only Administrator sees AA45, AA49 and A921. Every other role sees AA47 instead,
                // and both BRIVELOR roles also lose menu groups dd1 to dd11.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // The dd1 to dd11 controls are hidden only for the two BRIVELOR roles. The
                    // Administrator branch and the ULB-type branch above and below leave them as
                    // the markup declares them.
                    this.dd1.Visible = false;
                    this.dd2.Visible = false;
                    this.dd3.Visible = false;
                    this.dd4.Visible = false;
                    this.dd5.Visible = false;
                    this.dd6.Visible = false;
                    this.dd7.Visible = false;
                    this.dd8.Visible = false;
                    this.dd9.Visible = false;
                    this.dd10.Visible = false;
                    this.dd11.Visible = false;
                }
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
                if (Session["role"].ToString() == "Administrator")
                {
                    this.AA45.Visible = true;
                    this.AA46.Visible = false;
                    this.AA47.Visible = false;
                    this.AA48.Visible = false;
                    this.AA49.Visible = true;
                    this.A921.Visible = true;
                    this.A922.Visible = false;
                    this.A923.Visible = false;
                }
                else
                {
                    this.AA45.Visible = false;
                    this.AA46.Visible = false;
                    this.AA47.Visible = true;
                    this.AA48.Visible = false;
                    this.AA49.Visible = false;
                    this.A921.Visible = false;
                    this.A922.Visible = false;
                    this.A923.Visible = false;
                }

            }
        }

        private void LoadULB()
        {
            try
            {
                DataTable dtbl = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                // With no ULB rows, the list keeps whatever it held before, and SelectedIndex is
                // not touched.
                if (dtbl.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    List<ListItem> coll = new List<ListItem>();
                    for (int i = 0; i < dtbl.Rows.Count; i++)
                    {
                        coll.Add(new ListItem(dtbl.Rows[i]["ulb_name"].ToString(), dtbl.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(coll.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // A failed query is logged and swallowed, so page loading continues with an empty
                // or unchanged ULB list.
                clsLogWriter.writeEx(ex, this);
                return;
            }
        }

        private void LockControls()
        {
            try
            {
                // The list is enabled first so that the early return below leaves it selectable;
                // only the ULB match further down disables it.
                ddlULB.Enabled = true;

                // The check is against the session's name value, not its role. Only these two
                // exact names skip the ULB lock and the plant filtering.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    return;
                }

                // A user is tied to a ULB only when the session name equals a ulb_name. When no
                // ULB matches, the list stays enabled and its selection unchanged.
                DataTable dtbULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Esc(Session["name"].ToString().Trim()) + "'");
                if (dtbULB.Rows.Count > 0)
                {
                    // The ULB is found again in the list by its name text. If the list holds no
                    // such item, nothing is selected, but the list is still disabled.
                    ListItem liULB = ddlULB.Items.FindByText(dtbULB.Rows[0]["ulb_name"].ToString().Trim());

                    if (liULB != null)
                    {
                        ddlULB.ClearSelection();
                        liULB.Selected = true;
                    }

                    ddlULB.Enabled = false;
                }

                // The plant list is cleared even when no plants match, so a user without plants
                // sees an empty list.
                ddlplant_name.Items.Clear();

                // Plants are filtered by the session name, not by the selected ULB; for a locked
                // user both refer to the same ulb_name.
                DataTable dtbPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + Esc(Session["name"].ToString().Trim()) + "'  order by plant_name");
                List<ListItem> coll = new List<ListItem>();
                if (dtbPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbPlant.Rows.Count; i++)
                    {
                        coll.Add(new ListItem(dtbPlant.Rows[i]["plant_name"].ToString(), dtbPlant.Rows[i]["slno"].ToString()));
                    }
                    ddlplant_name.Items.AddRange(coll.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        private void SetZero()
        {
            ddlplant_name.SelectedIndex = 0;
            txtunit.Text = "";
            // The "0" is overwritten at once, so the target-for-7-days box ends up empty after
            // SetZero.
            txttarget_7days.Text = "0";
            txttarget_7days.Text = "";
        }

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

        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the current request finish normally after the redirect header
                // is set.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void btnReport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Turns dd/MM/yyyy into yyyy/MM/dd by fixed character positions.
        /// Input shorter than 10 characters throws, and the caller gets the value back unchanged.
        /// </summary>
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                // For example, "07/03/2021" becomes "2021/03/07". Characters at positions 2 and 5
                // are skipped, whatever they are.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }

        protected string LocalDateTime(System.Object strDateTime)
        {
            string strDateUp = strDateTime.ToString();

            try
            {
                // For example, "3/7/2021 10:00:00" splits into "3", "7" and "2021 10:00:00". Both
                // short parts are padded, and the third is cut to "2021", which gives
                // "07/03/2021".
                String[] strArrDate = strDateUp.Split('/');
                //adding leading zeroes
                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strArrDate[2] = strArrDate[2].Substring(0, 4);
                strDateUp = strArrDate[1] + "/" + strArrDate[0] + "/" + strArrDate[2];
                return strDateUp;
            }
            catch (Exception)
            {
                // Any input with fewer than three slash-separated parts, or a third part shorter
                // than four characters, comes back exactly as it was given.
                return strDateUp;
            }
        }

        protected string DatabaseDateTime(System.Object strDateTime)
        {
            string strDateUp = strDateTime.ToString();

            try
            {
                String[] strArrDate = strDateUp.Split('/');
                if (strArrDate[0].Length == 1)
                {
                    strArrDate[0] = "0" + strArrDate[0];
                }
                if (strArrDate[1].Length == 1)
                {
                    strArrDate[1] = "0" + strArrDate[1];
                }
                strArrDate[2] = strArrDate[2].Substring(0, 4);

                // The same parts as in LocalDateTime are joined year first with dashes. "3/7/2021
                // 10:00:00" becomes "2021-03-07".
                strDateUp = strArrDate[2] + "-" + strArrDate[0] + "-" + strArrDate[1];
                return strDateUp;
            }
            catch (Exception)
            {
                return strDateUp;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                double targetTender = 0;
                double AchivementCumulative = 0;

                // The target is re-read at save time instead of trusting the textbox, so the limit
                // check below always uses the stored opening row.
                string strTarget = "select * from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and isopening='Y'";
                DataTable dtblTarget = objDataTransaction.SelectDataTable(strTarget);
                if (dtblTarget.Rows.Count > 0)
                {
                    double.TryParse(dtblTarget.Rows[0]["target_aspertender"].ToString(), out targetTender);
                }
                else
                {
                    // Without an opening 'Y' row for this plant and component there is no limit to
                    // check against, so nothing is saved.
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Total Target must be entered first')", true);
                    return;
                }

                string strMaxSlno = "select MAX(CAST(slno AS UNSIGNED)) AS maxrec from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'";
                DataTable dtblMaxSlno = objDataTransaction.SelectDataTable(strMaxSlno);
                string strLatestSlno = "";
                if (dtblMaxSlno != null)
                {
                    // MAX over no rows yields NULL, which shows as an empty string. It is replaced
                    // by 0 so that int.Parse below succeeds.
                    if (dtblMaxSlno.Rows[0]["maxrec"].ToString() == "")
                        dtblMaxSlno.Rows[0]["maxrec"] = 0;
                    strLatestSlno = int.Parse(dtblMaxSlno.Rows[0]["maxrec"].ToString()).ToString();
                    // The number is left-padded to ten digits, so 42 becomes "0000000042". The
                    // slno comparisons that follow are string comparisons, which order rows
                    // correctly only where stored slno values share this padded width.
                    strLatestSlno = "0000000000".Substring(0, "0000000000".Length - strLatestSlno.Length) + strLatestSlno;
                }

                // The row before the latest (the last 'A' row, or the opening row) holds the
                // running total that this week's achievement adds to.
                string strTargetDtl = "select achievement_cumulative,isopening from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'" + " and slno<'" + Esc(strLatestSlno.ToString()) + "' order by slno desc limit 1";
                DataTable dtblTargetDtl = objDataTransaction.SelectDataTable(strTargetDtl);
                if (dtblTargetDtl.Rows.Count > 0)
                {
                    // When no earlier row exists, AchivementCumulative stays 0 and the whole
                    // target is still open.
                    double.TryParse(dtblTargetDtl.Rows[0]["achievement_cumulative"].ToString(), out AchivementCumulative);
                }

                // Only a previous total strictly above the target is refused here. A total equal
                // to the target passes this check, and any positive weekly figure is then caught
                // by the check below.
                if (AchivementCumulative > targetTender)
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Target already achieved')", true);
                    return;
                }

                double total_AchivementCumulative = 0;
                double achievement_7Days = 0;
                double.TryParse(AchivementCumulative.ToString().Trim(), out total_AchivementCumulative);
                // Unparsable text leaves achievement_7Days at 0, so it adds nothing. For example, with
                // target 50 and cumulative 40, a weekly 15 gives 55 and is refused, while 10 gives
                // 50 and is accepted.
                double.TryParse(txtachievement_7days.Text.Trim(), out achievement_7Days);
                total_AchivementCumulative = total_AchivementCumulative + achievement_7Days;
                if (total_AchivementCumulative > targetTender)
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Achievement can not more than Target')", true);
                    return;
                }
                // The label text was set by LoadUnit during an earlier request and is carried over
                // to this postback. It marks the latest row as already 'A'.
                if (lblAchivementValidation.Text == "Achivement already entered")
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Achivement already entered for this Target')", true);
                    return;
                }

                // These checks run only after the limit checks above. A target of "0", which
                // LoadUnit shows when the latest row has no target_7days, counts as missing.
                if (ddlplant_name.Text.Trim() == "" || txttarget_7days.Text.Trim() == "" || txttarget_7days.Text.Trim() == "0" || ddltarget_dt.SelectedItem.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // upd_dt is written as India Standard Time wall-clock text, whatever the server's
                // own zone is.
                string timeStamp = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");

                // The row updated is the one whose slno is the value of ddltarget_dt, and LoadUnit
                // sets that to the latest row. An empty weekly box stores NULL, but the cumulative
                // still adds 0 for it. Setting isopening to 'A' is what makes LoadUnit report the
                // week as already entered.
                string strUpdate = "update freshwasteplant_tartet_achivement set achievement_7days=" + (txtachievement_7days.Text.Equals("") ? "NULL" : achievement_7Days.ToString(CultureInfo.InvariantCulture)) + ",achievement_dt=" + (ddltarget_dt.SelectedItem.Text.Equals("") | ddltarget_dt.SelectedItem.Text == "dd/mm/yyyy" ? "NULL" : ("'" + Esc(clsContant.convDate_yyymmdd(ddltarget_dt.SelectedItem.Text)) + "'")) + ",achievement_cumulative=" + total_AchivementCumulative + ",isopening='A',upd_dt='" + timeStamp + "' where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and slno='" + Esc(ddltarget_dt.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString()) + "'";

                // A result of 0 means no row matched the plant, slno and component keys, and the
                // user is told the record was not saved.
                int intResult = objDataTransaction.executeNonSelectSQL(strUpdate);
                if (intResult > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
                // Every exception in this handler, including one from a target date list with no
                // selected item, ends in the same "Record not saved" message.
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // This is reached only after the update ran. The validation returns above and a
            // failed update leave the form as the user entered it.
            SetZero();
        }

        protected void setCalculation(object sender, EventArgs e)
        {

        }

        private void LoadPlant()
        {
            try
            {
                ddlplant_name.Items.Clear();

                // The ULB name text, not its code, is what filters freshwaste_plantmaster. Each
                // plant's slno becomes the item value, and the other queries match it as
                // slno_plantno.
                DataTable dtbPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + Esc(ddlULB.SelectedItem.ToString().Trim()) + "'  order by plant_name");
                List<ListItem> coll = new List<ListItem>();
                if (dtbPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbPlant.Rows.Count; i++)
                    {
                        coll.Add(new ListItem(dtbPlant.Rows[i]["plant_name"].ToString(), dtbPlant.Rows[i]["slno"].ToString()));
                    }
                    // With no plants for the ULB, the list stays empty. LoadUnit then filters by
                    // an empty plant value and finds no target rows.
                    ddlplant_name.Items.AddRange(coll.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The ULB change rebuilds everything below it. Components do not depend on the
                // ULB, but reloading them resets their selection to the first item before LoadUnit
                // runs.
                LoadComponentType();
                LoadComponentName();
                LoadPlant();
                LoadUnit();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        protected void ddlplant_name_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The plant list itself is kept, and only the component selections and the target
            // figures for the new plant are rebuilt.
            LoadComponentType();
            LoadComponentName();
            LoadUnit();
        }

        protected void ddlcomponent_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComponentName();
            LoadUnit();
        }

        protected void ddlcomponent_nm_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadUnit();
        }

        protected void ddltarget_dt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LoadUnit clears and rebuilds ddltarget_dt itself, so whatever date is picked, the
            // list ends up holding only the latest row again.
            LoadUnit();
        }

        private void LoadComponentType()
        {
            try
            {
                ddlcomponent_type.Items.Clear();

                // No ORDER BY is given, so the types appear in the order the database returns
                // them. The first one becomes the selection that LoadComponentName filters on.
                DataTable dtbComponentType = objDataTransaction.SelectDataTable("select distinct component_type from freshwasteplant_component_master");
                List<ListItem> coll = new List<ListItem>();
                if (dtbComponentType.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbComponentType.Rows.Count; i++)
                    {
                        coll.Add(new ListItem(dtbComponentType.Rows[i]["component_type"].ToString(), dtbComponentType.Rows[i]["component_type"].ToString()));
                    }
                    ddlcomponent_type.Items.AddRange(coll.ToArray());
                    ddlcomponent_type.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        private void LoadComponentName()
        {
            try
            {
                ddlcomponent_nm.Items.Clear();

                // Codes are sorted numerically, so "10" comes after "9". The item value is
                // component_cd, which the target queries match as component_cd.
                DataTable dtbComponentName = objDataTransaction.SelectDataTable("select distinct component_nm,component_cd from freshwasteplant_component_master where component_type='" + Esc(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' order by cast(component_cd as unsigned)");
                List<ListItem> coll = new List<ListItem>();
                if (dtbComponentName.Rows.Count > 0)
                {
                    for (int i = 0; i < dtbComponentName.Rows.Count; i++)
                    {
                        coll.Add(new ListItem(dtbComponentName.Rows[i]["component_nm"].ToString(), dtbComponentName.Rows[i]["component_cd"].ToString()));
                    }

                    ddlcomponent_nm.Items.AddRange(coll.ToArray());
                    // With no components for the type, the list stays empty. LoadUnit and the save
                    // queries then use an empty component code.
                    ddlcomponent_nm.SelectedIndex = 0;

                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }

        }

        private void LoadUnit()
        {
            try
            {
                // The unit is cleared first, so a component with no master row shows an empty unit
                // instead of the previous component's unit.
                txtunit.Text = "";

                DataTable dtbUnit = objDataTransaction.SelectDataTable("select unit from freshwasteplant_component_master where component_type='" + Esc(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'");
                if (dtbUnit.Rows.Count > 0)
                {
                    txtunit.Text = dtbUnit.Rows[0]["unit"].ToString();
                }

                // Every figure is reset before the queries, so a plant and component with no
                // target rows show zeros and no "already entered" flag.
                lblAchivementValidation.Text = "";
                double targetTender = 0;
                double AchivementCumulative = 0;
                double last_achivement = 0;
                double achivement7days = 0;
                txttarget_aspertender.Text = "0";
                txtlastachievement.Text = "0";
                txttarget_7days.Text = "0";
                txtachievement_7days.Text = "0";

                string strTarget = "select * from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and isopening='Y'";
                DataTable dtblTarget = objDataTransaction.SelectDataTable(strTarget);
                // The date list is emptied on every call and refilled below only from the latest
                // row, so it holds at most one date.
                if (ddltarget_dt.Items.Count > 0)
                    ddltarget_dt.Items.Clear();
                if (dtblTarget.Rows.Count > 0)
                {
                    double.TryParse(dtblTarget.Rows[0]["target_aspertender"].ToString(), out targetTender);
                    txttarget_aspertender.Text = targetTender.ToString();
                    // The opening row's cumulative is the default last achievement. The 'A' and
                    // 'N' cases below replace it, while any other isopening on the latest row,
                    // such as 'Y' when only the opening row exists, keeps it.
                    double.TryParse(dtblTarget.Rows[0]["achievement_cumulative"].ToString(), out AchivementCumulative);
                    txtlastachievement.Text = AchivementCumulative.ToString();
                }


                string strMaxSlno = "select MAX(CAST(slno AS UNSIGNED)) AS maxrec from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'";
                DataTable dtblMaxSlno = objDataTransaction.SelectDataTable(strMaxSlno);
                string strLatestSlno = "";
                if (dtblMaxSlno != null)
                {
                    if (dtblMaxSlno.Rows[0]["maxrec"].ToString() == "")
                        dtblMaxSlno.Rows[0]["maxrec"] = 0;
                    strLatestSlno = int.Parse(dtblMaxSlno.Rows[0]["maxrec"].ToString()).ToString();
                    strLatestSlno = "0000000000".Substring(0, "0000000000".Length - strLatestSlno.Length) + strLatestSlno;
                }

                // This looks up the row with the highest slno, the one a save would update. For a
                // pair with no rows the padded slno is "0000000000" and usually matches nothing.
                string strLatestDtl = "select slno,target_dt,target_7days,achievement_7days,achievement_cumulative,isopening from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'" + " and slno='" + Esc(strLatestSlno.ToString()) + "'";
                DataTable dtblLatestDtl = objDataTransaction.SelectDataTable(strLatestDtl);
                List<ListItem> collTarget = new List<ListItem>();
                if (dtblLatestDtl.Rows.Count > 0)
                {
                    if (dtblLatestDtl.Rows[0]["target_dt"] != DBNull.Value)
                    {
                        // The item text is the target date formatted by clsContant.convertDate2,
                        // and the value is the row's slno. btnSave_Click uses that value as the
                        // key of its update.
                        collTarget.Add(new ListItem(clsContant.convertDate2(dtblLatestDtl.Rows[0]["target_dt"].ToString()), dtblLatestDtl.Rows[0]["slno"].ToString()));
                        ddltarget_dt.Items.AddRange(collTarget.ToArray());
                        ddltarget_dt.SelectedIndex = 0;
                    }
                    if (dtblLatestDtl.Rows[0]["target_7days"] != DBNull.Value)
                    {
                        // When target_7days is NULL, the box keeps the "0" set above, and
                        // btnSave_Click treats that as a missing field.
                        txttarget_7days.Text = dtblLatestDtl.Rows[0]["target_7days"].ToString();
                    }

                    // The highest slno below the latest addresses the row before the latest. Its
                    // cumulative is the carried-forward figure when the latest row is still 'N'.
                    string strPrevMaxSlno = "select MAX(CAST(slno AS UNSIGNED)) AS maxrec from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and slno<'" + Esc(strLatestSlno.ToString()) + "'";
                    DataTable dtblPrevMaxSlno = objDataTransaction.SelectDataTable(strPrevMaxSlno);
                    string strPrevSlno = "";
                    // When no lower slno exists, strPrevSlno becomes "0000000000". The
                    // previous-row query then returns no rows, and the 'N' branch below throws on
                    // Rows[0], which is caught and logged.
                    if (dtblPrevMaxSlno != null)
                    {
                        if (dtblPrevMaxSlno.Rows[0]["maxrec"].ToString() == "")
                            dtblPrevMaxSlno.Rows[0]["maxrec"] = 0;
                        strPrevSlno = int.Parse(dtblPrevMaxSlno.Rows[0]["maxrec"].ToString()).ToString();
                        strPrevSlno = "0000000000".Substring(0, "0000000000".Length - strPrevSlno.Length) + strPrevSlno;
                    }

                    string strPrevDtl = "select slno,target_dt,target_7days,achievement_7days,achievement_cumulative,isopening from freshwasteplant_tartet_achivement where slno_plantno='" + Esc(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + Esc(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'" + " and slno='" + Esc(strPrevSlno.ToString()) + "'";
                    DataTable dtblPrevDtl = objDataTransaction.SelectDataTable(strPrevDtl);


                    // An 'A' latest row already holds this week's total, so its own cumulative is
                    // shown as the last achievement.
                    if (dtblLatestDtl.Rows[0]["isopening"].ToString() == "A")
                    {
                        double.TryParse(dtblLatestDtl.Rows[0]["achievement_cumulative"].ToString(), out last_achivement);
                        txtlastachievement.Text = last_achivement.ToString();
                    }
                    else if (dtblLatestDtl.Rows[0]["isopening"].ToString() == "N")
                    {
                        // An 'N' latest row has no achievement yet, so the total carried forward
                        // is the cumulative of the row before it.
                        double.TryParse(dtblPrevDtl.Rows[0]["achievement_cumulative"].ToString(), out last_achivement);
                        txtlastachievement.Text = last_achivement.ToString();
                    }

                    if (dtblLatestDtl.Rows[0]["isopening"] != DBNull.Value)
                    {
                        if (dtblLatestDtl.Rows[0]["isopening"].ToString() == "A")
                        {
                            // This exact text is what btnSave_Click compares against to refuse a
                            // second entry, so the two strings must stay identical.
                            lblAchivementValidation.Text = "Achivement already entered";
                            if (dtblLatestDtl.Rows[0]["achievement_7days"] != DBNull.Value)
                            {
                                // The saved weekly figure is shown back. If it is NULL, the box
                                // keeps "0".
                                double.TryParse(dtblLatestDtl.Rows[0]["achievement_7days"].ToString(), out achivement7days);
                                txtachievement_7days.Text = achivement7days.ToString();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure anywhere above stops the method with the fields filled so far, and the
                // error is only logged, with no message to the user.
                clsLogWriter.writeEx(ex, this);
            }
        }
    }

}
