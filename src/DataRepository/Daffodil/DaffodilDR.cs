/*
 * Runs two text-mode stored procedure calls through the shared ApiSqlFactory. One fetches rows for
 * a voucher as a DataTable. The other records a sync status and response for vouchers and returns
 * a scalar. Parameter values are spliced into the query string as quoted literals.
 */
using IxriDor.App_Code;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace IxriDor.DataRepository.Daffodil
{
    public class DaffodilDR
    {
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        SqlCommand sqlCommand;
        ApiSqlFactory sqlFact = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted T-SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null value becomes "" through Convert.ToString.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        #region AntheData Sync

        internal object AntheDataSync(string accessToken, string voucherId)
        {
            object queryResult = new object();
            sqlQryText = "USP_GetAntheDataForDaffodil @accessToken='" + EscapeSql(accessToken) + "', @voucherId='" + EscapeSql(voucherId) + "'";
            queryResult = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            return queryResult;
        }


        /// <summary>
        /// This function is used to Update the status of sync data
        /// </summary>
        internal object UpdateStatusOfSyncAntheData(string voucherIds, short syncStatus, string response)
        {
            object queryResult = new object();
            // Response must be non-null. Quotes are dropped and commas become hyphens before
            // splicing, so "a,b'c" is stored as "a-bc". Unlike the other values, it is not passed
            // through EscapeSql.
            response = response.Replace("'", "").Replace(",", "-");
            // syncStatus is a short, so it can be quoted without escaping. voucherIds is passed as
            // a single string, however many ids it holds.
            sqlQryText = "USP_UpdateAntheDataSyncStatusForDaffodil @voucherId='" + EscapeSql(voucherIds) + "', @syncStatus='" + syncStatus + "', @response='" + response + "'";
            queryResult = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            return queryResult;
        }
        #endregion
    }
}
