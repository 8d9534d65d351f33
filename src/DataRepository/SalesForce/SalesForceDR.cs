using IxriDor.App_Code;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.BussinessObject.DorveFen;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web.Configuration;

namespace IxriDor.DataRepository.SalesForce
{
    /// <summary>
    /// Data access for the SF integration. Most public methods open their own connection per call,
    /// so they can be called in any order. The exceptions are BulkUpload, which uses the shared
    /// sqlCon, and the three Anthe sync methods, which use the shared sqlFact.
    /// </summary>
    public class SalesForceDR
    {
        string sqlUSPName = string.Empty;
        /// <summary>
        /// Holds the text of the query a method is about to run. Most methods overwrite it before
        /// executing, and some Oracle catch blocks pass it to ExLog.SaveExLog, so after a call it
        /// only shows the last query built on this instance.
        /// </summary>
        string sqlQryText = string.Empty;
        private SqlCommand sqlCommand;
        /// <summary>
        /// Shared connection. BulkUpload is the only method that opens it, for the bulk copy. The
        /// catch blocks of the save methods close it if it is still open, and every other query
        /// path opens its own connection.
        /// </summary>
        SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        /// <summary>
        /// Factory kept for the instance and used only by AntheDataSync,
        /// UpdateStatusOfSyncAntheData and AntherDataSyncCallBackSFDC. Every other method creates a
        /// new ApiSqlFactory for each query.
        /// </summary>
        readonly ApiSqlFactory sqlFact = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);

