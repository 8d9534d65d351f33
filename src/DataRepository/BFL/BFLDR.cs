/*
 * Looks up a stored access token for one user by running an authentication lookup procedure and
 * reading the AccessToken column of the first returned row. The connection is built when the class
 * is created, and the adapter uses it for each call.
 */
using IxriDor.App_Code;
using System.Data.SqlClient;
using System.Web;

namespace IxriDor.DataRepository.BFL
{
    public class BFLDr
    {
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        SqlCommand sqlCommand;

        /// <summary>
        /// The partner token that BFLAuthentication.login stored under the BFLusername setting; "" when none.
        /// </summary>
        public string GetAccessToken(string AuthorisedUser)
        {
            try
            {
                // Positional, as SalesForceDR.GetAuthorisedData calls the same procedure.
                sqlCommand = new SqlCommand("exec [SF].[Sp_Get_Tbl_Authentication] @AuthorisedUser", sqlCon);
                // A null user is sent as "" because AddWithValue with a null value leaves the
                // parameter without a value, and the command would then fail.
                sqlCommand.Parameters.AddWithValue("@AuthorisedUser", AuthorisedUser ?? "");
                var dt = new System.Data.DataTable();
                new SqlDataAdapter(sqlCommand).Fill(dt);
                // An empty result set and a failure both give "", so callers cannot tell a missing
                // token from a database error.
                return dt.Rows.Count > 0 ? dt.Rows[0]["AccessToken"].ToString() : "";
            }
            catch (System.Exception ex)
            {
                // The user name is logged as context before the empty fallback is returned.
                IxriDor.Util.ExLog.SaveExLog("BFLDr_GetAccessToken", ex, AuthorisedUser);
                return "";
            }
        }
    }
}
