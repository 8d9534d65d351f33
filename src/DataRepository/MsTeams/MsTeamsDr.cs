/*
 * Reads and writes Microsoft Teams settings rows in the AESLFMSDB database: the Subject for a
 * stream key, and the SubscriptionsId and ExpirationDateTime of a subscription per API type. Each
 * method builds a T-SQL string, passes each quote-escaped argument through EscapeSql, and runs it
 * as a scalar command through ApiSqlFactory. On any exception it logs the query text and returns
 * an empty string, so callers cannot tell an error from an empty value.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using IxriDor.App_Code;
using IxriDor.Util;
using IxriDor.ViewModel;
using IxriDor.ViewModel.MsTeams;

namespace IxriDor.DataRepository.MsTeams
{
    public class MsTeamsDr
    {
        #region Property Initialization    
        private string sqlUSPName = string.Empty;
        /// <summary>
        /// Holds the SQL text built by the current call so its catch block can log it; each method
        /// assigns it first inside the try, so the logged text belongs to the call that failed.
        /// </summary>
        private string sqlQryText = string.Empty;
        private SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        private SqlCommand sqlCommand;
        #endregion

        #region Methods

       
       
        public string GetMsTeamStream(string Stream)
        {
            string response = string.Empty;
            try
            {
                // Returns the Subject of the first row whose Stream equals the argument.
                sqlQryText = "select Subject from [IxriDor].[Tbl_MsTeams_Stream] where Stream='" + EscapeSql(Stream) + "'";
                object methodResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText,CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
               
                // If executeSql yields null (for example when no row matches), ToString throws and
                // the catch returns an empty string instead.
                return methodResult.ToString();
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return response;
            }
        }
        
        public string GetMsTeamAssignLicense(string AssignLicense)
        {
            string response = string.Empty;
            try
            {
                // Looks up the same Stream column of the same table as GetMsTeamStream, so both
                // methods return the same Subject for the same key.
                sqlQryText = "select Subject from [IxriDor].[Tbl_MsTeams_Stream] where Stream='" + EscapeSql(AssignLicense) + "'";
                object methodResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);

                return methodResult.ToString();
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return response;
            }
        }


        
        public string GetMsTeamSubscriptionId(string APIType)
        {
            string response = string.Empty;
            try
            {
                // TOP 1 with no ORDER BY means that, if several rows share an APIType, which
                // SubscriptionsId comes back is not fixed by this query.
                sqlQryText = "select top 1 SubscriptionsId from [IxriDor].[Tbl_SubscriptionsMsTeams] where APIType='" + EscapeSql(APIType) + "'";
                object methodResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);

                return methodResult.ToString();
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return response;
            }
        }

        
        public string UpdateMsTeamSubscriptionId(string subscriptionId, string expirationDateTime)
        {
            string response = string.Empty;
            try
            {
                // Matches on SubscriptionsId and stores expirationDateTime exactly as the caller
                // formatted it, since the value is inserted as quoted text.
                sqlQryText = "update [IxriDor].[Tbl_SubscriptionsMsTeams] set ExpirationDateTime='"+ EscapeSql(expirationDateTime) + "' where SubscriptionsId='"+ EscapeSql(subscriptionId) + "'";
                object methodResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);

                // Convert.ToString turns a null result into an empty string, so here a null result
                // does not go through the catch as it does in the getters.
                return Convert.ToString(methodResult);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return response;
            }
        }

        
        public string InsertMsTeamSubscriptionId(string APIType, string subscriptionId, string expirationDateTime)
        {
            string response = string.Empty;
            try
            {
                // Although the method is called Insert, it runs an UPDATE keyed by APIType that
                // overwrites both the id and the expiry; when no row has that APIType, nothing
                // changes and no row is added.
                sqlQryText = "update [IxriDor].[Tbl_SubscriptionsMsTeams] set SubscriptionsId='"+ EscapeSql(subscriptionId) + "' ,ExpirationDateTime='"+ EscapeSql(expirationDateTime) + "' where APIType='"+ EscapeSql(APIType) + "'";
                object methodResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);

                return Convert.ToString(methodResult);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return response;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its quoted literal, e.g. O'Brien
        /// becomes O''Brien; null stays null, so the concatenation adds nothing for it.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
