/*
 * Serves a web form that records fresh-waste plant details for a ULB: plant name, capacity, and
 * the civil and electrical memo, tender, work-order and timeline fields. Page_Load turns away
 * requests that have no session name and opens the data connection. On first load it fills the ULB
 * dropdown, may lock that dropdown to the user's own ULB, resets every field to its default, and
 * shows or hides controls by session role. btnSave_Click rejects duplicates and missing mandatory
 * values, derives the next zero-padded serial number, builds one INSERT from every field, and then
 * resets the form. The other handlers cover logout, navigation and reshaping of date strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

namespace sybevan
{

    public partial class freshwaste_plantmaster : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        public string strGpId;
        public string strFileNm;
        public string strChildId;
        public string strChldCatg;
        public string strCategory;
        public string strChildNew;
        /// <summary>
        /// Each page instance creates its own transaction object, and Page_Load opens its
        /// connections on every request, postbacks included, so each handler below can query
        /// through it.
        /// </summary>
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The session name is the login marker. Redirecting with endResponse true ends the
            // request here, so the ToString on the next lines is never reached with a null name.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // Runs only on the first GET. On postbacks the control values come back from view
                // state, so the dropdown fill and the reset are not repeated.
                clsContant.intTempSlNo = 1;

                // The order matters. LockControls looks up an item in ddlULB by its text, so the
                // list must be filled first. Otherwise FindByText finds nothing and no ULB gets
                // selected.
                LoadULB();
                LockControls();
                SetZero();

                // For the two listed role values, the dd1 to dd11 controls are hidden. Any other
                // role leaves them as the markup defines them.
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
                
                // A second, separate role test. An Administrator sees AA45, AA49 and A921, and
                // every other role sees only AA47 of this group.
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
        #region "user defined functions"
        /// <summary>
        /// Fills ddlULB from ulb_master in ulb_name order. Each item shows ulb_name as its text and
        /// holds ulb_code as its value, which btnSave_Click later writes as ulb_code. The list is
        /// cleared only when rows come back, so an empty table leaves any existing items in place.
        /// Query failures are logged and not rethrown.
        /// </summary>
        private void LoadULB()
        {
            try
            {
                DataTable objDT = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> listULB = new List<ListItem>();
                if (objDT.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < objDT.Rows.Count; i++)
                    {
                        listULB.Add(new ListItem(objDT.Rows[i]["ulb_name"].ToString(), objDT.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(listULB.ToArray());
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// The dropdown is re-enabled first, so each call starts unlocked. If the session name
        /// equals either listed string, it stays free for any ULB.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;

                if (Session["name"].ToString() == "Administrator" || Session["name"].ToString() == "BRIVELOR Administrator")
                {
                    return;
                }

                DataTable objdt = new DataTable();
                // Backslashes are doubled and single quotes doubled before the name is placed in
                // the literal, so a name that contains either character still compares as written.
                objdt = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + Session["name"].ToString().Trim().Replace("\\", "\\\\").Replace("'", "''") + "'");
                // Only when the session name matches a ULB row is that ULB selected and the
                // dropdown disabled, which ties the user to that ULB for the save. With no match
                // the dropdown stays enabled with its first item selected.
                if (objdt.Rows.Count > 0)
                {
                    ListItem listItem = ddlULB.Items.FindByText(objdt.Rows[0]["ulb_name"].ToString().Trim());
                    if (listItem != null)
                    {
                        ddlULB.ClearSelection();
                        listItem.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Puts the form back to its defaults. Text fields become empty, amounts and counts become
        /// "0", each dropdown goes to its first item, and every date becomes today. It is called on
        /// first load and after a save attempt that did not end early.
        /// </summary>
        private void SetZero()
        {
            // The date uses the Windows zone id for India time. This method has no try, so a host
            // without that id throws TimeZoneNotFoundException out to the caller.
            TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
            DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);

            // Dates are shown as dd/MM/yyyy, the layout that the save converts through
            // clsContant.convDate_yyymmdd.
            string strCurrDate = indianTime.ToString("dd/MM/yyyy");

            txtplant_name.Text = "";
            // Capacity defaults to "0", and the save treats "0" as missing, so the user must type
            // a real value.
            txtcapacity.Text = "0";

            txtcivil_work_aafs_memo_no.Text = "";
            txtcivil_work_aafs_memo_dt.Text = strCurrDate;
            txtcivil_work_aafs_amt.Text = "0";

            ddltender_called.SelectedIndex = 0;
            ddltender_finalized.SelectedIndex = 0;
            ddltender_finalized_call.SelectedIndex = 0;

            txttender_no.Text = "";
            txttender_dt.Text = strCurrDate;
            txttender_amt.Text = "0";

            txtno_of_participants.Text = "0";
            txtL1_bidder_nm.Text = "";

            ddlwkord_issued.SelectedIndex = 0;
            txtwkord_no.Text = "";
            txtwkord_dt.Text = strCurrDate;
            txtwkord_amt.Text = "0";

            ddlinstall_tranformer_plant.SelectedIndex = 0;
            txttimeline_asper_wkord.Text = strCurrDate;
            txttimeline_tentative.Text = strCurrDate;

            txtelectrical_work_aafs_memo_no.Text = "";
            txtelectrical_work_aafs_memo_dt.Text = strCurrDate;
            txtelectrical_work_aafs_amt.Text = "0";

            ddltender_called_electrical.SelectedIndex = 0;
            ddltender_finalized_electrical.SelectedIndex = 0;
            ddltender_finalized_call_electrical.SelectedIndex = 0;

            txttender_no_electrical.Text = "";
            txttender_dt_electrical.Text = strCurrDate;
            txttender_amt_electrical.Text = "0";

            txtno_of_participants_electrical.Text = "0";
            txtL1_bidder_nm_electrical.Text = "";

            ddlwkord_issued_electrical.SelectedIndex = 0;
            txtwkord_no_electrical.Text = "";
            txtwkord_dt_electrical.Text = strCurrDate;
            txtwkord_amt_electrical.Text = "0";

            txttimeline_asper_wkord_electrical.Text = strCurrDate;
            txttimeline_tentative_electrical.Text = strCurrDate;

            txtagncy_nm_civil.Text = "";
            txtagncy_nm_electrical.Text = "";
            ddlimplementing_authority.SelectedIndex = 0;
            txtremarks.Text = "";
        }
        
        #endregion
        /// <summary>
        /// Clears forms authentication and the three session keys, then abandons the session before
        /// sending the user to the login page.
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
        protected void linkPreviousPage_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the current request finish normally instead of being cut
                // short.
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
        /// Reorders by fixed positions. Characters 6 to 9 become the year, 3 to 4 the month and 0
        /// to 1 the day, so a dd/MM/yyyy string becomes yyyy/MM/dd. A string shorter than ten
        /// characters makes Substring throw, and the input is then logged and returned unchanged.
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
        /// Splits on '/' and pads the first two parts to two digits, so "5" becomes "05". The third
        /// part is cut to its first four characters, which drops any time after the year. The first
        /// two parts are then swapped. A null argument throws before the try. Fewer than three
        /// parts, or a third part shorter than four characters, returns the original text.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] strArr = strReturn.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);
                strReturn = strArr[1] + "/" + strArr[0] + "/" + strArr[2];
                return strReturn;
            }

            catch (Exception)
            {
                return strReturn;
            }
        }
        /// <summary>
        /// Uses the same split and padding as LocalDateTime but joins with hyphens as
        /// third-first-second. For example, parts "5", "9" and "yyyy hh:mm" give "yyyy-05-09".
        /// Malformed input comes back unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strReturn = strDateTime.ToString();
            try
            {
                string[] strArr = strReturn.Split('/');
                if (strArr[0].Length == 1)
                {
                    strArr[0] = "0" + strArr[0];
                }
                if (strArr[1].Length == 1)
                {
                    strArr[1] = "0" + strArr[1];
                }
                strArr[2] = strArr[2].Substring(0, 4);

                strReturn = strArr[2] + "-" + strArr[0] + "-" + strArr[1];
                return strReturn;
            }

            catch (Exception)
            {
                return strReturn;
            }
        }
        protected void btnSave_Click(Object sender, EventArgs e)
        {
            try
            {
                string strsql;

                // The duplicate check strips quotes and backslashes from ulb_name and plant_name
                // just as the INSERT does, so the lookup compares the same form that gets stored.
                // It runs before the mandatory checks.
                strsql = "select * from freshwaste_plantmaster where ulb_name='" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "").Replace("\\", "") + "' and plant_name='" + txtplant_name.Text.ToString().Trim().Replace("'", "").Replace("\\", "") + "'";
                DataTable objDT = objDataTransaction.SelectDataTable(strsql);
                if (objDT.Rows.Count > 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record already exist')", true);
                    return;
                }

                // Plant name and capacity both count as missing when empty or "0". Returning here
                // skips the reset at the end, so the user's input stays on the form.
                if (txtplant_name.Text.Trim() == "" || txtplant_name.Text.Trim() == "0" ||
                    txtcapacity.Text.Trim() == "" || txtcapacity.Text.Trim() == "0")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }
                // The civil memo date is required. The literal placeholder "dd/MM/YYYY" is also
                // treated as empty.
                if (txtcivil_work_aafs_memo_dt.Text.Trim() == "" || txtcivil_work_aafs_memo_dt.Text.Trim() == "dd/MM/YYYY")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Fields are mandetory')", true);
                    return;
                }

                DataTable objdt = new DataTable();
                string strSlno = "";
                // slno is cast to a number before MAX, so zero-padded text compares numerically.
                // An empty table yields NULL, which reads back as "", is replaced with 0, and
                // gives serial 1.
                objdt = objDataTransaction.SelectDataTable("SELECT MAX(CAST(slno AS UNSIGNED)) AS totrec FROM freshwaste_plantmaster");
                if (objdt != null)
                {
                    if (objdt.Rows[0]["totrec"].ToString() == "")
                    {
                        objdt.Rows[0]["totrec"] = 0;
                    }
                    strSlno = (int.Parse(objdt.Rows[0]["totrec"].ToString()) + 1).ToString();
                    // Left-pads to ten digits. For example, a current max of 41 gives 42, which
                    // becomes "0000000042". A number longer than ten digits makes the Substring
                    // length negative and throws, which ends in the "Record not saved" path. If
                    // objdt is null, strSlno stays "" and is inserted as ''.
                    strSlno = "0000000000".Substring(0, "0000000000".Length - strSlno.Length) + strSlno;
                }

                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);

                // The insert time is India local time in yyyy-MM-dd HH:mm:ss, built by the same
                // conversion as SetZero.
                string ins_dt = indianTime.ToString("yyyy-MM-dd HH:mm:ss");

                // Each value appended below lines up by position with this column list. Adding,
                // removing or reordering a column means changing both in the same order.
                strsql = "Insert into freshwaste_plantmaster(slno,ulb_code,ulb_name,plant_name,capacity,civil_work_aafs_memo_no,civil_work_aafs_memo_dt,civil_work_aafs_amt,tender_called,tender_finalized,tender_finalized_call,tender_no,tender_dt,tender_amt,no_of_participants,L1_bidder_nm,wkord_issued,wkord_no,wkord_dt,wkord_amt,install_tranformer_plant,timeline_asper_wkord,timeline_tentative,electrical_work_aafs_memo_no,electrical_work_aafs_memo_dt,electrical_work_aafs_amt,tender_called_electrical,tender_finalized_electrical,tender_finalized_call_electrical,tender_no_electrical,tender_dt_electrical,tender_amt_electrical,no_of_participants_electrical,L1_bidder_nm_electrical,wkord_issued_electrical,wkord_no_electrical,wkord_dt_electrical,wkord_amt_electrical,timeline_asper_wkord_electrical,timeline_tentative_electrical,agncy_nm_civil,agncy_nm_electrical,implementing_authority,remarks,ins_dt) values(";
                // Serial, ULB code (the dropdown value) and ULB name (the item text) are always
                // written as quoted strings and never as NULL.
                strsql = strsql + "'" + strSlno.Trim() + "',";
                strsql = strsql + "'" + ddlULB.SelectedValue.ToString().Trim().Replace("'", "").Replace("\\", "") + "',";
                strsql = strsql + "'" + ddlULB.SelectedItem.ToString().Trim().Replace("'", "").Replace("\\", "") + "',";
                // Fields follow one pattern. Text that is exactly empty becomes NULL, and anything
                // else is quoted with quotes and backslashes removed and then trimmed. The
                // emptiness test comes before trimming, so whitespace-only input is stored as ''
                // rather than NULL.
                strsql += txtplant_name.Text.Equals("") ? "NULL," : "'" + txtplant_name.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtcapacity.Text.Equals("") ? "NULL," : "'" + txtcapacity.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtcivil_work_aafs_memo_no.Text.Equals("") ? "NULL," : "'" + txtcivil_work_aafs_memo_no.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                // Date fields go through clsContant.convDate_yyymmdd before quoting. The form
                // supplies them as dd/MM/yyyy.
                strsql += txtcivil_work_aafs_memo_dt.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtcivil_work_aafs_memo_dt.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtcivil_work_aafs_amt.Text.Equals("") ? "NULL," : "'" + txtcivil_work_aafs_amt.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                // Dropdown fields store the selected item's display text, not its value.
                strsql += ddltender_called.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddltender_called.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += ddltender_finalized.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddltender_finalized.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                // This value is appended without quotes, so the item text goes into the statement
                // as a bare token. The electrical counterpart further down does the same.
                strsql += ddltender_finalized_call.SelectedItem.ToString().Trim().Equals("") ? "NULL," : ddltender_finalized_call.SelectedItem.ToString().Trim().Replace("'", "").Trim() + ",";
                strsql += txttender_no.Text.Equals("") ? "NULL," : "'" + txttender_no.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txttender_dt.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttender_dt.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txttender_amt.Text.Equals("") ? "NULL," : "'" + txttender_amt.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtno_of_participants.Text.Equals("") ? "NULL," : "'" + txtno_of_participants.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtL1_bidder_nm.Text.Equals("") ? "NULL," : "'" + txtL1_bidder_nm.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += ddlwkord_issued.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlwkord_issued.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += txtwkord_no.Text.Equals("") ? "NULL," : "'" + txtwkord_no.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtwkord_dt.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtwkord_dt.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtwkord_amt.Text.Equals("") ? "NULL," : "'" + txtwkord_amt.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += ddlinstall_tranformer_plant.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlinstall_tranformer_plant.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += txttimeline_asper_wkord.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttimeline_asper_wkord.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txttimeline_tentative.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttimeline_tentative.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtelectrical_work_aafs_memo_no.Text.Equals("") ? "NULL," : "'" + txtelectrical_work_aafs_memo_no.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtelectrical_work_aafs_memo_dt.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtelectrical_work_aafs_memo_dt.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtelectrical_work_aafs_amt.Text.Equals("") ? "NULL," : "'" + txtelectrical_work_aafs_amt.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += ddltender_called_electrical.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddltender_called_electrical.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += ddltender_finalized_electrical.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddltender_finalized_electrical.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                // Same unquoted form as the civil tender_finalized_call value above. Its position
                // must stay between the finalized and tender-number columns.
                strsql += ddltender_finalized_call_electrical.SelectedItem.ToString().Trim().Equals("") ? "NULL," : ddltender_finalized_call_electrical.SelectedItem.ToString().Trim().Replace("'", "").Trim() + ",";
                strsql += txttender_no_electrical.Text.Equals("") ? "NULL," : "'" + txttender_no_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txttender_dt_electrical.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttender_dt_electrical.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txttender_amt_electrical.Text.Equals("") ? "NULL," : "'" + txttender_amt_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtno_of_participants_electrical.Text.Equals("") ? "NULL," : "'" + txtno_of_participants_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtL1_bidder_nm_electrical.Text.Equals("") ? "NULL," : "'" + txtL1_bidder_nm_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += ddlwkord_issued_electrical.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlwkord_issued_electrical.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += txtwkord_no_electrical.Text.Equals("") ? "NULL," : "'" + txtwkord_no_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtwkord_dt_electrical.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txtwkord_dt_electrical.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtwkord_amt_electrical.Text.Equals("") ? "NULL," : "'" + txtwkord_amt_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txttimeline_asper_wkord_electrical.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttimeline_asper_wkord_electrical.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txttimeline_tentative_electrical.Text.Equals("") ? "NULL," : "'" + clsContant.convDate_yyymmdd(txttimeline_tentative_electrical.Text).Replace("'", "").Replace("\\", "") + "',";
                strsql += txtagncy_nm_civil.Text.Equals("") ? "NULL," : "'" + txtagncy_nm_civil.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += txtagncy_nm_electrical.Text.Equals("") ? "NULL," : "'" + txtagncy_nm_electrical.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                strsql += ddlimplementing_authority.SelectedItem.ToString().Trim().Equals("") ? "NULL," : "'" + ddlimplementing_authority.SelectedItem.ToString().Trim().Replace("'", "").Trim() + "',";
                strsql += txtremarks.Text.Equals("") ? "NULL," : "'" + txtremarks.Text.Replace("'", "").Replace("\\", "").Trim() + "',";
                // The INSERT closes with the insert timestamp, and it has no trailing comma
                // because it is the last column.
                strsql = strsql + "'" + ins_dt.ToString() + "')";

                int intResult = 0;
                // A positive affected-row count is treated as success. Zero gives the failure
                // alert but still falls through to the reset below.
                intResult = objDataTransaction.executeNonSelectSQL(strsql);
                if (intResult > 0)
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
                // On any exception the error is logged and the user is told that nothing was
                // saved. Returning here skips SetZero, so the entered values stay on the form.
                clsLogWriter.writeEx(ex, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Reached only when the try finished without returning early. It clears the form for
            // the next entry, whether or not a row was inserted.
            SetZero();
        }
        private void SetVisible()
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
        /// Handler for the completion dropdown's change event. It calls SetVisible inside its own
        /// try, so anything thrown there is logged rather than surfaced to the page.
        /// </summary>
        protected void ddlwk_completed_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                SetVisible();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void setCalculation(Object sender, EventArgs e)
        {

        }
    }
}
