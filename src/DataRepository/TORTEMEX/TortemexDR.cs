/*
 * Writes API request and response log rows and reads order data through stored procedures. Each
 * method opens its own connection from the AESLFMSDB connection string in web.config. The logging
 * method reports its outcome as the string "success" or "false", while the order read passes
 * errors on to the caller.
 */
using IxriDor.App_Code;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Net.Http;
using IxriDor.ViewModel;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Web.Configuration;

namespace IxriDor.DataRepository.TORTEMEX
{
    public class TortemexDr
    {
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        SqlCommand sqlCommand;

        public string InsertTortemexLsApiLogs(string apitype, string request, string response)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            string responsetype = "";
            try
            {
                // The using block assigns the new connection to the class's sqlCon field, so
                // afterwards that field holds a disposed connection and must not be reused by
                // later calls on this instance.
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    var sqlCommand = new SqlCommand("[IxriDor].[Insert_BYJULS_Logs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;

                    // The SqlDbType passed to AddWithValue is replaced by the assigned Value, so
                    // each parameter's type is inferred from the string. A null argument is sent
                    // as SQL NULL through DBNull.Value.
                    sqlCommand.Parameters.AddWithValue("@apiType", SqlDbType.VarChar).Value = apitype == null ? (Object)DBNull.Value : apitype;
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = request == null ? (object)DBNull.Value : request;
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = response == null ? (object)DBNull.Value : response;

                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                    // "success" is set only after ExecuteNonQuery returns. Any exception,
                    // including one from opening the connection, yields "false".
                    responsetype = "success";
                }
                return responsetype;
            }
            catch (Exception ex)
            {

                responsetype = "false";
                return responsetype;
            }
        }
        /// <summary>
        /// Returns every row produced by a parameterless procedure. Unlike InsertTortemexLsApiLogs,
        /// failures are rethrown rather than reported as a value.
        /// </summary>
        public DataTable GetCRPOrderData()
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();

            string responsetype = "";
            DataTable dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    var sqlCommand = new SqlCommand("[IxriDor].[GetCRPOrderDataForLS]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;

                    SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                    // Fill runs on an already open connection, so it leaves the connection open
                    // until the Close call and the end of the using block.
                    da.Fill(dt);

                    sqlCon.Close();
                    responsetype = "success";
                }
                return dt;
            }
            catch (Exception ex)
            {
                responsetype = "false";
                throw ex;
            }
        }

    }
}
