/*
 * Moves external exam results and student master data between SQL Server databases named in
 * configuration, an Oracle ERP database and a set of ARMS and Anthe stored procedures. Most
 * methods are thin wrappers: each opens a connection, binds parameters and runs one procedure. The
 * master-data path reads students from the ERP with one parameterized Oracle query and shapes the
 * DataTable by renaming columns and adding TID. It then deletes the old master through
 * DeleteExistingMaster and writes either one row through InsertSingleMasterData or all rows by
 * SqlBulkCopy into [ARMS].MasterDetails. Other groups push raw results, subject and difficulty
 * tables, queue logs, cache keys, tokens and registration data. Failure handling differs per
 * method: some log and rethrow, some log and return a status string, and some return an empty
 * table.
 */
#region --------------------------- All Using Directives-----------------------------
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using IxriDor.App_Code;
using static IxriDor.ViewModel.ExternalResultModel;
using System.Configuration;
using Oracle.ManagedDataAccess.Client;
using System.Web.Configuration;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using System.Xml.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
#endregion

namespace IxriDor.DataRepository.ExternalResult
{
    /// <summary>
    /// Between calls the class keeps only the sqlCon field. Every method that uses it first assigns
    /// a new SqlConnection inside a using statement, so no method depends on the field's earlier
    /// value. After such a call the field refers to a connection that has already been disposed.
    /// Connection strings are read from configuration inside each method: "ExternalResultPush" for
    /// SQL Server, the app setting "ErpConnetionScoreTool" for Oracle, and "AESLFMSDB" in
    /// GetRedisKeysForDeleteV2.
    /// </summary>
    public class ExternalResultDr
    {
        #region-----------------------Global Declaration-------------------------
        string sqlUSPName = string.Empty;

        string sqlQryText = string.Empty;

        SqlCommand sqlCommand;

        /// <summary>
        /// Runs once for each ExternalResultDr instance through ApiConnections. Every method here
        /// assigns its own SqlConnection to this field before using it, so this first connection is
        /// only the value the field holds until the first such call.
        /// </summary>
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();

        #endregion-------------------------------------------------------
        

