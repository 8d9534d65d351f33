/*
 * Checks an access token and IP against the database by running a stored procedure through
 * ApiSqlFactory and reading its single scalar result as a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace IxriDor.App_Code.ApiDataRepository
{
    public class ApiAccessDR
    {
        private readonly SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();

        private SqlCommand sqlCommand = new SqlCommand();

        private string sqlUSPName = string.Empty;

        public int isValidate(string AccessToken, string AccessIp)
        {
            int val = 0;
            return val;
        }

        public bool getStatusOfAccessTokenOrAccessIpForSMS(string accessToken, string accessIp)
        {
            string sqlStatement = string.Empty;
            try
            {
                sqlStatement = "IxriDor.GetStatusOfAccessTokenOrAccessIp @accessToken, @accessIp";
                // executeSql swallows its own errors and returns null, so a failed query, a null
                // result or a non-bool value makes this cast throw and the method return false;
                // null inputs are sent as empty strings.
                var obj_retStatement = (bool)new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlStatement, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar,
                    new SqlParameter("@accessToken", accessToken ?? string.Empty),
                    new SqlParameter("@accessIp", accessIp ?? string.Empty));

                return obj_retStatement;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
