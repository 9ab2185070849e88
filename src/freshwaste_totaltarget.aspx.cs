/*
 * Lets a signed-in user record one target-and-achievement row per plant and component in
 * freshwasteplant_tartet_achivement. On first load it fills the ULB list, may pin it to the user's
 * own ULB, loads plants, then component types, names and the selected component's unit, and shows
 * or hides controls by role. The dropdown change handlers re-run the same loaders in the same
 * order, because each one reads the selection the one before it left. Saving checks for an
 * existing row, validates the inputs, works out the next ten-digit serial and inserts the row. All
 * queries go through the one objDataTransaction connection opened in Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.IO;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class freshwaste_totaltarget : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        /// <summary>
        /// Built fresh with each page instance; createDbConnections in Page_Load must run before
        /// any loader or click handler queries through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId;
        public string strFileNm, strChildId, strChldCatg, strCategory;
        public string strChildNew;
        #region "Session Checking"
        //All pages must maintain these code for security checking
        protected void Page_Load(object sender, EventArgs e)
        {
            //Please input this code before any executing attempt.

            if (Session["name"] == null)
            {
                // With endResponse true the request stops here, so nothing below runs for a
                // session without a name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            // Page_Load runs before postback events such as btnSave_Click, so handlers can count
            // on the connection being open.
            objDataTransaction.createDbConnections();

            lblUser.Text = Session["name"].ToString();
            //--------------------------------------

            if (!IsPostBack)
            {
                clsContant.intTempSlNo = 1;
                
                // Order matters: LockControls searches the items LoadULB added, LoadPlant reads
                // the ULB selection left by LockControls, and the component loaders each read the
                // previous dropdown's selection.
                LoadULB();
                LockControls();
                LoadPlant();

                LoadComponentType();
                LoadComponentName();
                // SetZero clears the unit box, so LoadUnit must run after it to refill the unit.
                SetZero();
                LoadUnit();

                // Only the KMDA roles change anything in this chain: they hide dd1 to dd11. Every
                // other role leaves those controls as the markup sets them.
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "KMDA" || Session["role"].ToString() == "KMDA Administrator")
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
                else if (Session["role"].ToString() == "ULBUPHC")
                {

                }
                else if (Session["role"].ToString() == "ULB")
                {
                }
                else if (Session["role"].ToString() == "CVCDISTRICT")
                {
                }

                // Administrator sees AA45, AA49 and A921; every other role sees only AA47; AA46,
                // AA48, A922 and A923 are hidden for all.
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
        #endregion 
        #region User Define Function
        private void LoadULB()
        {
            try
            {
                DataTable dtblULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listULB = new List<ListItem>();
                // On an empty result the list is not cleared, so any items already in it stay; any
                // exception is logged and leaves the list as it was.
                if (dtblULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtblULB.Rows.Count; i++)
                    {
                        listULB.Add(new ListItem(dtblULB.Rows[i]["ulb_name"].ToString(), dtblULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        private void LockControls()
        {
            try
            {               
                ddlULB.Enabled = true;
                // This compares the user name, not the role; for these two names the ULB list
                // stays enabled and the plant list is not touched here.
                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "KMDA Administrator")
                    return;

                // Treats the user name as a ULB name; if no ULB has that name, the list stays
                // enabled and the first ULB stays selected.
                DataTable dtblULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'");
                if (dtblULB.Rows.Count > 0)
                {
                    ListItem listItem;
                    // Matched by display text, since ulb_name is what both the lookup and the list
                    // text hold.
                    listItem = ddlULB.Items.FindByText(dtblULB.Rows[0]["ulb_name"].ToString().Trim());

                    if (listItem != null)
                    {
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }

                // Fills plants for the user's ULB, but Page_Load calls LoadPlant right after,
                // which rebuilds this list from the ULB selection.
                ddlplant_name.Items.Clear();
                DataTable dtblPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + MySqlHelper.EscapeString(Session["name"].ToString().Trim()) + "'  order by plant_name");
                List<ListItem> listPlant = new List<ListItem>();
                if (dtblPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblPlant.Rows.Count; i++)
                    {
                        listPlant.Add(new ListItem(dtblPlant.Rows[i]["plant_name"].ToString(), dtblPlant.Rows[i]["slno"].ToString()));
                    }
                    ddlplant_name.Items.AddRange(listPlant.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Called on first load and after a save that ran. It leaves the component selections in
        /// place.
        /// </summary>
        private void SetZero()
        {
            ddlplant_name.SelectedIndex = 0;
            // Nothing refills the unit until a dropdown change calls LoadUnit, so saving again
            // straight away stores NULL for unit.
            txtunit.Text = "";
            txttarget_aspertender.Text = "0";
            txtachievement_sofar.Text = "0";
        }
        #endregion
        #region All button Click Event

        protected void linkLogout_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Signs out of forms authentication and clears then abandons the session, so the
                // Page_Load check redirects any later request to login.
                FormsAuthentication.SignOut();
                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;
                Session.Abandon();
                Response.Redirect("~/Account/Login.aspx", true);
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void linkPreviousPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                // endResponse false lets the rest of this request finish instead of aborting the
                // thread.
                Response.Redirect("~/default.aspx", false);
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }

        }
        #endregion
        #region User Defined Function
        protected void btnReport_Click(object sender, System.EventArgs e)
        {
        }
        public string ConvertDateValue_YYYY_MM_DD(string strValue)
        {
            try
            {
                // Expects fixed positions DD?MM?YYYY and returns YYYY/MM/DD. Input shorter than
                // ten characters throws, is logged, and comes back unchanged.
                strValue = strValue.Substring(6, 4) + "/" + strValue.Substring(3, 2) + "/" + strValue.Substring(0, 2);
                return strValue;
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
                return strValue;
            }
        }
        protected string LocalDateTime(object strDateTime)
        {
            string strLocalDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strLocalDateTime.Split('/');
                if (strDate[0].Length == 1) strDate[0] = "0" + strDate[0];
                if (strDate[1].Length == 1) strDate[1] = "0" + strDate[1];
                // Keeps only the first four characters of the third part, so a trailing time such
                // as "YYYY 10:30:00" is dropped.
                strDate[2] = strDate[2].Substring(0, 4);
                // Swaps the first two parts: "3/7/YYYY 10:30" becomes "07/03/YYYY". Fewer than
                // three parts, or a short third part, throws and the input string is returned as
                // is.
                strLocalDateTime = strDate[1] + "/" + strDate[0] + "/" + strDate[2] + "";
                return strLocalDateTime;
            }
            catch (Exception)
            {
                return strLocalDateTime;
            }
        }
        protected string DatabaseDateTime(object strDateTime)
        {
            string strMysqlDateTime = strDateTime.ToString();
            try
            {
                string[] strDate = strMysqlDateTime.Split('/');
                if (strDate[0].Length == 1) strDate[0] = "0" + strDate[0];
                if (strDate[1].Length == 1) strDate[1] = "0" + strDate[1];
                strDate[2] = strDate[2].Substring(0, 4);
                // Same parsing as LocalDateTime, but the first part is treated as the month:
                // "3/7/YYYY" becomes "YYYY-03-07".
                strMysqlDateTime = strDate[2] + "-" + strDate[0] + "-" + strDate[1] + "";
                return strMysqlDateTime;
            }
            catch (Exception)
            {
                return strMysqlDateTime;
            }
        }
        #endregion
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strSql = "";
                // The duplicate check runs before validation, so a plant and component pair that
                // is already saved is refused even when the other fields are blank.
                strSql = "select * from freshwasteplant_tartet_achivement where slno_plantno='" + MySqlHelper.EscapeString(ddlplant_name.SelectedValue.ToString().Trim()) + "' and component_cd='" + MySqlHelper.EscapeString(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'";
                DataTable dt1 = objDataTransaction.SelectDataTable(strSql);
                if (dt1.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                // DropDownList.Text returns the selected value. The target must be non-empty and
                // not "0"; an achievement of "0" is accepted.
                if (ddlplant_name.Text.Trim() == "" || txttarget_aspertender.Text.Trim() == "" || txttarget_aspertender.Text.Trim() == "0" || txtachievement_sofar.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable dtquery = new DataTable();
                string strslno = "";

                // MAX over the numeric cast, so padded serials compare by value; an empty table
                // gives NULL, which reads back as "".
                dtquery = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM freshwasteplant_tartet_achivement");
                if (dtquery != null)
                {
                    // Turns the NULL from an empty table into 0 so int.Parse below yields serial
                    // 1.
                    if (dtquery.Rows[0]["totrec"].ToString() == "")
                    {
                        dtquery.Rows[0]["totrec"] = 0;
                    }
                    strslno = (int.Parse(dtquery.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits: a max of 41 gives "0000000042". A serial past ten
                    // digits makes the Substring length negative, and the save ends in the 'Record
                    // not saved' path.
                    strslno = "0000000000".Substring(0, ("0000000000".Length) - (strslno.Length)) + strslno;
                }

                // Uses the Windows time zone id; if the host lacks it, the lookup throws and the
                // save fails through the catch. The stamp is stored as Indian wall-clock text.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                string INDIANTIME = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE).ToString("yyyy-MM-dd HH:mm:ss");
                //yyyy-MM-dd HH:mm:ss (24)
                //yyyy-MM-dd hh:mm:ss (12)
                //ddMMyyyy:H:mm:ss

                strSql = "Insert into freshwasteplant_tartet_achivement(slno_plantno,slno,component_type,component_cd,component_nm,unit,target_aspertender,achievement_sofar,achievement_cumulative,isopening,ins_dt) values(";
                // Each value is trimmed, has single quotes removed and is escaped, and goes in as
                // a quoted string, numbers included; an empty value becomes NULL.
                strSql = strSql + (ddlplant_name.SelectedValue.ToString().Trim().Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(ddlplant_name.SelectedValue.ToString().Trim().Replace("'", "").Trim()) + "',"));
                strSql = strSql + "'" + strslno.Trim() + "',";
                // Component type is stored by its display text, while the component is stored
                // twice below: its code (value), then its name (text).
                strSql = strSql + (ddlcomponent_type.SelectedItem.ToString().Trim().Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(ddlcomponent_type.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',"));
                strSql = strSql + (ddlcomponent_nm.SelectedValue.ToString().Trim().Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(ddlcomponent_nm.SelectedValue.ToString().Trim().Replace("'", "").Trim()) + "',"));
                strSql = strSql + (ddlcomponent_nm.SelectedItem.ToString().Trim().Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(ddlcomponent_nm.SelectedItem.ToString().Trim().Replace("'", "").Trim()) + "',"));
                strSql = strSql + (txtunit.Text.Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(txtunit.Text.Replace("'", "").Trim()) + "',"));
                strSql = strSql + (txttarget_aspertender.Text.Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(txttarget_aspertender.Text.Replace("'", "").Trim()) + "',"));
                // The same achievement text fills both achievement_sofar and
                // achievement_cumulative, so a new row starts with equal values.
                strSql = strSql + (txtachievement_sofar.Text.Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(txtachievement_sofar.Text.Replace("'", "").Trim()) + "',"));
                strSql = strSql + (txtachievement_sofar.Text.Equals("") ? "NULL," : ("'" + MySqlHelper.EscapeString(txtachievement_sofar.Text.Replace("'", "").Trim()) + "',"));
                // Every row this page inserts is flagged isopening 'Y'.
                strSql = strSql + "'" + "Y" + "',";
                strSql = strSql + "'" + (INDIANTIME.ToString()) + "')";

                int intSave;
                intSave = objDataTransaction.executeNonSelectSQL(strSql);

                // A positive return from executeNonSelectSQL counts as a saved row; anything else
                // reports failure but still falls through to SetZero.
                if (intSave > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record saved Successfully')", true);
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }

            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached only after the insert ran; a refused or failed save keeps the form as the
            // user entered it.
            SetZero();
        }

        protected void setCalculation(Object sender, EventArgs e)
        {
        }
        #region "load_plant"
        /// <summary>
        /// Clears the plant list first, so if the query fails or finds nothing the list stays
        /// empty.
        /// </summary>
        private void LoadPlant()
        {
            try
            {
                ddlplant_name.Items.Clear();
                // Filters by the ULB's display name, not its code; a plant's value is its slno,
                // which btnSave stores as slno_plantno. An empty ULB list makes SelectedItem null,
                // and the exception is logged.
                DataTable dtblPlant = objDataTransaction.SelectDataTable("select distinct plant_name,slno from freshwaste_plantmaster where ulb_name='" + MySqlHelper.EscapeString(ddlULB.SelectedItem.ToString().Trim()) + "'  order by plant_name");
                List<ListItem> listPlant = new List<ListItem>();
                if (dtblPlant.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblPlant.Rows.Count; i++)
                    {
                        listPlant.Add(new ListItem(dtblPlant.Rows[i]["plant_name"].ToString(), dtblPlant.Rows[i]["slno"].ToString()));

                    }
                    ddlplant_name.Items.AddRange(listPlant.ToArray());
                    ddlplant_name.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion
        /// <summary>
        /// Only the plant list reloads; the component type, name and unit keep their current
        /// values.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadPlant();
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Reloading the types resets the selection to the first type, so names and unit are
        /// rebuilt to match it.
        /// </summary>
        protected void ddlplant_name_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadComponentType();
            LoadComponentName();
            LoadUnit();
        }
        protected void ddlcomponent_type_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadComponentName();
            LoadUnit();
        }
        protected void ddlcomponent_nm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadUnit();
        }
        #region "load_component_type"
        /// <summary>
        /// Not filtered by plant, and DISTINCT without ORDER BY, so the list order is whatever the
        /// database returns; text and value are both the type.
        /// </summary>
        private void LoadComponentType()
        {
            try
            {
                ddlcomponent_type.Items.Clear();
                DataTable dtblComponentType = objDataTransaction.SelectDataTable("select distinct component_type from freshwasteplant_component_master");
                List<ListItem> listComponentType = new List<ListItem>();
                if (dtblComponentType.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblComponentType.Rows.Count; i++)
                    {
                        listComponentType.Add(new ListItem(dtblComponentType.Rows[i]["component_type"].ToString(), dtblComponentType.Rows[i]["component_type"].ToString()));

                    }
                    ddlcomponent_type.Items.AddRange(listComponentType.ToArray());
                    ddlcomponent_type.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion

        #region "load_component_name"
        private void LoadComponentName()
        {
            try
            {
                ddlcomponent_nm.Items.Clear();
                // Filtered by the type's text; ordered by the code cast to a number, so code 2
                // comes before code 10.
                DataTable dtblComponentName = objDataTransaction.SelectDataTable("select distinct component_nm,component_cd from freshwasteplant_component_master where component_type='" + MySqlHelper.EscapeString(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' order by cast(component_cd as unsigned)");
                List<ListItem> listComponentName = new List<ListItem>();
                if (dtblComponentName.Rows.Count > 0)
                {
                    for (int i = 0; i < dtblComponentName.Rows.Count; i++)
                    {
                        listComponentName.Add(new ListItem(dtblComponentName.Rows[i]["component_nm"].ToString(), dtblComponentName.Rows[i]["component_cd"].ToString()));
                    }
                    ddlcomponent_nm.Items.AddRange(listComponentName.ToArray());
                    ddlcomponent_nm.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
        #endregion


        /// <summary>
        /// Looks up the row matching both the selected type and component code, and takes the unit
        /// from the first match.
        /// </summary>
        private void LoadUnit()
        {
            try
            {
                // Cleared first so that when no row matches, or the query throws, the box is left
                // blank rather than showing the previous component's unit.
                txtunit.Text = "";
                DataTable dtblUnit = objDataTransaction.SelectDataTable("select unit from freshwasteplant_component_master where component_type='" + MySqlHelper.EscapeString(ddlcomponent_type.SelectedItem.ToString().Trim()) + "' and component_cd='" + MySqlHelper.EscapeString(ddlcomponent_nm.SelectedValue.ToString().Trim()) + "'");
                if (dtblUnit.Rows.Count > 0)
                {
                    txtunit.Text = dtblUnit.Rows[0]["unit"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Write Error in Log File
                clsLogWriter.writeEx(ex, this);
            }
        }
    }
}