        /// <summary>
        /// Copies every row of dt into ARMS.ExternalResults in one SqlBulkCopy pass, over a
        /// connection it opens itself. Columns are mapped by name, so dt must contain every source
        /// column listed below; a missing one makes WriteToServer throw. Nothing is caught here, so
        /// errors reach the caller. InsertExternalResultdtDataBulkCopyTb performs the same copy but
        /// catches failures and returns a status string.
        /// </summary>
        public void InsertExternalResultdtDataBulkCopy(DataTable dt)
        {
            // Reads the connection string on every call. A missing "ExternalResultPush" entry
            // makes the indexer return null, and ToString then throws NullReferenceException
            // before any connection is opened.
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                con.Open();
                // The bulk copy runs on the connection that was just opened. Both objects are
                // disposed when their using blocks end, including when WriteToServer throws.
                using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(con))
                {
                    // Once any mapping is added, only mapped columns are copied. Extra columns in
                    // dt are ignored, and destination columns without a mapping get their
                    // defaults. Adding a result field therefore needs a new mapping here and in
                    // the Tb variant.
                    sqlBulkCopy.DestinationTableName = "ARMS.ExternalResults";
                    sqlBulkCopy.ColumnMappings.Add("TID", "TID");
                    sqlBulkCopy.ColumnMappings.Add("Title", "Title");
                    sqlBulkCopy.ColumnMappings.Add("Groups", "Groups");
                    sqlBulkCopy.ColumnMappings.Add("PSID", "PSID");
                    sqlBulkCopy.ColumnMappings.Add("UserName", "UserName");
                    sqlBulkCopy.ColumnMappings.Add("RollNo", "RollNo");
                    sqlBulkCopy.ColumnMappings.Add("Email", "Email");
                    sqlBulkCopy.ColumnMappings.Add("CenterCode", "CenterCode");
                    sqlBulkCopy.ColumnMappings.Add("StateCode", "StateCode");
                    sqlBulkCopy.ColumnMappings.Add("Firstname", "Firstname");
                    sqlBulkCopy.ColumnMappings.Add("Phone", "Phone");
                    sqlBulkCopy.ColumnMappings.Add("StartTime", "StartTime");
                    sqlBulkCopy.ColumnMappings.Add("EndTime", "EndTime");
                    sqlBulkCopy.ColumnMappings.Add("TimeTaken", "TimeTaken");
                    sqlBulkCopy.ColumnMappings.Add("TotalQuestions", "TotalQuestions");
                    sqlBulkCopy.ColumnMappings.Add("TotalCorrectQuestions", "TotalCorrectQuestions");
                    sqlBulkCopy.ColumnMappings.Add("CorrectQuestions", "CorrectQuestions");
                    sqlBulkCopy.ColumnMappings.Add("TotalIncorrectQuestions", "TotalIncorrectQuestions");
                    sqlBulkCopy.ColumnMappings.Add("IncorrectQuestions", "IncorrectQuestions");
                    sqlBulkCopy.ColumnMappings.Add("TotalSkippedQuestions", "TotalSkippedQuestions");
                    sqlBulkCopy.ColumnMappings.Add("SkippedQuestions", "SkippedQuestions");
                    sqlBulkCopy.ColumnMappings.Add("TotalScore", "TotalScore");
                    sqlBulkCopy.ColumnMappings.Add("UserScore", "UserScore");
                    sqlBulkCopy.ColumnMappings.Add("Percentage", "Percentage");
                    sqlBulkCopy.ColumnMappings.Add("Percentile", "Percentile");
                    sqlBulkCopy.ColumnMappings.Add("Rank", "Rank");
                    sqlBulkCopy.ColumnMappings.Add("ReferenceRank", "ReferenceRank");
                    sqlBulkCopy.ColumnMappings.Add("PhysicsScore", "PhysicsScore");
                    sqlBulkCopy.ColumnMappings.Add("ChemistryScore", "ChemistryScore");
                    sqlBulkCopy.ColumnMappings.Add("BotanyScore", "BotanyScore");
                    sqlBulkCopy.ColumnMappings.Add("ZoologyScore", "ZoologyScore");
                    sqlBulkCopy.ColumnMappings.Add("BiologyScore", "BiologyScore");
                    sqlBulkCopy.ColumnMappings.Add("MathematicsScore", "MathematicsScore");
                    sqlBulkCopy.ColumnMappings.Add("SocialScienceScore", "SocialScienceScore");
                    sqlBulkCopy.ColumnMappings.Add("ScienceScore", "ScienceScore");
                    sqlBulkCopy.ColumnMappings.Add("MATScore", "MATScore");
                    sqlBulkCopy.ColumnMappings.Add("AchieversSectionScore", "AchieversSectionScore");
                    sqlBulkCopy.ColumnMappings.Add("AstronomyScore", "AstronomyScore");
                    sqlBulkCopy.ColumnMappings.Add("LogicalAndQuantitativeReasoningScore", "LogicalAndQuantitativeReasoningScore");
                    sqlBulkCopy.ColumnMappings.Add("EnglishLanguageScore", "EnglishLanguageScore");
                    sqlBulkCopy.ColumnMappings.Add("EverydayMathematicsScore", "EverydayMathematicsScore");
                    sqlBulkCopy.ColumnMappings.Add("MathematicalReasoningScore", "MathematicalReasoningScore");
                    sqlBulkCopy.ColumnMappings.Add("LogicalReasoningScore", "LogicalReasoningScore");
                    sqlBulkCopy.ColumnMappings.Add("AptitudeAndLogicalThinkingScore", "AptitudeAndLogicalThinkingScore");
                    sqlBulkCopy.ColumnMappings.Add("GeneralKnowledgeScore", "GeneralKnowledgeScore");
                    sqlBulkCopy.ColumnMappings.Add("EnglishScore", "EnglishScore");
                    sqlBulkCopy.ColumnMappings.Add("LanguageComprehensiveTestScore", "LanguageComprehensiveTestScore");
                    sqlBulkCopy.ColumnMappings.Add("ScholasticAptitudeTestScore", "ScholasticAptitudeTestScore");
                    sqlBulkCopy.ColumnMappings.Add("STTestTypeId", "STTestTypeId");
                    sqlBulkCopy.ColumnMappings.Add("STTestCodeNo", "STTestCodeNo");
                    sqlBulkCopy.ColumnMappings.Add("STMasterName", "STMasterName");
                    sqlBulkCopy.ColumnMappings.Add("STCenterCode", "STCenterCode");
                    sqlBulkCopy.ColumnMappings.Add("STExamDate", "STExamDate");
                    sqlBulkCopy.ColumnMappings.Add("STTestRecId", "STTestRecId");
                    sqlBulkCopy.ColumnMappings.Add("Source", "Source");
                    sqlBulkCopy.ColumnMappings.Add("Lastname", "Lastname");
                    sqlBulkCopy.ColumnMappings.Add("Tcountid", "Tcountid");
                    sqlBulkCopy.ColumnMappings.Add("BatchId", "BatchId");
                    // BatchSize keeps its default of 0, so all rows of dt go to the server as one
                    // batch.
                    sqlBulkCopy.WriteToServer(dt);
                }
            }
        }
        
        public void InsertExternalResultERP(string TID, string RollNo)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                // Exceptions are logged and passed on, so callers see when the procedure
                // failed.
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    // The using statement disposes sqlCon even when ExecuteNonQuery throws, so the
                    // explicit Close below only runs on the success path.
                    sqlCon.Open();
                    sqlCommand = new SqlCommand("[ARMS].[USP_ProcessExternalResult]", sqlCon);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Assigning .Value replaces the value first handed to AddWithValue, so the
                    // parameter carries TID, not the SqlDbType argument. The same pattern runs
                    // through the rest of the class.
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    sqlCommand.Parameters.AddWithValue("@RollNo", SqlDbType.VarChar).Value = RollNo;
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }                                           

            }
            catch (Exception ex)
            {
                // The request text is "TID, RollNo", for example "55, 123456". The plain throw
                // keeps the original stack trace for the caller.
                Util.ExLog.InsertAPILog("InsertExternalResultERP", "IxriDor", TID + ", " + RollNo, ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Builds a master name, reads the matching students from the ERP with one Oracle query,
        /// and hands the rows to SaveMasterDataForErp, which replaces the stored master for this
        /// TID and date. With RollNumber given, the query is narrowed to that roll number and only
        /// the first returned row is stored; without it, all rows are bulk copied. The outer catch
        /// logs and swallows every failure, including a delete failure rethrown from
        /// SaveMasterDataForErp, so the caller cannot tell success from failure. The MasterName
        /// argument is overwritten whenever fromDate parses.
        /// </summary>
        public void CraeteMaster(string fromDate, string Campus, string Examtype, string term,string MasterName,string MasterFrom,string stream,string erptype,
            string session,string Class, string TID, string RollNumber = "")
        {

            string json = "";
            string str = "";
            // Builds a request snapshot for the log. The "stream" and "session" labels have no
            // colon, so their values follow the label directly, as in ",stream2".
            json = "fromDate:" + fromDate + ",Campus:" + Campus + ",Examtype:" + Examtype + ",term:" + term + ",MasterName:" + MasterName +
                ",MasterFrom:" + MasterFrom + ",stream" + stream + ",erptype:" + erptype + ",session" + session + ",Class:" + Class +
                ",TID:" + TID + ",RollNumber:" + (string.IsNullOrEmpty(RollNumber) ? "" : RollNumber);
            // Logs the inputs before any work, so they are recorded even when a later step fails.
            IxriDor.Util.ExLog.InsertAPILog("CraeteMasterBeforeOne", "IxriDor", json, json);
            string strcol = "";

            string queryStrings = "";
            // The Oracle adapter fills this table. It stays empty if anything before Fill throws.
            DataTable dtsession = new DataTable();
            

            try
            {

            // Maps the numeric stream code to the academic group that is bound to :streamId and
            // used in the master name: "1" gives "SOM", "2" gives "SOE", "3" gives "SOF". Any
            // other value, including null, leaves it as an empty string.
            string stream1 = "";
                 if(stream == "1")
                    {
                stream1 = "SOM";
               }
               else if(stream == "2"){
                stream1 = "SOE";
              } 
              else if(stream == "3"){
                    stream1 = "SOF";
                }
                
                // This is the ERP exam-date text bound to :examDate. It stays empty when fromDate
                // cannot be converted.
                string fromdates = "";
                try
                {
                    // In a custom date format, "/" stands for the culture's date separator. A
                    // culture that uses "-" produces "06-10-2020", and the Replace turns it back
                    // into "06/10/2020". This string later becomes the ExamDate that
                    // DeleteExistingMaster matches on.
                    str = Convert.ToDateTime(fromDate).ToString("dd/MM/yyyy").Replace("-", "/");
                // Worked example: Examtype "FT", stream "2", Class "10", term "2201", fromDate 6
                // October 2020 and TID "55" give "FT_SOE_888_10_2201_06102020_55". The date
                // separators are stripped, so the date part is eight digits.
                MasterName = Examtype + "_" + stream1 +"_888_" +Class +"_" + term +"_" + str.Replace("/", "").Replace("-", "")+"_"+TID;
                    DateTime todate = Convert.ToDateTime(fromDate);
                    // The "dd-MMM-yy" text, for example "06-Oct-20" under an English culture, is
                    // compared with a.exam_dt and CT.Examdate in the query. The month abbreviation
                    // comes from the current culture.
                    fromdates = todate.ToString("dd-MMM-yy");
                    json = "MasterName:" + MasterName +",date:"+ todate + ",strdate:" + fromdates; 
                    IxriDor.Util.ExLog.InsertAPILog("CraeteMasterBeforetwo", "IxriDor", json, json);
                }
                catch (Exception em)
                {
                    // A bad fromDate is only logged. MasterName keeps the caller's value, str and
                    // fromdates stay empty, and the query still runs with an empty exam date.
                    IxriDor.Util.ExLog.InsertAPILog("exceptionCraeteMasterInDatetime", "IxriDor", json, em.ToString());

                }

                // Reads the Oracle connection string from app settings. A missing key makes
                // ToString throw, and the outer catch logs it.
                string ss = ConfigurationManager.AppSettings["ErpConnetionScoreTool"].ToString();

            // The connection is not in a using block. It is opened just before Fill and closed
            // right after it.
            OracleConnection Conn = new OracleConnection(ss);
                OracleCommand cmd = new OracleCommand();
                // OracleCommand timeouts are in seconds, so 99999 is about 27.8 hours.
                cmd.CommandTimeout = 99999;
            cmd.Connection = Conn;
                // Binding by name is needed here. :sessionYear, :erpType, :streamId, :term and
                // :examDate each appear more than once, and the parameters are added in a
                // different order from the placeholders, so positional binding would pair the
                // wrong values.
                cmd.BindByName = true;
                string erpsn = "";
                erpsn = erptype;
            // The CTE collects one row per student who matches the exam date, term, subject text,
            // academic group and class. Campuses are matched by comparing characters 3 to 5 of
            // BUSINESS_UNIT with the first three characters of campus; Oracle reads SUBSTR
            // position 0 as 1. The outer select joins PS_campus_tbl again to take its descr as
            // CENTRENAME, and applies the exam-date filter a second time.
            queryStrings += " with cte as ( ";

                // Literal columns fill master fields that the ERP has no value for: ' ' for REGNO,
                // '0' for TESTRECID, '888' for CENTERID and 'ExternalResult' for Createdby. ROLLNO
                // comes from AES_EXT_ROLL_NO when erpType is 'anthe', and from the latest
                // PS_AES_ROLLNBR row otherwise. The PS_NAMES subquery keeps each student's most
                // recently updated name. The PS_AES_ROLLNBR subquery keeps the highest effdt per
                // student, course, term and external system, for course ids starting with '1'.
                // Createddate is DateTime.Now written into the SQL text in the current culture's
                // format.
                queryStrings += " select distinct  :masterName as MASTERNAME,' ' as REGNO,'0' as TESTRECID,:sessionYear as  SESSIONYEAR,k.campus as CENTERCODE," 
             + "  case when :erpType = 'anthe' then AES_EXT_ROLL_NO  else  d.EXTERNAL_SYSTEM_ID end as ROLLNO,' ' as  SECTION,"
             + " '0' as SCRROLLNO, e.first_name || ' ' || e.LAST_NAME as NAME ,c.AES_FATHER_NAME as GFNAME,c.AES_MOTHER_NAME as MOTHERNAME, h.descr as GOCCUPATION," 
             + " TO_CHAR(f.BIRTHDATE , 'YYYY-MM-DD') AS DOB,f.BIRTHPLACE as ADDRESS,o.Descr as State,g.NATIONAL_ID as PHONE,g.NATIONAL_ID as OTHERPHONE,g.NATIONAL_ID as MOBILE, "
             + " j.EMAIL_ADDR as EMAIL,c.AES_SCHOL_CAT as CATEGORYs,i.descr as Schoolname,c.PERCENTAGE,c.BLOOD_TYPE as BLOODGROUP,a.Emplid as USERID,"
             + " p.PASSWORD as PASSWORD,:streamId  as STREAMID, ' ' as BATCHID, k.descr as CENTRENAME,' ' as REMARKS," 
             + " b.COURSE_TITLE_LONG as COURSENAME, '888'  as CENTERID , "
             + " :sessionYear as SESSIONs, :sessionYear as COURSESESSION,a.aes_Class_CD CLASSNBR,n.state as STATEID,a.Emplid as PSID, "
             + " :examType as ExamType, 'ExternalResult' as Createdby,'"+DateTime.Now+"' as Createddate, "
             + " a.EXAM_DT as Examdate,:masterFrom as MasterFrom ,:masterCenter as MasterCenter "
             + " FROM PS_AES_ITEMEXAM1 a  inner join PS_CRSE_CATALOG b on a.crse_id=b.crse_id  "
             + " inner join PS_CRSE_OFFER co on a.CRSE_ID=co.CRSE_ID and  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(co.campus ,0,3) "
             + " inner join PS_AES_PERSON_TBL c on a.EMPLID =c.EMPLID "
             + " inner join (select  ps.EMPLID, ps.first_name,ps.last_name from PS_NAMES ps inner join  (select max(Lastupddttm) lastdate ,emplid from PS_NAMES  group by emplid) pt on ps.emplid =pt.emplid and ps.Lastupddttm = pt.lastdate) e on  a.EMPLID =e.EMPLID  "
             + " inner join PS_Person f on a.EMPLID = f.EMPLID  "
             + " inner join PS_PERS_NID g on a.EMPLID = g.EMPLID and g.PRIMARY_NID='Y'   "
             + " inner join PS_campus_tbl k on  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(k.campus ,0,3)  and k.eff_status ='A'    "
             + " left join (select * from PS_AES_ROLLNBR x where strm =:term and Effdt =(select max(effdt) from PS_AES_ROLLNBR y where y.emplid=x.emplid and y.crse_id=x.crse_id and y.strm=x.strm and y.external_system=x.external_system) and crse_id like '1%' )  d on a.emplid = d.EMPLID and a.CRSE_ID =d.CRSE_ID    "
             + " left join PS_US_SOC_TBL h on c.US_SOC_CD = h.us_soc_cd   "
             + " left join ps_EXT_ORG_TBL i on c.ext_org_id = i.ext_org_id  "
             + " left join PS_EMAIL_Addresses j on c.emplid = j.emplid and j.PREF_EMAIL_FLAG='Y'   "
             + " left join PS_LOCATION_TBL n on k.location = n.location and n.Country ='IND'  and n.EFF_STATUS ='A'  "
             + " left join PS_State_tbl o on n.state =o.state and o.Country ='IND'  "
             + " left join PS_AES_STDNT_PSWD p on a.emplid = p.emplid and a.crse_id =p.crse_id and a.strm =p.strm    "
             + " where a.exam_dt=:examDate and   a.strm =:term and lower(co.Subject ) like  '%' || :erpType || '%' and co.ACAD_GROUP =:streamId "
             + "  and a.aes_Class_CD =:classCode "
                    + " ) select distinct MASTERNAME,REGNO,	TESTRECID,SESSIONYEAR,CA.CAMPUS CENTERCODE,ROLLNO,SECTION,SCRROLLNO,NAME, GFNAME,MOTHERNAME,GOCCUPATION,DOB,ADDRESS,STATE,	PHONE,	OTHERPHONE,	MOBILE,	EMAIL	,CATEGORYS,	SCHOOLNAME,	PERCENTAGE,	BLOODGROUP, USERID,	PASSWORD,	STREAMID,	BATCHID,CA.descr	CENTRENAME,	REMARKS,	COURSENAME,	CENTERID,	SESSIONS	,COURSESESSION, "
                    + "  CLASSNBR	,STATEID,	PSID,	EXAMTYPE	,CREATEDBY	,CREATEDDATE	,EXAMDATE,	MASTERFROM,	MASTERCENTER "
                    + " from cte "
                    + " CT inner join PS_campus_tbl CA "
                     + " on CA.campus = Ct.Centercode "
                     + "  where CT.Examdate=:examDate";
            // The roll-number condition and its parameter below are added under the same test.
            // Both must change together, because a placeholder with no bound parameter makes the
            // query fail.
            if (!string.IsNullOrEmpty(RollNumber))
            {
                queryStrings += " and ROLLNO=:rollNumber";
            }

                // Logs the full SQL text together with the request snapshot. Parameter values are
                // not part of that text.
                IxriDor.Util.ExLog.InsertAPILog("CraeteMaster-ERPQuery", "IxriDor", queryStrings, json);

                // Null strings are bound as "".
                cmd.Parameters.Add(new OracleParameter("masterName", MasterName ?? ""));
                cmd.Parameters.Add(new OracleParameter("sessionYear", session ?? ""));
                // erpType is lower-cased because the query compares it with lower(co.Subject) and
                // with 'anthe'. A null erptype throws on ToLower, and the outer catch logs it.
                cmd.Parameters.Add(new OracleParameter("erpType", erpsn.ToLower()));
                cmd.Parameters.Add(new OracleParameter("streamId", stream1));
                cmd.Parameters.Add(new OracleParameter("examType", Examtype ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterFrom", MasterFrom ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterCenter", Campus ?? ""));
                cmd.Parameters.Add(new OracleParameter("term", term ?? ""));
                // Binds the "dd-MMM-yy" text built above, or "" when parsing failed.
                cmd.Parameters.Add(new OracleParameter("examDate", fromdates));
                cmd.Parameters.Add(new OracleParameter("classCode", Class ?? ""));
                if (!string.IsNullOrEmpty(RollNumber))
                {
                    cmd.Parameters.Add(new OracleParameter("rollNumber", RollNumber));
                }

                // The command text is set only after all parameters are bound. The text logged
                // above is exactly what runs.
                cmd.CommandText = queryStrings;
            cmd.Connection.Open();

            OracleDataAdapter olda = new OracleDataAdapter(cmd);
            // The adapter uses the connection that is already open and leaves it open, so the next
            // line has to close it.
            olda.Fill(dtsession);
            cmd.Connection.Close();
            // Oracle returns unquoted aliases in upper case, such as CATEGORYS and SESSIONS. The
            // DataColumnCollection lookup falls back to a case-insensitive match, so these lines
            // find them. The new names, CATEGORY and SESSION, are the ones the bulk-copy mapping
            // and InsertSingleMasterData read.
            dtsession.Columns["CATEGORYs"].ColumnName = "CATEGORY";
            dtsession.Columns["SESSIONs"].ColumnName = "SESSION";
            // Every row receives the caller's TID. The bulk copy maps it to the TID column, and
            // InsertSingleMasterData sends it as @TID.
            dtsession.Columns.Add("TID", typeof(string));
            foreach (DataRow row in dtsession.Rows)
                {
                    row["TID"] = TID;
                }

                // With no ERP rows, nothing is deleted or saved, so an existing master stays as it
                // was.
                if (dtsession != null && dtsession.Rows.Count >0)
                {                    
                    // MasterUploadType 1 is passed through. str, in dd/MM/yyyy form, becomes the
                    // exam date that the delete matches on.
                    SaveMasterDataForErp(dtsession, MasterName, 1, TID,str, RollNumber);
                }
            }
            catch (Exception em)
            {
                // Logs the SQL text with the error and does not rethrow.
                IxriDor.Util.ExLog.InsertAPILog("CraeteMaster", "IxriDor", queryStrings, em.ToString());
            }

        }

        /// <summary>
        /// Removes the stored master rows for a TID, exam-date text and master name through
        /// [ARMS].[DeleteExternalMasterDetails]. The date arrives as whatever text the caller
        /// built, for example "06/10/2020" from CraeteMaster. A null or empty RollNumber is sent as
        /// DBNull instead of a string. Errors are logged and rethrown. SaveMasterDataForErp and
        /// DeleteInsertBulkMasterData rely on that rethrow to skip the insert after a failed
        /// delete.
        /// </summary>
        public void DeleteExistingMaster(string TID, string examDate,string MasterName,string RollNumber)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();
                    // The procedure runs on a connection owned by this call. The delete is
                    // therefore not in a transaction with the insert that follows it in the
                    // callers.
                    sqlCommand = new SqlCommand("[ARMS].[DeleteExternalMasterDetails]", sqlCon);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    sqlCommand.Parameters.AddWithValue("@ExamDate", SqlDbType.VarChar).Value = examDate;
                    sqlCommand.Parameters.AddWithValue("@MasterName", SqlDbType.VarChar).Value = MasterName;
                    // The cast to object gives both branches of the conditional the same type.
                    // Without it, DBNull and string would not compile together.
                    sqlCommand.Parameters.AddWithValue("@RollNumber", SqlDbType.VarChar).Value = (string.IsNullOrEmpty(RollNumber)?DBNull.Value:(object)RollNumber);
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }

            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("DeleteExistingMaster", "IxriDor", TID + ", " + MasterName, ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Returns the rows of [ARMS].[USP_GetMasterDetailsExternalTestType] for a TID and an
        /// optional roll number; empty or null is sent as DBNull. Exceptions are swallowed without
        /// logging, so a failure returns the same empty table as no match.
        /// </summary>
        public DataTable GetDetails(string TID,string RollNumber)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            DataTable _dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("[ARMS].[USP_GetMasterDetailsExternalTestType]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    cmd.Parameters.AddWithValue("@RollNumber", SqlDbType.VarChar).Value = (string.IsNullOrEmpty(RollNumber) ? DBNull.Value : (object)RollNumber);
                    SqlDataAdapter da = new SqlDataAdapter
                    {
                        SelectCommand = cmd
                    };
                    // Fill opens and closes the connection itself when needed. Here the connection
                    // is already open, so the Close below ends it.
                    da.Fill(_dt);
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            { }
            // On every path the table is returned: filled, empty when nothing matched, or empty
            // after an error.
            return _dt;
        }

        /// <summary>
        /// Replaces a master by deleting the old rows and then inserting the new ones. A roll
        /// number chooses the single-row path, which stores only dt.Rows[0]; otherwise all rows go
        /// into [ARMS].MasterDetails by SqlBulkCopy. Delete failures propagate through the rethrow
        /// below. Bulk-copy errors are not caught here either and reach the caller. Single-row
        /// insert errors are swallowed inside InsertSingleMasterData.
        /// </summary>
        public void SaveMasterDataForErp(DataTable dt,string customFileName, int MasterUploadType,string TID,string fromDate,string RollNumber)
        {   
            

            // This connection string is used only by the bulk copy; the delete and single-row
            // insert each read their own.
            string connectionString = ConfigurationManager.ConnectionStrings["ExternalResultPush"].ConnectionString;
            try
            {
                // Old rows for this TID/date/master (and roll number, when given) are removed
                // first, so a rerun replaces the master rather than duplicating it.
                // If the delete fails, the error is logged and passed on, so the insert below does
                // not run.
                DeleteExistingMaster(TID, fromDate, customFileName, RollNumber);
            }
            catch(Exception minEx)
            {
                Util.ExLog.InsertAPILog("SaveMasterDataForErp-Delete", "IxriDor", TID, minEx.ToString());
                throw;
            }
            
            // With a roll number, dt comes from a query for one student, so its first row is the
            // one stored. Any further rows are ignored.
            if(!string.IsNullOrEmpty(RollNumber))
            {
                // The return skips the bulk copy, so the single-row and bulk paths never both run.
                InsertSingleMasterData(dt);
                return;
            }

            // Built from a connection string, so SqlBulkCopy opens and closes its own connection.
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connectionString))
            {                     
                 // Mapped by name, so every source column named here must exist in dt. SESSION and
                 // CLASSNBR exist in the ERP table but have no mapping, so they are not copied on
                 // this path.
                 bulkCopy.ColumnMappings.Add("MASTERNAME", "MASTERNAME");
                 bulkCopy.ColumnMappings.Add("REGNO","REGNO");
                 bulkCopy.ColumnMappings.Add("TESTRECID", "TESTRECID");
                 bulkCopy.ColumnMappings.Add("SESSIONYEAR", "SESSIONYEAR");
                 bulkCopy.ColumnMappings.Add("CENTERCODE", "CENTERCODE");
                 bulkCopy.ColumnMappings.Add("ROLLNO", "ROLLNO");
                 bulkCopy.ColumnMappings.Add("SECTION", "SECTION");
                 bulkCopy.ColumnMappings.Add("SCRROLLNO", "SCRROLLNO");
                 bulkCopy.ColumnMappings.Add("NAME", "NAME");
                 bulkCopy.ColumnMappings.Add("GFNAME", "GFNAME");
                 bulkCopy.ColumnMappings.Add("MOTHERNAME", "MOTHERNAME");
                 bulkCopy.ColumnMappings.Add("GOCCUPATION", "GOCCUPATION");
                 bulkCopy.ColumnMappings.Add("DOB", "DOB");
                 bulkCopy.ColumnMappings.Add("ADDRESS", "ADDRESS");
                 bulkCopy.ColumnMappings.Add("STATE", "STATE");
                 bulkCopy.ColumnMappings.Add("PHONE", "PHONE");
                 bulkCopy.ColumnMappings.Add("OTHERPHONE", "OTHERPHONE");
                 bulkCopy.ColumnMappings.Add("MOBILE", "MOBILE");
                 bulkCopy.ColumnMappings.Add("EMAIL", "EMAIL");
                 bulkCopy.ColumnMappings.Add("CATEGORY", "CATEGORY");
                 bulkCopy.ColumnMappings.Add("SCHOOLNAME", "SCHOOLNAME");
                 bulkCopy.ColumnMappings.Add("PERCENTAGE", "PERCENTAGE");
                 bulkCopy.ColumnMappings.Add("USERID", "USERID");
                 bulkCopy.ColumnMappings.Add("BLOODGROUP", "BLOODGROUP");
                 bulkCopy.ColumnMappings.Add("PASSWORD", "PASSWORD");
                 bulkCopy.ColumnMappings.Add("STREAMID", "STREAMID");
                 bulkCopy.ColumnMappings.Add("BATCHID", "BATCHID");
                 bulkCopy.ColumnMappings.Add("CENTRENAME", "CENTRENAME");
                 bulkCopy.ColumnMappings.Add("REMARKS", "REMARKS");
                 bulkCopy.ColumnMappings.Add("COURSENAME", "COURSENAME");
                 bulkCopy.ColumnMappings.Add("CENTERID", "CENTERID");
                 bulkCopy.ColumnMappings.Add("COURSESESSION", "COURSESESSION");
                 bulkCopy.ColumnMappings.Add("STATEID", "STATEID");
                 bulkCopy.ColumnMappings.Add("PSID", "PSID");
                 bulkCopy.ColumnMappings.Add("ExamType", "ExamType");
                 bulkCopy.ColumnMappings.Add("createdby", "createdby");
                 bulkCopy.ColumnMappings.Add("Createddate", "Createddate");
                 bulkCopy.ColumnMappings.Add("Examdate", "Examdate");
                 bulkCopy.ColumnMappings.Add("MasterFrom", "MasterFrom");
                 bulkCopy.ColumnMappings.Add("MasterCenter", "MasterCenter");
                 bulkCopy.ColumnMappings.Add("TID","TID");
                 // The destination name includes the schema because the bulk copy has no default
                 // schema of its own to fall back on.
                 bulkCopy.DestinationTableName = "[ARMS].MasterDetails";
                // Above 2500 rows the copy is sent in batches of 1000. For example, 6000 rows go
                // as 6 batches, while 2500 rows or fewer go as one batch because BatchSize stays
                // 0.
                if (dt.Rows.Count > 2500)
                    bulkCopy.BatchSize = 1000;
                bulkCopy.WriteToServer(dt);
            }
        }

        /// <summary>
        /// Uses the same copy and mappings as InsertExternalResultdtDataBulkCopy, but returns
        /// "Success" or "Failed" instead of throwing. On failure the error goes to
        /// InsertCallTBResultAPIExLogs together with the caller's Nid and TimeSpan, which default
        /// to empty strings.
        /// </summary>
        public string InsertExternalResultdtDataBulkCopyTb(DataTable dt, String Nid = "", String TimeSpan = "")
        {
           string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    // The bulk copy uses the open connection, and both are disposed before
                    // "Success" is returned.
                    using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(con))
                    {
                        sqlBulkCopy.DestinationTableName = "ARMS.ExternalResults";
                        sqlBulkCopy.ColumnMappings.Add("TID", "TID");
                        sqlBulkCopy.ColumnMappings.Add("Title", "Title");
                        sqlBulkCopy.ColumnMappings.Add("Groups", "Groups");
                        sqlBulkCopy.ColumnMappings.Add("PSID", "PSID");
                        sqlBulkCopy.ColumnMappings.Add("UserName", "UserName");
                        sqlBulkCopy.ColumnMappings.Add("RollNo", "RollNo");
                        sqlBulkCopy.ColumnMappings.Add("Email", "Email");
                        sqlBulkCopy.ColumnMappings.Add("CenterCode", "CenterCode");
                        sqlBulkCopy.ColumnMappings.Add("StateCode", "StateCode");
                        sqlBulkCopy.ColumnMappings.Add("Firstname", "Firstname");
                        sqlBulkCopy.ColumnMappings.Add("Phone", "Phone");
                        sqlBulkCopy.ColumnMappings.Add("StartTime", "StartTime");
                        sqlBulkCopy.ColumnMappings.Add("EndTime", "EndTime");
                        sqlBulkCopy.ColumnMappings.Add("TimeTaken", "TimeTaken");
                        sqlBulkCopy.ColumnMappings.Add("TotalQuestions", "TotalQuestions");
                        sqlBulkCopy.ColumnMappings.Add("TotalCorrectQuestions", "TotalCorrectQuestions");
                        sqlBulkCopy.ColumnMappings.Add("CorrectQuestions", "CorrectQuestions");
                        sqlBulkCopy.ColumnMappings.Add("TotalIncorrectQuestions", "TotalIncorrectQuestions");
                        sqlBulkCopy.ColumnMappings.Add("IncorrectQuestions", "IncorrectQuestions");
                        sqlBulkCopy.ColumnMappings.Add("TotalSkippedQuestions", "TotalSkippedQuestions");
                        sqlBulkCopy.ColumnMappings.Add("SkippedQuestions", "SkippedQuestions");
                        sqlBulkCopy.ColumnMappings.Add("TotalScore", "TotalScore");
                        sqlBulkCopy.ColumnMappings.Add("UserScore", "UserScore");
                        sqlBulkCopy.ColumnMappings.Add("Percentage", "Percentage");
                        sqlBulkCopy.ColumnMappings.Add("Percentile", "Percentile");
                        sqlBulkCopy.ColumnMappings.Add("Rank", "Rank");
                        sqlBulkCopy.ColumnMappings.Add("ReferenceRank", "ReferenceRank");
                        sqlBulkCopy.ColumnMappings.Add("PhysicsScore", "PhysicsScore");
                        sqlBulkCopy.ColumnMappings.Add("ChemistryScore", "ChemistryScore");
                        sqlBulkCopy.ColumnMappings.Add("BotanyScore", "BotanyScore");
                        sqlBulkCopy.ColumnMappings.Add("ZoologyScore", "ZoologyScore");
                        sqlBulkCopy.ColumnMappings.Add("BiologyScore", "BiologyScore");
                        sqlBulkCopy.ColumnMappings.Add("MathematicsScore", "MathematicsScore");
                        sqlBulkCopy.ColumnMappings.Add("SocialScienceScore", "SocialScienceScore");
                        sqlBulkCopy.ColumnMappings.Add("ScienceScore", "ScienceScore");
                        sqlBulkCopy.ColumnMappings.Add("MATScore", "MATScore");
                        sqlBulkCopy.ColumnMappings.Add("AchieversSectionScore", "AchieversSectionScore");
                        sqlBulkCopy.ColumnMappings.Add("AstronomyScore", "AstronomyScore");
                        sqlBulkCopy.ColumnMappings.Add("LogicalAndQuantitativeReasoningScore", "LogicalAndQuantitativeReasoningScore");
                        sqlBulkCopy.ColumnMappings.Add("EnglishLanguageScore", "EnglishLanguageScore");
                        sqlBulkCopy.ColumnMappings.Add("EverydayMathematicsScore", "EverydayMathematicsScore");
                        sqlBulkCopy.ColumnMappings.Add("MathematicalReasoningScore", "MathematicalReasoningScore");
                        sqlBulkCopy.ColumnMappings.Add("LogicalReasoningScore", "LogicalReasoningScore");
                        sqlBulkCopy.ColumnMappings.Add("AptitudeAndLogicalThinkingScore", "AptitudeAndLogicalThinkingScore");
                        sqlBulkCopy.ColumnMappings.Add("GeneralKnowledgeScore", "GeneralKnowledgeScore");
                        sqlBulkCopy.ColumnMappings.Add("EnglishScore", "EnglishScore");
                        sqlBulkCopy.ColumnMappings.Add("LanguageComprehensiveTestScore", "LanguageComprehensiveTestScore");
                        sqlBulkCopy.ColumnMappings.Add("ScholasticAptitudeTestScore", "ScholasticAptitudeTestScore");
                        sqlBulkCopy.ColumnMappings.Add("STTestTypeId", "STTestTypeId");
                        sqlBulkCopy.ColumnMappings.Add("STTestCodeNo", "STTestCodeNo");
                        sqlBulkCopy.ColumnMappings.Add("STMasterName", "STMasterName");
                        sqlBulkCopy.ColumnMappings.Add("STCenterCode", "STCenterCode");
                        sqlBulkCopy.ColumnMappings.Add("STExamDate", "STExamDate");
                        sqlBulkCopy.ColumnMappings.Add("STTestRecId", "STTestRecId");
                        sqlBulkCopy.ColumnMappings.Add("Source", "Source");
                        sqlBulkCopy.ColumnMappings.Add("Lastname", "Lastname");
                        sqlBulkCopy.ColumnMappings.Add("Tcountid", "Tcountid");
                        sqlBulkCopy.ColumnMappings.Add("BatchId", "BatchId");
                        sqlBulkCopy.WriteToServer(dt);
                    }
                }
                return "Success";
            }
            catch (Exception emet)
            {
                // The method name and exception text are logged. The request slot is left empty,
                // so the rows themselves are not recorded.
                InsertCallTBResultAPIExLogs(Nid, TimeSpan, "InsertExternalResultdtDataBulkCopyTb", "", emet.ToString());
                return "Failed";
            }
         }

        public string InsertExternalResultDataProcTb(DataTable dt, String Nid = "", String TimeSpan = "")
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {               
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    SqlCommand sqlCommand;

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalResultTB_Bulk]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Assigning a DataTable as the value makes SqlClient send it as a table-valued
                    // parameter.
                    sqlCommand.Parameters.AddWithValue("@dt", SqlDbType.Udt).Value = dt;
                    sqlCommand.ExecuteNonQuery();
                    con.Close();
                }
                // "Success" only means the procedure ran without raising an error; nothing it
                // returns is inspected.
                return "Success";
            }
            catch (Exception emet)
            {
                InsertCallTBResultAPIExLogs(Nid, TimeSpan, "InsertExternalResultDataProcTb", "", emet.ToString());
                return "Failed";
            }
        }

        public void ProcessExternalResult(string TID, string RollNo, string BatchId)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();
                    sqlCommand = new SqlCommand("[ARMS].[USP_ProcessExternalResult]", sqlCon);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    sqlCommand.Parameters.AddWithValue("@RollNo", SqlDbType.VarChar).Value = RollNo;
                    // A null BatchId is assigned as a plain null Value, not as DBNull as the
                    // raw-insert methods do.
                    sqlCommand.Parameters.AddWithValue("@BatchId", SqlDbType.VarChar).Value = BatchId;
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }

            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("ProcessExternalResult", "IxriDor", TID + ", " + RollNo + ", " + BatchId, ex.ToString());
                

            }
        }

        /// <summary>
        /// Returns the rows of [ARMS].[USP_GetPatternDetailsExt] for a TID. As in GetDetails, an
        /// error is swallowed without logging and an empty table comes back.
        /// </summary>
        public DataTable GetPatternDetails(string TID)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            DataTable _dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("[ARMS].[USP_GetPatternDetailsExt]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    
                    SqlDataAdapter da = new SqlDataAdapter();
                    da.SelectCommand = cmd;
                    // The command is attached through the SelectCommand property. This works the
                    // same way as the constructor form used in GetDetails.
                    da.Fill(_dt);
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            { }
            // Callers cannot tell from the table whether the lookup failed or simply found
            // nothing.
            return _dt;
        }

        /// <summary>
        /// Stores one subject's answer strings and marks for a roll number and TID through
        /// [ARMS].[USP_InsertDataTestRecordDetails]. finalCQ, finalWQ and finalSQ go as the right,
        /// wrong and blank answer texts. Errors are logged with "TID, RollNo, subid" and swallowed,
        /// so a caller looping over subjects continues after a failed subject.
        /// </summary>
        public void InsertDataTestRecordDetails(int subid, string RollNo, string finalCQ, string finalWQ, string finalSQ, double Marks, 
            string TID)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();
                    sqlCommand = new SqlCommand("[ARMS].[USP_InsertDataTestRecordDetails]", sqlCon);

                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // subid is sent as an int.
                    sqlCommand.Parameters.AddWithValue("@SubjectID", SqlDbType.Int).Value = subid;
                    sqlCommand.Parameters.AddWithValue("@RollNo", SqlDbType.VarChar).Value = RollNo;
                    sqlCommand.Parameters.AddWithValue("@RightAnswer", SqlDbType.VarChar).Value = finalCQ;
                    sqlCommand.Parameters.AddWithValue("@WrongAnswer", SqlDbType.VarChar).Value = finalWQ;
                    sqlCommand.Parameters.AddWithValue("@BlankAnswer", SqlDbType.VarChar).Value = finalSQ;
                    sqlCommand.Parameters.AddWithValue("@Marks", SqlDbType.Decimal).Value = Marks;
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = TID;
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }

            }
            catch (Exception ex)
            {
                // The log text is ordered TID, roll number, subject id; for example "55, 123456,
                // 3".
                Util.ExLog.InsertAPILog("InsertDataTestRecordDetails", "IxriDor", TID + ", " + RollNo + ", " + subid, ex.ToString());
               
               
            }
        }

        /// <summary>
        /// Saves one raw pushed result with its batch id. It returns the first column of the
        /// procedure's first result row as text, which is kept in suuID. Any failure returns
        /// "false" after logging the BatchId. That includes a procedure that returns no row:
        /// ExecuteScalar then gives null and ToString throws.
        /// </summary>
        public string InsertRawExternalResult(PushRawExternalResultModel exRawResult, string BatchId)
        {
            // This is the value returned on success. The catch overwrites it with "false".
            string suuID = "";
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlcmd;
                    sqlCon.Open();
                    sqlcmd = new SqlCommand("[ARMS].[USP_InsertInsertRawExternalResultData]", sqlCon);

                    sqlcmd.CommandType = CommandType.StoredProcedure;

                    // Reference-type fields map null to DBNull. StartTime and EndTime are passed
                    // directly.
                    sqlcmd.Parameters.AddWithValue("@ExamUniqueID", SqlDbType.VarChar).Value = exRawResult.ExamUniqueID ==null? (object)DBNull.Value : exRawResult.ExamUniqueID;
                    sqlcmd.Parameters.AddWithValue("@Title", SqlDbType.VarChar).Value = exRawResult.Title == null ? (object)DBNull.Value : exRawResult.Title;
                    sqlcmd.Parameters.AddWithValue("@Groups", SqlDbType.VarChar).Value = exRawResult.Groups == null ? (object)DBNull.Value : exRawResult.Groups;
                    sqlcmd.Parameters.AddWithValue("@UserName", SqlDbType.VarChar).Value = exRawResult.UserName == null ? (object)DBNull.Value : exRawResult.UserName;
                    sqlcmd.Parameters.AddWithValue("@PSID", SqlDbType.VarChar).Value = exRawResult.PSID == null ? (object)DBNull.Value : exRawResult.PSID;
                    sqlcmd.Parameters.AddWithValue("@RollNo", SqlDbType.VarChar).Value = exRawResult.RollNo == null ? (object)DBNull.Value : exRawResult.RollNo;
                    sqlcmd.Parameters.AddWithValue("@Email", SqlDbType.VarChar).Value = exRawResult.Email == null ? (object)DBNull.Value : exRawResult.Email;
                    sqlcmd.Parameters.AddWithValue("@FirstName", SqlDbType.VarChar).Value = exRawResult.FirstName == null ? (object)DBNull.Value : exRawResult.FirstName;
                    sqlcmd.Parameters.AddWithValue("@LastName", SqlDbType.VarChar).Value = exRawResult.LastName == null ? (object)DBNull.Value : exRawResult.LastName;
                    sqlcmd.Parameters.AddWithValue("@StartTime", SqlDbType.DateTime).Value = exRawResult.StartTime;
                    sqlcmd.Parameters.AddWithValue("@EndTime", SqlDbType.DateTime).Value = exRawResult.EndTime;
                    sqlcmd.Parameters.AddWithValue("@TimeTaken", SqlDbType.VarChar).Value = exRawResult.TimeTaken == null ? (object)DBNull.Value : exRawResult.TimeTaken;
                    sqlcmd.Parameters.AddWithValue("@ExamNameType", SqlDbType.VarChar).Value = exRawResult.ExamNameType == null ? (object)DBNull.Value : exRawResult.ExamNameType;
                    sqlcmd.Parameters.AddWithValue("@AttemptedQuestionsSequence", SqlDbType.VarChar).Value = exRawResult.AttemptedQuestionsSequence == null ? (object)DBNull.Value : exRawResult.AttemptedQuestionsSequence;
                    // A null BatchId becomes DBNull here, unlike ProcessExternalResult, which
                    // assigns it as is.
                    sqlcmd.Parameters.AddWithValue("@BatchId", SqlDbType.VarChar).Value = BatchId == null ? (object)DBNull.Value : BatchId;
                    // DOB is parsed with the current culture. An empty value gives DBNull, and an
                    // unparsable one also gives DBNull through the catch. The parameter is added
                    // exactly once on every path, because Parse throws before the AddWithValue in
                    // the try can run.
                    try
                    {
                        if (!string.IsNullOrEmpty(exRawResult.DOB))
                        {
                            DateTime dob = DateTime.Parse(exRawResult.DOB);
                            sqlcmd.Parameters.AddWithValue("@DOB", SqlDbType.Date).Value = dob;
                        }
                        else
                        {
                            sqlcmd.Parameters.AddWithValue("@DOB", SqlDbType.Date).Value = DBNull.Value;
                        }
                    }
                    catch(Exception e)
                    {
                        sqlcmd.Parameters.AddWithValue("@DOB", SqlDbType.Date).Value = DBNull.Value;
                    }
                    sqlcmd.Parameters.AddWithValue("@Fname", SqlDbType.VarChar).Value = exRawResult.Fname == null ? (object)DBNull.Value : exRawResult.Fname;
                    try
                    {
                        if (!string.IsNullOrEmpty(exRawResult.ExamDate))
                        {
                            // Only the date part is kept; for example, "2020-10-06 14:30" is
                            // stored as 6 October 2020 at midnight.
                            DateTime examdate = DateTime.Parse(exRawResult.ExamDate);
                            sqlcmd.Parameters.AddWithValue("@ExamDate", SqlDbType.Date).Value = examdate.Date;
                        }
                        else
                        {
                            sqlcmd.Parameters.AddWithValue("@ExamDate", SqlDbType.Date).Value = DBNull.Value;
                        }
                    }
                    catch (Exception e)
                    {
                        sqlcmd.Parameters.AddWithValue("@ExamDate", SqlDbType.Date).Value = DBNull.Value;
                    }

                    // ExecuteScalar reads only the first column of the first row. Any further rows
                    // or columns the procedure returns are discarded.
                    suuID = sqlcmd.ExecuteScalar().ToString();
                    sqlCon.Close();
                }

                return suuID;
            }
            catch (Exception eme)
            {
               // Only the batch id and the exception are logged; the result data is not.
               Util.ExLog.InsertAPILog("InsertRawExternalResult", "IxriDor", BatchId, eme.ToString());
               suuID = "false";
               return suuID;
               
            }
        }

        /// <summary>
        /// Runs the given SQL text unchanged against the ExternalResultPush database. It returns
        /// every result set in one DataSet, with one DataTable per set in order. Failures are
        /// logged with the full query text and rethrown.
        /// </summary>
        public DataSet ExecuteQueryBulk_EXT(string query)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    // CreateCommand binds the command to the connection, so the command and
                    // connection stay paired without an explicit assignment.
                    SqlCommand cmd = sqlCon.CreateCommand();
                    cmd.CommandText = query;
                    // A timeout of 0 removes the time limit, so a long query blocks the caller
                    // until it finishes.
                    cmd.CommandTimeout = 0;
                    sqlCon.Open();
                    DataSet dt = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(dt);
                    sqlCon.Close();
                    return dt;
                }
            }
            catch (Exception em)
            {
                Util.ExLog.InsertAPILog("ExecuteQueryBulk_EXT", "IxriDor", query, em.ToString());
                // The exception is rethrown after its query text has been logged.
                throw em;
            }
        }

        /// <summary>
        /// Runs the same ERP master query as CraeteMaster, always filtered by roll number, and
        /// returns the shaped table instead of saving it. The rows carry the computed master name,
        /// the renamed CATEGORY and SESSION columns and a TID column. On any error the table is
        /// logged and returned as filled so far, which is usually empty, so callers should check
        /// Rows.Count.
        /// </summary>
        public DataTable GetMasterFromERPForRollNumber(string fromDate, string Campus, string Examtype, string term, string MasterName, string MasterFrom, string stream, string erptype,
            string session, string Class, string TID,string rollno)
        {

            string json = "";
            string str = "";
            json = "fromDate:" + fromDate + ",Campus:" + Campus + ",Examtype:" + Examtype + ",term:" + term + ",MasterName:" + MasterName +
                ",MasterFrom:" + MasterFrom + ",stream" + stream + ",erptype:" + erptype + ",session" + session + ",Class:" + Class +
                ",TID:" + TID;
            // Logs under the "GetMasterBeforeOne" tag, which GetBulkMasterFromERPForTBEmbibe also
            // uses, so entries from both methods share it.
            IxriDor.Util.ExLog.InsertAPILog("GetMasterBeforeOne", "IxriDor", json, json);
            string strcol = "";

            string queryStrings = "";
            DataTable dtsession = new DataTable();
            

            try
            {

            string stream1 = "";
                 if(stream == "1")
                    {
                stream1 = "SOM";
               }
               else if(stream == "2"){
                stream1 = "SOE";
              } 
              else if(stream == "3"){
                    stream1 = "SOF";
                }
                
                string fromdates = "";
                try
                {
                    // Uses the same conversions as CraeteMaster. For example, 6 October 2020 gives
                    // str "06/10/2020" and fromdates "06-Oct-20", and the name built here fills
                    // only the MASTERNAME column of the returned rows.
                    str = Convert.ToDateTime(fromDate).ToString("dd/MM/yyyy").Replace("-", "/");
                    MasterName = Examtype + "_" + stream1 + "_888_" + Class + "_" + term + "_" + str.Replace("/", "").Replace("-", "") + "_" + TID;
                    DateTime todate = Convert.ToDateTime(fromDate);
                    fromdates = todate.ToString("dd-MMM-yy");
                    json = "MasterName:" + MasterName + ",date:" + todate + ",strdate:" + fromdates;
                    IxriDor.Util.ExLog.InsertAPILog("GetMasterBeforetwo", "IxriDor", json, json);
                }
                catch (Exception em)
                {
                    IxriDor.Util.ExLog.InsertAPILog("exceptionUpdateMasterInDatetime", "IxriDor", json, em.ToString());

                }

                string ss = ConfigurationManager.AppSettings["ErpConnetionScoreTool"].ToString();

            OracleConnection Conn = new OracleConnection(ss);
                OracleCommand cmd = new OracleCommand();
                cmd.CommandTimeout = 99999;
            cmd.Connection = Conn;
                cmd.BindByName = true;
                string erpsn = "";
                erpsn = erptype;
            queryStrings += " with cte as ( ";

                // The CTE is identical to CraeteMaster's. The roll-number condition is always part
                // of the text here, so the rollNumber parameter below must always be bound.
                queryStrings += " select distinct  :masterName as MASTERNAME,' ' as REGNO,'0' as TESTRECID,:sessionYear as  SESSIONYEAR,k.campus as CENTERCODE,"
             + "  case when :erpType = 'anthe' then AES_EXT_ROLL_NO  else  d.EXTERNAL_SYSTEM_ID end as ROLLNO,' ' as  SECTION,"
             + " '0' as SCRROLLNO, e.first_name || ' ' || e.LAST_NAME as NAME ,c.AES_FATHER_NAME as GFNAME,c.AES_MOTHER_NAME as MOTHERNAME, h.descr as GOCCUPATION,"
             + " TO_CHAR(f.BIRTHDATE , 'YYYY-MM-DD') AS DOB,f.BIRTHPLACE as ADDRESS,o.Descr as State,g.NATIONAL_ID as PHONE,g.NATIONAL_ID as OTHERPHONE,g.NATIONAL_ID as MOBILE, "
             + " j.EMAIL_ADDR as EMAIL,c.AES_SCHOL_CAT as CATEGORYs,i.descr as Schoolname,c.PERCENTAGE,c.BLOOD_TYPE as BLOODGROUP,a.Emplid as USERID,"
             + " p.PASSWORD as PASSWORD,:streamId  as STREAMID, ' ' as BATCHID, k.descr as CENTRENAME,' ' as REMARKS,"
             + " b.COURSE_TITLE_LONG as COURSENAME, '888'  as CENTERID , "
             + " :sessionYear as SESSIONs, :sessionYear as COURSESESSION,a.aes_Class_CD CLASSNBR,n.state as STATEID,a.Emplid as PSID, "
             + " :examType as ExamType, 'ExternalResult' as Createdby,'" + DateTime.Now + "' as Createddate, "
             + " a.EXAM_DT as Examdate,:masterFrom as MasterFrom ,:masterCenter as MasterCenter "
             + " FROM PS_AES_ITEMEXAM1 a  inner join PS_CRSE_CATALOG b on a.crse_id=b.crse_id  "
             + " inner join PS_CRSE_OFFER co on a.CRSE_ID=co.CRSE_ID and  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(co.campus ,0,3) "
             + " inner join PS_AES_PERSON_TBL c on a.EMPLID =c.EMPLID "
             + " inner join (select  ps.EMPLID, ps.first_name,ps.last_name from PS_NAMES ps inner join  (select max(Lastupddttm) lastdate ,emplid from PS_NAMES  group by emplid) pt on ps.emplid =pt.emplid and ps.Lastupddttm = pt.lastdate) e on  a.EMPLID =e.EMPLID  "
             + " inner join PS_Person f on a.EMPLID = f.EMPLID  "
             + " inner join PS_PERS_NID g on a.EMPLID = g.EMPLID and g.PRIMARY_NID='Y'   "
             + " inner join PS_campus_tbl k on  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(k.campus ,0,3)  and k.eff_status ='A'    "
             + " left join (select * from PS_AES_ROLLNBR x where strm =:term and Effdt =(select max(effdt) from PS_AES_ROLLNBR y where y.emplid=x.emplid and y.crse_id=x.crse_id and y.strm=x.strm and y.external_system=x.external_system) and crse_id like '1%' )  d on a.emplid = d.EMPLID and a.CRSE_ID =d.CRSE_ID    "
             + " left join PS_US_SOC_TBL h on c.US_SOC_CD = h.us_soc_cd   "
             + " left join ps_EXT_ORG_TBL i on c.ext_org_id = i.ext_org_id  "
             + " left join PS_EMAIL_Addresses j on c.emplid = j.emplid and j.PREF_EMAIL_FLAG='Y'   "
             + " left join PS_LOCATION_TBL n on k.location = n.location and n.Country ='IND'  and n.EFF_STATUS ='A'  "
             + " left join PS_State_tbl o on n.state =o.state and o.Country ='IND'  "
             + " left join PS_AES_STDNT_PSWD p on a.emplid = p.emplid and a.crse_id =p.crse_id and a.strm =p.strm    "
             + " where a.exam_dt=:examDate and   a.strm =:term and lower(co.Subject ) like  '%' || :erpType || '%' and co.ACAD_GROUP =:streamId "
             + "  and a.aes_Class_CD =:classCode "
                    + " ) select distinct MASTERNAME,REGNO,	TESTRECID,SESSIONYEAR,CA.CAMPUS CENTERCODE,ROLLNO,SECTION,SCRROLLNO,NAME, GFNAME,MOTHERNAME,GOCCUPATION,DOB,ADDRESS,STATE,	PHONE,	OTHERPHONE,	MOBILE,	EMAIL	,CATEGORYS,	SCHOOLNAME,	PERCENTAGE,	BLOODGROUP, USERID,	PASSWORD,	STREAMID,	BATCHID,CA.descr	CENTRENAME,	REMARKS,	COURSENAME,	CENTERID,	SESSIONS	,COURSESESSION, "
                    + "  CLASSNBR	,STATEID,	PSID,	EXAMTYPE	,CREATEDBY	,CREATEDDATE	,EXAMDATE,	MASTERFROM,	MASTERCENTER "
                    + " from cte "
                    + " CT inner join PS_campus_tbl CA "
                     + " on CA.campus = Ct.Centercode "
                     + "  where CT.Examdate=:examDate"
                     + " and ROLLNO=:rollNumber";

                // Logs under the "CraeteMaster-ERPQuery" tag, so this query's log lines appear
                // with CraeteMaster's.
                IxriDor.Util.ExLog.InsertAPILog("CraeteMaster-ERPQuery", "IxriDor", queryStrings, json);

                cmd.Parameters.Add(new OracleParameter("masterName", MasterName ?? ""));
                cmd.Parameters.Add(new OracleParameter("sessionYear", session ?? ""));
                cmd.Parameters.Add(new OracleParameter("erpType", erpsn.ToLower()));
                cmd.Parameters.Add(new OracleParameter("streamId", stream1));
                cmd.Parameters.Add(new OracleParameter("examType", Examtype ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterFrom", MasterFrom ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterCenter", Campus ?? ""));
                cmd.Parameters.Add(new OracleParameter("term", term ?? ""));
                cmd.Parameters.Add(new OracleParameter("examDate", fromdates));
                cmd.Parameters.Add(new OracleParameter("classCode", Class ?? ""));
                // A null rollno is bound as "", so the query runs with an empty roll number
                // instead of failing to bind.
                cmd.Parameters.Add(new OracleParameter("rollNumber", rollno ?? ""));

                cmd.CommandText = queryStrings;
                cmd.Connection.Open();

                OracleDataAdapter olda = new OracleDataAdapter(cmd);
                olda.Fill(dtsession);
                cmd.Connection.Close();
                // Renames the columns to the names UpdateDummyMaster and InsertSingleMasterData
                // read.
                dtsession.Columns["CATEGORYs"].ColumnName = "CATEGORY";
                dtsession.Columns["SESSIONs"].ColumnName = "SESSION";
                dtsession.Columns.Add("TID", typeof(string));
                foreach (DataRow row in dtsession.Rows)
                {
                    row["TID"] = TID;
                }

            
                // Rows are returned without any write. Saving them is left to the caller.
                return dtsession;
            }
            catch (Exception eme)
            {
                // The table may be partly shaped here, for example filled but without the TID
                // column, depending on which step threw.
                IxriDor.Util.ExLog.InsertAPILog("GetMasterFromERPForRollNumber", "IxriDor", queryStrings, eme.ToString());
                return dtsession;
            }
            
        }

        /// <summary>
        /// Loads the whole master for an exam date from the ERP, with no roll-number filter, and
        /// replaces the stored master through DeleteInsertBulkMasterData. Otherwise it follows the
        /// same steps as CraeteMaster, including the master-name rule and parameter binding. Errors
        /// are logged and swallowed, so the caller learns nothing of a failure.
        /// </summary>
        public void GetBulkMasterFromERPForTBEmbibe(string fromDate, string Campus, string Examtype, string term, string MasterName, string MasterFrom, string stream, string erptype,
            string session, string Class, string TID)
        {

            string json = "";
            string str = "";
            json = "fromDate:" + fromDate + ",Campus:" + Campus + ",Examtype:" + Examtype + ",term:" + term + ",MasterName:" + MasterName +
                ",MasterFrom:" + MasterFrom + ",stream" + stream + ",erptype:" + erptype + ",session" + session + ",Class:" + Class +
                ",TID:" + TID;
            // Logs under the same tags as GetMasterFromERPForRollNumber, so log entries from the
            // two methods look alike.
            IxriDor.Util.ExLog.InsertAPILog("GetMasterBeforeOne", "IxriDor", json, json);
            string strcol = "";

            string queryStrings = "";
            DataTable dtsession = new DataTable();


            try
            {

                string stream1 = "";
                if (stream == "1")
                {
                    stream1 = "SOM";
                }
                else if (stream == "2")
                {
                    stream1 = "SOE";
                }
                else if (stream == "3")
                {
                    stream1 = "SOF";
                }

                string fromdates = "";
                try
                {
                    str = Convert.ToDateTime(fromDate).ToString("dd/MM/yyyy").Replace("-", "/");
                    MasterName = Examtype + "_" + stream1 + "_888_" + Class + "_" + term + "_" + str.Replace("/", "").Replace("-", "") + "_" + TID;
                    DateTime todate = Convert.ToDateTime(fromDate);
                    fromdates = todate.ToString("dd-MMM-yy");
                    json = "MasterName:" + MasterName + ",date:" + todate + ",strdate:" + fromdates;
                    IxriDor.Util.ExLog.InsertAPILog("GetMasterBeforetwo", "IxriDor", json, json);
                }
                catch (Exception em)
                {
                    IxriDor.Util.ExLog.InsertAPILog("exceptionUpdateMasterInDatetime", "IxriDor", json, em.ToString());

                }

                string ss = ConfigurationManager.AppSettings["ErpConnetionScoreTool"].ToString();

                OracleConnection Conn = new OracleConnection(ss);
                OracleCommand cmd = new OracleCommand();
                cmd.CommandTimeout = 99999;
                cmd.Connection = Conn;
                cmd.BindByName = true;
                string erpsn = "";
                erpsn = erptype;
                // This is the same query text as CraeteMaster's without the roll-number branch. A
                // change to the ERP query has to be repeated in all three methods.
                queryStrings += " with cte as ( ";

                queryStrings += " select distinct  :masterName as MASTERNAME,' ' as REGNO,'0' as TESTRECID,:sessionYear as  SESSIONYEAR,k.campus as CENTERCODE,"
             + "  case when :erpType = 'anthe' then AES_EXT_ROLL_NO  else  d.EXTERNAL_SYSTEM_ID end as ROLLNO,' ' as  SECTION,"
             + " '0' as SCRROLLNO, e.first_name || ' ' || e.LAST_NAME as NAME ,c.AES_FATHER_NAME as GFNAME,c.AES_MOTHER_NAME as MOTHERNAME, h.descr as GOCCUPATION,"
             + " TO_CHAR(f.BIRTHDATE , 'YYYY-MM-DD') AS DOB,f.BIRTHPLACE as ADDRESS,o.Descr as State,g.NATIONAL_ID as PHONE,g.NATIONAL_ID as OTHERPHONE,g.NATIONAL_ID as MOBILE, "
             + " j.EMAIL_ADDR as EMAIL,c.AES_SCHOL_CAT as CATEGORYs,i.descr as Schoolname,c.PERCENTAGE,c.BLOOD_TYPE as BLOODGROUP,a.Emplid as USERID,"
             + " p.PASSWORD as PASSWORD,:streamId  as STREAMID, ' ' as BATCHID, k.descr as CENTRENAME,' ' as REMARKS,"
             + " b.COURSE_TITLE_LONG as COURSENAME, '888'  as CENTERID , "
             + " :sessionYear as SESSIONs, :sessionYear as COURSESESSION,a.aes_Class_CD CLASSNBR,n.state as STATEID,a.Emplid as PSID, "
             + " :examType as ExamType, 'ExternalResult' as Createdby,'" + DateTime.Now + "' as Createddate, "
             + " a.EXAM_DT as Examdate,:masterFrom as MasterFrom ,:masterCenter as MasterCenter "
             + " FROM PS_AES_ITEMEXAM1 a  inner join PS_CRSE_CATALOG b on a.crse_id=b.crse_id  "
             + " inner join PS_CRSE_OFFER co on a.CRSE_ID=co.CRSE_ID and  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(co.campus ,0,3) "
             + " inner join PS_AES_PERSON_TBL c on a.EMPLID =c.EMPLID "
             + " inner join (select  ps.EMPLID, ps.first_name,ps.last_name from PS_NAMES ps inner join  (select max(Lastupddttm) lastdate ,emplid from PS_NAMES  group by emplid) pt on ps.emplid =pt.emplid and ps.Lastupddttm = pt.lastdate) e on  a.EMPLID =e.EMPLID  "
             + " inner join PS_Person f on a.EMPLID = f.EMPLID  "
             + " inner join PS_PERS_NID g on a.EMPLID = g.EMPLID and g.PRIMARY_NID='Y'   "
             + " inner join PS_campus_tbl k on  SUBSTR( a.BUSINESS_UNIT,3,3) = SUBSTR(k.campus ,0,3)  and k.eff_status ='A'    "
             + " left join (select * from PS_AES_ROLLNBR x where strm =:term and Effdt =(select max(effdt) from PS_AES_ROLLNBR y where y.emplid=x.emplid and y.crse_id=x.crse_id and y.strm=x.strm and y.external_system=x.external_system) and crse_id like '1%' )  d on a.emplid = d.EMPLID and a.CRSE_ID =d.CRSE_ID    "
             + " left join PS_US_SOC_TBL h on c.US_SOC_CD = h.us_soc_cd   "
             + " left join ps_EXT_ORG_TBL i on c.ext_org_id = i.ext_org_id  "
             + " left join PS_EMAIL_Addresses j on c.emplid = j.emplid and j.PREF_EMAIL_FLAG='Y'   "
             + " left join PS_LOCATION_TBL n on k.location = n.location and n.Country ='IND'  and n.EFF_STATUS ='A'  "
             + " left join PS_State_tbl o on n.state =o.state and o.Country ='IND'  "
             + " left join PS_AES_STDNT_PSWD p on a.emplid = p.emplid and a.crse_id =p.crse_id and a.strm =p.strm    "
             + " where a.exam_dt=:examDate and   a.strm =:term and lower(co.Subject ) like  '%' || :erpType || '%' and co.ACAD_GROUP =:streamId "
             + "  and a.aes_Class_CD =:classCode "
                    + " ) select distinct MASTERNAME,REGNO,	TESTRECID,SESSIONYEAR,CA.CAMPUS CENTERCODE,ROLLNO,SECTION,SCRROLLNO,NAME, GFNAME,MOTHERNAME,GOCCUPATION,DOB,ADDRESS,STATE,	PHONE,	OTHERPHONE,	MOBILE,	EMAIL	,CATEGORYS,	SCHOOLNAME,	PERCENTAGE,	BLOODGROUP, USERID,	PASSWORD,	STREAMID,	BATCHID,CA.descr	CENTRENAME,	REMARKS,	COURSENAME,	CENTERID,	SESSIONS	,COURSESESSION, "
                    + "  CLASSNBR	,STATEID,	PSID,	EXAMTYPE	,CREATEDBY	,CREATEDDATE	,EXAMDATE,	MASTERFROM,	MASTERCENTER "
                    + " from cte "
                    + " CT inner join PS_campus_tbl CA "
                     + " on CA.campus = Ct.Centercode "
                     + "  where CT.Examdate=:examDate";
                

                IxriDor.Util.ExLog.InsertAPILog("CraeteMaster-ERPQuery", "IxriDor", queryStrings, json);

                cmd.Parameters.Add(new OracleParameter("masterName", MasterName ?? ""));
                cmd.Parameters.Add(new OracleParameter("sessionYear", session ?? ""));
                cmd.Parameters.Add(new OracleParameter("erpType", erpsn.ToLower()));
                cmd.Parameters.Add(new OracleParameter("streamId", stream1));
                cmd.Parameters.Add(new OracleParameter("examType", Examtype ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterFrom", MasterFrom ?? ""));
                cmd.Parameters.Add(new OracleParameter("masterCenter", Campus ?? ""));
                cmd.Parameters.Add(new OracleParameter("term", term ?? ""));
                cmd.Parameters.Add(new OracleParameter("examDate", fromdates));
                cmd.Parameters.Add(new OracleParameter("classCode", Class ?? ""));

                cmd.CommandText = queryStrings;
                cmd.Connection.Open();

                OracleDataAdapter olda = new OracleDataAdapter(cmd);
                olda.Fill(dtsession);
                cmd.Connection.Close();
                dtsession.Columns["CATEGORYs"].ColumnName = "CATEGORY";
                dtsession.Columns["SESSIONs"].ColumnName = "SESSION";
                dtsession.Columns.Add("TID", typeof(string));
                foreach (DataRow row in dtsession.Rows)
                {
                    row["TID"] = TID;
                }

                // With no rows, DeleteInsertBulkMasterData is not called, so the stored master is
                // left untouched.
                if (dtsession != null && dtsession.Rows.Count > 0)
                {
                    // str, in dd/MM/yyyy form, is the date the delete matches on. It is the same
                    // format CraeteMaster passes, so both paths delete the same master.
                    DeleteInsertBulkMasterData(dtsession, MasterName, TID, str);
                }
            }
            catch (Exception eme)
            {
                // Logs the SQL text and the exception, then returns normally.
                IxriDor.Util.ExLog.InsertAPILog("GetBulkMasterFromERPForTBEmbibe", "IxriDor", queryStrings, eme.ToString());
            }

        }

        /// <summary>
        /// Sends the values of dt.Rows[0] to [ARMS].[UpdateDummyMasterFromERPExt]; rows after the
        /// first are ignored. Each cell is sent as its ToString text, so a DBNull cell arrives as
        /// an empty string. NAME, REGNO and TESTRECID are not sent. Errors are logged with roll
        /// number and TID and swallowed.
        /// </summary>
        public void UpdateDummyMaster(DataTable dt)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            string result = "";
            string rollno;
            string tid;
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();
                    sqlCommand = new SqlCommand("[ARMS].[UpdateDummyMasterFromERPExt]", sqlCon);
                    // 18000 seconds is 5 hours.
                    sqlCommand.CommandTimeout = 18000;
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // dt must contain every column named in these lines. "MasterName" finds
                    // MASTERNAME through the case-insensitive lookup. A missing column throws
                    // ArgumentException, which the catch logs.
                    sqlCommand.Parameters.AddWithValue("@MasterName", SqlDbType.VarChar).Value = (dt.Rows[0]["MasterName"].ToString()== null?(object)DBNull.Value:dt.Rows[0]["MasterName"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTERCODE", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTERCODE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTERCODE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@ROLLNO", SqlDbType.VarChar).Value = (dt.Rows[0]["ROLLNO"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["ROLLNO"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SECTION", SqlDbType.VarChar).Value = (dt.Rows[0]["SECTION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SECTION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SCRROLLNO", SqlDbType.VarChar).Value = (dt.Rows[0]["SCRROLLNO"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SCRROLLNO"].ToString());
                    sqlCommand.Parameters.AddWithValue("@GFNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["GFNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["GFNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MOTHERNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["MOTHERNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MOTHERNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@GOCCUPATION", SqlDbType.VarChar).Value = (dt.Rows[0]["GOCCUPATION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["GOCCUPATION"].ToString());
                    // The DOB cell is sent as text, for example "2005-03-14" from the ERP's
                    // TO_CHAR format.
                    sqlCommand.Parameters.AddWithValue("@DOB", SqlDbType.DateTime).Value = (dt.Rows[0]["DOB"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["DOB"].ToString());
                    sqlCommand.Parameters.AddWithValue("@ADDRESS", SqlDbType.DateTime).Value = (dt.Rows[0]["ADDRESS"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["ADDRESS"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STATE", SqlDbType.VarChar).Value = (dt.Rows[0]["STATE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STATE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PHONE", SqlDbType.VarChar).Value = (dt.Rows[0]["PHONE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PHONE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@OTHERPHONE", SqlDbType.VarChar).Value = (dt.Rows[0]["OTHERPHONE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["OTHERPHONE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MOBILE", SqlDbType.VarChar).Value = (dt.Rows[0]["MOBILE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MOBILE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@EMAIL", SqlDbType.VarChar).Value = (dt.Rows[0]["EMAIL"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["EMAIL"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CATEGORY", SqlDbType.VarChar).Value = (dt.Rows[0]["CATEGORY"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CATEGORY"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SCHOOLNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["SCHOOLNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SCHOOLNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PERCENTAGE", SqlDbType.VarChar).Value = (dt.Rows[0]["PERCENTAGE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PERCENTAGE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@BLOODGROUP", SqlDbType.VarChar).Value = (dt.Rows[0]["BLOODGROUP"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["BLOODGROUP"].ToString());
                    sqlCommand.Parameters.AddWithValue("@USERID", SqlDbType.VarChar).Value = (dt.Rows[0]["USERID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["USERID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PASSWORD", SqlDbType.VarChar).Value = (dt.Rows[0]["PASSWORD"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PASSWORD"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STREAMID", SqlDbType.VarChar).Value = (dt.Rows[0]["STREAMID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STREAMID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@BATCHID", SqlDbType.VarChar).Value = (dt.Rows[0]["BATCHID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["BATCHID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTRENAME", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTRENAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTRENAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@REMARKS", SqlDbType.VarChar).Value = (dt.Rows[0]["REMARKS"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["REMARKS"].ToString());
                    sqlCommand.Parameters.AddWithValue("@COURSENAME", SqlDbType.VarChar).Value = (dt.Rows[0]["COURSENAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["COURSENAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTERID", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTERID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTERID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SESSION", SqlDbType.VarChar).Value = (dt.Rows[0]["SESSION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SESSION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@COURSESESSION", SqlDbType.VarChar).Value = (dt.Rows[0]["COURSESESSION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["COURSESESSION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CLASSNBR", SqlDbType.VarChar).Value = (dt.Rows[0]["CLASSNBR"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CLASSNBR"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STATEID", SqlDbType.VarChar).Value = (dt.Rows[0]["STATEID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STATEID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PSID", SqlDbType.VarChar).Value = (dt.Rows[0]["PSID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PSID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@EXAMTYPE", SqlDbType.VarChar).Value = (dt.Rows[0]["EXAMTYPE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["EXAMTYPE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MASTERFROM", SqlDbType.VarChar).Value = (dt.Rows[0]["MASTERFROM"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MASTERFROM"].ToString());
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = (dt.Rows[0]["TID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["TID"].ToString());
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                    result = "success";

                }                                           

            }
            catch (Exception ex)
            {

                // Rows[0] is read again inside the catch. For an empty table these reads throw
                // too, and that exception leaves the method without being logged.
                rollno = dt.Rows[0]["ROLLNO"].ToString() == null ? "Roll Number is null" :  dt.Rows[0]["ROLLNO"].ToString();
                tid = dt.Rows[0]["TID"].ToString() == null ? "TID is null" :  dt.Rows[0]["TID"].ToString();
                Util.ExLog.InsertAPILog("UpdateDummyMasterExternal", "IxriDor", rollno + ", " + tid, ex.ToString());
                result = "false";
            }
                   

        }

        /// <summary>
        /// Inserts dt.Rows[0] through [ARMS].[InsertSingleMasterDataExt]. SaveMasterDataForErp
        /// calls it after deleting the old row when a roll number is given. Unlike the bulk path it
        /// also sends SESSION and CLASSNBR. Errors are logged with roll number and TID and
        /// swallowed, so SaveMasterDataForErp returns normally even when this insert failed.
        /// </summary>
        public void InsertSingleMasterData(DataTable dt)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            string result = "";
            string rollno;
            string tid;
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();
                    sqlCommand = new SqlCommand("[ARMS].[InsertSingleMasterDataExt]", sqlCon);
                    sqlCommand.CommandTimeout = 18000;
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@MasterName", SqlDbType.VarChar).Value = (dt.Rows[0]["MasterName"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MasterName"].ToString());
                    sqlCommand.Parameters.AddWithValue("@REGNO", SqlDbType.VarChar).Value = (dt.Rows[0]["REGNO"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["REGNO"].ToString());
                    // TESTRECID is parsed as an integer; the ERP query fills it with '0', which
                    // gives 0. A DBNull cell becomes "" and, like any non-numeric text, makes
                    // int.Parse throw FormatException, which the catch logs.
                    sqlCommand.Parameters.AddWithValue("@TESTRECID", SqlDbType.Int).Value = (dt.Rows[0]["TESTRECID"].ToString() == null ? DBNull.Value : (object)int.Parse(dt.Rows[0]["TESTRECID"].ToString()));
                    sqlCommand.Parameters.AddWithValue("@SESSIONYEAR", SqlDbType.VarChar).Value = (dt.Rows[0]["SESSIONYEAR"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SESSIONYEAR"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTERCODE", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTERCODE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTERCODE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@ROLLNO", SqlDbType.VarChar).Value = (dt.Rows[0]["ROLLNO"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["ROLLNO"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SECTION", SqlDbType.VarChar).Value = (dt.Rows[0]["SECTION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SECTION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SCRROLLNO", SqlDbType.VarChar).Value = (dt.Rows[0]["SCRROLLNO"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SCRROLLNO"].ToString());
                    sqlCommand.Parameters.AddWithValue("@NAME", SqlDbType.VarChar).Value = (dt.Rows[0]["NAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["NAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@GFNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["GFNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["GFNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MOTHERNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["MOTHERNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MOTHERNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@GOCCUPATION", SqlDbType.VarChar).Value = (dt.Rows[0]["GOCCUPATION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["GOCCUPATION"].ToString());
                    // The text DOB from the ERP query, such as "2005-03-14", is passed as the
                    // value.
                    sqlCommand.Parameters.AddWithValue("@DOB", SqlDbType.DateTime).Value = (dt.Rows[0]["DOB"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["DOB"].ToString());
                    sqlCommand.Parameters.AddWithValue("@ADDRESS", SqlDbType.DateTime).Value = (dt.Rows[0]["ADDRESS"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["ADDRESS"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STATE", SqlDbType.VarChar).Value = (dt.Rows[0]["STATE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STATE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PHONE", SqlDbType.VarChar).Value = (dt.Rows[0]["PHONE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PHONE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@OTHERPHONE", SqlDbType.VarChar).Value = (dt.Rows[0]["OTHERPHONE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["OTHERPHONE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MOBILE", SqlDbType.VarChar).Value = (dt.Rows[0]["MOBILE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MOBILE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@EMAIL", SqlDbType.VarChar).Value = (dt.Rows[0]["EMAIL"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["EMAIL"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CATEGORY", SqlDbType.VarChar).Value = (dt.Rows[0]["CATEGORY"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CATEGORY"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SCHOOLNAME", SqlDbType.VarChar).Value = (dt.Rows[0]["SCHOOLNAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SCHOOLNAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PERCENTAGE", SqlDbType.VarChar).Value = (dt.Rows[0]["PERCENTAGE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PERCENTAGE"].ToString());
                    sqlCommand.Parameters.AddWithValue("@BLOODGROUP", SqlDbType.VarChar).Value = (dt.Rows[0]["BLOODGROUP"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["BLOODGROUP"].ToString());
                    sqlCommand.Parameters.AddWithValue("@USERID", SqlDbType.VarChar).Value = (dt.Rows[0]["USERID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["USERID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PASSWORD", SqlDbType.VarChar).Value = (dt.Rows[0]["PASSWORD"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PASSWORD"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STREAMID", SqlDbType.VarChar).Value = (dt.Rows[0]["STREAMID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STREAMID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@BATCHID", SqlDbType.VarChar).Value = (dt.Rows[0]["BATCHID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["BATCHID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTRENAME", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTRENAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTRENAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@REMARKS", SqlDbType.VarChar).Value = (dt.Rows[0]["REMARKS"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["REMARKS"].ToString());
                    sqlCommand.Parameters.AddWithValue("@COURSENAME", SqlDbType.VarChar).Value = (dt.Rows[0]["COURSENAME"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["COURSENAME"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CENTERID", SqlDbType.VarChar).Value = (dt.Rows[0]["CENTERID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CENTERID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@SESSION", SqlDbType.VarChar).Value = (dt.Rows[0]["SESSION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["SESSION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@COURSESESSION", SqlDbType.VarChar).Value = (dt.Rows[0]["COURSESESSION"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["COURSESESSION"].ToString());
                    sqlCommand.Parameters.AddWithValue("@CLASSNBR", SqlDbType.VarChar).Value = (dt.Rows[0]["CLASSNBR"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["CLASSNBR"].ToString());
                    sqlCommand.Parameters.AddWithValue("@STATEID", SqlDbType.VarChar).Value = (dt.Rows[0]["STATEID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["STATEID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@PSID", SqlDbType.VarChar).Value = (dt.Rows[0]["PSID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["PSID"].ToString());
                    sqlCommand.Parameters.AddWithValue("@EXAMTYPE", SqlDbType.VarChar).Value = (dt.Rows[0]["EXAMTYPE"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["EXAMTYPE"].ToString());
                    // The lower-case column name still resolves to CREATEDBY through the
                    // case-insensitive lookup.
                    sqlCommand.Parameters.AddWithValue("@createdby", SqlDbType.VarChar).Value = (dt.Rows[0]["createdby"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["createdby"].ToString());
                    sqlCommand.Parameters.AddWithValue("@Createddate", SqlDbType.VarChar).Value = (dt.Rows[0]["Createddate"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["Createddate"].ToString());
                    sqlCommand.Parameters.AddWithValue("@Examdate", SqlDbType.VarChar).Value = (dt.Rows[0]["Examdate"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["Examdate"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MASTERFROM", SqlDbType.VarChar).Value = (dt.Rows[0]["MASTERFROM"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MASTERFROM"].ToString());
                    sqlCommand.Parameters.AddWithValue("@MasterCenter", SqlDbType.VarChar).Value = (dt.Rows[0]["MasterCenter"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["MasterCenter"].ToString());
                    sqlCommand.Parameters.AddWithValue("@TID", SqlDbType.VarChar).Value = (dt.Rows[0]["TID"].ToString() == null ? (object)DBNull.Value : dt.Rows[0]["TID"].ToString());
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Dispose();
                    sqlCon.Close();
                    result = "success";

                }

            }
            catch (Exception ex)
            {

                rollno = dt.Rows[0]["ROLLNO"].ToString() == null ? "Roll Number is null" : dt.Rows[0]["ROLLNO"].ToString();
                tid = dt.Rows[0]["TID"].ToString() == null ? "TID is null" : dt.Rows[0]["TID"].ToString();
                // The request text is "rollno, tid", so failed single inserts can be found by roll
                // number.
                Util.ExLog.InsertAPILog("InsertSingleMasterData", "IxriDor", rollno + ", "+ tid, ex.ToString());
                result = "false";
            }


        }

        /// <summary>
        /// Bulk version of SaveMasterDataForErp. It deletes the master for a TID, date and name
        /// with no roll number, then bulk copies all rows with the same mappings and batching. A
        /// failed delete is logged three times: by DeleteExistingMaster, by the inner catch and by
        /// the outer catch. The exception is then swallowed, so the copy is skipped and the caller
        /// is not told.
        /// </summary>
        public void DeleteInsertBulkMasterData(DataTable dt, string MasterName, string TID, string MasterDate)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["ExternalResultPush"].ConnectionString;
            try
            {
                try
                {
                    // Passing "" makes DeleteExistingMaster send DBNull for the roll number.
                    DeleteExistingMaster(TID, MasterDate, MasterName, "");
                }
                catch (Exception minEx)
                {
                    // Logs under SaveMasterDataForErp's tag, so delete failures from both methods
                    // appear together in the log.
                    Util.ExLog.InsertAPILog("SaveMasterDataForErp-Delete", "IxriDor", TID, minEx.ToString());
                    throw;
                }
                // Reached only after a successful delete. A copy failure after that leaves the
                // master deleted and not reloaded, because the delete and the copy use separate
                // connections.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connectionString))
                {
                    bulkCopy.ColumnMappings.Add("MASTERNAME", "MASTERNAME");
                    bulkCopy.ColumnMappings.Add("REGNO", "REGNO");
                    bulkCopy.ColumnMappings.Add("TESTRECID", "TESTRECID");
                    bulkCopy.ColumnMappings.Add("SESSIONYEAR", "SESSIONYEAR");
                    bulkCopy.ColumnMappings.Add("CENTERCODE", "CENTERCODE");
                    bulkCopy.ColumnMappings.Add("ROLLNO", "ROLLNO");
                    bulkCopy.ColumnMappings.Add("SECTION", "SECTION");
                    bulkCopy.ColumnMappings.Add("SCRROLLNO", "SCRROLLNO");
                    bulkCopy.ColumnMappings.Add("NAME", "NAME");
                    bulkCopy.ColumnMappings.Add("GFNAME", "GFNAME");
                    bulkCopy.ColumnMappings.Add("MOTHERNAME", "MOTHERNAME");
                    bulkCopy.ColumnMappings.Add("GOCCUPATION", "GOCCUPATION");
                    bulkCopy.ColumnMappings.Add("DOB", "DOB");
                    bulkCopy.ColumnMappings.Add("ADDRESS", "ADDRESS");
                    bulkCopy.ColumnMappings.Add("STATE", "STATE");
                    bulkCopy.ColumnMappings.Add("PHONE", "PHONE");
                    bulkCopy.ColumnMappings.Add("OTHERPHONE", "OTHERPHONE");
                    bulkCopy.ColumnMappings.Add("MOBILE", "MOBILE");
                    bulkCopy.ColumnMappings.Add("EMAIL", "EMAIL");
                    bulkCopy.ColumnMappings.Add("CATEGORY", "CATEGORY");
                    bulkCopy.ColumnMappings.Add("SCHOOLNAME", "SCHOOLNAME");
                    bulkCopy.ColumnMappings.Add("PERCENTAGE", "PERCENTAGE");
                    bulkCopy.ColumnMappings.Add("USERID", "USERID");
                    bulkCopy.ColumnMappings.Add("BLOODGROUP", "BLOODGROUP");
                    bulkCopy.ColumnMappings.Add("PASSWORD", "PASSWORD");
                    bulkCopy.ColumnMappings.Add("STREAMID", "STREAMID");
                    bulkCopy.ColumnMappings.Add("BATCHID", "BATCHID");
                    bulkCopy.ColumnMappings.Add("CENTRENAME", "CENTRENAME");
                    bulkCopy.ColumnMappings.Add("REMARKS", "REMARKS");
                    bulkCopy.ColumnMappings.Add("COURSENAME", "COURSENAME");
                    bulkCopy.ColumnMappings.Add("CENTERID", "CENTERID");
                    bulkCopy.ColumnMappings.Add("COURSESESSION", "COURSESESSION");
                    bulkCopy.ColumnMappings.Add("STATEID", "STATEID");
                    bulkCopy.ColumnMappings.Add("PSID", "PSID");
                    bulkCopy.ColumnMappings.Add("ExamType", "ExamType");
                    bulkCopy.ColumnMappings.Add("createdby", "createdby");
                    bulkCopy.ColumnMappings.Add("Createddate", "Createddate");
                    bulkCopy.ColumnMappings.Add("Examdate", "Examdate");
                    bulkCopy.ColumnMappings.Add("MasterFrom", "MasterFrom");
                    bulkCopy.ColumnMappings.Add("MasterCenter", "MasterCenter");
                    bulkCopy.ColumnMappings.Add("TID", "TID");
                    bulkCopy.DestinationTableName = "[ARMS].MasterDetails";
                    if (dt.Rows.Count > 2500)
                        bulkCopy.BatchSize = 1000;
                    
                    bulkCopy.WriteToServer(dt);
                }
            }
            catch (Exception ex)
            {
                // The master name, not the TID, identifies the failed copy in this log entry.
                Util.ExLog.InsertAPILog("DeleteInsertBulkMasterData", "IxriDor", MasterName, ex.ToString());

            }

        }

        /// <summary>
        /// Writes an exception log entry through [ARMS].[InsertTBResultAPIExceptionLogs].
        /// </summary>
        /// <param name="NID"></param>
        /// <param name="Timespan"></param>
        /// <param name="MethodName"></param>
        /// <param name="Request"></param>
        /// <param name="Response"></param>
        public void InsertCallTBResultAPIExLogs(String NID, String Timespan, String MethodName, String Request, String Response)
        {
            // The connection string is read outside the try, so a missing entry throws out of this
            // logging method to its caller.
            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            String InsertTID = "";
            
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[InsertTBResultAPIExceptionLogs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Null arguments become DBNull. A failure while writing is recorded through
                    // Util.ExLog and swallowed.
                    sqlCommand.Parameters.AddWithValue("@nid", SqlDbType.VarChar).Value = (NID == null ? (object)DBNull.Value : NID); 
                    sqlCommand.Parameters.AddWithValue("@timespan", SqlDbType.VarChar).Value = (Timespan == null ? (object)DBNull.Value : Timespan);
                    sqlCommand.Parameters.AddWithValue("@methodname", SqlDbType.VarChar).Value = (MethodName == null ? (object)DBNull.Value : MethodName);
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = (Request == null ? (object)DBNull.Value : Request);
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = (Response == null ? (object)DBNull.Value : Response);
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertCallTBResultAPIExLogs", "IxriDor", "", ex.ToString());
                InsertTID = "false";
            }
        }

        /// <summary>
        /// Writes a transaction log entry through [ARMS].[InsertTBResultAPITransactionLogs].
        /// </summary>
        /// <param name="NID"></param>
        /// <param name="Timespan"></param>
        /// <param name="MethodName"></param>
        /// <param name="Request"></param>
        /// <param name="Response"></param>
        public void InsertCallTBResultAPITransactionLogs(String NID, String Timespan, String MethodName, String Request, String Response)
        {
            // As in the exception logger, the connection string is read outside the try.
            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            String InsertTID = "";
            
            try
            {
                // Wrapping Response in Data and Value elements lets XElement escape it; for
                // example, "a<b" is stored as "a&lt;b" inside Value. A null Response gives an
                // empty Value element. xdoc is never null, so a string is always sent.
                XDocument xdoc = new XDocument(
                                    new XElement("Data",
                                    new XElement("Value", Response)
                                    )
                                );
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[InsertTBResultAPITransactionLogs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Null arguments other than Response become DBNull.
                    sqlCommand.Parameters.AddWithValue("@nid", SqlDbType.VarChar).Value = (NID == null ? (object)DBNull.Value : NID); 
                    sqlCommand.Parameters.AddWithValue("@timespan", SqlDbType.VarChar).Value = (Timespan == null ? (object)DBNull.Value : Timespan);
                    sqlCommand.Parameters.AddWithValue("@methodname", SqlDbType.VarChar).Value = (MethodName == null ? (object)DBNull.Value : MethodName);
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = (Request == null ? (object)DBNull.Value : Request);
                    // sent as XML because a varchar response cannot hold more than 8K characters
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.Xml).Value = (xdoc == null ? (object)DBNull.Value : xdoc.ToString());
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertCallTBResultAPITransactionLogs", "IxriDor", "", ex.ToString());
                InsertTID = "false";
            }
        }

        /// <summary>
        /// Asks [ARMS].[CheckIfExternalResultProcess] whether results for a TID should be
        /// processed. It starts from true, so no row, or any error (which is logged), also gives
        /// true. ProcessResult is read through ToString and Boolean.Parse: a bit column reads
        /// "True" or "False", while a value such as "1" throws and the result stays true.
        /// </summary>
        public Boolean CheckForResultProcessing(String tid)
        {
            // Treating every failure as true means a failed check still lets processing go ahead.
            Boolean process = true;
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[CheckIfExternalResultProcess]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@tid", tid);

                    sqlCon.Open();
                    DataTable dt = new DataTable();
                    SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                    da.Fill(dt);
                    sqlCon.Close();
                    if (dt != null && dt.Rows.Count>0)
                    {
                        // Only the first row's ProcessResult counts.
                        process = Boolean.Parse(dt.Rows[0]["ProcessResult"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the procedure name as the request, since the TID is not part of this log
                // entry.
                Util.ExLog.InsertAPILog("CheckForResultProcessing", "IxriDor", "[ARMS].[CheckIfExternalResultProcess]", ex.ToString());
            }
            return process;

        }

        #region AWS SQS
        /// <summary>
        /// Returns the queue settings rows for a queue type and sub type from
        /// [ARMS].[GetAWSSQSCredentialsForExternalResult]. On error it logs and returns the empty
        /// table, so callers must check for rows before reading settings.
        /// </summary>
        public DataTable FetchDetailsForSQSQueue(String QueueType, String SubQueueType)
        {
            DataTable dt = new DataTable();
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[GetAWSSQSCredentialsForExternalResult]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@QueueType", QueueType);
                    sqlCommand.Parameters.AddWithValue("@SubQueueType", SubQueueType);

                    sqlCon.Open();
                    SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                    da.Fill(dt);
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("FetchDetailsForSQSQueue", "IxriDor", "[ARMS].[GetAWSSQSCredentialsForExternalResult]", ex.ToString());
            }
            // The table is empty both when nothing matched and when the call failed.
            return dt;
        }

        /// <summary>
        /// Records one queue request with its start and end times and message count. QueueAction
        /// defaults to "" and null becomes DBNull. Errors are logged and swallowed.
        /// </summary>
        public void InsertExternalResultSQSLogs(DateTime RequestInitTime, DateTime RequestEndTime,int MessageCount,String RequestJson,String QueueAction = "")
        {

            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalResultSQSLogs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Both times are sent as DateTime2.
                    sqlCommand.Parameters.AddWithValue("@initTime", SqlDbType.DateTime2).Value = RequestInitTime;
                    sqlCommand.Parameters.AddWithValue("@endTime", SqlDbType.DateTime2).Value = RequestEndTime;
                    sqlCommand.Parameters.AddWithValue("@messageCount", SqlDbType.Int).Value = MessageCount;
                    sqlCommand.Parameters.AddWithValue("@requestJson", SqlDbType.VarChar).Value = (RequestJson == null ? (object)DBNull.Value : RequestJson);
                    sqlCommand.Parameters.AddWithValue("@queueAction", SqlDbType.VarChar).Value = (QueueAction == null ? (object)DBNull.Value : QueueAction);
                    
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertExternalResultSQSExLogs", "IxriDor", "", ex.ToString());
            }
        }

        /// <summary>
        /// Logs one received queue message with its handles, checksums and status flags. Null text
        /// fields are sent as empty strings, not DBNull. Errors are logged and swallowed.
        /// </summary>
        public void InsertExternalResultSQSLogDetails(string Attributes, string Body, string MD5OfBody, string MD5OfMessageAttributes,
            string MessageAttributes, string MessageId, string ReceiptHandle,
            string RequestId, string ContentLength, string HttpStatusCode, Boolean IsProcessed, string remarks = "", Boolean IsDeleted = false)
        {
            String connectionString = string.Empty;
            try
            {
                connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalResultSQSRequestLogDetails]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // Each text field uses "" for null, so the stored row never holds NULL in
                    // these columns.
                    sqlCommand.Parameters.AddWithValue("@attributes", SqlDbType.NVarChar).Value = (Attributes == null ? "" : Attributes);
                    sqlCommand.Parameters.AddWithValue("@body", SqlDbType.NVarChar).Value = (Body == null ? "" : Body);
                    sqlCommand.Parameters.AddWithValue("@mD5OfBody", SqlDbType.NVarChar).Value = (MD5OfBody == null ? "" : MD5OfBody);
                    sqlCommand.Parameters.AddWithValue("@mD5OfMessageAttributes", SqlDbType.NVarChar).Value = (MD5OfMessageAttributes == null ? "" : MD5OfMessageAttributes);
                    sqlCommand.Parameters.AddWithValue("@messageAttributes", SqlDbType.NVarChar).Value = (MessageAttributes == null ? "" : MessageAttributes);
                    sqlCommand.Parameters.AddWithValue("@messageId", SqlDbType.NVarChar).Value = (MessageId == null ? "" : MessageId);
                    sqlCommand.Parameters.AddWithValue("@receiptHandle", SqlDbType.NVarChar).Value = (ReceiptHandle == null ? "" : ReceiptHandle);
                    sqlCommand.Parameters.AddWithValue("@requestId", SqlDbType.NVarChar).Value = (RequestId == null ? "" : RequestId); 
                    // ContentLength is parsed with int.Parse, so a null or non-numeric value
                    // throws before execution. The catch then records the error, and no log row is
                    // written for that message.
                    sqlCommand.Parameters.AddWithValue("@contentLength", SqlDbType.Int).Value = int.Parse(ContentLength);
                    sqlCommand.Parameters.AddWithValue("@httpStatusCode", SqlDbType.VarChar).Value = (HttpStatusCode == null ? "" : HttpStatusCode);
                    sqlCommand.Parameters.AddWithValue("@IsProcessed", SqlDbType.Bit).Value = IsProcessed;
                    sqlCommand.Parameters.AddWithValue("@IsDelete", SqlDbType.Bit).Value = IsDeleted;
                    // remarks defaults to "".
                    sqlCommand.Parameters.AddWithValue("@remarks", SqlDbType.VarChar).Value = remarks;
                   
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertExternalResultSQSLogDetails", "IxriDor", "", ex.ToString());
            }
        }

        /// <summary>
        /// Updates the deleted status of a queue message, identified by its receipt handle and,
        /// optionally, by its message id, which defaults to "". IsDeleted is passed as text, not as
        /// a bit. Errors are logged and swallowed.
        /// </summary>
        public void UpdateDeleteStatusForSQSMessage(String ReceiptHandle, String IsDeleted, String MessageId = "")
        {
            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[UpdateDeleteStatusForSQSMessage]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // These values are assigned without a null check.
                    sqlCommand.Parameters.AddWithValue("@receiptHandle", SqlDbType.NVarChar).Value = ReceiptHandle;
                    sqlCommand.Parameters.AddWithValue("@isDeleted", SqlDbType.VarChar).Value = IsDeleted;
                    sqlCommand.Parameters.AddWithValue("@messageId", SqlDbType.VarChar).Value = MessageId;
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("UpdateDeleteStatusForSQSMessage", "IxriDor", "", ex.ToString());
            }
        }
        #endregion

        #region Update Result Master Tables 

        /// <summary>
        /// Sends the registration fields of dataModel to [ARMS].[UpdateResultDetailsFromSF].
        /// AddWithValue infers each parameter type from its value, and null fields become DBNull.
        /// On error the model is logged as JSON together with the procedure name, and the exception
        /// is rethrown.
        /// </summary>
        public void UpdateExamDetailsInResultTables(ExamRegistrationResponseModel dataModel)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand cmd;

                    cmd = new SqlCommand("[ARMS].[UpdateResultDetailsFromSF]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    // All sixteen fields are passed this way, so a null in the model reaches the
                    // procedure as DBNull rather than being rejected here.
                    cmd.Parameters.AddWithValue("@branchCode", (dataModel.EVTELIO_Branch_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Branch_Code__c));
                    cmd.Parameters.AddWithValue("@rollNumber", (dataModel.EVTELIO_Roll_No__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Roll_No__c));
                    cmd.Parameters.AddWithValue("@name", (dataModel.NAME == null ? (object)DBNull.Value : dataModel.NAME));
                    cmd.Parameters.AddWithValue("@fathersName", (dataModel.EVTELIO_Initial_Fathers_Name__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Initial_Fathers_Name__c));
                    cmd.Parameters.AddWithValue("@dob", (dataModel.EVTELIO_Birth_Date__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Birth_Date__c));
                    cmd.Parameters.AddWithValue("@address", (dataModel.EVTELIO_Address1__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Address1__c));
                    cmd.Parameters.AddWithValue("@email", (dataModel.EVTELIO_Email__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Email__c));
                    cmd.Parameters.AddWithValue("@centerName", (dataModel.EVTELIO_Exam_Center__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Exam_Center__c));
                    cmd.Parameters.AddWithValue("@classStudying", (dataModel.EVTELIO_Class_studying__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Class_studying__c));
                    cmd.Parameters.AddWithValue("@stateCode", (dataModel.EVTELIO_State_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_State_Code__c));
                    cmd.Parameters.AddWithValue("@psid", (dataModel.EVTELIO_PSID__c == null ? (object)DBNull.Value : dataModel.EVTELIO_PSID__c));
                    cmd.Parameters.AddWithValue("@stream", (dataModel.EVTELIO_Stream__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Stream__c));
                    cmd.Parameters.AddWithValue("@term", (dataModel.EVTELIO_Term__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Term__c));
                    cmd.Parameters.AddWithValue("@city", (dataModel.EVTELIO_City__c== null ? (object)DBNull.Value : dataModel.EVTELIO_City__c));
                    cmd.Parameters.AddWithValue("@phone", (dataModel.EVTELIO_Primary_mobile_number__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Primary_mobile_number__c));
                    cmd.Parameters.AddWithValue("@examDate", (dataModel.EVTELIO_Date_of_Exam__c== null ? (object)DBNull.Value : dataModel.EVTELIO_Date_of_Exam__c));
                    
                    // The connection opens only after all parameters are bound, so errors in
                    // reading the model happen before any database work.
                    sqlCon.Open();
                    cmd.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }catch(Exception ex)
            {
                // The fifth argument records the procedure name alongside the method tag.
                Util.ExLog.InsertAPILog("UpdateExamDetailsInResultTables", "IxriDor", JsonConvert.SerializeObject(dataModel), ex.ToString(), "[ARMS].[UpdateResultDetailsFromSF]");
                throw ex;
            }
        }


        #endregion

        #region Method To Call DB For Redis Push

        /// <summary>
        /// Reads data for one test record from a database object named by entityName. With
        /// queryType "P", in any case, it executes entityName as a procedure with testRecId and
        /// examStreamClass as positional arguments. With "T" it selects every column of the table
        /// where TestRecId equals testRecId. Any other queryType returns null without touching the
        /// database. entityName is never concatenated into the SQL: EntityNameSql quotes it on the
        /// server, and every value is a parameter.
        /// </summary>
        public DataSet GetDataFromEntity_EXT(String entityName, string testRecId,String queryType,String examStreamClass = "")
        {
            string query = "";

            try { 
            // A null queryType throws on ToLower. The catch logs it and rethrows.
            if (queryType.ToLower() == ("P").ToLower())
            {
                // EXEC with a variable runs the module whose quoted name the variable holds, for
                // example "[ARMS].[GetScores]".
                query = EntityNameSql(entityName) + "EXEC @entity @testRecId, @examStreamClass;";
                    return ExecuteEntityQuery_EXT(query, entityName, testRecId, examStreamClass);
            }
            else if (queryType.ToLower() == ("T").ToLower())
            {
                // sp_executesql keeps @testRecId a typed parameter inside the dynamic SELECT; only
                // the quoted object name is concatenated into @sql.
                query = EntityNameSql(entityName)
                    + "DECLARE @sql nvarchar(max) = N'Select * from ' + @entity + N' where TestRecId = @testRecId'; "
                    + "EXEC sp_executesql @sql, N'@testRecId varchar(max)', @testRecId;";
                    return ExecuteEntityQuery_EXT(query, entityName, testRecId, examStreamClass);
            }
            }
            catch(Exception emet)
            {
                InsertExternalRedisSyncAPILogs("GetDataFromEntity_EXT", "", emet.Message + ";" + emet.StackTrace, query);
                throw emet;
            }
            // This is reached only for a queryType other than "P" or "T", so callers must handle
            // null.
            return null;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a T-SQL string literal; for example,
        /// O'Neil becomes O''Neil. null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string EntityNameSql(string entityName)
        {
            return "DECLARE @entity nvarchar(776) = QUOTENAME(PARSENAME(@entityName, 1)); "
                + "IF PARSENAME(@entityName, 2) IS NOT NULL OR PARSENAME(@entityName, 3) IS NOT NULL SET @entity = ISNULL(QUOTENAME(PARSENAME(@entityName, 2)), '') + '.' + @entity; "
                + "IF PARSENAME(@entityName, 3) IS NOT NULL SET @entity = QUOTENAME(PARSENAME(@entityName, 3)) + '.' + @entity; ";
        }

        /// <summary>
        /// Runs a query built by GetDataFromEntity_EXT, with all three parameters bound even when
        /// the text uses only two; null values are sent as "". It returns every result set and has
        /// no timeout. Errors are logged under the "ExecuteQueryBulk_EXT" tag and rethrown.
        /// </summary>
        private DataSet ExecuteEntityQuery_EXT(string query, string entityName, string testRecId, string examStreamClass)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand cmd = sqlCon.CreateCommand();
                    cmd.CommandText = query;
                    cmd.CommandTimeout = 0;
                    // @entityName is fixed at 776 characters, the same length as the @entity
                    // variable declared in EntityNameSql.
                    cmd.Parameters.Add("@entityName", SqlDbType.NVarChar, 776).Value = entityName ?? "";
                    cmd.Parameters.Add("@testRecId", SqlDbType.VarChar, -1).Value = testRecId ?? "";
                    cmd.Parameters.Add("@examStreamClass", SqlDbType.VarChar, -1).Value = examStreamClass ?? "";
                    sqlCon.Open();
                    DataSet dt = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(dt);
                    sqlCon.Close();
                    return dt;
                }
            }
            catch (Exception em)
            {
                Util.ExLog.InsertAPILog("ExecuteQueryBulk_EXT", "IxriDor", query, em.ToString());
                throw em;
            }
        }

        /// <summary>
        /// Returns key rows for a test record and prefix from [Anthe].[GetKeyForRedisCheck]. On
        /// error it logs "prefix;testrecid", such as "Result;1234", with the message and stack
        /// trace, and returns the empty table.
        /// </summary>
        public DataTable GetRedisKeysForDelete(String testrecid,String prefix)
        {
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            DataTable dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    SqlCommand cmd;
                    cmd = new SqlCommand("[Anthe].[GetKeyForRedisCheck]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@TestRecId", SqlDbType.VarChar).Value = testrecid;
                    cmd.Parameters.AddWithValue("@Prefix", SqlDbType.VarChar).Value = prefix;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(dt);
                    sqlCon.Close();
                }
            }
            catch(Exception emet)
            {
                // Null or empty parts become "", so the separator is always present; for example,
                // a null prefix gives ";1234".
                StringBuilder request = new StringBuilder();
                request.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                request.Append(";");
                request.Append(String.IsNullOrEmpty(testrecid) ? "" : testrecid);
                InsertExternalRedisSyncAPILogs("GetRedisKeysForDelete", request.ToString(), emet.Message + ";" + emet.StackTrace, "[Anthe].[GetKeyForRedisCheck]");
            }
            return dt;
        }

        /// <summary>
        /// Error sink shared by the cache-key methods. Every argument defaults to "" and null
        /// becomes DBNull. A failure to write is recorded through Util.ExLog and swallowed.
        /// </summary>
        public void InsertExternalRedisSyncAPILogs(String method = "", String request = "",String response = "",String query = "")
        {

            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();

            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCon.Open();

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalRedisSyncAPILogs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // method, request, response and query fill their own columns. Callers put the
                    // exception message and stack trace, joined with ";", in response.
                    sqlCommand.Parameters.AddWithValue("@method", SqlDbType.VarChar).Value = (method == null ? (object)DBNull.Value : method);
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = (request == null ? (object)DBNull.Value : request);
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = (response == null ? (object)DBNull.Value : response);
                    sqlCommand.Parameters.AddWithValue("@query", SqlDbType.VarChar).Value = (query == null ? (object)DBNull.Value : query);

                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertExternalRedisSyncAPILogs", "IxriDor", "", ex.ToString());
            }
        }

        public void AddRedisKeys_EXT(DataTable keys)
        {
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {

                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand = new SqlCommand("[Anthe].[USP_Push_TestRecIdRedisKey]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandTimeout = 0;
                    sqlCon.Open();
                    SqlParameter Data = sqlCommand.Parameters.AddWithValue("@Data", keys);
                    // Setting Structured explicitly marks the DataTable as a table-valued
                    // parameter.
                    Data.SqlDbType = System.Data.SqlDbType.Structured;

                    int ret = sqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception emet)
            {
                InsertExternalRedisSyncAPILogs("AddRedisKeys_EXT", "", emet.Message + ";" + emet.StackTrace, "[Anthe].[USP_Push_TestRecIdRedisKey]");
            }
        }

        /// <summary>
        /// Removes the stored key rows for a test record and prefix through
        /// [Anthe].[DeleteKeysFromDBAfterRedisDelete], with no timeout. Errors are logged and
        /// swallowed, so stale rows may remain after a failure.
        /// </summary>
        public void DeleteKeysFromDBAFterRedisDelete(string testrecid, string prefix)
        {
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand = new SqlCommand("[Anthe].[DeleteKeysFromDBAfterRedisDelete]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.CommandTimeout = 0;
                    sqlCon.Open();

                    sqlCommand.Parameters.AddWithValue("@testrecid", testrecid);
                    sqlCommand.Parameters.AddWithValue("@prefix", prefix);

                    int ret = sqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception emet)
            {
                InsertExternalRedisSyncAPILogs("DeleteKeysFromDBAFterRedisDelete", "", emet.Message + ";" + emet.StackTrace, "[Anthe].[DeleteKeysFromDBAfterRedisDelete]");
            }
        }

        #endregion

        #region Code to push data to DB

        public string InsertTestDataInDB(DataTable dt)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            string result = "failed";
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    SqlCommand sqlCommand;

                    sqlCommand = new SqlCommand("[ARMS].[InsertExamDataFromWebsite]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // The DataTable is sent as a table-valued parameter, so its columns must match
                    // the procedure's table type.
                    sqlCommand.Parameters.AddWithValue("@dt", SqlDbType.Udt).Value = dt;
                    object insertResult = sqlCommand.ExecuteScalar();

                    con.Close();
                    // A procedure that returns nothing leaves the result at "failed", even though
                    // the insert itself ran.
                    if(insertResult != null)
                    {
                        result = insertResult.ToString();
                    }
                }
            }catch(Exception ex)
            {
                InsertExternalExLogs("InsertTestDataInDB", "", ex.ToString(), "[ARMS].[InsertExamDataFromWebsite]");
                result = "failed";
            }
            return result;
        }

        /// <summary>
        /// Returns the stored token text for an API type. When the procedure returns no value, or
        /// fails (which is logged), the result is an empty string, so callers test for "".
        /// </summary>
        public string FetchResultWebAPIAccessToken(string APIType)
        {
            String fetchToken = string.Empty;
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[GetResultWebAPIAccessToken]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@apiType", APIType);

                    sqlCon.Open();
                    object insertResult = sqlCommand.ExecuteScalar();
                    // A DBNull result is not null, so it returns DBNull's ToString, which is "".
                    if (insertResult != null)
                    {
                        fetchToken = insertResult.ToString();
                    }
                    sqlCon.Close();
                }
            }catch(Exception ex)
            {
                InsertExternalExLogs("FetchResultWebAPIAccessToken", "", ex.ToString(), "[ARMS].[GetResultWebAPIAccessToken]");
                return fetchToken;
            }
            return fetchToken;
        }
        /// <summary>
        /// Stores a token response, meaning type, expiry, access and refresh tokens, together with
        /// the raw request and response text. A null authData throws on the first field read; the
        /// catch logs it and nothing is rethrown.
        /// </summary>
        public void InsertResultWebAPIAccessToken(string APIType,ResultWebAPIAuthModel authData,string request, string response)
        {
            String connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertResultWebAPIAccessToken]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@apiType", SqlDbType.VarChar).Value = APIType;
                    sqlCommand.Parameters.AddWithValue("@tokenType", SqlDbType.VarChar).Value = authData.token_type;
                    sqlCommand.Parameters.AddWithValue("@tokenExpiresIn", SqlDbType.Int).Value = authData.expires_in;
                    sqlCommand.Parameters.AddWithValue("@accessToken", SqlDbType.VarChar).Value = authData.access_token;
                    sqlCommand.Parameters.AddWithValue("@refreshToken", SqlDbType.VarChar).Value = authData.refresh_token;
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = request;
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = response;
                    con.Open();
                    sqlCommand.ExecuteNonQuery();

                    con.Close();
                }
            }catch(Exception ex)
            {
                InsertExternalExLogs("InsertResultWebAPIAccessToken", "", ex.ToString(), "[ARMS].[InsertResultWebAPIAccessToken]");
            }
        }

        /// <summary>
        /// Writes a row through [ARMS].[InsertIxriDorExternalResultExLogs]. Every argument defaults
        /// to "". If writing fails, Util.ExLog records it and the error is swallowed.
        /// </summary>
        public void InsertExternalExLogs(String ApiType = "", String request = "", String response = "", String query = "")
        {

            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();

            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertIxriDorExternalResultExLogs]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@apiType", SqlDbType.VarChar).Value = ApiType;
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = request;
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = response;
                    sqlCommand.Parameters.AddWithValue("@query", SqlDbType.VarChar).Value = query;

                    con.Open();
                    sqlCommand.ExecuteNonQuery();

                    con.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertExternalExLogs", "IxriDor", "[ARMS].[InsertIxriDorExternalResultExLogs]", ex.ToString());
            }

        }


        #endregion

        #region Temp Changes-22-09-2020
        /// <summary>
        /// Reads keys from [Anthe].tbl_AntheResultRedisKeys in the AESLFMSDB database for one of
        /// four prefixes. testrecid does not filter the query; it appears only in the error log.
        /// Any other prefix leaves a command with no text or connection, so Fill throws. The empty
        /// table is then returned after logging under GetRedisKeysForDelete's name and procedure.
        /// </summary>
        public DataTable GetRedisKeysForDeleteV2(String testrecid, string prefix)
        {
            String connectionString = WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
            DataTable dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    sqlCon.Open();
                    SqlCommand cmd = new SqlCommand();
                    // The prefix is matched case-insensitively against "difficulty", "result",
                    // "score" and "performance", while the SQL uses fixed capitalised values, so
                    // "SCORE" and "score" both query Prefix='Score'. A null prefix throws on
                    // ToLower, and the catch logs it.
                    if(prefix.ToLower().Equals("difficulty")) cmd = new SqlCommand("select RedisKey as DbKey from [Anthe].tbl_AntheResultRedisKeys(nolock) where Prefix='Difficulty'", sqlCon);
                    else if (prefix.ToLower().Equals("result")) cmd = new SqlCommand("select RedisKey as DbKey from [Anthe].tbl_AntheResultRedisKeys(nolock) where Prefix='Result'", sqlCon);
                    else if (prefix.ToLower().Equals("score")) cmd = new SqlCommand("select RedisKey as DbKey from [Anthe].tbl_AntheResultRedisKeys(nolock) where Prefix='Score'", sqlCon);
                    else if (prefix.ToLower().Equals("performance")) cmd = new SqlCommand("select RedisKey as DbKey from [Anthe].tbl_AntheResultRedisKeys(nolock) where Prefix='Performance'", sqlCon);

                    // Text is already the default command type. On the unknown-prefix path this
                    // setting lands on the empty command from the parameterless constructor.
                    cmd.CommandType = CommandType.Text;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(dt);
                    sqlCon.Close();
                }
            }
            catch (Exception emet)
            {
                StringBuilder request = new StringBuilder();
                request.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                request.Append(";");
                request.Append(String.IsNullOrEmpty(testrecid) ? "" : testrecid);
                // The request is built as in GetRedisKeysForDelete, for example "score;1234".
                InsertExternalRedisSyncAPILogs("GetRedisKeysForDelete", request.ToString(), emet.Message + ";" + emet.StackTrace, "[Anthe].[GetKeyForRedisCheck]");
            }
            return dt;
        }
        #endregion





        #region Master Data Updation 19-10-2020

        /// <summary>
        /// Sends the same sixteen registration parameters as UpdateExamDetailsInResultTables to
        /// [ARMS].[UpdateDummyMasterDetailsFromSF]. Errors are logged and rethrown.
        /// </summary>
        public void UpdateDummyMasterDetails(ExamRegistrationResponseModel dataModel)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand cmd;

                    cmd = new SqlCommand("[ARMS].[UpdateDummyMasterDetailsFromSF]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@branchCode", (dataModel.EVTELIO_Branch_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Branch_Code__c));
                    cmd.Parameters.AddWithValue("@rollNumber", (dataModel.EVTELIO_Roll_No__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Roll_No__c));
                    cmd.Parameters.AddWithValue("@name", (dataModel.NAME == null ? (object)DBNull.Value : dataModel.NAME));
                    cmd.Parameters.AddWithValue("@fathersName", (dataModel.EVTELIO_Initial_Fathers_Name__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Initial_Fathers_Name__c));
                    cmd.Parameters.AddWithValue("@dob", (dataModel.EVTELIO_Birth_Date__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Birth_Date__c));
                    cmd.Parameters.AddWithValue("@address", (dataModel.EVTELIO_Address1__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Address1__c));
                    cmd.Parameters.AddWithValue("@email", (dataModel.EVTELIO_Email__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Email__c));
                    cmd.Parameters.AddWithValue("@centerName", (dataModel.EVTELIO_Exam_Center__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Exam_Center__c));
                    cmd.Parameters.AddWithValue("@classStudying", (dataModel.EVTELIO_Class_studying__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Class_studying__c));
                    cmd.Parameters.AddWithValue("@stateCode", (dataModel.EVTELIO_State_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_State_Code__c));
                    cmd.Parameters.AddWithValue("@psid", (dataModel.EVTELIO_PSID__c == null ? (object)DBNull.Value : dataModel.EVTELIO_PSID__c));
                    cmd.Parameters.AddWithValue("@stream", (dataModel.EVTELIO_Stream__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Stream__c));
                    cmd.Parameters.AddWithValue("@term", (dataModel.EVTELIO_Term__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Term__c));
                    cmd.Parameters.AddWithValue("@city", (dataModel.EVTELIO_City__c == null ? (object)DBNull.Value : dataModel.EVTELIO_City__c));
                    cmd.Parameters.AddWithValue("@phone", (dataModel.EVTELIO_Primary_mobile_number__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Primary_mobile_number__c));
                    cmd.Parameters.AddWithValue("@examDate", (dataModel.EVTELIO_Date_of_Exam__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Date_of_Exam__c));

                    sqlCon.Open();
                    cmd.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // This entry carries UpdateExamDetailsInResultTables' tag and procedure name, so
                // search the log under that name.
                Util.ExLog.InsertAPILog("UpdateExamDetailsInResultTables", "IxriDor", JsonConvert.SerializeObject(dataModel), ex.ToString(), "[ARMS].[UpdateResultDetailsFromSF]");
                throw ex;
            }
        }

        #endregion


        #region External result phase2 tweaks 06 -10-2020

        #region plo phase 2 tweak
        /// <summary>
        /// Saves one result from ExternalResultModelMain through
        /// [ARMS].[InsertExternalResultDataMain] and returns the first column of the procedure's
        /// first result row as text. Strings map null to DBNull; numbers, times and IsRecalculate
        /// are passed directly. Errors are logged with the model serialized as JSON and then
        /// rethrown, so unlike InsertRawExternalResult this method does not return "false" on
        /// error.
        /// </summary>
        public string InsertRawExternalResultNew(ExternalResultModelMain exRawResult, string BatchId)
        {
            string suuID = "";
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlcmd;
                    sqlCon.Open();
                    sqlcmd = new SqlCommand("[ARMS].[InsertExternalResultDataMain]", sqlCon);

                    sqlcmd.CommandType = CommandType.StoredProcedure;

                    // Field names differ from the older raw model: TID, Source, AttData and
                    // IsRecalculate appear here, and the personal fields do not.
                    sqlcmd.Parameters.AddWithValue("@tid", SqlDbType.VarChar).Value = exRawResult.TID == null ? (object)DBNull.Value : exRawResult.TID;
                    sqlcmd.Parameters.AddWithValue("@title", SqlDbType.VarChar).Value = exRawResult.Title == null ? (object)DBNull.Value : exRawResult.Title;
                    sqlcmd.Parameters.AddWithValue("@rollno", SqlDbType.VarChar).Value = exRawResult.RollNo == null ? (object)DBNull.Value : exRawResult.RollNo;
                    // Passed without a null check, as with the other value fields below.
                    sqlcmd.Parameters.AddWithValue("@starttime", SqlDbType.DateTime).Value = exRawResult.StartTime;
                    sqlcmd.Parameters.AddWithValue("@endtime", SqlDbType.DateTime).Value = exRawResult.EndTime;
                    sqlcmd.Parameters.AddWithValue("@timetaken", SqlDbType.VarChar).Value = exRawResult.TimeTaken == null ? (object)DBNull.Value : exRawResult.TimeTaken;
                    sqlcmd.Parameters.AddWithValue("@totalquestions", SqlDbType.Int).Value = exRawResult.TotalQuestions;
                    sqlcmd.Parameters.AddWithValue("@totalscore", SqlDbType.Decimal).Value = exRawResult.TotalScore;
                    sqlcmd.Parameters.AddWithValue("@userscore", SqlDbType.VarChar).Value = exRawResult.UserScore;
                    sqlcmd.Parameters.AddWithValue("@percentage", SqlDbType.Decimal).Value = exRawResult.Percentage;
                    sqlcmd.Parameters.AddWithValue("@source", SqlDbType.VarChar).Value = exRawResult.Source == null ? (object)DBNull.Value : exRawResult.Source;
                    sqlcmd.Parameters.AddWithValue("@attdata", SqlDbType.VarChar).Value = exRawResult.AttData == null ? (object)DBNull.Value : exRawResult.AttData;
                    try
                    {
                        // ExamDate handling matches InsertRawExternalResult: empty or unparsable
                        // text gives DBNull, and a valid date keeps only its date part.
                        if (!string.IsNullOrEmpty(exRawResult.ExamDate))
                        {
                            DateTime examdate = DateTime.Parse(exRawResult.ExamDate);
                            sqlcmd.Parameters.AddWithValue("@examdate", SqlDbType.Date).Value = examdate.Date;
                        }
                        else
                        {
                            sqlcmd.Parameters.AddWithValue("@examdate", SqlDbType.Date).Value = DBNull.Value;
                        }
                    }
                    catch (Exception em)
                    {
                        sqlcmd.Parameters.AddWithValue("@examdate", SqlDbType.Date).Value = DBNull.Value;
                    }
                    sqlcmd.Parameters.AddWithValue("@examname", SqlDbType.VarChar).Value = exRawResult.ExamName == null ? (object)DBNull.Value : exRawResult.ExamName;
                    sqlcmd.Parameters.AddWithValue("@isrecalculate", SqlDbType.Bit).Value = exRawResult.IsRecalculate;
                    sqlcmd.Parameters.AddWithValue("@BatchId", SqlDbType.VarChar).Value = BatchId == null ? (object)DBNull.Value : BatchId;

                    // A procedure that returns no row makes ToString throw, and the error is
                    // logged and rethrown.
                    suuID = sqlcmd.ExecuteScalar().ToString();
                    sqlCon.Close();
                }

                return suuID;
            }
            catch (Exception eme)
            {
                // The whole model is serialized into the log, so the failing request can be
                // replayed from the entry.
                String json = JsonConvert.SerializeObject(exRawResult);
                InsertExternalResultPhase3_ExLog("","", "InsertRawExternalResultNew", json, eme.ToString(), "[ARMS].[InsertExternalResultDataMain]");
                suuID = "false";
                throw eme;
                
            }
        }

        public string InsertExternalSubjectiveData(DataTable subDt,String vendor)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    SqlCommand sqlCommand;

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalSubjectWiseData]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    // The DataTable goes as a table-valued parameter, so its columns must match
                    // the procedure's type.
                    sqlCommand.Parameters.AddWithValue("@udt_subjectwise", SqlDbType.Udt).Value = subDt;
                    sqlCommand.Parameters.AddWithValue("@vendor", SqlDbType.VarChar).Value = vendor;
                    sqlCommand.ExecuteNonQuery();
                    con.Close();
                }
                // This returns lower-case "success", while InsertExternalDifficultyData returns
                // "Success", so callers comparing these strings must match the case.
                return "success";
            }
            catch (Exception ex)
            {
                
                InsertExternalResultPhase3_ExLog("", "", "InsertExternalSubjectiveData", JsonConvert.SerializeObject(subDt), ex.ToString(), "[ARMS].[InsertExternalSubjectWiseData]");
                throw ex;
            }
        }

        public string InsertExternalDifficultyData(DataTable diffDt, string vendor)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    SqlCommand sqlCommand;

                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalDifficultyData]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@udt_difficulty", SqlDbType.Udt).Value = diffDt;
                    sqlCommand.Parameters.AddWithValue("@vendor", SqlDbType.VarChar).Value = vendor;
                    sqlCommand.ExecuteNonQuery();
                    con.Close();
                }
                return "Success";
            }
            catch (Exception ex)
            {
                // The log entry reuses the method name "InsertExternalSubjectiveData" with this
                // procedure's name, so the procedure field tells the two methods apart.
                InsertExternalResultPhase3_ExLog("", "", "InsertExternalSubjectiveData", JsonConvert.SerializeObject(diffDt), ex.ToString(), "[ARMS].[InsertExternalDifficultyData]");
                throw ex;
            }
        }

        /// <summary>
        /// Creates master rows from registration fields through
        /// [ARMS].[CreateMasterFromSFExternal], using the same sixteen parameters as
        /// UpdateExamDetailsInResultTables. Errors go to InsertExternalResultPhase3_ExLog and are
        /// rethrown.
        /// </summary>
        public void CreateMasterDetailsFromSF(ExamRegistrationResponseModel dataModel)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand cmd;

                    cmd = new SqlCommand("[ARMS].[CreateMasterFromSFExternal]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@branchCode", (dataModel.EVTELIO_Branch_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Branch_Code__c));
                    cmd.Parameters.AddWithValue("@rollNumber", (dataModel.EVTELIO_Roll_No__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Roll_No__c));
                    cmd.Parameters.AddWithValue("@name", (dataModel.NAME == null ? (object)DBNull.Value : dataModel.NAME));
                    cmd.Parameters.AddWithValue("@fathersName", (dataModel.EVTELIO_Initial_Fathers_Name__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Initial_Fathers_Name__c));
                    cmd.Parameters.AddWithValue("@dob", (dataModel.EVTELIO_Birth_Date__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Birth_Date__c));
                    cmd.Parameters.AddWithValue("@address", (dataModel.EVTELIO_Address1__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Address1__c));
                    cmd.Parameters.AddWithValue("@email", (dataModel.EVTELIO_Email__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Email__c));
                    cmd.Parameters.AddWithValue("@centerName", (dataModel.EVTELIO_Exam_Center__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Exam_Center__c));
                    cmd.Parameters.AddWithValue("@classStudying", (dataModel.EVTELIO_Class_studying__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Class_studying__c));
                    cmd.Parameters.AddWithValue("@stateCode", (dataModel.EVTELIO_State_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_State_Code__c));
                    cmd.Parameters.AddWithValue("@psid", (dataModel.EVTELIO_PSID__c == null ? (object)DBNull.Value : dataModel.EVTELIO_PSID__c));
                    cmd.Parameters.AddWithValue("@stream", (dataModel.EVTELIO_Stream__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Stream__c));
                    cmd.Parameters.AddWithValue("@term", (dataModel.EVTELIO_Term__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Term__c));
                    cmd.Parameters.AddWithValue("@city", (dataModel.EVTELIO_City__c == null ? (object)DBNull.Value : dataModel.EVTELIO_City__c));
                    cmd.Parameters.AddWithValue("@phone", (dataModel.EVTELIO_Primary_mobile_number__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Primary_mobile_number__c));
                    cmd.Parameters.AddWithValue("@examDate", (dataModel.EVTELIO_Date_of_Exam__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Date_of_Exam__c));

                    sqlCon.Open();
                    cmd.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                InsertExternalResultPhase3_ExLog("", "", "CreateMasterDetailsFromSF", JsonConvert.SerializeObject(dataModel), ex.ToString(), "[ARMS].[CreateMasterFromSFExternal]");
                throw ex;
            }
        }

        /// <summary>
        /// Log sink used by InsertRawExternalResultNew, the subject and difficulty inserts, both
        /// CreateMasterDetailsFromSF methods and ProcessExternalResultByProc. Each string is passed
        /// as given. A failure to write is recorded through Util.ExLog and swallowed, but the
        /// connection string is read outside the try.
        /// </summary>
        public void InsertExternalResultPhase3_ExLog(String tid, String rollno, String methodname, String request, String response, String query)
        {

            String connectionString = string.Empty;
            connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();

            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertExternalResultPhase3_ExLogs]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@tid", SqlDbType.VarChar).Value = tid;
                    sqlCommand.Parameters.AddWithValue("@rollno", SqlDbType.VarChar).Value = rollno;
                    sqlCommand.Parameters.AddWithValue("@methodname", SqlDbType.VarChar).Value = methodname;
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = request;
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = response;
                    sqlCommand.Parameters.AddWithValue("@query", SqlDbType.VarChar).Value = query;

                    con.Open();
                    sqlCommand.ExecuteNonQuery();

                    con.Close();

                }
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertExternalResultPhase3_ExLog", "IxriDor", "[ARMS].[InsertExternalResultPhase3_ExLogs]", ex.ToString());
            }

        }

        /// <summary>
        /// Runs [ARMS].[ProcessExternalResultMain] for a TID, roll number and batch. On failure the
        /// BatchId is logged as the request and the error is rethrown, unlike
        /// ProcessExternalResult, which swallows it.
        /// </summary>
        public void ProcessExternalResultByProc(String TID, String RollNumber,String BatchId)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[ProcessExternalResultMain]", con);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@tid", SqlDbType.VarChar).Value = TID;
                    sqlCommand.Parameters.AddWithValue("@rollnumber", SqlDbType.VarChar).Value = RollNumber;
                    sqlCommand.Parameters.AddWithValue("@batchid", SqlDbType.VarChar).Value = BatchId;

                    con.Open();
                    sqlCommand.ExecuteNonQuery();
                    con.Close();
                }
                
            }
            catch (Exception ex)
            {
                // Logs TID and roll number in their own columns, so failures can be searched by
                // student.
                InsertExternalResultPhase3_ExLog(TID, RollNumber, "ProcessExternalResultByProc", BatchId, ex.ToString(), "[ARMS].[ProcessExternalResultMain]");
                throw ex;
            }
        }

        /// <summary>
        /// Writes one request log row with its status. It returns true after the row is written;
        /// failures are logged and rethrown, so false is never returned.
        /// </summary>
        public Boolean InsertLSQERDataRequestLogs(string requestId,string request, string response, string status)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertLSQERDataRequestLogs]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@requestid", SqlDbType.VarChar).Value = (requestId == null ? (object)DBNull.Value : requestId);
                    sqlCommand.Parameters.AddWithValue("@request", SqlDbType.VarChar).Value = (request == null ? (object)DBNull.Value : request);
                    sqlCommand.Parameters.AddWithValue("@response", SqlDbType.VarChar).Value = (response == null ? (object)DBNull.Value : response);
                    sqlCommand.Parameters.AddWithValue("@status", SqlDbType.VarChar).Value = (status == null ? (object)DBNull.Value : status);

                    sqlCon.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
                return true;
            }catch(Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertLSQERDataRequestLogs", "IxriDor", request, ex.ToString(), "[ARMS].[InsertLSQERDataRequestLogs]");
                throw ex;
            }
        }

        /// <summary>
        /// Maps the custom fields of erData to named registration parameters of
        /// [ARMS].[InsertExamRegistrationDetailsFromLSQ]. The pairing of field to parameter exists
        /// only in these lines, so a change in field numbering must be mirrored here. It returns
        /// true, or rethrows after logging. The log entry carries the request-logs procedure name,
        /// not this one.
        /// </summary>
        public Boolean InsertLSQERData(ERDataModel erData)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertExamRegistrationDetailsFromLSQ]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;

                    // Null fields become DBNull; every value is sent as text, including DOB and
                    // ExamDate.
                    sqlCommand.Parameters.AddWithValue("@ProspectActivityId", SqlDbType.VarChar).Value = (erData.ProspectActivityId == null ? (object)DBNull.Value : erData.ProspectActivityId);
                    sqlCommand.Parameters.AddWithValue("@ProspectId", SqlDbType.VarChar).Value = (erData.ProspectId == null ? (object)DBNull.Value : erData.ProspectId);
                    sqlCommand.Parameters.AddWithValue("@RollNumber", SqlDbType.VarChar).Value = (erData.mx_Custom_5_mx_CustomObject_24 == null ? (object)DBNull.Value : erData.mx_Custom_5_mx_CustomObject_24);
                    sqlCommand.Parameters.AddWithValue("@Stream", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_27 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_27);
                    sqlCommand.Parameters.AddWithValue("@Term", SqlDbType.VarChar).Value = (erData.mx_Custom_6_mx_CustomObject_2 == null ? (object)DBNull.Value : erData.mx_Custom_6_mx_CustomObject_2);
                    sqlCommand.Parameters.AddWithValue("@ClassStudying", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_8 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_8);
                    sqlCommand.Parameters.AddWithValue("@DOB", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_4 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_4);
                    sqlCommand.Parameters.AddWithValue("@ExamDate", SqlDbType.VarChar).Value = (erData.mx_Custom_2_mx_CustomObject_26 == null ? (object)DBNull.Value : erData.mx_Custom_2_mx_CustomObject_26);
                    sqlCommand.Parameters.AddWithValue("@BranchCode", SqlDbType.VarChar).Value = (erData.mx_Custom_2_mx_CustomObject_9 == null ? (object)DBNull.Value : erData.mx_Custom_2_mx_CustomObject_9);
                    sqlCommand.Parameters.AddWithValue("@Name", SqlDbType.VarChar).Value = (erData.mx_Custom_3_mx_CustomObject_17 == null ? (object)DBNull.Value : erData.mx_Custom_3_mx_CustomObject_17);
                    sqlCommand.Parameters.AddWithValue("@FatherName", SqlDbType.VarChar).Value = (erData.mx_Custom_3_mx_CustomObject_24 == null ? (object)DBNull.Value : erData.mx_Custom_3_mx_CustomObject_24);
                    sqlCommand.Parameters.AddWithValue("@PSID", SqlDbType.VarChar).Value = (erData.mx_EVTELIO_PS_ID == null ? (object)DBNull.Value : erData.mx_EVTELIO_PS_ID);
                    sqlCommand.Parameters.AddWithValue("@Email", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_9 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_9);
                    sqlCommand.Parameters.AddWithValue("@City", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_7 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_7);
                    sqlCommand.Parameters.AddWithValue("@ExamCenter", SqlDbType.VarChar).Value = (erData.mx_Custom_3_mx_CustomObject_8 == null ? (object)DBNull.Value : erData.mx_Custom_3_mx_CustomObject_8);
                    sqlCommand.Parameters.AddWithValue("@Phone", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_19 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_19);
                    sqlCommand.Parameters.AddWithValue("@StateCode", SqlDbType.VarChar).Value = (erData.mx_Custom_1_mx_CustomObject_25 == null ? (object)DBNull.Value : erData.mx_Custom_1_mx_CustomObject_25);
                    sqlCommand.Parameters.AddWithValue("@SFId", SqlDbType.VarChar).Value = (erData.mx_Custom_5_mx_CustomObject_23 == null ? (object)DBNull.Value : erData.mx_Custom_5_mx_CustomObject_23);

                    sqlCon.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("InsertLSQERData", "IxriDor", JsonConvert.SerializeObject(erData), ex.ToString(), "[ARMS].[InsertLSQERDataRequestLogs]");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the result rows for a test record and roll number from
        /// [ARMS].[USP_GetResultDataForLSQActivity]. Null arguments become DBNull. Errors are
        /// logged with the test record id and rethrown.
        /// </summary>
        public DataTable FetchResultDataFromDB(string testrecid, string rollnumber)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            DataTable dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[USP_GetResultDataForLSQActivity]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@testrecID", (testrecid == null ? (object)DBNull.Value : testrecid));
                    sqlCommand.Parameters.AddWithValue("@rollNumber", (rollnumber == null ? (object)DBNull.Value : rollnumber));

                    SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                    sqlCon.Open();
                    da.Fill(dt);
                    sqlCon.Close();
                }
                return dt;
            }
            catch (Exception ex)
            {
                
                Util.ExLog.InsertAPILog("FetchResultDataFromDB", "IxriDor", testrecid, ex.ToString(), "[ARMS].[USP_GetResultDataForLSQActivity]");
                throw ex;
               
            }
        }

        /// <summary>
        /// Returns a two-item list holding ERId and then ProspectId, taken from the first row for a
        /// roll number, or an empty list when no row is found. Callers must check Count before
        /// indexing. Errors are logged and rethrown.
        /// </summary>
        public List<String> GetERAndProspectIdFromDB(string rollnumber)
        {
            List<String> ERAndProspectId = new List<string>();
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            DataTable dt = new DataTable();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[GetERAndProspectIdForRollNumber]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@rollNumber", (rollnumber == null ? (object)DBNull.Value : rollnumber));

                    SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                    sqlCon.Open();
                    da.Fill(dt);
                    sqlCon.Close();
                    // Only the first row is read; further rows for the same roll number are
                    // ignored.
                    if (dt.Rows.Count > 0)
                    {
                        String ERId = dt.Rows[0]["ERId"].ToString();
                        String ProspectId = dt.Rows[0]["ProspectId"].ToString();

                        ERAndProspectId.Add(ERId);
                        ERAndProspectId.Add(ProspectId);
                    }
                }
                return ERAndProspectId;
            }
            catch (Exception ex)
            {
               
                Util.ExLog.InsertAPILog("GetERAndProspectIdFromDB", "IxriDor", rollnumber, ex.ToString(), "[ARMS].[GetERAndProspectIdForRollNumber]");
                throw ex;
            }
        }

        /// <summary>
        /// Records the push status of one result: its activity id, message and isUpdated flag,
        /// which defaults to false. Null strings become DBNull. Errors are logged and rethrown.
        /// </summary>
        public void InsertLSQResultPushData(string testrecid, string rollnumber, string activityId, string message, bool isUpdated = false)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand("[ARMS].[InsertResultPushStatusForLSQ]", sqlCon);
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.AddWithValue("@testrecid", (testrecid == null ? (object)DBNull.Value : testrecid));
                    sqlCommand.Parameters.AddWithValue("@rollnumber", (rollnumber == null ? (object)DBNull.Value : rollnumber));
                    sqlCommand.Parameters.AddWithValue("@activityid", (activityId == null ? (object)DBNull.Value : activityId));
                    sqlCommand.Parameters.AddWithValue("@message", (message == null ? (object)DBNull.Value : message));
                    // The flag is passed as a bool, so AddWithValue infers a bit parameter.
                    sqlCommand.Parameters.AddWithValue("@isupdated", isUpdated);

                    sqlCon.Open();
                    sqlCommand.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // testrecid is serialized to JSON, so the log holds it in quotes; for example,
                // 1234 is logged as "\"1234\"".
                Util.ExLog.InsertAPILog("InsertLSQResultPushData", "IxriDor",JsonConvert.SerializeObject(testrecid), ex.ToString(), "[ARMS].[InsertResultPushStatusForLSQ]");
                throw ex;
            }
        }

        /// <summary>
        /// Sends the same sixteen registration parameters as CreateMasterDetailsFromSF to
        /// [ARMS].[CreateMasterFromSFExternalAnthe]. Errors are logged and rethrown.
        /// </summary>
        public void CreateMasterDetailsFromSFAnthe(ExamRegistrationResponseModel dataModel)
        {
            string connectionString = WebConfigurationManager.ConnectionStrings["ExternalResultPush"].ToString();
            try
            {
                using (sqlCon = new SqlConnection(connectionString))
                {
                    SqlCommand cmd;

                    cmd = new SqlCommand("[ARMS].[CreateMasterFromSFExternalAnthe]", sqlCon);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@branchCode", (dataModel.EVTELIO_Branch_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Branch_Code__c));
                    cmd.Parameters.AddWithValue("@rollNumber", (dataModel.EVTELIO_Roll_No__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Roll_No__c));
                    cmd.Parameters.AddWithValue("@name", (dataModel.NAME == null ? (object)DBNull.Value : dataModel.NAME));
                    cmd.Parameters.AddWithValue("@fathersName", (dataModel.EVTELIO_Initial_Fathers_Name__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Initial_Fathers_Name__c));
                    cmd.Parameters.AddWithValue("@dob", (dataModel.EVTELIO_Birth_Date__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Birth_Date__c));
                    cmd.Parameters.AddWithValue("@address", (dataModel.EVTELIO_Address1__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Address1__c));
                    cmd.Parameters.AddWithValue("@email", (dataModel.EVTELIO_Email__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Email__c));
                    cmd.Parameters.AddWithValue("@centerName", (dataModel.EVTELIO_Exam_Center__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Exam_Center__c));
                    cmd.Parameters.AddWithValue("@classStudying", (dataModel.EVTELIO_Class_studying__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Class_studying__c));
                    cmd.Parameters.AddWithValue("@stateCode", (dataModel.EVTELIO_State_Code__c == null ? (object)DBNull.Value : dataModel.EVTELIO_State_Code__c));
                    cmd.Parameters.AddWithValue("@psid", (dataModel.EVTELIO_PSID__c == null ? (object)DBNull.Value : dataModel.EVTELIO_PSID__c));
                    cmd.Parameters.AddWithValue("@stream", (dataModel.EVTELIO_Stream__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Stream__c));
                    cmd.Parameters.AddWithValue("@term", (dataModel.EVTELIO_Term__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Term__c));
                    cmd.Parameters.AddWithValue("@city", (dataModel.EVTELIO_City__c == null ? (object)DBNull.Value : dataModel.EVTELIO_City__c));
                    cmd.Parameters.AddWithValue("@phone", (dataModel.EVTELIO_Primary_mobile_number__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Primary_mobile_number__c));
                    cmd.Parameters.AddWithValue("@examDate", (dataModel.EVTELIO_Date_of_Exam__c == null ? (object)DBNull.Value : dataModel.EVTELIO_Date_of_Exam__c));

                    sqlCon.Open();
                    cmd.ExecuteNonQuery();
                    sqlCon.Close();
                }
            }
            catch (Exception ex)
            {
                // The log entry carries CreateMasterDetailsFromSF's method and procedure names, so
                // failures from the two methods share one tag.
                InsertExternalResultPhase3_ExLog("", "", "CreateMasterDetailsFromSF", JsonConvert.SerializeObject(dataModel), ex.ToString(), "[ARMS].[CreateMasterFromSFExternal]");
                throw ex;
            }
        }


        #endregion

        #endregion
    }
}
