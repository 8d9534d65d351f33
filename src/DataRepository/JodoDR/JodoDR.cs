/*
 * Writes vendor API call records to the database by running a stored procedure, one for
 * request/response logs and one for exception logs, each with five quoted string arguments passed
 * through the quote-doubling helper. Each command runs as a non-query, and any exception is
 * discarded, so callers never see a failure.
 */
namespace IxriDor.DataRepository.JodoDR
{
    using IxriDor.App_Code;
    using System;
  
    using System.Data;
   
    public class JodoDR
    {
        public static void InsertJodoAPILog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            try
            {
                // A null argument becomes an empty quoted value, since EscapeSql returns null and
                // string concatenation treats null as empty.
                var sQuery = "[IxriDor].[SP_IxriDorJodo_API_Log] '" + EscapeSql(ApiType) + "','" + EscapeSql(Vendor) + "','" + EscapeSql(Request) + "','" + EscapeSql(Response) + "','" + EscapeSql(RequestStatus) + "' ";

                var statusMessage = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sQuery, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);



            }
            catch (Exception)
            {

            }
        }

        public static void InsertJodoAPIExLog(string ApiType, string Vendor, string Request, string Exception, string RequestStatus)
        {
            try
            {
                var sQuery = "[IxriDor].[SP_LorrinexAPT_Jodo_Exception_Log] '" + EscapeSql(ApiType) + "','" + EscapeSql(Vendor) + "','" + EscapeSql(Request) + "','" + EscapeSql(Exception) + "','" + EscapeSql(RequestStatus) + "' ";

                var statusMessage = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sQuery, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);



            }
            catch (Exception)
            {

            }
        }

        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside its quoted literal, e.g. O'Neil
            // becomes O''Neil.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
