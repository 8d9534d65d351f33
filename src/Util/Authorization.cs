/*
 * Checks callers against the database and configuration. A stored procedure, called by text built
 * from the escaped token and IP, decides whether access is allowed. An application setting
 * supplies a known vendor's token, and a static helper builds the standard unauthorized response.
 */
using IxriDor.App_Code;
using System;
using System.Net.Http.Headers;
using System.Reflection;
using System.Data;
using System.Web.Configuration;
using System.Net;
using System.Web;

namespace IxriDor.Util
{
    public class Authorization
    {
        /// <summary>
        /// Kept as a field so the catch block can log the exact query text that was being run when
        /// the failure happened.
        /// </summary>
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp) {
           
            try {
                // Both arguments go through EscapeSqlLiteral before being placed between single
                // quotes in the procedure call text.
                sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + EscapeSqlLiteral(accessToken) + "','" + EscapeSqlLiteral(accessIp) + "'";
                Object objValidation = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)
                    .executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // The scalar is cast straight to bool; a null or non-bool result throws, and the
                // catch then logs it and returns false.
                return (bool)objValidation;

            }
            catch (Exception ex) {
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, sqlQryText);  
                return false;
            }
        }
        /// <summary>
        /// Doubles each single quote, e.g. O'Neil becomes O''Neil, so the quote stays inside the
        /// literal; null returns null, which concatenation turns into an empty literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        public string getAccessTokenVendor(string VendorName) {
            string vendorAccessToken = "";
            // The match ignores case by lowering both sides; any other name returns an empty
            // string, and a null name throws.
            if (VendorName.ToLower() == "Mitevik".ToLower())
            {
                // If the AccessToken_Mitevik key is absent, the indexer yields null and ToString
                // throws.
                vendorAccessToken = WebConfigurationManager.AppSettings["AccessToken_Mitevik"].ToString();
            }            
            return vendorAccessToken;
        }
        public static string GetUnauthorized() {
            return HttpCodeResponse.GetStatusbyComStatus(EnumData.ComReturnStatus.Unauthorized, "Unauthorized");
        }
    }
}
