/*
 * Records calls to the LeadSquared API and exceptions in SQL Server through stored procedures.
 * Each public method opens its own connection from the "AESLFMSDB" connection string.
 * InsertLSQApiLogs falls back to SaveExLog when its insert throws, passing the request text and
 * the procedure name. SaveExLog discards its own failures, so neither method passes an exception
 * back to its caller.
 */
using IxriDor.Util;
using System;
using System.Data;
using System.Data.Objects;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Data.Common;
using System.Web.Configuration;
using IxriDor.App_Code;

namespace IxriDor.DataRepository.LeadSquared
{
    public class LSQDr
    {
        private string sqlUSPName = string.Empty;
        private string sqlQryText = string.Empty;

        /// <summary>
        /// InsertLSQApiLogs assigns a new connection to this field, so after that call it holds the
        /// connection that method closed and disposed.
        /// </summary>
        private SqlConnection sqlCon = new ApiConnections(IxriDor.App_Code.ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        private SqlCommand sqlCommand;


        #region[Save LSQ API Logs]
        public void InsertLSQApiLogs(string apitype, string vendor, string request, string response, string RequestStatus)
        {
            string connection = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            SqlCommand cmd = null;
            try
            {
                // The field, not a local, receives the connection, so the finally block can still
                // close and dispose it when an exception escapes the using block.
                using (sqlCon = new SqlConnection(connection))
                {
                    sqlCon.Open();
                    cmd = new SqlCommand("[IxriDor].[SP_Insert_LSQ_API_Log]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The second argument only seeds the parameter; Value is then replaced by the
                    // real text, and a null argument becomes DBNull.Value so the procedure
                    // receives SQL NULL.
                    cmd.Parameters.AddWithValue("@ApiType", SqlDbType.VarChar).Value = (object)apitype ?? DBNull.Value;
                    cmd.Parameters.AddWithValue("@Vendor", SqlDbType.VarChar).Value = (object)vendor ?? DBNull.Value;
                    cmd.Parameters.AddWithValue("@Request", SqlDbType.VarChar).Value = (object)request ?? DBNull.Value;
                    cmd.Parameters.AddWithValue("@Response", SqlDbType.VarChar).Value = (object)response ?? DBNull.Value;
                    cmd.Parameters.AddWithValue("@RequestStatus", SqlDbType.VarChar).Value = (object)RequestStatus ?? DBNull.Value;
                    cmd.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // The failure is written through SaveExLog with this method's name and procedure
                // name, and is not rethrown.
                SaveExLog(request, "InsertLSQApiLogs", ex.ToString(), "[IxriDor].[SP_Insert_LSQ_API_Log]");
            }
            finally
            {
                // cmd stays null if the connection fails to open before the command is created.
                if (cmd != null)
                    cmd.Dispose();
                sqlCon.Close();
                sqlCon.Dispose();
            }
        }

        #endregion

        #region[Save Exception Logs]
        /// <summary>
        /// Calls [IxriDor].[USP_Push_ExLog] with the request, method name, exception text and
        /// query; exQuery defaults to an empty string when omitted.
        /// </summary>
        public void SaveExLog(string request, string exName, string exString, string exQuery = "")
        {
            SqlConnection sqlConn = null;
            SqlCommand sqlComm = null;
            string connection = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            try
            {
                // The using variables are also stored in sqlConn and sqlComm, so the finally block
                // can reach them.
                using (SqlConnection con = sqlConn = new SqlConnection(connection))
                using (SqlCommand cmd = sqlComm = new SqlCommand())
                {
                    string exLogProcedure = "[IxriDor].[USP_Push_ExLog]";
                    sqlConn.Open();
                    // sqlComm is pointed at a new command bound to the procedure; the command from
                    // the using header is disposed by the using, this one in finally.
                    sqlComm = new SqlCommand(exLogProcedure, sqlConn);
                    sqlComm.CommandType = CommandType.StoredProcedure;
                    // 18000 seconds is a five-hour timeout.
                    sqlComm.CommandTimeout = 18000;

                    sqlComm.Parameters.Add("@Request", SqlDbType.VarChar).Value = (object)request;
                    sqlComm.Parameters.Add("@ClassMethodName", SqlDbType.VarChar).Value = (object)exName;
                    sqlComm.Parameters.Add("@Exception", SqlDbType.VarChar).Value = (object)exString;
                    sqlComm.Parameters.Add("@Query", SqlDbType.VarChar).Value = (object)exQuery;

                    sqlComm.ExecuteNonQuery();
                }
            }
            catch (Exception ex) { }
            finally
            {
                // A logging failure is caught and ignored above, so these calls only release the
                // connection and command.
                sqlComm.Dispose();
                sqlConn.Close();
                sqlConn.Dispose();
            }
        }

        #endregion
    }
}
