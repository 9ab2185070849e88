/*
 * Lets a signed-in user set a seven-day target for one component of a fresh-waste plant and store
 * it as a new row. On the first request, Page_Load fills the ULB, plant, component type, component
 * name and unit controls in that order, because each query reads the selection of the control
 * filled before it. Later selection changes repeat part of that chain. The ULB reloads plants; the
 * plant reloads types, names and unit; the type reloads names and unit; the name reloads the unit.
 * The set date defaults to today in India time, and the target date is derived as the set date
 * plus seven days. Saving requires an opening total-target row and several date and achievement
 * checks against the latest stored row before inserting a row marked 'N'.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Web.Services;
using System.Data.OleDb;
using System.Resources;
using System.Globalization;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class freshwaste_weeklytarget : System.Web.UI.Page
    {
        
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Redirect with endResponse true ends the request, so nothing below runs when no
            // session name is present.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            // This runs on every request, postbacks included, so the connection exists before the
            // loaders below and before any event handler runs its queries.
            objDataTransaction.createDbConnections();

            // The same session name is used later by LockControls as the ULB name to match.
            lblUser.Text = Session["name"].ToString();            
            // The lists are filled only on the first request; on postbacks view state keeps the
            // items and selections.
            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                // LoadULB must come before LoadPlant, which reads ddlULB.SelectedItem.
                // LoadComponentType must come before LoadComponentName, which must come before
                // LoadUnit, since each filters on the previous selection.
                LoadULB();
                LockControls();
                LoadPlant();
                LoadComponentType();
                LoadComponentName();
                SetZero();
                LoadUnit();

                if (Session["role"].ToString() == "Administrator")
                {

                }

                else if (Session["role"].ToString() == "BRIVELOR" || Session["role"].ToString() == "BRIVELOR Administrator")
                {
                    // For the two BRIVELOR roles these eleven controls are hidden; every other
                    // role leaves their visibility unchanged here.
                    dd1.Visible = false; dd2.Visible = false; dd3.Visible = false; dd4.Visible = false;
                    dd5.Visible = false; dd6.Visible = false; dd7.Visible = false; dd8.Visible = false;
                    dd9.Visible = false; dd10.Visible = false; dd11.Visible = false;

                }
                else if (Session["role"].ToString() == "ULBUPHC" || Session["role"].ToString() == "ULB"
                 || Session["role"].ToString() == "CVCDISTRICT")
                {

                }
                // Of these eight controls, an Administrator sees AA45, AA49 and A921, and every
                // other role sees only AA47.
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

        /// <summary>
        /// Fills the ULB list with ulb_name as text and ulb_code as value, then selects the first
        /// entry. Any exception is logged, and the list keeps whatever it held.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULB = new List<ListItem>();
                // The clear sits inside this check, so an empty ulb_master result leaves the
                // existing items in place rather than emptying the list.
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }

        /// <summary>
        /// For a non-admin user, pins the ULB list to the ULB whose name equals the session name
        /// and preloads that ULB's plants. Page_Load calls LoadPlant afterwards, which reloads
        /// plants from the selected ULB.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // The test is on the session name, not the role. A user whose name equals one of
                // these strings keeps the ULB list open, and no plants are loaded here.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator") return;

                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    // If no list item has that text, the first entry stays selected, yet the list
                    // is still disabled below.
                    ListItem liULB = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (liULB != null)
                    {
                        ddlULB.ClearSelection();
                        liULB.Selected = true;
                    }
                    // The list is disabled only when a matching ulb_master row exists; otherwise
                    // it stays enabled.
                    ddlULB.Enabled = false;
                }
                ddlplant_name.Items.Clear();
                // Plants are filtered by the session name directly, not by the selected ULB, with
                // plant_name as text and the plant slno as value.
                DataTable dtPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + EscapeSql(Session["name"].ToString().Trim()) + "'  order by plant_name");
                List<ListItem> lstPlant = new List<ListItem>();
                if (dtPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPlant.Rows.Count; i++)
                    {
                        lstPlant.Add(new ListItem(dtPlant.Rows[i]["plant_name"].ToString(), dtPlant.Rows[i]["slno"].ToString()));
                    }
                    ddlplant_name.Items.AddRange(lstPlant.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }

        /// <summary>
        /// Every value this page quotes into SQL goes through this, except the generated insert
        /// time.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Returns the form to its defaults: today's date as the set date, the matching target
        /// date, the first plant, and blank unit and target boxes. Page_Load and a completed save
        /// both call it.
        /// </summary>
        private void SetZero()
        {
            // The zone lookup makes the default date follow India time whatever the server's own
            // zone is.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            var strTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("dd/MM/yyyy");

            txtset_dt.Text = strTime;
            // Setting Text in code does not raise TextChanged, so the handler is called directly
            // to fill the target date. For example, 05/03/2024 gives 12/03/2024.
            txtset_dt_TextChanged(this, EventArgs.Empty);
            ddlplant_name.SelectedIndex = 0;
            txtunit.Text = "";
            txttarget_7days.Text = "0";
            txttarget_7days.Text = "";
        }        
        
        /// <summary>
        /// Signs out of forms authentication, clears the three session keys and abandons the
        /// session before sending the user to the login page.
        /// </summary>
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the current page finish its lifecycle instead of ending the
                // response at this line.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }
        
        protected void btnReport_Click(object sender, EventArgs e)
        {            
            
           

        }

       

        protected void txtset_dt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // With a null provider, the '/' in the format is the current culture's date
                // separator. Text that does not fit throws, the exception is logged, and the
                // target date keeps its previous value.
                DateTime sDt = DateTime.ParseExact(txtset_dt.Text.Trim(), "dd/MM/yyyy", null);
                // Month and leap-year rollover come from AddDays. For example, 28/02/2024 becomes
                // 06/03/2024.
                sDt = sDt.AddDays(7);
                txttarget_dt.Text = sDt.ToString("dd/MM/yyyy");               
                    
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }
      
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;

        /// <summary>
        /// Reorders dd/MM/yyyy into yyyy/MM/dd. For example,
        /// "05/03/2024" becomes "2024/03/05". Input shorter than 10 characters is logged and
        /// returned as it is.
        /// </summary>
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                // Only character positions are used, so positions 2 and 5 are dropped whatever
                // they hold. For example, "05-03-2024" also gives "2024/03/05".
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
                return strValue;
            }
        }
        /// <summary>
        /// Splits on '/', pads the first two parts to two digits, keeps the first four characters
        /// of the third part to drop any time, then swaps the first two parts. For example,
        /// "3/5/2024 10:00:00 AM" becomes "05/03/2024". Fewer than three parts, or a short third
        /// part, throws, and the input string comes back unchanged.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strResult = strDateTime.ToString();
            try
            {
                string[] datetimesplit = strResult.Split('/');
                if (datetimesplit[0].Length == 1)
                {
                    datetimesplit[0] = "0" + datetimesplit[0];
                }
                if (datetimesplit[1].Length == 1)
                {
                    datetimesplit[1] = "0" + datetimesplit[1];
                }
                datetimesplit[2] = datetimesplit[2].Substring(0, 4);

                strResult = datetimesplit[1] + "/" + datetimesplit[0] + "/" + datetimesplit[2];
                return strResult;
            }
            catch (Exception)
            {
                return strResult;
            }

        }
        /// <summary>
        /// Uses the same split and padding as LocalDateTime, but joins year, first part and second
        /// part with dashes. For example, "3/5/2024 10:00:00 AM" becomes "2024-03-05". Any failure
        /// returns the input string.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strResult = strDateTime.ToString();
            try
            {
                string[] datetimesplit = strResult.Split('/');
                if (datetimesplit[0].Length == 1)
                {
                    datetimesplit[0] = "0" + datetimesplit[0];
                }
                if (datetimesplit[1].Length == 1)
                {
                    datetimesplit[1] = "0" + datetimesplit[1];
                }
                datetimesplit[2] = datetimesplit[2].Substring(0, 4);

                strResult = datetimesplit[2] + "-" + datetimesplit[0] + "-" + datetimesplit[1];
                return strResult;
            }
            catch (Exception)
            {
                return strResult;
            }
        }        

        /// <summary>
        /// Saves one seven-day target row for the selected plant and component. Each check below
        /// returns early with a browser alert, and nothing is inserted unless every check passes.
        /// Any exception is logged and reported as not saved, and the form is kept as entered.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                double dblTargetAspertender = 0;
                double dblAcheievecummulative_maxslno = 0;
                // The total target is the row marked isopening 'Y' for this plant and component.
                // If several match, only the first row's target_aspertender is read.
                string strplanttotaltarget = "select * from freshwasteplant_tartet_achivement where slno_plantno='" + EscapeSql(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and isopening='Y'";
                DataTable dtplantplantotaltarget = objDataTransaction.SelectDataTable(strplanttotaltarget);
                if (!(dtplantplantotaltarget.Rows.Count > 0))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Total Target must be entered first')", true);
                    return;
                }
                // If the total is blank or not numeric, TryParse leaves dblTargetAspertender at 0.
                // Any positive latest achievement then trips the "Target already achieved" check.
                double.TryParse(dtplantplantotaltarget.Rows[0]["target_aspertender"].ToString(), out dblTargetAspertender);

                
                
     

                // Takes the numerically highest slno among this plant and component's rows, then
                // pads it to ten digits to match the stored text. For example, 42 becomes
                // "0000000042".
                string strMaxSlno = "select MAX(CAST(slno AS UNSIGNED)) AS maxrec from freshwasteplant_tartet_achivement where slno_plantno='" + EscapeSql(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'";
                DataTable dtMaxSlno = objDataTransaction.SelectDataTable(strMaxSlno);
                string strMaxSlnoPadded = "";
                if (dtMaxSlno != null)
                {
                    // MAX over no rows returns NULL, which reads as an empty string and is
                    // replaced by 0 before parsing.
                    if (dtMaxSlno.Rows[0]["maxrec"].ToString() == "")
                    {
                        dtMaxSlno.Rows[0]["maxrec"] = 0;
                    }
                    strMaxSlnoPadded = int.Parse(dtMaxSlno.Rows[0]["maxrec"].ToString()).ToString();
                    strMaxSlnoPadded = "0000000000".Substring(0, "0000000000".Length - strMaxSlnoPadded.Length) + strMaxSlnoPadded;                    
                }

                
                string strLatest = "select achievement_cumulative,isopening,target_dt from freshwasteplant_tartet_achivement where slno_plantno='" + EscapeSql(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and slno='" + EscapeSql(strMaxSlnoPadded.ToString()) + "'";
                DataTable dtLatest = objDataTransaction.SelectDataTable(strLatest);
                if (dtLatest.Rows.Count > 0)
                {

                    // A latest row marked 'N' is a target still waiting for achievement. No new
                    // target is accepted while the newest row for this plant and component holds
                    // 'N'.
                    if (dtLatest.Rows[0]["isopening"].ToString() == "N")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('First enter acheivement for previous target')", true);
                        return;
                    }
                    // When the latest row is the opening row, its own achievement_cumulative is
                    // compared against the total.
                    double.TryParse(dtLatest.Rows[0]["achievement_cumulative"].ToString(), out dblAcheievecummulative_maxslno);
                    // This ParseExact runs before the TryParseExact check further down. A
                    // malformed set date therefore throws here, and the catch reports the record
                    // as not saved. It only reaches this point when a previous row exists.
                    DateTime dtNewSetdt = DateTime.ParseExact(txtset_dt.Text.Trim(), "dd/MM/yyyy", null);
                    // The stored target date must come out of clsContant.convertDate2 as
                    // dd/MM/yyyy. The new set date may equal it but not precede it. For example,
                    // with a previous target of 12/03/2024, the set date 12/03/2024 passes and
                    // 11/03/2024 is refused.
                    if (!(dtLatest.Rows[0]["target_dt"] == System.DBNull.Value))
                    {
                        DateTime dtMaxtargetdt = DateTime.ParseExact(clsContant.convertDate2(dtLatest.Rows[0]["target_dt"].ToString().Trim()), "dd/MM/yyyy", null);
                        if (dtNewSetdt < dtMaxtargetdt)
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Date must be greater than previous target date')", true);
                            return;
                        }                        
                    }
                }
                // The comparison is strict. With a total of 500, a cumulative achievement of 500
                // still allows another target, while 501 does not. With no latest row, the
                // achievement stays 0.
                if (dblAcheievecummulative_maxslno > dblTargetAspertender)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Target already achieved')", true);
                    return;
                }
                DateTime dtSetdt;
                if (!DateTime.TryParseExact(txtset_dt.Text.Trim(), "dd/MM/yyyy", null, DateTimeStyles.None, out dtSetdt))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                // A duplicate is the same plant, component and set date, compared after the set
                // date is converted to the stored form.
                string strDuplicate = "select * from freshwasteplant_tartet_achivement where slno_plantno='" + EscapeSql(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "' and set_dt='" + EscapeSql(clsContant.convDate_yyymmdd(txtset_dt.Text.Trim())) + "'";
                DataTable dtDuplicate = objDataTransaction.SelectDataTable(strDuplicate);
                if (dtDuplicate.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                double dTarget7days = 0;
                // ddlplant_name.Text is the selected value, so an empty plant list fails here. The
                // target must parse as a double, and only the literal text "0" is refused as zero.
                if (ddlplant_name.Text.Trim() == "" || txttarget_7days.Text.Trim() == "" || txttarget_7days.Text.Trim() == "0" || txttarget_dt.Text.Trim() == "" || !double.TryParse(txttarget_7days.Text.Trim(), out dTarget7days))
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                // The target date is recomputed from the set date, so a hand-edited target box is
                // overwritten before the insert. For example, 05/03/2024 gives 12/03/2024.
                DateTime dt = DateTime.ParseExact(txtset_dt.Text.Trim(), "dd/MM/yyyy", null);
                dt = dt.AddDays(7);
                txttarget_dt.Text = dt.ToString("dd/MM/yyyy");

                DataTable dtSlno = new DataTable();
                string strSlno = "";
                // This slno is the next number across the whole table, not per plant. For example,
                // a table maximum of 41 yields "0000000042".
                dtSlno = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM freshwasteplant_tartet_achivement");
                if (dtSlno != null)
                {
                    if (dtSlno.Rows[0]["totrec"].ToString() == "")
                    {
                        dtSlno.Rows[0]["totrec"] = 0;
                    }
                    // The cast is UNSIGNED but the parse is int. A stored maximum above
                    // int.MaxValue would throw here, and the catch reports the record as not saved.
                    // Two concurrent saves can read the same maximum and produce the same slno.
                    strSlno = (int.Parse(dtSlno.Rows[0]["totrec"].ToString()) + 1).ToString();
                    strSlno = "0000000000".Substring(0, "0000000000".Length - strSlno.Length) + strSlno;
                }
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                // ins_dt is India time in the yyyy-MM-dd HH:mm:ss form that MySQL accepts for
                // datetime values.
                var insertDT = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                string strInsert = "Insert into freshwasteplant_tartet_achivement(slno_plantno,slno,component_type,component_cd,component_nm,unit,set_dt,target_dt,target_7days,isopening,ins_dt) values(";
                // Apostrophes are stripped before escaping, so the stored text never contains
                // them. Empty values are written as SQL NULL instead of an empty string.
                strInsert += ddlplant_name.SelectedValue.ToString().Trim().Equals("") ? "NULL," : "'" + EscapeSql(ddlplant_name.SelectedValue.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsert += "'" + EscapeSql(strSlno.Trim()) + "',";
                // The component type uses the selected item's text. The component is stored twice:
                // its value as component_cd and its text as component_nm.
                strInsert += ddlcomponent_type.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + EscapeSql(ddlcomponent_type.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsert += ddlcomponent_nm.SelectedValue.ToString().Trim().Equals("") ? "NULL," : "'" + EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsert += ddlcomponent_nm.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" +  EscapeSql(ddlcomponent_nm.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',";
                strInsert += txtunit.Text.Equals("") ? "NULL," : "'" + EscapeSql(txtunit.Text.Replace("'", "").Trim()) + "',";
                strInsert += txtset_dt.Text.Equals("") ? "NULL," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txtset_dt.Text)) + "',";
                strInsert += txttarget_dt.Text.Equals("") ? "NULL," : "'" + EscapeSql(clsContant.convDate_yyymmdd(txttarget_dt.Text)) + "',";
                // The invariant culture writes the number with a '.' decimal point, for example
                // 12.5 rather than 12,5.
                strInsert += txttarget_7days.Text.Equals("") ? "NULL," : dTarget7days.ToString(CultureInfo.InvariantCulture) + ",";
                // A new row starts as 'N', which makes the check on the latest row refuse further
                // targets until that value changes.
                strInsert += "'N',";
                strInsert += "'" + insertDT.ToString() + "')";                
                // The return value is taken as the affected row count; zero or less is reported as
                // not saved.
                int iStatus = objDataTransaction.executeNonSelectSQL(strInsert);
                if (iStatus > 0)
                {

                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }                
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }

            // The form resets only when the insert ran without an exception, including the
            // not-saved case. Every early return and the catch leave the entries as they were.
            SetZero();
        }
        protected void setCalculation(object sender, EventArgs e)
        {
           

        }

        /// <summary>
        /// Reloads plants for the selected ULB's name, with plant_name as text and slno as value.
        /// An empty result leaves the plant list cleared, and an empty ULB list makes SelectedItem
        /// null, which is logged.
        /// </summary>
        private void LoadPlant()
        {
            try
            {
                ddlplant_name.Items.Clear();
                DataTable dtPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + EscapeSql(ddlULB.SelectedItem.ToString().Trim()) + "'  order by plant_name");
                List<ListItem> lstPlant = new List<ListItem>();
                if (dtPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPlant.Rows.Count; i++)
                    {
                        lstPlant.Add(new ListItem(dtPlant.Rows[i]["plant_name"].ToString(), dtPlant.Rows[i]["slno"].ToString()));
                    }
                    ddlplant_name.Items.AddRange(lstPlant.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }        
        /// <summary>
        /// Page_Load calls createDbConnections on this instance before any loader or event handler
        /// uses it in a request.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();

       

        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the plant list is reloaded; the component lists and the unit keep their
                // current values.
                LoadPlant();
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }

        protected void ddlplant_name_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The component lists do not depend on the plant, but reloading them resets their
            // selections to the first entries and refreshes the unit.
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

        /// <summary>
        /// Lists every distinct component type from the component master, with the same string as
        /// text and value and no ordering. Clearing first means an empty result leaves the list
        /// empty.
        /// </summary>
        private void LoadComponentType()
        {
            try
            {
                ddlcomponent_type.Items.Clear();
                DataTable dtComponentType = objDataTransaction.SelectDataTable("select distinct component_type from freshwasteplant_component_master");
                List<ListItem> lstComponentType = new List<ListItem>();
                if (dtComponentType.Rows.Count > 0)
                {
                    for (int i = 0; i < dtComponentType.Rows.Count; i++)
                    {
                        lstComponentType.Add(new ListItem(dtComponentType.Rows[i]["component_type"].ToString(), dtComponentType.Rows[i]["component_type"].ToString()));
                    }
                    ddlcomponent_type.Items.AddRange(lstComponentType.ToArray());
                    ddlcomponent_type.SelectedIndex = 0;
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }

        private void LoadComponentName()
        {
            try
            {
                ddlcomponent_nm.Items.Clear();
                // Names for the selected type are ordered by their numeric component code, and the
                // code becomes each item's value.
                DataTable dtComponentName = objDataTransaction.SelectDataTable("select distinct component_nm,component_cd from freshwasteplant_component_master where component_type='" + EscapeSql(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' order by cast(component_cd as unsigned)");
                List<ListItem> lstComponentName = new List<ListItem>();
                if (dtComponentName.Rows.Count > 0)
                {
                    for (int i = 0; i < dtComponentName.Rows.Count; i++)
                    {
                        lstComponentName.Add(new ListItem(dtComponentName.Rows[i]["component_nm"].ToString(), dtComponentName.Rows[i]["component_cd"].ToString()));
                    }
                    ddlcomponent_nm.Items.AddRange(lstComponentName.ToArray());
                    ddlcomponent_nm.SelectedIndex = 0;
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }

        /// <summary>
        /// Blanks the unit first, so a missing or failing lookup leaves it empty. Otherwise it
        /// shows the first matching row's unit for the selected type and code.
        /// </summary>
        private void LoadUnit()
        {
            try
            {
                txtunit.Text = "";
                DataTable dtUnit = objDataTransaction.SelectDataTable("select unit from freshwasteplant_component_master where component_type='" + EscapeSql(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' and component_cd='"+EscapeSql(ddlcomponent_nm.SelectedValue.ToString().Trim())+"'");
                if (dtUnit.Rows.Count > 0)
                {
                    txtunit.Text = dtUnit.Rows[0]["unit"].ToString();
                    
                }
            }
            catch (Exception objEx)
            {
                clsLogWriter.writeEx(objEx, this);
            }
        }
        
    }
}
