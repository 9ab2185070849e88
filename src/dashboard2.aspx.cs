/*
 * Dashboard page that sends visitors with no session name to login, opens database connections,
 * shows the user's name and resets a shared serial number on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace sybevan
{
    public partial class dashboard2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["name"] == null)
            {
                // Passing true ends the response here, so the ToString call below never runs on a
                // missing name.
                Response.Redirect("~/Account/Login.aspx", true);
            }

            objDataTransaction.createDbConnections();
            lblUser.Text = Session["name"].ToString();
            if (!IsPostBack)
            {
                // The reset runs only on first load, so postbacks keep the current number.
                clsContant.intTempSlNo = 1;
            }
        }

        public string strCurVaccin = "";
        public string strCurCode = "";
        private int intFlag = 0;
        private DbTransactionUsingPooling objDataTransaction = new DbTransactionUsingPooling();
        public String strGpId;
        public String strFileNm;
        public String strChildId;
        public String strChldCatg;
        public String strCategory;
        public String strChildNew;

        public DataTable dtdshboard1, dtdshboard2, dtdshboard3;
    }
}
