/*
 * Records an IVR call by running a master-insert procedure and then one detail-insert procedure
 * per name/value pair, and checks whether an access token or IP is accepted. Both push methods
 * return 0 when the master call yields no scalar, 2 when it yields "2" (a duplicate), and
 * otherwise 1 after writing the details. SQL text is built by string concatenation, with each
 * value passed through Quote first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Http;


using IxriDor.ViewModel1;
using IxriDor.App_Code;

namespace IxriDor.DataRepository.SparkTG
{
    public class SparkTgDR
    {
        
        /// <summary>
        /// Created once per instance when the object is built. Only pushIvrData_OLD uses it; it
        /// opens and closes this same connection.
        /// </summary>
        private SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        private string sqlUSPName = string.Empty;
        private string sqlQryText = string.Empty;
        private SqlCommand sqlCommand;

        private static string Quote(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. it's
            // becomes it''s. A null value becomes an empty literal.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public int pushIvrData(string sdid, string callId, string callDuration, string customerNumber,
            string startTime, string endTime, string callType, List<ivrViewModel> ivrData)
        {
            int flag = 0;
            {
                sqlQryText = "USP_AddToIvrMaster '" + Quote(callId) + "','" + Quote(sdid) + "','" + Quote(customerNumber) + "','" + Quote(callDuration) + "','" + Quote(startTime) + "','" + Quote(endTime) + "','" + Quote(callType) + "'";
                ApiSqlFactory f = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                // Nothing in this method catches exceptions, so any failure from these calls
                // reaches the caller.
                var scalar = f.executeSql(sqlQryText, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);

                if (scalar == null)
                    return 0; // Error occured while saving IVR data

                else
                {
                    // A non-null scalar is compared as text, so only a value whose string form is
                    // exactly "2" counts as a duplicate.
                    if (scalar.ToString() == "2")
                        return 2; // Duplicate entry Alreade exsisted

                    sqlQryText = String.Empty;
                    // Each pair runs as its own statement, keyed by callId, so detail rows attach
                    // to the master row written above. An empty list still returns 1.
                    foreach (ivrViewModel ivr in ivrData)
                    {
                        sqlQryText = "USP_AddToIvrDetails '" + Quote(callId) + "','" + Quote(ivr.name) + "','" + Quote(ivr.value) + "'";
                        f.executeSql(sqlQryText, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
                    }
                    flag = 1;
                }
            }
            return flag;
        }
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            string sqlQryText = string.Empty;
            try
            {
                sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + Quote(accessToken) + "','" + Quote(accessIp) + "'";
                ApiSqlFactory f = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                // If the scalar is null or not a boxed bool, the cast throws and the catch below
                // returns false.
                var scalar = (bool)f.executeSql(sqlQryText, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return scalar;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public int pushIvrData_OLD(string sdid, string callId, string callDuration, string customerNumber,
            string startTime, string endTime, string callType, List<ivrViewModel> ivrData)
        {
            int flag = 0;
            try
            {
                sqlUSPName = "USP_AddToIvrMaster '" + Quote(callId) + "','" + Quote(sdid) + "','" + Quote(customerNumber) + "','" + Quote(callDuration) + "','" + Quote(startTime) + "','" + Quote(endTime) + "','" + Quote(callType) + "'";
                // The finally block closes this connection on every exit, including the early
                // returns of 0 and 2.
                sqlCon.Open();
                sqlCommand = new SqlCommand(sqlUSPName, sqlCon);
                sqlCommand.CommandType = CommandType.Text;
                var scalar = sqlCommand.ExecuteScalar();
                if (scalar == null)
                    return 0; // Error occured while saving IVR data

                else
                {
                    if (scalar.ToString() == "2")
                        return 2; // Duplicate entry Alreade exsisted

                    foreach (ivrViewModel ivr in ivrData)
                    {
                        sqlUSPName = "USP_AddToIvrDetails '" + Quote(callId) + "','" + Quote(ivr.name) + "','" + Quote(ivr.value) + "'";
                        sqlCommand = new SqlCommand(sqlUSPName, sqlCon);
                        sqlCommand.CommandType = CommandType.Text;
                        sqlCommand.ExecuteNonQuery();
                    }
                    flag = 1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlCon.Close();
            }
            return flag;
        }
    }
}
