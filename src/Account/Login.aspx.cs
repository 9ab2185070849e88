/*
 * Logs a user in from the page's button. Blank input is refused. Otherwise one user_master row is
 * looked up by the trimmed user id and by the SHA-256 hash that MySQL computes from the typed
 * password. On a match, user_id, name and role go into the session before the redirect to the
 * default page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using MySql.Data.MySqlClient;

namespace sybevan
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks the user id and password against user_master. On a match it sets the session
        /// entries every page reads and goes on to the default page; otherwise nobody is logged in.
        /// </summary>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // Only the user id is trimmed, here and in the query; the password is checked and
            // hashed exactly as typed.
            if (txtUserId.Text.Trim() == "" || txtPassword.Text == "")
            {
                lblMessage.Text = "Enter the user id and the password";
                return;
            }
            DataTable dt = new DataTable();
            try
            {
                using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
                using (MySqlDataAdapter da = new MySqlDataAdapter("select user_id,name,role from user_master where user_id=@user_id and password=SHA2(@password,256)", con))
                {
                    da.SelectCommand.Parameters.AddWithValue("@user_id", txtUserId.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@password", txtPassword.Text);
                    da.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeEx(ex, this);
            }
            // A failed query is only logged and leaves dt empty, so it ends here with the same
            // message as a wrong password.
            if (dt.Rows.Count == 0)
            {
                lblMessage.Text = "Invalid user id or password";
                return;
            }
            Session["user_id"] = dt.Rows[0]["user_id"].ToString();
            Session["name"] = dt.Rows[0]["name"].ToString();
            Session["role"] = dt.Rows[0]["role"].ToString();
            Response.Redirect("~/default.aspx", false);
        }
    }
}