        /// <summary>
        /// Doubles each single quote so a value can sit inside a single-quoted literal in the
        /// concatenated SQL text; for example O'Neil becomes O''Neil. Null passes through as null,
        /// and string concatenation then renders it as nothing, so the literal becomes ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Stores an access token and instance URL for a user through Sp_Insert_Tbl_Authentication,
        /// passed by position in the order token, URL, user. The scalar is unboxed as bool, so a
        /// null or non-bool reply throws. That throw, like any database failure, is reported as
        /// false, and the caller cannot tell a rejected insert from an error.
        /// </summary>
        public bool InsertAccessToken(string AuthorisedUser, string AccessToken, string InstanceUrl)
        {
            ApiSqlFactory _sqlfact = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
            try
            {
                sqlQryText = "[SF].Sp_Insert_Tbl_Authentication '" + EscapeSql(AccessToken) + "','" + EscapeSql(InstanceUrl) + "','" + EscapeSql(AuthorisedUser) + "'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.Scalar);
                return (bool)result;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the stored token and instance URL for a user into a new LoginResponseObject. A
        /// null table leaves both fields unset. An empty table makes Rows[0] throw, and the catch
        /// returns the same unfilled object, so callers must check the fields rather than expect an
        /// exception.
        /// </summary>
        public LoginResponseObject GetAuthorisedData(string AuthorisedUser)
        {
            LoginResponseObject LoginResponseObj = new LoginResponseObject();

            try
            {
                sqlQryText = "[SF].Sp_Get_Tbl_Authentication'" + EscapeSql(AuthorisedUser) + "'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.DataTable);
                DataTable dt = (DataTable)result;
                if (dt != null)
                {
                    // Only the first row is read; any further rows for the same user are ignored.
                    LoginResponseObj.access_token = dt.Rows[0]["AccessToken"].ToString();
                    LoginResponseObj.instance_url = dt.Rows[0]["InstanceUrl"].ToString();
                }
                return LoginResponseObj;
            }
            catch (Exception exc)
            {
                return LoginResponseObj;
            }

        }

        /// <summary>
        /// Returns the bool scalar of GetStatusOfAccessTokenOrAccessIp for a token and IP pair,
        /// passed by position. Any failure, including a null or non-bool scalar, returns false, the
        /// same answer as a rejected token.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            try
            {
                sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + EscapeSql(accessToken) + "','" + EscapeSql(accessIp) + "'";
                Object _result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.Scalar);
                return (bool)_result;
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Main save path for an enquiry that carries account, opportunity and quote data. It
        /// normalises raw inputs and turns incoming SF ids (stream, state, branch, career, course,
        /// class, term, school) into local codes with the GetLMS* lookups. It then inserts with
        /// InsertSalesForceRecord, parses USID and SDID from the reply, decides whether PSID and
        /// application creation are still needed, and writes opportunity mapping rows. It returns
        /// "USID@SDID@PSID@AppId" with empty parts where nothing was found, or an exception message
        /// followed by the partial result; Error receives the creation messages.
        /// </summary>
        public string SaveStudentDetailByStrmCrsMaster(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string dob, string Fathermobile, string Classstudying, string Inquirytype, string Streamid, string courseheadTypeid, string gender, string Fathername, string Goccupation, string Mothername, string address, string category, string imagefilepath, string schoolname, string lastPercentage, string lastGrade, string eduSession, string utmSource , string mKTPerson , string SFLeadId, string SFAccountId, string SFOpportunityId,string quoteid,string quotelineupid, List<ScholarshipQuote> scholarship ,
            string ALMSCreated, string Crscode, string Term, string CampaignId, string SDID, string FollowUpDateSF, string ClassCrscode, string Pincode, string StudentMobile, string AcadPrgm, string AcadPlan, bool CreatePSID, bool CreateApplication,ref string Error , string SubDisposition, string SaleBranch, string BatchDate = "", string BatchStartTime = "", string BatchEndTime = "",string USID="" , string SFPSID="",string DOE = "",string ExamCode="")
        {
            string resultpsid = "";
            try
            {
                // A blank last name becomes "." so the insert always receives a non-empty value.
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                // An empty dob falls back to a fixed default date. Any other text is parsed in the
                // current culture, and unparseable text throws FormatException into the outer
                // catch, which then returns the message. A null dob is not equal to "", so it
                // reaches Convert.ToDateTime, which gives DateTime.MinValue for null.
                DateTime DOB = dob == "" ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(dob);
                // Without a father mobile the student mobile is used. This value reaches
                // InsertSalesForceRecord in its Phone position and is sent as @Phone, while the
                // local Phone (also the mobile) goes in the PhoneOther position.
                string Fathermobilenumber = Fathermobile == "" ? Mobile : Fathermobile;
                string ClassStudying = Classstudying;
                // Aflag and ApprovalFlag are both fixed at 3. ApprovalFlag is the first argument
                // of InsertSalesForceRecord, which sends it as @InquiryTypeid in text form.
                byte Aflag = 3;
                // An empty follow-up date means now; other text is parsed like dob and throws into
                // the outer catch if it is not a date.
                DateTime FollowUpDate = FollowUpDateSF == "" ? System.DateTime.Now : Convert.ToDateTime(FollowUpDateSF);
                string Phone = Mobile;
                DateTime CreatedDate = System.DateTime.Now;
                // The salutation is fixed. It reaches the insert as ParentSalutation and later
                // becomes the prefix of the father name that createPSID sends to ERP.
                string Salutation = "Mr.";
                string PhoneOther = "";
                string IPAddress = string.Empty;
                string ACSTScholarshipPercentage = "";
                string Gender = gender;
                string GFName = Fathername;
                string GOccupation = Goccupation;
                string MotherName = Mothername;
                string Address = address;
                string Category = category;
                string ImageFilePath =imagefilepath;
                string LastPercent = lastPercentage;
                string LastGrade = lastGrade;
                string EduSession = eduSession;
                string UtmSource = utmSource;
                string MKTPerson = mKTPerson;
                string SchoolName = "";
                // An empty Streamid defaults to "1". Otherwise GetLMSStream maps the stream group
                // to "1", "2" or "3", and any group it does not know also becomes "1", so Stream
                // is never empty.
                string Stream = Streamid == "" ? "1" : GetLMSStream(Streamid);
                string ConcPercentageOffered = "";
                // A blank or whitespace city is normalised to an empty string, so the insert never
                // receives whitespace or null here.
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                // Resolves the state with up to two identical Oracle lookups. Blank input gives
                // "UN", a lookup that comes back empty gives "UN", and otherwise the looked-up
                // state code is used. For example, a known SF state id yields its code, while an
                // id missing from the view yields "UN".
                State = !string.IsNullOrWhiteSpace(State) ? GetLMSState(State) == "" ? "UN" : GetLMSState(State) : "UN";
                // Center becomes the last three characters of the business unit mapped to the
                // incoming branch id. This overload keeps an empty result as it is, whereas the
                // lead overload falls back to "005".
                Center = GetLMSBranch(Center);
                int ApprovalFlag = 3;
                // CourseHeadTypeID is the local course-head id found through the career code; an
                // unknown SF career id gives "1".
                string CourseHeadTypeID = GetLMSAcadCarrer(courseheadTypeid);
                // GetLMSCoursetypeid's queries use only Crscode, so the course type follows the
                // incoming course id; an id with no course attribute gives "1".
                string CourseTypeID = GetLMSCoursetypeid(Crscode, CourseHeadTypeID, Stream);
                // CourseCode is the local course id for the incoming SF course id. Its first
                // character later decides both the PSIDvalid shortcut and which ERP update helpers
                // run.
                string CourseCode = GetLMSCourseCode(Crscode);
                string CreatedBy = ALMSCreated;
                string ALMSCreatedBy = ALMSCreated;
                string InquiryType = Inquirytype;
                // A blank inquiry status defaults to "Very Interested(Scholarship)" here; the lead
                // overload uses "Open" instead.
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Very Interested(Scholarship)";
                // schoolcode holds the school description looked up from the incoming SF school
                // id, and the insert receives it as SchoolName.
                string schoolcode = GetLMSSchool(schoolname);
                // Empty SF ids become null. InsertSalesForceRecord then sends "" for them through
                // its null checks, so the insert sees the same value either way. SFOpportunityId
                // stays null for the mapping rows at the end, where EscapeSql(null) concatenates
                // to an empty quoted literal.
                SFLeadId = (SFLeadId == "") ? null : SFLeadId;
                SFAccountId = SFAccountId == "" ? null : SFAccountId;
                SFOpportunityId =  SFOpportunityId == "" ? null : SFOpportunityId;
                // classLmsId is the first local class text mapped to the incoming class code. It
                // feeds the insert, the ERP update and createPSID, which maps it to a class code.
                string classLmsId = GetLMSClass(ClassCrscode);
                // Term is overwritten in place with the local STRM value, so every later call in
                // this method receives the local term, not the SF id.
                Term = GetLMSTerm(Term);
                bool PSIDvalid = false;
                string LMSCampus = string.Empty;
                // PSIDvalid becomes true only when PSID creation was requested, the local course
                // code starts with "1", and an SF PSID of exactly 11 characters was supplied. It
                // is a third way into the creation block below, which is open even after the LMS
                // check has switched both flags off.
                if (CreatePSID==true)
                {
                    if (CourseCode.StartsWith("1"))
                    { 
                    if (!string.IsNullOrEmpty(SFPSID))
                    {
                        if(SFPSID.Length==11)
                        PSIDvalid = true;
                    }
                    }
                }
                // Retry state for the insert. resUSIDcount counts failed attempts and
                // resCountCheck marks a usable reply, and the loop stops at the first usable reply
                // or after two failures.
                int resUSIDcount = 0;
                bool resCountCheck = false;
                object resultStaging;
                do
                {
                    // One attempt at the insert. InsertSalesForceRecord returns "" on any
                    // exception, so a failed call shows up here as an empty reply rather than a
                    // throw.
                    resultStaging = InsertSalesForceRecord(
                        ApprovalFlag,
                        Source,
                        FirstName,
                        LastName,
                        DOB,
                        Gender,
                        GFName,
                        GOccupation,
                        MotherName,
                        Address,
                        City,
                        State,
                        Fathermobilenumber,
                        Email,
                        Mobile,
                        Aflag,
                        CreatedBy,
                        Category,
                        Phone,
                        schoolcode,
                        LastPercent,
                        LastGrade,
                        ClassStudying,
                        ImageFilePath,
                        Salutation,
                        EduSession,
                        IPAddress,
                        ALMSCreatedBy,
                        CourseHeadTypeID,
                        CourseTypeID,
                        Center,
                        InquiryType,
                        InquiryStatus,
                        ACSTScholarshipPercentage,
                        ConcPercentageOffered,
                        MKTPerson,
                        Remarks,
                        FollowUpDate,
                        UtmSource,
                        SFLeadId,
                        SFAccountId,
                        SFOpportunityId,
                        CourseCode,
                        Term,
                        CampaignId,
                        SDID,
                        classLmsId,
                        StudentMobile,
                        Pincode,
                        SubDisposition,
                        Stream,
                        SaleBranch,
                        BatchDate,
                        BatchStartTime,
                        BatchEndTime,
                        USID,
                        DOE
                        );
                    // A null scalar (a procedure returning no rows) would throw on ToString and
                    // end in the outer catch. A reply that is empty or contains "DeadLock" counts
                    // as a failed attempt. Trace: "", "" stops after the second attempt with
                    // resultpsid empty, and "", "Update@A1@B2" stops after the second attempt with
                    // that reply.
                    resultpsid = resultStaging.ToString();
                    if (resultpsid == "" || resultpsid.Contains("DeadLock"))
                    {
                        resUSIDcount++;
                    }
                    else{
                        resCountCheck = true;
                    }
                } while (resCountCheck == false && resUSIDcount < 2);
                // The four result parts start empty, so the returned string always has four slots
                // even when the reply matches neither form below.
                string resultUSID = "";
                string resultSDID = "";
                string resultSFPSID = "";
                string resultSFAppId = "";
            // Reply form containing "Update": the text is split on '@' with USID at index 1 and
            // SDID at index 2. For example, "Update@A1@B2" gives USID "A1" and SDID "B2". A reply
            // with fewer than three parts throws into the outer catch.
            if (resultpsid.Contains("Update"))
            {
                var resultFinal = resultpsid.Split('@');
                resultUSID = resultFinal[1].ToString().Trim();
                resultSDID = resultFinal[2];
            }
            else if (resultpsid.Contains("USID") && resultpsid.Contains(".."))
            {
                // Get substring between two strings.
               int start = 0;
               int end = 0;
               // Reply form "... USID is X@Y..". start lands just after the word USID and end at
               // the next "..", and removing "is" from the slice leaves the id pair. Trace: "...
               // USID is A1@B2.." slices to " is A1@B2", becomes "  A1@B2", and splits into "  A1"
               // (trimmed to "A1") and "B2".
               start = resultpsid.IndexOf("USID is", 0) + "USID".Length;
               end = resultpsid.IndexOf("..", start);
               resultpsid = resultpsid.Substring(start, end - start).Replace("is", "");
                
                var resultFinal = resultpsid.Split('@');
                resultUSID = resultFinal[0].ToString().Trim();
                resultSDID = resultFinal[1];
            }
            // Creation is considered only when both USID and SDID were parsed. Otherwise the
            // method goes straight to building the return string, whose first two parts are then
            // empty.
            if (resultUSID != "" && resultSDID != "")
            {
                // Check PSID, APPID created or not in LMS
              string getLMSCheckPsidAppId=  CheckPSIDApplication(resultUSID, resultSDID, SFPSID);
                var lmsChckPsidAppArr = getLMSCheckPsidAppId.Split('@');
                // Slot 0 is the PSID; anything other than "NO" is taken as an existing PSID.
                if (lmsChckPsidAppArr[0] == "NO")
                {
                    CreatePSID = CreatePSID;
                }
                else { if (CreatePSID==true) { CreatePSID = false; }  resultSFPSID = lmsChckPsidAppArr[0]; }
                // Slot 1 is the application id, handled the same way as the PSID slot.
                if (lmsChckPsidAppArr[1] == "NO")
                {
                    CreateApplication = CreateApplication;
                }
                else { if (CreateApplication==true)  { CreateApplication = false; }  resultSFAppId = lmsChckPsidAppArr[1]; }

                 // Error is reset before creation, so a caller sees only messages from this call.
                 Error = "";
                // Creation needs an 11-character USID and an SDID, plus at least one of the
                // creation flags (as left by the check) or the PSIDvalid shortcut.
                if (((resultUSID.Trim().Length==11)  && ((CreatePSID == true) || (CreateApplication == true) || (PSIDvalid==true)) && (resultSDID != "")))
                {
                    // save psid and app in api 
                    try
                    {
                       string resultPSID = "";
                       string resultApplication = "";
                       string returnPSIDError = "";
                       string returnAppilcationError = "";

                               
                        // When an SF PSID was supplied, the existing ERP student is updated before
                        // any creation. The roll number is read for the USID and SDID the caller
                        // passed in, not for the parsed ones.
                        if ((resultUSID.Trim().Length == 11) && !string.IsNullOrEmpty(SFPSID))
                        {
                        string classValue = string.Empty;
                        // ClassStudying is replaced by the local class text, so the mapping that
                        // follows tests the looked-up value.
                        ClassStudying = classLmsId;
                        // Maps roman-numeral or passout class text to a two-digit value after
                        // upper-casing, so the match ignores case; text that matches none of the
                        // listed forms leaves classValue empty.
                        if (ClassStudying.ToUpper() == "IX")
                        {
                            classValue = "09";
                        }
                        else if (ClassStudying.ToUpper() == "VII")
                        {
                            classValue = "07";
                        }
                        else if (ClassStudying.ToUpper() == "VIII")
                        {
                            classValue = "08";
                        }
                        else if (ClassStudying.ToUpper() == "X")
                        {
                            classValue = "10";
                        }
                        else if (ClassStudying.ToUpper() == "XI")
                        {
                            classValue = "11";
                        }
                        else if (ClassStudying.ToUpper() == "XII")
                        {
                            classValue = "12";
                        }
                        else if (ClassStudying.ToUpper() == "XIITH PASSOUT" || ClassStudying.ToUpper() == "XIITH PASSED")
                        {
                            classValue = "13";
                        }
                        else if (ClassStudying.ToUpper() == "XTH PASSOUT" || ClassStudying.ToUpper() == "XTH PASSED")
                        {
                            classValue = "11";
                        }
                        else if (ClassStudying.ToUpper() == "XTH STUDYING")
                        {
                            classValue = "10";
                        }
                        // LMSCampus is the roll number for the caller's USID and SDID, or empty
                        // when none exists; only UpdateStudentERPUD receives it.
                        LMSCampus = GetLMSRollNo(USID, SDID);
                        UpdatePSID updatePSID_ERP = new UpdatePSID();
                        // The ERP updates need an SF PSID of exactly 11 characters. Course codes
                        // starting with "1" get both UpdateStudentERPUD and UpdateStudentERPUP,
                        // using the raw career id and DOE. Other courses get only
                        // UpdateStudentERPUD, using the local course-head id and a fixed date
                        // string in place of DOE.
                        if (SFPSID.Length == 11)
                        {
                            if (CourseCode.StartsWith("1"))
                            {
                                updatePSID_ERP.UpdateStudentERPUD(SFPSID, USID, resultSDID, courseheadTypeid, Stream, CourseCode, Center, GetERPCampus(Center), Term, DOE, ClassStudying, ExamCode, LMSCampus);
                                updatePSID_ERP.UpdateStudentERPUP(SFPSID, USID, resultSDID, courseheadTypeid, Stream, CourseCode, Center, GetERPCampus(Center), Term, DOE, ClassStudying, ExamCode);
                            } 
                            else 
                            {
                                updatePSID_ERP.UpdateStudentERPUD(SFPSID, USID, resultSDID, CourseHeadTypeID, Stream, CourseCode, Center, GetERPCampus(Center), Term, "1900-01-01", ClassStudying, ExamCode, LMSCampus);
                            }
                        }
                        }
                       
                            // createPSID receives the flags as the check left them, the local
                            // class text, CourseCode in its course-type slot, the current time as
                            // the inquiry date, the ERP campus for the branch and the ERP career
                            // for the raw career id. New ids and messages come back through the
                            // ref arguments.
                            createPSID(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, CreatePSID, CreateApplication
                               , FirstName, LastName, Mobile, Email, City, State, StrmCsrsMasterId, Center, inquiryStatus, Remarks, dob, Fathermobile,
                               classLmsId, Inquirytype, Streamid, CourseHeadTypeID, gender, Fathername, Goccupation, Mothername,
                               address, schoolname, lastPercentage, "", mKTPerson, ALMSCreated, Pincode, Salutation, CourseCode, DateTime.Now.ToString(), resultUSID,
                               Stream.ToString(), GetERPCampus(Center), AcadPrgm, AcadPlan, Term, resultSDID, GetERPAcadCarrer(courseheadTypeid), resultSFPSID, ref resultPSID, ref resultApplication
                               , ref returnPSIDError, ref returnAppilcationError,DOE,ExamCode);

                        // Ids found by the LMS check take precedence over newly created ones. A
                        // message is dropped when its id ended up non-empty, and the two remaining
                        // messages are joined with one space, so Error can be a single space when
                        // both are empty.
                        resultSFPSID = !string.IsNullOrEmpty(resultSFPSID) ? resultSFPSID : resultPSID;
                        resultSFAppId = !string.IsNullOrEmpty(resultSFAppId) ? resultSFAppId : resultApplication;
                        if (resultSFPSID != "")
                        {
                            returnPSIDError = "";
                        }
                        if (resultSFAppId != "")
                        {
                            returnAppilcationError = "";
                        }
                        Error = returnPSIDError + " " + returnAppilcationError;

                    }
                    catch (Exception ex1)
                    {
                        // Any exception during the ERP update or creation is swallowed and leaves
                        // Error empty; the ids gathered so far are still returned and still
                        // written to the mapping rows.
                        Error = "";
                    }
                     
                }
                

            }
            // Builds the four-part result; with no PSID and no application it is, for example,
            // "A1@B2@@".
            resultpsid = resultUSID + "@" + resultSDID + "@" + resultSFPSID + "@" + resultSFAppId;
                // As long as no part contains '@', splitting the four-part string gives four
                // elements, and index 2 is the PSID slot written into the mapping rows.
                var lengtharrary = resultpsid.Split('@');
                if(lengtharrary.Length==2)
                {
                    // One mapping row is written per scholarship, holding the opportunity, PSID,
                    // quote, quote line and that scholarship's SF id. With an empty list, a single
                    // row goes in with an empty scholarship id. A null list throws into the outer
                    // catch.
                    if (scholarship.Count > 0)
                    {
                        for (int i =0;i<scholarship.Count;i++)
                        {
                          // Opportunity, PSID, quote and quote-line ids are escaped and embedded
                          // by position; the procedure name is followed directly by the first
                          // quoted value.
                          string insertOppSchraship = "SF.InsertTbl_Student_ID_Mapping_Opp'" + EscapeSql(SFOpportunityId) + "' ,'" + EscapeSql(lengtharrary[2].ToString()) + "','" + EscapeSql(quoteid) + "','" + EscapeSql(quotelineupid) + "','" + EscapeSql(scholarship[i].Scholarship_SFDC_Id) + "'";
                          var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(insertOppSchraship, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                        }
                    }
                    else { 
                     string insertOpp = "SF.InsertTbl_Student_ID_Mapping_Opp'" + EscapeSql(SFOpportunityId) + "' ,'" + EscapeSql(lengtharrary[2].ToString()) + "','" + EscapeSql(quoteid) + "','" + EscapeSql(quotelineupid) + "',''";
                     var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(insertOpp, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                     }
                    // In this branch only the first part of the split result is returned.
                    return lengtharrary[0];
                }
                else
                {    if (scholarship.Count > 0)
                    {
                        // Same per-scholarship rows as above; the procedure's scalar is not read.
                        for (int i = 0; i < scholarship.Count; i++)
                        {
                            string insertOppSchraship = "SF.InsertTbl_Student_ID_Mapping_Opp'" + EscapeSql(SFOpportunityId) + "' ,'" + EscapeSql(lengtharrary[2].ToString()) + "','" + EscapeSql(quoteid) + "','" + EscapeSql(quotelineupid) + "','" + EscapeSql(scholarship[i].Scholarship_SFDC_Id) + "'";
                            var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(insertOppSchraship, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                        }
                    }
                    else
                    {
                        string insertOpp = "SF.InsertTbl_Student_ID_Mapping_Opp'" + EscapeSql(SFOpportunityId) + "' ,'" + EscapeSql(lengtharrary[2].ToString()) + "','" + EscapeSql(quoteid) + "','" + EscapeSql(quotelineupid) + "',''";
                        var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(insertOpp, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                    }
                    // After the mapping rows, the full four-part string is returned to the caller.
                    return resultpsid;
                }
            }
            catch (Exception exc)
            {
                // On failure the shared sqlCon is closed if it is still open. The exception
                // message is returned with the partial result appended directly, so callers must
                // treat any text not in the four-part form as an error.
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }

                return exc.Message + resultpsid;
            }
        }
        /// <summary>
        /// Save path for a lead with no account or opportunity ids. It sends empty account and
        /// opportunity ids to InsertSalesForceRecord, takes the sub-disposition from
        /// Lead_Sub_Disposition, defaults the inquiry status to "Open" and an unresolved branch to
        /// "005", has no PSIDvalid shortcut and writes no mapping rows. It returns
        /// "USID@SDID@PSID@AppId", or the exception message followed by the partial result.
        /// </summary>
        public string SaveStudentDetailByStrmCrsMaster(string RECRUITMENT_CAT , string RECRUIT_SUB_CAT ,string DESCRLONG ,string RECRUITER_ID , string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string dob, string Fathermobile, string Classstudying, string Inquirytype, string Streamid, string courseheadTypeid, string gender, string Fathername, string Goccupation, string Mothername, string address, string category, string imagefilepath, string schoolname, string lastPercentage, string lastGrade, string eduSession, string utmSource,string  mKTPerson ,string SFLeadId,string ALMSCreated, string Crscode,string Term,string Lead_Sub_Disposition, string CampaignId,string StudentMobile , string Pincode, string SDID, string FollowUpDateSF , string ClassCrscode,string AcadPrgm, string AcadPlan, bool CreatePSID,bool CreateApplication, ref string Error , string SaleBranch, string BatchDate = "", string BatchStartTime = "", string BatchEndTime = "", string USID="",string SFPSID="",string DOE = "", string ExamCode = "")
        {
            string resultpsid = "";
            try
            {
                // Same input normalisation as the other overload: a blank last name becomes ".",
                // an empty dob takes the default date, and an empty father mobile takes the
                // student mobile.
                LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
                DateTime DOB = dob == "" ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(dob);
                string Fathermobilenumber = Fathermobile == "" ? Mobile : Fathermobile;
                string ClassStudying = Classstudying;
                byte Aflag = 3;
                DateTime FollowUpDate = FollowUpDateSF == "" ? System.DateTime.Now : Convert.ToDateTime(FollowUpDateSF);
                string Phone = Mobile;
                DateTime CreatedDate = System.DateTime.Now;
                string Salutation = "Mr.";
                string PhoneOther = "";
                string IPAddress = string.Empty;
                string ACSTScholarshipPercentage = "";
                string Gender = gender;
                string GFName = Fathername;
                string GOccupation = Goccupation;
                string MotherName = Mothername;
                string Address = address;
                string Category = category;
                string ImageFilePath = imagefilepath;
                string LastPercent = lastPercentage;
                string LastGrade = lastGrade;
                string EduSession = eduSession;
                string UtmSource = utmSource;
                string MKTPerson =  mKTPerson;
                string SchoolName = "";
                // Stream defaults to "1" for an empty id; GetLMSStream also returns "1" for
                // unknown groups.
                string Stream = Streamid == "" ? "1" : GetLMSStream(Streamid);
                string ConcPercentageOffered = "";
                City = !string.IsNullOrWhiteSpace(City) ? City : "";
                // Same two-lookup state rule as the other overload: blank input or an unknown SF
                // state id gives "UN".
                State = !string.IsNullOrWhiteSpace(State) ? GetLMSState(State) == "" ? "UN" : GetLMSState(State) : "UN";
                Center = GetLMSBranch(Center);
                int ApprovalFlag = 3;
                string CourseHeadTypeID = GetLMSAcadCarrer(courseheadTypeid);
                // CourseCode is looked up before CourseTypeID here; the two lookups do not depend
                // on each other, so the order has no effect.
                string CourseCode = GetLMSCourseCode(Crscode);
                string CourseTypeID = GetLMSCoursetypeid(Crscode, CourseHeadTypeID, Stream);
                string CreatedBy = ALMSCreated;
                string ALMSCreatedBy = ALMSCreated;
                // Unlike the other overload, an unresolved branch falls back to "005" before the
                // insert.
                Center = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
                string InquiryType = Inquirytype;
                // The default status for a lead is "Open".
                string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open"; 
                string schoolcode = GetLMSSchool(schoolname);
                // Only the lead id is nulled when empty; the account and opportunity positions
                // receive literal empty strings below.
                SFLeadId = (SFLeadId == "") ? null : SFLeadId;
                string classLmsId = GetLMSClass(ClassCrscode);
                Term = GetLMSTerm(Term);
                string LMSCampus = string.Empty;
                // Same two-attempt retry as the other overload: an empty reply, or one containing
                // "DeadLock", is tried once more and then given up.
                int resUSIDcount = 0;
                bool resCountCheck = false;
                object resultStaging;
                do
                {
                    resultStaging = InsertSalesForceRecord(
                        ApprovalFlag,
                        Source,
                        FirstName,
                        LastName,
                        DOB,
                        Gender,
                        GFName,
                        GOccupation,
                        MotherName,
                        Address,
                        City,
                        State,
                        Fathermobilenumber,
                        Email,
                        Mobile,
                        Aflag,
                        CreatedBy,
                        Category,
                        Phone,
                        schoolcode,
                        LastPercent,
                        LastGrade,
                        ClassStudying,
                        ImageFilePath,
                        Salutation,
                        EduSession,
                        IPAddress,
                        ALMSCreatedBy,
                        CourseHeadTypeID,
                        CourseTypeID,
                        Center,
                        InquiryType,
                        InquiryStatus,
                        ACSTScholarshipPercentage,
                        ConcPercentageOffered,
                        MKTPerson,
                        Remarks,
                        FollowUpDate,
                        UtmSource,
                        SFLeadId,
                        "",
                        "",
                        CourseCode,
                        Term,
                        CampaignId,
                        SDID,
                        classLmsId, 
                        StudentMobile,
                        Pincode,
                        Lead_Sub_Disposition,
                        Stream,
                        SaleBranch,
                        BatchDate,
                        BatchStartTime,
                        BatchEndTime,
                        USID,
                        DOE
                        );
                    // A null scalar would throw here into the outer catch; otherwise the text is
                    // checked for failure exactly as in the other overload.
                    resultpsid = resultStaging.ToString();
                    if (resultpsid == "" || resultpsid.Contains("DeadLock"))
                        {
                            resUSIDcount++;
                        }
                        else
                        {
                            resCountCheck = true;
                        }
                } while (resCountCheck == false && resUSIDcount < 2);
                string resultUSID = "";
                string resultSDID = "";
                string resultSFPSID = "";
                string resultSFAppId = "";
                // Reply parsing matches the other overload. "Update" replies carry USID and SDID
                // at indexes 1 and 2, and "USID is X@Y.." replies are sliced between "USID is" and
                // "..".
                if (resultpsid.Contains("Update"))
                {
                    var resultFinal = resultpsid.Split('@');
                    resultUSID = resultFinal[1].ToString().Trim();
                    resultSDID = resultFinal[2];
                }
                else if (resultpsid.Contains("USID") && resultpsid.Contains(".."))
                {
                    // Get substring between two strings.
                    int start = 0;
                    int end = 0;
                    start = resultpsid.IndexOf("USID is", 0) + "USID".Length;
                    end = resultpsid.IndexOf("..", start);
                    resultpsid = resultpsid.Substring(start, end - start).Replace("is", "");

                    var resultFinal = resultpsid.Split('@');
                    resultUSID = resultFinal[0].ToString().Trim();
                    resultSDID = resultFinal[1];
                }
                // The LMS check runs only when both ids were parsed. Any id that already exists
                // switches off its creation flag and becomes the result, and an empty check reply
                // throws on index 1 into the outer catch.
                if (resultUSID != "" && resultSDID != "")
                {
                    // Check PSID, APPID created or not in LMS
                    string getLMSCheckPsidAppId = CheckPSIDApplication(resultUSID, resultSDID, SFPSID);
                    var lmsChckPsidAppArr = getLMSCheckPsidAppId.Split('@');
                    if (lmsChckPsidAppArr[0] == "NO")
                    {
                        CreatePSID = CreatePSID;
                    }
                    else { if (CreatePSID == true) { CreatePSID = false; } resultSFPSID = lmsChckPsidAppArr[0]; }
                    if (lmsChckPsidAppArr[1] == "NO")
                    {
                        CreateApplication = CreateApplication;
                    }
                    else { if (CreateApplication == true) { CreateApplication = false; } resultSFAppId = lmsChckPsidAppArr[1]; }

                    // No PSIDvalid shortcut in this overload: creation needs an 11-character USID,
                    // an SDID and at least one flag still set after the check.
                    if (((resultUSID.Trim().Length == 11) && ((CreatePSID == true) || (CreateApplication == true))  && (resultSDID != "")))
                    {
                        // save psid and app in api 
                        try
                        {
                            string resultPSID = "";
                            string resultApplication = "";
                            string returnPSIDError = "";
                            string returnAppilcationError = "";
                            // The ERP update here requires both an 11-character USID and an SF
                            // PSID of 11 characters after trimming. SFPSID defaults to "", but a
                            // caller passing null explicitly makes Trim throw, and the catch below
                            // then leaves Error empty.
                            if ((resultUSID.Trim().Length == 11) && (SFPSID.Trim().Length == 11))
                            {
                            string classValue = string.Empty;
                             Classstudying = classLmsId;
                            // Same case-insensitive class mapping as the other overload, testing
                            // ClassStudying.
                            if (ClassStudying.ToUpper() == "IX")
                            {
                                classValue = "09";
                            }
                            else if (ClassStudying.ToUpper() == "VII")
                            {
                                classValue = "07";
                            }
                            else if (ClassStudying.ToUpper() == "VIII")
                            {
                                classValue = "08";
                            }
                            else if (ClassStudying.ToUpper() == "X")
                            {
                                classValue = "10";
                            }
                            else if (ClassStudying.ToUpper() == "XI")
                            {
                                classValue = "11";
                            }
                            else if (ClassStudying.ToUpper() == "XII")
                            {
                                classValue = "12";
                            }
                            else if (ClassStudying.ToUpper() == "XIITH PASSOUT" || ClassStudying.ToUpper() == "XIITH PASSED")
                            {
                                classValue = "13";
                            }
                            else if (ClassStudying.ToUpper() == "XTH PASSOUT" || ClassStudying.ToUpper() == "XTH PASSED")
                            {
                                classValue = "11";
                            }
                            else if (ClassStudying.ToUpper() == "XTH STUDYING")
                            {
                                classValue = "10";
                            }
                                // The roll number again comes from the caller's USID and SDID.
                                // Course codes starting with "1" get both ERP updates with DOE;
                                // others get only UpdateStudentERPUD with the local course-head id
                                // and a fixed date string.
                                LMSCampus = GetLMSRollNo(USID, SDID);
                                UpdatePSID updatePSID_ERP = new UpdatePSID();
                             
                                if (CourseCode.StartsWith("1"))
                                {
                                    updatePSID_ERP.UpdateStudentERPUD(SFPSID, USID, resultSDID, courseheadTypeid, Stream, CourseCode, Center, GetERPCampus(Center), Term, DOE, Classstudying, ExamCode, LMSCampus);
                                    updatePSID_ERP.UpdateStudentERPUP(SFPSID, USID, resultSDID, courseheadTypeid, Stream, CourseCode, Center, GetERPCampus(Center), Term, DOE, Classstudying, ExamCode);
                                }
                                else
                                {
                                    updatePSID_ERP.UpdateStudentERPUD(SFPSID, USID, resultSDID, CourseHeadTypeID, Stream, CourseCode, Center, GetERPCampus(Center), Term, "1900-01-01", Classstudying, ExamCode, LMSCampus);
                                }

                            }

                            // Same createPSID call as the other overload, with the flags as left
                            // by the LMS check and ids reported through the ref arguments.
                            createPSID(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, CreatePSID, CreateApplication
                                   , FirstName, LastName, Mobile, Email, City, State, StrmCsrsMasterId, Center, inquiryStatus, Remarks, dob, Fathermobile,
                                   classLmsId, Inquirytype, Streamid, CourseHeadTypeID, gender, Fathername, Goccupation, Mothername,
                                   address, schoolname, lastPercentage, "", mKTPerson, ALMSCreated, Pincode, Salutation, CourseCode, DateTime.Now.ToString(), resultUSID,
                                   Stream.ToString(), GetERPCampus(Center), AcadPrgm, AcadPlan, Term, resultSDID, GetERPAcadCarrer(courseheadTypeid), resultSFPSID, ref resultPSID, ref resultApplication
                                   , ref returnPSIDError, ref returnAppilcationError,DOE,ExamCode);

                            // Existing ids still win over created ones, and a message is cleared
                            // once its id is non-empty.
                            resultSFPSID = !string.IsNullOrEmpty(resultSFPSID) ? resultSFPSID : resultPSID;
                            resultSFAppId = !string.IsNullOrEmpty(resultSFAppId) ? resultSFAppId : resultApplication;
                            if (resultSFPSID != "")
                            {
                                returnPSIDError = "";
                            }
                            if (resultSFAppId != "")
                            {
                                returnAppilcationError = "";
                            }
                            // The two messages are concatenated without a separator here, unlike
                            // the other overload.
                            Error = returnPSIDError + returnAppilcationError;

                        }
                        catch (Exception ex1)
                        {
                            // Exceptions during the ERP update or creation are swallowed and leave
                            // Error empty; the ids found so far are still returned.
                            Error = "";
                        }

                    }


                }
                // Returns the four-part string; this overload writes no opportunity mapping rows.
                resultpsid = resultUSID + "@" + resultSDID + "@" + resultSFPSID + "@" + resultSFAppId;
                return resultpsid;
            }
            catch (Exception exc)
            {
                // Same failure handling: close the shared connection if open and return the
                // message followed by the partial result.
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }

                return exc.Message + resultpsid;
            }
        }
        /// <summary>
        /// Bulk-copies a DataTable into TableName over the shared sqlCon. For the four known table
        /// names the copy is limited to the listed columns, each mapped by the same name on both
        /// sides, so extra DataTable columns are skipped and a listed column missing from the table
        /// makes WriteToServer throw. Any other table name gets no mappings, and SqlBulkCopy then
        /// maps columns by position. Returns an empty string on success or the exception message.
        /// </summary>
        public string BulkUpload(string TableName,DataTable dt)
        {
            string ret = string.Empty;

            using (SqlBulkCopy sqlBC = new SqlBulkCopy(sqlCon))
            {
                try
                {
                    // DestinationTableName is the raw argument, and the same text also selects the
                    // mapping set below.
                    sqlBC.DestinationTableName = TableName;
                    // Table names are compared with exact, case-sensitive equality, so callers
                    // must pass them exactly as written here, including the lower-case "sf."
                    // prefix used for the quote table.
                    if (TableName == "SF.Tbl_Opportuinity")
                    {
                        sqlBC.ColumnMappings.Add("SFDC_Opportunity_Id", "SFDC_Opportunity_Id");
                        sqlBC.ColumnMappings.Add("Name", "Name");
                        sqlBC.ColumnMappings.Add("CloseDate", "CloseDate");
                        sqlBC.ColumnMappings.Add("EVTELIO_Actual_Amount", "EVTELIO_Actual_Amount");
                        sqlBC.ColumnMappings.Add("Owner", "Owner");
                        sqlBC.ColumnMappings.Add("StageName", "StageName");
                        sqlBC.ColumnMappings.Add("EVTELIO_Subdisposition", "EVTELIO_Subdisposition");
                        sqlBC.ColumnMappings.Add("EVTELIO_FollowUpdate", "EVTELIO_FollowUpdate");
                        sqlBC.ColumnMappings.Add("EVTELIO_Opportunity_Type", "EVTELIO_Opportunity_Type");
                        sqlBC.ColumnMappings.Add("Total_Installments", "Total_Installments");
                        sqlBC.ColumnMappings.Add("Installments_completed", "Installments_completed");
                        sqlBC.ColumnMappings.Add("Account", "Account");
                        sqlBC.ColumnMappings.Add("Contact", "Contact");
                        sqlBC.ColumnMappings.Add("CourseCode", "CourseCode");
                        sqlBC.ColumnMappings.Add("Branch", "Branch");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Mode", "EVTELIO_Payment_Mode");
                        sqlBC.ColumnMappings.Add("EVTELIO_Instalment_Tenure", "EVTELIO_Instalment_Tenure");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_ID", "EVTELIO_Transaction_ID");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_ID_PymtDtl", "EVTELIO_PS_ID_PymtDtl");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Date", "EVTELIO_Payment_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Type", "EVTELIO_Payment_Type");
                        sqlBC.ColumnMappings.Add("EVTELIO_Installment_Number", "EVTELIO_Installment_Number");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_Amount", "EVTELIO_Transaction_Amount");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Vendor", "EVTELIO_Payment_Vendor");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_Status", "EVTELIO_Transaction_Status");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Created_By", "EVTELIO_PS_Created_By");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Modified_By", "EVTELIO_PS_Modified_By");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Created_Date", "EVTELIO_PS_Created_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Modified_Date", "EVTELIO_PS_Modified_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_SDID", "EVTELIO_SDID");
                        sqlBC.ColumnMappings.Add("Rollno", "Rollno");
                        sqlBC.ColumnMappings.Add("Pwd", "Pwd");
                        sqlBC.ColumnMappings.Add("Term", "Term");
                        sqlBC.ColumnMappings.Add("Stream", "Stream");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_URL", "EVTELIO_Payment_URL");
                        sqlBC.ColumnMappings.Add("EVTELIO_School_Name", "EVTELIO_School_Name");
                        sqlBC.ColumnMappings.Add("UtmSource", "UtmSource");
                        sqlBC.ColumnMappings.Add("UTM_Medium", "UTM_Medium");
                        sqlBC.ColumnMappings.Add("UTM_Campaign", "UTM_Campaign");
                        sqlBC.ColumnMappings.Add("EVTELIO_UTM_Other1", "EVTELIO_UTM_Other1");
                        sqlBC.ColumnMappings.Add("EVTELIO_UTM_Other2", "EVTELIO_UTM_Other2");
                        sqlBC.ColumnMappings.Add("EVTELIO_UTM_Other3", "EVTELIO_UTM_Other3");
                        sqlBC.ColumnMappings.Add("EVTELIO_Lead_Type", "EVTELIO_Lead_Type");
                        sqlBC.ColumnMappings.Add("EVTELIO_Remark", "EVTELIO_Remark");
                        sqlBC.ColumnMappings.Add("EVTELIO_Campaign_Id","EVTELIO_Campaign_Id");
                    }
                    else if (TableName == "sf.Tbl_Quote")
                    {
                        // Quote columns also carry receipt number, PS id, USID, follow-up, pincode
                        // and mobile fields that the opportunity set lacks.
                        sqlBC.ColumnMappings.Add("SFDC_Quote_Id", "SFDC_Quote_Id");
                        sqlBC.ColumnMappings.Add("Opportunity", "Opportunity");
                        sqlBC.ColumnMappings.Add("Owner", "Owner");
                        sqlBC.ColumnMappings.Add("StageName", "StageName");
                        sqlBC.ColumnMappings.Add("EVTELIO_Subdisposition", "EVTELIO_Subdisposition");
                        sqlBC.ColumnMappings.Add("Total_Installments", "Total_Installments");
                        sqlBC.ColumnMappings.Add("Installments_completed", "Installments_completed");
                        sqlBC.ColumnMappings.Add("Name", "Name");

                        sqlBC.ColumnMappings.Add("Account", "Account");
                        sqlBC.ColumnMappings.Add("Contact", "Contact");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Mode", "EVTELIO_Payment_Mode");
                        sqlBC.ColumnMappings.Add("EVTELIO_Instalment_Tenure", "EVTELIO_Instalment_Tenure");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_ID", "EVTELIO_Transaction_ID");
                        sqlBC.ColumnMappings.Add("EVTELIO_Receipt_Number", "EVTELIO_Receipt_Number");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_ID_PymtDtl", "EVTELIO_PS_ID_PymtDtl");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Date", "EVTELIO_Payment_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Type", "EVTELIO_Payment_Type");
                        sqlBC.ColumnMappings.Add("EVTELIO_Installment_Number", "EVTELIO_Installment_Number");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_Amount", "EVTELIO_Transaction_Amount");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_Vendor", "EVTELIO_Payment_Vendor");
                        sqlBC.ColumnMappings.Add("EVTELIO_Transaction_Status", "EVTELIO_Transaction_Status");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Created_By", "EVTELIO_PS_Created_By");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Modified_By", "EVTELIO_PS_Modified_By");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Created_Date", "EVTELIO_PS_Created_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_Modified_Date", "EVTELIO_PS_Modified_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_PS_ID", "EVTELIO_PS_ID");
                        sqlBC.ColumnMappings.Add("EVTELIO_SDID", "EVTELIO_SDID");
                        sqlBC.ColumnMappings.Add("EVTELIO_USID", "EVTELIO_USID");
                        sqlBC.ColumnMappings.Add("EVTELIO_Payment_URL", "EVTELIO_Payment_URL");
                        sqlBC.ColumnMappings.Add("CourseCode", "CourseCode");
                        sqlBC.ColumnMappings.Add("Branch", "Branch");
                        sqlBC.ColumnMappings.Add("Term", "Term");
                        sqlBC.ColumnMappings.Add("Stream", "Stream");
                        sqlBC.ColumnMappings.Add("EVTELIO_Inquiry_Date", "EVTELIO_Inquiry_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_Last_Percentage", "EVTELIO_Last_Percentage");
                        sqlBC.ColumnMappings.Add("EVTELIO_Next_Follow_up_date", "EVTELIO_Next_Follow_up_date");
                        sqlBC.ColumnMappings.Add("EVTELIO_Pincode", "EVTELIO_Pincode");
                        sqlBC.ColumnMappings.Add("EVTELIO_Primary_Mobile_Number", "EVTELIO_Primary_Mobile_Number");
                        sqlBC.ColumnMappings.Add("EVTELIO_Quote_Type", "EVTELIO_Quote_Type");
                        sqlBC.ColumnMappings.Add("EVTELIO_School_Name", "EVTELIO_School_Name");
                        sqlBC.ColumnMappings.Add("EVTELIO_Stage", "EVTELIO_Stage");
                        sqlBC.ColumnMappings.Add("EVTELIO_Student_Mobile_Number", "EVTELIO_Student_Mobile_Number");

                    }
                    else if (TableName == "SF.Tbl_QuoteLine")
                    {
                        // Quote line columns hold pricing values and the flags for which fee types
                        // the discount includes.
                        sqlBC.ColumnMappings.Add("QuoteLineItem_SFDC_Id", "QuoteLineItem_SFDC_Id");
                        sqlBC.ColumnMappings.Add("ServiceDate", "ServiceDate");
                        sqlBC.ColumnMappings.Add("Discount", "Discount");
                        sqlBC.ColumnMappings.Add("Description", "Description");
                        sqlBC.ColumnMappings.Add("LineNumber", "LineNumber");
                        sqlBC.ColumnMappings.Add("ListPrice", "ListPrice");
                        sqlBC.ColumnMappings.Add("Product2", "Product2");
                        sqlBC.ColumnMappings.Add("ProductCode", "ProductCode");
                        sqlBC.ColumnMappings.Add("Quantity", "Quantity");
                        sqlBC.ColumnMappings.Add("Quote", "Quote");
                        sqlBC.ColumnMappings.Add("UnitPrice", "UnitPrice");
                        sqlBC.ColumnMappings.Add("Subtotal", "Subtotal");
                        sqlBC.ColumnMappings.Add("TotalPrice", "TotalPrice");
                        sqlBC.ColumnMappings.Add("EVTELIO_Include_Admission_Fee_In_Discount", "EVTELIO_Include_Admission_Fee_In_Discount");
                        sqlBC.ColumnMappings.Add("EVTELIO_Include_Exam_Fee_In_Discount", "EVTELIO_Include_Exam_Fee_In_Discount");
                        sqlBC.ColumnMappings.Add("EVTELIOInclude_Registration_Fee_In_Discount", "EVTELIOInclude_Registration_Fee_In_Discount");
                        sqlBC.ColumnMappings.Add("EVTELIO_Include_Technology_Fee_In_Discount", "EVTELIO_Include_Technology_Fee_In_Discount");
                        sqlBC.ColumnMappings.Add("EVTELIO_Include_Tuition_Fee_In_Discount", "EVTELIO_Include_Tuition_Fee_In_Discount");
                        sqlBC.ColumnMappings.Add("EVTELIO_OpportunityId", "EVTELIO_OpportunityId");
                        sqlBC.ColumnMappings.Add("EVTELIO_After_Discounted_Price", "EVTELIO_After_Discounted_Price");
                        sqlBC.ColumnMappings.Add("EVTELIO_Before_Discounted_Price", "EVTELIO_Before_Discounted_Price");
                        sqlBC.ColumnMappings.Add("EVTELIO_Before_Discount_Tuition_Fees", "EVTELIO_Before_Discount_Tuition_Fees");
                        sqlBC.ColumnMappings.Add("EVTELIO_Scholarship_Discount", "EVTELIO_Scholarship_Discount");

                    }
                    else if (TableName == "SF.Tbl_ScholarShip")
                    {
                        // Scholarship columns; Scholarship_SFDC_Id is also the property the first
                        // save overload reads from each ScholarshipQuote for the mapping rows.
                        sqlBC.ColumnMappings.Add("Scholarship_SFDC_Id", "Scholarship_SFDC_Id");
                        sqlBC.ColumnMappings.Add("Name", "Name");
                        sqlBC.ColumnMappings.Add("EVTELIO_Year", "EVTELIO_Year");
                        sqlBC.ColumnMappings.Add("EVTELIO_Academic_Career", "EVTELIO_Academic_Career");
                        sqlBC.ColumnMappings.Add("EVTELIO_Effective_Date", "EVTELIO_Effective_Date");
                        sqlBC.ColumnMappings.Add("EVTELIO_Effective_Status", "EVTELIO_Effective_Status");
                        sqlBC.ColumnMappings.Add("EVTELIO_Percentage", "EVTELIO_Percentage");
                        sqlBC.ColumnMappings.Add("EVTELIO_CATEGORY", "EVTELIO_CATEGORY");
                        sqlBC.ColumnMappings.Add("EVTELIO_CATEGORY_CD", "EVTELIO_CATEGORY_CD");
                        sqlBC.ColumnMappings.Add("EVTELIO_Category_CD2", "EVTELIO_Category_CD2");
                        sqlBC.ColumnMappings.Add("EVTELIO_Scholarships", "EVTELIO_Scholarships");
                        sqlBC.ColumnMappings.Add("EVTELIO_Quote_Line_Item", "EVTELIO_Quote_Line_Item");
                    }
                    // SqlBulkCopy requires an open connection when it is given one, so the shared
                    // connection is opened just for the copy and closed right after.
                    sqlCon.Open();
                    // All rows go in one WriteToServer call; a type or mapping mismatch throws,
                    // and the catch returns its message.
                    sqlBC.WriteToServer(dt);
                    sqlCon.Close();

                }
                catch (Exception e)
                {

                    return e.Message;
                }
                
                return ret;
            }
        }
        /// <summary>
        /// Turns a stream name into the Oracle academic-group code and returns that group's SF id.
        /// Medical, engineering and foundations become SOM, SOE and SOF, ignoring case, and other
        /// text is used as given. GetLMSStream does the reverse lookup, and a null stream throws on
        /// ToLower.
        /// </summary>
        public string GetStreamSFId(string stream)
        {
            string res = string.Empty;
            if (stream.ToLower() == "medical") { stream = "SOM"; }
            if (stream.ToLower() == "engineering") { stream = "SOE"; }
            if (stream.ToLower() == "foundations") { stream = "SOF"; }
            sqlQryText = "select AES_SFDC_ACD_GR_ID from PS_AES_SFDC_ACGR_V where ACAD_GROUP='" + EscapeSql(stream) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the SF term id for a career and local STRM pair; GetLMSTerm goes the other way.
        /// </summary>
        public string GetTermSFID(string CourseHeadType, string Term)
        {
            string res = string.Empty;
            sqlQryText = "select AES_SFDC_TERM_ID from PS_AES_SFDC_TRM_VW where ACAD_CAREER='" + EscapeSql(CourseHeadType) + "' and STRM='" + EscapeSql(Term) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
             res = result;
            return res;
        }
        /// <summary>
        /// Matches the state ignoring case by upper-casing both sides, restricted to country "IND",
        /// and returns its SF id; a null State throws on ToUpper.
        /// </summary>
        public string GetStateSFID(string State)
        {
            string res = string.Empty;
            sqlQryText = "select AES_SFDC_STATE_ID from PS_AES_SFDC_STAT_V where upper(State) ='" + EscapeSql(State.ToUpper()) + "' and Country='IND' ";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the SF course id for a local course id; DISTINCT collapses duplicate mapping
        /// rows for the same course.
        /// </summary>
        public string GetCourseCodeSFID(string CourseCode)
        {
            string res = string.Empty;
            sqlQryText = "select distinct AES_SFDC_CRSE_ID from PS_AES_SFDC_CRSE_V where CRSE_ID='" + EscapeSql(CourseCode) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the SF career id for a career code; GetLMSAcadCarrer and GetERPAcadCarrer do the
        /// reverse.
        /// </summary>
        public string GetAcadCarrerSFID(string CourseHeadType)
        {
            string res = string.Empty;
            sqlQryText = "select AES_SFDC_CAREER_ID from PS_AES_SFDC_CAR_VW where ACAD_CAREER='" + EscapeSql(CourseHeadType) +"'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the SF business-unit id for a full business unit code.
        /// </summary>
        public string GetBranchSFID(string CenterCode)
        {
            string res = string.Empty;
            sqlQryText = "select AES_SFDC_BUS_UNIT from  PS_AES_SFDC_BU_VW where BUSINESS_UNIT='" + EscapeSql(CenterCode) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Looks up a class attribute value by its description text.
        /// </summary>
        public string GetClassValuefromERP(string ClassCode)
        {
            string res = string.Empty;
            sqlQryText = "select CRSE_ATTR_VALUE from  PS_AES_SFDC_CLS_TL where DESCR='" + EscapeSql(ClassCode) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the SF school id for an external organisation id; GetERPSchoolId and
        /// GetLMSSchool go the other way.
        /// </summary>
        public string SchoolSFID(string ExternalID)
        {
            string res = string.Empty;
            sqlQryText = "select AES_SFDC_SCHOOL from PS_AES_SFDC_SCHL_V where EXT_ORG_ID='" + EscapeSql(ExternalID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Reverse of GetStreamSFId: finds the academic group for an SF stream id and turns it into
        /// the local stream number used by the inserts.
        /// </summary>
        public string GetLMSStream(string StreamSFId)
        {
            string res = string.Empty;
            sqlQryText = "select ACAD_GROUP from PS_AES_SFDC_ACGR_V where AES_SFDC_ACD_GR_ID='" + EscapeSql(StreamSFId) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            // Matching is done on the lower-cased group, so "SOM" and "som" both give "1", "SOE"
            // gives "2" and "SOF" gives "3". Anything else, including an empty lookup, gives "1",
            // so the result is never empty.
            switch (result.ToLower())
            {
                case "som":
                case "SOM":
                    result = "1";
                    break;

                case "soe":
                case "SOE":
                    result = "2";
                    break;

                case "sof":
                case "SOF":
                    result = "3";
                    break;

                default:
                    result = "1";
                    break;
            }
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the local STRM for an SF term id; the save methods overwrite their Term argument
        /// with it.
        /// </summary>
        public string GetLMSTerm(string TermSFId)
        {
            string res = string.Empty;
            sqlQryText = "select STRM from PS_AES_SFDC_TRM_VW where AES_SFDC_TERM_ID='" + EscapeSql(TermSFId) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the local state code for an SF state id; callers treat an empty result as
        /// unknown and substitute "UN".
        /// </summary>
        public string GetLMSState(string StateSFID)
        {
            string res = string.Empty;
            sqlQryText = "select STATE from PS_AES_SFDC_STAT_V where AES_SFDC_STATE_ID ='" + EscapeSql(StateSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the local course id for an SF course id; DISTINCT avoids repeats when several
        /// mapping rows share the course.
        /// </summary>
        public string GetLMSCourseCode(string CourseSFID)
        {
            string res = string.Empty;
            sqlQryText = "select Distinct CRSE_ID  from PS_AES_SFDC_CRSE_V where AES_SFDC_CRSE_ID='" + EscapeSql(CourseSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Builds a center code from an active campus whose code starts with CenterId: characters
        /// 4-5 of the campus followed by characters 1-3. For example, campus "ABCDEFG" gives
        /// "DEABC". Because of the LIKE prefix match, several campuses can qualify.
        /// </summary>
        public string GetErpCenter(string CenterId)
        {
            string res = string.Empty;
            sqlQryText = "select Concat(Substr(Campus,4,2),Substr(Campus,1,3)) as Center from Ps_Campus_tbl where Campus like '" + EscapeSql(CenterId)+"%' and eff_status='A'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the first local class text mapped to an SF class id, read from the SQL Server
        /// class table with TOP(1).
        /// </summary>
        public string GetLMSClass(string ClassSF)
        {
            string res = string.Empty;
            sqlQryText = "select top(1) classstudying from lms.tbl_Classstudying where saleforceid='" + EscapeSql(ClassSF) + "'";
            string result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText,CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();
            res = result;
            return res;
        }
        /// <summary>
        /// Returns the roll number for a USID and SDID pair, or an empty string when the scalar is
        /// null.
        /// </summary>
        public string GetLMSRollNo(string USID, string SDID)
        {
            string res = string.Empty;
            sqlQryText = "select RollNo from LMS.tbl_stdDetails where USID='" + EscapeSql(USID)+"'and SDID = '"+EscapeSql(SDID)+"'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            if (result != null)
            {
                res = result.ToString();
            }
            return res;
        }
        /// <summary>
        /// Maps an SF career id to a local course-head id in two steps. Oracle gives the career
        /// code, and the first column of the first tbl_CrsHeadType row whose name contains that
        /// code is returned. An SF id with no career gives "1".
        /// </summary>
        public string GetLMSAcadCarrer(string CourseHeadTypeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select ACAD_CAREER from PS_AES_SFDC_CAR_VW where AES_SFDC_CAREER_ID='" + EscapeSql(CourseHeadTypeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            if (res != "")
            {
                // "RCC" is searched under the name "Regular"; other codes are searched as they
                // are. With the LIKE match, a code contained in several head names returns
                // whichever row the server yields first.
                res =  res == "RCC" ? "Regular" : res;
                sqlQryText = "select * from tbl_CrsHeadType where CrsHeadName like ('%"+EscapeSql(res)+"%')";
                result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                    ConnectionCommandExecutionType.Get.Scalar).ToString();
                res = result;
            }
            else
            {
                res = "1";
            }
            return res;
        }

        /// <summary>
        /// Returns the raw ERP career code for an SF career id, without the local mapping that
        /// GetLMSAcadCarrer applies; createPSID receives this value as AcadCareer.
        /// </summary>
        public string GetERPAcadCarrer(string CourseHeadTypeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select ACAD_CAREER from PS_AES_SFDC_CAR_VW where AES_SFDC_CAREER_ID='" + EscapeSql(CourseHeadTypeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Returns the last three characters of the business unit for an SF branch id, which the
        /// save methods use as the local center.
        /// </summary>
        public string GetLMSBranch(string CenterCodeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select substr(BUSINESS_UNIT,-3) from  PS_AES_SFDC_BU_VW where  AES_SFDC_BUS_UNIT='" + EscapeSql(CenterCodeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Runs the same query as GetLMSBranch and returns the same three-character value.
        /// </summary>
        public string GetERPBU(string CenterCodeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select substr(BUSINESS_UNIT,-3) from  PS_AES_SFDC_BU_VW where  AES_SFDC_BUS_UNIT='" + EscapeSql(CenterCodeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Returns the full business unit code, unlike GetLMSBranch, which keeps only its last
        /// three characters.
        /// </summary>
        public string GetERPBranch(string CenterCodeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select BUSINESS_UNIT from  PS_AES_SFDC_BU_VW where  AES_SFDC_BUS_UNIT='" + EscapeSql(CenterCodeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Finds the campus whose first three characters equal the given center code. Oracle treats
        /// a substr start of 0 as 1, so substr(Campus,0,3) is the first three characters. For
        /// example, center "ABC" returns a campus code beginning "ABC".
        /// </summary>
        public string GetERPCampus(string CenterCodeSFID)
        {
            string res = string.Empty;
            sqlQryText = "select Campus from  PS_AES_SFDC_BU_VW where  substr(Campus,0,3)='" + EscapeSql(CenterCodeSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Returns the school description for an SF school id; the save methods send this text to
        /// the insert as the school name.
        /// </summary>
        public string GetLMSSchool(string SchoolSFID)
        {
            string res = string.Empty;
            sqlQryText = "select Descr from PS_AES_SFDC_SCHL_V where AES_SFDC_SCHOOL='" + EscapeSql(SchoolSFID) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }

        /// <summary>
        /// Maps an SF course id to a local course type in two steps: the course's DESCR10 attribute
        /// from Oracle, then the CourseTypeid of the first mapping row whose attribute contains it.
        /// Only Courseid affects the queries, and an empty attribute gives "1".
        /// CreatePSIDAppIdByPassLMS converts the result to int, so it must be numeric there.
        /// </summary>
        public string GetLMSCoursetypeid(string Courseid, string CourseHeadTypeID, string streamid)
        {
            string res = string.Empty;
            sqlQryText = "select distinct DESCR10  from PS_AES_SFDC_CRSE_V where AES_SFDC_CRSE_ID='" + EscapeSql(Courseid) + "'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            if (res != "")
            {
                sqlQryText = "select CourseTypeid from [SF].[ERPCourseAttributemapping] where ERPAttribute like ('%" + EscapeSql(res) + "%')";
                result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();
                res = result;
            }
            else
            {
                res = "1";
            }
            return res;
        }

        /// <summary>
        /// Returns the id of the active source with this exact name. An empty or non-numeric result
        /// makes Convert.ToInt32 throw, which the caller must handle; CreateUSIDSDID does so in its
        /// catch.
        /// </summary>
        public int GetLMSSourceID(string Source)
        {
            int SourceID = 0;

            sqlQryText = "select id from lms.tbl_source where sourcename='" + EscapeSql(Source) + "' and isactive=1";
            var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar).ToString();
            SourceID = Convert.ToInt32(result);
            return SourceID;
        }

        /// <summary>
        /// Creates or updates a campaign through Sp_InsertCampaignBySaleForce with named
        /// parameters, so their order in the text does not matter. Every value is sent as quoted
        /// text, dates and flags included. The scalar is unboxed as int, so any failure, and also a
        /// scalar of another numeric type, returns 0.
        /// </summary>
        public int insertCampaign(string SourceName , string SourceTypeID, string CreatedSource , string IsActive,string Salesforceid,string CreatedDate,string Status,string Type,string Budget, string ActualBudget, string ParentId,
            string Startdate,string Enddate,string Discription,string UpdateFlag,string BranchManagerPlan) {

            string res = "";
            try
            {
                sqlQryText = "[SF].Sp_InsertCampaignBySaleForce  @SourceName='" + EscapeSql(SourceName) + "', @SourceTypeID='" + EscapeSql(SourceTypeID) + "',@CreatedSource= '" + EscapeSql(CreatedSource) + "',@IsActive='" + EscapeSql(IsActive)
                    + "',@Salesforceid='" + EscapeSql(Salesforceid) + "',@CreatedDate='" + EscapeSql(CreatedDate) + "',@Status='" + EscapeSql(Status) + "',@Type='" + EscapeSql(Type) + "',@Budget='" + EscapeSql(Budget) + "' , @ActualBudget='" + EscapeSql(ActualBudget) + "' ,@ParentId='" + EscapeSql(ParentId)
                    + "' ,@Startdate='" + EscapeSql(Startdate) + "' ,@Enddate='" + EscapeSql(Enddate) + "',@Discription='" + EscapeSql(Discription) + "',@UpdateFlag='" + EscapeSql(UpdateFlag) + "',@BranchManagerPlan='" + EscapeSql(BranchManagerPlan) + "' ";
                    Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                      return (int)result;
            }
            catch(Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// Logs a request and response pair. The procedure receives the trimmed response first and
        /// the request second. Returns the bool scalar, or false on any failure, including a null
        /// argument throwing on Trim.
        /// </summary>
        public bool InsertBulkrecords(string Request, string Response)
        {
            bool bret = false;
            try
            {
                sqlQryText = "[SF].Sp_InsertTbl_AntheBulkInsertLog'" + EscapeSql(Response.Trim()) + "','" + EscapeSql(Request.Trim()) + "'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                bool blank = (bool)result;
                bret = blank;
            }
            catch (Exception exc)
            {
                bret = false;
            }
            return bret;
        }
        /// <summary>
        /// Writes one student id mapping row by position: USID, SDID, PSID, lead, account,
        /// opportunity. Failures are ignored and nothing is reported to the caller.
        /// </summary>
        public void InsertBulkAnthe(string USID, string SDID, string PSID, string LeadID, string AccountID, string Opportunity)
        {
            try
            {
                sqlQryText = "[SF].[USP_Insert_Tbl_Student_ID_Mapping_Master_Bulk] '" + EscapeSql(USID) + "','" + EscapeSql(SDID) + "','" + EscapeSql(PSID) + "','" + EscapeSql(LeadID) + "','" + EscapeSql(AccountID) + "','" + EscapeSql(Opportunity) + "'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.Scalar);
            }
            catch (Exception exc)
            {
                // Do nothing
            }
        }
        /// <summary>
        /// Wrapper that returns InsertRemarksData's scalar as text. InsertRemarksData returns 0 on
        /// failure, and a null scalar throws on ToString into this catch, so every failure reaches
        /// the caller as "0".
        /// </summary>
        public string InsertRemarks(string SDID, string Remarks, string Followup, string PrevInquirytype, string Responsetype, string CreatedBy, string CreatedDate)
        {
            string val = "0";


            try
            {
                Object result = InsertRemarksData(
                    SDID,
                    Remarks,
                    Followup,
                    PrevInquirytype,
                    Responsetype,
                    CreatedBy,
                    CreatedDate);

                val = result.ToString();
            }
            catch (Exception exc)
            {
                val = "0";
            }

            return val;
        }
        /// <summary>
        /// True when the Oracle employee table has a row matching the SF account id, USID and PSID
        /// together. An empty or null reply gives false, and so does any failure.
        /// </summary>
        public bool CheckOpportuinity(string SFDC_Account_Id, string USID,string PSID)
        {
            bool isvalid = false;
            try
            {
                string Response = string.Empty;
               
                sqlQryText = "SELECT * FROM PS_AES_SFDC_EMPL_T where AES_SFDC_EMPL_ID ='" + EscapeSql(SFDC_Account_Id) + "'and AES_LMS_ID='" + EscapeSql(USID) + "' and EMPLID='" + EscapeSql(PSID) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
                Response = result;
                 if (Response !="" && Response!=null)
                    {
                    isvalid = true;
                }

             }
            catch (Exception exc)
            {
                
                return false;
            }

            return isvalid;
        }
        /// <summary>
        /// Records the outcome of a hit by position. The numeric SDID is written twice, first and
        /// fourth, without escaping since it is an Int64, and the bool check appears as "True" or
        /// "False". Errors are ignored.
        /// </summary>
        public void insertPeopleSoftWithSDFCHit(Int64 SDID, string PSID, string Opportunity, string result, bool check, string Createdby)
        {
            try
            {
                string inputs = "[SF].[USP_PeopleSoftWithSDFCHitERP] '" + SDID + "','" + EscapeSql(Opportunity) + "','" + EscapeSql(PSID) + "','" + SDID + "','" + check + "','" + EscapeSql(result) + "','" + EscapeSql(Createdby) + "'";
                Object inputresult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(inputs, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            }
            catch (Exception exc)
            {
            }
        }
         /// <summary>
         /// Like CheckOpportuinity but checks the opportunity table and also requires the
         /// opportunity id to match; any failure returns false.
         /// </summary>
         public bool CheckOpportuinityERP(string SFDC_Account_Id, string EVTELIO_OpportunityId, string USID, string PSID)
        {
            bool isvalid = false;
            try
            {
                string Response = string.Empty;

                sqlQryText = "SELECT * FROM PS_AES_SFDC_OPPR_T where AES_SFDC_EMPL_ID ='" + EscapeSql(SFDC_Account_Id) + "' and AES_SFDC_OPPR_ID='" + EscapeSql(EVTELIO_OpportunityId) + "' and AES_LMS_ID='" + EscapeSql(USID) + "' and EMPLID='" + EscapeSql(PSID) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);

                Response = result;
                if (Response != "" && Response != null)
                    {
                    isvalid = true;
                }

            }
            catch (Exception exc)
            {

                return false;
            }

            return isvalid;
        }
        /// <summary>
        /// Records an application against an opportunity by position. The text sends
        /// ApplicationPlan before ApplicationPrgm and centerid before Createdby, an order that
        /// differs from this method's own parameter list. Errors are ignored.
        /// </summary>
        public void insertOpportunitywithApplication(string OpportunityId, string Application,string ApplicationPrgm,string ApplicationPlan, string CourseId,string Term,string Createdby,string centerid,string Status)
        {
            try
            {
                string resultop = "Sf.Sp_OpportunitywithApplication'" + EscapeSql(OpportunityId) + "','" + EscapeSql(Application) + "','" + EscapeSql(ApplicationPlan) + "','" + EscapeSql(ApplicationPrgm) + "','" + EscapeSql(CourseId) + "','" + EscapeSql(Term) + "','" + EscapeSql(centerid) + "','" + EscapeSql(Createdby) + "','" + EscapeSql(Status) + "'";
                Object opportunityresult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(resultop, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Returns the state itself when it exists in the state view, so it only confirms
        /// existence, and an empty string on failure. createPSID falls back to "DL" only when this
        /// returns null.
        /// </summary>
        public string StateCode(string State)
        {
            string res = string.Empty;
            try
            {
                sqlQryText = "select State from PS_AES_SFDC_STAT_V where State ='" + EscapeSql(State) + "'";

                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);

                res = result;
                return res;
            }
            catch (Exception)
            {
                return res;
            }
        }
        /// <summary>
        /// Returns the city description for a state and SF city id, or an empty string on failure;
        /// createPSID falls back to "delhi" only on a null result.
        /// </summary>
        public string CityCode(string StateCode, string City)
        {
            string res = string.Empty;
            try
            {
                sqlQryText = "select DESCR from PS_AES_SFDC_CITY_V where State='" + EscapeSql(StateCode) + "' and AES_SFDC_ID_CITY='" + EscapeSql(City) + "'";

                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);

                res = result;
                return res;
            }
            catch (Exception)
            {
                return res;
            }
        }

        /// <summary>
        /// Resolves an SF city id to country, state and city names plus their SF ids through a
        /// three-way join, returning an empty table on failure. InsertAddress reads the names from
        /// the first row.
        /// </summary>
        public DataTable GetCityStateCountry(string SFDCCity)
        {
            DataTable resDatatble = new DataTable();
            string res = string.Empty;
            try
            {
                sqlQryText = "select Coun.Country,Stat.State,City.City,Coun.AES_SFDC_COUNTRY,Stat.AES_SFDC_STATE_ID,City.AES_SFDC_ID_CITY from PS_AES_SFDC_CITY_T City inner join PS_AES_SFDC_STAT_T Stat on City.STATE= Stat.STATE and City.COUNTRY=Stat.COUNTRY inner join PS_AES_SFDC_CNTR_T Coun on Coun.COUNTRY=Stat.COUNTRY where AES_SFDC_ID_City ='" + EscapeSql(SFDCCity) + "'";

                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(sqlQryText);

                resDatatble = result;
                return resDatatble;
            }
            catch (Exception)
            {
                return resDatatble;
            }
        }
        /// <summary>
        /// Reverse of GetCityStateCountry: finds the same columns from exact country, state and
        /// city names.
        /// </summary>
        public DataTable GetCityStateCountryforSF(string City,string State,string Country)
        {
            DataTable resDatatble = new DataTable();
            string res = string.Empty;
            try
            {
              sqlQryText = "select Coun.Country,Stat.State,City.City,Coun.AES_SFDC_COUNTRY,Stat.AES_SFDC_STATE_ID,City.AES_SFDC_ID_CITY from PS_AES_SFDC_CITY_T City inner join PS_AES_SFDC_STAT_T Stat on City.STATE= Stat.STATE and City.COUNTRY=Stat.COUNTRY inner join PS_AES_SFDC_CNTR_T Coun on Coun.COUNTRY=Stat.COUNTRY where Coun.Country ='" + EscapeSql(Country) + "'and Stat.State='"+EscapeSql(State)+ "' and City.City='" + EscapeSql(City) +"'";

                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(sqlQryText);

                resDatatble = result;
                return resDatatble;
            }
            catch (Exception)
            {
                return resDatatble;
            }
        }
        /// <summary>
        /// Returns the lead, account and opportunity ids mapped to an SDID, or an empty table on
        /// failure.
        /// </summary>
        public DataTable GetOpportunityAccount(string sdid)
        {
            DataTable resDatatble = new DataTable();
            string res = string.Empty;
            try
            {
                sqlQryText = "select SFleadid,SFAccountid,SFOpportunityId from SF.Tbl_Student_ID_Mapping_Master where sdid='" + EscapeSql(sdid) + "'";

                var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.DataTable);


                resDatatble = (DataTable)result;

                return resDatatble;
            }
            catch (Exception)
            {
                return resDatatble;
            }
        }

        /// <summary>
        /// Creates a PSID and/or application in ERP according to the two flags. Both true: generate
        /// a PSID and, when it has 11 characters, an application for it. PSID only: generate the
        /// PSID and return an empty application id. Application only: generate an application for
        /// an existing 11-character PSEmpid. Both false does nothing; results and messages come
        /// back through the ref arguments.
        /// </summary>
        public void createPSID(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, bool CreatePSIDFlag, bool CreateApplicationNo, string FirstName, string LastName, string Mobile, string Email, string City, string State, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string dob, string Fathermobile, string Classstudying,
            string Inquirytype, string Streamid, string courseheadTypeid, string gender, string Fathername, string Goccupation, string Mothername, string Address,
            string SchoolName, string LastPercentage, string LastGrade, string mKTPerson, string ALMSCreated, string Pincode, string ParentSalutation,
            string Coursetypeid, string InquiryDate, string USID, string Stream, string Campus, string AcadProgm, string AcadPlan, string Term, string SDID, string AcadCareer, string PSEmpid,
            ref string returnPSID, ref string returnApplication, ref string returnPSIDError, ref string returnAppilcationError,string ExamDate ="",string ExamCode="")
        {
            string returnPSIDerr = "";
            string returnApplicationerr = "";
             
            if (CreatePSIDFlag == true && CreateApplicationNo == true)
            {
                // code for psid generate
                CreatePSID obj1 = new CreatePSID();
                string strReturnMessagePSID = "";
                string strPSID = "";
                StudentViewModel objViewModelPSID = new StudentViewModel();
                StudentViewModel objSVMPSID = new StudentViewModel()
                {
                    Firstname = FirstName,
                    Lastname = LastName,
                };

                string Address1 = Address;
                // Addresses longer than 55 characters are cut to their first 54, while a
                // 55-character address is kept whole; a null Address throws here.
                if (Address1.Length > 55)
                    Address1 = Address1.Substring(0, 54);
                objSVMPSID.ADDRESS1 = Address1;
                objSVMPSID.PHONE = "";
                objSVMPSID.NATIONAL_ID = Mobile;
                // The father name is the salutation and name joined by a space, and a blank part
                // becomes a single space. For example, "Mr." and "X" give "Mr. X".
                objSVMPSID.AES_FATHER_NAME = Convert.ToString((!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(Fathername) ? Fathername : " "));

                objSVMPSID.AES_MOTHER_NAME = Mothername;
                objSVMPSID.Grade = LastGrade;
                objSVMPSID.EmailID = Email;
                // The school argument is an SF school id; it is turned into the ERP external
                // organisation id before being sent.
                objSVMPSID.SchoolName = SchoolName != null ? GetERPSchoolId(SchoolName) : "";//Need to send School Code
                string PrimaryPermAddrState = "";
                string StateCode1 = StateCode(State);
                // Only a null state lookup falls back to "DL"; an empty string from StateCode is
                // sent as it is.
                objSVMPSID.PROP_STATE =
                    StateCode1 != null
                        ? StateCode1
                        : "DL";
                // The city lookup uses the state value returned above, so an empty state makes the
                // city lookup match on an empty state.
                string CityCode1 = CityCode(StateCode1, City);
                objSVMPSID.CITY =
                    CityCode1 != null
                        ? CityCode1
                        : "delhi";
                objSVMPSID.Stream = StrmCsrsMasterId;
                objSVMPSID.ACAD_GROUP = Convert.ToString(Stream);
                objSVMPSID.CourseType = Convert.ToString(Coursetypeid);
                // Coursetypeid must be numeric. The save methods pass the local course code here,
                // and a non-numeric code makes Convert.ToInt32 throw out of this method.
                objSVMPSID.CourseTypeID = Convert.ToInt32(Coursetypeid);
                objSVMPSID.Center = Center;
                objSVMPSID.InquiryType = Inquirytype;
                // The inquiry date is parsed back from text; callers pass DateTime.Now.ToString(),
                // so the format and the parse use the same current culture.
                objSVMPSID.InquiryDate = InquiryDate != null ? Convert.ToDateTime(InquiryDate) : System.DateTime.Now;
                objSVMPSID.InquiryStatus = inquiryStatus;
                objSVMPSID.MKTPerson = mKTPerson;
                objSVMPSID.Remarks = Remarks;
                objSVMPSID.UserName = ALMSCreated;
                objSVMPSID.CreatedBy = ALMSCreated;
                objSVMPSID.USID = USID;
                objSVMPSID.AES_LMS_ID = USID;
                objSVMPSID.CenterId = Center;
                // A null gender is sent as "M". "Male" gives "M", and every other value, including
                // "male" and empty, gives "F".
                objSVMPSID.PROP_SEX = gender!=null? (gender=="Male"?"M":"F"):"M";
                // dob is the raw text the save method received, not its defaulted date, and
                // Convert.ToDateTime throws FormatException on an empty string.
                objSVMPSID.BirthDate = Convert.ToDateTime(dob);
                objSVMPSID.CAMPUS = Campus;
                string classval = Classstudying;
                objSVMPSID.ACAD_CAREER = Convert.ToString(courseheadTypeid);
                
                // Class text maps to a class code by exact, case-sensitive match. "Xth Studying"
                // and "Xth Passout" both give "10", and any other text leaves AES_CLASS_CD unset.
                if (classval.Equals("Xth Studying"))
                objSVMPSID.AES_CLASS_CD = "10";
                else if(classval.Equals("Xth Passout"))
                    objSVMPSID.AES_CLASS_CD = "10";
                else if (classval.Equals("XI"))
                    objSVMPSID.AES_CLASS_CD = "11";
                else if (classval.Equals("XII"))
                    objSVMPSID.AES_CLASS_CD = "12";
                else if (classval.Equals("XIIth Passout"))
                    objSVMPSID.AES_CLASS_CD = "13";

                objSVMPSID.Postal = Pincode;
                objSVMPSID.Rollno = "";
                objSVMPSID.StudentMobile = "";
                objSVMPSID.AES_STUD_TYPE = "7";
                 // GeneratePSID reports its message and the PSID through ref; only an 11-character
                 // PSID counts as success and leads on to the application.
                 obj1.GeneratePSID(objSVMPSID, ref strReturnMessagePSID, ref strPSID, "", SDID, Term,Coursetypeid.ToString(),ExamCode,ExamDate);
                returnPSIDerr = strReturnMessagePSID;
                returnPSIDError = strReturnMessagePSID;
                if (strPSID.Length == 11)
                {

                    CreateApplication obj2 = new CreateApplication();
                    returnPSID = strPSID;
                    string RECRUITMENT_CATE = "";
                    string RECRUIT_SUB_CATE = "";
                    string emailorrailadmin = "00000000";
                    // The recruitment categories come from the first four and first three
                    // characters of the campus code. The "icon" career, matched ignoring case,
                    // uses fixed values instead, and a campus shorter than four characters throws.
                    // For example, campus "ABCD1" gives "ABCD" and "ABC".
                    if (AcadCareer.ToLower() == "icon")
                    {
                        RECRUITMENT_CATE = "ICON";
                        RECRUIT_SUB_CATE = "ICO";
                    }
                    else
                    {
                        RECRUITMENT_CATE = Campus.Substring(0, 4).ToString();
                        RECRUIT_SUB_CATE = Campus.Substring(0, 3).ToString();
                    }
                    
                    // The ref message variable is passed again, so returnAppilcationError receives
                    // the application step's message while returnPSIDError keeps the PSID step's
                    // message.
                    string strApplicationId = obj2.GenerateApplication(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, AcadProgm, Term, AcadCareer, RECRUITMENT_CATE, emailorrailadmin, RECRUIT_SUB_CATE, strPSID, Campus, "EVTELIO1", AcadPlan, SDID, ALMSCreated, Convert.ToString(Stream), USID, Coursetypeid, Center, ref strReturnMessagePSID);
                    returnApplication = strApplicationId;
                    returnAppilcationError = strReturnMessagePSID;
                }
            }
            else if (CreatePSIDFlag == true && CreateApplicationNo == false)
            {

                // code for psid generate
                CreatePSID obj1 = new CreatePSID();
                string strReturnMessagePSID = "";
                string strPSID = "";
                StudentViewModel objViewModelPSID = new StudentViewModel();
                // The PSID-only branch builds the same model with the same rules as the branch
                // above.
                StudentViewModel objSVMPSID = new StudentViewModel()
                {
                    Firstname = FirstName,
                    Lastname = LastName,
                };
                string Address1 = Address;
                // Same address rule: over 55 characters keeps the first 54.
                if (Address1.Length > 55)
                    Address1 = Address1.Substring(0, 54);
                objSVMPSID.ADDRESS1 = Address1;
                objSVMPSID.PHONE = "";
                objSVMPSID.NATIONAL_ID = Mobile;
                objSVMPSID.AES_FATHER_NAME = Convert.ToString((!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(Fathername) ? Fathername : " "));
                objSVMPSID.AES_MOTHER_NAME = Mothername;
                objSVMPSID.Grade = LastGrade;
                objSVMPSID.EmailID = Email;
                objSVMPSID.SchoolName = SchoolName != null ? GetERPSchoolId(SchoolName) : "";//Need to send School Code
                string PrimaryPermAddrState = "";
                string StateCode1 = StateCode(State);
                objSVMPSID.PROP_STATE =
                    StateCode1 != null
                        ? StateCode1
                        : "DL";
                string CityCode1 = CityCode(StateCode1, City);
                objSVMPSID.CITY =
                    CityCode1 != null
                        ? CityCode1
                        : "delhi";
                objSVMPSID.Stream = StrmCsrsMasterId;
                objSVMPSID.ACAD_GROUP = Convert.ToString(Stream);
                objSVMPSID.CourseType = Convert.ToString(Coursetypeid);
                objSVMPSID.CourseTypeID = Convert.ToInt32(Coursetypeid);
                objSVMPSID.Center = Center;
                objSVMPSID.InquiryType = Inquirytype;
                objSVMPSID.InquiryDate = InquiryDate != null ? Convert.ToDateTime(InquiryDate) : System.DateTime.Now;
                objSVMPSID.InquiryStatus = inquiryStatus;
                objSVMPSID.MKTPerson = mKTPerson;
                objSVMPSID.Remarks = Remarks;
                objSVMPSID.UserName = ALMSCreated;
                objSVMPSID.CreatedBy = ALMSCreated;
                objSVMPSID.USID = USID;
                objSVMPSID.AES_LMS_ID = USID;
                objSVMPSID.CenterId = Center;
                objSVMPSID.PROP_SEX = gender != null ? (gender == "Male" ? "M" : "F") : "M";
                objSVMPSID.BirthDate = Convert.ToDateTime(dob);
                objSVMPSID.CAMPUS = Campus;
                string classval = Classstudying;
                objSVMPSID.ACAD_CAREER = Convert.ToString(courseheadTypeid);

                if (classval.Equals("Xth Studying"))
                    objSVMPSID.AES_CLASS_CD = "10";
                else if (classval.Equals("Xth Passout"))
                    objSVMPSID.AES_CLASS_CD = "10";
                else if (classval.Equals("XI"))
                    objSVMPSID.AES_CLASS_CD = "11";
                else if (classval.Equals("XII"))
                    objSVMPSID.AES_CLASS_CD = "12";
                else if (classval.Equals("XIIth Passout"))
                    objSVMPSID.AES_CLASS_CD = "13";

                objSVMPSID.Postal = Pincode;
                objSVMPSID.Rollno = "";
                objSVMPSID.StudentMobile = "";
                objSVMPSID.AES_STUD_TYPE = "7";
                // Same PSID generation call; its message becomes returnPSIDError.
                obj1.GeneratePSID(objSVMPSID, ref strReturnMessagePSID, ref strPSID, "", SDID, Term, Coursetypeid.ToString(), ExamCode, ExamDate);
                returnPSIDError = strReturnMessagePSID;
                returnPSIDerr = strReturnMessagePSID;
                if (strPSID.Length == 11)
                {

                    CreateApplication obj2 = new CreateApplication();
                    returnPSID = strPSID;
                    string RECRUITMENT_CATE = "";
                    string RECRUIT_SUB_CATE = "";
                    string emailorrailadmin = "00000000";
                    if (AcadCareer.ToLower() == "icon")
                    {
                        RECRUITMENT_CATE = "ICON";
                        RECRUIT_SUB_CATE = "ICO";
                    }
                    else
                    {
                        RECRUITMENT_CATE = Campus.Substring(0, 4).ToString();
                        RECRUIT_SUB_CATE = Campus.Substring(0, 3).ToString();
                    }

                    // This branch returns an empty application id and an empty application
                    // message, even when the PSID succeeded.
                    string strApplicationId = "";
                    returnApplication = strApplicationId;
                    returnAppilcationError = "";
                }
            }
            else if (CreatePSIDFlag == false && CreateApplicationNo == true)
            {
                // Application-only branch: it runs only for an existing PSID of exactly 11
                // characters after trimming; otherwise the ref arguments are left as they came in.
                if (PSEmpid.Trim().Length == 11 || PSEmpid.Trim().Length == 11)
                {
                    // code for app generate
                    CreateApplication obj2 = new CreateApplication();
                    string strReturnMessagePSID = "";
                    string RECRUITMENT_CATE = "";
                    string RECRUIT_SUB_CATE = "";
                    string emailorrailadmin = "00000000";
                    if (PSEmpid.Trim().Length == 11)
                    {
                        PSEmpid = PSEmpid;
                    }
                    // Same category rule as the other branches: fixed values for the "icon"
                    // career, otherwise taken from the campus prefix.
                    if (AcadCareer.ToLower() == "icon")
                    {
                        RECRUITMENT_CATE = "ICON";
                        RECRUIT_SUB_CATE = "ICO";
                    }
                    else
                    {
                        RECRUITMENT_CATE = Campus.Substring(0, 4).ToString();
                        RECRUIT_SUB_CATE = Campus.Substring(0, 3).ToString();
                    }
                    try
                    {

                   
                    // The untrimmed PSEmpid is passed to GenerateApplication and returned as the
                    // PSID. On failure the application id comes back empty, with whatever message
                    // was collected.
                    string strApplicationId = obj2.GenerateApplication(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, AcadProgm, Term, AcadCareer, RECRUITMENT_CATE, emailorrailadmin, RECRUIT_SUB_CATE, PSEmpid, Campus, "EVTELIO1", AcadPlan, SDID, ALMSCreated, Convert.ToString(Stream), USID, Coursetypeid, Center, ref strReturnMessagePSID);
                    returnPSID = PSEmpid;
                    returnApplication = strApplicationId;
                    returnAppilcationError = strReturnMessagePSID;
                    returnPSIDError = "";
                    }
                    catch (Exception psid)
                    {
                        returnApplication = "";
                        returnPSID = PSEmpid;
                        returnAppilcationError = strReturnMessagePSID;
                        returnPSIDError = "";
                    }

                }
            }
             

        }
        /// <summary>
        /// Asks the LMS whether a PSID and application already exist for a student. The save
        /// methods read the reply as "PSID@AppId" with "NO" in empty slots. Any failure, including
        /// a null scalar throwing on ToString, returns an empty string.
        /// </summary>
        public string CheckPSIDApplication(string USID, string SDID , string SFPSID)
        {
            string result = string.Empty;
            try
            {
                string inputs = "[LMS].SP_CheckPSIDandApplication'" + EscapeSql(USID) + "','" + EscapeSql(SDID) + "','" + EscapeSql(SFPSID) + "'";
                Object inputresult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(inputs, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                result = inputresult.ToString();

            }
            catch (Exception exc)
            {
            }
            return result;
        }
        /// <summary>
        /// Inserts a remark through SF.Sp_Insert_Remarks on its own connection, closed in finally.
        /// Followup and CreatedDate are strings bound to DateTime parameters, so they are converted
        /// when the command runs, and an unparseable value fails the call. Returns the scalar, or
        /// the int 0 on any failure.
        /// </summary>
        public object InsertRemarksData(  string SDID, string Remark, string Followup, string PrevInquirytype, string Responsetype, string CreatedBy, string CreatedDate)
        {

            // The connection string is read from the AESLFMSDB entry in connectionStrings; a
            // missing entry throws before the try.
            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {

                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("SF.Sp_Insert_Remarks", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;

                SqlParameter SDIDParam = new SqlParameter();
                SDIDParam.ParameterName = "@SDID";
                SDIDParam.SqlDbType = SqlDbType.VarChar;
                SDIDParam.Direction = ParameterDirection.Input;
                SDIDParam.Value = SDID;
                sqlcom.Parameters.Add(SDIDParam);


                SqlParameter RemarksParam = new SqlParameter();
                RemarksParam.ParameterName = "@Remarks";
                RemarksParam.SqlDbType = SqlDbType.NVarChar;
                RemarksParam.Direction = ParameterDirection.Input;
                RemarksParam.Value = Remark;
                sqlcom.Parameters.Add(RemarksParam);

                SqlParameter FollowupParam = new SqlParameter();
                FollowupParam.ParameterName = "@Followup";
                FollowupParam.SqlDbType = SqlDbType.DateTime;
                FollowupParam.Direction = ParameterDirection.Input;
                FollowupParam.Value = Followup;
                sqlcom.Parameters.Add(FollowupParam);

                SqlParameter CreatedByParam = new SqlParameter();
                CreatedByParam.ParameterName = "@CreatedBy";
                CreatedByParam.SqlDbType = SqlDbType.VarChar;
                CreatedByParam.Direction = ParameterDirection.Input;
                CreatedByParam.Value = CreatedBy;
                sqlcom.Parameters.Add(CreatedByParam);

                SqlParameter CreatedDateParam = new SqlParameter();
                CreatedDateParam.ParameterName = "@CreatedDate";
                CreatedDateParam.SqlDbType = SqlDbType.DateTime;
                CreatedDateParam.Direction = ParameterDirection.Input;
                CreatedDateParam.Value = CreatedDate;
                sqlcom.Parameters.Add(CreatedDateParam);

                SqlParameter PrevInquirytypeParam = new SqlParameter();
                PrevInquirytypeParam.ParameterName = "@PrevInquirytype";
                PrevInquirytypeParam.SqlDbType = SqlDbType.VarChar;
                PrevInquirytypeParam.Direction = ParameterDirection.Input;
                PrevInquirytypeParam.Value = PrevInquirytype;
                sqlcom.Parameters.Add(PrevInquirytypeParam);

                SqlParameter ResponsetypeParam = new SqlParameter();
                ResponsetypeParam.ParameterName = "@Responsetype";
                ResponsetypeParam.SqlDbType = SqlDbType.VarChar;
                ResponsetypeParam.Direction = ParameterDirection.Input;
                ResponsetypeParam.Value = Responsetype;
                sqlcom.Parameters.Add(ResponsetypeParam);

                sqlcon.Open();
                // Returns the first column of the first row produced by the procedure, or null
                // when it produces none.
                return sqlcom.ExecuteScalar();


            }

            catch (Exception Exc)
            {
                return 0;
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }


        }

        /// <summary>
        /// Sends one enquiry record to SF.InsertSaleForceRecord and returns its scalar reply, which
        /// the save methods parse for USID and SDID. Parameters are bound by name, so their add
        /// order is free. Most strings become "" when null; the rest (names, stream, course ids,
        /// center, inquiry type and status) keep a null Value, which SqlClient treats as not
        /// supplied. Any failure returns "", which the callers' retry loop counts as a failed
        /// attempt.
        /// </summary>
        public object InsertSalesForceRecord(
           int    InquiryTypeid, 	        //1
           string Source, 	                //2
           string FirstName, 		        //3
           string LastName, 		        //4
           DateTime DOB, 	//5
           string Gender, 		        //6
           string Gfname, 		        //7
           string GOccupation, 		    //8
           string MotherName, 		        //9
           string Address, 		        //10
           string City, 		        //11
           string State, 		        //12
           string Phone, 		        //13
           string Email, 		        //14
           string Mobile, 		        //15
           byte Aflag, 	//16
           string CreatedBy, 		        //17
           string Category, 		        //18
           string PhoneOther, 		        //19
           string SchoolName, 		        //20
           string LastPercentage, 		    //21
           string LastGrade, 		        //22
           string ClassStudying, 		    //23
           string ImageFilePath, 		    //24
           string ParentSalutation, 		    //25
           string EduSession, 		    //26
           string IPAddress, 		    //27
           string ALMSCreatedBy, 		    //28
           string CourseHeadTypeID, 		//29
           string CourseTypeID, 		    //30
           string Center, 		        //31
           string InquiryType, 		   //32
           string InquiryStatus,	        //33
           string ACSTScholarshipPercentage, //34
           string ConcPercentageOffered, 	//35
           string MKTPerson, 		        //36
           string Remarks, 		        //37
           DateTime FollowUpDate, 		    //38
           string UtmSource,              //39      
           string SFLeadId, 		        //40
           string SFAccountId, 	        //41
           string SFOpportunityId,	        //42
           string CourseCode,       //43
           string Term,             //44
           string CampaignId,       //45
           string SDID,             //46
           string ClassCrscodeSF,   //47
           string StudentMobile,    //48
           string Pincode,          //49
           string LeadSubdisposition,   //50
           string Stream,       // 51
           string SaleBranch,   //52
           string Batchdate,    //53
           string BatchStartTime,   //54
           string BatchEndTime,    //55
           string USID, //56
           string DOE ) //57
            {

            // Each call uses its own connection from the AESLFMSDB connection string, closed in
            // finally whether or not the call succeeds.
            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {

                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("SF.InsertSaleForceRecord", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;
                // Allows this procedure 120 seconds instead of the default 30.
                sqlcom.CommandTimeout = 120;

                SqlParameter InquiryTypeidParam = new SqlParameter();
                InquiryTypeidParam.ParameterName = "@InquiryTypeid";
                InquiryTypeidParam.SqlDbType = SqlDbType.VarChar;
                InquiryTypeidParam.Direction = ParameterDirection.Input;
                // The first argument is the caller's ApprovalFlag, sent as text.
                InquiryTypeidParam.Value = InquiryTypeid.ToString();
                sqlcom.Parameters.Add(InquiryTypeidParam);

                SqlParameter SourceParam = new SqlParameter();
                SourceParam.ParameterName = "@Source";
                SourceParam.SqlDbType = SqlDbType.VarChar;
                // Size 50 caps the source text sent to the server; SqlClient truncates longer
                // values rather than rejecting them.
                SourceParam.Size = 50;
                SourceParam.Direction = ParameterDirection.Input;
                // The assignment also replaces a null Source argument with "" locally.
                SourceParam.Value = Source = (Source != null ? Source : "");
                sqlcom.Parameters.Add(SourceParam);

                SqlParameter FirstNameParam = new SqlParameter();
                FirstNameParam.ParameterName = "@FirstName";
                FirstNameParam.SqlDbType = SqlDbType.NVarChar;
                FirstNameParam.Direction = ParameterDirection.Input;
                FirstNameParam.Value = FirstName;
                sqlcom.Parameters.Add(FirstNameParam);

                SqlParameter LastNameParam = new SqlParameter();
                LastNameParam.ParameterName = "@LastName";
                LastNameParam.SqlDbType = SqlDbType.NVarChar;
                LastNameParam.Direction = ParameterDirection.Input;
                LastNameParam.Value = LastName;
                sqlcom.Parameters.Add(LastNameParam);

                SqlParameter DOBParam = new SqlParameter();
                DOBParam.ParameterName = "@DOB";
                DOBParam.SqlDbType = SqlDbType.DateTime;
                DOBParam.Direction = ParameterDirection.Input;
                DOBParam.Value = DOB;
                sqlcom.Parameters.Add(DOBParam);

                SqlParameter GenderParam = new SqlParameter();
                GenderParam.ParameterName = "@Gender";
                GenderParam.SqlDbType = SqlDbType.VarChar;
                GenderParam.Direction = ParameterDirection.Input;
                // Optional texts such as gender are replaced by "" when null, so the procedure
                // always receives a value for them.
                GenderParam.Value = Gender != null ? Gender : "";
                sqlcom.Parameters.Add(GenderParam);

                SqlParameter GfnameParam = new SqlParameter();
                GfnameParam.ParameterName = "@Gfname";
                GfnameParam.SqlDbType = SqlDbType.VarChar;
                GfnameParam.Direction = ParameterDirection.Input;
                GfnameParam.Value = Gfname != null ? Gfname : "";
                sqlcom.Parameters.Add(GfnameParam);


                SqlParameter GOccupationParam = new SqlParameter();
                GOccupationParam.ParameterName = "@GOccupation";
                GOccupationParam.SqlDbType = SqlDbType.VarChar;
                GOccupationParam.Direction = ParameterDirection.Input;
                GOccupationParam.Value = GOccupation != null ? GOccupation : "";
                sqlcom.Parameters.Add(GOccupationParam);

                SqlParameter MotherNameParam = new SqlParameter();
                MotherNameParam.ParameterName = "@MotherName";
                MotherNameParam.SqlDbType = SqlDbType.VarChar;
                MotherNameParam.Direction = ParameterDirection.Input;
                MotherNameParam.Value = MotherName != null ? MotherName : "";
                sqlcom.Parameters.Add(MotherNameParam);

                SqlParameter AddressParam = new SqlParameter();
                AddressParam.ParameterName = "@Address";
                AddressParam.SqlDbType = SqlDbType.VarChar;
                AddressParam.Direction = ParameterDirection.Input;
                AddressParam.Value = Address != null ? Address : "";
                sqlcom.Parameters.Add(AddressParam);

                SqlParameter CityParam = new SqlParameter();
                CityParam.ParameterName = "@City";
                CityParam.SqlDbType = SqlDbType.VarChar;
                CityParam.Direction = ParameterDirection.Input;
                CityParam.Value = City != null ? City : "";
                sqlcom.Parameters.Add(CityParam);

                SqlParameter StateParam = new SqlParameter();
                StateParam.ParameterName = "@State";
                StateParam.SqlDbType = SqlDbType.VarChar;
                StateParam.Direction = ParameterDirection.Input;
                StateParam.Value = State != null ? State : "";
                sqlcom.Parameters.Add(StateParam);

                SqlParameter PhoneParam = new SqlParameter();
                PhoneParam.ParameterName = "@Phone";
                PhoneParam.SqlDbType = SqlDbType.VarChar;
                PhoneParam.Direction = ParameterDirection.Input;
                PhoneParam.Value = Phone != null ? Phone : "";
                sqlcom.Parameters.Add(PhoneParam);

                SqlParameter EmailParam = new SqlParameter();
                EmailParam.ParameterName = "@Email";
                EmailParam.SqlDbType = SqlDbType.VarChar;
                EmailParam.Direction = ParameterDirection.Input;
                EmailParam.Value = Email != null ? Email : "";
                sqlcom.Parameters.Add(EmailParam);

                SqlParameter MobileParam = new SqlParameter();
                MobileParam.ParameterName = "@Mobile";
                MobileParam.SqlDbType = SqlDbType.VarChar;
                MobileParam.Direction = ParameterDirection.Input;
                MobileParam.Value = Mobile != null ? Mobile : "";
                sqlcom.Parameters.Add(MobileParam);

                SqlParameter AflagParam = new SqlParameter();
                AflagParam.ParameterName = "@Aflag";
                AflagParam.SqlDbType = SqlDbType.VarChar;
                AflagParam.Direction = ParameterDirection.Input;
                // Aflag is a byte bound to a VarChar parameter, so SqlClient converts it and 3 is
                // sent as "3".
                AflagParam.Value = Aflag;
                sqlcom.Parameters.Add(AflagParam);

                SqlParameter CategoryParam = new SqlParameter();
                CategoryParam.ParameterName = "@Category";
                CategoryParam.SqlDbType = SqlDbType.VarChar;
                CategoryParam.Direction = ParameterDirection.Input;
                CategoryParam.Value = Category != null ? Category : "";
                sqlcom.Parameters.Add(CategoryParam);

                SqlParameter CreatedByParam = new SqlParameter();
                CreatedByParam.ParameterName = "@CreatedBy";
                CreatedByParam.SqlDbType = SqlDbType.VarChar;
                CreatedByParam.Direction = ParameterDirection.Input;
                CreatedByParam.Value = CreatedBy != null ? CreatedBy : "";
                sqlcom.Parameters.Add(CreatedByParam);

                SqlParameter PhoneOtherParam = new SqlParameter();
                PhoneOtherParam.ParameterName = "@PhoneOther";
                PhoneOtherParam.SqlDbType = SqlDbType.VarChar;
                PhoneOtherParam.Direction = ParameterDirection.Input;
                PhoneOtherParam.Value = PhoneOther != null ? PhoneOther : "";
                sqlcom.Parameters.Add(PhoneOtherParam);

                SqlParameter StreamParam = new SqlParameter();
                StreamParam.ParameterName = "@Stream";
                StreamParam.SqlDbType = SqlDbType.VarChar;
                StreamParam.Direction = ParameterDirection.Input;
                // Stream is sent as given; the save methods always supply a value, at least "1".
                StreamParam.Value = Stream;
                sqlcom.Parameters.Add(StreamParam);

                SqlParameter SchoolNameParam = new SqlParameter();
                SchoolNameParam.ParameterName = "@SchoolName";
                SchoolNameParam.SqlDbType = SqlDbType.VarChar;
                SchoolNameParam.Direction = ParameterDirection.Input;
                SchoolNameParam.Value = SchoolName != null ? SchoolName : "";
                sqlcom.Parameters.Add(SchoolNameParam);

                SqlParameter LastPercentageParam = new SqlParameter();
                LastPercentageParam.ParameterName = "@LastPercentage";
                LastPercentageParam.SqlDbType = SqlDbType.VarChar;
                LastPercentageParam.Direction = ParameterDirection.Input;
                LastPercentageParam.Value = LastPercentage != null ? LastPercentage : "";
                sqlcom.Parameters.Add(LastPercentageParam);

                SqlParameter LastGradeParam = new SqlParameter();
                LastGradeParam.ParameterName = "@LastGrade";
                LastGradeParam.SqlDbType = SqlDbType.VarChar;
                LastGradeParam.Direction = ParameterDirection.Input;
                LastGradeParam.Value = LastGrade != null ? LastGrade : "";
                sqlcom.Parameters.Add(LastGradeParam);

                SqlParameter ClassStudyingParam = new SqlParameter();
                ClassStudyingParam.ParameterName = "@ClassStudying";
                ClassStudyingParam.SqlDbType = SqlDbType.VarChar;
                ClassStudyingParam.Direction = ParameterDirection.Input;
                ClassStudyingParam.Value = ClassStudying != null ? ClassStudying : "";
                sqlcom.Parameters.Add(ClassStudyingParam);

                SqlParameter ImageFilePathParam = new SqlParameter();
                ImageFilePathParam.ParameterName = "@ImageFilePath";
                ImageFilePathParam.SqlDbType = SqlDbType.VarChar;
                ImageFilePathParam.Direction = ParameterDirection.Input;
                ImageFilePathParam.Value = ImageFilePath != null ? ImageFilePath : "";
                sqlcom.Parameters.Add(ImageFilePathParam);

                SqlParameter ParentSalutationParam = new SqlParameter();
                ParentSalutationParam.ParameterName = "@ParentSalutation";
                ParentSalutationParam.SqlDbType = SqlDbType.VarChar;
                ParentSalutationParam.Direction = ParameterDirection.Input;
                ParentSalutationParam.Value = ParentSalutation != null ? ParentSalutation : "";
                sqlcom.Parameters.Add(ParentSalutationParam);

                SqlParameter EduSessionParam = new SqlParameter();
                EduSessionParam.ParameterName = "@EduSession";
                EduSessionParam.SqlDbType = SqlDbType.VarChar;
                EduSessionParam.Direction = ParameterDirection.Input;
                EduSessionParam.Value = EduSession != null ? EduSession : "";
                sqlcom.Parameters.Add(EduSessionParam);

                SqlParameter IPAddressParam = new SqlParameter();
                IPAddressParam.ParameterName = "@IPAddress";
                IPAddressParam.SqlDbType = SqlDbType.VarChar;
                IPAddressParam.Direction = ParameterDirection.Input;
                IPAddressParam.Value = IPAddress != null ? IPAddress : "";
                sqlcom.Parameters.Add(IPAddressParam);

                SqlParameter ALMSCreatedByParam = new SqlParameter();
                ALMSCreatedByParam.ParameterName = "@ALMSCreatedBy";
                ALMSCreatedByParam.SqlDbType = SqlDbType.VarChar;
                ALMSCreatedByParam.Direction = ParameterDirection.Input;
                ALMSCreatedByParam.Value = ALMSCreatedBy != null ? ALMSCreatedBy : "";
                sqlcom.Parameters.Add(ALMSCreatedByParam);

                SqlParameter CourseHeadTypeIDParam = new SqlParameter();
                CourseHeadTypeIDParam.ParameterName = "@CourseHeadTypeID";
                CourseHeadTypeIDParam.SqlDbType = SqlDbType.VarChar;
                CourseHeadTypeIDParam.Direction = ParameterDirection.Input;
                CourseHeadTypeIDParam.Value = CourseHeadTypeID;
                sqlcom.Parameters.Add(CourseHeadTypeIDParam);

                SqlParameter CourseTypeIDParam = new SqlParameter();
                CourseTypeIDParam.ParameterName = "@CourseTypeID";
                CourseTypeIDParam.SqlDbType = SqlDbType.VarChar;
                CourseTypeIDParam.Direction = ParameterDirection.Input;
                CourseTypeIDParam.Value = CourseTypeID;
                sqlcom.Parameters.Add(CourseTypeIDParam);

                SqlParameter CenterParam = new SqlParameter();
                CenterParam.ParameterName = "@Center";
                CenterParam.SqlDbType = SqlDbType.VarChar;
                CenterParam.Direction = ParameterDirection.Input;
                CenterParam.Value = Center;
                sqlcom.Parameters.Add(CenterParam);

                SqlParameter InquiryTypeParam = new SqlParameter();
                InquiryTypeParam.ParameterName = "@InquiryType";
                InquiryTypeParam.SqlDbType = SqlDbType.VarChar;
                InquiryTypeParam.Direction = ParameterDirection.Input;
                InquiryTypeParam.Value = InquiryType;
                sqlcom.Parameters.Add(InquiryTypeParam);

                SqlParameter InquiryStatusParam = new SqlParameter();
                InquiryStatusParam.ParameterName = "@InquiryStatus";
                InquiryStatusParam.SqlDbType = SqlDbType.VarChar;
                InquiryStatusParam.Direction = ParameterDirection.Input;
                InquiryStatusParam.Value = InquiryStatus;
                sqlcom.Parameters.Add(InquiryStatusParam);

                SqlParameter ACSTScholarshipPercentageParam = new SqlParameter();
                ACSTScholarshipPercentageParam.ParameterName = "@ACSTScholarshipPercentage";
                ACSTScholarshipPercentageParam.SqlDbType = SqlDbType.VarChar;
                ACSTScholarshipPercentageParam.Direction = ParameterDirection.Input;
                ACSTScholarshipPercentageParam.Value = ACSTScholarshipPercentage != null ? ACSTScholarshipPercentage : "";
                sqlcom.Parameters.Add(ACSTScholarshipPercentageParam);

                SqlParameter ConcPercentageOfferedParam = new SqlParameter();
                ConcPercentageOfferedParam.ParameterName = "@ConcPercentageOffered";
                ConcPercentageOfferedParam.SqlDbType = SqlDbType.VarChar;
                ConcPercentageOfferedParam.Direction = ParameterDirection.Input;
                ConcPercentageOfferedParam.Value = ConcPercentageOffered != null ? ConcPercentageOffered : "";
                sqlcom.Parameters.Add(ConcPercentageOfferedParam);

                SqlParameter MKTPersonParam = new SqlParameter();
                MKTPersonParam.ParameterName = "@MKTPerson";
                MKTPersonParam.SqlDbType = SqlDbType.VarChar;
                MKTPersonParam.Direction = ParameterDirection.Input;
                MKTPersonParam.Value = MKTPerson != null ? MKTPerson : ""; 
                sqlcom.Parameters.Add(MKTPersonParam);

                SqlParameter RemarksParam = new SqlParameter();
                RemarksParam.ParameterName = "@Remarks";
                RemarksParam.SqlDbType = SqlDbType.VarChar;
                RemarksParam.Direction = ParameterDirection.Input;
                RemarksParam.Value = Remarks != null ? Remarks : "";
                sqlcom.Parameters.Add(RemarksParam);

                SqlParameter FollowUpDateParam = new SqlParameter();
                FollowUpDateParam.ParameterName = "@FollowUpDate";
                FollowUpDateParam.SqlDbType = SqlDbType.DateTime;
                FollowUpDateParam.Direction = ParameterDirection.Input;
                // The follow-up date is already a DateTime here, parsed or set to now by the
                // caller.
                FollowUpDateParam.Value = FollowUpDate;
                sqlcom.Parameters.Add(FollowUpDateParam);

                SqlParameter UtmSourceParam = new SqlParameter();
                UtmSourceParam.ParameterName = "@UtmSource";
                UtmSourceParam.SqlDbType = SqlDbType.VarChar;
                UtmSourceParam.Direction = ParameterDirection.Input;
                UtmSourceParam.Value = UtmSource != null ? UtmSource : "";
                sqlcom.Parameters.Add(UtmSourceParam);


                SqlParameter SFLeadIdParam = new SqlParameter();
                SFLeadIdParam.ParameterName = "@SFLeadId";
                SFLeadIdParam.SqlDbType = SqlDbType.VarChar;
                SFLeadIdParam.Direction = ParameterDirection.Input;
                SFLeadIdParam.Value = SFLeadId != null ? SFLeadId : "";
                sqlcom.Parameters.Add(SFLeadIdParam);

                SqlParameter SFAccountIdParam = new SqlParameter();
                SFAccountIdParam.ParameterName = "@SFAccountId";
                SFAccountIdParam.SqlDbType = SqlDbType.VarChar;
                SFAccountIdParam.Direction = ParameterDirection.Input;
                SFAccountIdParam.Value = SFAccountId != null ? SFAccountId : "";
                sqlcom.Parameters.Add(SFAccountIdParam);

                SqlParameter SFOpportunityIdParam = new SqlParameter();
                SFOpportunityIdParam.ParameterName = "@SFOpportunityId";
                SFOpportunityIdParam.SqlDbType = SqlDbType.VarChar;
                SFOpportunityIdParam.Direction = ParameterDirection.Input;
                SFOpportunityIdParam.Value = SFOpportunityId != null ? SFOpportunityId : "";
                sqlcom.Parameters.Add(SFOpportunityIdParam);

                SqlParameter CourseCodeOpportunityParam = new SqlParameter();
                // The local course code is sent under the name @Crscode, matching the procedure
                // rather than this method's parameter name.
                CourseCodeOpportunityParam.ParameterName = "@Crscode";
                CourseCodeOpportunityParam.SqlDbType = SqlDbType.VarChar;
                CourseCodeOpportunityParam.Direction = ParameterDirection.Input;
                CourseCodeOpportunityParam.Value = CourseCode != null ? CourseCode : "";
                sqlcom.Parameters.Add(CourseCodeOpportunityParam);

                SqlParameter TermParam = new SqlParameter();
                TermParam.ParameterName = "@Term";
                TermParam.SqlDbType = SqlDbType.VarChar;
                TermParam.Direction = ParameterDirection.Input;
                TermParam.Value = Term != null ? Term : "";
                sqlcom.Parameters.Add(TermParam);

                SqlParameter LeadSubDispositionParam = new SqlParameter();
                LeadSubDispositionParam.ParameterName = "@Lead_Sub_Disposition";
                LeadSubDispositionParam.SqlDbType = SqlDbType.VarChar;
                LeadSubDispositionParam.Direction = ParameterDirection.Input;
                LeadSubDispositionParam.Value = LeadSubdisposition != null ? LeadSubdisposition : ""; ;
                sqlcom.Parameters.Add(LeadSubDispositionParam);

                SqlParameter CampaignIdParam = new SqlParameter();
                CampaignIdParam.ParameterName = "@CampaignId";
                CampaignIdParam.SqlDbType = SqlDbType.VarChar;
                CampaignIdParam.Direction = ParameterDirection.Input;
                CampaignIdParam.Value = CampaignId != null ? CampaignId : "";
                sqlcom.Parameters.Add(CampaignIdParam);

                SqlParameter SDIDParam = new SqlParameter();
                // SDID, USID and class code are also sent under the procedure's names: @SDIDBySF,
                // @SFUSID and @ClassCrsCode.
                SDIDParam.ParameterName = "@SDIDBySF";
                SDIDParam.SqlDbType = SqlDbType.VarChar;
                SDIDParam.Direction = ParameterDirection.Input;
                SDIDParam.Value = (SDID != null ? SDID : "");
                sqlcom.Parameters.Add(SDIDParam);

                SqlParameter ClassCrscodeParam = new SqlParameter();
                ClassCrscodeParam.ParameterName = "@ClassCrsCode";
                ClassCrscodeParam.SqlDbType = SqlDbType.VarChar;
                ClassCrscodeParam.Direction = ParameterDirection.Input;
                ClassCrscodeParam.Value = (ClassCrscodeSF != null ? ClassCrscodeSF : "");
                sqlcom.Parameters.Add(ClassCrscodeParam);

                SqlParameter StudentMobileParam = new SqlParameter();
                StudentMobileParam.ParameterName = "@StudentMobile";
                StudentMobileParam.SqlDbType = SqlDbType.VarChar;
                StudentMobileParam.Direction = ParameterDirection.Input;
                StudentMobileParam.Value = (StudentMobile != null ? StudentMobile : "");
                sqlcom.Parameters.Add(StudentMobileParam);

                SqlParameter PincodeParam = new SqlParameter();
                PincodeParam.ParameterName = "@Pincode";
                PincodeParam.SqlDbType = SqlDbType.VarChar;
                PincodeParam.Direction = ParameterDirection.Input;
                PincodeParam.Value = (Pincode != null ? Pincode : "");
                sqlcom.Parameters.Add(PincodeParam);

                SqlParameter SaleBranchParam = new SqlParameter();
                SaleBranchParam.ParameterName = "@SaleBranch";
                SaleBranchParam.SqlDbType = SqlDbType.VarChar;
                SaleBranchParam.Direction = ParameterDirection.Input;
                SaleBranchParam.Value = (SaleBranch != null ? SaleBranch : "");
                sqlcom.Parameters.Add(SaleBranchParam);

                SqlParameter BatchDateParam = new SqlParameter();
                BatchDateParam.ParameterName = "@BatchDate";
                BatchDateParam.SqlDbType = SqlDbType.VarChar;
                BatchDateParam.Direction = ParameterDirection.Input;
                BatchDateParam.Value = (Batchdate != null ? Batchdate : "");
                sqlcom.Parameters.Add(BatchDateParam);

                SqlParameter BatchStartTimeParam = new SqlParameter();
                BatchStartTimeParam.ParameterName = "@BatchStartTime";
                BatchStartTimeParam.SqlDbType = SqlDbType.VarChar;
                BatchStartTimeParam.Direction = ParameterDirection.Input;
                BatchStartTimeParam.Value = (BatchStartTime != null ? BatchStartTime : "");
                sqlcom.Parameters.Add(BatchStartTimeParam);

                SqlParameter BatchEndTimeParam = new SqlParameter();
                BatchEndTimeParam.ParameterName = "@BatchEndTime";
                BatchEndTimeParam.SqlDbType = SqlDbType.VarChar;
                BatchEndTimeParam.Direction = ParameterDirection.Input;
                BatchEndTimeParam.Value = (BatchEndTime != null ? BatchEndTime : "");
                sqlcom.Parameters.Add(BatchEndTimeParam);

                SqlParameter USIDParam = new SqlParameter();
                USIDParam.ParameterName = "@SFUSID";
                USIDParam.SqlDbType = SqlDbType.VarChar;
                USIDParam.Direction = ParameterDirection.Input;
                USIDParam.Value = (USID != null ? USID : "");
                sqlcom.Parameters.Add(USIDParam);

                SqlParameter DOEParam = new SqlParameter();
                DOEParam.ParameterName = "@DOE";
                DOEParam.SqlDbType = SqlDbType.VarChar;
                DOEParam.Direction = ParameterDirection.Input;
                DOEParam.Value = (DOE != null ? DOE : "");
                sqlcom.Parameters.Add(DOEParam);
 


                // The connection is opened only after all parameters are built, so a failure while
                // building never leaves it open.
                sqlcon.Open();
                return sqlcom.ExecuteScalar();
            }

            catch (Exception Exc)
            {
                return "";
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }


        }
        /// <summary>
        /// Saves an address after treating City as an SF city id and reading city, state and
        /// country names from the first matching row. The inserted state and country come from that
        /// row. With no matching city nothing is inserted and "0" is returned; "0" is also returned
        /// on failure.
        /// </summary>
        public string InsertAddress(string SDID, string Address1, string Address2, string Address_Type, string City, string State, string Country, string Pincode )
        {
            string val = "0";
            try
            {
                DataTable dt = new DataTable();
                dt = GetCityStateCountry(City);
                if (dt.Rows.Count > 0)
                {
                    Object result = InsertAddressData(
                    SDID,
                    Address1,
                    Address2,
                    Address_Type,
                    dt.Rows[0]["City"].ToString(),
                    dt.Rows[0]["State"].ToString(),
                    dt.Rows[0]["Country"].ToString(),
                        Pincode);

                    // A null scalar would throw on ToString and also end as "0".
                    val = result.ToString();
                }
                
            }
            catch (Exception exc)
            {
                val = "0";
            }

            return val;
        }

        /// <summary>
        /// Inserts the address through SF.SP_Student_Address on its own connection; returns the
        /// scalar, or "" on failure.
        /// </summary>
        public object InsertAddressData(string SDID, string Address1, string Address2, string Address_Type, string City, string State,string Country,string Pincode)
        {

            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {
                
                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("SF.SP_Student_Address", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;

                SqlParameter SDIDParam = new SqlParameter();
                SDIDParam.ParameterName = "@SDID";
                SDIDParam.SqlDbType = SqlDbType.VarChar;
                SDIDParam.Direction = ParameterDirection.Input;
                SDIDParam.Value = SDID;
                sqlcom.Parameters.Add(SDIDParam);


                SqlParameter Address1Param = new SqlParameter();
                Address1Param.ParameterName = "@Address1";
                Address1Param.SqlDbType = SqlDbType.NVarChar;
                Address1Param.Direction = ParameterDirection.Input;
                Address1Param.Value = Address1;
                sqlcom.Parameters.Add(Address1Param);

                SqlParameter Address2Param = new SqlParameter();
                Address2Param.ParameterName = "@Address2";
                Address2Param.SqlDbType = SqlDbType.NVarChar;
                Address2Param.Direction = ParameterDirection.Input;
                Address2Param.Value = Address2;
                sqlcom.Parameters.Add(Address2Param);

                SqlParameter Address_TypeParam = new SqlParameter();
                Address_TypeParam.ParameterName = "@Address_Type";
                Address_TypeParam.SqlDbType = SqlDbType.VarChar;
                Address_TypeParam.Direction = ParameterDirection.Input;
                Address_TypeParam.Value = Address_Type;
                sqlcom.Parameters.Add(Address_TypeParam);

                SqlParameter CityParam = new SqlParameter();
                CityParam.ParameterName = "@City";
                CityParam.SqlDbType = SqlDbType.NVarChar;
                CityParam.Direction = ParameterDirection.Input;
                CityParam.Value = City;
                sqlcom.Parameters.Add(CityParam);

                SqlParameter StateParam = new SqlParameter();
                StateParam.ParameterName = "@State";
                StateParam.SqlDbType = SqlDbType.VarChar;
                StateParam.Direction = ParameterDirection.Input;
                StateParam.Value = State;
                sqlcom.Parameters.Add(StateParam);

                SqlParameter CountryParam = new SqlParameter();
                CountryParam.ParameterName = "@Country";
                CountryParam.SqlDbType = SqlDbType.VarChar;
                CountryParam.Direction = ParameterDirection.Input;
                CountryParam.Value = Country;
                sqlcom.Parameters.Add(CountryParam);

                SqlParameter PincodeParam = new SqlParameter();
                PincodeParam.ParameterName = "@Pincode";
                PincodeParam.SqlDbType = SqlDbType.VarChar;
                PincodeParam.Direction = ParameterDirection.Input;
                PincodeParam.Value = Pincode;
                sqlcom.Parameters.Add(PincodeParam);


                sqlcon.Open();
                return sqlcom.ExecuteScalar();


            }

            catch (Exception Exc)
            {
                return "";
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }


        }

        /// <summary>
        /// Sends four DataTables to SF.Sp_Insert_OpportunityData. With no SqlDbType set, SqlClient
        /// infers a table-valued (Structured) parameter from a DataTable value, and such columns
        /// are matched by position, so each table's column order must follow the procedure's table
        /// type. Returns the scalar, or "" on failure.
        /// </summary>
        public object InsertOpportunityData(
           DataTable Opportunity,
           DataTable Quote,
           DataTable Quoteline,
           DataTable Scholarship)
        {

            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {

                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("SF.Sp_Insert_OpportunityData", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;

                SqlParameter OpportunityParam = new SqlParameter();
                OpportunityParam.ParameterName = "@Opportunity";
                OpportunityParam.Direction = ParameterDirection.Input;
                OpportunityParam.Value = Opportunity;
                sqlcom.Parameters.Add(OpportunityParam);


                SqlParameter QuoteParam = new SqlParameter();
                QuoteParam.ParameterName = "@Quote";
                QuoteParam.Direction = ParameterDirection.Input;
                QuoteParam.Value = Quote;
                sqlcom.Parameters.Add(QuoteParam);

                SqlParameter QuotelineParam = new SqlParameter();
                QuotelineParam.ParameterName = "@QuoteLine";
                QuotelineParam.Direction = ParameterDirection.Input;
                QuotelineParam.Value = Quoteline;
                sqlcom.Parameters.Add(QuotelineParam);

                SqlParameter ScholarshipParam = new SqlParameter();
                ScholarshipParam.ParameterName = "@ScholarShip";
                ScholarshipParam.Direction = ParameterDirection.Input;
                ScholarshipParam.Value = Scholarship;
                sqlcom.Parameters.Add(ScholarshipParam);

               
                sqlcon.Open();
                return sqlcom.ExecuteScalar();


            }

            catch (Exception Exc)
            {
                return "";
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }


        }

        /// <summary>
        /// Logs an admission request with its USID and request type. Any failure, including a null
        /// argument on Trim or a non-bool scalar, goes to ExLog.SaveExLog instead of being thrown.
        /// </summary>
        public void InsertBulkrecords(string Request, string Response,string USID, string RequestType)
        {
            try
            {
                sqlQryText = "[IxriDor].[SP_Admission_SF_Log]'" + EscapeSql(USID.Trim()) + "','" + EscapeSql(Request.Trim()) + "','" + EscapeSql(Response.Trim())+ "','" + EscapeSql(RequestType.Trim()) +"'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                bool blank = (bool)result;
            }
            catch (Exception exc)
            {
                ExLog.SaveExLog("UpdatePayment_InsertAdmission_SF_LogError_" + MethodBase.GetCurrentMethod().Name, exc, "");
            }
        }
        /// <summary>
        /// Returns the ERP external organisation id for an SF school id; rownum=1 keeps one row
        /// when several match.
        /// </summary>
        public string GetERPSchoolId(string School)
        {
            string res = string.Empty;
            sqlQryText = "select  EXT_ORG_ID from PS_AES_SFDC_SCHL_V where rownum=1 and AES_SFDC_SCHOOL='"+EscapeSql(School)+"' ";
            var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
            res = result;
            return res;
        }
        /// <summary>
        /// Writes the student id mapping, with the current time in the current culture's text form
        /// in both date positions; failures are ignored.
        /// </summary>
        public void InsertSFStudentmappingMaster(string USID, string SDID, string PSID, string LeadID, string AccountID, string Opportunity)
        {
            try
            {
                sqlQryText = "[SF].[USP_Insert_Tbl_Student_ID_Mapping_Master] '" + EscapeSql(USID) + "','" + EscapeSql(SDID) + "','" + EscapeSql(PSID) + "','" + EscapeSql(LeadID) + "','" + EscapeSql(AccountID) + "','" + EscapeSql(Opportunity) + "','" + DateTime.Now.ToString() + "','" + DateTime.Now.ToString() + "'";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.Scalar);
            }
            catch (Exception exc)
            {
                // Do nothing
            }
        }
        /// <summary>
        /// Same existence check as CheckOpportuinity, with the arguments in the order PSID, USID,
        /// account id.
        /// </summary>
        public bool CheckOpportuinityWithkey(string PSID, string USID, string SFAccountid)
        {
            bool isOpp = false;
            try
            {
                string Response = string.Empty;

                sqlQryText = "SELECT * FROM PS_AES_SFDC_EMPL_T where EMPLID ='" + EscapeSql(PSID) + "' and AES_LMS_ID='" + EscapeSql(USID) + "' and AES_SFDC_EMPL_ID='" + EscapeSql(SFAccountid) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
                Response = result;
                if (Response != "" && Response != null)
                    {
                    isOpp = true;
                }

            }
            catch (Exception exc)
            {

                return false;
            }

            return isOpp;
        }
        /// <summary>
        /// Fetches rows for a token and voucher from USP_GetAntheDataForSFDC as a DataTable, boxed
        /// as object. There is no exception handling, so failures reach the caller.
        /// </summary>
        internal object AntheDataSync(string accessToken, string voucherId)
        {
            object result = new object();
            sqlQryText = "USP_GetAntheDataForSFDC @accessToken='" + EscapeSql(accessToken) + "', @voucherId='" + EscapeSql(voucherId) + "'";
            result = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            return result;
        }
        internal object UpdateStatusOfSyncAntheData(string voucherIds, short syncStatus,string response)
        {
            object result = new object();
            // Single quotes are removed and commas turned into hyphens before the response is
            // embedded; for example "a,b'c" becomes "a-bc". syncStatus is written as its number
            // inside quotes.
            response = response.Replace("'", "").Replace(",", "-");
            sqlQryText = "USP_UpdateAntheDataSyncStatusForSFDC @voucherId='" + EscapeSql(voucherIds) + "', @syncStatus='" + syncStatus + "', @response='" + response + "'";
            result = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
            return result;
        }
        internal object AntherDataSyncCallBackSFDC(string accessToken, string dataJson)
        {
            object result = new object();
            // The JSON text is reduced the same way, quotes removed and commas turned into
            // hyphens, so the procedure receives that altered text rather than the original JSON.
            dataJson = dataJson.Replace("'","").Replace(",","-");
            sqlQryText = "USP_UpdateFromAntheDataSyncCallBackSFDC @accessToken='" + EscapeSql(accessToken) + "', @dataJson='" + dataJson + "'";
            result = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
            return result;
        }

        /// <summary>
        /// Save path that skips the GetLMS* translations: values are used as given, and only the
        /// career code is mapped to a local course-head id. It writes a staging row, checks
        /// existing ids, creates PSID and application through createPSIDandAppIdERP, and updates
        /// LMS and staging when both PSID and USID have 11 characters. A USID shorter than 11
        /// characters starts a background thread to create the real USID, and the method returns
        /// without waiting.
        /// </summary>
        public string CreatePSIDAppIdByPassLMS(string FirstName, string LastName, string dob, string Fathername, string address, string City, string State, string Email, string Mobile,
            string Classstudying, string Streamid, string Crscode, string SFLeadId, string SFAccountId, string SFOpportunityId, string AcadProgm, string AcadPlan, 
            bool CreatePSID, bool CreateApplication,string Request, string Term , string CenterId, string Pincode , int treamCrsMastrId, string CampusIDPara, 
            string Source, string inquiryStatus, string Remarks, string Fathermobile, string Inquirytype, string courseheadTypeid, string gender, 
            string Goccupation, string Mothername, string category, string imagefilepath, string schoolname, string lastPercentage, string lastGrade, string eduSession, 
            string utmSource, string mKTPerson, string Lead_Sub_Disposition, string ALMSCreated, string CampaignId, string StudentMobile, string FollowUpDateSF, 
            string ClassCrscode, string SaleBranch, string BatchDate, string BatchStartTime, string BatchEndTime, 
            ref string Error , string SFSDID="", string SFUSID = "", string SFPSID = "" ,string Response="")
        {
            DataRepository.DorveFen.DorveFenDR dorveFenDR = new DataRepository.DorveFen.DorveFenDR();
            // This blank check uses IsNullOrEmpty, so a whitespace-only last name is kept, unlike
            // the other save methods.
            LastName = !string.IsNullOrEmpty(LastName) ? LastName : ".";
            // The date parsing, the career switch and the campus prefix all run before the try, so
            // their exceptions reach the caller instead of being returned as text.
            DateTime DOB = dob == "" ? Convert.ToDateTime("1990/01/01") : Convert.ToDateTime(dob);
            String Fathermobilenumber = string.IsNullOrEmpty(Fathermobile)? Mobile : Fathermobile;
            string ClassStudying = Classstudying;
            byte Aflag = 3;
            DateTime FollowUpDate = FollowUpDateSF == "" ? System.DateTime.Now : Convert.ToDateTime(FollowUpDateSF);
            string Phone = Mobile;
            DateTime CreatedDate = System.DateTime.Now;
            string Salutation = "Mr.";
            string PhoneOther = "";
            string IPAddress = string.Empty;
            string ACSTScholarshipPercentage = "";
            string Gender = gender;
            string GFName = Fathername;
            string GOccupation = Goccupation;
            string MotherName = Mothername;
            string Address = address;
            string Category = category;
            string ImageFilePath = imagefilepath;
            string LastPercent = lastPercentage;
            string LastGrade = lastGrade;
            string EduSession = eduSession;
            string UtmSource = utmSource;
            string MKTPerson = mKTPerson;
            string SchoolName = "";
            string Stream = Streamid;
            string ConcPercentageOffered = "";
            int ApprovalFlag = 3;
            // Maps the career code ignoring case: "DLP" to "2", "RCC" to "3", "ITUT" to "5" and
            // "ICON" to "9". Other values pass through, so "itut" becomes "5" and "2" stays "2". A
            // null code throws.
            switch (courseheadTypeid.ToUpper())
            {
                case "DLP":
                    courseheadTypeid = "2";
                    break;
                case "RCC":
                    courseheadTypeid = "3";
                    break;
                case "ITUT":
                    courseheadTypeid = "5";
                    break;
                case "ICON":
                    courseheadTypeid = "9";
                    break;
                default:
                    break;
            }
            string CourseHeadTypeID = courseheadTypeid;
            string CourseCode = Crscode;
            string CreatedBy = ALMSCreated;
            string ALMSCreatedBy = ALMSCreated;
            // CenterId is always replaced by the first three characters of CampusIDPara, whatever
            // was passed in; a campus id shorter than three characters throws to the caller.
            CenterId = CampusIDPara.Substring(0, 3).ToString();
            string InquiryType = Inquirytype;
            string InquiryStatus = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
            string schoolcode = schoolname;
            SFLeadId = (SFLeadId == "") ? null : SFLeadId;
            string classLmsId = ClassCrscode;
            Term = Term;
            string LeadType = "Normal";
            string LeadPriority = "";
            DataTable saveresult = new DataTable();
            string checkcreatepsidapplication = "";
            try
            {
                // The staging insert receives the raw values. The argument Response="" also
                // assigns "" to the local Response before passing it, and the final "" fills
                // UpdatedDate.
                object resultStaging = InsertSFDataStaging(
                    FirstName,
                    LastName,
                    DOB,
                    Fathername,
                    Address,
                    City,
                    State,
                    Email,
                    Mobile,
                    Classstudying,
                    Streamid,
                    CourseCode,
                    SFLeadId,
                    SFAccountId,
                    SFOpportunityId,
                    AcadProgm,
                    AcadPlan,
                    CreatePSID, 
                    CreateApplication,
                    Request,
                    Term,
                    CenterId, 
                    Pincode,
                    SFSDID,
                    SFUSID,
                    SFPSID, 
                    Response=""
                    , ""
                    );
                string resultUSID = SFUSID ;
                string resultSDID = SFSDID;
                string resultSFPSID = "";
                string resultSFAppId = "";
                // The staging reply becomes the USID only when neither SF USID nor SF SDID was
                // given. For example, an SF SDID without an SF USID leaves resultUSID empty, which
                // skips the id checks and starts the background USID creation below.
                if (string.IsNullOrEmpty(SFUSID) && string.IsNullOrEmpty(SFSDID))
                    resultUSID = resultStaging.ToString();
                if (resultUSID.Trim().Length >= 1)
                {

                    // Check PSID, APPID created or not in LMS
                    string getLMSCheckPsidAppId = CheckPSIDApplication(resultUSID, resultSDID, SFPSID);
                    var lmsChckPsidAppArr = getLMSCheckPsidAppId.Split('@');
                    if (lmsChckPsidAppArr[0] == "NO")
                    {
                        CreatePSID = CreatePSID;
                    }
                    else { if (CreatePSID == true) { CreatePSID = false; } resultSFPSID = lmsChckPsidAppArr[0]; }
                    if (lmsChckPsidAppArr[1] == "NO")
                    {
                        CreateApplication = CreateApplication;
                    }
                    else { if (CreateApplication == true) { CreateApplication = false; } resultSFAppId = lmsChckPsidAppArr[1]; }

                    // Any non-empty USID qualifies here, including a staging id shorter than 11
                    // characters.
                    if ( (resultUSID.Trim().Length >= 1) && ((CreatePSID == true) || (CreateApplication == true)))
                    {
                        // save psid and app in api 
                        try
                        {
                            string resultPSID = "";
                            string resultApplication = "";
                            string returnPSIDError = "";
                            string returnAppilcationError = "";
                            
                               
                            // Course type and StrmCsrsMasterId are sent as 0. CampusIDPara is
                            // passed as the campus and the mapped CourseHeadTypeID as the career,
                            // and the PSID found by the check is offered for reuse.
                            createPSIDandAppIdERP(CreatePSID, CreateApplication, FirstName, LastName, Mobile, Email, City, State, 0, CenterId, inquiryStatus, Remarks, dob, Fathermobile,
                               classLmsId, Inquirytype, Streamid, CourseHeadTypeID, gender, Fathername, Goccupation, Mothername,
                               address, schoolname, lastPercentage, "", mKTPerson, ALMSCreated, Pincode, Salutation, 0, DateTime.Now.ToString(), resultUSID,
                               Stream.ToString(), CampusIDPara, AcadProgm, AcadPlan, Term, resultSDID, CourseHeadTypeID, resultSFPSID, ref resultPSID, ref resultApplication
                               , ref returnPSIDError, ref returnAppilcationError);

                            // Unlike the other save methods, the created ids replace whatever the
                            // LMS check found, even when creation returns them empty.
                            resultSFPSID = resultPSID;
                            resultSFAppId = resultApplication;
                            if(resultSFPSID !="")
                            {
                                returnPSIDError = "";
                            }
                            if (resultSFAppId != "")
                            {
                                returnAppilcationError = "";
                            }
                            // The messages are concatenated without a separator; an exception
                            // during creation leaves Error empty instead.
                            Error = returnPSIDError + returnAppilcationError;
                          
                      
                        }
                        catch (Exception ex1)
                        {
                            Error = "";
                        }

                    }

                     // LMS and staging are updated only when both the PSID and the USID have
                     // exactly 11 characters.
                     if ((resultSFPSID.Trim() != "" && resultSFPSID.Trim() != null && resultSFPSID.Trim().Length == 11 && resultUSID.Trim() != "" && resultUSID.Trim().Length == 11))
                     {
                    LorrinexInteraUtilDR ret = new LorrinexInteraUtilDR();
                    UpdatePSIDAppIdByPassLMS(resultSFPSID, resultUSID, resultSDID, resultSFAppId, AcadPlan, AcadProgm);
                    ret.UpdatePSIDAppIdStaging(resultSFPSID, resultSFAppId, resultUSID);
                    
                }
                    
                }

                // The result string is built before the background step, so it carries the USID as
                // it stands now, possibly a temporary one.
                checkcreatepsidapplication = resultUSID + "@" + resultSDID + "@" + resultSFPSID + "@" + resultSFAppId;
                // A USID of 10 characters or fewer, including empty, means there is no final USID
                // yet, so one is created in the background. The course type is converted to int
                // first, and a non-numeric value throws into the catch before the thread starts.
                if (resultUSID.Trim().Length <= 10)
                {
                  var StreamResult=  Convert.ToInt32(GetLMSCoursetypeid(Crscode, CourseHeadTypeID, Stream));

                    var USIDTempFlow = GetLMSCoursetypeid(Crscode, CourseHeadTypeID, Stream);
                    // The thread runs CreateUSIDSDID with the values captured here, passing the
                    // current USID as the temporary id. Its outcome is neither awaited nor
                    // returned.
                    Thread StreamResultave = new Thread(delegate () { CreateUSIDSDID(

                                FirstName,
                                LastName,
                                Mobile.ToString(),
                                Email,
                                City,
                                State,
                                Source,
                                StreamResult,
                                InquiryStatus,
                                ClassStudying,
                                CourseCode,
                                CenterId,
                                DOB,
                                resultUSID,
                                SFLeadId,
                                Remarks,           
                                UtmSource,
                                Term,
                                LeadPriority,
                                LeadType,
                                CampaignId, 
                                resultSFPSID,
                                resultSFAppId,
                                MKTPerson,
                                AcadPlan,
                                AcadProgm
                    ); });
                    StreamResultave.Start();
                }
                return checkcreatepsidapplication;
            }
            catch (Exception exc)
            {
                // On failure the shared connection is closed if open, and the message is returned
                // followed by whatever result string was built.
                if (sqlCon.State == ConnectionState.Open)
                {
                    sqlCon.Close();
                }

                return exc.Message + checkcreatepsidapplication;
            }
        }


        /// <summary>
        /// Writes the raw request to SF.InsertSFRecordStaging with a 120-second timeout. Returns
        /// the scalar, which CreatePSIDAppIdByPassLMS uses as a USID when none was supplied, or ""
        /// on failure.
        /// </summary>
        public object InsertSFDataStaging(
            string FirstName, string LastName, DateTime DOB,string Fathername, string Address, string City, string State, string Email,string Mobile,string Classstudying,string Streamid ,
            string CourseID, string SFLeadId, string SFAccountId, string SFOpportunityId, string AcadProgm , string AcadPlan, bool CreatePSID ,bool CreateApplication , string Request , 
            string Term, string CenterId, string Pincode, string SDID = "", string USID = "", string SFPSID = "",string Response="",string UpdatedDate="")
        {
            string returnValue = "";
            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {

                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("SF.InsertSFRecordStaging", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;
                sqlcom.CommandTimeout = 120;

                SqlParameter FirstNameParam = new SqlParameter();
                FirstNameParam.ParameterName = "@FirstName";
                FirstNameParam.SqlDbType = SqlDbType.NVarChar;
                FirstNameParam.Direction = ParameterDirection.Input;
                FirstNameParam.Value = FirstName;
                sqlcom.Parameters.Add(FirstNameParam);

                SqlParameter LastNameParam = new SqlParameter();
                LastNameParam.ParameterName = "@LastName";
                LastNameParam.SqlDbType = SqlDbType.NVarChar;
                LastNameParam.Direction = ParameterDirection.Input;
                LastNameParam.Value = LastName;
                sqlcom.Parameters.Add(LastNameParam);

                SqlParameter DOBParam = new SqlParameter();
                DOBParam.ParameterName = "@DOB";
                DOBParam.SqlDbType = SqlDbType.DateTime;
                DOBParam.Direction = ParameterDirection.Input;
                DOBParam.Value = DOB;
                sqlcom.Parameters.Add(DOBParam);
          
                SqlParameter GfnameParam = new SqlParameter();
                GfnameParam.ParameterName = "@FatherName";
                GfnameParam.SqlDbType = SqlDbType.VarChar;
                GfnameParam.Direction = ParameterDirection.Input;
                GfnameParam.Value = Fathername;
                sqlcom.Parameters.Add(GfnameParam);


                SqlParameter AddressParam = new SqlParameter();
                AddressParam.ParameterName = "@Address";
                AddressParam.SqlDbType = SqlDbType.VarChar;
                AddressParam.Direction = ParameterDirection.Input;
                AddressParam.Value = Address ;
                sqlcom.Parameters.Add(AddressParam);

                SqlParameter CityParam = new SqlParameter();
                CityParam.ParameterName = "@City";
                CityParam.SqlDbType = SqlDbType.VarChar;
                CityParam.Direction = ParameterDirection.Input;
                CityParam.Value = City != null ? City : "";
                sqlcom.Parameters.Add(CityParam);

                SqlParameter StateParam = new SqlParameter();
                StateParam.ParameterName = "@State";
                StateParam.SqlDbType = SqlDbType.VarChar;
                StateParam.Direction = ParameterDirection.Input;
                StateParam.Value = State != null ? State : "";
                sqlcom.Parameters.Add(StateParam);

                SqlParameter EmailParam = new SqlParameter();
                EmailParam.ParameterName = "@Email";
                EmailParam.SqlDbType = SqlDbType.VarChar;
                EmailParam.Direction = ParameterDirection.Input;
                EmailParam.Value = Email != null ? Email : "";
                sqlcom.Parameters.Add(EmailParam);

                SqlParameter MobileParam = new SqlParameter();
                MobileParam.ParameterName = "@Mobile";
                MobileParam.SqlDbType = SqlDbType.VarChar;
                MobileParam.Direction = ParameterDirection.Input;
                MobileParam.Value = Mobile != null ? Mobile : "";
                sqlcom.Parameters.Add(MobileParam);

                SqlParameter ClassStudyingParam = new SqlParameter();
                ClassStudyingParam.ParameterName = "@ClassStudying";
                ClassStudyingParam.SqlDbType = SqlDbType.VarChar;
                ClassStudyingParam.Direction = ParameterDirection.Input;
                ClassStudyingParam.Value = Classstudying;
                sqlcom.Parameters.Add(ClassStudyingParam);


                SqlParameter StreamParam = new SqlParameter();
                StreamParam.ParameterName = "@Stream";
                StreamParam.SqlDbType = SqlDbType.VarChar;
                StreamParam.Direction = ParameterDirection.Input;
                StreamParam.Value = Streamid;
                sqlcom.Parameters.Add(StreamParam);

                SqlParameter CourseIDParam = new SqlParameter();
                CourseIDParam.ParameterName = "@CourseID";
                CourseIDParam.SqlDbType = SqlDbType.VarChar;
                CourseIDParam.Direction = ParameterDirection.Input;
                CourseIDParam.Value = CourseID;
                sqlcom.Parameters.Add(CourseIDParam);

                SqlParameter SFLeadIdParam = new SqlParameter();
                SFLeadIdParam.ParameterName = "@SFLeadId";
                SFLeadIdParam.SqlDbType = SqlDbType.VarChar;
                SFLeadIdParam.Direction = ParameterDirection.Input;
                SFLeadIdParam.Value = SFLeadId != null ? SFLeadId : "";
                sqlcom.Parameters.Add(SFLeadIdParam);

                SqlParameter SFAccountIdParam = new SqlParameter();
                SFAccountIdParam.ParameterName = "@SFAccountId";
                SFAccountIdParam.SqlDbType = SqlDbType.VarChar;
                SFAccountIdParam.Direction = ParameterDirection.Input;
                SFAccountIdParam.Value = SFAccountId != null ? SFAccountId : "";
                sqlcom.Parameters.Add(SFAccountIdParam);

                SqlParameter SFOpportunityIdParam = new SqlParameter();
                SFOpportunityIdParam.ParameterName = "@SFOpportunityId";
                SFOpportunityIdParam.SqlDbType = SqlDbType.VarChar;
                SFOpportunityIdParam.Direction = ParameterDirection.Input;
                SFOpportunityIdParam.Value = SFOpportunityId != null ? SFOpportunityId : "";
                sqlcom.Parameters.Add(SFOpportunityIdParam);

                SqlParameter AcadProgmParam = new SqlParameter();
                AcadProgmParam.ParameterName = "@AcadProgm";
                AcadProgmParam.SqlDbType = SqlDbType.VarChar;
                AcadProgmParam.Direction = ParameterDirection.Input;
                AcadProgmParam.Value = AcadProgm;
                sqlcom.Parameters.Add(AcadProgmParam);

                SqlParameter AcadPlanParam = new SqlParameter();
                AcadPlanParam.ParameterName = "@AcadPlan";
                AcadPlanParam.SqlDbType = SqlDbType.VarChar;
                AcadPlanParam.Direction = ParameterDirection.Input;
                AcadPlanParam.Value = AcadPlan;
                sqlcom.Parameters.Add(AcadPlanParam);

                SqlParameter PSIDFlagParam = new SqlParameter();
                PSIDFlagParam.ParameterName = "@PSIDFlag";
                PSIDFlagParam.SqlDbType = SqlDbType.VarChar;
                PSIDFlagParam.Direction = ParameterDirection.Input;
                // The two bool flags are bound to VarChar parameters, so SqlClient converts them
                // to text before sending.
                PSIDFlagParam.Value = CreatePSID;
                sqlcom.Parameters.Add(PSIDFlagParam);

                SqlParameter AppIdFlagParam = new SqlParameter();
                AppIdFlagParam.ParameterName = "@AppIdFlag";
                AppIdFlagParam.SqlDbType = SqlDbType.VarChar;
                AppIdFlagParam.Direction = ParameterDirection.Input;
                AppIdFlagParam.Value = CreateApplication;
                sqlcom.Parameters.Add(AppIdFlagParam);

                SqlParameter RequestParam = new SqlParameter();
                RequestParam.ParameterName = "@Request";
                RequestParam.SqlDbType = SqlDbType.VarChar;
                RequestParam.Direction = ParameterDirection.Input;
                RequestParam.Value = Request;
                sqlcom.Parameters.Add(RequestParam);

                SqlParameter ResponseParam = new SqlParameter();
                ResponseParam.ParameterName = "@Response";
                ResponseParam.SqlDbType = SqlDbType.VarChar;
                ResponseParam.Direction = ParameterDirection.Input;
                ResponseParam.Value = Response;
                sqlcom.Parameters.Add(ResponseParam);

                SqlParameter TermParam = new SqlParameter();
                TermParam.ParameterName = "@Term";
                TermParam.SqlDbType = SqlDbType.VarChar;
                TermParam.Direction = ParameterDirection.Input;
                TermParam.Value = Term != null ? Term : "";
                sqlcom.Parameters.Add(TermParam);

                SqlParameter CenterIdParam = new SqlParameter();
                CenterIdParam.ParameterName = "@CenterId";
                CenterIdParam.SqlDbType = SqlDbType.VarChar;
                CenterIdParam.Direction = ParameterDirection.Input;
                CenterIdParam.Value = CenterId;
                sqlcom.Parameters.Add(CenterIdParam);


                SqlParameter PincodeParam = new SqlParameter();
                PincodeParam.ParameterName = "@Pincode";
                PincodeParam.SqlDbType = SqlDbType.VarChar;
                PincodeParam.Direction = ParameterDirection.Input;
                PincodeParam.Value = Pincode != null ? Pincode : "";
                sqlcom.Parameters.Add(PincodeParam);

                SqlParameter SDIDParam = new SqlParameter();
                SDIDParam.ParameterName = "@SDIDBySF";
                SDIDParam.SqlDbType = SqlDbType.VarChar;
                SDIDParam.Direction = ParameterDirection.Input;
                SDIDParam.Value = (SDID != null ? SDID : "");
                sqlcom.Parameters.Add(SDIDParam);

                SqlParameter USIDParam = new SqlParameter();
                USIDParam.ParameterName = "@SFUSID";
                USIDParam.SqlDbType = SqlDbType.VarChar;
                USIDParam.Direction = ParameterDirection.Input;
                USIDParam.Value = (USID != null ? USID : "");
                sqlcom.Parameters.Add(USIDParam);

                SqlParameter SFPSIDParam = new SqlParameter();
                SFPSIDParam.ParameterName = "@SFPSID";
                SFPSIDParam.SqlDbType = SqlDbType.VarChar;
                SFPSIDParam.Direction = ParameterDirection.Input;
                // SFPSID is sent as given, without the null-to-empty replacement applied to SDID
                // and USID.
                SFPSIDParam.Value = SFPSID;
                sqlcom.Parameters.Add(SFPSIDParam);

                sqlcon.Open();
                return sqlcom.ExecuteScalar();
            }

            catch (Exception Exc)
            {
                return "";
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }
        }
        /// <summary>
        /// Background step of CreatePSIDAppIdByPassLMS. It creates the LMS student through
        /// GenerateUSID, stores the PSID and application against the new ids, updates the ERP
        /// record with the USID, and posts a JSON callback body through
        /// SalesForceBL.InsertByPassLMSData. Each external step is logged before and after, and
        /// each stage has its own try, so a failure in one stage does not stop the next.
        /// </summary>
        private void CreateUSIDSDID(
            string FirstName, //1
            string LastName, //2
            string Mobile, //3
            string Email, //4
            string City, //5
            string State, //6
            string Source,//7
            int StrmCsrsMasterId,//8
            string InquiryStatus,//9 
            string ClassStudying, //10 
            string CourseId,//11
            string CenterID,//12 
            DateTime DOB,    //13 
            string USIDTemp, //14
            string SFLeadId,//15
            string Remarks = "",//16
            string UtmSource = "",//17
            string Term = "",  //18
            string LeadPriority = "",    //19
            string LeadType = "",  //20  
            string CampaignId = "",//21
            string ResultPSID = "",  //22
            string ResultApplication = "", //23
            string MKTPerson = "",   //24
            string AcadPlan = "", //25
            string AcadProgm = "" //26
            )       
        {
            string ret = "";
            BussinessObject.DorveFen.DorveFen obj = new BussinessObject.DorveFen.DorveFen();
            string strRes;
            ByPassLMSCallBack objreq = new ByPassLMSCallBack();
            int Sourceid = 0;
            try
            {
                // An unknown source name makes Convert.ToInt32 throw. The catch below then puts
                // the exception message into objreq.usid, and the ERP update and the callback
                // receive that text.
                Sourceid = GetLMSSourceID(Source);

                strRes = GenerateUSID(FirstName, LastName, Mobile.ToString(), Email, City, State, Sourceid, StrmCsrsMasterId, InquiryStatus, ClassStudying, CourseId,CenterID, DOB, Remarks, UtmSource,Term,LeadPriority,LeadType,CampaignId,MKTPerson);

                // GenerateUSID replies "USID@SDID". A first part of exactly 11 characters is taken
                // as a real USID; otherwise both ids are cleared, but the temporary id and lead id
                // are still sent.
                if (strRes.Contains("@"))
                {
                    string[] resArray = strRes.Split('@');
                   
                    if (resArray[0].Length == 11)
                    {
                        objreq.usid = resArray[0].ToString();
                        objreq.sdid = resArray[1].ToString();
                        objreq.temp_usid = USIDTemp;
                        objreq.lead_id = SFLeadId;
                    }
                    else
                    {
                        objreq.usid = "";
                        objreq.sdid = "";
                        objreq.temp_usid = USIDTemp;
                        objreq.lead_id = SFLeadId;
                    }
                    LorrinexInteraUtilDR aaaci = new LorrinexInteraUtilDR();
                    // Runs even when the ids were cleared, so the update procedure may receive
                    // empty USID and SDID.
                    UpdatePSIDAppIdByPassLMS(ResultPSID, objreq.usid, objreq.sdid, ResultApplication, AcadPlan, AcadProgm);

                }
                else
                {
                    objreq.usid = "";
                    objreq.sdid = "";
                }
                // ret holds the JSON callback body. If an exception occurs before this line, ret
                // stays empty and the callback stream below is built from an empty string.
                ret = Newtonsoft.Json.JsonConvert.SerializeObject(objreq);

                
            }
            catch (Exception ex)
            {
                // On failure the message and inner exception text go into the usid and sdid fields
                // and travel on to the ERP update and the logs.
                objreq.usid = ex.Message;
                objreq.sdid = ex.InnerException != null ? ex.InnerException.ToString() : "";
            }

            LorrinexInteraUtilDR acA1Stagingci = new LorrinexInteraUtilDR();
            try
            {
                // Log markers around the ERP update: "ERPPreERP" before, then "ERPPostERP" with
                // the reply, or with a fixed catch text when the update throws.
                acA1Stagingci.Insert_PSIDAppIdStaging_Log(objreq.usid, "ERPPreERP", "", ResultPSID);
                // Update from ERP
                UpdateUSID updatelmsstudent = new UpdateUSID();
                var updatelmsstudentres = updatelmsstudent.UpdateUSIDERP(objreq.usid, ResultPSID);
                acA1Stagingci.Insert_PSIDAppIdStaging_Log(objreq.usid, "ERPPostERP", updatelmsstudentres, ResultPSID);
            }
            catch (Exception ss)
            {
                acA1Stagingci.Insert_PSIDAppIdStaging_Log(objreq.usid, "ERPPostERP", "catchERPSalesforceDR", ResultPSID);
            }

            SalesForceBL objbl = new SalesForceBL();
            // The JSON is wrapped in a Stream because that is what InsertByPassLMSData receives.
            Stream stream = BussinessObject.DorveFen.DorveFen.GenerateStreamFromString(ret);
            try
            {
                acA1Stagingci.Insert_PSIDAppIdStaging_Log("SFPreUSID", "", "", "SalesForceDr");
                // The callback's reply is not inspected; only fixed pre and post markers are
                // logged, or a catch marker on failure.
                var SalesForceresponse = objbl.InsertByPassLMSData(stream);
                acA1Stagingci.Insert_PSIDAppIdStaging_Log("SFPostUSID", "", "res", "SalesForceDr");
            }
            catch (Exception Exc)
            {
                acA1Stagingci.Insert_PSIDAppIdStaging_Log("SFPostUSIDCatch", "", "res", "CatchalesForceDr");
            }
        }

        /// <summary>
        /// Calls the combined ERP helper, which can create PSID and application in one call, when
        /// either flag is set. State and City are used as given, without lookups, and the center
        /// and center id are the campus code's first four and first three characters. PSEmpid is
        /// passed so an existing PSID can be reused. Exceptions are swallowed and leave the ref
        /// outputs as the caller set them, and returnAppilcationError is never assigned here.
        /// </summary>
        public void createPSIDandAppIdERP(bool CreatePSID, bool CreateApplicationNo, string FirstName, string LastName,  string Mobile, string Email, string City, string State, int StrmCsrsMasterId, string Center, string inquiryStatus, string Remarks, string dob, string Fathermobile, string Classstudying,
            string Inquirytype, string Streamid, string courseheadTypeid, string gender, string Fathername, string Goccupation, string Mothername, string Address,
            string SchoolName, string LastPercentage, string LastGrade, string mKTPerson, string ALMSCreated, string Pincode, string ParentSalutation,
            int Coursetypeid, string InquiryDate, string USID, string Stream, string Campus, string AcadProgm, string AcadPlan, string Term, string SDID, string AcadCareer, string PSEmpid,
            ref string returnPSID , ref string returnApplication , ref string returnPSIDError , ref string returnAppilcationError)
        {
            try
            {
                string returnPSIDerr = "";
                string returnApplicationerr = "";
                string returnPSIDPass = "";
                if (CreatePSID == true || CreateApplicationNo == true)
                {
                    // code for psid generate
                    CreatePSIDandAppIdByPassLMS obj1 = new CreatePSIDandAppIdByPassLMS();
                    string strReturnMessagePSID = "";
                    string strPSID = "";
                    string appID = "";
                    StudentViewModelByPassLMS objViewModelPSID = new StudentViewModelByPassLMS();
                    StudentViewModelByPassLMS objSVMPSID = new StudentViewModelByPassLMS()
                    {
                        Firstname = FirstName,
                        Lastname = LastName,
                    };

                    string Address1 = Address;
                    // Same address rule as createPSID: over 55 characters keeps the first 54.
                    if (Address1.Length > 55)
                    {
                        Address1 = Address1.Substring(0, 54);
                    }
                      objSVMPSID.ADDRESS1 = Address1;
                    objSVMPSID.PHONE = "";
                    objSVMPSID.NATIONAL_ID = Mobile;
                    objSVMPSID.AES_FATHER_NAME = Convert.ToString((!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(Fathername) ? Fathername : " "));

                    objSVMPSID.AES_MOTHER_NAME = Mothername;
                    objSVMPSID.Grade = LastGrade;
                    objSVMPSID.EmailID = Email;
                    objSVMPSID.SchoolName = SchoolName != null ? GetERPSchoolId(SchoolName) : "";//Need to send School Code
                    string PrimaryPermAddrState = "";
                    // State and city arrive already resolved, so only a null value falls back to
                    // "DL" or "delhi".
                    string StateCode1 = State;
                    objSVMPSID.PROP_STATE =
                        StateCode1 != null ? StateCode1 : "DL";
                    string CityCode1 = City;
                    objSVMPSID.CITY =
                        CityCode1 != null
                            ? CityCode1
                            : "delhi";
                    objSVMPSID.Stream = StrmCsrsMasterId;
                    objSVMPSID.ACAD_GROUP = Convert.ToString(Stream);
                    objSVMPSID.CourseType = Convert.ToString(Coursetypeid);
                    objSVMPSID.CourseTypeID = Convert.ToInt32(Coursetypeid);
                    // A campus shorter than four characters throws here, and the method returns
                    // without ids.
                    objSVMPSID.Center = Campus.Substring(0, 4).ToString();
                    objSVMPSID.InquiryType = Inquirytype;
                    objSVMPSID.InquiryDate = InquiryDate != null ? Convert.ToDateTime(InquiryDate) : System.DateTime.Now;
                    objSVMPSID.InquiryStatus = inquiryStatus;
                    objSVMPSID.MKTPerson = mKTPerson;
                    objSVMPSID.Remarks = Remarks;
                    objSVMPSID.UserName = ALMSCreated;
                    objSVMPSID.CreatedBy = ALMSCreated;
                    objSVMPSID.USID = USID;
                    objSVMPSID.AES_LMS_ID = USID;
                    objSVMPSID.CenterId = Campus.Substring(0, 3).ToString();
                    objSVMPSID.PROP_SEX = gender != null ? (gender == "Male" ? "M" : "F") : "M";
                    objSVMPSID.BirthDate = Convert.ToDateTime(dob);
                    objSVMPSID.CAMPUS = Campus;
                    string classval = Classstudying;
                    objSVMPSID.ACAD_CAREER = Convert.ToString(courseheadTypeid);
                    if (classval.Equals("Xth Studying"))
                        objSVMPSID.AES_CLASS_CD = "10";
                    else if (classval.Equals("Xth Passout"))
                        objSVMPSID.AES_CLASS_CD = "10";
                    else if (classval.Equals("XI"))
                        objSVMPSID.AES_CLASS_CD = "11";
                    else if (classval.Equals("XII"))
                        objSVMPSID.AES_CLASS_CD = "12";
                    else if (classval.Equals("XIIth Passout"))
                        objSVMPSID.AES_CLASS_CD = "13";

                    objSVMPSID.Postal = Pincode;
                    objSVMPSID.Rollno = "";
                    objSVMPSID.StudentMobile = "";
                    // Term, program, plan and the existing PSID go on the model, because the
                    // combined helper also creates the application.
                    objSVMPSID.Term = Term;
                    objSVMPSID.Acad_Prgm = AcadProgm;
                    objSVMPSID.Acad_Plan = AcadPlan;
                    objSVMPSID.PsEmpId = PSEmpid;
                    // Neither creation flag is passed to GeneratePSIDandApp; the flags only decide
                    // whether it is called.
                    obj1.GeneratePSIDandApp(objSVMPSID, ref strReturnMessagePSID, ref strPSID, ref appID, "");
                    returnPSIDError = strReturnMessagePSID;
                    
                    returnPSID = strPSID;
                    returnApplication = appID;
                }
            }
            catch (Exception exc)
            {
            }
        }
        /// <summary>
        /// Creates the LMS student when both first name and mobile are non-blank, then returns
        /// "USID@SDID" from the ref outputs. When that check fails the reply is just "@", which
        /// CreateUSIDSDID treats as no USID because its first part is empty. Exceptions are
        /// rethrown with their stack intact.
        /// </summary>
        public string GenerateUSID(string FirstName, string LastName, string Mobile, string Email, string City, string State, int Source, int StrmCsrsMasterId, string InquiryStatus, string strClass,
            string CourseId, string CentreID, DateTime DOB, string Remarks, string UtmSource = "", string TermId = "", string LeadPriority = "", string LeadType = "", string Campaign = "",string MKTPerson="")
        {
            string Res = "Error occured First Name and Mobile No  Mandatory";
            try
            {
                string USID = "";
                string SDID = "";
                bool bret = false;
                string createdby = "Website";
                if ((!string.IsNullOrWhiteSpace(FirstName)) && (!string.IsNullOrWhiteSpace(Mobile)))
                {
                    
                    // Source and StrmCsrsMasterId are already ints, and the created-by value is
                    // fixed to "Website".
                    Res = SaveStudentDetailByPassLMS(FirstName,
                    LastName, Mobile, Email, City, State, Convert.ToInt32(Source), Convert.ToInt32(StrmCsrsMasterId), CentreID, InquiryStatus, Remarks, createdby, ref USID, ref SDID,
                    strClass,TermId,CourseId, MKTPerson);
                }
                return USID + "@" + SDID;
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        
        /// <summary>
        /// Stores PSID, application id, plan and program against a USID and SDID through
        /// USP_UpdatePSIDAppIdByPassLMS; returns the scalar, or "" on failure.
        /// </summary>
        public object UpdatePSIDAppIdByPassLMS(string PSID, string USID,string SDID,string AppId, string AcadPlan , string AcadProgm)
        {
            SqlConnection sqlcon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            try
            {

                SqlCommand sqlcom = new SqlCommand();
                sqlcom = new SqlCommand("[LMS].[USP_UpdatePSIDAppIdByPassLMS]", sqlcon);
                sqlcom.CommandType = CommandType.StoredProcedure;

                SqlParameter PSIDParam = new SqlParameter();
                PSIDParam.ParameterName = "@PSID";
                PSIDParam.SqlDbType = SqlDbType.VarChar;
                PSIDParam.Direction = ParameterDirection.Input;
                PSIDParam.Value = PSID;
                sqlcom.Parameters.Add(PSIDParam);

                SqlParameter USIDParam = new SqlParameter();
                USIDParam.ParameterName = "@USID";
                USIDParam.SqlDbType = SqlDbType.VarChar;
                USIDParam.Direction = ParameterDirection.Input;
                USIDParam.Value = USID;
                sqlcom.Parameters.Add(USIDParam);

                SqlParameter SDIDParam = new SqlParameter();
                SDIDParam.ParameterName = "@SDID";
                SDIDParam.SqlDbType = SqlDbType.VarChar;
                SDIDParam.Direction = ParameterDirection.Input;
                SDIDParam.Value = SDID;
                sqlcom.Parameters.Add(SDIDParam);


                SqlParameter AppIdParam = new SqlParameter();
                AppIdParam.ParameterName = "@AppId";
                AppIdParam.SqlDbType = SqlDbType.VarChar;
                AppIdParam.Direction = ParameterDirection.Input;
                AppIdParam.Value = AppId;
                sqlcom.Parameters.Add(AppIdParam);
                SqlParameter AcadPlanParam = new SqlParameter();
                AcadPlanParam.ParameterName = "@AcadPlan";
                AcadPlanParam.SqlDbType = SqlDbType.VarChar;
                AcadPlanParam.Direction = ParameterDirection.Input;
                AcadPlanParam.Value = AcadPlan;
                sqlcom.Parameters.Add(AcadPlanParam);
                SqlParameter AcadProgmParam = new SqlParameter();
                AcadProgmParam.ParameterName = "@AcadProgm";
                AcadProgmParam.SqlDbType = SqlDbType.VarChar;
                AcadProgmParam.Direction = ParameterDirection.Input;
                AcadProgmParam.Value = AcadProgm;
                sqlcom.Parameters.Add(AcadProgmParam);

                sqlcon.Open();
                return sqlcom.ExecuteScalar();
            }

            catch (Exception Exc)
            {
                return "";
            }
            finally
            {
                if (sqlcon.State == ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }
        }

        /// <summary>
        /// Returns the first city description for an SF city id: empty when no row matches and null
        /// on failure, so callers must handle both.
        /// </summary>
        public string GetCityDescr(string City)
        {
            string res = string.Empty;
            DataTable dt = new DataTable();
            try
            {
                sqlQryText = "select DESCR  from PS_AES_SFDC_CITY_V where AES_SFDC_ID_CITY='" + EscapeSql(City) + "'";

                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(sqlQryText);

                if (dt.Rows.Count > 0)
                {
                    res = dt.Rows[0]["DESCR"].ToString();
                }

                return res;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the full campus code for an SF branch id, or an empty string on failure.
        /// </summary>
        public string GetERPCampusToSF(string CampusCodeSFID)
        {
            string res = string.Empty;
            try
            {
                sqlQryText = "select Campus from  PS_AES_SFDC_BU_VW where  AES_SFDC_BUS_UNIT='" + EscapeSql(CampusCodeSFID) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(sqlQryText);
                res = result;
            }
            catch (Exception)
            {
                return res;
            }
            return res;
        }

        /// <summary>
        /// Inserts a minimal LMS student through InsertLMSRecordAPI, returns the procedure's
        /// message, and writes the new USID and SDID to the ref arguments. Most profile fields are
        /// sent empty: DOB is a fixed default, stream is "1", course head is "3", inquiry type is
        /// "Outbound" and the follow-up is set for tomorrow. On failure the exception message is
        /// appended to the result and USID and SDID keep their incoming values.
        /// </summary>
        public string SaveStudentDetailByPassLMS(string  FirstName, string LastName, string Mobile, string Email, string City, string State, int? Source, int StrmCsrsMasterId, string Center,
            string inquiryStatus, string  Remarks, string Createdby, ref string USID, ref string SDID, string ClassStudying, string Term,string Courseid , string mKTPerson="")
        {
            string res = "";
            DateTime? DOB, InquiryDate;
            string  Address, Category, ConcPercentageOffered, EduSession, Gender, GFName, GOccupation, 
                ImageFilePath,  IPAddress, LastGrade, LastPercentage, MKTPerson, MotherName, 
                ParentSalutation, RegDone,  SchoolName;
            String   Center1, City1, Fathermobilenumber, Inquiry_Type, InquiryStatus1, Phone, State1;
            byte? Aflag;                                                                                                                                                                                  
            Int32? ApprovalFlag;

            string FollowupRemarks;
            DateTime? FollowUpDate;
            LastName = !string.IsNullOrWhiteSpace(LastName) ? LastName : ".";
            DOB = Convert.ToDateTime("1990/01/01");
            City1 = !string.IsNullOrWhiteSpace(City) ? City : "";
            // State mapping: blank gives "UN", "MM" becomes "MH", "NL" becomes "NG", and anything
            // else is kept.
            State1 = !string.IsNullOrWhiteSpace(State) ? (State == "MM" ? "MH" : State == "NL" ? "NG" : State) : "UN";
            Fathermobilenumber =Mobile;
            // A blank center falls back to "005".
            Center1 = !string.IsNullOrWhiteSpace(Center) ? Center : "005";
            Inquiry_Type = "Outbound";
            InquiryStatus1 = !string.IsNullOrWhiteSpace(inquiryStatus) ? inquiryStatus : "Open";
            Aflag = 3;
            ApprovalFlag = 3;
            FollowUpDate = System.DateTime.Now.AddDays(1);
            FollowupRemarks = Remarks;
            Phone = Mobile;
            InquiryDate = System.DateTime.Now;
            Address = "";
            Category = "";
                MKTPerson = mKTPerson;
            ConcPercentageOffered = "";
            EduSession = "";
            Gender = "";
            GFName = "";
            GOccupation = "";
            ImageFilePath = "";
            IPAddress = "";
            LastGrade = "";
            LastPercentage = "";
            MotherName = "";
            ParentSalutation = "Mr.";
            RegDone = "";
            SchoolName = "";

            try
            {
                // The connection string comes from appSettings rather than from connectionStrings,
                // as the other direct connections in this class do.
                String constr = System.Configuration.ConfigurationManager.AppSettings["AESLFMSDB"];
                SqlConnection con = new SqlConnection(constr);
                SqlCommand sqlComm = new SqlCommand();
                try
                {
                sqlComm.Connection = con;
                sqlComm.Connection.Open();
                sqlComm.CommandTimeout = 120;


                string sqlQuery = "[LMS].[InsertLMSRecordAPI]";
                sqlComm.CommandText = sqlQuery;

                sqlComm.CommandType = CommandType.StoredProcedure;
                sqlComm.Parameters.Add("@InquiryTypeid", SqlDbType.Int).Value = ApprovalFlag;
                // A null Source is bound with a null Value, which SqlClient treats as not
                // supplied.
                sqlComm.Parameters.Add("@Source", SqlDbType.Int).Value = Source;
                sqlComm.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                sqlComm.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                sqlComm.Parameters.Add("@DOB", SqlDbType.DateTime).Value = DOB;
                sqlComm.Parameters.Add("@Gender", SqlDbType.Char).Value = Gender;
                sqlComm.Parameters.Add("@GFName", SqlDbType.VarChar).Value = GFName;
                sqlComm.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = GOccupation;
                sqlComm.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = MotherName;
                sqlComm.Parameters.Add("@Address", SqlDbType.VarChar).Value = Address;
                sqlComm.Parameters.Add("@City", SqlDbType.VarChar).Value = City1;
                sqlComm.Parameters.Add("@State", SqlDbType.VarChar).Value = State1;
                // Both phone parameters carry the mobile number, since the father number and Phone
                // were both set from it.
                sqlComm.Parameters.Add("@Phone", SqlDbType.VarChar).Value = Fathermobilenumber;
                sqlComm.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                sqlComm.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                sqlComm.Parameters.Add("@Aflag", SqlDbType.VarChar).Value = Aflag;
                sqlComm.Parameters.Add("@CreatedBy", SqlDbType.VarChar).Value = Createdby;
                sqlComm.Parameters.Add("@Category", SqlDbType.VarChar).Value = Category;
                sqlComm.Parameters.Add("@PhoneOther", SqlDbType.VarChar).Value = Phone;
                sqlComm.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolName;
                sqlComm.Parameters.Add("@LastPercentage", SqlDbType.VarChar).Value = LastPercentage;
                sqlComm.Parameters.Add("@LastGrade", SqlDbType.VarChar).Value = LastGrade;
                sqlComm.Parameters.Add("@ClassStudying", SqlDbType.VarChar).Value = ClassStudying;
                sqlComm.Parameters.Add("@ImageFilePath", SqlDbType.VarChar).Value = ImageFilePath;
                sqlComm.Parameters.Add("@ParentSalutation", SqlDbType.VarChar).Value = ParentSalutation;
                sqlComm.Parameters.Add("@EduSession", SqlDbType.VarChar).Value = EduSession;
                sqlComm.Parameters.Add("@IPAddress", SqlDbType.VarChar).Value = IPAddress;
                sqlComm.Parameters.Add("@ALMSCreatedBy", SqlDbType.VarChar).Value = Createdby;
                sqlComm.Parameters.Add("@Stream", SqlDbType.VarChar).Value = "1";
                sqlComm.Parameters.Add("@CourseHeadTypeID", SqlDbType.VarChar).Value = System.Convert.ToString(3);
                // The course type parameter receives StrmCsrsMasterId, which
                // CreatePSIDAppIdByPassLMS computed from the course.
                sqlComm.Parameters.Add("@CourseTypeID", SqlDbType.VarChar).Value = System.Convert.ToString(StrmCsrsMasterId);
                sqlComm.Parameters.Add("@Center", SqlDbType.VarChar).Value = Center1;
                sqlComm.Parameters.Add("@InquiryType", SqlDbType.VarChar).Value = Inquiry_Type;
                sqlComm.Parameters.Add("@InquiryDate", SqlDbType.DateTime).Value = InquiryDate;
                sqlComm.Parameters.Add("@InquiryStatus", SqlDbType.VarChar).Value = InquiryStatus1;
                sqlComm.Parameters.Add("@ACSTScholarshipPercentage", SqlDbType.VarChar).Value = ConcPercentageOffered;
                sqlComm.Parameters.Add("@ConcPercentageOffered", SqlDbType.VarChar).Value = ConcPercentageOffered;
                sqlComm.Parameters.Add("@MKTPerson", SqlDbType.VarChar).Value = MKTPerson;
                sqlComm.Parameters.Add("@RegDone", SqlDbType.VarChar).Value = RegDone;
                sqlComm.Parameters.Add("@Remarks", SqlDbType.VarChar).Value = FollowupRemarks;
                sqlComm.Parameters.Add("@FollowUpDate", SqlDbType.DateTime).Value = FollowUpDate;
                sqlComm.Parameters.Add("@UtmSource", SqlDbType.VarChar).Value = "";
                sqlComm.Parameters.Add("@Term", SqlDbType.VarChar).Value = Term;
                sqlComm.Parameters.Add("@CourseId", SqlDbType.VarChar).Value = Courseid;
                // Output sizes cap what the procedure can return: 12 characters each for USID and
                // SDID, 3 for the campus and 250 for the message.
                SqlParameter paramUSID = new SqlParameter("@USID", SqlDbType.VarChar, 12);
                paramUSID.Direction = ParameterDirection.Output; sqlComm.Parameters.Add(paramUSID);
                SqlParameter paramSDID = new SqlParameter("@SDID", SqlDbType.VarChar, 12);
                paramSDID.Direction = ParameterDirection.Output; sqlComm.Parameters.Add(paramSDID);
                SqlParameter paramCampusID = new SqlParameter("@CampusID", SqlDbType.VarChar, 3);
                paramCampusID.Direction = ParameterDirection.Output; sqlComm.Parameters.Add(paramCampusID);
                SqlParameter paramreturn = new SqlParameter("@Return_Message", SqlDbType.VarChar, 250);
                paramreturn.Direction = ParameterDirection.Output; sqlComm.Parameters.Add(paramreturn);

                sqlComm.ExecuteNonQuery();
                sqlComm.Connection.Close();
                string Status = "success";
                res = paramreturn.Value.ToString();
                // Outputs are read only after ExecuteNonQuery finishes; a DBNull output becomes an
                // empty string through ToString.
                USID = paramUSID.Value.ToString();
                SDID = paramSDID.Value.ToString();
                }
                finally
                {
                    if (con.State == ConnectionState.Open)
                    {
                        con.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                // The message is appended to whatever res held, which is empty unless the failure
                // came after the outputs were read.
                res += ex.Message;
            }
            return res;
        }
        /// <summary>
        /// Returns the smallest item_type value after sorting, or "" for an empty table. Setting
        /// DefaultView.Sort also leaves the caller's table view sorted. For example, rows "B" and
        /// "A" give "A", and text values sort as text, so "10" comes before "9".
        /// </summary>
        public string GetFirstItemType(System.Data.DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                dt.DefaultView.Sort = "item_type asc";
                System.Data.DataTable dtSorted = dt.DefaultView.ToTable();

                return dtSorted.Rows[0]["item_type"].ToString();
            }

            else return "";

        }
        /// <summary>
        /// Calls the Oracle procedure PS_AES_INST_KEL with course, term and business unit, and
        /// returns the ref-cursor rows as a DataTable. Any failure returns an empty table and is
        /// not logged.
        /// </summary>
        public DataTable GetInstallmentDataANTHE(string CourseId, string TermId, string BU)
        {
            DataSet ds = new DataSet();
            DataTable data = new DataTable();
            string status = "Failed";
            try
            {
                OracleDataAdapter da = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    sqlQryText = "PS_AES_INST_KEL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // OracleCommand binds parameters by position by default, so they are added in
                    // the procedure's order, with the output cursor last.
                    OracleParameter CrseId_param = new OracleParameter("Crseid", OracleDbType.Varchar2, 20, CourseId, ParameterDirection.Input);
                    OracleParameter Term_param = new OracleParameter("Term", OracleDbType.Varchar2, 20, TermId, ParameterDirection.Input);
                    OracleParameter BU_param = new OracleParameter("BUSINESSUNIT", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter result_param = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

      
                    cmd.Parameters.Add(CrseId_param);
                    cmd.Parameters.Add(Term_param);
                    cmd.Parameters.Add(BU_param);
                    cmd.Parameters.Add(result_param);

                    da = new OracleDataAdapter(cmd);
                    da.Fill(ds);
                    // The cursor fills the first table of the DataSet.
                    data = ds.Tables[0];
                    status = "Success";
                }

            }
            catch (Exception exc)
            {
                status = "Failed: " + exc.Message.ToString();

            }
            return data;
        }
        /// <summary>
        /// Returns the SKU for a stream, class and course. There is no exception handling, so
        /// database errors and a null scalar reach the caller.
        /// </summary>
        public string GetTBSku(string stream,string classstudying,string Course)
        {
            sqlQryText = "[SF].[USP_Get_Anthe_TB_SKU]'" + EscapeSql(stream) + "','" + EscapeSql(classstudying) + "','"+EscapeSql(Course)+"'";
            var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                    ConnectionCommandExecutionType.Get.Scalar);
            return result.ToString();
        }
        /// <summary>
        /// Builds the user list from SP_CreateUserTrybytedb rows. UserName and FirstName both come
        /// from FirstName, and Groups and ClassCourse both come from ClassCourse. A failure, such
        /// as a missing column, returns the rows read so far, or an empty list if it failed at
        /// once.
        /// </summary>
        public List<CreateTrybyteUserModel> GetUserCreationData()
        {
            List<CreateTrybyteUserModel> listCreatetraybyte = new List<CreateTrybyteUserModel>();
            
            try
            {
                sqlQryText = "SP_CreateUserTrybytedb";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.DataTable);
                DataTable dt = (DataTable)result;
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            CreateTrybyteUserModel objCreateUserTrybyte = new CreateTrybyteUserModel();
                            DataRow dataRow = dt.Rows[i];
                            objCreateUserTrybyte.UserName = dt.Rows[i]["FirstName"].ToString();
                            objCreateUserTrybyte.Groups = dt.Rows[i]["ClassCourse"].ToString();
                            objCreateUserTrybyte.Email = dt.Rows[i]["Email"].ToString();
                            objCreateUserTrybyte.Mobile = dt.Rows[i]["Phone"].ToString();
                            objCreateUserTrybyte.Password = dt.Rows[i]["Password"].ToString();
                            objCreateUserTrybyte.Stream = dt.Rows[i]["Stream"].ToString();
                            objCreateUserTrybyte.FirstName = dt.Rows[i]["FirstName"].ToString();
                            objCreateUserTrybyte.LastName = dt.Rows[i]["LastName"].ToString();
                            objCreateUserTrybyte.TBSKU = dt.Rows[i]["TBSKU"].ToString();
                            objCreateUserTrybyte.ClassCourse = dt.Rows[i]["ClassCourse"].ToString();
                            objCreateUserTrybyte.PSID = dt.Rows[i]["PSID"].ToString();
                            objCreateUserTrybyte.Campus = dt.Rows[i]["Campus"].ToString();
                            listCreatetraybyte.Add(objCreateUserTrybyte);
                        }
                    }
                }

                return listCreatetraybyte;
            }
            catch (Exception exc)
            {
                return listCreatetraybyte;
            }
        }


        /// <summary>
        /// Same pattern for deactivation rows: user name, PSID and SKU for each row. A failure
        /// returns the rows read so far.
        /// </summary>
        public List<DeactivateTrybyteUserModel> GetUserDeactivateData()
        {
            List<DeactivateTrybyteUserModel> listDeactivatetraybyte = new List<DeactivateTrybyteUserModel>();

            try
            {
                sqlQryText = "[dbo].[SP_AntheDPTDeactivate]";
                Object result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text,
                        ConnectionCommandExecutionType.Get.DataTable);
                DataTable dt = (DataTable)result;
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            DeactivateTrybyteUserModel objDeactivateUserTrybyte = new DeactivateTrybyteUserModel();
                            DataRow dataRow = dt.Rows[i];
                            objDeactivateUserTrybyte.UserName = dt.Rows[i]["UserName"].ToString();
                            objDeactivateUserTrybyte.PSID = dt.Rows[i]["PSID"].ToString();
                            objDeactivateUserTrybyte.SKU = dt.Rows[i]["SKU"].ToString();
                            listDeactivatetraybyte.Add(objDeactivateUserTrybyte);
                        }
                    }
                }

                return listDeactivatetraybyte;
            }
            catch (Exception exc)
            {
                return listDeactivatetraybyte;
            }
        }
        /// <summary>
        /// Reads concession categories from a SQL Server procedure on the AESLFMSDBNEW connection,
        /// passing PSID, business unit, career, group and term by position; returns an empty table
        /// on failure.
        /// </summary>
        public DataTable ConcessionCategory(string PSID, string BU, string Acad_Career, string acad_group, string term, string category,string category_cd)
        {
            DataTable ds = new DataTable();
            try
            {
                string inputs = "[IxriDor].[Sp_ConcessionCategorySF]'" + EscapeSql(PSID) + "','" + EscapeSql(BU) + "','" + EscapeSql(Acad_Career) + "','" + EscapeSql(acad_group) + "','" + EscapeSql(term) + "'";

                Object inputresult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDBNEW).executeSql(inputs, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                ds = (DataTable)inputresult;
                return ds;
            }
            catch (Exception exc)
            {
                return ds;
            }
        }
        /// <summary>
        /// Oracle version of the concession lookup. Its seven inputs are bound by position, so the
        /// add order (PSID, career, BU, group, term, category, category code) must follow the
        /// procedure. Failures are logged with the procedure name, and an API log entry with the
        /// final status is written on every call.
        /// </summary>
        public DataTable ConcessionCategoryERP(string PSID,string BU,string Acad_Career,string acad_group,string term,string category, string category_cd)
        {
            DataSet ds = new DataSet();
            DataTable data = new DataTable();
            string status = "Failed";
            try
            {
                OracleDataAdapter da = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    sqlQryText = "PS_AES_CONCESSIONCATEGORYSF";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    OracleParameter PSIDid_param = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter Acad_Career_param = new OracleParameter("Acad_Career", OracleDbType.Varchar2, 20, Acad_Career, ParameterDirection.Input);
                    OracleParameter BU_param = new OracleParameter("BU", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter Acad_Group_param = new OracleParameter("Acad_Group", OracleDbType.Varchar2, 20, acad_group, ParameterDirection.Input);
                    OracleParameter Term_param = new OracleParameter("Term", OracleDbType.Varchar2, 20, term, ParameterDirection.Input);
                    OracleParameter Category_param = new OracleParameter("category", OracleDbType.Varchar2, 20, category, ParameterDirection.Input);
                    OracleParameter Category_CD_param = new OracleParameter("category_cd", OracleDbType.Varchar2, 20, category_cd, ParameterDirection.Input);
                    OracleParameter result_param = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

                    cmd.Parameters.Add(PSIDid_param);
                    cmd.Parameters.Add(Acad_Career_param);
                    cmd.Parameters.Add(BU_param);
                    cmd.Parameters.Add(Acad_Group_param);
                    cmd.Parameters.Add(Term_param);
                    cmd.Parameters.Add(Category_param);
                    cmd.Parameters.Add(Category_CD_param);
                    cmd.Parameters.Add(result_param);

                    da = new OracleDataAdapter(cmd);
                    da.Fill(ds);
                    data = ds.Tables[0];
                    status = "Success";
                }

            }
            catch (Exception exc)
            {
                status = "Failed: " + exc.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, exc, sqlQryText);
            }
            // Written after both success and failure, so the status is either "Success" or
            // "Failed: " followed by the message.
            ExLog.InsertAPILog("ConcessionCategoryFromERPNew", "SF", PSID, status, "");
            return data;
        }
        /// <summary>
        /// Reads admission approvals for a business unit and concession from
        /// PS_AES_GETADMISSIONAPPROVAL. On failure the exception is logged and an empty table is
        /// returned.
        /// </summary>
        public DataTable ApprovalFromERP(string BU,string Concesssion)
        {
            DataSet ds = new DataSet();
            DataTable data = new DataTable();
            
            string status = "Failed";
            try
            {
                OracleDataAdapter da = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    sqlQryText = "PS_AES_GETADMISSIONAPPROVAL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;


                    OracleParameter BU_param = new OracleParameter("BUSINESSUNIT", OracleDbType.Varchar2, 20, BU, ParameterDirection.Input);
                    OracleParameter CONCESSSION_param = new OracleParameter("CONCESSSION", OracleDbType.Varchar2, 20, Concesssion, ParameterDirection.Input);

                    OracleParameter result_param = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

          
                    cmd.Parameters.Add(BU_param);
                    cmd.Parameters.Add(CONCESSSION_param);
                    cmd.Parameters.Add(result_param);

                    da = new OracleDataAdapter(cmd);
                    da.Fill(ds);
                    data = ds.Tables[0];
                    status = "Success";
                }

            }
            catch (Exception exc)
            {
                status = "Failed: " + exc.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, exc, sqlQryText);
            }
            return data;
        }
        /// <summary>
        /// Returns the default center rows for a user from the AESLFMSDBNEW database, or an empty
        /// table on failure.
        /// </summary>
        public DataTable GetUserDefaultCenter(string Userid)
        {
            DataTable ds = new DataTable();
            try
            {
                string inputs = "[IxriDor].[Sp_GetUserDefaultCenter]'" + EscapeSql(Userid) + "'";

                Object inputresult = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDBNEW).executeSql(inputs, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                ds = (DataTable)inputresult;
                return ds;
            }
            catch (Exception exc)
            {
                return ds;
            }
        }
        /// <summary>
        /// Returns the first cell of the first cursor row from PS_AES_GETDOCSTATUS as the document
        /// status. An empty cursor makes Rows[0] throw, so the caller then gets "Failed: " with the
        /// exception message, the same prefix used for database errors.
        /// </summary>
        public string GetDocStatusERP(string EMPLID,string crseid,string Bu ,string year ,string Applicationid)
        {
            DataSet ds = new DataSet();
            DataTable data = new DataTable();
            string status = "Failed";
            try
            {
                OracleDataAdapter da = new OracleDataAdapter();
                using (OracleConnection con = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    sqlQryText = "PS_AES_GETDOCSTATUS";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // With positional binding, the order psid, crseid, Bu, year, APPLICATIONNO,
                    // result cursor is what reaches the procedure, whatever the local variable
                    // names.
                    OracleParameter PSID_param = new OracleParameter("psid", OracleDbType.Varchar2, 20, EMPLID, ParameterDirection.Input);
                    OracleParameter Crseid_param = new OracleParameter("crseid", OracleDbType.Varchar2, 20, crseid, ParameterDirection.Input);
                    OracleParameter Year_param = new OracleParameter("Bu", OracleDbType.Varchar2, 20, Bu, ParameterDirection.Input);
                    OracleParameter Term_param = new OracleParameter("year", OracleDbType.Varchar2, 20, year, ParameterDirection.Input);
                    OracleParameter APPID_param = new OracleParameter("APPLICATIONNO", OracleDbType.Varchar2, 20, Applicationid, ParameterDirection.Input);
                    OracleParameter result_param = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);

                    cmd.Parameters.Add(PSID_param);
                    cmd.Parameters.Add(Crseid_param);
                    cmd.Parameters.Add(Year_param);
                    cmd.Parameters.Add(Term_param);
                    cmd.Parameters.Add(APPID_param);
                    cmd.Parameters.Add(result_param);

                    da = new OracleDataAdapter(cmd);
                    da.Fill(ds);
                    data = ds.Tables[0];
                    status = data.Rows[0][0].ToString();
                }

            }
            catch (Exception exc)
            {
                status = "Failed: " + exc.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, exc, sqlQryText);
            }
            return status;
        }
        
        /// <summary>
        /// Maps a payment vendor to an ERP payment source through Sp_GetERPPaymentSource; returns
        /// an empty string on failure or when the scalar is null.
        /// </summary>
        public string GetERPPaymentSource(string payment_vendor)
        {
            string res = "";
            try
            {
                sqlQryText = "[IxriDor].[Sp_GetERPPaymentSource] '" + EscapeSql(payment_vendor) + "'";
                var result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                res = result.ToString();
            }
            catch (Exception exc)
            {
                res = "";
            }
            return res;
        }
    }
    

}
