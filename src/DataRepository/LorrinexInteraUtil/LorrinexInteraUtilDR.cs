/*
 * Reads and writes student, payment and staging records in a SQL Server database (the AESLFMSDB
 * connection) and an Oracle ERP database (the ErpConnetion setting or the OrcaleDB name), mostly
 * by calling stored procedures. Many methods go through ApiSqlFactory with command text built from
 * SqlText-quoted values, usually catch exceptions, and turn the outcome into a status value. From
 * InsertPSIDRequestToStaging onward, the methods use parameterized SqlCommands and let exceptions
 * reach the caller. Online payments pass from SaveTransactionNewonlinePaytm into the
 * connection-taking SaveOnlinetransactionWebnewERP and then InsertInstallmentTypeInERP, all under
 * one Oracle transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using IxriDor.App_Code;
using IxriDor.ViewModel;
using IxriDor.WebReference;
using System.Web.Configuration;
using System.ServiceModel;
using IxriDor.Util;
using System.Web;
using System.Threading;
using System.Reflection;
using System.Web.Services.Protocols;
using Oracle.ManagedDataAccess.Client;

namespace IxriDor.DataRepository.LorrinexInteraUtil
{
    /// <summary>
    /// Keeps no connection between calls, because each method creates its own factory, connection
    /// or command. The exceptions are InsertInstallmentTypeInERP and the eighteen-argument
    /// SaveOnlinetransactionWebnewERP, which expect an Oracle connection that their caller has
    /// already opened and will close. The outstanding-fee path runs UpdateTransStatus_Out first,
    /// then GetmasterSetup, and only then UpdateReceiptdata.
    /// </summary>
    public class LorrinexInteraUtilDR
         {
        /// <summary>
        /// This field is the only instance state. UpdateTransectionStatus, getstudentampping,
        /// GetmasterSetup and getStatusOfAccessTokenOrAccessIp store command text or a procedure
        /// name here. Several catch blocks pass the field to ExLog.SaveExLog, so a logged entry
        /// shows whatever text this instance stored most recently.
        /// </summary>
        private string sqlQryText = string.Empty;

        /// <summary>
        /// Doubles every single quote so the value can sit between the quotes that the callers wrap
        /// around it in command text. For example, O'Neil becomes O''Neil, which SQL reads back as
        /// O'Neil. A null value becomes the empty string, so a null argument reaches the procedure
        /// as '' and never as NULL. Values that are not strings, such as the object SyncId, pass
        /// through ToString first.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }


        public object getAllExamTimeCodeFromScoreTool()
        {
            try
            {
                // The procedure name is sent as CommandType.Text with nothing before it. SQL
                // Server runs a procedure named at the start of a batch even without EXEC, and
                // this call depends on that. The table comes back typed as object, so callers must
                // cast it to DataTable themselves.
                return (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("[ARMS].[USP_GetExamTimeCodeForERP]", CommandType.Text,
                    ConnectionCommandExecutionType.Get.DataTable);
            }
            catch (Exception ex)
            {
                // Any exception is discarded and nothing is logged. The caller gets null and has
                // no other sign of the failure.
                return null;
            }
        }


        public string UpdateReceiptNumber(string Vocuherid, string PSID, string ReceiptNumber)
        {
            try
            {
                // The three values go into named parameters as quoted literals. The single value
                // returned by the procedure is converted with ToString and becomes the method's
                // result.
                return (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("[LMS].[Sp_UpdateReceiptNumber] @Voucherid='" + SqlText(Vocuherid) + "', @PSID='" + SqlText(PSID) + "',@ReceiptNumber='" + SqlText(ReceiptNumber) + "'", CommandType.Text,
                    ConnectionCommandExecutionType.Get.Scalar).ToString();
            }
            catch (Exception ex)
            {
                // A failure of the call, or a result that cannot be turned into a string, lands
                // here and gives null.
                return null;
            }
        }


        /// <summary>
        /// Returns true when the request-check procedure reports something other than "0" in its
        /// first cell for this USID. It returns false for "0", for a null result, for an empty
        /// table and for any exception.
        /// </summary>
        public bool Check_PSID_Request_Duplication(string USID)
        {
            // False is both the starting value and the answer on every failure path, so a caller
            // cannot tell "not duplicated" apart from "could not check".
            bool falg=false;
            try
            {
               object objResult = new object();
            // Only the cell at row 0, column 0 of the returned table is read. Any other columns or
            // rows the procedure returns are ignored.
            objResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"[LMS].[Sp_PSID_creation_RequestCheck] @Usid  ='" +
                SqlText(USID)  +
                "'", CommandType.Text,ConnectionCommandExecutionType.Get.DataTable);
                 // A null result skips the check and leaves the flag false.
                 if(objResult!=null)
           {
               DataTable dt = (DataTable)objResult;
               // The cell is compared as text. A count of 0 gives "0" and therefore false, while 1
               // or 2 gives true. The text "00" would also give true, because only the exact
               // string "0" counts as no duplicate.
               if(dt.Rows[0][0].ToString()=="0")
               {
                   falg = false;
               }
               else
               {
                   falg = true;
               }
           }
            return falg;
            }
            catch (Exception ex)
            {
                // An empty table makes Rows[0] throw, and that exception lands here. As a result,
                // "no rows" reads the same as "not duplicated".
                return falg;
            }
        }




        /// <summary>
        /// Writes one PSID creation log row through Sp_PSID_creation_Log with nine named
        /// parameters. Any exception is swallowed, so a logging failure never reaches the code that
        /// creates the PSID.
        /// </summary>
        public void Insert_PSID_creation_Log(string USID,string FirstName,string LastName,string Gfname,string Mobile,DateTime DOB,string Result,string PSID,string CreatedBy)
        {
            // Every string argument passes through SqlText. DOB is formatted MM/dd/yyyy, where the
            // '/' becomes the current culture's date separator, so under en-US 5 March 2004 is
            // sent as '03/05/2004'. The scalar result is converted to text and then dropped.
            try
            {
                string query = @"exec [dbo].[Sp_PSID_creation_Log] @Usid  ='" + USID +  "',@FirstName  ='" + FirstName + "',@LastName  ='" + LastName + "',@Gfname  ='" + Gfname +"',@Mobile  ='" + Mobile + "',@Dob  ='" + DOB.ToString("MM/dd/yyyy") +  "',@Result  ='" + Result + "',@PSID  ='" + PSID + "',@CreatedBy='"+CreatedBy+"' ";
            (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [dbo].[Sp_PSID_creation_Log] @Usid  ='" +
                SqlText(USID)  +  "',@FirstName  ='" +
                SqlText(FirstName)  +  "',@LastName  ='" +
                SqlText(LastName)  +  "',@Gfname  ='" + SqlText(Gfname) +
                "',@Mobile  ='" +
                SqlText(Mobile)  +  "',@Dob  ='" +
                DOB.ToString("MM/dd/yyyy")  +  "',@Result  ='" +
                SqlText(Result)  +  "',@PSID  ='" +
                SqlText(PSID) + "',@CreatedBy='"+SqlText(CreatedBy)+"' ", CommandType.Text,
                ConnectionCommandExecutionType.Get.Scalar).ToString();

            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Runs a plain UPDATE that sets psempid on tbl_stdmaster for this USID. The statement goes
        /// to the SQL Server connection named AESLFMSDB, even though the local variable is called
        /// OracleResult.
        /// </summary>
        public bool UpdateStsMaster(string PSID,string USID)
        {
            try
            {
            string OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"update tbl_stdmaster set psempid='" + SqlText(PSID) + "' where  Usid  ='" + SqlText(USID) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();
            // True means only that nothing threw. The method does not check how many rows matched,
            // so an unknown USID still returns true.
            return true;
              
            }
            catch(Exception ex)
            {
                return false;
            }
        }



        public int insertPeopleSoftWithSDFCHit(long SDID, string PSID,string USID,string Message,bool status,string Createdby)
        {
            try
            {
                (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [SF].USP_PeopleSoftWithSDFCHit  @ID  ='" + 0 + "',@USID  ='" + SqlText(USID) + "',@PSID  ='" + SqlText(PSID) + "',@SDID  ='" + SDID +"',@status  ='" + status +"',@Message  ='"+SqlText(Message)+"'", CommandType.Text,
                  ConnectionCommandExecutionType.Get.Scalar).ToString();
                // Returns 1 when the call completed and 0 when it threw. The procedure's own
                // result is not inspected.
                return 1;
            }
            catch(Exception ex)
            {
                return 0;
            }
        }




        /// <summary>
        /// Returns true when USP_CheckOLDCourseDetails returns no rows for this student and course
        /// combination, and false when it returns any rows. A caller can therefore read true as "no
        /// earlier matching record".
        /// </summary>
        public bool CheckForOldRecord(string Psid, string USID, int SDID, int CourseHeadTypeId, int Stream, int CourseTypeID, string Center)
        {
            bool flag = false;
            try
            {
                DataTable dt = new DataTable();
                // SDID, CourseHeadTypeId, Stream and CourseTypeID are written unquoted as
                // integers, while the three text values are quoted after SqlText. For example,
                // SDID 42 and Stream 3 appear as "@SDID =42" and "@Stream=3".
                string strSelect = @"exec [LMS].[USP_CheckOLDCourseDetails] @SDID  =" + SDID  + "  , @USID ='" + SqlText(USID) + "' , @PSID ='" + SqlText(Psid) + "' , @CourseHeadTypeId =" +
                        CourseHeadTypeId + " , @Stream=" + Stream + " , @CourseTypeID =" + CourseTypeID  +" , @Center='"+ SqlText(Center) +"'";

                object result = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(strSelect, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt = (DataTable)result;
                // A null result also falls to the else branch and yields true, the same as an
                // empty table. Only an exception produces false without any rows being present.
                if (dt != null && dt.Rows.Count > 0)
                {                              
                    flag = false;
                }
                else
                {
                    flag = true;
                }
            }   
            catch (Exception ex)
            {
                // On an exception the method answers false, which is also the answer when earlier
                // records exist.
                flag = false;
            }
            return flag;
        }
            public void UpdateApplicationNumber(long sdid, string ApplicationNumber, string Term, string Acad_Paln, string Acad_Prog,string CreatedBy)
        {
         string ReceiptNo= string.Empty;
            try
            {
                // Passes six positional arguments, all quoted, so sdid travels as text (for
                // example '1001'). The procedure name comes first in the batch, which lets it run
                // without EXEC.
                string strQuery = "[LMS].[Sp_UpdateApplicationNumber]'" + sdid + "','" + SqlText(ApplicationNumber)  +  "','" +
                    SqlText(Term) + "','" + SqlText(Acad_Paln) + "','" + SqlText(Acad_Prog) + "','"+SqlText(CreatedBy)+"'";

                // Runs as a non-query, and the result object is not examined.
                object result = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(strQuery, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);


            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Updates a user through Sp_Update_UserFromERP. The three flags arrive as 'True' or
        /// 'False' text, and the password is quoted after SqlText. The method returns 1 when no
        /// exception occurred and 0 otherwise.
        /// </summary>
        public int UpdateEmployeeStatus(string Userid, bool IsUserStatus, bool IsActive, bool IsPaasword, string Password)
        {
            try
            {
                // The procedure's result is converted to text and discarded, so 1 reflects only
                // that the call completed.
                string OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [LMS].[Sp_Update_UserFromERP]  @Userid  ='" + SqlText(Userid) + "',@IsUserStatus  ='" + IsUserStatus +
                    "',@Active  ='" + IsActive + "',@IsPasswordUpdate  ='" + IsPaasword +
                "',@Password  ='" + SqlText(Password) + "'", CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery).ToString();
                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Updates one school record from the first element of the list and ignores any further
        /// elements. A null or empty list throws on data[0], which the catch turns into "Failed".
        /// </summary>
        public string UpdateSchoolDetails(List<School> data)
        {
            string status = "";
            try
            {
                using (SqlConnection conn = new SqlConnection())
                {
                    SqlDataAdapter adp = new SqlDataAdapter();
                    // Uses the connectionStrings entry AESLFMSDB. If that entry is missing, the
                    // indexer returns null and ToString throws, which also ends in "Failed".
                    conn.ConnectionString = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    string sqlQuery = "[LMS].[SP_UpdateSchoolDetails]";
                    command.CommandText = sqlQuery;
                    command.CommandType = CommandType.StoredProcedure;
                    // Every value is a typed parameter, so no quoting is needed. If a property is
                    // null rather than DBNull.Value, SqlClient treats that parameter as not
                    // supplied.
                    command.Parameters.Add("@EXT_ORG_ID", SqlDbType.VarChar).Value = data[0].EXT_ORG_ID;
                    command.Parameters.Add("@SSchoolName", SqlDbType.VarChar).Value = data[0].SSchoolName;
                    command.Parameters.Add("@FSchoolName", SqlDbType.VarChar).Value = data[0].FSchoolName;
                    command.Parameters.Add("@DescrShort", SqlDbType.VarChar).Value = data[0].DescrShort;
                    command.Parameters.Add("@Country", SqlDbType.VarChar).Value = data[0].Country;
                    command.Parameters.Add("@City", SqlDbType.VarChar).Value = data[0].City;
                    command.Parameters.Add("@State", SqlDbType.VarChar).Value = data[0].State;
                    command.Parameters.Add("@Address", SqlDbType.VarChar).Value = data[0].Address;
                    command.Parameters.Add("@PinCode", SqlDbType.VarChar).Value = data[0].PinCode;
                    command.Parameters.Add("@TaxPayer_ID_No", SqlDbType.VarChar).Value = data[0].TaxPayer_ID_No;
                    command.Parameters.Add("@SFSchoolId", SqlDbType.VarChar).Value = data[0].SFSchoolId;
                    command.Parameters.Add("@UpdatedBy", SqlDbType.VarChar).Value = data[0].UpdatedBy;
                    command.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = data[0].CreatedBy;
                    command.Parameters.Add("@UpdatedDate", SqlDbType.DateTime).Value = data[0].UpdatedDate;
                    command.Parameters.Add("@CreatedDate", SqlDbType.DateTime).Value = data[0].CreatedDate;
                    // @Message is declared as a 250-character output. It must be added before
                    // ExecuteNonQuery so that the procedure has a parameter to write its message
                    // into.
                    command.Parameters.Add("@Message", SqlDbType.VarChar, 250);
                    command.Parameters["@Message"].Direction = ParameterDirection.Output;
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    command.ExecuteNonQuery();
                    // An output value of database NULL arrives as DBNull, whose ToString is empty.
                    // The message is read here, but status becomes "Success" no matter what text
                    // the procedure returned.
                    string outputMessage = command.Parameters["@Message"].Value.ToString();
                    status = "Success";
                }
            }
            catch (Exception exc)
            {
                // Any exception, from opening the connection to reading the output, is reported
                // only as "Failed", and its details are not logged.
                status = "Failed";
            }
            finally
            {

            }
            return status;
        }
        /// <summary>
        /// Looks up one exam time code in the Oracle view PS_AES_EXM_MAP_VW. The filters are
        /// campus, career, group, class, term, course and exam date. It returns the code, or an
        /// empty string when no row matches or the query fails.
        /// </summary>
        public string GetERPExamDateAndCode(string acadCareer, string acadGroup, string campus, string courseClass, string Term, string courseID, DateTime examDate)
        {
            string ERPExamDateAndCode = string.Empty;
            DataTable dt = new DataTable();
            int month = 0;
            // Converting "0" plus the month back to an int removes the zero again, so month always
            // ends up as the plain number. For 5 March 2024, both branches leave month as 3.
            if (examDate.Month < 10)
            {
                month = Convert.ToInt32("0" + examDate.Month.ToString());
            }
            else
                month = examDate.Month;
            // Builds the day-month-year text without padding. For 5 March 2024 it gives
            // "5-3-2024", which TO_DATE in the query reads with the DD-MM-YYYY mask.
            string eDate = examDate.Day + "-" + month + "-" + examDate.Year;
            // The text filters are quoted after SqlText, and "ROWNUM ='1'" keeps at most the first
            // row Oracle produces. If several rows match, the one returned depends on Oracle's row
            // order.
            string queryst = "select EXAM_TIME_CODE from PS_AES_EXM_MAP_VW where CAMPUS ='" + SqlText(campus) + "'  AND ACAD_CAREER ='" + SqlText(acadCareer) + "' and ACAD_GROUP = '" +
                SqlText(acadGroup) + "' and AES_CLASS_CD='" + SqlText(courseClass) + "' and STRM='" + SqlText(Term) + "' and CRSE_ID='" + SqlText(courseID) + "' and EXAM_DT =TO_DATE('" + eDate + "', 'DD-MM-YYYY') and ROWNUM ='1'";

            try
            {
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(queryst);
                // A table with no rows leaves the result as the empty string it started with.
                if (dt.Rows.Count > 0)
                {
                    // A database NULL is DBNull.Value rather than null, so this test passes.
                    // DBNull's ToString then yields an empty string, which gives the same result
                    // as no row.
                    if (dt.Rows[0]["EXAM_TIME_CODE"] != null)
                    {
                        ERPExamDateAndCode = dt.Rows[0]["EXAM_TIME_CODE"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through ExLog.InsertACSTLog with the full exception text. The
                // caller still receives an empty string.
                ExLog.InsertACSTLog("GetERPExamDateAndCodeException", "IxriDor-ACST", "", ex.ToString(), "");
            }
            return ERPExamDateAndCode;
        }

        /// <summary>
        /// Reads AES_STUD_TYPE for one emplid through the factory's Oracle helper. It returns
        /// whatever string that helper gives, or an empty string after an exception, which is not
        /// logged.
        /// </summary>
        public string GetAESSTUDTYPE(string psid)
        {
            string advancedstudy = string.Empty;
            try
            {
                ApiSqlFactory objSql = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB);
                // The PSID is quoted after SqlText and compared with emplid.
                string sqlQuery = "select AES_STUD_TYPE from ps_aes_person_tbl where emplid ='" + SqlText(psid) + "'";
                string result = objSql.executeOracle(sqlQuery);
                advancedstudy = result;
            }
            catch (Exception ex)
            {
            }
            return advancedstudy;
        }
        /// <summary>
        /// Fetches the sync rows for an access token and a voucher id list. There is no try/catch,
        /// so database errors propagate to the caller. The procedure name has no schema prefix and
        /// resolves in the connection user's default schema.
        /// </summary>
        internal object AntheDataSyncERP(string accessToken, string Ids)
        {
            object dtResult = new object();
            // Ids is passed as a single quoted string to @voucherId. Any list format inside it is
            // left to the procedure to interpret.
            string sqlquery = "USP_GetAntheDataSyncERP @accessToken='" + SqlText(accessToken) + "', @voucherId='" + SqlText(Ids) + "'";
            dtResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(sqlquery, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            return dtResult;
        }

        /// <summary>
        /// Records the outcome of one sync. IsSync is quoted as its number, for example '1'. SyncId
        /// is converted with ToString inside SqlText. As in AntheDataSyncERP, exceptions are not
        /// caught here.
        /// </summary>
        internal object PushAntheDataSyncERP_LOG(object SyncId, int IsSync, string erpSyncStatus)
        {
            object dtResult = new object();
            string sqlquery = "USP_PushAntheDataSyncERP_LOG @SyncId='" + SqlText(SyncId) + "', @IsSync='" + IsSync + "', @Response='" + SqlText(erpSyncStatus) + "'";
            dtResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(sqlquery, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            return dtResult;
        }

        /// <summary>
        /// Writes one row to Sp_CheckAPICall_Log holding the API method name and the raw request
        /// text, both passed through SqlText. All failures are swallowed, so the API call being
        /// logged is never interrupted.
        /// </summary>
        public void Insert_CheckByPassLMSAPICall_Log(string APIMethodName,string Request)
        {
            try
            {
                string query = @"exec [dbo].[Sp_CheckAPICall_Log] @APIMethodName  ='" + APIMethodName + "',@Request='" + Request + "' ";
                (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [dbo].[Sp_CheckAPICall_Log] @APIMethodName  ='" +
                    SqlText(APIMethodName) + "' ,@Request='" + SqlText(Request) + "' ", CommandType.Text,
                    ConnectionCommandExecutionType.Get.Scalar).ToString();             
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Sets PSID and ApplicationId on the staging row whose ID column equals the USID argument.
        /// UpdatePSIDAppIdStaging below matches on the USID column instead, so the two methods
        /// select different rows for the same value.
        /// </summary>
        public bool PSIDAppIdStaging(string PSID, string ApplicationId,string USID)
        {
            try
            {
            object OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("update [SF].tbl_PSID_AppId_Staging set PSID='" + SqlText(PSID) + "',ApplicationId='" + SqlText(ApplicationId) + "' where  ID  ='" + SqlText(USID) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            // True means the UPDATE ran without an exception. It does not confirm that any row
            // matched.
            return true;
              
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets PSID and ApplicationId on the staging rows whose USID column equals the argument.
        /// It returns true unless an exception occurs.
        /// </summary>
        public bool UpdatePSIDAppIdStaging(string PSID, string ApplicationId, string USID)
        {
            try
            {
                object OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("update [SF].tbl_PSID_AppId_Staging set PSID='" + SqlText(PSID) + "',ApplicationId='" + SqlText(ApplicationId) + "' where  USID  ='" + SqlText(USID) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Stores the response text on the staging rows matching the SFLeadId value. Its return
        /// convention is the same as the other staging updates: true unless an exception occurs.
        /// </summary>
        public bool ResponseByPassLMS(string Response, string SFleadID)
        {
            try
            {
                object OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("update [SF].tbl_PSID_AppId_Staging set Response='" + SqlText(Response) + "' where  SFLeadId='" + SqlText(SFleadID) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Fills USID and SDID on the staging rows that already carry this PSID, so it finds
        /// nothing to update until a PSID has been written. SDID is sent as quoted text.
        /// </summary>
        public bool UpdateUSIDSDIDStaging(string PSID, string USID,string SDID)
        {
            try
            {
                object OracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql("update [SF].tbl_PSID_AppId_Staging set USID='" + SqlText(USID) + "',SDID='" + SqlText(SDID) + "' where  PSID  ='" + SqlText(PSID) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes a request and response pair for one USID and PSID to Sp_PSIDAppIdStaging_Log,
        /// with every value passed through SqlText. Exceptions are swallowed, so logging never
        /// changes the caller's result.
        /// </summary>
        public void Insert_PSIDAppIdStaging_Log(string USID, string Request, string Response, string PSID)
        {
            try
            {
                string query = @"exec [dbo].[Sp_PSIDAppIdStaging_Log] @Usid  ='" + USID + "',@Request  ='" + Request + "',@Response  ='" + Response + "',@PSID  ='" + PSID + "' ";
                (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [dbo].[Sp_PSIDAppIdStaging_Log] @Usid  ='" +
                    SqlText(USID) + "',@Request  ='" +
                    SqlText(Request)  +  "',@Response  ='" +
                    SqlText(Response)  +  "',@PSID  ='" +
                    SqlText(PSID) + "' ", CommandType.Text,
                    ConnectionCommandExecutionType.Get.Scalar).ToString();

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Logs one exchange to USP_ANTHE_API_LOG. The optional arguments default to empty strings,
        /// so a caller that passes only SFRequest still sends all seven parameters, six of them as
        /// ''. Exceptions are swallowed.
        /// </summary>
        public void Insert_ANTHE_Log(string SFRequest, string SFResponse = "",string ERPRequest="",string ERPResponse="", string SFUSID="",string SFLeadId="",string MethodName="")
        {
            try
            {
                string query = @"exec [IxriDor].[USP_ANTHE_API_LOG] @SFRequest  ='" + SFRequest + "',@SFResponse  ='" + SFResponse + "',@ERPRequest  ='" + ERPRequest + "',@ERPResponse  ='" + ERPResponse + "',@SFUSID  ='" +SFUSID + "',@SFLeadId  ='" + SFLeadId + "',@MethodName  ='" + MethodName + "' ";
                (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(@"exec [IxriDor].[USP_ANTHE_API_LOG] @SFRequest  ='" + SqlText(SFRequest) + "',@SFResponse  ='" + SqlText(SFResponse) + "',@ERPRequest  ='" + SqlText(ERPRequest) + "',@ERPResponse  ='" + SqlText(ERPResponse) + "' ,@SFUSID  ='" +SqlText(SFUSID) + "',@SFLeadId  ='" + SqlText(SFLeadId) + "' ,@MethodName  ='" + SqlText(MethodName) + "' ", CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();

            }
            catch (Exception ex)
            {

            }
        }



        public DataTable GetSQSCredentials(string QueueType)
        {
            DataTable dtResult = new DataTable();
            string sqlquery="";
            try
            {
                // Passes the queue type as one quoted positional argument. The name sits first in
                // the batch, so it runs without EXEC.
                sqlquery = "[dbo].[USP_GetAWSSQSCredentials]'" + SqlText(QueueType) + "' ";
                object oracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(sqlquery, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                return (DataTable)oracleResult;
              
            }
            catch(Exception ex)
            {
                // On failure this logs the command text and returns a new, empty DataTable rather
                // than null, so callers can test Rows.Count without a null check.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlquery);
                return dtResult;
            }
        }

        public void InsertAPILog(string Source,string Request,string Response,string RefrenceId,string Status)
        {
            try
            {
                // The procedure receives the arguments in the order Source, Request, Response,
                // Status, RefrenceId. Status comes fourth and RefrenceId fifth, which is the
                // reverse of this method's own parameter order. Any change to the procedure's
                // parameters must keep that mapping.
                string query = "[IxriDor].Sp_Notification_log '" + SqlText(Source) + "','" + SqlText(Request) + "','" + SqlText(Response) + "','" + SqlText(Status) + "','" + SqlText(RefrenceId) + "'";
                object query1 = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(query, CommandType.Text, ConnectionCommandExecutionType.Get.NonQuery);
            }
            catch(Exception ex) 
            { }
            finally { }
        }
        /// <summary>
        /// Forwards to GetoutstandingdatafromERPSoap and adds no behavior of its own.
        /// </summary>
        public DataTable GetoutstandingfromERPSoap(string PSID)
        {
            return GetoutstandingdatafromERPSoap(PSID);
        }
        /// <summary>
        /// getoutstanding
        /// </summary>
        /// <param name="PSID"></param>
        /// <returns></returns>

        public DataTable GetoutstandingdatafromERPSoap(string PSID)
        {
           
            // The request text is just the PSID. It is used only for the error log entry.
            StringBuilder sb = new StringBuilder();
            sb.Append(PSID);


            string Requestdata = sb.ToString();
            DataSet dstemp = new DataSet();
            DataTable dt = new DataTable();
            try
            {
               
                // Reads the Oracle connection string from the appSettings key spelled exactly
                // "ErpConnetion". A missing key throws inside the try and ends in the logged
                // failure path.
                Oracle.ManagedDataAccess.Client.OracleConnection oraCon = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString());
                Oracle.ManagedDataAccess.Client.OracleCommand cmdOra = new Oracle.ManagedDataAccess.Client.OracleCommand();
                cmdOra.CommandType = CommandType.StoredProcedure;
                cmdOra.Connection = oraCon;
                // The procedure is allowed up to 180 seconds before the command times out.
                cmdOra.CommandTimeout = 180;
                cmdOra.Connection.Open();
                Oracle.ManagedDataAccess.Client.OracleDataAdapter oraAdp = new Oracle.ManagedDataAccess.Client.OracleDataAdapter();
                string oraQuery = "PS_AES_Fee_Outstand_PSID";
                cmdOra.CommandText = oraQuery;
                cmdOra.CommandType = CommandType.StoredProcedure;
                // PSID is bound as a Varchar2 input of size 20, and P_RESULT as an output REF
                // CURSOR. The adapter reads its rows from that cursor.
                Oracle.ManagedDataAccess.Client.OracleParameter param14 = new Oracle.ManagedDataAccess.Client.OracleParameter("PSID", Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                Oracle.ManagedDataAccess.Client.OracleParameter param15 = new Oracle.ManagedDataAccess.Client.OracleParameter("P_RESULT", Oracle.ManagedDataAccess.Client.OracleDbType.RefCursor, ParameterDirection.Output);
                cmdOra.Parameters.Add(param14);
                cmdOra.Parameters.Add(param15);
                oraAdp = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(cmdOra);
                // DataAdapter.Fill opens a closed connection for the duration of the fill and
                // closes it afterwards. The Fill call below therefore still reaches the database
                // after this Close.
                oraCon.Close();
                oraAdp.Fill(dstemp);
                // The first table in the DataSet holds the cursor's rows. If the procedure fails,
                // control never reaches here, and dt stays the empty table created earlier.
                dt = dstemp.Tables[0];                                                     
            }
            catch (System.Exception ex)
            {
                // For a SoapException, the response text logged is the XML inside its Detail
                // element; for any other exception it is the message. The entry is written through
                // ExLog.InsertAPILog with the PSID as the request.
                SoapException soapEx = ex as SoapException;
                string Responsedata = soapEx != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertAPILog("GetoutstandingfromERPSoap", "Paytm", Requestdata, Responsedata, "");
            }
            return dt;
        }

        /*Save transaction New Online Method as per Soap*/
        public string SaveTransactionNewonlineSoap(string UserID, string FirstName, string LastName, string Email,
            string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno,
            string usid, string Installment_Detail, string PSEMPID, string STRM, string CashierOfficer = "", string Installment_Types = "",
            string Courseid = "")
        {
            // Saves an online transaction through the seventeen-argument
            // SaveOnlinetransactionWebnewERP, which opens and closes its own Oracle connection. It
            // returns "success" when that call reports 1 and "error" for any other code. When an
            // exception occurs, it returns the exception message instead.
            int result = 0;
            string resultstatus = "error";
            try
            {
                    Oracle.ManagedDataAccess.Client.OracleTransaction objTran = null;
                    using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    DateTime oraStartTime = DateTime.Now;
                    bool commitFlag = false;
                    try
                    {
                        // The callee expects ItemType, then Cashierofficer, then Courseid. This
                        // call therefore passes Installment_Types, CashierOfficer and Courseid in
                        // that order, which differs from this method's own optional-parameter
                        // order.
                        int outputval = SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, PaymentSource, regno, usid, Installment_Detail, PSEMPID, STRM, Installment_Types, CashierOfficer, Courseid);
                        {
                            if (outputval == 1)
                            {
                                // Only code 1 counts as success. Code 2, which the callee uses for
                                // every kind of failure, becomes "error".
                                resultstatus = "success";
                            }
                            else
                            {
                                resultstatus = "error";
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        if (commitFlag == false)
                            return ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch also receives exceptions raised while reading the configuration or
                // creating the connection. The caller then gets the raw exception message in place
                // of a status word.
                return ex.Message;
            }
            return resultstatus;
        }

        /*Save transaction New Online*/
        public int SaveOnlinetransactionWebnewERP(string UserID, string FirstName, string LastName, string Email,
        string VoucherID, string TransactionAmount, string CenterCode, string CourseName, string Source, string regno, string USID,
        string Installmentdetail, string PSID, string Term, string ItemType, string Cashierofficer, string Courseid)
        {
            // Builds a space-separated record of the inputs for the error log. Adding a char to a
            // string concatenates it, so UserID "U1" and FirstName "A" start the text as "U1 A ".
            StringBuilder sb = new StringBuilder();
            sb.Append(UserID + ' ');
            sb.Append(FirstName + ' ');
            sb.Append(LastName + ' ');
            sb.Append(Email + ' ');
            sb.Append(VoucherID + ' ');
            sb.Append(TransactionAmount + ' ');
            sb.Append(CenterCode + ' ');
            sb.Append(CourseName + ' ');
            sb.Append(Source + ' ');
            sb.Append(regno + ' ');
            sb.Append(Installmentdetail + ' ');
            sb.Append(PSID + ' ');
            sb.Append(Term + ' ');
            sb.Append(ItemType + ' ');
            sb.Append(Cashierofficer + ' ');
            sb.Append(Courseid + ' ');

            string Requestdata = sb.ToString();
            // The connection is created outside the try. A missing ErpConnetion key therefore
            // throws straight to the caller, where SaveTransactionNewonlineSoap turns it into a
            // returned message.
            Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString());
            try
            {
                Oracle.ManagedDataAccess.Client.OracleCommand cmdOra = new Oracle.ManagedDataAccess.Client.OracleCommand();
                cmdOra.CommandType = CommandType.StoredProcedure;
                cmdOra.CommandText = "PS_USP_SAVE_ONLINETRANWEBNEW";
                cmdOra.Connection = con;
                cmdOra.CommandTimeout = 180;
                // This overload owns its connection. It opens the connection here, and the finally
                // block closes it whatever the outcome.
                cmdOra.Connection.Open();

                // ODP.NET binds parameters by position unless BindByName is set. The order of the
                // Add calls below, not the names, must therefore match the parameter order of
                // PS_USP_SAVE_ONLINETRANWEBNEW.
                Oracle.ManagedDataAccess.Client.OracleParameter param1 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param1.ParameterName = "UserID";
                param1.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param1.Direction = System.Data.ParameterDirection.Input;
                param1.Value = UserID;
                cmdOra.Parameters.Add(param1);

                Oracle.ManagedDataAccess.Client.OracleParameter param2 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param2.ParameterName = "FirstName";
                param2.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param2.Direction = System.Data.ParameterDirection.Input;
                param2.Value = FirstName;
                cmdOra.Parameters.Add(param2);

                Oracle.ManagedDataAccess.Client.OracleParameter param3 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param3.ParameterName = "LastName";
                param3.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param3.Direction = System.Data.ParameterDirection.Input;
                param3.Value = LastName;
                cmdOra.Parameters.Add(param3);

                Oracle.ManagedDataAccess.Client.OracleParameter param4 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param4.ParameterName = "Email";
                param4.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param4.Direction = System.Data.ParameterDirection.Input;
                param4.Value = Email;
                cmdOra.Parameters.Add(param4);

                Oracle.ManagedDataAccess.Client.OracleParameter param5 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param5.ParameterName = "VoucherID";
                param5.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param5.Direction = System.Data.ParameterDirection.Input;
                param5.Value = VoucherID;
                cmdOra.Parameters.Add(param5);

                Oracle.ManagedDataAccess.Client.OracleParameter param6 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param6.ParameterName = "TransactionAmount";
                param6.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param6.Direction = System.Data.ParameterDirection.Input;
                param6.Value = TransactionAmount;
                cmdOra.Parameters.Add(param6);

                Oracle.ManagedDataAccess.Client.OracleParameter param7 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param7.ParameterName = "Centerid";
                param7.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param7.Direction = System.Data.ParameterDirection.Input;
                param7.Value = CenterCode;
                cmdOra.Parameters.Add(param7);

                Oracle.ManagedDataAccess.Client.OracleParameter param8 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param8.ParameterName = "CourseName";
                param8.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param8.Direction = System.Data.ParameterDirection.Input;
                param8.Value = CourseName;
                cmdOra.Parameters.Add(param8);

                Oracle.ManagedDataAccess.Client.OracleParameter param9 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param9.ParameterName = "Source";
                param9.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param9.Direction = System.Data.ParameterDirection.Input;
                param9.Value = Source;
                cmdOra.Parameters.Add(param9);

                Oracle.ManagedDataAccess.Client.OracleParameter param10 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param10.ParameterName = "regno";
                param10.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param10.Direction = System.Data.ParameterDirection.Input;
                param10.Value = regno;
                cmdOra.Parameters.Add(param10);

                Oracle.ManagedDataAccess.Client.OracleParameter param11 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param11.ParameterName = "usid";
                param11.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param11.Direction = System.Data.ParameterDirection.Input;
                param11.Value = USID;
                cmdOra.Parameters.Add(param11);

                Oracle.ManagedDataAccess.Client.OracleParameter param12 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param12.ParameterName = "Installmentdetail";
                param12.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param12.Direction = System.Data.ParameterDirection.Input;
                param12.Value = Installmentdetail;
                cmdOra.Parameters.Add(param12);

                Oracle.ManagedDataAccess.Client.OracleParameter param13 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param13.ParameterName = "psempid";
                param13.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param13.Direction = System.Data.ParameterDirection.Input;
                param13.Value = PSID;
                cmdOra.Parameters.Add(param13);

                Oracle.ManagedDataAccess.Client.OracleParameter param14 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param14.ParameterName = "strm";
                param14.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param14.Direction = System.Data.ParameterDirection.Input;
                param14.Value = Term;
                cmdOra.Parameters.Add(param14);

                Oracle.ManagedDataAccess.Client.OracleParameter param15 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param15.ParameterName = "CourseId";
                param15.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param15.Direction = System.Data.ParameterDirection.Input;
                param15.Value = Courseid;
                cmdOra.Parameters.Add(param15);

                // Id is the only output. The procedure puts the new transaction's id here, and the
                // code below uses it both to decide the outcome and to link installment rows.
                Oracle.ManagedDataAccess.Client.OracleParameter param16 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param16.ParameterName = "Id";
                param16.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Decimal;
                param16.Direction = System.Data.ParameterDirection.Output;
                cmdOra.Parameters.Add(param16);

                cmdOra.ExecuteNonQuery();

                // The Oracle decimal is read through its text form. A value that does not parse as
                // an int throws, and the catch returns 2.
                int id = int.Parse(cmdOra.Parameters["Id"].Value.ToString());
                // Code 1 means both the header row and every installment row were saved. Code 2
                // covers all other outcomes, including a negative id, which matches neither branch
                // and keeps the initial 2. For example, id 57 with all installments stored gives
                // 1, and id 0 gives 2.
                int result = 2;
                if (id > 0)
                {
                    // Installment rows are inserted on the same open connection.
                    // InsertInstallmentTypeInERP returns a positive id only if the last item it
                    // processed was saved.
                    int itemInl = InsertInstallmentTypeInERP(con, id, VoucherID, Cashierofficer, Installmentdetail, ItemType);
                    if (itemInl > 0)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 2;
                    }
                }
                else if (id == 0)
                {
                    result = 2;
                }
                return result;
            }
            catch (System.Exception ex)
            {
                SoapException soapEx = ex as SoapException;
                string Responsedata = soapEx != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertAPILog("SaveTransactionNewonlineSoap", "Paytm", Requestdata, Responsedata, "");
                // The failure is logged with the request text before returning 2. The finally
                // block still closes the connection.
                return 2;
            }
            finally
            {
                con.Close();
            }
        }
        /*Method to save transaction Website new*/
        public string SaveTbl_OnlineTransactionWebsite_new(string UserID, string FirstName, string LastName, string Email,
            string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno, string usid,
            string Installment_Detail, string PSEMPID, string STRM, string Courseid, string ReturnMessage)
        {            
            // Reads an appSettings entry named AESLFMSDB, unlike the connectionStrings entry of
            // the same name used elsewhere, so both must be configured. A missing entry throws
            // before the try and reaches the caller.
            SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString()); 
            SqlCommand GETCMD = new SqlCommand();
            string returnvalue = "";
            string status = "failed";
            try
            {
                GETCMD.Connection = conn;
                // The 180-second timeout is set after Open. It still applies, because it governs
                // the command's execution and not the connection.
                GETCMD.Connection.Open();
                GETCMD.CommandTimeout = 180;
                SqlParameter SQLGETValue;
                string sqlQuery = "[LMS].[SaveTbl_OnlineTransactionWebsite_new]";
                GETCMD.CommandText = sqlQuery;
                GETCMD.CommandType = CommandType.StoredProcedure;
                GETCMD.Parameters.Add("@UserID", SqlDbType.VarChar).Value = UserID;
                GETCMD.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                GETCMD.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                GETCMD.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                GETCMD.Parameters.Add("@VoucherID", SqlDbType.VarChar).Value = VoucherID;
                GETCMD.Parameters.Add("@TransactionAmount", SqlDbType.VarChar).Value = TransactionAmount;
                GETCMD.Parameters.Add("@Centerid", SqlDbType.VarChar).Value = centerid;
                GETCMD.Parameters.Add("@CourseName", SqlDbType.VarChar).Value = CourseName;
                GETCMD.Parameters.Add("@Source", SqlDbType.VarChar).Value = PaymentSource;
                GETCMD.Parameters.Add("@regno", SqlDbType.VarChar).Value = regno;
                GETCMD.Parameters.Add("@usid", SqlDbType.VarChar).Value = usid;
                GETCMD.Parameters.Add("@Installment_Detail", SqlDbType.VarChar).Value = Installment_Detail;
                GETCMD.Parameters.Add("@psempid", SqlDbType.VarChar).Value = PSEMPID;
                GETCMD.Parameters.Add("@strm", SqlDbType.VarChar).Value = STRM;
                GETCMD.Parameters.Add("@courseid", SqlDbType.VarChar).Value = Courseid;
                // @Result is declared as a 500-character output so the procedure can write to it.
                // Its value is not read after execution.
                SQLGETValue = new SqlParameter("@Result", SqlDbType.VarChar, 500);
                SQLGETValue.Direction = ParameterDirection.Output;
                GETCMD.Parameters.Add(SQLGETValue);
                GETCMD.ExecuteNonQuery();
                // The connection is closed right after a successful call. The finally block closes
                // it again only if it is still open, which happens when an exception occurred
                // first.
                GETCMD.Connection.Close();
                status = "success";
                // On success the method returns the caller's own ReturnMessage unchanged, so the
                // text a caller gets back on success is entirely its choice.
                returnvalue = ReturnMessage;
            }
            catch (Exception ex)
            {
                // On failure the result is the exception message. This is an empty string plus
                // that message, because returnvalue is still empty at this point.
                returnvalue += ex.Message;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return returnvalue;
        }
        /*Method to save installment type in ERP*/
        public int InsertInstallmentTypeInERP(Oracle.ManagedDataAccess.Client.OracleConnection con, int id, string Voucherid,
            string CashierOfficer, string Installmentdetails, string Itemtypes)
        {            
            // Itemtypes is a comma-separated list of TYPE-AMOUNT pairs. For example,
            // "TUITION-5000,KIT-1200" produces two calls to PS_USP_SAVE_OnlineTranInst. A null
            // Itemtypes throws here, outside the try, so the exception goes to the calling
            // SaveOnlinetransactionWebnewERP, which returns 2.
            string[] Installmentitemtype = Itemtypes.Split(',');            
            int result = 0;
            try
            {               
                // Each pair becomes one procedure call on the caller's connection. This method
                // neither opens nor closes that connection, so the calls run inside any
                // transaction the caller has begun.
                for (int i = 0; i < Installmentitemtype.Length; i++)
                {                   
                    // A fresh command per item keeps each call's parameter set separate. Because
                    // binding is positional, the Add order below must match the procedure's
                    // parameter order.
                    Oracle.ManagedDataAccess.Client.OracleCommand cmdOra = new Oracle.ManagedDataAccess.Client.OracleCommand();
                    cmdOra.CommandType = CommandType.StoredProcedure;
                    cmdOra.CommandText = "PS_USP_SAVE_OnlineTranInst";
                    cmdOra.Connection = con;
                    cmdOra.CommandTimeout = 180;

                    Oracle.ManagedDataAccess.Client.OracleParameter param1 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param1.ParameterName = "AKS_OT_ID";
                    param1.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param1.Direction = System.Data.ParameterDirection.Input;
                    param1.Value = id;
                    cmdOra.Parameters.Add(param1);

                    Oracle.ManagedDataAccess.Client.OracleParameter param2 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param2.ParameterName = "AKS_VOUCHERID";
                    param2.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param2.Direction = System.Data.ParameterDirection.Input;
                    param2.Value = Voucherid;
                    cmdOra.Parameters.Add(param2);

                    Oracle.ManagedDataAccess.Client.OracleParameter param3 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param3.ParameterName = "AKS_INSTALL_DETAIL";
                    param3.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param3.Direction = System.Data.ParameterDirection.Input;
                    param3.Value = Installmentdetails;
                    cmdOra.Parameters.Add(param3);

                    string Itemtype = "";
                    string Amount = "";
                    // Splitting "KIT-1200" on '-' gives ITEM_TYPE "KIT" and amount "1200". An item
                    // with no dash, or an empty Itemtypes, leaves no second element, so reading it
                    // throws and the method returns 0. For "A-B-C" only "A" and "B" are used.
                    string[] Installmentdetail = Installmentitemtype[i].Split('-');

                    Oracle.ManagedDataAccess.Client.OracleParameter param4 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param4.ParameterName = "ITEM_TYPE";
                    param4.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param4.Direction = System.Data.ParameterDirection.Input;
                    param4.Value = Installmentdetail[0].ToString();
                    cmdOra.Parameters.Add(param4);

                    Oracle.ManagedDataAccess.Client.OracleParameter param5 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param5.ParameterName = "CASHIER_OFFICE";
                    param5.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param5.Direction = System.Data.ParameterDirection.Input;
                    param5.Value = CashierOfficer;
                    cmdOra.Parameters.Add(param5);

                    Oracle.ManagedDataAccess.Client.OracleParameter param6 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param6.ParameterName = "AKS_TRAN_AMOUNT";
                    param6.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param6.Direction = System.Data.ParameterDirection.Input;
                    // The amount is sent as text in a Varchar2 parameter, exactly as it appeared
                    // after the dash.
                    param6.Value = Installmentdetail[1].ToString();
                    cmdOra.Parameters.Add(param6);



                    // The procedure's id output becomes the value this method returns, which the
                    // caller checks for being greater than zero.
                    Oracle.ManagedDataAccess.Client.OracleParameter param16 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param16.ParameterName = "Id";
                    param16.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Decimal;
                    param16.Direction = System.Data.ParameterDirection.Output;
                    cmdOra.Parameters.Add(param16);

                    cmdOra.ExecuteNonQuery();

                    // The loop stops at the first item that does not return a positive Id, so
                    // that item's result is returned to the caller.
                    result = int.Parse(cmdOra.Parameters["Id"].Value.ToString());
                    if (result <= 0)
                    {
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including a bad item format or a failed call, makes the result 0.
                // Items already saved before the failure remain on the connection.
                result = 0;
            }
            return result;
        }

        /*Method to insert in LMS*/
        public int InsertInstallmentTypeInLMS( int id, string Voucherid,
            string CashierOfficer, string Installmentdetails, string Itemtypes)
        {
            // The same TYPE-AMOUNT comma format as the ERP side applies here. The returned flag is
            // 1 only if every item's @Result was "1".
            string[] Installmentitemtype = Itemtypes.Split(',');
            int result = 0;
            try
            {
                // Uses the appSettings entry AESLFMSDB rather than the connectionStrings entry.
                // The using block closes the connection after the last item.
                using (SqlConnection GETconn = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString()))
                {
                    // One command is reused for every item. The connection opens on the first pass
                    // if it is still closed, and then stays open.
                    SqlCommand GETCMD = GETconn.CreateCommand();     
                    for (int i = 0; i < Installmentitemtype.Length; i++)
                    {
                        GETCMD.CommandType = CommandType.StoredProcedure;
                        GETCMD.CommandText = "LMS.Sp_OnlineTransaction_Inst";
                        if (GETCMD.Connection.State == ConnectionState.Closed)
                        {
                            GETCMD.Connection.Open();
                        }
                        // Clearing the parameters first means each call sends exactly its own six
                        // inputs and one output, instead of gathering duplicates from earlier
                        // passes.
                        GETCMD.Parameters.Clear();
                        SqlParameter param1 = new SqlParameter();
                        param1.ParameterName = "@ID";
                        param1.SqlDbType = SqlDbType.Int;
                        param1.Direction = System.Data.ParameterDirection.Input;
                        param1.Value = id;
                        GETCMD.Parameters.Add(param1);
                        SqlParameter param2 = new SqlParameter();
                        param2.ParameterName = "@Voucherid";
                        param2.SqlDbType = SqlDbType.VarChar;
                        param2.Direction = System.Data.ParameterDirection.Input;
                        param2.Value = Voucherid;
                        GETCMD.Parameters.Add(param2);
                        SqlParameter param3 = new SqlParameter();
                        param3.ParameterName = "@Installment";
                        param3.SqlDbType = SqlDbType.VarChar;
                        param3.Direction = System.Data.ParameterDirection.Input;
                        param3.Value = Installmentdetails;
                        GETCMD.Parameters.Add(param3);
                        string Itemtype = "";
                        string Amount = "";
                        string[] Installmentdetail = Installmentitemtype[i].ToString().Split('-');
                        SqlParameter param4 = new SqlParameter();
                        param4.ParameterName = "@ItemType";
                        param4.SqlDbType = SqlDbType.VarChar;
                        param4.Direction = System.Data.ParameterDirection.Input;
                        param4.Value = Installmentdetail[0].ToString();
                        GETCMD.Parameters.Add(param4);
                        SqlParameter param5 = new SqlParameter();
                        param5.ParameterName = "@CashierOfficer";
                        param5.SqlDbType = SqlDbType.VarChar;
                        param5.Direction = System.Data.ParameterDirection.Input;
                        param5.Value = CashierOfficer;
                        GETCMD.Parameters.Add(param5);
                        SqlParameter param6 = new SqlParameter();
                        param6.ParameterName = "@TransactionAmount";
                        param6.SqlDbType = SqlDbType.VarChar;
                        param6.Direction = System.Data.ParameterDirection.Input;
                        param6.Value = Installmentdetail[1].ToString();
                        GETCMD.Parameters.Add(param6);

                        // @Result is a fixed-length Char(500), so its value comes back padded with
                        // spaces. The Trim before the comparison with "1" depends on this.
                        GETCMD.Parameters.Add("@Result", SqlDbType.Char, 500);
                        GETCMD.Parameters["@Result"].Direction = ParameterDirection.Output;                   
                        GETCMD.ExecuteNonQuery();
                          // The loop stops at the first item whose trimmed result is not "1", and
                          // the method returns 0. Items processed before that point stay saved.
                          string returnvalue = GETCMD.Parameters["@Result"].Value.ToString().Trim();
                            if (returnvalue == "1")
                            {
                                result = 1;
                            }
                            else
                            {
                                result = 0;
                                break;
                            }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, such as an item without a dash or a connection failure, returns
                // 0.
                result = 0;
            }
            return result;
        }
        /*Method to update transaction status in ERP*/
        public string UpdateTransectionStatus(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, DateTime Transactiondate)
        {
            // Sends six status fields for one voucher to PS_UPDATE_TRANSTATUS in the ERP database.
            // It returns "success" if the call completes and "failed" otherwise. Transactiondate
            // is not sent.
            string returnValue = "failed";
            try
            {
                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    // The Open sits inside the outer try, so an open failure reaches the outer
                    // catch, which logs it. A failure of the procedure call reaches the inner
                    // catch, which returns "failed" without logging.
                    con.Open();
                    DateTime oraStartTime = DateTime.Now;
                    System.Data.Objects.ObjectParameter objParameter = new System.Data.Objects.ObjectParameter("Result", typeof(string));
                    bool commitFlag = false;
                    try
                    {
                        sqlQryText = "PS_UPDATE_TRANSTATUS '" + USID + "','" + SDID + "' , '" + VoucherID + "' , '" + PaymentID + "' , '" + PaymentStatus + "' , '" + PaymentSource + "' ";
                        Oracle.ManagedDataAccess.Client.OracleCommand cmdOra = new Oracle.ManagedDataAccess.Client.OracleCommand();
                        // All six inputs are Varchar2 and bind by position in the order USID,
                        // SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource.
                        cmdOra.CommandType = CommandType.StoredProcedure;
                        cmdOra.CommandText = "PS_UPDATE_TRANSTATUS";
                        cmdOra.Connection = con;
                        cmdOra.CommandTimeout = 180;

                        Oracle.ManagedDataAccess.Client.OracleParameter param1 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param1.ParameterName = "USID";
                        param1.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param1.Direction = System.Data.ParameterDirection.Input;
                        param1.Value = USID;
                        cmdOra.Parameters.Add(param1);

                        Oracle.ManagedDataAccess.Client.OracleParameter param2 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param2.ParameterName = "SDID";
                        param2.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param2.Direction = System.Data.ParameterDirection.Input;
                        param2.Value = SDID;
                        cmdOra.Parameters.Add(param2);

                        Oracle.ManagedDataAccess.Client.OracleParameter param3 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param3.ParameterName = "VoucherID";
                        param3.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param3.Direction = System.Data.ParameterDirection.Input;
                        param3.Value = VoucherID;
                        cmdOra.Parameters.Add(param3);

                        Oracle.ManagedDataAccess.Client.OracleParameter param4 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param4.ParameterName = "PaymentID";
                        param4.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param4.Direction = System.Data.ParameterDirection.Input;
                        param4.Value = PaymentID;
                        cmdOra.Parameters.Add(param4);

                        Oracle.ManagedDataAccess.Client.OracleParameter param5 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param5.ParameterName = "PaymentStatus";
                        param5.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param5.Direction = System.Data.ParameterDirection.Input;
                        param5.Value = PaymentStatus;
                        cmdOra.Parameters.Add(param5);

                        Oracle.ManagedDataAccess.Client.OracleParameter param6 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                        param6.ParameterName = "PaymentSource";
                        param6.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                        param6.Direction = System.Data.ParameterDirection.Input;
                        param6.Value = PaymentSource;
                        cmdOra.Parameters.Add(param6);

                        // Whatever ExecuteScalar returns is ignored. "success" means only that the
                        // procedure ran without an exception.
                        object ID = cmdOra.ExecuteScalar();
                        returnValue = "success";
                    }
                    catch (Exception ex)
                    {
                        return "failed";
                    }
                    finally
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception under this class and method name with an empty query text,
                // then returns "failed".
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                return "failed";
            }
            return returnValue;
        }

        #region"Receipt,Student Mapping from Erp,Update Transection"
        /// <summary>
        /// Posts a receipt for the voucher and PSID on a separate thread and returns at once. The
        /// caller never learns whether the post worked, and the outcome is visible only in the log
        /// written by data.
        /// </summary>
        public void UpdateReceiptdata(string VoucherID, string PSID)
        {
            // The lambda captures the two arguments. The new thread is a foreground thread at the
            // lowest priority, so it keeps running after this method returns.
            Thread t1 = new Thread(() => data(VoucherID, PSID))
            {
                Priority = ThreadPriority.Lowest
            };
            t1.Start();
        }

        /// <summary>
        /// Builds a receipt request holding only the voucher id and PSID, then sends it to the
        /// CI_AES_RT_RECEIPT_CI web service. The service response is not examined.
        /// </summary>
        public void data(string VoucherID, string PSID)
        {
            try
            {
                // Apart from the voucher and EMPLID, every text field is set to a single space and
                // CRSE_OFFER_NBR is set to 1.
                Create__CompIntfc__AES_RT_RECEIPT_CITypeShape objRequest = new Create__CompIntfc__AES_RT_RECEIPT_CITypeShape();
                objRequest.AKS_VOUCHERID = new AKS_VOUCHERIDTypeShape { Value = VoucherID };
                objRequest.EMPLID = new EMPLIDTypeShape { Value = PSID };
                objRequest.BUSINESS_UNIT = new BUSINESS_UNITTypeShape { Value = " " };
                objRequest.CASHIER_OFFICE = new CASHIER_OFFICETypeShape { Value = " " };
                objRequest.CRSE_ID = new CRSE_IDTypeShape { Value = " " };
                objRequest.CRSE_OFFER_NBR = new CRSE_OFFER_NBRTypeShape { Value = 1 };
                objRequest.STRM = new STRMTypeShape { Value = " " };
                objRequest.TRANSACTION_ID = new TRANSACTION_IDTypeShape { Value = " " };
                objRequest.BUSINESS_UNIT = new BUSINESS_UNITTypeShape { Value = " " };
                objRequest.STATUS1 = new STATUS1TypeShape { Value = " " };

                CI_AES_RT_RECEIPT_CI objCISrv = new CI_AES_RT_RECEIPT_CI();
                Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape SIResp;
                try
                {
                    // This is the only remote call. Its response is kept in SIResp and then not
                    // inspected.
                    SIResp = objCISrv.CI_AES_RT_RECEIPT_CI_C(objRequest);
                }
                catch (Exception ex)
                {
                    // Service errors are logged under "OutstandingPost_data", because
                    // GetCurrentMethod here names this method. They are not passed on.
                    ExLog.SaveExLog("OutstandingPost_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
            }
            catch (System.ServiceModel.FaultException)
            {
            }
        }

        /// <summary>
        /// Maps each row returned by [SF].[GetStudentSFID] for this USID and SDID into a
        /// StudentMapping. An empty result gives an empty list, and any failure gives null after
        /// logging.
        /// </summary>
        public List<StudentMapping> getstudentampping(string usid, string sdid)
        {
            try
            {
                // The command text is stored in the shared field, so the catch block can log
                // exactly what was sent.
                sqlQryText = "[SF].[GetStudentSFID]'" + SqlText(usid) + "' , '" + SqlText(sdid) + "' ";

                object oracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                DataTable dt = (DataTable)oracleResult;
                // The columns USID, SDID, SFLeadId, SFAccountId and SFOpportunityId must all be
                // present. A missing column throws, and the method then returns null. NULL cells
                // become empty strings through DBNull's ToString.
                List<StudentMapping> stud = dt.Rows.Cast<DataRow>().Select(row => new StudentMapping()
                {
                    USID = row["USID"].ToString(),
                    SDID = row["SDID"].ToString(),
                    SFLeadID = row["SFLeadId"].ToString(),
                    SFAccountID = row["SFAccountId"].ToString(),
                    SFOpprotunityID = row["SFOpportunityId"].ToString()
                }).ToList();
                return stud;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return null;
            }
        }

        /// <summary>
        /// Returns the AKS_TRAN_AMOUNT text for one voucher from SYSADM.PS_AKS_ONLINETRANS. The
        /// value comes back exactly as the factory's executeOracle helper returns it.
        /// </summary>
        public string GetAmount(string Voucherid)
        {
            string amount = string.Empty;
            try
            {
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    // The query goes through ApiSqlFactory on the OrcaleDB connection name. The
                    // voucher id is quoted after SqlText.
                    string sqlQuery = "select AKS_TRAN_AMOUNT from SYSADM.PS_AKS_ONLINETRANS where AKS_VOUCHERID='" + SqlText(Voucherid) + "'";
                    ApiSqlFactory objsql = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB);
                    string result = objsql.executeOracle(sqlQuery);
                    amount = result;
                }
                return amount;
            }
            catch (Exception ex)
            {
                // On failure the log receives the shared sqlQryText field as it stands, then the
                // method returns null.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return null;
            }
        }

        /// <summary>
        /// Reads the AES_FLAG of the first row returned for a voucher by
        /// PS_AKS_GetPS_AES_MASTER_STUP. UpdateTransStatus_OutsatndingPaytm posts a receipt only
        /// when this returns "Y".
        /// </summary>
        public string GetmasterSetup(string Voucherid)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                using (OracleConnection oraCon = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oraCon.Open();
                    OracleCommand cmdOra = oraCon.CreateCommand();
                    OracleDataAdapter oraAdp = new OracleDataAdapter();
                    sqlQryText = "PS_AKS_GetPS_AES_MASTER_STUP";
                    cmdOra.CommandText = sqlQryText;
                    cmdOra.CommandType = CommandType.StoredProcedure;
                    // The voucher id is bound as a Varchar2 input of size 30, followed by the
                    // P_RESULT REF CURSOR. Both are bound by position in that order.
                    Oracle.ManagedDataAccess.Client.OracleParameter param14 = new Oracle.ManagedDataAccess.Client.OracleParameter("Voucherid", Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2, 30, Voucherid, ParameterDirection.Input);
                    Oracle.ManagedDataAccess.Client.OracleParameter param15 = new Oracle.ManagedDataAccess.Client.OracleParameter("P_RESULT", Oracle.ManagedDataAccess.Client.OracleDbType.RefCursor, ParameterDirection.Output);
                    cmdOra.Parameters.Add(param14);
                    cmdOra.Parameters.Add(param15);
                    oraAdp = new OracleDataAdapter(cmdOra);
                    oraAdp.Fill(ds);                    
                    // An empty cursor makes Rows[0] throw, so "no master setup row" ends in the
                    // catch block.
                    return ds.Tables[0].Rows[0]["AES_FLAG"].ToString();
                }
            }
            catch (System.Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // Every failure, including a missing row or column, returns "F". Because "F" is
                // not "Y", receipt posting is skipped.
                return "F";
            }

        }

        #endregion


        #region Token/IPAdress WhiteListing

        /// <summary>
        /// Asks the database whether this token or IP is allowed and returns its answer. When there
        /// is no usable answer, access is refused.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            try
            {
                   sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + SqlText(accessToken) + "','" + SqlText(accessIp) + "'";
                 
                object oracleResult = (new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB)).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // The scalar is unboxed straight to bool, so the procedure must return a bit. A
                // NULL, a missing row or an integer result throws here, and the catch returns
                // false.
                return (bool)oracleResult;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // Errors are logged with the command text, and false is returned, so the caller
                // treats the token or IP as not allowed.
                return false;
            }
        }



        #endregion

        /// <summary>
        ///  AES WEB API Mobile Paytm
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="FirstName"></param>
        /// <param name="LastName"></param>
        /// <param name="Email"></param>
        /// <param name="VoucherID"></param>
        /// <param name="TransactionAmount"></param>
        /// <param name="centerid"></param>
        /// <param name="CourseName"></param>
        /// <param name="PaymentSource"></param>
        /// <param name="regno"></param>
        /// <param name="usid"></param>
        /// <param name="Installment_Detail"></param> 
        /// <param name="PSEMPID"></param>
        /// <param name="STRM"></param>
        /// <param name="Courseid"></param>
        /// <param name="CashierOfficer"></param>
        /// <param name="Installment_Types"></param>
        /// <returns></returns>
        public string SaveTransactionNewonlinePaytm(string UserID, string FirstName, string LastName, string Email,
            string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno,
            string usid, string Installment_Detail, string PSEMPID, string STRM, string Courseid = "", string CashierOfficer = "",
           string Installment_Types = "")
        {
            // Saves an online payment inside one Oracle transaction and commits only when the save
            // reports code 1. It returns "success", "error" or an exception message.
            int result = 0;
            try
            {
                // Only the empty string is replaced with "." before sending. A null LastName is
                // passed on unchanged.
                if (LastName == "")
                {
                    LastName = ".";
                }
                // This method owns the connection. It opens it here, and the using block closes it
                // after Commit or Rollback.
                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    DateTime oraStartTime = DateTime.Now;
                    bool commitFlag = false;
                    // ODP.NET runs commands on a connection within that connection's open local
                    // transaction. The header and installment commands executed by the overload
                    // below therefore commit or roll back together here.
                    using (Oracle.ManagedDataAccess.Client.OracleTransaction objTran = con.BeginTransaction())
                    {
                        try
                        {
                            // Passes Installment_Types, CashierOfficer and Courseid into the
                            // callee's ItemType, Cashierofficer and Courseid slots. Passing con
                            // selects the overload that reuses this open connection and does not
                            // close it.
                            int outputval = SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName,
                                PaymentSource, regno, usid, Installment_Detail, PSEMPID, STRM, Installment_Types, CashierOfficer, Courseid, con);
                            // Code 1 means the header and every installment were saved. Any other
                            // code rolls back and returns "error".
                            if (outputval == 1)
                            {
                                string Result = "Result";
                                int strStudentId = 1;

                                if (strStudentId > 0)
                                {
                                    System.Data.Objects.ObjectParameter objParameter = new System.Data.Objects.ObjectParameter("Result", typeof(string));
                                   

                                    {
                                        int result1 = 1;
                                        if (result1 > 0)
                                        {
                                            // Reached whenever the overload reports 1, because the
                                            // checks in between compare constants that are always
                                            // positive.
                                            objTran.Commit();                                          
                                            return "success";
                                        }
                                        else
                                        {                                            
                                            objTran.Rollback();
                                            return "error";
                                        }
                                    }

                                }
                                else
                                {                                   
                                    objTran.Rollback();
                                    ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", (VoucherID + "-" + PSEMPID), strStudentId.ToString(), "");
                                    return "error";
                                }
                            }
                            else
                            {                              
                                // A result of 2 from the overload, for example from a failed
                                // installment item, undoes the header row as well before returning
                                // "error".
                                objTran.Rollback();
                                return "error";
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            
                            // An exception from the overload or from Commit rolls the transaction
                            // back. It is then logged with its inner exception, and the method
                            // returns the message text, which callers must tell apart from
                            // "success" and "error".
                            if (commitFlag == false)
                                objTran.Rollback();
                            ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", (VoucherID + "-" + PSEMPID), ex.Message + " " + ex.InnerException, "");
                            return ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised outside the transaction block, such as a missing ErpConnetion
                // key or a failed Open, come back as their message.
                return ex.Message;
            }
        }

        /// <summary>
        ///  SaveOnlinetransactionWebnewERP
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="FirstName"></param>
        /// <param name="LastName"></param>
        /// <param name="Email"></param>
        /// <param name="VoucherID"></param>
        /// <param name="TransactionAmount"></param>
        /// <param name="CenterCode"></param>
        /// <param name="CourseName"></param>
        /// <param name="Source"></param>
        /// <param name="regno"></param>
        /// <param name="USID"></param>
        /// <param name="Installmentdetail"></param>
        /// <param name="PSID"></param>
        /// <param name="Term"></param>
        /// <param name="ItemType"></param>
        /// <param name="Cashierofficer"></param>
        /// <param name="Courseid"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public int SaveOnlinetransactionWebnewERP(string UserID, string FirstName, string LastName, string Email,
        string VoucherID, string TransactionAmount, string CenterCode, string CourseName, string Source, string regno, string USID,
        string Installmentdetail, string PSID, string Term, string ItemType, string Cashierofficer, string Courseid, Oracle.ManagedDataAccess.Client.OracleConnection con)
        {            
            // Same procedure calls and result codes as the seventeen-argument overload. This one,
            // however, uses the caller's already-open connection, which it never opens or closes,
            // and its request text also includes USID.
            StringBuilder sb = new StringBuilder();
            sb.Append(UserID + ' ');
            sb.Append(FirstName + ' ');
            sb.Append(LastName + ' ');
            sb.Append(Email + ' ');
            sb.Append(VoucherID + ' ');
            sb.Append(TransactionAmount + ' ');
            sb.Append(CenterCode + ' ');
            sb.Append(CourseName + ' ');
            sb.Append(Source + ' ');
            sb.Append(regno + ' ');
            sb.Append(USID + ' ');
            sb.Append(Installmentdetail + ' ');
            sb.Append(PSID + ' ');
            sb.Append(Term + ' ');
            sb.Append(ItemType + ' ');
            sb.Append(Cashierofficer + ' ');
            sb.Append(Courseid + ' ');

            string Requestdata = sb.ToString();

            string oraQuery = "PS_USP_SAVE_ONLINETRANWEBNEW";
            // An API log entry is written before the procedure runs, on every call and not only on
            // failure. The entry is keyed by voucher and PSID and carries the procedure name and
            // the request text.
            ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "IxriDorSOAP", (VoucherID + "-" + PSID), oraQuery + "-" + Requestdata, "");
            try
            {
                Oracle.ManagedDataAccess.Client.OracleCommand cmdOra = new Oracle.ManagedDataAccess.Client.OracleCommand();
                cmdOra.CommandType = CommandType.StoredProcedure;
                cmdOra.CommandText = oraQuery;
                // Assigning the caller's connection is enough for this command to join the
                // transaction that SaveTransactionNewonlinePaytm began.
                cmdOra.Connection = con;
                cmdOra.CommandTimeout = 180;


                // Binding is positional, as in the other overload. These sixteen parameters must
                // keep the order of PS_USP_SAVE_ONLINETRANWEBNEW.
                Oracle.ManagedDataAccess.Client.OracleParameter param1 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param1.ParameterName = "UserID";
                param1.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param1.Direction = System.Data.ParameterDirection.Input;
                param1.Value = UserID;
                cmdOra.Parameters.Add(param1);

                Oracle.ManagedDataAccess.Client.OracleParameter param2 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param2.ParameterName = "FirstName";
                param2.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param2.Direction = System.Data.ParameterDirection.Input;
                param2.Value = FirstName;
                cmdOra.Parameters.Add(param2);

                Oracle.ManagedDataAccess.Client.OracleParameter param3 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param3.ParameterName = "LastName";
                param3.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param3.Direction = System.Data.ParameterDirection.Input;
                param3.Value = LastName;
                cmdOra.Parameters.Add(param3);

                Oracle.ManagedDataAccess.Client.OracleParameter param4 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param4.ParameterName = "Email";
                param4.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param4.Direction = System.Data.ParameterDirection.Input;
                param4.Value = Email;
                cmdOra.Parameters.Add(param4);

                Oracle.ManagedDataAccess.Client.OracleParameter param5 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param5.ParameterName = "VoucherID";
                param5.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param5.Direction = System.Data.ParameterDirection.Input;
                param5.Value = VoucherID;
                cmdOra.Parameters.Add(param5);

                Oracle.ManagedDataAccess.Client.OracleParameter param6 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param6.ParameterName = "TransactionAmount";
                param6.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param6.Direction = System.Data.ParameterDirection.Input;
                param6.Value = TransactionAmount;
                cmdOra.Parameters.Add(param6);

                Oracle.ManagedDataAccess.Client.OracleParameter param7 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param7.ParameterName = "Centerid";
                param7.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param7.Direction = System.Data.ParameterDirection.Input;
                param7.Value = CenterCode;
                cmdOra.Parameters.Add(param7);

                Oracle.ManagedDataAccess.Client.OracleParameter param8 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param8.ParameterName = "CourseName";
                param8.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param8.Direction = System.Data.ParameterDirection.Input;
                param8.Value = CourseName;
                cmdOra.Parameters.Add(param8);

                Oracle.ManagedDataAccess.Client.OracleParameter param9 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param9.ParameterName = "Source";
                param9.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param9.Direction = System.Data.ParameterDirection.Input;
                param9.Value = Source;
                cmdOra.Parameters.Add(param9);

                Oracle.ManagedDataAccess.Client.OracleParameter param10 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param10.ParameterName = "regno";
                param10.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param10.Direction = System.Data.ParameterDirection.Input;
                param10.Value = regno;
                cmdOra.Parameters.Add(param10);

                Oracle.ManagedDataAccess.Client.OracleParameter param11 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param11.ParameterName = "usid";
                param11.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param11.Direction = System.Data.ParameterDirection.Input;
                param11.Value = USID;
                cmdOra.Parameters.Add(param11);

                Oracle.ManagedDataAccess.Client.OracleParameter param12 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param12.ParameterName = "Installmentdetail";
                param12.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param12.Direction = System.Data.ParameterDirection.Input;
                param12.Value = Installmentdetail;
                cmdOra.Parameters.Add(param12);

                Oracle.ManagedDataAccess.Client.OracleParameter param13 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param13.ParameterName = "psempid";
                param13.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param13.Direction = System.Data.ParameterDirection.Input;
                param13.Value = PSID;
                cmdOra.Parameters.Add(param13);

                Oracle.ManagedDataAccess.Client.OracleParameter param14 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param14.ParameterName = "strm";
                param14.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param14.Direction = System.Data.ParameterDirection.Input;
                param14.Value = Term;
                cmdOra.Parameters.Add(param14);

                Oracle.ManagedDataAccess.Client.OracleParameter param15 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param15.ParameterName = "CourseId";
                param15.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                param15.Direction = System.Data.ParameterDirection.Input;
                param15.Value = Courseid;
                cmdOra.Parameters.Add(param15);

                Oracle.ManagedDataAccess.Client.OracleParameter param16 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                param16.ParameterName = "Id";
                param16.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Decimal;
                param16.Direction = System.Data.ParameterDirection.Output;
                cmdOra.Parameters.Add(param16);

                cmdOra.ExecuteNonQuery();

                // The output id is parsed from its text form. A non-integer value throws, and the
                // catch returns 2.
                int id = int.Parse(cmdOra.Parameters["Id"].Value.ToString());
                int result = 2;
                // A positive id leads to the installment rows. A zero or negative id returns 2
                // without inserting any installments. For example, id 57 with all items saved
                // returns 1.
                if (id > 0)
                {
                    int itemInl = InsertInstallmentTypeInERP(con, id, VoucherID, Cashierofficer, Installmentdetail, ItemType);
                    if (itemInl > 0)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 2;
                    }
                }
                else
                {
                    result = 2;
                }
                return result;


            }
            catch (System.Exception ex)
            {                
                // Exceptions return 2 without logging. The caller's transaction then rolls
                // everything back.
                return 2;
            }
            finally
            {               
            }




        }

        /// <summary>
        /// UpdateTransStatus_OutsatndingPaytm
        /// </summary>
        /// <param name="USID"></param>
        /// <param name="SDID"></param>
        /// <param name="VoucherID"></param>
        /// <param name="PaymentID"></param>
        /// <param name="PaymentStatus"></param>
        /// <param name="PaymentSource"></param>
        /// <param name="PSID"></param>
        /// <returns></returns>
        public string UpdateTransStatus_OutsatndingPaytm(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {
            // Records the payment status in the ERP database, then posts a receipt when payment
            // succeeded and the voucher's master flag is "Y". It returns "Success" when the
            // receipt post was started, otherwise what UpdateTransStatus_Out returned, and
            // "Failed" when that call fails.
            string returnValue = "Fail";
            try
            {
                // UpdateTransStatus_Out returns either the PSID produced by the ERP procedure or
                // the word "Failed".
                returnValue = UpdateTransStatus_Out(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource, PSID);
                // On success the returned PSID replaces the argument, so everything that follows
                // uses the ERP's value.
                if (returnValue != "Failed")
                { PSID = returnValue; }
                // The status test ignores case and accepts three values: "settlement in process",
                // "money settled" and "success". "Failed" or an empty PSID short-circuits first,
                // so ToLower never runs in those cases. GetmasterSetup is called only when the
                // earlier conditions hold.
                if (returnValue != "Failed" && PSID != "" && (PaymentStatus.ToLower() == "settlement in process" || PaymentStatus.ToLower() == "money settled" || PaymentStatus.ToLower() == "success") && GetmasterSetup(VoucherID) == "Y")
                {
                    // Only an eleven-character PSID leads to a receipt post. For example, an
                    // eleven-digit PSID with status "SUCCESS" and flag "Y" returns "Success",
                    // while status "pending" returns that PSID itself.
                    if (PSID.Length == 11)
                    {
                        // Starts the background post and returns without waiting. "Success" means
                        // the post was started, not that it finished.
                        UpdateReceiptdata(VoucherID, PSID);
                        returnValue = "Success";
                    }
                }
            }
            catch (Exception ex)
            {
                // Appends the inner exception's text to whatever value was held when the exception
                // occurred, then logs it. Convert.ToString turns a missing inner exception into an
                // empty string.
                returnValue += Convert.ToString(ex.InnerException);
                ExLog.SaveExLog("OutstandingPost_" + MethodBase.GetCurrentMethod().Name, ex, "");

            }
            return returnValue;
        }               

        /// <summary>
        /// UpdateTransStatus_Out
        /// </summary>
        /// <param name="USID"></param>
        /// <param name="SDID"></param>
        /// <param name="VoucherID"></param>
        /// <param name="PaymentID"></param>
        /// <param name="PaymentStatus"></param>
        /// <param name="PaymentSource"></param>
        /// <param name="PSID"></param>
        /// <returns></returns>
        public string UpdateTransStatus_Out(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {           
            // Sends the voucher, payment source, transaction id and payment status to
            // PS_AKS_UPDATE_TRANS_MOB. It returns the PSID the procedure writes when the id output
            // is positive, and "Failed" otherwise.
            try
            {
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    OracleCommand cmdOra = new OracleCommand();
                    cmdOra.CommandType = CommandType.StoredProcedure;
                    cmdOra.CommandText = "PS_AKS_UPDATE_TRANS_MOB";
                    cmdOra.Connection = con;
                    cmdOra.CommandTimeout = 180;
                    cmdOra.Connection.Open();
                    // Binding is positional, in the order VoucherID, Source, TransactionId,
                    // PaymentStatus, then the Id and PSID outputs. This order must match the
                    // procedure's parameters.
                    Oracle.ManagedDataAccess.Client.OracleParameter param5 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param5.ParameterName = "VoucherID";
                    param5.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param5.Direction = System.Data.ParameterDirection.Input;
                    param5.Value = VoucherID;
                    cmdOra.Parameters.Add(param5);

                    Oracle.ManagedDataAccess.Client.OracleParameter param6 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param6.ParameterName = "Source";
                    param6.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param6.Direction = System.Data.ParameterDirection.Input;
                    param6.Value = PaymentSource;
                    cmdOra.Parameters.Add(param6);

                    Oracle.ManagedDataAccess.Client.OracleParameter param7 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param7.ParameterName = "TransactionId";
                    param7.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param7.Direction = System.Data.ParameterDirection.Input;
                    param7.Value = PaymentID;
                    cmdOra.Parameters.Add(param7);

                    Oracle.ManagedDataAccess.Client.OracleParameter param8 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param8.ParameterName = "PaymentStatus";
                    param8.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    param8.Direction = System.Data.ParameterDirection.Input;
                    param8.Value = PaymentStatus;
                    cmdOra.Parameters.Add(param8);

                    Oracle.ManagedDataAccess.Client.OracleParameter param9 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param9.ParameterName = "Id";
                    param9.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Decimal;
                    param9.Direction = System.Data.ParameterDirection.Output;
                    cmdOra.Parameters.Add(param9);                           

                    Oracle.ManagedDataAccess.Client.OracleParameter param11 = new Oracle.ManagedDataAccess.Client.OracleParameter();
                    param11.ParameterName = "PSID";
                    param11.OracleDbType = Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2;
                    // The PSID output is given a size of 11, which limits how much of the returned
                    // text arrives. The caller's receipt check also expects exactly eleven
                    // characters.
                    param11.Size = 11;
                    param11.Direction = System.Data.ParameterDirection.Output;
                    cmdOra.Parameters.Add(param11);

                    cmdOra.ExecuteNonQuery();

                    // Id is parsed from its text form. A non-integer value throws, is logged, and
                    // gives "Failed".
                    int id = int.Parse(cmdOra.Parameters["Id"].Value.ToString());                    
                    PSID = cmdOra.Parameters["PSID"].Value.ToString();

                    // A zero or negative id means the update was not recorded. The PSID output is
                    // ignored in that case.
                    if (id > 0)
                    {
                        return PSID;
                    }
                    else
                    {
                        return "Failed";
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog("OutstandingPost_" + MethodBase.GetCurrentMethod().Name, ex, "");
                return "Failed";
            }
        }

        /// <summary>
        /// GetoutstandingdatafromERP
        /// </summary>
        /// <param name="PSID"></param>
        /// <returns></returns>
        public DataTable GetoutstandingfromERPMob(string PSID)
        {
            // Same flow as GetoutstandingdatafromERPSoap, but it calls
            // PS_AES_FEE_OUTSTAND_PSID_MOB and keeps the connection open until Fill has finished.
            // The request text used for the error log is just the PSID.
            StringBuilder sb = new StringBuilder();
            sb.Append(PSID);
            string Requestdata = sb.ToString();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                OracleDataAdapter oraAdp = new OracleDataAdapter();
                using (OracleConnection oraCon = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    oraCon.Open();
                    OracleCommand cmdOra = oraCon.CreateCommand();
                    string oraQuery = "PS_AES_FEE_OUTSTAND_PSID_MOB";
                    cmdOra.CommandText = oraQuery;
                    cmdOra.CommandType = CommandType.StoredProcedure;
                    // PSID is a Varchar2 input of size 20, followed by the P_RESULT REF CURSOR.
                    // Both are bound by position.
                    Oracle.ManagedDataAccess.Client.OracleParameter param14 = new Oracle.ManagedDataAccess.Client.OracleParameter("PSID", Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    Oracle.ManagedDataAccess.Client.OracleParameter param15 = new Oracle.ManagedDataAccess.Client.OracleParameter("P_RESULT", Oracle.ManagedDataAccess.Client.OracleDbType.RefCursor, ParameterDirection.Output);
                    cmdOra.Parameters.Add(param14);
                    cmdOra.Parameters.Add(param15);
                    oraAdp = new OracleDataAdapter(cmdOra);
                    // The cursor's rows fill the first table of the DataSet, and that table
                    // becomes the result.
                    oraAdp.Fill(ds);
                    dt = ds.Tables[0];                        
                }
            }
            catch (Exception ex)
            {
                // For a SoapException, the logged response is the XML inside its Detail element;
                // for any other exception it is the message.
                SoapException soapEx = ex as SoapException;
                string Responsedata = soapEx != null ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertAPILog("GetoutstandingfromERPMob", "Paytm", Requestdata, Responsedata, "");
            }
            // On failure this returns an empty table after logging the error, as the non-mobile
            // version does.
            return dt;
        }


        /// <summary>
        /// Stores one PSID generation request in staging through USP_InsertPSIDGenerationRequest.
        /// The values are passed as parameters, so no quoting is involved.
        /// </summary>
        public void InsertPSIDRequestToStaging(string jsonRequest,string opportunityId, string rollNo, string usid, string batchId)
        {
            // Reads the connectionStrings entry AESLFMSDB. This code and the methods that follow
            // use that entry rather than the appSettings entry of the same name.
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_InsertPSIDGenerationRequest]", objConn);
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    // AddWithValue infers each SQL type from the .NET value. A null argument is
                    // not converted to DBNull.Value, so SqlClient treats that parameter as not
                    // supplied.
                    objCmd.Parameters.AddWithValue("@request", jsonRequest);
                    objCmd.Parameters.AddWithValue("@recordId", opportunityId);
                    objCmd.Parameters.AddWithValue("@rollNo", rollNo);
                    objCmd.Parameters.AddWithValue("@usid", usid);
                    objCmd.Parameters.AddWithValue("@batchId", batchId);

                    objConn.Open();
                    objCmd.ExecuteNonQuery();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are not swallowed. The exception is thrown again with "throw ex", which
                // starts its stack trace at this method.
                throw ex;
            }
        }

        /// <summary>
        /// Writes the outcome of a PSID request, including the ERP response, the callback flags and
        /// the SF request and response, onto the staging row found by batchId and recordId.
        /// </summary>
        public void UpdateStatusInStaging(string erpResponse, string SFresponse, string batchId, string recordId, string generatedPSID, int psidstatus,string response, bool callbackapiispicked, int callbackapistatus,string SFRequest)
        {
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand();
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.CommandText = "[IxriDor].[USP_UpdateStatusForPSIDStaging]";
                    // Only @psid turns null into DBNull.Value, so a request with no PSID yet can
                    // be stored as NULL. The other string arguments are passed as they are.
                    objCmd.Parameters.AddWithValue("@psid", generatedPSID == null ? DBNull.Value : (object)generatedPSID);
                    objCmd.Parameters.AddWithValue("@psidstatus", psidstatus);
                    objCmd.Parameters.AddWithValue("@response", response);
                    objCmd.Parameters.AddWithValue("@erpresponse", erpResponse);
                    objCmd.Parameters.AddWithValue("@callbackapiispicked", callbackapiispicked);
                    objCmd.Parameters.AddWithValue("@callbackapistatus", callbackapistatus);
                    objCmd.Parameters.AddWithValue("@sfresponse", SFresponse);
                    objCmd.Parameters.AddWithValue("@batchId", batchId);
                    objCmd.Parameters.AddWithValue("@recordId", recordId);
                    objCmd.Parameters.AddWithValue("@SFRequest", SFRequest);

                    objConn.Open();
                    objCmd.ExecuteNonQuery();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures reach the caller through "throw ex".
                throw ex;
            }
        }

        /// <summary>
        /// Returns the stored post-order request text for one staged record. A database NULL comes
        /// back as an empty string.
        /// </summary>
        public string GetPostOrderRequestFromStaging(string batchId, string recordId)
        {
                string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            string response = string.Empty;
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_GetPostOrderRequestFromStaging]", objConn);
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.Parameters.AddWithValue("@batchId", batchId);
                    objCmd.Parameters.AddWithValue("@recordId", recordId);
                    objConn.Open();
                    // If the procedure returns no row, ExecuteScalar yields null and ToString
                    // throws. That exception is then thrown again to the caller.
                    response= objCmd.ExecuteScalar().ToString();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }
        public void InsertPSIDRequestToStagingErrorLog(string jsonRequest, string ErrorResponse, string MethodName, string recordId, string rollNo, string usid, string batchId)
        {
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_InsertPSIDGenerationErrorLog]", objConn);
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.Parameters.AddWithValue("@request", jsonRequest);
                    // ErrorResponse is stored as the ERP response of the failed attempt, next to
                    // the request and the name of the method that failed.
                    objCmd.Parameters.AddWithValue("@ErpResponse", ErrorResponse);
                    objCmd.Parameters.AddWithValue("@MethodName", MethodName);
                    objCmd.Parameters.AddWithValue("@recordId", recordId);
                    objCmd.Parameters.AddWithValue("@rollNo", rollNo);
                    objCmd.Parameters.AddWithValue("@usid", usid);
                    objCmd.Parameters.AddWithValue("@batchId", batchId);
                    objConn.Open();
                    objCmd.ExecuteNonQuery();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates only the callback fields (picked flag, status and SF response) of the staging
        /// row found by batchId and recordId. The PSID and ERP fields are left to
        /// UpdateStatusInStaging.
        /// </summary>
        public void UpdateStatusInSFCallBackAPIStaging(string SFresponse, string batchId, string recordId, bool callbackapiispicked, int callbackapistatus)
        {
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand();
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.CommandText = "[IxriDor].[USP_UpdateStatusInSFCallBackAPIStaging]";
                    objCmd.Parameters.AddWithValue("@callbackapiispicked", callbackapiispicked);
                    objCmd.Parameters.AddWithValue("@callbackapistatus", callbackapistatus);
                    objCmd.Parameters.AddWithValue("@sfresponse", SFresponse);
                    objCmd.Parameters.AddWithValue("@batchId", batchId);
                    objCmd.Parameters.AddWithValue("@recordId", recordId);
                   
                    objConn.Open();
                    objCmd.ExecuteNonQuery();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the stored SF request text for a callback row, identified by batchId and
        /// recordId.
        /// </summary>
        public string GetSFRequestForCallBackAPIStaging(string batchId, string recordId)
        {
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            string response = string.Empty;
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_GetSFRequestCallBackAPIStaging]", objConn);
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.Parameters.AddWithValue("@batchId", batchId);
                    objCmd.Parameters.AddWithValue("@recordId", recordId);
                    objConn.Open();
                    // A missing row makes ExecuteScalar return null, so ToString throws and the
                    // exception is thrown again. A NULL value becomes an empty string.
                    response = objCmd.ExecuteScalar().ToString();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return response;
        }


        /// <summary>
        /// Links a prospect and activity to a student record in the LMS database and returns the
        /// student id the procedure yields, as text.
        /// </summary>
        public string MapLSQSDIDToLMS(string LSQProspectId, string LSQActivityID, string VoucherId, string mobile, string rollNo="")
        {
            string connection = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            string strStudentId= string.Empty;
            try
            {
                using (SqlConnection objConn = new SqlConnection(connection))
                {
                    SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_MapLSQSDIDToLMS]", objConn);
                    objCmd.Connection = objConn;
                    objCmd.CommandType = CommandType.StoredProcedure;
                    objCmd.Parameters.AddWithValue("@LSQProspectId", LSQProspectId);
                    objCmd.Parameters.AddWithValue("@LSQActivityID", LSQActivityID);
                    // An empty or null voucher id, like an empty or omitted roll number, is sent
                    // as DBNull.Value, so the procedure receives NULL rather than ''.
                    objCmd.Parameters.AddWithValue("@VoucherId", !string.IsNullOrEmpty(VoucherId) ? (object)VoucherId : DBNull.Value);
                    objCmd.Parameters.AddWithValue("@Mobile", mobile);
                    objCmd.Parameters.AddWithValue("@RollNo", !string.IsNullOrEmpty(rollNo) ? (object)rollNo : DBNull.Value);
                    objConn.Open();
                    // The first column of the first row becomes the result. No row at all makes
                    // ToString throw, and the exception then reaches the caller.
                    strStudentId = objCmd.ExecuteScalar().ToString();
                    objConn.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strStudentId;
        }

        /// <summary>One row per call made for a staged PSID request: what was sent, what came back.</summary>
        public void InsertPSIDRequestResponse(string requestId, string apiKey, string request, string response, string message, string responseCode,
            IEnumerable<HttpCookie> cookies, string recordId, string batchId, string psid = "")
        {
            // Joins the cookies as name=value pairs separated by semicolons, so cookies a=1 and
            // b=2 become "a=1;b=2". A null collection becomes an empty string.
            string cookieText = cookies == null ? "" : string.Join(";", cookies.Select(c => c.Name + "=" + c.Value));
            // There is no try/catch here, so any configuration or database error goes to the
            // caller. The using block still closes the connection.
            using (SqlConnection objConn = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
            {
                SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_InsertPSIDRequestResponse]", objConn) { CommandType = CommandType.StoredProcedure };
                // Every nullable text argument except apiKey is mapped to DBNull.Value when null,
                // so those columns store NULL rather than causing a missing-parameter error.
                objCmd.Parameters.AddWithValue("@requestId", (object)requestId ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@apiKey", apiKey);
                objCmd.Parameters.AddWithValue("@request", (object)request ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@response", (object)response ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@message", (object)message ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@responseCode", (object)responseCode ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@cookies", cookieText);
                objCmd.Parameters.AddWithValue("@recordId", (object)recordId ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@batchId", (object)batchId ?? DBNull.Value);
                objCmd.Parameters.AddWithValue("@psid", (object)psid ?? DBNull.Value);
                objConn.Open();
                objCmd.ExecuteNonQuery();
            }
        }

        /// <summary>True when a PSID result is already recorded for this CME user id.</summary>
        public bool Check_PSIDHTTPRIAGetResult(PSIDHTTPRIAGetResult result)
        {
            // Sends both CME_USE_ID and CREATED_DATE to the check procedure. A null result
            // argument throws before any database call.
            using (SqlConnection objConn = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
            {
                SqlCommand objCmd = new SqlCommand("[IxriDor].[USP_Check_PSIDHTTPRIAGetResult]", objConn) { CommandType = CommandType.StoredProcedure };
                objCmd.Parameters.AddWithValue("@CME_USE_ID", result.CME_USE_ID);
                objCmd.Parameters.AddWithValue("@CREATED_DATE", result.CREATED_DATE);
                objConn.Open();
                object found = objCmd.ExecuteScalar();
                // A missing row or a NULL scalar gives false. Otherwise the value is converted to
                // an int, so a count of 3 gives true and 0 gives false.
                return found != null && found != DBNull.Value && Convert.ToInt32(found) > 0;
            }
        }

    }
    }
