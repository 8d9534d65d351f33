/*
 * Reads and writes student inquiry, admission and Salesforce mapping data in a SQL Server
 * database, reached through the AESLFMSDB setting, and in an Oracle database reached through
 * ApiSqlFactory or the OrcaleDB connection string. Writes go through stored procedures with typed
 * parameters. Lookups that translate local codes such as state, stream, class, term, course or
 * branch into Salesforce ids build quoted query text, and every caller value is passed through
 * EscapeSqlLiteral first. The insert methods first call GetStreamMapping to get the stream and
 * course head type, then call a procedure that hands back USID and SDID through output parameters.
 * Most methods open and close their own connection on each call and turn failures into return
 * values, such as an empty string, 0, "failed" or a fixed fallback label, instead of exceptions.
 */
using IxriDor.App_Code;
using IxriDor.BussinessObject.LorrinexDigital;
using IxriDor.DataRepository.SalesForce;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using StudentAddressBySdid = IxriDor.ViewModel.LorrinexDigitalModel.StudentAddressBySdid;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.Configuration;
using Oracle.ManagedDataAccess.Client;

namespace IxriDor.DataRepository.DorveFen
{
    /// <summary>
    /// Creating an instance runs the field initialiser below. Each public method builds its own
    /// command and does not depend on a call made earlier on the same instance.
    /// </summary>
    public class DorveFenDR
    {
        

        /// <summary>
        /// Set when the instance is constructed. If getSqlConnection throws, the exception comes
        /// out of the constructor call itself.
        /// </summary>
        private SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        SqlCommand sqlCommand;
        private string sqlUSPName = string.Empty;
        /// <summary>
        /// Holds the query text that Get_PS_AES_RCC_ENRL_VW and GetData build just before running
        /// it. Other methods declare a local with the same name, which hides this field, so their
        /// queries never touch it.
        /// </summary>
        private string sqlQryText = string.Empty;

        /// <summary>
        /// Doubles each single quote so that a value placed between the quotes of built query text
        /// stays one string literal; for example a'b becomes a''b. A null input returns null, and
        /// string concatenation turns that into nothing, so a null argument reaches the query as
        /// the empty literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Asks the database whether the given access token or IP is accepted. It sends the
        /// procedure name followed by two quoted arguments as plain command text, and SQL Server
        /// runs that as a procedure call because the name starts the batch.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            string sqlQryText = string.Empty;
            try
            {
                sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '"+ EscapeSqlLiteral(accessToken) + "','"+ EscapeSqlLiteral(accessIp) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // The scalar is unboxed straight to bool. A null result, a DBNull or any
                // non-boolean value throws here, and the catch turns that into false, just as it
                // does for a connection or query failure.
                return (bool)result;
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes one log row holding the raw request, the response and the exception text through
        /// a stored procedure. Unlike most writers in this class it rethrows database failures to
        /// the caller, and on success it returns an empty string.
        /// </summary>
        public string iTutorAppLog(string LMS, string Response, string Exception)
        {
            // The connection string is read from appSettings before the try. A missing AESLFMSDB
            // key makes ToString throw at this point, and that exception leaves the method without
            // reaching the finally block.
            SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = sqlCon;
                cmd.Connection.Open();
                string sp_name = "SP_insertiTutorAppSaveLeadNewLog";
                cmd.CommandText = sp_name;
                cmd.CommandType = CommandType.StoredProcedure;
                // AddWithValue infers each parameter's type from the string value. A null argument
                // leaves the parameter value null, which SqlClient treats as a value that was not
                // supplied, not as SQL NULL.
                cmd.Parameters.AddWithValue("@RequestString", LMS);
                cmd.Parameters.AddWithValue("@ResponseString", Response);
                cmd.Parameters.AddWithValue("@Exception", Exception);
                cmd.ExecuteNonQuery();
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                // Runs after both success and failure. Closing a connection that never opened does
                // nothing, so a failure inside Open still ends here without a second error.
                sqlCon.Close();
            }
        }

        /// <summary>
        /// Reads enrolment rows from the Oracle view for one receipt date. The input must be
        /// hyphen-separated with a four-digit year first, month second and day third. It is rebuilt
        /// as day, month abbreviation and two-digit year so that it matches the text comparison on
        /// RECEIPT_DT.
        /// </summary>
        public DataTable Get_PS_AES_RCC_ENRL_VW(string date)
        {
            DataTable dt = new DataTable();
            try
            {
                // The split parts are year, month and day, in that order. Input with fewer than
                // three parts makes the index access below throw.
                string[] d1 = date.Split('-');
                string dt1 = d1[0];
                string dt2 = d1[1];
                string dt3 = d1[2];
                // The month abbreviation comes from parsing the whole input with
                // Convert.ToDateTime. Both the parse and the "MMM" formatting follow the current
                // culture, so the abbreviation's language depends on the server settings.
                var OutputFormat = Convert.ToDateTime(date).ToString("MMM");
                // Characters three and four of the year part give the two-digit year; for example
                // a year part of 2021 gives 21. A year part shorter than four characters throws
                // here.
                string date1 = dt1.Substring(2,2);
                // The day part is used as written, so a day of 09 stays 09 and a day of 9 stays 9.
                // The query matches only when that form agrees with the stored text.
                string result = dt3 + "-" + OutputFormat + "-" + date1;
                sqlQryText = "select * from PS_AES_RCC_ENRL_VW where RECEIPT_DT='" + result + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(sqlQryText);
            }
            catch(Exception ex)
            {
                // Every failure, including the parsing steps above, goes back to the caller. The
                // method never returns an empty table on error.
                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Runs a single-value Oracle query for EMPLID using a receipt date written into the code,
        /// not one taken from the caller. It returns whatever string executeOracle gives back.
        /// </summary>
        public string GetData()
        {
            var date = "07-03-2017";
            sqlQryText = "select EMPLID from PS_AES_RCC_ENRL_VW where RECEIPT_DT='" + date + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            return result;
        }

        /// <summary>
        /// Returns the mapping table that the SF procedure produces for the three keys, each passed
        /// as an escaped quoted literal. There is no try block, so database errors reach the
        /// caller. A result that is not a DataTable throws at the cast, and a null result comes
        /// back as null.
        /// </summary>
        public DataTable GetLMS_SFDC_MappedData(string Nid, string SubType, string SubId)
        {
            DataTable dt = new DataTable();
            var sqlQryText = "[SF].[SP_GetLMS_SFDC_MappedData] '"+ EscapeSqlLiteral(Nid) + "','"+ EscapeSqlLiteral(SubType) + "','"+ EscapeSqlLiteral(SubId) + "'";
            var res = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            dt = (DataTable)res;
            return dt;
        }

        /// <summary>
        /// Stores campaign tracking values for one SDID through [LMS].[AddUTMS] using typed
        /// parameters. The method has no return value and its catch keeps errors inside, so a
        /// caller gets no signal about whether the row was written.
        /// </summary>
        public void AddUTMS(Int64 SDID, string UtmId, string UtmSource, string UtmCampaign, string UtmMedium, string Gclid, string CreatedBy)
        {
            // The configuration read sits outside the try, so a missing AESLFMSDB key is the one
            // failure that reaches the caller.
            SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = sqlCon;
                cmd.Connection.Open();
                string sp_name = "[LMS].[AddUTMS]";
                cmd.CommandText = sp_name;
                cmd.CommandType = CommandType.StoredProcedure;
                
                cmd.Parameters.Add("@Sdid", SqlDbType.BigInt).Value = SDID;
                cmd.Parameters.Add("@UtmId", SqlDbType.VarChar).Value = UtmId;
                cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = UtmSource;
                cmd.Parameters.Add("@UtmCampaign", SqlDbType.VarChar).Value = UtmCampaign;
                cmd.Parameters.Add("@UtmMedium", SqlDbType.VarChar).Value = UtmMedium;
                cmd.Parameters.Add("@Gclid", SqlDbType.VarChar).Value = Gclid;
                cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // The State check lets finally close the connection only when the direct Close
                // above was skipped because an exception occurred after Open.
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }
            }
        }


