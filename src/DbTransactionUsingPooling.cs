using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace sybevan
{
    /// <summary>
    /// Runs the pages' SQL on the MySQL database named by the "ConnectionString" entry of
    /// Web.config. Each call opens a pooled connection and closes it again.
    /// </summary>
    public class DbTransactionUsingPooling
    {
        private string strConnection = "";

        public void createDbConnections()
        {
            strConnection = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
        }

        /// <summary>
        /// The rows of the query, in the table's column order; an empty table when there are none
        /// or the query fails (the failure is logged).
        /// </summary>
        public DataTable SelectDataTable(string strSql)
        {
            DataTable dt = new DataTable();
            try
            {
                using (MySqlConnection con = new MySqlConnection(strConnection))
                using (MySqlDataAdapter da = new MySqlDataAdapter(strSql, con))
                {
                    da.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                clsLogWriter.writeExMsg(ex.Message + " : " + strSql, null);
            }
            return dt;
        }

        /// <summary>
        /// Runs an INSERT, UPDATE or DELETE and returns the number of rows it touched.
        /// </summary>
        public int executeNonSelectSQL(string strSql)
        {
            using (MySqlConnection con = new MySqlConnection(strConnection))
            using (MySqlCommand cmd = new MySqlCommand(strSql, con))
            {
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
