/*
 * Runs stored procedures on two databases and turns their results into simple return values for
 * callers. One is a SQL Server database reached through the "AESLFMSDB" connection string or the
 * ApiSqlFactory helper; the other is an Oracle database reached through the "ErpConnetion" app
 * setting. Together they record online transactions, update payment status, read course and
 * mapping tables, and write log rows. Queries are built in three ways: text calls with values
 * escaped by EscapeSqlValue, SqlCommand with parameters bound by name, and OracleCommand with
 * parameters bound in the order they are added. Two instance fields are shared state: the retry
 * counter used by SaveOnlinetransactionERP and the query text that GetUSID and
 * GetCampusCodeForLmsByPass both keep for their error logs. Most methods do not throw; they report
 * failure through a fixed return value such as false, "", null, 2 or an empty table, and a few let
 * exceptions reach the caller.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Web.Configuration;
using Oracle.ManagedDataAccess.Client;
using IxriDor.App_Code;
using IxriDor.Util;
using System.Reflection;

namespace IxriDor.DataRepository.LorrinexDigital
{
    /// <summary>
    /// Each instance holds per-call state (the ERP retry counter and the last built query text), so
    /// concurrent callers sharing one instance also share those fields.
    /// </summary>
    public class LorrinexDigitalDR
    {
        SqlCommand sqlCommand;
        /// <summary>
        /// Writes one API log row by calling the log procedure as a text command. It returns true
        /// when executeSql returns without throwing, whatever it returns, and false when anything
        /// throws.
        /// </summary>
        public bool InsertAPILog(string ApiType, string Vendor, string Request, string Response, string RequestStatus)
        {
            bool outFlag = false;
            try
            {
                // Each value is escaped and wrapped in single quotes, in the procedure's
                // positional order. For example, ApiType "Pay", Vendor "V", Request "r", Response
                // "s" and RequestStatus "ok" produce the text
                // [IxriDor].[SP_LorrinexDigital_API_Log] 'Pay','V','r','s','ok'. A null argument
                // becomes '' because EscapeSqlValue passes null through and string concatenation
                // treats null as empty.
                string qryText = "[IxriDor].[SP_LorrinexDigital_API_Log] " +
                                                  "'" + EscapeSqlValue(ApiType) + "'" +
                                                  ",'" + EscapeSqlValue(Vendor) + "'" +
                                                  ",'" + EscapeSqlValue(Request) + "'" +
                                                  ",'" + EscapeSqlValue(Response) + "'" +
                                                  ",'" + EscapeSqlValue(RequestStatus) + "' ";
                // The returned object is not inspected here, unlike the CourseAPI overload below,
                // so reaching the next line is the only success signal.
                object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qryText, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
                outFlag = true;
            }
            catch (Exception ex)
            {
                // The exception is discarded and only the false result reaches the caller, so no
                // detail of the failure is kept by this method.
                outFlag = false;
            }
            finally
            {
            }
            return outFlag;
        }
        /// <summary>
        /// Sends five values to the NID master procedure as a text command with quoted, escaped
        /// literals in fixed positional order. Success means executeSql returned a non-null object;
        /// a null result or any exception yields false.
        /// </summary>
        public bool CourseAPI(string Term, string CenterId, string CourseId, string Class, string Stream)
        {
            bool outFlag = false;
            try
            {
                // Example: Term "T1", CenterId "C9", CourseId "44", Class "10", Stream "S" produce
                // [SF].[Sp_LMS_SFDC_NID_Master] 'T1','C9','44','10','S'. Reordering the
                // concatenation changes which procedure parameter receives which value.
                string qryText = "[SF].[Sp_LMS_SFDC_NID_Master] '" + EscapeSqlValue(Term) + "','" + EscapeSqlValue(CenterId) + "','" + EscapeSqlValue(CourseId) + "','" + EscapeSqlValue(Class) + "','" + EscapeSqlValue(Stream) + "'";
                object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qryText, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
                // A null return from the factory is treated as failure even though no exception
                // was raised.
                outFlag = obj != null;
            }
            catch (Exception ex)
            {
                outFlag = false;
            }
            finally
            {
            }
            return outFlag;
        }
        /// <summary>
        /// Overload with a single class code that reads a mapping table instead of writing. It
        /// returns the table produced by the factory, or null if the call or the cast throws.
        /// </summary>
        public DataTable CourseAPI(string ClassCode)
        {
            DataTable dt = new DataTable();
            try
            {
                string qryText = "[IxriDor].[Sp_GetClassStudyingMapper] '" + EscapeSqlValue(ClassCode) + "'";
                object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                // The explicit cast throws InvalidCastException if the factory returns something
                // other than a DataTable, which the catch below turns into null. A null object
                // casts to a null table without throwing and is returned as null.
                dt = (DataTable)obj;
                return dt;
            }
            catch (Exception ex)
            {
                // Callers must check for null; the empty table created at the start is discarded
                // on this path.
                dt = null;
            }
            finally
            {
            }
            return dt;
        }
        /// <summary>
        /// Asks the database whether the token or the IP is accepted, by running the procedure as a
        /// scalar query with both values as escaped literals.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            string query = string.Empty;
            try
            {
                query = "IxriDor.GetStatusOfAccessTokenOrAccessIp " + "'" + EscapeSqlValue(accessToken) + "','" + EscapeSqlValue(accessIp) + "'";
                object obj= new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // Unboxing needs the scalar to be a boxed bool. A null result or any other type,
                // such as an int, throws here and the catch returns false, so only a real boolean
                // true from the database produces true.
                return (bool)obj;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads mapped rows for six filter values through a text call. There is no try block:
        /// factory failures and a failed cast reach the caller as exceptions rather than a fixed
        /// return value.
        /// </summary>
        public DataTable GetLMS_SFDC_MappedData(String Center, String Nid, String SubType, String SubId, String Term, string CourseClass)
        {
            DataTable dt = new DataTable();

            // Six escaped values go in quoted positional order: Center, Nid, SubType, SubId, Term,
            // CourseClass. A null value is sent as an empty literal ''.
            string qyrText = "[SF].[SP_GetLMS_SFDC_MappedData_Auto]  " +
                                            "'" + EscapeSqlValue(Center) + "'," +
                                            "'" + EscapeSqlValue(Nid) + "'," +
                                            "'" + EscapeSqlValue(SubType) + "'," +
                                            "'" + EscapeSqlValue(SubId) + "'," +
                                            "'" + EscapeSqlValue(Term) + "'," +
                                            "'" + EscapeSqlValue(CourseClass) + "'"

                                        ;
            object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(qyrText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            // Replaces the table created at the start; if the factory returns null, the caller
            // receives null.
            dt = (DataTable)obj;
            return dt;
        }
        /// <summary>
        /// Retry counter for SaveOnlinetransactionERP. It is 0 between top-level calls, rises by
        /// one before each retry, and is reset to 0 only by the finally block of the outermost
        /// call.
        /// </summary>
        int recurSaveOnline_PRE = 0;
        /// <summary>
        /// Saves one online transaction in the Oracle database and returns 1 when the procedure
        /// reports a positive Id, or 2 otherwise. A failure, whether a non-positive Id or an
        /// exception, triggers a recursive retry. The retry counter allows three retries, so there
        /// are at most four attempts for one top-level call. ItemType and Cashierofficer are used
        /// only in the failure log text.
        /// </summary>
        public int SaveOnlinetransactionERP(string UserID, string FirstName, string LastName, string Email,
          string VoucherID, string TransactionAmount, string TransactionId,
          string CenterCode, string CourseName, string Source, string USID, string SDID, string InquiryStatus,
          string Class, string CourseID, string Term, string Installmentdetail, string ItemType, string Cashierofficer)
        {
            // The connection string comes from app settings. If the key is missing, Get returns
            // null and ToString throws before the try block, so that exception reaches the caller
            // without a retry.
            OracleConnection conn = new OracleConnection(ConfigurationManager.AppSettings.Get("ErpConnetion").ToString());
            // This must be read before any retry changes the counter. It marks the outermost call
            // as the only one that resets the counter in finally, so nested retries do not restart
            // the count.
            bool isFirstCall = recurSaveOnline_PRE == 0;
            try
            {
                OracleCommand objCmd = new OracleCommand();
                // CommandTimeout is in seconds, so each attempt may wait up to 180 seconds on the
                // procedure; with retries a caller can wait several times that.
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "PS_AKS_Save_OnlineTrans_Auto";
                objCmd.Connection = conn;
                objCmd.CommandTimeout = 180;
                // The connection is opened before the parameters are built. An open failure lands
                // in the catch below and is retried like any other error.
                objCmd.Connection.Open();

                // OracleCommand binds parameters by position by default, because BindByName is
                // false unless set. The Add order below must therefore match the procedure's
                // parameter order; the ParameterName strings do not decide which argument receives
                // which value.
                OracleParameter p_UserID = new OracleParameter();
                p_UserID.ParameterName = "UserID";
                p_UserID.OracleDbType = OracleDbType.Varchar2;
                p_UserID.Direction = ParameterDirection.Input;
                p_UserID.Value = UserID;
                objCmd.Parameters.Add(p_UserID);

                OracleParameter p_FirstName = new OracleParameter();
                p_FirstName.ParameterName = "FirstName";
                p_FirstName.OracleDbType = OracleDbType.Varchar2;
                p_FirstName.Direction = ParameterDirection.Input;
                p_FirstName.Value = FirstName;
                objCmd.Parameters.Add(p_FirstName);

                OracleParameter p_LastName = new OracleParameter();
                p_LastName.ParameterName = "LastName";
                p_LastName.OracleDbType = OracleDbType.Varchar2;
                p_LastName.Direction = ParameterDirection.Input;
                p_LastName.Value = LastName;
                objCmd.Parameters.Add(p_LastName);

                OracleParameter p_Email = new OracleParameter();
                p_Email.ParameterName = "Email";
                p_Email.OracleDbType = OracleDbType.Varchar2;
                p_Email.Direction = ParameterDirection.Input;
                p_Email.Value = Email;
                objCmd.Parameters.Add(p_Email);

                OracleParameter p_VoucherID = new OracleParameter();
                p_VoucherID.ParameterName = "VoucherID";
                p_VoucherID.OracleDbType = OracleDbType.Varchar2;
                p_VoucherID.Direction = ParameterDirection.Input;
                p_VoucherID.Value = VoucherID;
                objCmd.Parameters.Add(p_VoucherID);

                OracleParameter p_TransactionAmount = new OracleParameter();
                p_TransactionAmount.ParameterName = "TransactionAmount";
                p_TransactionAmount.OracleDbType = OracleDbType.Varchar2;
                p_TransactionAmount.Direction = ParameterDirection.Input;
                p_TransactionAmount.Value = TransactionAmount;
                objCmd.Parameters.Add(p_TransactionAmount);

                OracleParameter p_TransactionId = new OracleParameter();
                p_TransactionId.ParameterName = "TransactionId";
                p_TransactionId.OracleDbType = OracleDbType.Varchar2;
                p_TransactionId.Direction = ParameterDirection.Input;
                // Both null and "" become a single space, so the procedure always gets a non-empty
                // string for TransactionId.
                p_TransactionId.Value = TransactionId == null ? " " : TransactionId == "" ? " " : TransactionId;
                objCmd.Parameters.Add(p_TransactionId);

                OracleParameter p_TransactionDate = new OracleParameter();
                p_TransactionDate.ParameterName = "TransactionDate";
                p_TransactionDate.OracleDbType = OracleDbType.Date;
                p_UserID.Size = 32;
                p_TransactionDate.Direction = ParameterDirection.Input;
                // The transaction date is the server's local clock at call time, not a value from
                // the caller, so each retry sends a slightly later time.
                p_TransactionDate.Value = DateTime.Now;
                objCmd.Parameters.Add(p_TransactionDate);

                OracleParameter p_CenterCode = new OracleParameter();
                p_CenterCode.ParameterName = "CenterCode";
                p_CenterCode.OracleDbType = OracleDbType.Varchar2;
                p_CenterCode.Direction = ParameterDirection.Input;
                p_CenterCode.Value = CenterCode;
                objCmd.Parameters.Add(p_CenterCode);

                OracleParameter p_CourseName = new OracleParameter();
                p_CourseName.ParameterName = "CourseName";
                p_CourseName.OracleDbType = OracleDbType.Varchar2;
                p_CourseName.Direction = ParameterDirection.Input;
                p_CourseName.Value = CourseName;
                objCmd.Parameters.Add(p_CourseName);

                OracleParameter p_Source = new OracleParameter();
                p_Source.ParameterName = "Source";
                p_Source.OracleDbType = OracleDbType.Varchar2;
                p_Source.Direction = ParameterDirection.Input;
                // Same rule as TransactionId: null or "" is replaced by one space.
                p_Source.Value = Source == null ? " " : Source == "" ? " " : Source;
                objCmd.Parameters.Add(p_Source);

                OracleParameter p_USID = new OracleParameter();
                p_USID.ParameterName = "USID";
                p_USID.OracleDbType = OracleDbType.Varchar2;
                p_USID.Direction = ParameterDirection.Input;
                p_USID.Value = USID;
                objCmd.Parameters.Add(p_USID);

                OracleParameter p_SDID = new OracleParameter();
                p_SDID.ParameterName = "SDID";
                p_SDID.OracleDbType = OracleDbType.Varchar2;
                p_SDID.Direction = ParameterDirection.Input;
                p_SDID.Value = SDID;
                objCmd.Parameters.Add(p_SDID);

                OracleParameter p_InquiryStatus = new OracleParameter();
                p_InquiryStatus.ParameterName = "InquiryStatus";
                p_InquiryStatus.OracleDbType = OracleDbType.Varchar2;
                p_InquiryStatus.Direction = ParameterDirection.Input;
                p_InquiryStatus.Value = InquiryStatus;
                objCmd.Parameters.Add(p_InquiryStatus);

                OracleParameter p_CourseCode = new OracleParameter();
                p_CourseCode.ParameterName = "CourseCode";
                p_CourseCode.OracleDbType = OracleDbType.Varchar2;
                p_CourseCode.Direction = ParameterDirection.Input;
                p_CourseCode.Value = CourseID;
                objCmd.Parameters.Add(p_CourseCode);

                // An empty Class is sent as "1". The reassignment also changes the local Class
                // that the retry calls below pass on, so retries send "1" too. A null Class is not
                // equal to "" and stays null.
                if (Class == "")
                {
                    Class = "1";
                }

                OracleParameter p_ClassStudying = new OracleParameter();
                p_ClassStudying.ParameterName = "ClassStudying";
                p_ClassStudying.OracleDbType = OracleDbType.Varchar2;
                p_ClassStudying.Direction = ParameterDirection.Input;
                p_ClassStudying.Value = Class;
                objCmd.Parameters.Add(p_ClassStudying);

                OracleParameter p_Term = new OracleParameter();
                p_Term.ParameterName = "Term";
                p_Term.OracleDbType = OracleDbType.Varchar2;
                p_Term.Direction = ParameterDirection.Input;
                p_Term.Value = Term;
                objCmd.Parameters.Add(p_Term);

                OracleParameter p_Installmentdetail = new OracleParameter();
                p_Installmentdetail.ParameterName = "Inst_Detail";
                p_Installmentdetail.OracleDbType = OracleDbType.Varchar2;
                p_Installmentdetail.Direction = ParameterDirection.Input;
                // An empty or single-space installment detail is rebuilt from the amount. For
                // example, Installmentdetail "" with TransactionAmount "5000" sends "1-5000". A
                // null Installmentdetail matches neither test and is sent as null.
                p_Installmentdetail.Value = Installmentdetail == "" ? "1-" + TransactionAmount : Installmentdetail == " " ? "1-" + TransactionAmount : Installmentdetail;
                objCmd.Parameters.Add(p_Installmentdetail);

                // Output parameter added last, so it occupies the last position in the procedure's
                // argument list; its value is read back by name after execution.
                OracleParameter p_OUT = new OracleParameter();
                p_OUT.ParameterName = "Id";
                p_OUT.OracleDbType = OracleDbType.Int32;
                p_OUT.Direction = ParameterDirection.Output;
                objCmd.Parameters.Add(p_OUT);

                objCmd.ExecuteNonQuery();
                // The Id is read back through its string form. A value that cannot be parsed as an
                // integer throws here and is handled by the catch below as a failed attempt, which
                // is retried.
                int K_Id = Convert.ToInt32(objCmd.Parameters["Id"].Value.ToString());


                // Result code: 1 means the procedure returned a positive Id, 2 means it did not.
                // The Id itself is not returned.
                int OnlineId = 2;
                // Any positive Id takes this branch and sets the result to 1; for example, an Id
                // of 57 returns 1.
                if (K_Id > 0)
                {
                    int success = 1;
                    if (success > 0)
                    {
                        OnlineId = 1;
                    }
                    else
                    {
                        OnlineId = 2;
                    }
                }
                else
                {
                    // An Id of 0 or less counts as a failure. The call's inputs are logged, then
                    // the attempt is retried while the counter allows it.
                    OnlineId = 2;
                    try
                    {
                        // Fields are joined as name:value pairs separated by "//", for example
                        // "UserID : u1//FirstName:A//LastName:B//..." with the rest following.
                        // SDID, InquiryStatus, TransactionId, Class and Installmentdetail are not
                        // included.
                        string Data = "UserID : " + UserID + "//FirstName:" + FirstName + "//LastName:" + LastName + "//Email:" + Email + "//" +
                                          "VoucherID:" + VoucherID + "//TransactionAmount:" + TransactionAmount + "//CenterCode:" + CenterCode + "" +
                                          "//CourseName:" + CourseName + "//Source:" + Source + "//USID:" + USID + "" +
                                          "//Term:" + Term + "//ItemType:" + ItemType + "" +
                                          "//Cashierofficer:" + Cashierofficer + "//Courseid:" + CourseID + "";

                        // The log call sits inside its own try, so a failure while logging is
                        // ignored and does not stop the retry below.
                        ExLog.InsertAPILog("PreOrderSaveOnlinetraERP", "IxriDor", Data, "", "");

                        // Trace with every attempt failing: the first call sees 0 and retries with
                        // 1, the second retries with 2, the third retries with 3, and the fourth
                        // sees 3 > 2 and keeps 2. That makes four attempts in all, and 2 comes
                        // back up the chain.
                        if (recurSaveOnline_PRE <= 2)
                        {
                            recurSaveOnline_PRE++;
                            // The nested call's result replaces OnlineId, so a retry that succeeds
                            // turns the outer result into 1.
                            OnlineId = SaveOnlinetransactionERP(UserID, FirstName, LastName, Email,
           VoucherID, TransactionAmount, TransactionId,
           CenterCode, CourseName, Source, USID, SDID, InquiryStatus,
           Class, CourseID, Term, Installmentdetail, ItemType, Cashierofficer);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Returns 1 or 2. The outer connection is closed in finally only after any nested
                // retries have returned.
                return OnlineId;
            }
            catch (Exception e)
            {
                // Exceptions from opening, executing or parsing the Id end up here and are logged
                // against the VoucherID before a retry.
                if (e != null)
                {
                    if (e.InnerException != null)
                    {
                        // When an inner exception exists, its full ToString text, including its
                        // stack trace, is appended directly to the outer message with no
                        // separator.
                        ApplicationGenerationLog(VoucherID, "SaveOnlinetransactionERP358", e.Message.ToString() + e.InnerException.ToString());
                    }
                    else
                    {
                        ApplicationGenerationLog(VoucherID, "SaveOnlinetransactionERP363", e.Message.ToString());
                    }
                }
                // Same counter limit as the Id-failure path, so exceptions and non-positive Ids
                // share one budget of three retries per top-level call.
                if (recurSaveOnline_PRE <= 2)
                {
                    recurSaveOnline_PRE++;
                    return SaveOnlinetransactionERP(UserID, FirstName, LastName, Email,
           VoucherID, TransactionAmount, TransactionId,
           CenterCode, CourseName, Source, USID, SDID, InquiryStatus,
           Class, CourseID, Term, Installmentdetail, ItemType, Cashierofficer);
                }
                // Returned once the retries are used up, the same code as a non-positive Id.
                return 2;
            }
            finally
            {
                // Runs on every path. The outermost call resets the counter after all nested
                // retries have finished, so the next top-level call starts again from 0.
                conn.Close();
                if (isFirstCall)
                {
                    recurSaveOnline_PRE = 0;
                }
            }
        }
        /// <summary>
        /// Saves the transaction in the SQL Server database with a stored procedure whose
        /// parameters are bound by name. It returns "Success" when the procedure runs and "" on any
        /// exception, so callers compare against "Success" to tell the outcomes apart. UserID and
        /// InquiryStatus are not bound.
        /// </summary>
        public string SaveOnlinetransactionLMS(string UserID, string FirstName, string LastName, string Email,
    string VoucherID, string TransactionAmount, string TransactionId, string Transactiondate,
    string CenterCode, string CourseName, string PaymentSource, string USID, string SDID, string InquiryStatus,
    string Class, string CourseID, string Installmentdetail, string Term)
        {
            // ConnectionStringSettings.ToString returns the connection string. A missing
            // "AESLFMSDB" entry throws before the try block, so that exception reaches the caller.
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("[IxriDor].[SaveTbl_OnlineTransaction_Auto]", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                // SqlCommand in StoredProcedure mode matches parameters by name, so each "@" name
                // must equal a parameter of the procedure; the order of Add does not matter here.
                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@FirstName";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = FirstName;
                objcmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@LastName";
                objsqlprmtr1.SqlDbType = SqlDbType.NVarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = LastName;
                objcmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@Email";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = Email;
                objcmd.Parameters.Add(objsqlprmtr2);

                SqlParameter objsqlprmtr3 = new SqlParameter();
                objsqlprmtr3.ParameterName = "@VoucherID";
                objsqlprmtr3.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = VoucherID;
                objcmd.Parameters.Add(objsqlprmtr3);

                SqlParameter objsqlprmtr4 = new SqlParameter();
                objsqlprmtr4.ParameterName = "@TransactionAmount";
                objsqlprmtr4.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr4.Direction = ParameterDirection.Input;
                objsqlprmtr4.Value = TransactionAmount;
                objcmd.Parameters.Add(objsqlprmtr4);

                SqlParameter objsqlprmtr5 = new SqlParameter();
                objsqlprmtr5.ParameterName = "@TransactionId";
                objsqlprmtr5.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr5.Direction = ParameterDirection.Input;
                objsqlprmtr5.Value = TransactionId;
                objcmd.Parameters.Add(objsqlprmtr5);

                SqlParameter objsqlprmtr6 = new SqlParameter();
                objsqlprmtr6.ParameterName = "@TransactionDate";
                objsqlprmtr6.SqlDbType = SqlDbType.DateTime;
                objsqlprmtr6.Direction = ParameterDirection.Input;
                // The date arrives as a string under a DateTime parameter type. It is converted
                // only when the command executes, so a date string that cannot be converted fails
                // at ExecuteNonQuery and the method returns "".
                objsqlprmtr6.Value = Transactiondate;
                objcmd.Parameters.Add(objsqlprmtr6);

                SqlParameter objsqlprmtr7 = new SqlParameter();
                objsqlprmtr7.ParameterName = "@CenterCode";
                objsqlprmtr7.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr7.Direction = ParameterDirection.Input;
                objsqlprmtr7.Value = CenterCode;
                objcmd.Parameters.Add(objsqlprmtr7);

                SqlParameter objsqlprmtr8 = new SqlParameter();
                objsqlprmtr8.ParameterName = "@Source";
                objsqlprmtr8.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr8.Direction = ParameterDirection.Input;
                objsqlprmtr8.Value = PaymentSource;
                objcmd.Parameters.Add(objsqlprmtr8);

                SqlParameter objsqlprmtr9 = new SqlParameter();
                objsqlprmtr9.ParameterName = "@USID";
                objsqlprmtr9.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr9.Direction = ParameterDirection.Input;
                objsqlprmtr9.Value = USID;
                objcmd.Parameters.Add(objsqlprmtr9);

                SqlParameter objsqlprmtr10 = new SqlParameter();
                objsqlprmtr10.ParameterName = "@SDID";
                objsqlprmtr10.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr10.Direction = ParameterDirection.Input;
                objsqlprmtr10.Value = SDID;
                objcmd.Parameters.Add(objsqlprmtr10);

                SqlParameter objsqlprmtr12 = new SqlParameter();
                objsqlprmtr12.ParameterName = "@Class";
                objsqlprmtr12.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr12.Direction = ParameterDirection.Input;
                objsqlprmtr12.Value = Class;
                objcmd.Parameters.Add(objsqlprmtr12);

                SqlParameter objsqlprmtr13 = new SqlParameter();
                objsqlprmtr13.ParameterName = "@CourseId";
                objsqlprmtr13.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr13.Direction = ParameterDirection.Input;
                objsqlprmtr13.Value = CourseID;
                objcmd.Parameters.Add(objsqlprmtr13);

                SqlParameter objsqlprmtr14 = new SqlParameter();
                objsqlprmtr14.ParameterName = "@InstallmentDetails";
                objsqlprmtr14.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr14.Direction = ParameterDirection.Input;
                objsqlprmtr14.Value = Installmentdetail;
                objcmd.Parameters.Add(objsqlprmtr14);

                SqlParameter objsqlprmtr15 = new SqlParameter();
                objsqlprmtr15.ParameterName = "@Term";
                objsqlprmtr15.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr15.Direction = ParameterDirection.Input;
                objsqlprmtr15.Value = Term;
                objcmd.Parameters.Add(objsqlprmtr15);

                // The connection opens only after all parameters are built, so nothing is opened
                // if building them fails.
                objCon.Open();
                objcmd.ExecuteNonQuery();
                return "Success";
            }
            catch (Exception ex)
            {
                // The exception detail is discarded; only the empty string reaches the caller.
                return "";
            }

            finally
            {
                // The state check keeps Close to connections that actually opened, which covers a
                // failure inside Open itself.
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }
        /// <summary>
        /// Updates payment status in the Oracle database with six values bound by position. It
        /// returns "Success", or "Failed" followed directly by the exception message, with no
        /// separator.
        /// </summary>
        public string UpdateTranstatusERP(string USID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {
            OracleConnection conn = new OracleConnection(ConfigurationManager.AppSettings.Get("ErpConnetion").ToString());
            try
            {
                // The connection is opened inside the try, so open failures are also reported as
                // "Failed..." strings.
                OracleCommand objCmd = new OracleCommand();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "PS_UPDATE_TRANSTATUS_Auto";
                objCmd.Connection = conn;
                objCmd.CommandTimeout = 180;
                objCmd.Connection.Open();

                // Positional binding applies: the Add order USID, VoucherID, PaymentID,
                // PaymentStatus, PaymentSource, PSID must match the procedure's parameter order.
                OracleParameter objsqlprmtr0 = new OracleParameter();
                objsqlprmtr0.ParameterName = "USID";
                objsqlprmtr0.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = USID;
                objCmd.Parameters.Add(objsqlprmtr0);

                OracleParameter objsqlprmtr1 = new OracleParameter();
                objsqlprmtr1.ParameterName = "VoucherID";
                objsqlprmtr1.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = VoucherID;
                objCmd.Parameters.Add(objsqlprmtr1);

                OracleParameter objsqlprmtr2 = new OracleParameter();
                objsqlprmtr2.ParameterName = "PaymentID";
                objsqlprmtr2.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = PaymentID;
                objCmd.Parameters.Add(objsqlprmtr2);


                OracleParameter objsqlprmtr3 = new OracleParameter();
                objsqlprmtr3.ParameterName = "PaymentStatus";
                objsqlprmtr3.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = PaymentStatus;
                objCmd.Parameters.Add(objsqlprmtr3);

                OracleParameter objsqlprmtr4 = new OracleParameter();
                objsqlprmtr4.ParameterName = "PaymentSource";
                objsqlprmtr4.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr4.Direction = ParameterDirection.Input;
                objsqlprmtr4.Value = PaymentSource;
                objCmd.Parameters.Add(objsqlprmtr4);

                OracleParameter objsqlprmtr5 = new OracleParameter();
                objsqlprmtr5.ParameterName = "PSID";
                objsqlprmtr5.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr5.Direction = ParameterDirection.Input;
                objsqlprmtr5.Value = PSID;
                objCmd.Parameters.Add(objsqlprmtr5);

                objCmd.ExecuteNonQuery();
                return "Success";
            }
            catch (Exception ex)
            {
                // Example: an exception with message "timeout" yields the text "Failedtimeout".
                // Callers that test for failure should check for a prefix rather than an exact
                // string.
                return "Failed" + ex.Message.ToString();
            }

            finally
            {
                // Close runs whether or not Open succeeded.
                conn.Close();
            }
        }
        /// <summary>
        /// SQL Server counterpart of UpdateTranstatusERP with the same six values bound by name.
        /// Unlike the ERP version, failure returns "" and keeps no message.
        /// </summary>
        public string UpdateTranstatusLMS(string USID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("[IxriDor].[UpdateTransectionStatus_Auto]", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@USID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = USID;
                objcmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@VoucherID";
                objsqlprmtr1.SqlDbType = SqlDbType.NVarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = VoucherID;
                objcmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@PaymentID";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = PaymentID;
                objcmd.Parameters.Add(objsqlprmtr2);

                SqlParameter objsqlprmtr3 = new SqlParameter();
                objsqlprmtr3.ParameterName = "@PaymentStatus";
                objsqlprmtr3.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = PaymentStatus;
                objcmd.Parameters.Add(objsqlprmtr3);

                SqlParameter objsqlprmtr4 = new SqlParameter();
                objsqlprmtr4.ParameterName = "@PaymentSource";
                objsqlprmtr4.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr4.Direction = ParameterDirection.Input;
                objsqlprmtr4.Value = PaymentSource;
                objcmd.Parameters.Add(objsqlprmtr4);

                SqlParameter objsqlprmtr5 = new SqlParameter();
                objsqlprmtr5.ParameterName = "@PSID";
                objsqlprmtr5.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr5.Direction = ParameterDirection.Input;
                objsqlprmtr5.Value = PSID;
                objcmd.Parameters.Add(objsqlprmtr5);

                // Opened last, after all parameters are bound; the finally below closes it only if
                // the open succeeded.
                objCon.Open();
                objcmd.ExecuteNonQuery();
                return "Success";
            }
            catch (Exception ex)
            {
                // An empty string is the only failure signal; callers compare against "Success".
                return "";
            }

            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }
        /// <summary>
        /// Reads the course-to-NID mapping for the given course ids through a stored procedure. It
        /// always returns a DataTable, never null: empty when no rows match or when an error occurs
        /// before any row is loaded.
        /// </summary>
        public DataTable GetCourseNIDMapping(string CourseIDs)
        {
            DataTable objdt = new DataTable();
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("IxriDor.SP_GetCourseMappingwithNID", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@Courseids";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = CourseIDs;
                objcmd.Parameters.Add(objsqlprmtr0);

                // The connection is never opened explicitly. SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again when it finishes, so no finally block is
                // needed here.
                SqlDataAdapter objadp = new SqlDataAdapter(objcmd);
                objadp.Fill(objdt);
                return objdt;
            }
            catch (Exception ex)
            {
                // On error the table may be empty or partly filled, and callers cannot tell this
                // apart from a normal result.
                return objdt;
            }
        }
        /// <summary>
        /// Writes one PSID log row. Failures inside the try are discarded, but the connection is
        /// opened before the try, so a failure to open reaches the caller as an exception.
        /// </summary>
        public void PSIDGenerationLog(string USID, string Request, string Response, string PSID)
        {
            SqlConnection objCon = new SqlConnection();
            objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            // Open sits outside the try. If it throws, neither the catch nor the finally runs, and
            // the exception propagates to the caller.
            objCon.Open();
            try
            {
                SqlCommand objCmd = new SqlCommand();

                objCmd = new SqlCommand("IxriDor.Sp_Generate_PSID_Log", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@USID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = USID;
                objCmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@Request";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = Request;
                objCmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@Response";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = Response;
                objCmd.Parameters.Add(objsqlprmtr2);

                SqlParameter objsqlprmtr3 = new SqlParameter();
                objsqlprmtr3.ParameterName = "@PSID";
                objsqlprmtr3.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = PSID;
                objCmd.Parameters.Add(objsqlprmtr3);

                // The procedure's outcome is not returned; this method gives the caller no success
                // signal.
                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }
        /// <summary>
        /// Writes one log row with a PSID, a request text and a response text.
        /// SaveOnlinetransactionERP and SaveOnlinetransactionERPAnthe call it with the VoucherID in
        /// the PSID slot and the exception text as the response.
        /// </summary>
        public void ApplicationGenerationLog(string PSID, string Request, string Response)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            // Opened outside the try, so a connection failure here propagates to the caller.
            // Inside SaveOnlinetransactionERP's catch, that exception would escape before the
            // retry logic runs.
            objCon.Open();
            try
            {
                SqlCommand objCmd = new SqlCommand();

                objCmd = new SqlCommand("IxriDor.Sp_Generate_Application", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@PSID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = PSID;
                objCmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@Request";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = Request;
                objCmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@Response";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = Response;
                objCmd.Parameters.Add(objsqlprmtr2);

                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }

        /// <summary>
        /// Returns the CreatedDate of the first row the response-time procedure gives for a PSID.
        /// It returns "New Entry" when that column is empty and "" when there are no rows or any
        /// error occurs.
        /// </summary>
        public string GetPsidResponseTime(string Psid)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string RespTime = "";
            // Opened before the try, so a failure to open propagates. Because the connection is
            // already open, Fill below leaves it open rather than closing it.
            objCon.Open();
            try
            {
                SqlCommand objCmd = new SqlCommand();

                objCmd = new SqlCommand("[dbo].[Sp_Psid_Creation_Resp_Time]", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr = new SqlParameter();
                objsqlprmtr.ParameterName = "@PSID";
                objsqlprmtr.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr.Direction = ParameterDirection.Input;
                objsqlprmtr.Value = Psid;
                objCmd.Parameters.Add(objsqlprmtr);

                SqlDataAdapter sqlAdap = new SqlDataAdapter();
                sqlAdap = new SqlDataAdapter(objCmd);
                DataTable dt = new DataTable();
                // Fill runs the procedure once to load its result set into the table.
                sqlAdap.Fill(dt);

                // This executes the same procedure a second time on the open connection. Only the
                // table already loaded by Fill is used for the result.
                objCmd.ExecuteNonQuery();
                // A DBNull CreatedDate converts to "" through ToString and is reported as "New
                // Entry". With zero rows, Rows[0] throws and the catch returns "".
                RespTime = dt.Rows[0]["CreatedDate"].ToString() == "" ? "New Entry" : dt.Rows[0]["CreatedDate"].ToString();
            }
            catch (Exception ex)
            {
                // RespTime is still "" here because the assignment above had not completed.
                return RespTime;
            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();
                }
            }
            return RespTime;
        }
        /// <summary>
        /// Writes a response-time log row for a PSID with the given minimum time and flag, stamped
        /// with the current time. On every path, success or failure, it returns "", because
        /// RespTime is never assigned.
        /// </summary>
        public string SetPsidRespTimeForMultipleEntry(string Psid, string MinTime, string isValue)
        {
            SqlConnection objCon = new SqlConnection();
            objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string RespTime = "";
            // Opened before the try: an open failure propagates instead of returning "".
            objCon.Open();

            try
            {

                SqlCommand objCmd = new SqlCommand();
                objCmd = new SqlCommand("[dbo].[Sp_Psid_Creation_Resp_Time_Log]", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@PSID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = Psid;
                objCmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@MinTime";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = MinTime;
                objCmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@CreatedDate";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                // The current local time is supplied as a DateTime value under a VarChar parameter
                // type, so it reaches the procedure as text.
                objsqlprmtr2.Value = DateTime.Now;
                objCmd.Parameters.Add(objsqlprmtr2);

                SqlParameter objsqlprmtr3 = new SqlParameter();
                objsqlprmtr3.ParameterName = "@isValue";
                objsqlprmtr3.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = isValue;
                objCmd.Parameters.Add(objsqlprmtr3);

                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                return RespTime;
            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();
                }
            }
            // The same empty string as the failure path, so callers cannot use the return value to
            // detect success.
            return RespTime;
        }



        /// <summary>
        /// Reads the rows the procedure returns for an SDID. Fill opens and closes the connection
        /// itself, and any error returns the table as it stands, which is usually empty.
        /// </summary>
        public DataTable GetSFdata(string SDID)
        {
            DataTable objdt = new DataTable();
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("IxriDor.GetOpportunityAccount", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@SDID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = SDID;
                objcmd.Parameters.Add(objsqlprmtr0);

                SqlDataAdapter objadp = new SqlDataAdapter(objcmd);
                // Zero rows and a failed call both come back as an empty table.
                objadp.Fill(objdt);
                return objdt;
            }
            catch (Exception ex)
            {
                return objdt;
            }
        }
        /// <summary>
        /// Stores an application number against an SDID. Errors during execution are discarded,
        /// while a failure to open the connection, which happens before the try, propagates to the
        /// caller.
        /// </summary>
        public void UpdateApplicationNumberLMS(string SDID, string ApplicationNumber)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            // Opening before the try means that open failures, unlike execution failures, are not
            // silenced.
            objCon.Open();
            try
            {
                SqlCommand objCmd = new SqlCommand();

                objCmd = new SqlCommand("IxriDor.Sp_Update_Application", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@SDID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = SDID;
                objCmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@ApplicationNumber";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = ApplicationNumber;
                objCmd.Parameters.Add(objsqlprmtr1);

                // There is no return value, so the caller cannot know whether the update ran.
                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }
        /// <summary>
        /// Looks up NID master rows by product id, subscription id and keyword with a stored
        /// procedure bound by name. It always returns a DataTable, empty on no match or on an error
        /// before rows are loaded.
        /// </summary>
        public DataTable GetLMSNID(string ProductId, string ProductSubscriptionId, string Keyword)
        {
            DataTable objdt = new DataTable();
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("[SF].[Get_LMS_SFDC_NID_MASTER]", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@ProductId";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = ProductId;
                objcmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@ProductSubscriptionId";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = ProductSubscriptionId;
                objcmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@Keyword";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = Keyword;
                objcmd.Parameters.Add(objsqlprmtr2);

                SqlDataAdapter objadp = new SqlDataAdapter(objcmd);
                // Fill handles opening and closing the connection, so this method has no finally
                // block.
                objadp.Fill(objdt);
                return objdt;
            }
            catch (Exception ex)
            {
                return objdt;
            }
        }



        /// <summary>
        /// Reads the rows the amount procedure returns for a voucher id through a text call. It
        /// returns the table, or null after logging when the call or cast throws.
        /// </summary>
        public DataTable GetUSID(string Voucherid)
        {
            DataTable _objdt = new DataTable();
            try
            {
                // The query goes into the shared sqlQryText field so the catch block can log the
                // exact text that failed. For example, Voucherid "V1" gives
                // [IxriDor].[SP_GetAmount]'V1' followed by a trailing space.
                sqlQryText = "[IxriDor].[SP_GetAmount]" +
                              "'" + EscapeSqlValue(Voucherid) + "' ";


                object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                _objdt = (DataTable)obj;
                return _objdt;
            }
            catch (Exception ex)
            {
                // Logs under a name built from the runtime type and this method, for example
                // "LorrinexDigitalDR_GetUSID" when called on this class, together with the failing
                // query text.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // Callers must handle null here, unlike the adapter-based readers above, which
                // return an empty table.
                return null;
            }
        }

        /// <summary>
        /// Five-value variant of UpdateTranstatusERP that calls a different procedure and has no
        /// PSID. It returns "Success", or "Failed" joined directly to the exception message.
        /// </summary>
        public string UpdateTranstatusERP_Auto(string USID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource)
        {
            OracleConnection conn = new OracleConnection(ConfigurationManager.AppSettings.Get("ErpConnetion").ToString());
            try
            {
                OracleCommand objCmd = new OracleCommand();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "PS_UPDATE_TRANSTATUS_Auto_K";
                objCmd.Connection = conn;
                objCmd.CommandTimeout = 180;
                objCmd.Connection.Open();

                // Positional binding: USID, VoucherID, PaymentID, PaymentStatus and PaymentSource
                // must stay in the procedure's parameter order.
                OracleParameter objsqlprmtr0 = new OracleParameter();
                objsqlprmtr0.ParameterName = "USID";
                objsqlprmtr0.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = USID;
                objCmd.Parameters.Add(objsqlprmtr0);

                OracleParameter objsqlprmtr1 = new OracleParameter();
                objsqlprmtr1.ParameterName = "VoucherID";
                objsqlprmtr1.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = VoucherID;
                objCmd.Parameters.Add(objsqlprmtr1);

                OracleParameter objsqlprmtr2 = new OracleParameter();
                objsqlprmtr2.ParameterName = "PaymentID";
                objsqlprmtr2.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = PaymentID;
                objCmd.Parameters.Add(objsqlprmtr2);


                OracleParameter objsqlprmtr3 = new OracleParameter();
                objsqlprmtr3.ParameterName = "PaymentStatus";
                objsqlprmtr3.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = PaymentStatus;
                objCmd.Parameters.Add(objsqlprmtr3);

                OracleParameter objsqlprmtr4 = new OracleParameter();
                objsqlprmtr4.ParameterName = "PaymentSource";
                objsqlprmtr4.OracleDbType = OracleDbType.Varchar2;
                objsqlprmtr4.Direction = ParameterDirection.Input;
                objsqlprmtr4.Value = PaymentSource;
                objCmd.Parameters.Add(objsqlprmtr4);

                objCmd.ExecuteNonQuery();
                return "Success";
            }
            catch (Exception ex)
            {
                // The same no-separator format as UpdateTranstatusERP, for example
                // "Failedtimeout".
                return "Failed" + ex.Message.ToString();
            }

            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Variant of UpdateTranstatusLMS that calls a different procedure and sends a payment URL
        /// in place of the PSID. Failures are logged with the VoucherID and return "".
        /// </summary>
        public string UpdateTranstatusLMS_Auto(string USID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PaymentUrl)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                SqlCommand objcmd = new SqlCommand();
                objcmd = new SqlCommand("[IxriDor].[UpdateTransectionStatus_Auto_K]", objCon);
                objcmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@USID";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = USID;
                objcmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@VoucherID";
                objsqlprmtr1.SqlDbType = SqlDbType.NVarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = VoucherID;
                objcmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@PaymentID";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = PaymentID;
                objcmd.Parameters.Add(objsqlprmtr2);

                SqlParameter objsqlprmtr3 = new SqlParameter();
                objsqlprmtr3.ParameterName = "@PaymentStatus";
                objsqlprmtr3.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr3.Direction = ParameterDirection.Input;
                objsqlprmtr3.Value = PaymentStatus;
                objcmd.Parameters.Add(objsqlprmtr3);

                SqlParameter objsqlprmtr4 = new SqlParameter();
                objsqlprmtr4.ParameterName = "@PaymentSource";
                objsqlprmtr4.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr4.Direction = ParameterDirection.Input;
                objsqlprmtr4.Value = PaymentSource;
                objcmd.Parameters.Add(objsqlprmtr4);

                SqlParameter objsqlprmtr5 = new SqlParameter();
                objsqlprmtr5.ParameterName = "@PaymentUrl";
                objsqlprmtr5.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr5.Direction = ParameterDirection.Input;
                objsqlprmtr5.Value = PaymentUrl;
                objcmd.Parameters.Add(objsqlprmtr5);

                // Opened only after all six parameters are bound; the finally below closes it only
                // when it is open.
                objCon.Open();
                objcmd.ExecuteNonQuery();
                return "Success";
            }
            catch (Exception ex)
            {
                // The log name joins a fixed prefix with the current method name, so the logged
                // name repeats the method name,
                // "UpdateTranstatusLMS_Auto_Inner_UpdateTranstatusLMS_Auto". The VoucherID is
                // logged in place of query text.
                ExLog.SaveExLog("UpdateTranstatusLMS_Auto_Inner_" + MethodBase.GetCurrentMethod().Name, ex, VoucherID);
                return "";
            }

            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }

        /// <summary>
        /// Holds the last text query built by GetUSID or GetCampusCodeForLmsByPass, so each
        /// method's catch can log the query it was running. Because the field is per instance, the
        /// two methods overwrite each other's value.
        /// </summary>
        string sqlQryText = string.Empty;
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();

        /// <summary>
        /// Saves an online transaction through a separate Oracle procedure that also takes a PSID
        /// and a second date built from ExamDate. It returns the procedure's Id as is, with no
        /// retry and no mapping to 1, or returns 2 after logging an exception.
        /// </summary>
        public int SaveOnlinetransactionERPAnthe(string UserID, string FirstName, string LastName, string Email,
         string VoucherID, string TransactionAmount, string TransactionId,
         string CenterCode, string CourseName, string Source, string USID, string SDID, string InquiryStatus,
         string Class, string CourseID, string Term, string Installmentdetail, string ItemType, string Cashierofficer, string PSID, string ExamDate)
        {
            // As in the other Oracle methods, a missing "ErpConnetion" setting throws here,
            // outside any try.
            OracleConnection conn = new OracleConnection(ConfigurationManager.AppSettings.Get("ErpConnetion").ToString());
            DateTime dtExamDate;
            dtExamDate = new DateTime();
            // ExamDate is converted before the try. A non-empty string that Convert.ToDateTime
            // cannot parse throws FormatException straight to the caller, before any connection is
            // opened.
            if (!string.IsNullOrEmpty(ExamDate))
            {
                dtExamDate = Convert.ToDateTime(ExamDate);
            }
            else
            {
               // A null or empty ExamDate is replaced by a fixed fallback date, so the date
               // parameter is never left empty.
               dtExamDate = Convert.ToDateTime("1990-01-01");
            }


            
            try
            {
                OracleCommand objCmd = new OracleCommand();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "PS_AKS_Save_OnlineTrans_Anthe";
                objCmd.Connection = conn;
                objCmd.CommandTimeout = 180;
                // From here on, errors are caught, logged and reported as 2.
                objCmd.Connection.Open();

                // Positional binding applies. This procedure takes no InquiryStatus, so from
                // CourseCode onward the positions differ from SaveOnlinetransactionERP; each list
                // must follow its own procedure's order.
                OracleParameter p_UserID = new OracleParameter();
                p_UserID.ParameterName = "UserID";
                p_UserID.OracleDbType = OracleDbType.Varchar2;
                p_UserID.Direction = ParameterDirection.Input;
                p_UserID.Value = UserID;
                objCmd.Parameters.Add(p_UserID);

                OracleParameter p_FirstName = new OracleParameter();
                p_FirstName.ParameterName = "FirstName";
                p_FirstName.OracleDbType = OracleDbType.Varchar2;
                p_FirstName.Direction = ParameterDirection.Input;
                p_FirstName.Value = FirstName;
                objCmd.Parameters.Add(p_FirstName);

                OracleParameter p_LastName = new OracleParameter();
                p_LastName.ParameterName = "LastName";
                p_LastName.OracleDbType = OracleDbType.Varchar2;
                p_LastName.Direction = ParameterDirection.Input;
                p_LastName.Value = LastName;
                objCmd.Parameters.Add(p_LastName);

                OracleParameter p_Email = new OracleParameter();
                p_Email.ParameterName = "Email";
                p_Email.OracleDbType = OracleDbType.Varchar2;
                p_Email.Direction = ParameterDirection.Input;
                p_Email.Value = Email;
                objCmd.Parameters.Add(p_Email);

                OracleParameter p_VoucherID = new OracleParameter();
                p_VoucherID.ParameterName = "VoucherID";
                p_VoucherID.OracleDbType = OracleDbType.Varchar2;
                p_VoucherID.Direction = ParameterDirection.Input;
                p_VoucherID.Value = VoucherID;
                objCmd.Parameters.Add(p_VoucherID);

                OracleParameter p_TransactionAmount = new OracleParameter();
                p_TransactionAmount.ParameterName = "TransactionAmount";
                p_TransactionAmount.OracleDbType = OracleDbType.Varchar2;
                p_TransactionAmount.Direction = ParameterDirection.Input;
                p_TransactionAmount.Value = TransactionAmount;
                objCmd.Parameters.Add(p_TransactionAmount);

                OracleParameter p_TransactionId = new OracleParameter();
                p_TransactionId.ParameterName = "TransactionId";
                p_TransactionId.OracleDbType = OracleDbType.Varchar2;
                p_TransactionId.Direction = ParameterDirection.Input;
                // As in SaveOnlinetransactionERP, null or "" is replaced by a single space.
                p_TransactionId.Value = TransactionId == null ? " " : TransactionId == "" ? " " : TransactionId;
                objCmd.Parameters.Add(p_TransactionId);

                OracleParameter p_TransactionDate = new OracleParameter();
                p_TransactionDate.ParameterName = "TransactionDate";
                p_TransactionDate.OracleDbType = OracleDbType.Date;
                p_UserID.Size = 32;
                p_TransactionDate.Direction = ParameterDirection.Input;
                p_TransactionDate.Value = DateTime.Now;
                objCmd.Parameters.Add(p_TransactionDate);

                OracleParameter p_CenterCode = new OracleParameter();
                p_CenterCode.ParameterName = "CenterCode";
                p_CenterCode.OracleDbType = OracleDbType.Varchar2;
                p_CenterCode.Direction = ParameterDirection.Input;
                p_CenterCode.Value = CenterCode;
                objCmd.Parameters.Add(p_CenterCode);

                OracleParameter p_CourseName = new OracleParameter();
                p_CourseName.ParameterName = "CourseName";
                p_CourseName.OracleDbType = OracleDbType.Varchar2;
                p_CourseName.Direction = ParameterDirection.Input;
                p_CourseName.Value = CourseName;
                objCmd.Parameters.Add(p_CourseName);

                OracleParameter p_Source = new OracleParameter();
                p_Source.ParameterName = "Source";
                p_Source.OracleDbType = OracleDbType.Varchar2;
                p_Source.Direction = ParameterDirection.Input;
                p_Source.Value = Source == null ? " " : Source == "" ? " " : Source;
                objCmd.Parameters.Add(p_Source);

                OracleParameter p_USID = new OracleParameter();
                p_USID.ParameterName = "USID";
                p_USID.OracleDbType = OracleDbType.Varchar2;
                p_USID.Direction = ParameterDirection.Input;
                p_USID.Value = USID;
                objCmd.Parameters.Add(p_USID);

                OracleParameter p_SDID = new OracleParameter();
                p_SDID.ParameterName = "SDID";
                p_SDID.OracleDbType = OracleDbType.Varchar2;
                p_SDID.Direction = ParameterDirection.Input;
                p_SDID.Value = SDID;
                objCmd.Parameters.Add(p_SDID);

                OracleParameter p_CourseCode = new OracleParameter();
                p_CourseCode.ParameterName = "CourseCode";
                p_CourseCode.OracleDbType = OracleDbType.Varchar2;
                p_CourseCode.Direction = ParameterDirection.Input;
                p_CourseCode.Value = CourseID;
                objCmd.Parameters.Add(p_CourseCode);

                // An empty Class becomes "1"; a null Class is passed through unchanged.
                if (Class == "")
                {
                    Class = "1";
                }

                OracleParameter p_ClassStudying = new OracleParameter();
                p_ClassStudying.ParameterName = "ClassStudying";
                p_ClassStudying.OracleDbType = OracleDbType.Varchar2;
                p_ClassStudying.Direction = ParameterDirection.Input;
                p_ClassStudying.Value = Class;
                objCmd.Parameters.Add(p_ClassStudying);

                OracleParameter p_Term = new OracleParameter();
                p_Term.ParameterName = "Term";
                p_Term.OracleDbType = OracleDbType.Varchar2;
                p_Term.Direction = ParameterDirection.Input;
                p_Term.Value = Term;
                objCmd.Parameters.Add(p_Term);

                OracleParameter p_Installmentdetail = new OracleParameter();
                p_Installmentdetail.ParameterName = "Inst_Detail";
                p_Installmentdetail.OracleDbType = OracleDbType.Varchar2;
                p_Installmentdetail.Direction = ParameterDirection.Input;
                // Example: an Installmentdetail of " " with TransactionAmount "1200" sends
                // "1-1200".
                p_Installmentdetail.Value = Installmentdetail == "" ? "1-" + TransactionAmount : Installmentdetail == " " ? "1-" + TransactionAmount : Installmentdetail;
                objCmd.Parameters.Add(p_Installmentdetail);

                // PSID and the exam-derived date come after the installment detail and before the
                // output Id, matching the positional layout this procedure expects.
                OracleParameter p_PSID = new OracleParameter();
                p_PSID.ParameterName = "PSID";
                p_PSID.OracleDbType = OracleDbType.Varchar2;
                p_PSID.Direction = ParameterDirection.Input;
                p_PSID.Value = PSID;
                objCmd.Parameters.Add(p_PSID);

                // Carries dtExamDate, either the parsed ExamDate or the fallback date, not the
                // call time used for TransactionDate.
                OracleParameter p_ACT_TransactionDate = new OracleParameter();
                p_ACT_TransactionDate.ParameterName = "ACT_TransactionDate";
                p_ACT_TransactionDate.OracleDbType = OracleDbType.Date;
                p_ACT_TransactionDate.Direction = ParameterDirection.Input;
                p_ACT_TransactionDate.Value = dtExamDate;
                objCmd.Parameters.Add(p_ACT_TransactionDate);

                OracleParameter p_OUT = new OracleParameter();
                p_OUT.ParameterName = "Id";
                p_OUT.OracleDbType = OracleDbType.Int32;
                p_OUT.Direction = ParameterDirection.Output;
                objCmd.Parameters.Add(p_OUT);

                objCmd.ExecuteNonQuery();
                // The parsed Id is returned directly, so zero or negative values reach the caller
                // as they are rather than being turned into 2.
                int K_Id = Convert.ToInt32(objCmd.Parameters["Id"].Value.ToString());
                return K_Id;
            }
            catch (Exception e)
            {
                // This catch logs with the same request labels as SaveOnlinetransactionERP, so log
                // rows from the two methods carry identical labels.
                if (e != null)
                {
                    if (e.InnerException != null)
                    {
                        ApplicationGenerationLog(VoucherID, "SaveOnlinetransactionERP358", e.Message.ToString() + e.InnerException.ToString());
                    }
                    else
                    {
                        ApplicationGenerationLog(VoucherID, "SaveOnlinetransactionERP363", e.Message.ToString());
                    }
                }
                // The failure code is 2, and there is no retry in this variant.
                return 2;
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Writes one bypass log row with a request type, request and response. Execution errors
        /// are discarded, and a failure to open the connection, which happens before the try,
        /// propagates.
        /// </summary>
        public void InsertLMSByPassLogs(string RequestType, string Request, string Response)
        {
            SqlConnection objCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            // Opened outside the try, so only failures after opening are silenced.
            objCon.Open();
            try
            {
                SqlCommand objCmd = new SqlCommand();

                objCmd = new SqlCommand("[IxriDor].[InsertLMSByPassLogs]", objCon);
                objCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter objsqlprmtr0 = new SqlParameter();
                objsqlprmtr0.ParameterName = "@requestType";
                objsqlprmtr0.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr0.Direction = ParameterDirection.Input;
                objsqlprmtr0.Value = RequestType;
                objCmd.Parameters.Add(objsqlprmtr0);

                SqlParameter objsqlprmtr1 = new SqlParameter();
                objsqlprmtr1.ParameterName = "@request";
                objsqlprmtr1.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr1.Direction = ParameterDirection.Input;
                objsqlprmtr1.Value = Request;
                objCmd.Parameters.Add(objsqlprmtr1);

                SqlParameter objsqlprmtr2 = new SqlParameter();
                objsqlprmtr2.ParameterName = "@response";
                objsqlprmtr2.SqlDbType = SqlDbType.VarChar;
                objsqlprmtr2.Direction = ParameterDirection.Input;
                objsqlprmtr2.Value = Response;
                objCmd.Parameters.Add(objsqlprmtr2);

                objCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                if (objCon.State == ConnectionState.Open)
                {
                    objCon.Close();

                }
            }
        }
        /// <summary>
        /// Looks up the campus code for a center code. It returns the CAMPUS column of the first
        /// row, "" when no row is found, and "" after logging when the call or cast throws.
        /// </summary>
        public string  GetCampusCodeForLmsByPass(string centerCode)
        {
            string campusCode = "";
            DataTable _dt = new DataTable();
            try
            {
                // Stored in the shared sqlQryText field for the error log. For example, centerCode
                // "C1" gives [IxriDor].[SP_GetCampusCodeForByPass]'C1' followed by a trailing
                // space.
                sqlQryText = "[IxriDor].[SP_GetCampusCodeForByPass]" +
                              "'" + EscapeSqlValue(centerCode) + "' ";


                object obj = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                _dt = (DataTable)obj;
                // A null result from the factory makes _dt null, so this Rows access throws and
                // the catch returns "". With zero rows, campusCode keeps its initial "".
                if (_dt.Rows.Count>0)
                {
                    // A DBNull CAMPUS value becomes "" through ToString, the same value as the
                    // no-row case.
                    campusCode = _dt.Rows[0]["CAMPUS"].ToString();
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // The logged exception is the only trace of the failure; callers get the same ""
                // as when no row is found.
                return "";
            }
            return campusCode;
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted T-SQL string literal in
        /// the text queries above. For example, O'Neil becomes O''Neil. Other characters are left
        /// unchanged.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Null is returned as null rather than "". Concatenated between quotes, it still
            // yields '' in the query text.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