        /// <summary>
        /// Creates an outbound inquiry through [LMS].[InsertLMSRecordAPI] and hands the new USID
        /// and SDID back through the ref arguments. Inputs are first normalised with fixed
        /// defaults, then the stream and course head type are looked up from the stream-course id.
        /// The return value is the procedure's Return_Message on success or the exception text on
        /// failure, so callers must inspect the string because no exception escapes.
        /// </summary>
        public string SaveStudentDetailByStrmCrs(string FirstName, string LastName, string Mobile, string Email, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string Term, string Courseid, string UID = "")
        {
            string returnMsg = "";
            try
            {
                int? InquiryTypeid = 3;

                // This overload does not take a date of birth from the caller and sends the same
                // fixed default date on every call.
                DateTime? DOB = Convert.ToDateTime("1990/01/01");
                // A blank or whitespace last name becomes a single dot and a blank city becomes an
                // empty string, so neither is sent as null. First name, email and mobile are
                // passed on exactly as received.
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                // For state codes, a blank value becomes UN, MM is rewritten to MH and NL to NG.
                // Any other value passes through unchanged; for example KA stays KA.
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                // The follow-up is set one day after the inquiry time. Both values come from the
                // server's local clock through DateTime.Now.
                DateTime FollowUpDate = DateTime.Now.AddDays(1);
                string Phone = Mobile;
                // GetStreamMapping returns null when its query fails. dt.Rows then throws, and the
                // outer catch turns that into the returned message, so the procedure is never
                // called. An id with no mapping row keeps the defaults, Stream 1 and ProgramType
                // 3.
                DataTable dt = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                // The stream-course master id itself is sent as @CourseTypeID, converted to text;
                // for example id 42 arrives as the string 42.
                int? Programmebatch = StrmCsrsMasterId;
                if (dt.Rows.Count > 0)
                {
                    Stream = dt.Rows[0]["StreamId"].ToString();
                    ProgramType = dt.Rows[0]["CourseHeadTypeID"].ToString();
                }

                // Most of the locals below are empty-string placeholders. They fill procedure
                // parameters that this entry point has no input for, so the procedure receives
                // empty text rather than NULL for them.
                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string MotherDesc = "";
                string ModifiedByName = "";
                string Nationality = "";
                string ParentSalutation = "Mr.";
                string QualifyingExam = "";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = "";
                string GOccupation = "";
                // Each call gets its own connection, read from appSettings and closed in the inner
                // finally. The inner block has no catch, so the outer catch is what converts
                // failures into the returned text.
                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    // Raises the command timeout to 120 seconds from the SqlClient default of 30
                    // for this insert.
                    cmd.CommandTimeout = 120;
                    string sp_name = "[LMS].[InsertLMSRecordAPI]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = MotherDesc;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = ModifiedByName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = QualifyingExam;
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    // Aflag is a nullable byte sent to a VarChar parameter. SqlClient converts it
                    // to text, so 3 arrives as '3'.
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = IPAddress;                
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                    cmd.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = Courseid;
                    // UID defaults to an empty string, so callers that leave it out send '' rather
                    // than NULL.
                    cmd.Parameters.Add("@UID", SqlDbType.VarChar).Value = UID;
                    
                    // USID and SDID outputs are declared with a size of 12 characters, CampusID
                    // with 3 and the message with 250. The sizes must be set because SqlClient
                    // needs a length for variable-length output parameters.
                    var USId_ = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                    USId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(USId_);
                    var SDId_ = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                    SDId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(SDId_);
                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    // The outputs are read only after ExecuteNonQuery returns. A NULL output comes
                    // back as DBNull, whose ToString is empty, so USID or SDID can become empty
                    // strings without any exception.
                    returnMsg = returnMess.Value.ToString();
                    USID = USId_.Value.ToString();
                    SDID = SDId_.Value.ToString();
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to returnMsg, which is still empty when the
                // failure happens before the outputs are read. In that case the result is just the
                // exception text, and USID and SDID keep the values the caller passed in.
                returnMsg += ex.Message;
            }
            return returnMsg;
        }

        /// <summary>
        /// Performs the same insert as the overload above, plus a GPS location and a second,
        /// unnormalised state, city and pincode. All four extra parameters are optional. Under C#
        /// overload rules, a call that supplies arguments only up to UID binds to the shorter
        /// overload, because no defaults need filling there. Passing or naming any of GPS, state,
        /// city or pincode selects this overload.
        /// </summary>
        public string SaveStudentDetailByStrmCrs(string FirstName, string LastName, string Mobile, string Email, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string Term, string Courseid, string UID = "", string GPS = "", string state = "", string city = "", string pincode = "")
        {
            string returnMsg = "";
            try
            {
                int? InquiryTypeid = 3;

                DateTime? DOB = Convert.ToDateTime("1990/01/01");
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                // Only the capitalised State and City are normalised. The lowercase state and city
                // arguments go out untouched as @Statetb and @Citytb, so a blank State gives
                // @State the value UN while @Statetb stays blank.
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                DateTime FollowUpDate = DateTime.Now.AddDays(1);
                string Phone = Mobile;
                // A failed mapping lookup returns null and fails at dt.Rows, just as in the
                // shorter overload, and the exception text becomes the return value.
                DataTable dt = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                int? Programmebatch = StrmCsrsMasterId;
                if (dt.Rows.Count > 0)
                {
                    Stream = dt.Rows[0]["StreamId"].ToString();
                    ProgramType = dt.Rows[0]["CourseHeadTypeID"].ToString();
                }

                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string MotherDesc = "";
                string ModifiedByName = "";
                string Nationality = "";
                string ParentSalutation = "Mr.";
                string QualifyingExam = "";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = "";
                string GOccupation = "";
                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    // Uses the same 120-second timeout as the shorter overload.
                    cmd.CommandTimeout = 120;
                    string sp_name = "[LMS].[InsertLMSRecordAPI]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = MotherDesc;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = ModifiedByName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = QualifyingExam;
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                    cmd.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = Courseid;
                    cmd.Parameters.Add("@UID", SqlDbType.VarChar).Value = UID;
                    // The optional extras default to empty strings, so omitted values arrive as ''
                    // rather than NULL. No format check is made on GPS or pincode before they are
                    // sent.
                    cmd.Parameters.Add("@GPS_Location", SqlDbType.VarChar).Value = GPS;
                    cmd.Parameters.Add("@Statetb", SqlDbType.VarChar).Value = state;
                    cmd.Parameters.Add("@Citytb", SqlDbType.VarChar).Value = city;
                    cmd.Parameters.Add("@Pincode", SqlDbType.VarChar).Value = pincode;

                    var USId_ = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                    USId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(USId_);
                    var SDId_ = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                    SDId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(SDId_);
                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    // The outputs are handled as in the shorter overload: DBNull outputs turn into
                    // empty strings, and the ref arguments change only after a successful call.
                    returnMsg = returnMess.Value.ToString();
                    USID = USId_.Value.ToString();
                    SDID = SDId_.Value.ToString();
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                returnMsg += ex.Message;
            }
            return returnMsg;
        }

