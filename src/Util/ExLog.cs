/*
 * Writes diagnostic records and API exchange records to the AESLFMSDB database and reads back
 * saved JSON requests. Exceptions go through SaveExLog, which stores a flattened message via a
 * parameterized stored procedure and can also email it. The Insert…Log methods build EXEC text
 * with single quotes doubled by SqlText and run it through ApiSqlFactory. The connection string
 * and email settings are read into static fields once, when the class is first used. Each database
 * method discards its own exceptions, so a failed write leaves no trace and never reaches the
 * caller.
 */
using IxriDor.App_Code;
using ApiUtil = IxriDor.App_Code.ApiUtil;
using System;											//Defines datatypes
using System.Configuration;								//Extras
using System.Data;
using System.Data.SqlClient;							//SQL Server
using System.Web;
using System.Web.Configuration;

namespace IxriDor.Util
{
    public class ExLog
    {
        #region [Save Exception Log]

        /// <summary>
        /// Static initializers run once per application domain, on the first use of ExLog. The
        /// AESLFMSDB connection string must exist, and IsEmailOnException must be present and parse
        /// as a boolean; otherwise that first use fails with a type-initialization error.
        /// </summary>
        private static string constring = ConfigurationManager.ConnectionStrings["AESLFMSDB"].ConnectionString;
        private static string toEmail = WebConfigurationManager.AppSettings["SendEmailOnException"].ToString();
        private static bool isEmailOnException = Convert.ToBoolean(WebConfigurationManager.AppSettings["IsEmailOnException"].ToString());

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' literal of the EXEC text:
        /// it's becomes it''s. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Flattens the exception into one string holding the message, the inner exception and the
        /// stack trace. Concatenating the inner exception calls its ToString, so its own stack is
        /// included too, while a null inner exception adds nothing after exInner:. The row is saved
        /// before any email is sent, so a failing email cannot prevent the database record.
        /// </summary>
        public static void SaveExLog(string exName, Exception exception, string query = "")
        {
            string strException = "exMessage:" + exception.Message + " ; exInner:" + exception.InnerException + " ; exTrace:" + exception.StackTrace + " ;";
            _SaveExLog(exName, strException, query);
            if (isEmailOnException)
                SendEmail(exName, strException, query);
        }
        /// <summary>
        /// Calls the stored procedure with typed parameters rather than quoted EXEC text, so no
        /// quote doubling is needed. CommandTimeout is in seconds, so 18000 allows five hours.
        /// </summary>
        private static void _SaveExLog(string exName, string exString, string exQuery = "")
        {
            SqlConnection conn = null;
            SqlCommand cmd = null;
            try
            {
                using (conn = new SqlConnection(constring))
                {
                    using (cmd = new SqlCommand())
                    {
                        string Insertquery = @"[IxriDor].[USP_Push_ExLog]";
                        conn.Open();
                        cmd = new SqlCommand(Insertquery, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = 18000; //  Setting commandtimeout
                        cmd.Parameters.Add("@ClassMethodName", SqlDbType.VarChar).Value = exName;
                        cmd.Parameters.Add("@Exeception", SqlDbType.VarChar).Value = exString;
                        cmd.Parameters.Add("@Query", SqlDbType.VarChar).Value = exQuery;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
        }
        /// <summary>
        /// The body is HTML joined with &lt;br /&gt; tags and goes to the single
        /// SendEmailOnException address through ApiUtil.ApiSendSMS.SendEmail. A failure here
        /// propagates to the SaveExLog caller.
        /// </summary>
        private static void SendEmail(string exName, string exString, string exQuery = "")
        {
            string content = "Exception ClassMethod =  " + exName + " <br />  Exception Message = " + exString + " <br />Query = " + exQuery;
            ApiUtil.ApiSendSMS apiSendSMS = new ApiUtil.ApiSendSMS();
            apiSendSMS.SendEmail(toEmail, "FromEmail", "Exception", content, "", "", "");
        }
        /// <summary>
        /// Builds one descriptive string for the current request rather than a bare address. It
        /// starts with the X-Forwarded-For value when present, which may list several
        /// comma-separated hops, or else REMOTE_ADDR, then appends UserAgent, Referer and
        /// AbsoluteUri parts for whichever exist. Outside an HTTP request HttpContext.Current is
        /// null; the resulting exception is swallowed and whatever was built so far, possibly "",
        /// is returned.
        /// </summary>
        public static string GetIp()
        {
            string ipAddress = "";
            try
            {
                ipAddress = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                if (String.IsNullOrEmpty(ipAddress))
                {
                    ipAddress = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }
                string UserAgent = HttpContext.Current.Request.Headers["User-Agent"];
                if (UserAgent != null)
                {
                    ipAddress = ipAddress + ", UserAgent:" + UserAgent.ToString();
                }
                Uri UrlReferrer = HttpContext.Current.Request.UrlReferrer;

                if (UrlReferrer != null)
                {
                    ipAddress = ipAddress + ", Referer:" + UrlReferrer.ToString();
                }

                string AbsoluteUri = HttpContext.Current.Request.Url.AbsoluteUri;

                if (AbsoluteUri != null)
                {
                    ipAddress = ipAddress + ", AbsoluteUri:" + AbsoluteUri.ToString();
                }
            }
            catch (Exception)
            {
            }
            return ipAddress;
        }

        /// <summary>
        /// Passes five values positionally to SP_Website_API_Log as quoted EXEC text, so the
        /// argument order must match the procedure's parameter order. Response and RequestStatus
        /// default to empty strings.
        /// </summary>
        public static void InsertAPILog(string ApiType, string Vendor, string Request, string Response = "", string RequestStatus = "")
        {
            try
            {
                string query = "[IxriDor].[SP_Website_API_Log] '" + SqlText(ApiType) + "','" + SqlText(Vendor) + "','" + SqlText(Request) + "','" + SqlText(Response) + "','" + SqlText(RequestStatus) + "' ";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);

            }
            catch (Exception)
            {
            }
            finally
            {
            }

        }

        /// <summary>
        /// Follows the same pattern as InsertAPILog but against SP_ACST_API_Log, with all five
        /// values required.
        /// </summary>
        public static void InsertACSTLog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            try
            {
                string query = "[IxriDor].[SP_ACST_API_Log] '" + SqlText(ApiType) + "','" + SqlText(Vendor) + "','" + SqlText(Request) + "','" + SqlText(Response) + "','" + SqlText(RequestStatus) + "' ";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);

            }
            catch (Exception)
            {
            }
            finally
            {
            }

        }
        /// <summary>
        /// Saves a raw JSON request keyed by ErpSku, with optional WebSku and ParentId values that
        /// are stored as empty strings when omitted. GetJsonRequest later reads tbl_SaveJsonRequest
        /// by its WebSku or ParentId column.
        /// </summary>
        public static void SaveJsonRequest(string ErpSku, string Vendor, string Request, string WebSku="", string ParentId ="")
        {
            try
            {

                string query = "[IxriDor].[SP_SaveJsonRequest] '" + SqlText(ErpSku) + "','" + SqlText(Vendor) + "','" + SqlText(Request) + "' , '" + SqlText(WebSku) + "' , '" + SqlText(ParentId) + "' ";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);

            }
            catch (Exception)
            {
            }
            finally
            {
            }

        }
        /// <summary>
        /// flag selects the lookup column: 1 searches WebSku, 2 searches ParentId, and any other
        /// value, including the default 0, runs no query and returns "". TOP 1 returns only one
        /// Request even when several rows share the key. Any failure during the lookup leaves
        /// Request as "".
        /// </summary>
        public static string GetJsonRequest(string key, int flag = 0)
        {
            string Request = "";
            string query = "";
            string result = "";
            try
            {
                if (flag == 1)
                    query = "select TOP 1 Request  from [IxriDor].[tbl_SaveJsonRequest] where WebSku = '" + SqlText(key) + "' ";
                if (flag == 2)
                    query = "select TOP 1 Request  from [IxriDor].[tbl_SaveJsonRequest] where ParentId = '" + SqlText(key) + "' ";
                if(!string.IsNullOrEmpty(query))
                {
                    result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();
                }
                Request = result;
            }
            catch (Exception)
            {
               
            }

            return Request;
        }

