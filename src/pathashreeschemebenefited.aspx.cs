/*
 * Lets a signed-in user pick a ULB, then a ward, then a road work from pathashree_works, see that
 * work's stored agency, executed length and benefit figures, and save new household, population
 * and area figures back. The three drop-downs cascade: each load method builds its SQL from the
 * selections above it, so ULB must be filled before wards, wards before roads, and roads before
 * Loadinformation reads a row. On first load Page_Load runs that chain once, and LockControls may
 * pin the ULB to the one matching the session name. The selection handlers rerun the lower part of
 * the chain, and btnSave_Click writes the three figures, then reloads the boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using System.Web.Security;
using System.Security.Cryptography;
using System.Web.UI.HtmlControls;

namespace sybevan
{
    public partial class pathashreeschemebenefited : System.Web.UI.Page
    {
        public string strCurVaccin = "";
        public string strCurCode = "";
        int intFlag = 0;
        /// <summary>
        /// One connection helper per page instance; createDbConnections is called on every request
        /// in Page_Load before any query below uses it.
        /// </summary>
        DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public string strGpId, strFileNm, strChildId, strChldCatg, strCategory, strChildNew;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no session name the request is ended by the redirect, so later reads of
            // Session["name"] only run for signed-in users.
            if (Session["name"] == null)
            {
                Response.Redirect("~/Account/Login.aspx", true);
            }
            objDataTransaction.createDbConnections();
            this.lblUser.Text = Session["name"].ToString();

            if (!IsPostBack)
            {
                // Runs only on the first GET, so each later postback keeps the selections and text
                // the user has posted.
                clsContant.intTempSlNo = 1;
                // Order matters: LockControls needs ULB items to select from, and LoadWard then
                // rebuilds the ward list for whichever ULB ends up selected.
                LoadULB();
                LockControls();
                LoadWard();
                LoadRoad();
                SetZero();
                Loadinformation();
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else if (Session["role"].ToString() == "KMDA" || Session["role"].ToString() == "KMDA Administrator" || Session["role"].ToString() == "ULBUPHC")
                {
                }
                else if (Session["role"].ToString() == "ULB" || Session["role"].ToString() == "CVCDISTRICT")
                {
                }
                if (Session["role"].ToString() == "Administrator")
                {
                }
                else
                {
                }
            }
        }

        #region process
        private void LoadULB()
        {
            try
            {
                // Both text and value come from the table: ulb_name is shown and used by the
                // selects, while ulb_code is the value btnSave_Click matches on.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master order by ulb_name");
                List<ListItem> lstULB = new List<ListItem>();
                if (dtULB.Rows.Count > 0)
                {
                    ddlULB.Items.Clear();
                    for (int i = 0; i < dtULB.Rows.Count; i++)
                    {
                        lstULB.Add(new ListItem(dtULB.Rows[i]["ulb_name"].ToString(), dtULB.Rows[i]["ulb_code"].ToString()));
                    }
                    ddlULB.Items.AddRange(lstULB.ToArray());
                    // The first ULB by name is preselected; with no rows the list is left as it
                    // was and the lower loads find no selected item.
                    ddlULB.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Treats the session name as a ULB name, so a ULB login sees only its own ULB while the
        /// named administrator may choose any.
        /// </summary>
        private void LockControls()
        {
            try
            {
                ddlULB.Enabled = true;
                // The administrator returns here with the ULB list left enabled and the ward and
                // road lists untouched.
                if (Session["name"].ToString() == "PATHASHREE Administrator")
                {
                    return;
                }
                // An exact name match selects that ULB and disables the list; a non-matching
                // session name leaves the list enabled on its first entry.
                DataTable dtULB = objDataTransaction.SelectDataTable("select * from ulb_master where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                if (dtULB.Rows.Count > 0)
                {
                    ListItem liULB = ddlULB.Items.FindByText(dtULB.Rows[0]["ulb_name"].ToString().Trim());
                    if (liULB != null)
                    {
                        ddlULB.ClearSelection();
                        liULB.Selected = true;
                    }
                    ddlULB.Enabled = false;
                }
                ddlWard.Items.Clear();
                // Wards are taken for the session name, not the selected ULB; Page_Load's next
                // call to LoadWard replaces this list with the wards of the selected ULB.
                DataTable dtWard = objDataTransaction.SelectDataTable("select distinct ward_no from pathashree_works where ulb_name='" + SqlEscape(Session["name"].ToString().Trim()) + "'");
                List<ListItem> lstWard = new List<ListItem>();
                if (dtWard.Rows.Count > 0)
                {
                    ddlWard.Items.Clear();
                    for (int i = 0; i < dtWard.Rows.Count; i++)
                    {
                        lstWard.Add(new ListItem(dtWard.Rows[i]["ward_no"].ToString(), dtWard.Rows[i]["ward_no"].ToString()));
                    }
                    ddlWard.Items.AddRange(lstWard.ToArray());
                    ddlWard.SelectedIndex = 0;
                }

                ddlRoad.Items.Clear();
                // Road items show wk_name but carry slno as their value, which is the key
                // Loadinformation and the update use.
                DataTable dtRoad = objDataTransaction.SelectDataTable(@"select distinct wk_name,slno from pathashree_works where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and ward_no='" + SqlEscape(ddlWard.SelectedItem.Text.Trim()) + @"'  order by wk_name");
                List<ListItem> lstRoad = new List<ListItem>();
                if (dtRoad.Rows.Count > 0)
                {
                    for (int i = 0; i < dtRoad.Rows.Count; i++)
                    {
                        lstRoad.Add(new ListItem(dtRoad.Rows[i]["wk_name"].ToString(), dtRoad.Rows[i]["slno"].ToString()));
                    }
                    ddlRoad.Items.AddRange(lstRoad.ToArray());
                    ddlRoad.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Clears the agency and length boxes and puts 0 in the three editable figures;
        /// Loadinformation then overwrites any that have a stored value.
        /// </summary>
        private void SetZero()
        {
            txtagncy_nm.Text = "";
            txtexecrdlngth.Text = "";
            txtHHbenefited.Text = "0";
            txtPopbenefited.Text = "0";
            txtAreabenefited.Text = "0";
        }
        /// <summary>
        /// Fills wards for the selected ULB text; the first ward is selected so LoadRoad can run
        /// straight after.
        /// </summary>
        private void LoadWard()
        {
            try
            {
                ddlWard.Items.Clear();
                // Distinct ward numbers only; a ULB with no works leaves the list empty and
                // nothing is selected.
                DataTable dtWard = objDataTransaction.SelectDataTable("select distinct ward_no from pathashree_works where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "'");
                List<ListItem> lstWard = new List<ListItem>();
                if (dtWard.Rows.Count > 0)
                {
                    ddlWard.Items.Clear();
                    for (int i = 0; i < dtWard.Rows.Count; i++)
                    {
                        lstWard.Add(new ListItem(dtWard.Rows[i]["ward_no"].ToString(), dtWard.Rows[i]["ward_no"].ToString()));
                    }
                    ddlWard.Items.AddRange(lstWard.ToArray());
                    ddlWard.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// Rebuilds roads for the selected ULB and ward; the first road by name is selected so
        /// Loadinformation has a row to read.
        /// </summary>
        private void LoadRoad()
        {
            try
            {
                ddlRoad.Items.Clear();
                // Distinct on both name and slno, so two works with the same name but different
                // slno each get their own item.
                DataTable dtRoad = objDataTransaction.SelectDataTable(@"select distinct wk_name,slno from pathashree_works where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and ward_no='" + SqlEscape(ddlWard.SelectedItem.Text.Trim()) + @"'  order by wk_name");
                List<ListItem> lstRoad = new List<ListItem>();
                if (dtRoad.Rows.Count > 0)
                {
                    for (int i = 0; i < dtRoad.Rows.Count; i++)
                    {
                        lstRoad.Add(new ListItem(dtRoad.Rows[i]["wk_name"].ToString(), dtRoad.Rows[i]["slno"].ToString()));
                    }
                    ddlRoad.Items.AddRange(lstRoad.ToArray());
                    ddlRoad.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// A ULB change resets both lower lists to their first entries before showing that road's
        /// figures.
        /// </summary>
        protected void ddlULB_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadWard();
                LoadRoad();
                Loadinformation();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        /// <summary>
        /// A ward change keeps the ULB and reloads only the roads and the shown figures.
        /// </summary>
        protected void ddlWard_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadRoad();
                Loadinformation();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void ddlRoad_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Loadinformation();
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }

        /// <summary>
        /// Shows the stored figures of the selected road, with defaults where a column is NULL or
        /// no row matches.
        /// </summary>
        private void Loadinformation()
        {
            try
            {
                // Defaults are set before the query so a missing row or a thrown error still
                // leaves the previous road's values cleared.
                txtagncy_nm.Text = "";
                txtexecrdlngth.Text = "0";
                txtHHbenefited.Text = "0";
                txtPopbenefited.Text = "0";
                txtAreabenefited.Text = "0";
                // Matches on ULB name, road name and slno together; only the first returned row is
                // used.
                DataTable dtRoad = objDataTransaction.SelectDataTable(@"select impl_agency,exe_total,hh_benefited,pop_benefited,area_benefited from pathashree_works where ulb_name='" + SqlEscape(ddlULB.SelectedItem.ToString().Trim()) + "' and wk_name='" + SqlEscape(ddlRoad.SelectedItem.Text.Trim()) + "' and slno='" + SqlEscape(ddlRoad.SelectedValue.ToString()) + @"'");
                if (dtRoad.Rows.Count > 0)
                {
                    // Each column is checked on its own, so one NULL column keeps its default
                    // while the others are filled.
                    if (dtRoad.Rows[0]["impl_agency"] != DBNull.Value)
                    {
                        txtagncy_nm.Text = dtRoad.Rows[0]["impl_agency"].ToString();
                    }
                    if (dtRoad.Rows[0]["exe_total"] != DBNull.Value)
                    {
                        txtexecrdlngth.Text = dtRoad.Rows[0]["exe_total"].ToString();
                    }
                    if (dtRoad.Rows[0]["hh_benefited"] != DBNull.Value)
                    {
                        txtHHbenefited.Text = dtRoad.Rows[0]["hh_benefited"].ToString();
                    }
                    if (dtRoad.Rows[0]["pop_benefited"] != DBNull.Value)
                    {
                        txtPopbenefited.Text = dtRoad.Rows[0]["pop_benefited"].ToString();
                    }
                    if (dtRoad.Rows[0]["area_benefited"] != DBNull.Value)
                    {
                        txtAreabenefited.Text = dtRoad.Rows[0]["area_benefited"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
        }
        protected void linkLogout_Click(object sender, EventArgs e)
        {
            try
            {
                FormsAuthentication.SignOut();

                Session["user_id"] = null;
                Session["name"] = null;
                Session["role"] = null;

                // The keys are cleared first so this request already sees no user, even though
                // Abandon only takes effect at the end of the request.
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
                // Passing false lets the handler return normally instead of ending the response at
                // this line.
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
        #endregion
        #region functions
        /// <summary>
        /// Expects a dd/MM/yyyy string: characters 6 to 9 become the year, 3 to 4 the month and 0
        /// to 1 the day, giving yyyy/MM/dd. A shorter string throws, is logged, and comes back
        /// unchanged.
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
        /// Swaps the first two slash-separated parts and keeps four characters of the third, so
        /// "m/d/yyyy hh:mm" becomes "dd/mm/yyyy" with single digits padded to two.
        /// </summary>
        protected string LocalDateTime(object strDateTime)
        {
            string strLocalDateTime = strDateTime.ToString();
            try
            {
                String[] OutputStr = strLocalDateTime.Split('/');
                if (OutputStr[0].Length == 1)
                {
                    OutputStr[0] = "0" + OutputStr[0];
                }
                if (OutputStr[1].Length == 1)
                {
                    OutputStr[1] = "0" + OutputStr[1];
                }
                // Cuts any time part after the year; a third part shorter than four characters
                // throws and the input is returned as it came in.
                OutputStr[2] = OutputStr[2].Substring(0, 4);
                strLocalDateTime = OutputStr[1] + "/" + OutputStr[0] + "/" + OutputStr[2];
                return strLocalDateTime;
            }
            catch (Exception)
            {
                return strLocalDateTime;
            }
        }

        /// <summary>
        /// Reorders "a/b/yyyy..." into "yyyy-aa-bb", padding a and b to two digits; fewer than
        /// three parts or a short year returns the input unchanged.
        /// </summary>
        protected string DatabaseDateTime(object strDateTime)
        {
            string strDDateTime = strDateTime.ToString();
            try
            {
                String[] OutputStr = strDDateTime.Split('/');
                if (OutputStr[0].Length == 1)
                {
                    OutputStr[0] = "0" + OutputStr[0];
                }
                if (OutputStr[1].Length == 1)
                {
                    OutputStr[1] = "0" + OutputStr[1];
                }
                OutputStr[2] = OutputStr[2].Substring(0, 4);
                strDDateTime = OutputStr[2] + "-" + OutputStr[0] + "-" + OutputStr[1];
                return strDDateTime;
            }
            catch (Exception)
            {
                return strDDateTime;
            }
        }
        /// <summary>
        /// Writes the three benefit figures of the selected road, stamped with the current India
        /// Standard Time, and alerts the result.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The timestamp is built from UTC rather than server local time, formatted as
                // yyyy-MM-dd HH:mm:ss.
                TimeZoneInfo INDIAN_ZONE = TimeZoneInfo.FindSystemTimeZoneById("India Standard Time");
                DateTime indianTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, INDIAN_ZONE);
                string strUpdDate = indianTime.ToString("yyyy-MM-dd HH:mm:ss");

                // Each box becomes a SQL number literal, "NULL" when empty, or null when it cannot
                // be parsed.
                string strHHbenefited = ToSqlNumber(txtHHbenefited.Text);
                string strPopbenefited = ToSqlNumber(txtPopbenefited.Text);
                string strAreabenefited = ToSqlNumber(txtAreabenefited.Text);
                // If any one box is unparseable nothing is written, so the three figures are never
                // saved partly.
                if (strHHbenefited == null || strPopbenefited == null || strAreabenefited == null)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                }
                else
                {
                    // Unlike the selects, the update keys on ulb_code and slno; the figures are
                    // unquoted because ToSqlNumber already produced literals.
                    string strquery = "update pathashree_works set hh_benefited=" + strHHbenefited + ",pop_benefited=" + strPopbenefited + ",area_benefited=" + strAreabenefited + ",upd_dt='" + strUpdDate + "' where ulb_code='" + SqlEscape(ddlULB.SelectedValue.ToString().Trim()) + "' and slno='" + SqlEscape(ddlRoad.SelectedValue.ToString().Trim()) + "'";
                    int iResult = objDataTransaction.executeNonSelectSQL(strquery);
                    // Zero affected rows, for example when no work has that code and slno, is
                    // reported the same as a refused save.
                    if (iResult > 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record updated successfully')", true);
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                    }
                }
            }
            catch (Exception er)
            {
                // Returning here skips the reload below, so the boxes keep what the user typed
                // after a failed save.
                clsLogWriter.writeEx(er, this);
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Record not saved')", true);
                return;
            }
            // Runs after the update ran or was refused; the boxes then show the still-selected
            // road's saved figures again, so a later save of one box keeps the others.
            SetZero();
            Loadinformation();
        }

        /// <summary>
        /// Turns box text into a SQL numeric literal using invariant culture, so "1,234.50" becomes
        /// "1234.50" and " 12 " becomes "12".
        /// </summary>
        private static string ToSqlNumber(string strValue)
        {
            // Only an exactly empty string maps to NULL; "  " is not empty here, trims to ""
            // below, fails to parse and yields null.
            if (strValue == null || strValue.Equals(""))
            {
                return "NULL";
            }
            decimal decValue;
            // Apostrophes are removed before parsing, so "1'000" parses as 1000;
            // NumberStyles.Number allows signs, a decimal point and thousands separators but no
            // currency symbols or exponents.
            if (decimal.TryParse(strValue.Replace("'", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decValue))
            {
                // Decimal keeps the typed scale, so "5.0" is written as 5.0, not 5.
                return decValue.ToString(CultureInfo.InvariantCulture);
            }
            // Null rather than "NULL" tells the caller the input was bad instead of blank.
            return null;
        }

        /// <summary>
        /// Doubles backslashes, then single quotes, so a'b becomes a''b and a\b becomes a\\b; null
        /// becomes an empty string.
        /// </summary>
        private static string SqlEscape(string strValue)
        {
            return strValue == null ? "" : strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void SetVisible()
        {

        }
        protected void ddlwk_completed_SelectedIndexChanged(object sender, EventArgs e)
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
        protected void setCalculation(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
