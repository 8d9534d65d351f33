/*
 * Runs one or two database routines per method to read or update student, course, fee, password
 * and schedule data, and catches exceptions from that work so that callers get a default value
 * instead of an exception. Most methods open an Oracle connection from the ErpConnetion app
 * setting, add input parameters plus a P_RESULT ref cursor output, and let an adapter fill a
 * DataSet. The other methods call SQL Server, either as text built with QuoteSafe and run through
 * ApiSqlFactory, or as stored procedures on the AESLFMSDB connection string. All but
 * GetErpCourseClass assign the shared sqlQryText field before running and pass it to
 * ExLog.SaveExLog on failure, so the log holds whatever text was last assigned on the failing
 * path. Results reach callers as DataTables, JSON strings, a string list or
 * "True"/"False"/"Failed" strings.
 */
using IxriDor.App_Code;
using IxriDor.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Web.Configuration;
namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
    {
        /// <summary>
        /// Doubles every single quote so that a value can sit inside a single-quoted SQL literal,
        /// e.g. a'b becomes a''b. Null comes back as null, and string concatenation then turns it
        /// into an empty literal ''.
        /// </summary>
        private static string QuoteSafe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs PS_AES_INST_KEL with course, term and business unit and returns the first table
        /// filled from its cursor. On any caught failure it returns an empty DataTable.
        /// </summary>
        public DataTable GetInstallmentData(string CourseId, string TermId, string BU)
        { 
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed"; 
            try
            { 
                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                // A missing ErpConnetion setting makes the indexer return null, and ToString then
                // throws, so the failure lands in the catch like any database error.
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open();
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AES_INST_KEL";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    // ODP.NET binds parameters by position unless BindByName is set, so the Add
                    // order below must match the procedure's parameter order; the names only label
                    // them.
                    OracleParameter opNamePSID = new OracleParameter("Crseid", OracleDbType.Varchar2, 20, CourseId, ParameterDirection.Input);
                    OracleParameter opTxnDate = new OracleParameter("Term", OracleDbType.Varchar2, 20, TermId, ParameterDirection.Input);
                    OracleParameter opPMTType = new OracleParameter("BUSINESSUNIT", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter opQueryName = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opNamePSID);
                    comm.Parameters.Add(opTxnDate);
                    comm.Parameters.Add(opPMTType);
                    comm.Parameters.Add(opQueryName);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    // Fill runs the procedure and reads the ref cursor into a new table. Tables[0]
                    // throws if no table came back, and the catch then leaves dt empty.
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    Result = "Success";
                }
            }
            catch (Exception ex)
            {
                Result = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            } 
            // Runs after the try/catch, so an API log entry is written on both paths with
            // "Success" or "Failed: " plus the exception message, even though the caller only sees
            // the table.
            ExLog.InsertAPILog("WebSiteOrderHistory","Mitevik", "DBInsert", Result, "");
            return dt;
        }

        /// <summary>
        /// Calls the SQL Server procedure as a text batch without EXEC, which SQL Server accepts
        /// only when the procedure name is the first statement of the batch. The two arguments are
        /// passed positionally as quoted literals, and a failure is logged and gives an empty
        /// DataTable.
        /// </summary>
        public DataTable GetTransactionId(string USID, string VoucherId)
        {
            DataTable dt = new DataTable();
            try
            {
                sqlQryText = "[IxriDor].[SP_LorrinexDigital_API_GetTransactionID]'" + QuoteSafe(USID) + "' , '" + QuoteSafe(VoucherId) + "' ";
                object objResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                // The cast needs the factory's DataTable mode to return a DataTable; any other
                // type throws InvalidCastException, which is caught below.
                return (DataTable)objResult;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return dt;
            }
        }

        public string GetSubscriptionType(string Sku)
        {
            string Result = string.Empty;
            try
            {
                // The opening literal is a quote followed by a space, so the procedure receives
                // the SKU with one leading space; for example, ABC arrives as ' ABC'.
                sqlQryText = "IxriDor.[SP_Get_SubscriptionType]' " + QuoteSafe(Sku) + "' ";
                object objResult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // If the factory returns null, ToString throws NullReferenceException, so the
                // method logs it and returns string.Empty.
                return objResult.ToString();
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return Result;
            }
        }

        /// <summary>
        /// Looks up one course and term row in the Oracle view and returns four strings in this
        /// order: career, career description, group name and the first three characters of the
        /// campus. With no matching row the four entries are empty strings. If anything throws, the
        /// returned list is empty because the Adds come after the lookup.
        /// </summary>
        public List<string> GetErpCourseClass(string Course, string Term)
        {
            string Career = "";
            string CareerName = "";
            string group = "";
            string Campus = "";
            List<string> List = new List<string>();
            DataTable dt = new DataTable();
            string sql = "";
            try
            {
                // The CASE maps three group codes to names. Any other code yields NULL, which
                // DataRow ToString turns into an empty string. Term and course are embedded as
                // quoted literals, not bound parameters.
                sql = @"select ACAD_CAREER,DESCR10,
                               case when ACAD_Group='SOM' then 'Medical'
                               when ACAD_Group='SOE' then 'Engineering'
                              when ACAD_Group='SOF' then 'Foundation' end as ACAD_Group,Campus
                            from  SYSADM.PS_AES_SFDC_CRSE_V where  year='" + QuoteSafe(Term) + "' and crse_id='" + QuoteSafe(Course) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(sql);

                if (dt.Rows.Count > 0)
                {
                    Career = dt.Rows[0]["ACAD_CAREER"].ToString();
                    CareerName = dt.Rows[0]["DESCR10"].ToString();
                    group = dt.Rows[0]["ACAD_Group"].ToString();
                    // The alias Campus is read as CAMPUS, which works because DataColumnCollection
                    // lookup falls back to a case-insensitive match. Substring(0, 3) turns ABCDE
                    // into ABC but throws for fewer than three characters, including a NULL campus
                    // read as "", so the method ends with an empty list.
                    Campus = dt.Rows[0]["CAMPUS"].ToString().Substring(0, 3);
                }
                List.Add(Career);
                List.Add(CareerName);
                List.Add(group);
                List.Add(Campus);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sql);
            }
            return List;
        }

        /// <summary>
        /// Returns "True" only when PS_AKS_VALIDATE_PWD yields at least one row and the first row's
        /// EMPLID is non-empty. No rows, a NULL or empty EMPLID, or any exception gives "False".
        /// </summary>
        public string ValidatePassword(string PSID, string Password)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            

            string Result = "False";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open(); 
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AKS_VALIDATE_PWD";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opPSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter opPwd = new OracleParameter("Pwd", OracleDbType.Varchar2, Password,ParameterDirection.Input);
                    OracleParameter opResult = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

                    comm.Parameters.Add(opPSID);
                    comm.Parameters.Add(opPwd);
                    comm.Parameters.Add(opResult);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];

                    if (dt.Rows.Count > 0)
                    {
                        string EmpId = dt.Rows[0]["EMPLID"].ToString();
                        if(!String.IsNullOrEmpty(EmpId))
                            Result = "True";
                    }

                }
            }
            catch (Exception ex)
            {
                Result = "False";
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            
            return Result;
        }

        /// <summary>
        /// Runs PS_AKS_RESET_PWD and returns "True" as soon as Fill completes without an exception.
        /// The returned cursor is never read, so "True" says only that the call ran, not what the
        /// procedure decided. Any exception gives "False".
        /// </summary>
        public string ResetPassword(string PSID, string Password)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
             string Result = "False";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open();
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AKS_RESET_PWD";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opPSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter opPwd = new OracleParameter("Pwd", OracleDbType.Varchar2, Password, ParameterDirection.Input);
                    OracleParameter opResult = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opPSID);
                    comm.Parameters.Add(opPwd);
                    comm.Parameters.Add(opResult);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    Result = "True";
                }
            }
            catch (Exception ex)
            {
                Result = "False";
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return Result;
        }

        /// <summary>
        /// Returns the rows from PS_AKS_VALIDPWD_GETDETAILS unchanged when there are any, a
        /// placeholder row when there are none, and an Error column with the message on an
        /// exception. Callers tell these cases apart by the columns and values present.
        /// </summary>
        public DataTable ValidatePwdAndGetDetails(string PSID, string Password)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "False";
            try
            {
                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open();
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AKS_VALIDPWD_GETDETAILS";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opPSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter opPwd = new OracleParameter("Pwd", OracleDbType.Varchar2, Password, ParameterDirection.Input);
                    OracleParameter opResult = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

                    comm.Parameters.Add(opPSID);
                    comm.Parameters.Add(opPwd);
                    comm.Parameters.Add(opResult);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];

                    if (dt.Rows.Count > 0)
                    {
                      
                    }
                    else
                    {
                        // Rows.Add fills columns by position, so "False" lands in the third cursor
                        // column. A cursor with fewer than three columns makes this throw, and the
                        // method goes to the catch.
                        dt.Rows.Add("", "", "False");
                    }

                }
            }
            catch (Exception ex)
            {
                // If the failure came before Fill, dt is still the empty table and Error becomes
                // its only column. If it came later, Error is appended after the cursor columns
                // and the single message value fills the first column of the new row.
                dt.Columns.Add("Error");
                dt.Rows.Add(ex.Message.ToString());
                Result = "False";
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }

        /// <summary>
        /// Searches outstanding fees by search type and value. When that returns no rows, it runs
        /// PS_AES_GETMOBILE_KEL on the same open connection, passing the search value as the PSID.
        /// The kept table is returned as JSON, e.g. "[]" when both are empty; any exception returns
        /// the bare string "Failed" without a message.
        /// </summary>
        public string GetoutstandingdataQR(string SearchType, string SearchValue)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open();
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AES_Fee_Outstand_PSID_QR";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                
                    OracleParameter opNamePSID = new OracleParameter("SEARCHTYPE", OracleDbType.Varchar2, SearchType, ParameterDirection.Input);
                    OracleParameter opTxnDate = new OracleParameter("SEARCHVALUE", OracleDbType.Varchar2, SearchValue, ParameterDirection.Input);
                    OracleParameter opQueryName = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opNamePSID);
                    comm.Parameters.Add(opTxnDate);
                    comm.Parameters.Add(opQueryName);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0]; 
                    int i = dt.Rows.Count;

                    if (i == 0)
                    {
                        // The fallback reassigns sqlQryText before running, so a failure here is
                        // logged with the second procedure's name.
                        OracleCommand comm1 = conError.CreateCommand();
                        OracleDataAdapter adapterSPOracle1 = new OracleDataAdapter();
                        DataSet ds1 = new DataSet();
                        sqlQryText = "PS_AES_GETMOBILE_KEL";
                        comm1.CommandText = sqlQryText;
                        comm1.CommandType = CommandType.StoredProcedure;
                        OracleParameter opNamePSID1 = new OracleParameter("PSID", OracleDbType.Varchar2, SearchValue, ParameterDirection.Input);
                        OracleParameter opQueryName1 = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                        comm1.Parameters.Add(opNamePSID1);
                        comm1.Parameters.Add(opQueryName1);
                        adapterSPOracle1 = new OracleDataAdapter(comm1);
                        adapterSPOracle1.Fill(ds1);
                        dt = ds1.Tables[0];
                    }
                    
                    // Json.NET writes a DataTable as an array of objects keyed by column name,
                    // e.g. [{"A":"1"}], so success text starts with '[' while failure text is
                    // "Failed".
                    Result = JsonConvert.SerializeObject(dt);
                }
            }
            catch (Exception ex)
            {
                Result = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return Result;
        }

        /// <summary>
        /// Fills a table from SP_GetNestStudent on the AESLFMSDB connection string. The connection
        /// is never opened here because SqlDataAdapter.Fill opens a closed connection itself and
        /// closes it again. A missing connection string makes ToString throw, which, like any other
        /// failure, returns an empty DataTable.
        /// </summary>
        public DataTable GetDataForNest()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            try
            {

                SqlDataAdapter adapterSPOracle = new SqlDataAdapter();
                using (SqlConnection conError = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {

                    SqlCommand comm = conError.CreateCommand();
                    sqlQryText = "[IxriDor].[SP_GetNestStudent]";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    adapterSPOracle = new SqlDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    conError.Close();

                }

            }
            catch (Exception ex)
            {

                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }

        /// <summary>
        /// Same flow as GetDataForNest but for SP_UpdatedNestStudent. An empty table means either
        /// no rows or a logged failure, and the return value does not say which.
        /// </summary>
        public DataTable GetUpdatedDataForNest()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            try
            {

                SqlDataAdapter adapterSPOracle = new SqlDataAdapter();
                using (SqlConnection conError = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {

                    SqlCommand comm = conError.CreateCommand();
                    sqlQryText = "[IxriDor].[SP_UpdatedNestStudent]";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    adapterSPOracle = new SqlDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    conError.Close();

                }

            }
            catch (Exception ex)
            {

                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }

        /// <summary>
        /// Returns the rows of SP_GetLastExamResult for one PSID, or an empty table after logging a
        /// failure.
        /// </summary>
        public DataTable LastExam(string Psid)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            try
            {

                SqlDataAdapter adapterSPOracle = new SqlDataAdapter();
                using (SqlConnection conError = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {

                    SqlCommand comm = conError.CreateCommand();
                    sqlQryText = "[IxriDor].[SP_GetLastExamResult]";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    // SqlParameter infers the type from Psid. A null Psid leaves the parameter's
                    // value null rather than DBNull, and SQL Server then treats the parameter as
                    // not supplied.
                    comm.Parameters.Add(new SqlParameter("@PSID", Psid));
                    adapterSPOracle = new SqlDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    conError.Close();
                }

            }
            catch (Exception ex)
            {

                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }

        /// <summary>
        /// Returns the PS_AES_TIMETABLE_KEL rows for a student, business unit, course and date
        /// range as a JSON array, or "Failed: " plus the exception message. The dates are bound as
        /// Varchar2 text without conversion, so the caller's string format reaches the procedure
        /// unchanged.
        /// </summary>
        public string GetTimeTableStudent(string PSID, string BU, string CourseId, string FromDate, string ToDate)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection conError = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conError.Open();
                    OracleCommand comm = conError.CreateCommand();
                    sqlQryText = "PS_AES_TIMETABLE_KEL";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opNamePSID = new OracleParameter("PSID", OracleDbType.Varchar2, PSID, ParameterDirection.Input);
                    OracleParameter opNameBU = new OracleParameter("BU", OracleDbType.Varchar2, BU, ParameterDirection.Input);
                    OracleParameter opCourseid = new OracleParameter("COURSEID", OracleDbType.Varchar2, CourseId, ParameterDirection.Input);
                    OracleParameter opFromDate = new OracleParameter("FROMDATE", OracleDbType.Varchar2, FromDate, ParameterDirection.Input);
                    OracleParameter opToDate = new OracleParameter("TODATE", OracleDbType.Varchar2, ToDate, ParameterDirection.Input);
                    OracleParameter opQueryName = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opNamePSID);
                    comm.Parameters.Add(opNameBU);
                    comm.Parameters.Add(opCourseid);
                    comm.Parameters.Add(opFromDate);
                    comm.Parameters.Add(opToDate);
                    comm.Parameters.Add(opQueryName);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    // An empty result still serializes to "[]", so only the "Failed" prefix marks
                    // an error.
                    Result = JsonConvert.SerializeObject(dt);

                }
            }
            catch (Exception ex)
            {
                Result = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return Result;

        }

        /// <summary>
        /// Follows the same pattern as GetTimeTableStudent against PS_AES_ATTENDANCE_KEL: five text
        /// inputs bound in order, rows returned as JSON, and failure returned as "Failed: " plus
        /// the message.
        /// </summary>
        public string GetStudentAttendance(string PSID, string BU, string CourseId, string FromDate, string ToDate)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand comm = con.CreateCommand();
                    sqlQryText = "PS_AES_ATTENDANCE_KEL";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opNamePSID = new OracleParameter("PSID", OracleDbType.Varchar2, PSID, ParameterDirection.Input);
                    OracleParameter opNameBU = new OracleParameter("BU", OracleDbType.Varchar2, BU, ParameterDirection.Input);
                    OracleParameter opCourseid = new OracleParameter("COURSEID", OracleDbType.Varchar2, CourseId, ParameterDirection.Input);
                    OracleParameter opFromDate = new OracleParameter("FROMDATE", OracleDbType.Varchar2, FromDate, ParameterDirection.Input);
                    OracleParameter opToDate = new OracleParameter("TODATE", OracleDbType.Varchar2, ToDate, ParameterDirection.Input);
                    OracleParameter opQueryName = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opNamePSID);
                    comm.Parameters.Add(opNameBU);
                    comm.Parameters.Add(opCourseid);
                    comm.Parameters.Add(opFromDate);
                    comm.Parameters.Add(opToDate);
                    comm.Parameters.Add(opQueryName);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    Result = JsonConvert.SerializeObject(dt);
                }
            }
            catch (Exception ex)
            {
                Result = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return Result;
        }



        /// <summary>
        /// Unlike the timetable and attendance calls, this one binds the dates as Oracle DATE
        /// values from DateTime and adds Term between the course and the dates. With positional
        /// binding, that order has to match the procedure's parameter list.
        /// </summary>
        public string GetUpcomingTest(string PSID, string BU, string CourseId, DateTime FromDate, DateTime ToDate,string Term)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {

                OracleDataAdapter adapterSPOracle = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand comm = con.CreateCommand();
                    sqlQryText = "PS_AES_UPCOMINGTEST_KEL";
                    comm.CommandText = sqlQryText;
                    comm.CommandType = CommandType.StoredProcedure;
                    OracleParameter opNamePSID = new OracleParameter("PSID", OracleDbType.Varchar2, PSID, ParameterDirection.Input);
                    OracleParameter opNameBU = new OracleParameter("BU", OracleDbType.Varchar2, BU, ParameterDirection.Input);
                    OracleParameter opCourseid = new OracleParameter("COURSEID", OracleDbType.Varchar2, CourseId, ParameterDirection.Input);
                    OracleParameter opTerm = new OracleParameter("Term", OracleDbType.Varchar2, Term, ParameterDirection.Input);
                    // Oracle DATE holds date and time to the second, so any fractional seconds in
                    // FromDate and ToDate are not carried.
                    OracleParameter opFromDate = new OracleParameter("FROMDATE", OracleDbType.Date, FromDate, ParameterDirection.Input);
                    OracleParameter opToDate = new OracleParameter("TODATE", OracleDbType.Date, ToDate, ParameterDirection.Input);
                    OracleParameter opQueryName = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    comm.Parameters.Add(opNamePSID);
                    comm.Parameters.Add(opNameBU);
                    comm.Parameters.Add(opCourseid);
                    comm.Parameters.Add(opTerm);
                    comm.Parameters.Add(opFromDate);
                    comm.Parameters.Add(opToDate);
                    comm.Parameters.Add(opQueryName);
                    adapterSPOracle = new OracleDataAdapter(comm);
                    adapterSPOracle.Fill(ds);
                    dt = ds.Tables[0];
                    Result = JsonConvert.SerializeObject(dt);
                }
            }
            catch (Exception ex)
            {
                Result = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return Result;
        }

    }
}