        public static void InsertQRAPILog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            try
            {
                string query = "[IxriDor].[SP_QR_API_Log] '" + SqlText(ApiType) + "','" + SqlText(Vendor) + "','" + SqlText(Request) + "','" + SqlText(Response) + "','" + SqlText(RequestStatus) + "' ";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);

            }
            catch (Exception)
            {
            }
            finally
            {
            }

        }
        /// <summary>
        /// Instance method with the same body as InsertAPILog, writing to SP_Website_API_Log, so
        /// BFL exchanges share that log with other website API calls. BFLAuthentication creates an
        /// ExLog to call it.
        /// </summary>
        public void InsertBFLLog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            try
            {
                string query = "[IxriDor].[SP_Website_API_Log] '" + SqlText(ApiType) + "','" + SqlText(Vendor) + "','" + SqlText(Request) + "','" + SqlText(Response) + "','" + SqlText(RequestStatus) + "' ";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);

            }
            catch (Exception)
            {
            }
            finally
            {

            }

        }
        /// <summary>
        /// Unlike the other Insert methods, this one calls its stored procedure with typed
        /// parameters on a direct SqlConnection, so values need no quote doubling. Like the rest,
        /// it discards any error.
        /// </summary>
        public void InsertMsTeamsLog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            SqlConnection conn = null;
            SqlCommand cmd = null;
            try
            {
                conn = new SqlConnection(constring);
                using (conn = new SqlConnection(constring))
                {
                    using (cmd = new SqlCommand())
                    {
                        string Insertquery = @"[IxriDor].[SP_MsTeams_API_Log]";
                        conn.Open();
                        cmd = new SqlCommand(Insertquery, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandTimeout = 18000; //  Setting commandtimeout
                        cmd.Parameters.Add("@ApiType", SqlDbType.VarChar).Value = ApiType;
                        cmd.Parameters.Add("@Vendor", SqlDbType.VarChar).Value = Vendor;
                        cmd.Parameters.Add("@Request", SqlDbType.VarChar).Value = Request;
                        cmd.Parameters.Add("@Response", SqlDbType.VarChar).Value = Response;
                        cmd.Parameters.Add("@RequestStatus", SqlDbType.VarChar).Value = RequestStatus;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Calls SP_UpdateResTrybyteDb with no schema prefix, so SQL Server resolves it through the
        /// connecting user's default schema first and then dbo.
        /// </summary>
        public static void InsertcreateuserTbLogDb(string PSID, string UserCreationRes, string ProductUpdationRes)
        {
            try
            {
                string query = "[SP_UpdateResTrybyteDb] '" + SqlText(PSID) + "','" + SqlText(UserCreationRes) + "','" + SqlText(ProductUpdationRes) + "'";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Writes to the dbo schema rather than IxriDor. All three arguments default to empty
        /// strings, and SqlText also turns a null argument into an empty string.
        /// </summary>
        public static void InsertDeactivateUserLog(string PSID = "",string Request = "",string Response = "")
        {
            try
            {
                string query = "[dbo].[SP_DeactivateDPTUser_Log]'" + SqlText(PSID) + "','"+ SqlText(Request) + "','" + SqlText(Response) + "'";
                ApiSqlFactory apiSqlFactory = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
                object result = apiSqlFactory.executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
            }
            catch (Exception)
            { }
            finally
            {
            }
        }
        #endregion [Save Exception Log]
    }
}