        /// <summary>
        /// Turns a stream-course id into a stream label by reading streamid from
        /// lms.tbl_StreamCrsMaster: 1 gives Medical, 2 Engineering and 3 Foundations. Every other
        /// path gives Medical, including an unknown number, no row, a NULL streamid or a query
        /// failure.
        /// </summary>
        public string GetStream(string Streamcrsid)
        {
            string Stream = "";
            try
            {
                SqlDataAdapter sqlAdp = new SqlDataAdapter();
                // Starts at 1 so that a missing row falls through to Medical in the switch.
                int streamid = 1;
                DataTable dt = new DataTable();
                string sqlQryText = "Select streamid from lms.tbl_StreamCrsMaster where id='" + EscapeSqlLiteral(Streamcrsid) + "'";
                var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt = (DataTable)r4;
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Convert.ToInt32 throws on DBNull, and the catch maps that to Medical as
                    // well.
                    streamid = Convert.ToInt32(dt.Rows[0]["streamid"]);
                }

                switch (streamid)
                {
                    case 1:
                        Stream = "Medical";
                        break;
                    case 2:
                        Stream = "Engineering";
                        break;
                    case 3:
                        Stream = "Foundations";
                        break;
                    default:
                        Stream = "Medical";
                        break;
                }
            }
            catch (Exception ex)
            {
                Stream = "Medical";

            }
            finally
            {
            }


            return Stream;

        }

