/*
 * Reads exam data keyed by PSID and checks whether an access token or IP is accepted. PSID lookups
 * come from an Oracle procedure that returns a ref cursor, and from SQL Server procedures run
 * through ApiSqlFactory. Each method catches its own exceptions, so callers get an empty DataTable
 * or false instead of an error.
 */
using IxriDor.App_Code;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;

namespace IxriDor.DataRepository.Educatorcom
{
    public class EducatorcomDR
    {
        /// <summary>
        /// Same quote-doubling helper as in the other repositories: one quote becomes two, and null
        /// becomes "".
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public DataTable SerachbyPSID(string PSID)
        {
            OracleConnection con;
            OracleDataAdapter adp = new OracleDataAdapter();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                // The connection string is read from the web.config entry named exactly
                // "OrcaleDB". The using block disposes the connection even when Fill throws.
                using (con = new OracleConnection(WebConfigurationManager.ConnectionStrings["OrcaleDB"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    string SpName = "PS_AKS_SerachbyPSID_NewEntry";
                    cmd.CommandText = SpName;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // ODP.NET binds parameters by position by default, so PSID must be added
                    // before P_RESULT, matching the procedure's parameter order. PSID is declared
                    // as a Varchar2 of size 20.
                    OracleParameter p_1 = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    // The ref cursor output is what the adapter reads rows from when it fills the
                    // DataSet.
                    OracleParameter p_3 = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(p_1);
                    cmd.Parameters.Add(p_3);
                    adp = new OracleDataAdapter(cmd);
                    adp.Fill(ds);
                    dt = ds.Tables[0];
                }

            }
            catch (Exception ex)
            {

            }

            // On any failure dt is still the empty table created above, so a failed lookup looks
            // the same as a PSID with no rows.
            return dt;
        }


        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            try
            {
                string qry = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + EscapeSql(accessToken) + "','" + EscapeSql(accessIp) + "'";
                object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // A DBNull or non-bool scalar makes the cast throw, and the catch then turns that
                // into false.
                return (bool)result;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        public DataTable GetExamTypeOnPSID(string PSID)
        {
            DataTable dt1 = new DataTable();

            try
            {

                // The procedure name is followed directly by the quoted PSID, e.g. A'1 gives
                // [IxriDor].[Sp_Educatorcom_GetExamTyebyPSID]'A''1', which SQL Server runs as an
                // implicit EXEC.
                string qry = "[IxriDor].[Sp_Educatorcom_GetExamTyebyPSID]'" + EscapeSql(PSID) + "'";
                // These PSID lookups use the AESLFMSDBNEW connection, while the token check uses
                // AESLFMSDB.
                object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDBNEW).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt1 = (DataTable)result;
                return dt1;
            }
            catch (Exception ex)
            {
                return dt1;
            }
        }

        /// <summary>
        /// Same pattern as GetExamTypeOnPSID but calls the exam-details procedure. An empty table
        /// is returned on error.
        /// </summary>
        public DataTable GetExamDetailsPSID( string PSID )
        {
            DataTable dt1 = new DataTable();

            try
            {

                string qry = "[IxriDor].[Sp_Educatorcom_GetExambyPSID]'" + EscapeSql(PSID) + "'";
                object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDBNEW).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt1 = (DataTable)result;
                return dt1;
            }
            catch (Exception ex)
            {
                return dt1;
            }
        }
    }
}
