/*
 * Writes attendance records to SQL Server in two ways. Some methods build text commands that call
 * stored procedures, with single quotes escaped, and send them through ApiSqlFactory. Others use
 * SqlCommand with typed parameters on the AESLSTDDB connection string, opening and disposing their
 * own connection on each call. One method reads a boolean check for an access token and IP from
 * the AESLFMSDB connection. Most methods catch every exception and drop it, so callers see only
 * false or nothing; PushFaceRecoPunchData rethrows instead, and SaveExLog formats an exception for
 * PushSqlExceptionLog.
 */
using IxriDor.App_Code;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Xml.Linq;
using System.Net.Http;
using static IxriDor.ViewModel.LorrinexStdAttModel;
using IxriDor.ViewModel;
using Oracle.ManagedDataAccess.Client;
using System.Web.Configuration;

namespace IxriDor.DataRepository.LorrinexStdAttendance
{
    public class LorrinexStdAttendanceDR
    {
        string sqlUSPName = string.Empty;
        string sqlQryText = string.Empty;
        /// <summary>
        /// This is read when the instance is constructed, so a missing AESLSTDDB entry makes the
        /// ConnectionStrings indexer return null and construction itself throws.
        /// </summary>
        string constring = ConfigurationManager.ConnectionStrings["AESLSTDDB"].ConnectionString;
        /// <summary>
        /// sqlQryText and this command are instance fields that three methods overwrite on each
        /// call, so their values after a call reflect only the last method run on this instance.
        /// </summary>
        SqlCommand sqlCommand;

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted literal. For example,
        /// O'Neil becomes O''Neil. Convert.ToString turns null into an empty string, so a null
        /// value is sent as ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Returns the scalar from the stored procedure. If that value is not a boxed bool,
        /// including null, the cast throws and the catch turns it into false, so false also covers
        /// failure.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            string qry = string.Empty;
            try
            {
                // Sent as CommandType.Text, so the procedure name is followed by two quoted
                // positional arguments in this order: token, then IP.
                qry = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + EscapeSql(accessToken) + "','" + EscapeSql(accessIp) + "'";
                object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return (bool)result;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends one stored-procedure call per token entry with its PSID and token. It returns true
        /// only when the list is non-empty and every call finishes without throwing.
        /// </summary>
        public bool PushStdFcmTokenDB(RootObject toPush)
        {
            bool result = false;
            string qry = string.Empty;
            try
            {
                // A null stdAttFCMTokens list throws here and ends in the catch, so it gives false
                // just as an empty list does.
                if (toPush.stdAttFCMTokens.Count > 0)
                {
                    for (int i = 0; i < toPush.stdAttFCMTokens.Count; i++)
                    {
                        qry = "[dbo].[USP_Push_LorrinexStdAttFcmToken] '" + EscapeSql(toPush.stdAttFCMTokens[i].PSID) + "','" + EscapeSql(toPush.stdAttFCMTokens[i].FCMTOKEN) + "'";
                        // The scalar result is not checked. A row counts as pushed once the call
                        // returns, and an exception on any row stops the loop and leaves earlier
                        // rows already sent.
                        object insertState = new ApiSqlFactory(ApiConnectionName.Get.AESLSTDDB).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends the request and response text, escaped, as two positional arguments to the log
        /// procedure. Errors are caught and not passed on.
        /// </summary>
        public bool PushStdFcmTokenLogDB(string request, string response)
        {
            bool result = false;
            string qry = string.Empty;
            try
            {
                qry = "[dbo].[USP_Push_LorrinexStdAttFcmTokenLog] '" + EscapeSql(request) + "','" + EscapeSql(response) + "'";
                object insertState = new ApiSqlFactory(ApiConnectionName.Get.AESLSTDDB).executeSql(qry, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }
        
        public void PushFaceRecoLogs(string request)
        {
            try
            {
                // Wraps the raw request as the text of a Value element inside a Request root.
                // XElement escapes characters such as < and &, so any string fits the procedure's
                // XML parameter.
                XDocument toPaseXml = new XDocument(new XElement("Request", new XElement("Value", request)));
                using (SqlConnection con = new SqlConnection(constring))
                {
                    SqlCommand sqlCommand = con.CreateCommand();
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandText = "[dbo].[USP_Push_FaceRecoAttendanceLog]";
                    var parameter = new SqlParameter("@request", SqlDbType.Xml);
                    parameter.Value = toPaseXml.ToString();
                    sqlCommand.Parameters.Add(parameter);
                    con.Open();
                    sqlCommand.ExecuteNonQuery();
                    // The using block disposes the connection even if ExecuteNonQuery throws, and
                    // the empty catch below drops that exception.
                    sqlCommand.Dispose();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Unlike the other write methods here, this one rethrows on failure, so callers must
        /// handle bad dates and database errors. The ip parameter defaults to FACERECOSYS when no
        /// value is passed.
        /// </summary>
        public void PushFaceRecoPunchData(FaceRecoAttModel faceRecoPunch, string batchid, string ip = "FACERECOSYS")
        {
            try
            {
                // An empty or null CapturedDateTime records the server's current local time. Any
                // other value is parsed with the current culture, and a string that cannot be
                // parsed throws out through the rethrow.
                DateTime? _punchTime = string.IsNullOrEmpty(faceRecoPunch.CapturedDateTime) ? DateTime.Now : Convert.ToDateTime(faceRecoPunch.CapturedDateTime);
                using (SqlConnection con = new SqlConnection(constring))
                {
                    SqlCommand cmd = con.CreateCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "[dbo].[USP_Push_IxroraRawPunchForSmsStage_FaceReco]";
                    // Null strings are mapped to DBNull, because AddWithValue given a null value
                    // sends the parameter without a value instead of as SQL NULL.
                    cmd.Parameters.AddWithValue("@batchid", batchid == null ? (object)DBNull.Value : batchid);
                    cmd.Parameters.AddWithValue("@psid", faceRecoPunch.PSID == null ? (object)DBNull.Value : faceRecoPunch.PSID);
                    cmd.Parameters.AddWithValue("@punchtime", _punchTime ?? (object)DBNull.Value);
                    cmd.Parameters.AddWithValue("@ip", ip == null ? (object)DBNull.Value : ip);
                    cmd.Parameters.AddWithValue("@facerecosysid", faceRecoPunch.FaceRecoSysId == null ? (object)DBNull.Value : faceRecoPunch.FaceRecoSysId);
                    cmd.Parameters.AddWithValue("@facerecodeviceid", faceRecoPunch.DeviceId == null ? (object)DBNull.Value : faceRecoPunch.DeviceId);
                    cmd.Parameters.AddWithValue("@facerecocenterid", faceRecoPunch.CenterId == null ? (object)DBNull.Value : faceRecoPunch.CenterId);
                    con.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (Exception ex) { throw; }
        }


        /// <summary>
        /// Every argument defaults to an empty string, so a call that leaves out fields stores
        /// empty text rather than NULL. All nine values are sent as VarChar parameters to the log
        /// procedure.
        /// </summary>
        public void PushStdDataToFaceRecoLogs(string psid = "", string studentName = "", string stdPicPath = "", string stdPaymentStatus = "", string LastUpdatedDate = "", string response = "", string centerid = "", string facerecosysid = "", string mode = "")
        {
            try
            {

                SqlConnection _con = new SqlConnection(constring);
                using (_con)
                {
                    sqlQryText = "[dbo].[USP_Push_PushStdDataToFaceRecoLog]";
                    _con.Open();
                    sqlCommand = new SqlCommand(sqlQryText, _con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // The timeout is in seconds, so 18000 lets the procedure run for up to five
                    // hours before the client gives up.
                    sqlCommand.CommandTimeout = 18000;
                    sqlCommand.Parameters.Add("@psid", SqlDbType.VarChar).Value = psid;
                    sqlCommand.Parameters.Add("@studentName", SqlDbType.VarChar).Value = studentName;
                    sqlCommand.Parameters.Add("@studentImagePath", SqlDbType.VarChar).Value = stdPicPath;
                    sqlCommand.Parameters.Add("@studentPaymentStatus", SqlDbType.VarChar).Value = stdPaymentStatus;
                    sqlCommand.Parameters.Add("@lastUpdatedDate", SqlDbType.VarChar).Value = LastUpdatedDate;
                    sqlCommand.Parameters.Add("@response", SqlDbType.VarChar).Value = response;
                    sqlCommand.Parameters.Add("@centerid", SqlDbType.VarChar).Value = centerid;
                    sqlCommand.Parameters.Add("@facerecosysid", SqlDbType.VarChar).Value = facerecosysid;
                    sqlCommand.Parameters.Add("@mode", SqlDbType.VarChar).Value = mode;
                    sqlCommand.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {

            }
        }


    

        /// <summary>
        /// Records, per PSID and system id, the date and status of a push. The date is sent as a
        /// typed DateTime, and failures are dropped without notice.
        /// </summary>
        public void UpdateAttStdInfo_FaceReco(string psid, string facerecosysid, DateTime faceRecoPushedDate, string faceRecoPushedStatus)
        {
            try
            {

                SqlConnection _con = new SqlConnection(constring);
                using (_con)
                {

                    sqlQryText = "[dbo].[USP_PushFaceRecoStdData]";

                    _con.Open();

                    sqlCommand = new SqlCommand(sqlQryText, _con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandTimeout = 18000;

                    sqlCommand.Parameters.Add("@psid", SqlDbType.VarChar).Value = psid;
                    sqlCommand.Parameters.Add("@faceRecoSysId", SqlDbType.VarChar).Value = facerecosysid;
                    sqlCommand.Parameters.Add("@faceRecoPushedDate", SqlDbType.DateTime).Value = faceRecoPushedDate;
                    sqlCommand.Parameters.Add("@faceRecoPushedStatus", SqlDbType.VarChar).Value = faceRecoPushedStatus;

                    sqlCommand.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {

            }
        }

        #region Exception Section
        /// <summary>
        /// After catching unhandled exception push to database
        /// </summary>
     
        private void PushSqlExceptionLog(string sqlQuery, string exception)
        {
            // Errors while writing the log are dropped, so a failure in exception logging never
            // reaches SaveExLog or its caller.
            try
            {

                SqlConnection _con = new SqlConnection(constring);
                using (_con)
                {

                    sqlQryText = "USP_Push_LorrinexAttStdSmsSqlExceptionLog";

                    _con.Open();

                    sqlCommand = new SqlCommand(sqlQryText, _con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandTimeout = 18000;

                    sqlCommand.Parameters.Add("@SqlQuery", SqlDbType.VarChar).Value = sqlQuery;
                    // The parameter name is spelled @Exeception here, and that must match the
                    // stored procedure's declared name for the call to bind.
                    sqlCommand.Parameters.Add("@Exeception", SqlDbType.VarChar).Value = exception;

                    sqlCommand.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {

            }
            finally
            {

            }
        }


        public void SaveExLog(string exName, Exception exception)
        {
            try
            {
                // Joins message, inner exception and stack trace into one string. For an exception
                // with message x and no inner exception, this gives "exMessage:x ; exInner: ;
                // exTrace:<trace> ;", because a null InnerException concatenates as empty text. A
                // null exception throws here and is dropped by the catch.
                string ExcepToSave = "exMessage:" + exception.Message + " ; exInner:" + exception.InnerException + " ; exTrace:" + exception.StackTrace + " ;";
                PushSqlExceptionLog(exName, ExcepToSave);
            }
            catch (Exception er)
            {

            }
        }
        #endregion
    }
}