        /// <summary>
        /// Looks up a country's code, description and Salesforce id in the Oracle view. The view's
        /// Country column is upper-cased but the argument is not, so the caller must pass the code
        /// in upper case to get a match; for example IND can match while ind cannot.
        /// </summary>
        public Erp_Country getSDFCCountry(string Country)
        {
            Erp_Country objcountry = new Erp_Country();
            DataTable dt = new DataTable();
            try
            {
                string qry = " select Country, descr,aes_sfdc_country from PS_AES_SFDC_CNTR_V where upper(Country)='" + EscapeSqlLiteral(Country) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    objcountry.CountryCode = dt.Rows[0]["Country"].ToString();
                    objcountry.CountryName = dt.Rows[0]["descr"].ToString();
                    objcountry.SaleForceId = dt.Rows[0]["aes_sfdc_country"].ToString();
                }
                else
                {
                    // When no row matches, the result has three empty strings. A query failure
                    // leaves the object as constructed, so its property values then depend on
                    // Erp_Country.
                    objcountry.CountryCode = "";
                    objcountry.CountryName = "";
                    objcountry.SaleForceId = "";
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return objcountry;
        }
        /// <summary>
        /// Maps a state to its Salesforce id, looking only at rows whose Country is IND. The
        /// argument is upper-cased before the comparison, so case does not matter. A null argument
        /// throws at ToUpper inside the try, and the catch leaves the result as an empty string,
        /// the same as no match.
        /// </summary>
        public string getSDFCState(string state)
        {
            string SFState = "";
            DataTable dt = new DataTable();
            try
            {
                string qry = "select aes_sfdc_state_id from PS_AES_SFDC_STAT_V where upper(State) ='" + EscapeSqlLiteral(state.ToUpper()) + "' and Country='IND' ";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    SFState = dt.Rows[0]["aes_sfdc_state_id"].ToString();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return SFState;
        }

        /// <summary>
        /// Passes the status as a quoted literal in command text. Any failure, including a null
        /// scalar, returns "New".
        /// </summary>
        public string GetInquiryStatus(string LMSstatus)
        {
            string status = "";
            try
            {
                string sqlQryText = "[SF].[USP_GetErpValueOFInquiryStatus] '" + EscapeSqlLiteral(LMSstatus) + "'";
                var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // r4.ToString on a DBNull returns an empty string, so a returned NULL value gives
                // "" rather than New. Only an exception selects New.
                status = r4.ToString();
            }
            catch (Exception ex)
            {
                status = "New";
            }
            finally
            {
            }
            return status;
        }

        /// <summary>
        /// Maps an academic group name to its Salesforce id. Both sides are compared in upper case,
        /// so Engineering and ENGINEERING find the same row. No match, a null argument or any
        /// failure gives an empty string.
        /// </summary>
        public string getSDFCStream(string stream)
        {
            string sfdcStream = "";
            DataTable dt = new DataTable();
            try
            {
                string qry = "select aes_sfdc_acd_gr_id from PS_AES_SFDC_ACGR_V where upper(ACAD_GROUP)='" + EscapeSqlLiteral(stream.ToUpper()) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    sfdcStream = dt.Rows[0]["aes_sfdc_acd_gr_id"].ToString();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return sfdcStream;
        }

        /// <summary>
        /// Joins the stream-course master to tbl_CrsHeadType to get the course head name for one
        /// id. An unknown id gives a null scalar that makes ToString throw, so it returns RCC, the
        /// same fallback as a query failure.
        /// </summary>
        public string GetCourseTypeName(string Streamcrsid)
        {
            string coursetype = "";
            try
            {
                string sqlQryText = "Select distinct CrsHeadName  from lms.tbl_StreamCrsMaster s inner join tbl_CrsHeadType h on s.CourseHeadTypeID=h.CrsHeadTypeID where id='" + EscapeSqlLiteral(Streamcrsid) + "'";
                var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                coursetype = r4.ToString();
            }
            catch (Exception ex)
            {
                coursetype = "RCC";
            }
            finally
            {
            }
            return coursetype;
        }

        /// <summary>
        /// Matches acad_career exactly, with no case folding. It returns the first row's Salesforce
        /// career id, or an empty string when there is no match or the query fails.
        /// </summary>
        public string GetSDFCAcadCarrer(string AcadCarrer)
        {
            string SFState = "";
            DataTable dt = new DataTable();
            try
            {
                string qry = "select aes_sfdc_career_id from PS_AES_SFDC_CAR_VW where acad_career ='" + EscapeSqlLiteral(AcadCarrer) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    SFState = dt.Rows[0]["aes_sfdc_career_id"].ToString();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return SFState;
        }
        /// <summary>
        /// Finds the Salesforce course id for a course in one year, course class attribute and
        /// campus. Campus is compared with the first three characters of the view's Campus column,
        /// so the caller passes a three-character code; for example 005 matches a stored value that
        /// begins with 005.
        /// </summary>
        public string getErpCourse(string Course, string Term, string CourseClass, string Campus)
        {
            string erpCourse = "";
            DataTable dt = new DataTable();
            try
            {
                string qry = "select AES_SFDC_CRSE_ID from PS_AES_SFDC_CRSE_V where  Year='" + EscapeSqlLiteral(Term) + "' and CRSE_ATTR_VALUE='" + EscapeSqlLiteral(CourseClass) + "' and crse_ID ='" + EscapeSqlLiteral(Course) + "' and SUBSTR(Campus,1,3)='" + EscapeSqlLiteral(Campus) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    // The column is read in lower case while the query names it in upper case.
                    // DataTable column lookup falls back to a case-insensitive match when no exact
                    // name exists, so the value is still found.
                    erpCourse = dt.Rows[0]["aes_sfdc_crse_id"].ToString();
                }
                else
                {
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
            return erpCourse;
        }

        /// <summary>
        /// Maps a centre code to a Salesforce business unit by matching the last three characters
        /// of business_unit; for example Center 005 matches a unit ending in 005. With several
        /// matches the first row returned is used, and with none the result is an empty string.
        /// </summary>
        public string getBranch(string Center)
        {
            string branch = "";
            DataTable dt = new DataTable();
            try
            {
                string qry = "select aes_sfdc_bus_unit from ps_aes_sfdc_bu_vw where substr(business_unit,-3)='" + EscapeSqlLiteral(Center) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    branch = dt.Rows[0]["aes_sfdc_bus_unit"].ToString();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
            return branch;
        }

        /// <summary>
        /// Maps an ERP term code (strm) to its Salesforce term id by exact match. It returns an
        /// empty string when there is no match or the query fails.
        /// </summary>
        public string getTermsfromid(string term)
        {
            string termsfdc = string.Empty;
            DataTable dt = new DataTable();
            try
            {
                string qry = "select  aes_sfdc_term_id from PS_AES_SFDC_TRM_VW where strm ='"+EscapeSqlLiteral(term)+"'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    termsfdc = dt.Rows[0]["aes_sfdc_term_id"].ToString();
                }
                else
                {

                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }

            return termsfdc;
        }

        /// <summary>
        /// Normalises the many spellings of a student's class into the labels stored in
        /// lms.tbl_classstudying, then returns that row's Salesforce id. Labels are grouped by the
        /// class being entered next, so a finished class maps one level up: XI Pass becomes XII, X
        /// Pass becomes XI, and 13 or XII Pass becomes XIIth Passed.
        /// </summary>
        public string  GetClassSalesForce(string Class)
        {
            string classsf = "";

            try
            {
                // Matching is exact and case-sensitive, so an unlisted value such as 7 or xi is
                // queried as given. A null Class matches no case and reaches the query as an empty
                // literal.
                switch (Class)
                {
                    case "13":
                    case "XII Pass":
                    case "12th Pass":
                        Class = "XIIth Passed";
                        break;

                    case "12":
                    case "XII Studying":
                    case "XIIth":
                    case "XI Pass":
                    case "12th":
                        Class = "XII";
                        break;

                    case "XIth":
                    case "XI Studying":
                    case "X Pass":
                    case "11th":
                    case "11":
                        Class = "XI";
                        break;

                    case "Xth Studying":
                    case "Xth":
                    case "X":
                    case "10th":
                    case "10":
                        Class = "X";
                        break;

                    case "IXth":
                    case "IXth Studying":
                    case "9th":
                    case "9":
                        Class = "IX";
                        break;

                    case "VIIIth":
                    case "VIIIth Studying":
                    case "8th":
                    case "8":
                        Class = "VIII";
                        break;

                    case "VIIth":
                    case "VIIth Studying":
                    case "7th":
                        Class = "VII";
                        break;
                }


                // A query failure or a null scalar is caught here and leaves classsf empty. A
                // DBNull value also converts to empty text.
                try
                {
                    string sql = "select distinct saleforceid from lms.tbl_classstudying where classstudying='" + EscapeSqlLiteral(Class) + "'";
                    var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sql, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                    classsf = r4.ToString();
                }
                catch (Exception ex)
                {

                }
                finally
                { }
            }
            catch (Exception ex)
            {
                classsf = "a1IK000000PcSgjMAF";
            }
            return classsf;
         
        }

        /// <summary>
        /// Finds a city's Salesforce id by exact description and state. Unlike the other lookups it
        /// separates the outcomes: an empty string means no row matched, while null means the query
        /// threw, so callers can tell the two apart.
        /// </summary>
        public string GetCitySFDC(string City, string State)
        {
            string citysfdc = string.Empty;
            DataTable dt = new DataTable();
            try
            {
                string qry = "select AES_SFDC_ID_CITY  from PS_AES_SFDC_CITY_V where Descr='" + EscapeSqlLiteral(City) + "' and State='" + EscapeSqlLiteral(State) + "'";
                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(qry);
                if (dt.Rows.Count > 0)
                {
                    citysfdc = dt.Rows[0]["AES_SFDC_ID_CITY"].ToString();
                }
                else
                {

                }
                return citysfdc;
            }
            catch(Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the source name for an LMS source id. An unknown id gives a null scalar whose
        /// ToString throws, so it returns an empty string, the same as a failure.
        /// </summary>
        public string GetLMSsource(string Sourceid)
        {
            string src = string.Empty;
            try
            {
                string sql = "select Sourcename from lms.tbl_source where id='"+EscapeSqlLiteral(Sourceid)+"'";
                var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sql, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                src = r4.ToString();
            }
            catch (Exception ex)
            {
                
            }
            finally
            { }

            return src;
        }

        /// <summary>
        /// Returns a campaign's Salesforce id for an LMS campaign id. Unknown ids and query
        /// failures both give an empty string.
        /// </summary>
        public string GetCampaignSFID(string Campign)
        {
            string campsfid = string.Empty;
            try
            {
                string sql = "select Salesforceid from lms.tbl_Campaign where id='"+EscapeSqlLiteral(Campign)+"'";
                var r4 = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sql, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                campsfid = r4.ToString();
            }
            catch(Exception ex)
            {

            }
            finally
            { }

            return campsfid;
        }


        /// <summary>
        /// Links an SDID to its ERP course, term, campus, campaign and class course through
        /// [SF].[USP_StudentMapingWithErpService]. It returns success only when the procedure
        /// completes. Any failure inside the try, including an SDID that cannot be parsed, leaves
        /// the initial value, failed.
        /// </summary>
        public string StudentERPMapping(string SDID, string CourseId, string Term, string Createdby,string campus,string CampaignID,string ClassCourse)
        {
            string returnMsg = "failed";
            // Created outside the try, so a missing AESLFMSDB setting throws to the caller instead
            // of returning failed.
            SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
            SqlCommand cmd = new SqlCommand();
            try
            {
                
                cmd.Connection = sqlCon;
                cmd.Connection.Open();
                string sp_name = "[SF].[USP_StudentMapingWithErpService]";
                cmd.CommandText = sp_name;
                cmd.CommandType = CommandType.StoredProcedure;

                // The SDID text is parsed with Convert.ToUInt64 before being stored as BigInt:
                // 12345 passes, while an empty string, letters or a minus sign throw and end in
                // failed. The parse runs after the connection is already open, and finally closes
                // it.
                cmd.Parameters.Add("@SDID", SqlDbType.BigInt).Value = Convert.ToUInt64(SDID);
                cmd.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = CourseId;
                cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                cmd.Parameters.Add("@Createdby", SqlDbType.VarChar).Value = Createdby;
                cmd.Parameters.Add("@campus", SqlDbType.VarChar).Value = campus;
                cmd.Parameters.Add("@CampaignID", SqlDbType.VarChar).Value = CampaignID;
                cmd.Parameters.Add("@ClassCourse", SqlDbType.VarChar).Value = ClassCourse;
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                returnMsg = "success";
            }
            catch (Exception ex)
            { }
            finally
            {
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }
            }

            return returnMsg;
        }

        /// <summary>
        /// Returns 1 when the mapping row is saved and 0 when the database call fails.
        /// </summary>
        public int Insert_Tbl_Student_ID_Mapping_Master(string USID, Int64 SDID, string PSID, string SFLeadId, string SFAccountId, string SFOpportunityId, DateTime CreatedDate, DateTime ModifiedDate)
        {
            try
            {
                // The outer try catches failures outside the inner one, such as a missing
                // AESLFMSDB setting, which also return 0. The inner catch returns 0 only after its
                // finally block has closed the connection.
                SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlCon;
                    cmd.Connection.Open();
                    string sp_name = "[SF].USP_Insert_Tbl_Student_ID_Mapping_Master";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@USID", SqlDbType.VarChar).Value = USID;
                    cmd.Parameters.Add("@SDID", SqlDbType.BigInt).Value = SDID;
                    cmd.Parameters.Add("@PSID", SqlDbType.VarChar).Value = PSID;
                    cmd.Parameters.Add("@SFLeadId", SqlDbType.VarChar).Value = SFLeadId;
                    cmd.Parameters.Add("@SFAccountId", SqlDbType.VarChar).Value = SFAccountId;
                    cmd.Parameters.Add("@SFOpportunityId", SqlDbType.VarChar).Value = SFOpportunityId;
                    cmd.Parameters.Add("@CreatedDate", SqlDbType.DateTime).Value = CreatedDate;
                    cmd.Parameters.Add("@ModifiedDate", SqlDbType.DateTime).Value = ModifiedDate;
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                catch (Exception ex)
                {
                    return 0;
                }
                finally
                {
                    if (sqlCon.State == ConnectionState.Open)
                    {
                        sqlCon.Close();
                    }
                }

                return 1;
            }
            catch(Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Logs one Salesforce opportunity request and response for an SDID. The inner catch is
        /// empty, so database failures still return 1. Only a failure outside it, such as reading
        /// the connection setting, returns 0, so 1 means the call was attempted rather than that
        /// the row exists.
        /// </summary>
        public int InsertSaleForceOpportunityLog(Int64 SDID, string RequestString, string ResponseString, string Createdby)
        {
            try
            {
                SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlCon;
                    cmd.Connection.Open();
                    string sp_name = "[SF].USP_InsertSaleForceOpportunityLog";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@SDID", SqlDbType.BigInt).Value = SDID;
                    cmd.Parameters.Add("@RequestString", SqlDbType.VarChar).Value = RequestString;
                    cmd.Parameters.Add("@ResponseString", SqlDbType.VarChar).Value = ResponseString;
                    cmd.Parameters.Add("@Createdby", SqlDbType.VarChar).Value = Createdby;                
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (sqlCon.State == ConnectionState.Open)
                    {
                        sqlCon.Close();
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Has the same shape as the opportunity log but writes through
        /// [SF].USP_InsertSaleForceLeadLog. It also returns 1 whether or not the procedure
        /// succeeded.
        /// </summary>
        public int InsertSaleForceLeadLog(Int64 SDID, string RequestString, string ResponseString, string Createdby)
        {
            try
            {
                SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlCon;
                    cmd.Connection.Open();
                    string sp_name = "[SF].USP_InsertSaleForceLeadLog";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@SDID", SqlDbType.BigInt).Value = SDID;
                    cmd.Parameters.Add("@RequestString", SqlDbType.VarChar).Value = RequestString;
                    cmd.Parameters.Add("@ResponseString", SqlDbType.VarChar).Value = ResponseString;
                    cmd.Parameters.Add("@Createdby", SqlDbType.VarChar).Value = Createdby;                
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (sqlCon.State == ConnectionState.Open)
                    {
                        sqlCon.Close();
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads StreamId, CourseTypeId and CourseHeadTypeID for one stream-course master id, and
        /// the insert methods use only the first row. The result starts as null and stays null when
        /// the query throws, so callers that go straight to Rows fail at that point and end up in
        /// their own catch.
        /// </summary>
        public DataTable GetStreamMapping(string StreamCrsMasterId)
        {
            DataTable dt = null;
            try
            {
                string sqlQryText = "Select distinct StreamId,CourseTypeId,CourseHeadTypeID from lms.tbl_StreamCrsMaster  where id='" + EscapeSqlLiteral(StreamCrsMasterId)+"'";
                var r = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt = (DataTable)r;
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return dt;
        }

        /// <summary>
        /// Logs a remarks request and response for an SDID. Parameters are built one by one, all as
        /// input VarChar, so the Int64 SDID is sent as text; for example 1001 becomes '1001'. It
        /// returns 1 when the procedure runs and 0 on any failure inside the try. A return inside
        /// the try still runs finally first, which closes the connection.
        /// </summary>
        public int SaleForceRemarksLog(Int64 SDID, string RequestString, string ResponseString, string Createdby)
        {
            SqlConnection sqlCon = new SqlConnection(ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = sqlCon;
                sqlCon.Open();
                cmd.CommandText = "SF.USP_SaleForceRemarksLog";
                cmd.CommandType = CommandType.StoredProcedure;
                SqlParameter param = new SqlParameter();
                param.ParameterName = "@SDID";
                param.SqlDbType = SqlDbType.VarChar;
                param.Direction = ParameterDirection.Input;
                param.Value = SDID;
                cmd.Parameters.Add(param);

                param = new SqlParameter();
                param.ParameterName = "@RequestString";
                param.SqlDbType = SqlDbType.VarChar;
                param.Direction = ParameterDirection.Input;
                param.Value = RequestString;
                cmd.Parameters.Add(param);

                param = new SqlParameter();
                param.ParameterName = "@ResponseString";
                param.SqlDbType = SqlDbType.VarChar;
                param.Direction = ParameterDirection.Input;
                param.Value = ResponseString;
                cmd.Parameters.Add(param);

                param = new SqlParameter();
                param.ParameterName = "@Createdby";
                param.SqlDbType = SqlDbType.VarChar;
                param.Direction = ParameterDirection.Input;
                param.Value = Createdby;
                cmd.Parameters.Add(param);
                               
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }
            }
            
        }

        /// <summary>
        /// Creates an admission record through [SF].[InsertLMSRecordAdmission], sends the address
        /// list as a table parameter and returns USID and SDID through ref. Unlike the inquiry
        /// inserts, it takes a real date of birth, a gender and the father's name, passes existing
        /// SDIDs and USIDs, and logs every failure through SalesForceDR.InsertBulkrecords before
        /// appending the message to the result.
        /// </summary>
        public string SaveStudentDetailByStrmCrsAdmission(string USIDs, string SDIDs, string FirstName, string LastName, string Mobile, string Email, string DOBData, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string CourseId, string Term,string SalesBranch, string BatchDate,string BatchStartDate,string BatchEndDate,string FatherEmail,List<StudentAddressBySdid> Address, string FatherName, string Gender)
        {
            string returnMsg = "";
            // Created before the try so that both catch blocks can log through it. If its
            // constructor throws, the exception leaves the method.
            SalesForceDR salesForceDR = new SalesForceDR();
            try
            {
                DataTable dt = new DataTable();
                LorrinexDigitalBL objLorrinexDigitalBL = new LorrinexDigitalBL();
                // The business layer turns the address list into a DataTable, which is passed
                // unchanged as @AddressData. SQL Server maps table-valued parameter columns by
                // position, so the column order must match the table type the procedure declares.
                dt = objLorrinexDigitalBL.ToDataTable(Address);
                int? InquiryTypeid = 3;
                // Only an exact empty string selects the default date. Any other text goes through
                // Convert.ToDateTime under the current culture, and text that does not parse
                // throws into the outer catch, which logs it and returns the message.
                DateTime? DOB = (DOBData == ""? Convert.ToDateTime("1990/01/01"):Convert.ToDateTime(DOBData));
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                // The follow-up time equals the inquiry time here, without the extra day used by
                // the inquiry inserts.
                DateTime FollowUpDate = DateTime.Now;
                string Phone = Mobile;
                DataTable dt1 = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                int? Programmebatch = StrmCsrsMasterId;
                if (dt1.Rows.Count > 0)
                {
                    Stream = dt1.Rows[0]["StreamId"].ToString();
                    ProgramType = dt1.Rows[0]["CourseHeadTypeID"].ToString();
                }
                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string ImageFilePath = "";
                string MotherDesc = "";
                string Nationality = "";            
                string ParentSalutation = "Mr.";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = FatherName;
                string GOccupation = "";

                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    // Allows 240 seconds for this procedure, twice the timeout of the inquiry
                    // insert.
                    cmd.CommandTimeout = 240;
                    string sp_name = "[SF].[InsertLMSRecordAdmission]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = Gender;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = MotherDesc;
                    // @Address is sent as empty text because the addresses travel in @AddressData
                    // instead.
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = ImageFilePath;
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@SDIDs", SqlDbType.VarChar).Value = SDIDs;
                    cmd.Parameters.Add("@USIDs", SqlDbType.VarChar).Value = USIDs;
                    // Centre 006 is the only centre that sends batch details. BatchDate keeps its
                    // first ten characters, so a date followed by a time is cut to the date part.
                    // A shorter or null BatchDate throws and lands in the inner catch.
                    if (Center == "006")
                    {
                        cmd.Parameters.Add("@BatchDate", SqlDbType.VarChar).Value = BatchDate.Substring(0, 10);
                        cmd.Parameters.Add("@BatchStartTime", SqlDbType.VarChar).Value = BatchStartDate;
                        cmd.Parameters.Add("@BatchEndTime", SqlDbType.VarChar).Value = BatchEndDate;
                    }
                    else
                    {
                        cmd.Parameters.Add("@BatchDate", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@BatchStartTime", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@BatchEndTime", SqlDbType.VarChar).Value = "";
                    }
                    cmd.Parameters.Add("@SalesBranch", SqlDbType.VarChar).Value = SalesBranch;
                    cmd.Parameters.Add("@FatherEmail", SqlDbType.VarChar).Value = FatherEmail;

                    var USId_ = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                    USId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(USId_);
                    var SDId_ = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                    SDId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(SDId_);
                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);

                    // No SqlDbType is set here. Assigning a DataTable as the value makes SqlClient
                    // infer Structured, so the table goes out as a table-valued parameter.
                    SqlParameter Address_ = new SqlParameter();

                    Address_.ParameterName = "@AddressData";
                    Address_.Direction = ParameterDirection.Input;
                    Address_.Value = dt;
                    cmd.Parameters.Add(Address_);
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    returnMsg = returnMess.Value.ToString();
                    USID = USId_.Value.ToString();
                    SDID = SDId_.Value.ToString();
                }
                catch (Exception ex)
                {
                    // Logs with the current USID as both the first and the third argument. USID
                    // still holds the caller's value at this point, because it is overwritten only
                    // after a successful call. InnerException is usually null and adds nothing to
                    // the text, so the logged text then starts with a hyphen.
                    salesForceDR.InsertBulkrecords(USID, ex.InnerException + "-" + ex.Message.ToString(), USID, "LMSInertError");
                    returnMsg += ex.Message;
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures that happen before the command runs, such as a bad DOB or a
                // null stream mapping, and logs them with the same tag.
                salesForceDR.InsertBulkrecords(USID, ex.InnerException + "-" + ex.Message.ToString(), USID, "LMSInertError");
                returnMsg += ex.Message;
            }
            return returnMsg;
        }

        /// <summary>
        /// Runs an Oracle stored procedure that returns its rows through a ref cursor and copies
        /// the first result set into a DataTable. Any failure, including a missing OrcaleDB
        /// connection string, returns an empty table. The using block disposes the connection even
        /// when Fill throws.
        /// </summary>
        public DataTable SerachbyPSID(string PSID)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                using (OracleConnection con = new OracleConnection())
                {
                    con.ConnectionString = WebConfigurationManager.ConnectionStrings["OrcaleDB"].ToString();
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    string sqlProc = "PS_AKS_SerachbyPSID_NewEntry";
                    cmd.CommandText = sqlProc;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // ODP.NET binds parameters by position unless BindByName is set, so PSID must
                    // stay first and P_RESULT second to match the procedure's declaration. PSID is
                    // declared as a Varchar2 of size 20.
                    OracleParameter outputPrarm = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter outputObject = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(outputPrarm);
                    cmd.Parameters.Add(outputObject);
                    OracleDataAdapter da = new OracleDataAdapter(cmd);
                    // Fill reads the ref cursor output and puts its rows in ds.Tables[0].
                    da.Fill(ds);
                    dt = ds.Tables[0];
                }
            }
            catch(Exception ex)
            {
            }
            return dt;
        }

        /// <summary>
        /// A single-key version of GetLMS_SFDC_MappedData that looks up mappings by SKU through the
        /// _New procedure. Errors reach the caller, and a null result comes back as null.
        /// </summary>
        public DataTable GetLMS_SFDC_MappedDataNew(string SKU)
        {
            DataTable dt = new DataTable();
            var sqlQryText = "[SF].[SP_GetLMS_SFDC_MappedData_New] '" + EscapeSqlLiteral(SKU) + "'";
            var res = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            dt = (DataTable)res;
            return dt;
        }

        /// <summary>
        /// Inquiry insert through LMS.InsertLMSRecordAPI_Pririro. It adds a real DOB when one is given,
        /// the father's name, a SourceS value and a USIDs input. PinCode is accepted but never sent
        /// to the procedure.
        /// </summary>
        public string SaveStudentDetailByStrmCrs_Pririro(string FirstName, string LastName, string Mobile, string Email, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string Term, string Courseid, string SourceS = "", string USIDs = "", string FatherName = "", string Dob = "", string PinCode = "")
        {
            string returnMsg = "";
            try
            {
                int? InquiryTypeid = 3;

                // Uses IsNullOrEmpty, so both null and an empty string select the default date.
                // The admission methods test only for an empty string.
                DateTime? DOB = string.IsNullOrEmpty(Dob) ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(Dob);
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                DateTime FollowUpDate = DateTime.Now.AddDays(1);
                string Phone = Mobile;
                // A null mapping table from a failed lookup throws at dt.Rows, and the outer catch
                // returns that message.
                DataTable dt = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                int? Programmebatch = StrmCsrsMasterId;
                if (dt.Rows.Count > 0)
                {
                    Stream = dt.Rows[0]["StreamId"].ToString();
                    ProgramType = dt.Rows[0]["CourseHeadTypeID"].ToString();
                }

                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string MotherDesc = "";
                string Nationality = "";
                string ParentSalutation = "Mr.";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = FatherName;
                string GOccupation = "";

                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    // No CommandTimeout is set here, so the SqlClient default of 30 seconds
                    // applies.
                    string sp_name = "[LMS].[InsertLMSRecordAPI_Pririro]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = GOccupation;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = MotherDesc;
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                    cmd.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = Courseid;
                    cmd.Parameters.Add("@SourceS", SqlDbType.VarChar).Value = SourceS;

                    var USId_ = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                    USId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(USId_);
                    var SDId_ = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                    SDId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(SDId_);
                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    // @USIDs is added among the output parameters. Stored-procedure parameters are
                    // matched by name, so its position in the collection does not matter.
                    cmd.Parameters.Add("@USIDs", SqlDbType.VarChar).Value = USIDs;
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    // DBNull outputs become empty strings, and the ref values change only after
                    // the procedure has returned.
                    returnMsg = returnMess.Value.ToString();
                    USID = USId_.Value.ToString();
                    SDID = SDId_.Value.ToString();
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                returnMsg += ex.Message;
            }
            return returnMsg;
        }

        /// <summary>
        /// Admission insert through InsertLMSRecordAdmission_PRIRIRO. It adds the ERP course id, the
        /// term, a voucher id, a request type and an optional PSID. Inner failures are logged with
        /// the voucher id in the tag.
        /// </summary>
        public string SaveStudentDetailByStrmCrsAdmission_PRIRIRO(string USIDs, string SDIDs, string FirstName, string LastName, string Mobile, string Email, string DOBData, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string CourseId, string Term, string SalesBranch, string BatchDate, string BatchStartDate, string BatchEndDate, string FatherEmail, List<StudentAddressBySdid> Address, string FatherName, string Gender, string VoucherId, string RequestType, string PSID="")
        {
            string returnMsg = "";
            SalesForceDR salesForceDR = new SalesForceDR();
            try
            {
                DataTable dt = new DataTable();
                LorrinexDigitalBL objLorrinexDigitalBL = new LorrinexDigitalBL();
                dt = objLorrinexDigitalBL.ToDataTable(Address);
                int? InquiryTypeid = 3;
                // As in the other admission method, only an exact empty string gives the default
                // date. Other text must parse under the current culture or the outer catch logs
                // it.
                DateTime? DOB = (DOBData == "" ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(DOBData));
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                DateTime FollowUpDate = DateTime.Now;
                string Phone = Mobile;
                DataTable dt1 = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                int? Programmebatch = StrmCsrsMasterId;
                if (dt1.Rows.Count > 0)
                {
                    Stream = dt1.Rows[0]["StreamId"].ToString();
                    ProgramType = dt1.Rows[0]["CourseHeadTypeID"].ToString();
                }
                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string ImageFilePath = "";
                string MotherDesc = "";
                string Nationality = "";
                string ParentSalutation = "Mr.";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = FatherName;
                string GOccupation = "";
               
                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    cmd.CommandTimeout = 240;
                    // This variant uses the procedure in the IxriDor schema, not the SF one.
                    string sp_name = "[IxriDor].[InsertLMSRecordAdmission_PRIRIRO]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = Gender;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = MotherDesc;
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = ImageFilePath;
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@SDIDs", SqlDbType.VarChar).Value = SDIDs;
                    cmd.Parameters.Add("@USIDs", SqlDbType.VarChar).Value = USIDs;
                    // Batch details follow the same centre 006 rule as the other admission method,
                    // including the ten-character cut of BatchDate.
                    if (Center == "006")
                    {
                        cmd.Parameters.Add("@BatchDate", SqlDbType.VarChar).Value = BatchDate.Substring(0, 10);
                        cmd.Parameters.Add("@BatchStartTime", SqlDbType.VarChar).Value = BatchStartDate;
                        cmd.Parameters.Add("@BatchEndTime", SqlDbType.VarChar).Value = BatchEndDate;
                    }
                    else
                    {
                        cmd.Parameters.Add("@BatchDate", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@BatchStartTime", SqlDbType.VarChar).Value = "";
                        cmd.Parameters.Add("@BatchEndTime", SqlDbType.VarChar).Value = "";
                    }
                    cmd.Parameters.Add("@SalesBranch", SqlDbType.VarChar).Value = SalesBranch;
                    cmd.Parameters.Add("@FatherEmail", SqlDbType.VarChar).Value = FatherEmail;
                    var USId_ = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                    USId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(USId_);
                    var SDId_ = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                    SDId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(SDId_);
                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);

                    SqlParameter Address_ = new SqlParameter();

                    Address_.ParameterName = "@AddressData";
                    Address_.Direction = ParameterDirection.Input;
                    Address_.Value = dt;
                    cmd.Parameters.Add(Address_);

                    // The ERP course id and term are added after the address table. Because
                    // parameters bind by name, their order here does not matter.
                    cmd.Parameters.Add("@ERPCourseId", SqlDbType.VarChar).Value = CourseId;
                    cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;

                    cmd.Parameters.Add("@Voucherid", SqlDbType.VarChar).Value = VoucherId;
                    cmd.Parameters.Add("@RequestType", SqlDbType.VarChar).Value = RequestType;
                    // A null or whitespace-only PSID is sent as an empty string rather than NULL.
                    cmd.Parameters.Add("@PSID", SqlDbType.VarChar).Value = (!string.IsNullOrWhiteSpace(PSID)) ? PSID:"";

                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    returnMsg = returnMess.Value.ToString();
                    USID = USId_.Value.ToString();
                    SDID = SDId_.Value.ToString();
                }
                catch (Exception ex)
                {
                    // The log tag carries the voucher; for example VoucherId V1 gives
                    // LMSInertError_V1. The outer catch below uses the plain tag, so errors raised
                    // before the command runs are not labelled by voucher.
                    salesForceDR.InsertBulkrecords(USID, ex.InnerException + "-" + ex.Message.ToString(), USID, "LMSInertError_"+ VoucherId);
                    returnMsg += ex.Message;
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                salesForceDR.InsertBulkrecords(USID, ex.InnerException + "-" + ex.Message.ToString(), USID, "LMSInertError");
                returnMsg += ex.Message;
            }
            return returnMsg;
        }

        /// <summary>
        /// Inquiry insert through [LMS].[InsertLMSRecordAPI_SF] for a student whose USID and SDID
        /// are already known. Here they are plain inputs, not ref, and they are sent to the
        /// procedure as input parameters. Only CampusID and Return_Message come back, and the
        /// method returns that message or the exception text.
        /// </summary>
        public string SaveStudentDetailBySF_Bypass(string FirstName, string LastName, string Mobile, string Email, string City, string State, int? Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string Createdby, 
            string USID, string SDID, string ClassStudying, string Term, string Courseid, string SourceS = "", string USIDs = "", string FatherName = "", string Dob = "", string PinCode = "")
        {
            string returnMsg = "";
            try
            {
                int? InquiryTypeid = 3;

                // Uses the same DOB rule as the _Pririro insert: null or empty selects the default
                // date, and other text must parse under the current culture.
                DateTime? DOB = string.IsNullOrEmpty(Dob) ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(Dob);
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                State = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : (State == "NL" ? "NG" : State)) : "UN";
                string HomePhone = Mobile;
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = "Outbound";
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
                byte? Aflag = 3;
                DateTime InquiryDate = DateTime.Now;
                DateTime FollowUpDate = DateTime.Now.AddDays(1);
                string Phone = Mobile;
                // A null mapping table throws at dt.Rows, which ends the call with the exception
                // text as the result.
                DataTable dt = GetStreamMapping(StrmCsrsMasterId.ToString());
                String Stream = "1", ProgramType = "3";
                int? Programmebatch = StrmCsrsMasterId;
                if (dt.Rows.Count > 0)
                {
                    Stream = dt.Rows[0]["StreamId"].ToString();
                    ProgramType = dt.Rows[0]["CourseHeadTypeID"].ToString();
                }

                string MKTPerson = Createdby;
                string RegDone = "";
                string Children = "";
                string ConcessionAdmissionScholarshipType = "";
                string CreatedByName = "";
                string MotherDesc = "";
                string Nationality = "";
                string ParentSalutation = "Mr.";
                string QualifyingExam = "";
                string SchoolAddress = "";
                string CreatedBy = Createdby;
                string EduSession = "";
                string IPAddress = "";
                string ScholarshipPercentage = "";
                string GFName = FatherName;
                string GOccupation = "";
                SqlConnection sqlConMsing = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"].ToString());
                SqlCommand cmd = new SqlCommand();
                try
                {
                    cmd.Connection = sqlConMsing;
                    cmd.Connection.Open();
                    string sp_name = "[LMS].[InsertLMSRecordAPI_SF]";
                    cmd.CommandText = sp_name;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = InquiryTypeid;
                    cmd.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                    cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                    cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                    cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                    cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = MotherDesc;
                    cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = GFName;
                    cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                    cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = QualifyingExam;
                    cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                    cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                    cmd.Parameters.Add("@Phone", SqlDbType.VarChar).Value = HomePhone;
                    cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                    cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                    cmd.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                    cmd.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = CreatedByName;
                    cmd.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                    cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolAddress;
                    cmd.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = ScholarshipPercentage;
                    cmd.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = Nationality;
                    cmd.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                    cmd.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                    cmd.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                    cmd.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                    cmd.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = CreatedBy;
                    cmd.Parameters.Add("@Stream", SqlDbType.VarChar).Value = Stream;
                    cmd.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = Convert.ToString(ProgramType);
                    cmd.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = Convert.ToString(Programmebatch);
                    cmd.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center;
                    cmd.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = InquiryType;
                    cmd.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                    cmd.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus;
                    cmd.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcessionAdmissionScholarshipType;
                    cmd.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = Children;
                    cmd.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                    cmd.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                    cmd.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = Remarks;
                    cmd.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                    cmd.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                    cmd.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = Courseid;
                    cmd.Parameters.Add("@SourceS", SqlDbType.VarChar).Value = SourceS;
                    // The caller's USID and SDID go to the procedure as given, without any
                    // normalisation. They are not read back afterwards.
                    cmd.Parameters.Add("@USID", SqlDbType.VarChar).Value = USID;
                    cmd.Parameters.Add("@SDID", SqlDbType.VarChar).Value = SDID;

                    var CampusId_ = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                    CampusId_.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(CampusId_);
                    cmd.Parameters.Add("@USIDs", SqlDbType.VarChar).Value = USIDs;
                    var returnMess = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                    returnMess.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnMess);
                    
                    cmd.ExecuteNonQuery();
                    cmd.Connection.Close();
                    // Only the message output is read. The method has no way to return a changed
                    // USID or SDID to the caller.
                    returnMsg = returnMess.Value.ToString();
                }
                finally
                {
                    if (sqlConMsing.State == ConnectionState.Open)
                    {
                        sqlConMsing.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                returnMsg += ex.Message;
            }
            return returnMsg;
        }
    }
}
