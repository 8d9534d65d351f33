/*
 * Sends exam result records kept in the database to LSQ as activities and reads back how many
 * result activities exist for a test. PushResultToER is the entry point: it loads rows for a test
 * record id and roll number, and each row carries an OP value. INSERT rows become a new activity
 * linked to a lead and an opportunity found in the database or, failing that, by an LSQ advanced
 * search. UPDATE rows rewrite an existing activity by its id. The static _dr logger and util HTTP
 * helper are shared by every instance, and each push outcome is stored through _edr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ServiceStack.Redis;
using System.IO;
using System.Configuration;
using Newtonsoft.Json;
using System.Text;
using System.Data;
using System.Web.Hosting;
using IxriDor.ViewModel.LeadSquared;
using System.Web.Configuration;
using IxriDor.DataRepository.Pririro;
using IxriDor.DataRepository.LeadSquared;
using static IxriDor.ViewModel.LeadSquared.LSQViewModel;
using IxriDor.DataRepository.ExternalResult;
using System.Dynamic;
using System.Security.Cryptography;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;

namespace IxriDor.BussinessObject.LeadSquared
{
    public class LSQ
    {
        /// <summary>
        /// Static, so one log repository serves every LSQ instance; it writes both API call logs
        /// (InsertLSQApiLogs) and exception logs (SaveExLog) for all methods here.
        /// </summary>
        public static LSQDr _dr = new LSQDr();
        public ErpData _sa;

        public readonly DorveFenDR _trdr = null;
        public readonly PririroDR _kltdr = null;
        public ExternalResultDr _edr = null;

        /// <summary>
        /// Static helper that performs the actual HTTP calls (post, update, advanced search) and
        /// returns the raw response body as a string that the callers deserialize.
        /// </summary>
        public static LSQUtil util = new LSQUtil();
        public LSQ()
        {
            _trdr = new DorveFenDR();
            _sa = new ErpData();
            _kltdr = new PririroDR();
            _edr = new ExternalResultDr();
        }


        #region ResultAPI

        /// <summary>
        /// Returns a status string from HttpCodeResponse: code 1 when every row was handled, code 4
        /// with the exception message when anything threw. If TestRecId is empty nothing is fetched
        /// and the method returns an empty string, not a status.
        /// </summary>
        public string PushResultToER(string requestJson)
        {
            string status = string.Empty;
            string message = string.Empty;

            string finalstatus = string.Empty;
            string rollnumber = string.Empty;
            string testrecid = string.Empty;
            string OP = string.Empty;
            try
            {
                // Logged before parsing so that even a request whose JSON cannot be deserialized
                // leaves an "Initial-Log" entry with the raw text.
                _dr.InsertLSQApiLogs("PushResultToER", "LMS", requestJson, "", "Initial-Log");

                // A literal "null" body yields a null model and the next line throws; that lands
                // in the catch below and is reported as code 4.
                PushResultAPIRequestModel PushResultAPIRequest = JsonConvert.DeserializeObject<PushResultAPIRequestModel>(requestJson);

                rollnumber = PushResultAPIRequest.RollNumber;
                testrecid = PushResultAPIRequest.TestRecId;

                // Get Data from DataBase
                if (!string.IsNullOrEmpty(testrecid))
                {
                    // RollNumber may be empty here; it is passed through as is to the database
                    // query together with the test record id.
                    List<LMSResultModelWithOp> LMSResultDataWithOpList = GetResultDataFromDataBase(testrecid,rollnumber);

                    // Rows are pushed one by one in table order. LMSResultToLSQSwitch rethrows its
                    // exceptions, so a failure on one row stops the loop, later rows are not sent,
                    // and the whole call reports code 4.
                    foreach (LMSResultModelWithOp LMSResultObjWithOp in LMSResultDataWithOpList)
                    {
                        LMSResultModel LMSResultObj = LMSResultObjWithOp.LMSResult;
                        OP = LMSResultObjWithOp.Op;
                        LMSResultToLSQSwitch(OP, LMSResultObj, LMSResultObjWithOp.ResultActivityId);
                    }

                    // Reached also when the table had no rows, so "Request Completed" does not
                    // mean any activity was sent.
                    finalstatus = HttpCodeResponse.GetStatusbyComStatus(1, "Request Completed");
                }
                

            }
            catch (Exception ex)
            {
                _dr.InsertLSQApiLogs("PushResultToER", "LMS", requestJson, ex.ToString(), "Failed");
                finalstatus = finalstatus = HttpCodeResponse.GetStatusbyComStatus(4, ex.Message);
            }

            return finalstatus;
        }

        /// <summary>
        /// Dispatches one row by its OP value. The comparison is exact and case-sensitive: only
        /// "INSERT" and "UPDATE" act, and any other value, including an empty string, does nothing.
        /// A null op throws, which is logged and rethrown.
        /// </summary>
        private void LMSResultToLSQSwitch(string op, LMSResultModel resultData, string resultActivityId)
        {
            try
            {
                string result;
                if (op.Equals("INSERT"))
                {
                    // The database list must hold exactly two entries, ER id first and lead id
                    // second; any other count falls back to the advanced search.
                    List<string> ERIDandLeadId = _edr.GetERAndProspectIdFromDB(resultData.AESL_RollNo__c);

                    if (ERIDandLeadId.Count == 2)
                    {
                        string ERId = ERIDandLeadId[0];
                        string LeadId = ERIDandLeadId[1];
                        result = PushResultToLSQ(LeadId, ERId, resultData);
                    }
                    else
                    {
                        // The advanced search returns the opposite order, lead id first and ER id
                        // second, which is why the indexes here are swapped relative to the
                        // database branch.
                        List<string> ERIDandLeadIdAdvancedSearch = GetERActivityIDFromAdvancedSearch(resultData.AESL_RollNo__c);
                        string LeadId = ERIDandLeadIdAdvancedSearch[0];
                        string ERId = ERIDandLeadIdAdvancedSearch[1];
                        // When the search finds no match both values are empty, so the row is
                        // skipped without a push or a log entry.
                        if (!string.IsNullOrEmpty(ERId) && !string.IsNullOrEmpty(LeadId))
                        {
                            result = PushResultToLSQ(LeadId, ERId, resultData);
                        }
                    }
                }
                else if (op.Equals("UPDATE"))
                {
                    // An UPDATE row needs the id of the activity created earlier; with an empty id
                    // the row is skipped silently.
                    if (!string.IsNullOrEmpty(resultActivityId))
                    {
                        result = UpdateResultDataInLSQ(resultActivityId, resultData);
                    }
                }
            }
            catch (Exception ex)
            {
                // The log parameter takes the form "op;activityId;resultJson", so the failing row
                // can be identified. The exception is then rethrown to stop PushResultToER's loop.
                StringBuilder param = new StringBuilder();
                param.Append(op);
                param.Append(";");
                param.Append(resultActivityId);
                param.Append(";");
                param.Append(JsonConvert.SerializeObject(resultData));

                _dr.InsertLSQApiLogs("LMSResultToLSQSwitch", "LMS", param.ToString(), ex.ToString(), "Failed");
                throw ex;
            }
        }

        /// <summary>
        /// Creates a new activity on LSQ linked to the lead (RelatedProspectId) and the opportunity
        /// (RelatedOpportunityId). It returns the raw API response, an empty string when leadId is
        /// empty (nothing is sent), or a fixed error message when an exception is caught.
        /// </summary>
        public string PushResultToLSQ(string leadId, string erId, LMSResultModel resultData)
        {
            string apiRequestStr = string.Empty;
            // Builds "leadId;erId;resultJson", used as the parameter text for both the success log
            // and the exception log.
            StringBuilder param = new StringBuilder();
            param.Append(leadId);
            param.Append(";");
            param.Append(erId);
            param.Append(";");
            param.Append(JsonConvert.SerializeObject(resultData));

            LSQOppActivityModelMain LSQActivityMain = new LSQOppActivityModelMain();
            LSQActivityAttributeModel activityAttribute = new LSQActivityAttributeModel();

            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(leadId))
                {
                    LSQActivityMain.RelatedProspectId = leadId;
                    LSQActivityMain.RelatedOpportunityId = erId;
                    LSQActivityMain.Fields = CreateRequestForResultActivity(resultData);
                    // The LSPushResultActivityCode app setting must be present and parse as an
                    // int. If it is missing or not numeric, an exception is thrown and the method
                    // returns the generic error text.
                    LSQActivityMain.ActivityEvent = int.Parse(ConfigurationManager.AppSettings["LSPushResultActivityCode"].ToString());

                    apiRequestStr = JsonConvert.SerializeObject(LSQActivityMain);
                    result = util.PostActivityToOpportunity(apiRequestStr);
                    // The inner try only guards the response handling. A body that is not valid
                    // JSON, or that has a null Status or Message, is ignored, and the call is
                    // still logged as "Success" below with the raw response.
                    try
                    {
                        var OpportunityActivityResponse = JsonConvert.DeserializeObject<OpportunityActivityResponseModel>(result);
                        if(OpportunityActivityResponse.Status.Equals("Success"))
                        {
                            // On success the new activity id from the response is stored against
                            // the test record id and roll number. The final false marks this as an
                            // insert, not an update.
                            _edr.InsertLSQResultPushData(resultData.AESL_TestRecId__c, resultData.AESL_RollNo__c, OpportunityActivityResponse.Message.Id, OpportunityActivityResponse.Status, false);
                        }
                        else if(OpportunityActivityResponse.Status.Equals("Error"))
                        {
                            // An "Error" status is stored with an empty activity id, so a later
                            // lookup will find no activity to update for this row. Statuses other
                            // than "Success" and "Error" store nothing.
                            _edr.InsertLSQResultPushData(resultData.AESL_TestRecId__c, resultData.AESL_RollNo__c, "", OpportunityActivityResponse.Status, false);
                        }
                    }
                    catch(Exception exx)
                    {
                        
                    }
                    
                    // The "Success" label here means the HTTP call returned, not that LSQ accepted
                    // the activity; the stored response body tells which.
                    _dr.InsertLSQApiLogs("PushResultToLSQ", "LMS", param.ToString(), result, "Success");
                }
            }
            catch (Exception ex)
            {
                result = "Some error occurred. Please check exception logs.";
                _dr.SaveExLog(param.ToString(), "PushResultToLSQ", ex.ToString(), ""); 
            }
            return result;
        }

        /// <summary>
        /// Rewrites the fields of an existing LSQ activity identified by resultActivityId, using
        /// the same field list and activity code as the insert path. The return rules match
        /// PushResultToLSQ: raw response, empty string for an empty id, or the generic error
        /// message.
        /// </summary>
        public string UpdateResultDataInLSQ(string resultActivityId, LMSResultModel resultData)
        {
            string apiRequestStr = string.Empty;
            StringBuilder param = new StringBuilder();
            param.Append(resultActivityId);
            param.Append(";");
            param.Append(JsonConvert.SerializeObject(resultData));
            LSQUpdateActivityModelMain LSQActivityMain = new LSQUpdateActivityModelMain();
            LSQActivityAttributeModel activityAttribute = new LSQActivityAttributeModel();

            string result = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(resultActivityId))
                {
                    LSQActivityMain.ProspectActivityId = resultActivityId;
                    LSQActivityMain.Fields = CreateRequestForResultActivity(resultData);
                    // This uses the same LSPushResultActivityCode setting as the insert path. An
                    // unparsable value ends in the catch and the generic error message.
                    LSQActivityMain.ActivityEvent = int.Parse(ConfigurationManager.AppSettings["LSPushResultActivityCode"].ToString());

                    apiRequestStr = JsonConvert.SerializeObject(LSQActivityMain);
                    result = util.UpdateLSQActivity(apiRequestStr);
                    try
                    {
                        var OpportunityActivityResponse = JsonConvert.DeserializeObject<OpportunityActivityResponseModel>(result);
                        if (OpportunityActivityResponse.Status.Equals("Success"))
                        {
                            // The final flag is true here, marking the stored outcome as an
                            // update. The Error branch below passes false, the same value the
                            // insert path uses.
                            _edr.InsertLSQResultPushData(resultData.AESL_TestRecId__c, resultData.AESL_RollNo__c, OpportunityActivityResponse.Message.Id, OpportunityActivityResponse.Status, true);
                        }
                        else if (OpportunityActivityResponse.Status.Equals("Error"))
                        {
                            _edr.InsertLSQResultPushData(resultData.AESL_TestRecId__c, resultData.AESL_RollNo__c, "", OpportunityActivityResponse.Status, false);
                        }
                    }
                    catch (Exception exx)
                    {

                    }

                    _dr.InsertLSQApiLogs("UpdateResultDataInLSQ", "LMS", param.ToString(), result, "Success");
                }
            }
            catch (Exception ex)
            {
                result = "Some error occurred. Please check exception logs.";
                _dr.SaveExLog(param.ToString(), "UpdateResultDataInLSQ", ex.ToString(), "");
            }
            return result;
        }

        /// <summary>
        /// Maps a result model onto LSQ schema names, giving 20 top-level entries: 19 flat fields
        /// and one parent field. mx_Custom_28 carries the TestRecId, and GetResultCountFromLSQ
        /// searches on that same schema name, so the two must stay aligned.
        /// </summary>
        private List<LSQFieldsBase> CreateRequestForResultActivity(LMSResultModel lmsResult)
        {
            List<LSQFieldsBase> fields = new List<LSQFieldsBase>();
            try
            {
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_7", Value = lmsResult.AESL_CenterCode__c });  // Center Code
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_8", Value = lmsResult.AESL_RollNo__c }); // Roll No
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_9", Value = lmsResult.AESL_Stream_Class__c }); // Stream Class

                // mx_Custom_12 is sent as a parent entry with an empty Value whose nested Fields
                // hold five child values. That is why the list is typed as the LSQFieldsBase base
                // class, not the flat attribute model.
                fields.Add(new LSQActivityParentChildAttribute
                {
                    SchemaName = "mx_Custom_12",
                    Value = "",
                    Fields = new List<LSQActivityAttributeModel>
                    {
                        new LSQActivityAttributeModel{SchemaName = "mx_CustomObject_2",Value = lmsResult.AESL_CentreName__c},
                        new LSQActivityAttributeModel{SchemaName = "mx_CustomObject_3",Value = lmsResult.AESL_Name__c},
                        new LSQActivityAttributeModel{SchemaName = "mx_CustomObject_4",Value = lmsResult.GFName__c},
                        new LSQActivityAttributeModel{SchemaName = "mx_CustomObject_1",Value = lmsResult.AESL_DisplayRemarks__c},
                        new LSQActivityAttributeModel{SchemaName = "mx_CustomObject_5",Value = lmsResult.AESL_TuitionFee__c}
                    }
                });


                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_14", Value = lmsResult.AESL_RegFee__c }); // RegFee
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_15", Value = lmsResult.AESL_AdmFee__c }); // AdmFee
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_16", Value = lmsResult.AESL_Technology_Examination_Fee__c });  // TechExamFee

                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_17", Value = lmsResult.AESL_CashAward_Classroom_Course_Type_E__c });  // CashAwardClassroomTypeE
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_18", Value = lmsResult.AESL_CashAward_Digital_Course_Type_F__c }); // DigitalCoursetypeF
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_19", Value = lmsResult.AESL_DOB__c }); // DOB
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_20", Value = lmsResult.AESL_Date_of_Exam__c }); // DateOfExam
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_21", Value = lmsResult.AESL_PSID__c }); // PSID
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_22", Value = lmsResult.AESL_Class__c }); // Class
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_23", Value = lmsResult.AESL_Eligible_Scholarship__c }); // EligibleScholarship
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_24", Value = lmsResult.AESL_Percentage__c });  // Percentage
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_26", Value = lmsResult.Type__c }); // Type
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_27", Value = lmsResult.AESL_ClassOpted__c }); // ClassOpted
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_28", Value = lmsResult.AESL_TestRecId__c }); // TestRecId
                fields.Add(new LSQActivityAttributeModel { SchemaName = "mx_Custom_29", Value = lmsResult.AESL_StreamRank__c });  // StreamRank

            }
            catch (Exception exxx) {
                StringBuilder param = new StringBuilder();
                param.Append(JsonConvert.SerializeObject(lmsResult));
                _dr.SaveExLog(param.ToString(), "CreateRequestForResultActivity", exxx.ToString(), "");
            }
            return fields;
        }
        #endregion

        #region Lead
        public string PostLeadToLSQ(string leadData)
        {
            return "";
        }
        #endregion


        public string TestLSQModel()
        {
            List<string> ERandLeadId = GetERActivityIDFromAdvancedSearch("548639250050");


            return "";
        }



        /// <summary>
        /// Looks up the lead id and ER activity id for a roll number through LSQ's advanced search.
        /// It returns a two-item list in the order [leadId, erActivityId]. No match, null ids and
        /// any exception all yield empty strings, never null or a shorter list.
        /// </summary>
        public List<string> GetERActivityIDFromAdvancedSearch(string RollNumber)
        {
            StringBuilder param = new StringBuilder();
            param.Append(RollNumber);
            param.Append(";");

            string eRectivityId = "";
            string leadId = "";

            try
            {
                // Note that this uses a different setting from the result push: LSERActivityCode
                // identifies the ER activity type being searched for. It must parse as an int, or
                // the catch returns two empty strings.
                int ERActivityCode = int.Parse(WebConfigurationManager.AppSettings["LSERActivityCode"].ToString());
                AdvancedSearchRequest AdvanceSearch = new AdvancedSearchRequest();
                AdvanceSearch.ActivityEvent = ERActivityCode;
                // The search condition is embedded as a JSON string inside the outer request, so
                // it is serialized twice: once here and once when the whole request is serialized
                // below.
                AdvanceSearch.AdvancedSearch = JsonConvert.SerializeObject(CreateAdvancedSearchCondition(RollNumber, ERActivityCode.ToString()));
                AdvanceSearch.Columns = new AdvancedSearchColumns();
                AdvanceSearch.Paging = new AdvancedSearchPaging();
                AdvanceSearch.Sorting = new AdvancedSearchSorting();

                var AdvancedSearchReq = JsonConvert.SerializeObject(AdvanceSearch);

                var AdvancedSearchResult = util.CallLSQAdvancedSearch(AdvancedSearchReq);
                // The condition and the raw response are appended only after the call returns. If
                // the HTTP call itself throws, the exception log holds just "roll;".
                param.Append(AdvanceSearch.AdvancedSearch);
                param.Append(";");
                param.Append(AdvancedSearchResult);
                param.Append(";");
                
                ERAdvancedSearchResult ERResult = JsonConvert.DeserializeObject<ERAdvancedSearchResult>(AdvancedSearchResult);
                // Only the first match is used. When several ER activities share the roll number,
                // the one LSQ returns first wins, subject to the default paging and sorting
                // objects sent above.
                if (ERResult.List.Count > 0)
                {
                    leadId = ERResult.List[0].RelatedProspectId == null ? "" : ERResult.List[0].RelatedProspectId;
                    eRectivityId = ERResult.List[0].ProspectActivityId == null ? "" : ERResult.List[0].ProspectActivityId;
                }
                List<string> ERandLeadId = new List<string>() { leadId, eRectivityId };
                return ERandLeadId;
            }
            catch (Exception ex)
            {
                _dr.SaveExLog(param.ToString(), "GetERActivityIDFromAdvancedSearch", ex.ToString(), "");
                return new List<string>() { "", "" };
            }
        }

        /// <summary>
        /// Builds the filter for an ER activity with a given roll number. It has two condition
        /// groups joined by GrpConOp "And". The first matches only the activity event code. The
        /// second repeats the event code, adds equality on the compound field
        /// "mx_Custom_5~mx_CustomObject_24" against the roll number, and spans all activity time.
        /// </summary>
        public AdvancedSearchObject CreateAdvancedSearchCondition(string rollnumber, string activity_code)
        {
            AdvancedSearchObject ad = new AdvancedSearchObject();
            try
            {
                ad.GrpConOp = "And";
                ad.Conditions = new List<AdvancedSearchCondition>();

                AdvancedSearchCondition AdvanceSearchCondition0 = new AdvancedSearchCondition();


                AdvanceSearchCondition0.Type = "Activity";
                AdvanceSearchCondition0.ConOp = "and";
                AdvanceSearchCondition0.RowCondition = new List<AdvancedSubRowSearchObject>();
                AdvancedSubRowSearchObject subRowObject = new AdvancedSubRowSearchObject
                {
                    SubConOp = "And",
                    LSO = "ActivityEvent",
                    LSO_Type = "PAEvent",
                    Operator = "eq",
                    RSO = activity_code
                };
                AdvanceSearchCondition0.RowCondition.Add(subRowObject);
                ad.Conditions.Add(AdvanceSearchCondition0);


                AdvancedSearchCondition AdvanceSearchCondition = new AdvancedSearchCondition();


                AdvanceSearchCondition.Type = "Activity";
                // The second group's ConOp is "or" while the first's is "and"; these strings go to
                // LSQ exactly as written, so changing either changes how LSQ combines the groups.
                AdvanceSearchCondition.ConOp = "or";
                AdvanceSearchCondition.RowCondition = new List<AdvancedSubRowSearchObject>();
                AdvancedSubRowSearchObject subRowObject2 = new AdvancedSubRowSearchObject
                {
                    SubConOp = "And",
                    LSO = "ActivityEvent",
                    LSO_Type = "PAEvent",
                    Operator = "eq",
                    RSO = activity_code
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject2);
                // The V2 row adds RSO_IsMailMerged = false and is added to a list of
                // AdvancedSubRowSearchObject, so it must be assignable to that base type for this
                // to compile.
                AdvancedSubRowSearchObjectV2 subRowObject3 = new AdvancedSubRowSearchObjectV2
                {
                    SubConOp = "And",
                    LSO = "mx_Custom_5~mx_CustomObject_24",
                    LSO_Type = "String",
                    Operator = "eq",
                    RSO = rollnumber,
                    RSO_IsMailMerged = false
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject3);
                AdvancedSubRowSearchObject subRowObject4 = new AdvancedSubRowSearchObject
                {
                    SubConOp = "And",
                    LSO = "ActivityTime",
                    LSO_Type = "DateTime",
                    Operator = "eq",
                    RSO = "opt-all-time"
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject4);
                ad.Conditions.Add(AdvanceSearchCondition);
            }
            catch(Exception exx)
            {
                // On failure the partly built object is still returned. The log records
                // placeholder text instead of an empty roll number or activity code so that the
                // cause is readable.
                StringBuilder param = new StringBuilder();
                param.Append(string.IsNullOrEmpty(rollnumber) ? "Roll Number is null or empty" : rollnumber);
                param.Append(";");
                param.Append(string.IsNullOrEmpty(activity_code) ? "Activity Code is null or empty" : activity_code);
                _dr.SaveExLog(param.ToString(), "CreateAdvancedSearchCondition", exx.ToString(), "");
            }
            
            return ad;
        }

        /// <summary>
        /// Turns each database row into a result model paired with its OP and ResultActivityId.
        /// Every named column must exist in the DataTable, otherwise the indexer throws; that error
        /// is logged with "testrecid;rollnumber" and rethrown, so PushResultToER reports code 4.
        /// </summary>
        private List<LMSResultModelWithOp> GetResultDataFromDataBase(string testrecid, string rollnumber)
        {
            List<LMSResultModelWithOp> LMSResultDataWithOpList = new List<LMSResultModelWithOp>();

            try
            {
                DataTable result = _edr.FetchResultDataFromDB(testrecid, rollnumber);
                if(result.Rows.Count > 0)
                {
                    foreach(DataRow dr in result.Rows)
                    {
                        LMSResultModelWithOp LMSResultWithOp = new LMSResultModelWithOp();

                        LMSResultModel LMSResult = new LMSResultModel();
                        // A DBNull cell converts to an empty string through ToString, so missing
                        // values reach LSQ as empty field values.
                        LMSResult.AESL_AdmFee__c = dr["AESL_AdmFee__c"] == null ? "" : dr["AESL_AdmFee__c"].ToString();
                        LMSResult.AESL_CashAward_Classroom_Course_Type_E__c = dr["AESL_CashAward_Classroom_Course_Type_E__c"] == null ? "" : dr["AESL_CashAward_Classroom_Course_Type_E__c"].ToString();
                        LMSResult.AESL_CashAward_Digital_Course_Type_F__c = dr["AESL_CashAward_Digital_Course_Type_F__c"] == null ? "" : dr["AESL_CashAward_Digital_Course_Type_F__c"].ToString();
                        LMSResult.AESL_CenterCode__c = dr["AESL_CenterCode__c"] == null ? "" : dr["AESL_CenterCode__c"].ToString();
                        LMSResult.AESL_CentreName__c = dr["AESL_CentreName__c"] == null ? "" : dr["AESL_CentreName__c"].ToString();
                        LMSResult.AESL_Class__c = dr["AESL_Class__c"] == null ? "" : dr["AESL_Class__c"].ToString();
                        LMSResult.AESL_ClassOpted__c = dr["AESL_ClassOpted__c"] == null ? "" : dr["AESL_ClassOpted__c"].ToString();
                        LMSResult.AESL_Date_of_Exam__c = dr["AESL_Date_of_Exam__c"] == null ? "" : dr["AESL_Date_of_Exam__c"].ToString();
                        LMSResult.AESL_DisplayRemarks__c = dr["AESL_DisplayRemarks__c"] == null ? "" : dr["AESL_DisplayRemarks__c"].ToString();
                        LMSResult.AESL_DOB__c = dr["AESL_DOB__c"] == null ? "" : dr["AESL_DOB__c"].ToString();
                        LMSResult.AESL_Eligible_Scholarship__c = dr["AESL_Eligible_Scholarship__c"] == null ? "" : dr["AESL_Eligible_Scholarship__c"].ToString();
                        LMSResult.AESL_Name__c = dr["AESL_Name__c"] == null ? "" : dr["AESL_Name__c"].ToString();
                        LMSResult.AESL_Percentage__c = dr["AESL_Percentage__c"] == null ? "" : dr["AESL_Percentage__c"].ToString();
                        LMSResult.AESL_PSID__c = dr["AESL_PSID__c"] == null ? "" : dr["AESL_PSID__c"].ToString();
                        LMSResult.AESL_RegFee__c = dr["AESL_RegFee__c"] == null ? "" : dr["AESL_RegFee__c"].ToString();
                        LMSResult.AESL_RollNo__c = dr["AESL_RollNo__c"] == null ? "" : dr["AESL_RollNo__c"].ToString();
                        LMSResult.AESL_Stream_Class__c = dr["AESL_Stream_Class__c"] == null ? "" : dr["AESL_Stream_Class__c"].ToString();
                        LMSResult.AESL_StreamRank__c = dr["AESL_StreamRank__c"] == null ? "" : dr["AESL_StreamRank__c"].ToString();
                        LMSResult.AESL_Technology_Examination_Fee__c = dr["AESL_Technology_Examination_Fee__c"] == null ? "" : dr["AESL_Technology_Examination_Fee__c"].ToString();
                        LMSResult.AESL_TestRecId__c = dr["AESL_TestRecId__c"] == null ? "" : dr["AESL_TestRecId__c"].ToString();
                        LMSResult.AESL_TuitionFee__c = dr["AESL_TuitionFee__c"] == null ? "" : dr["AESL_TuitionFee__c"].ToString();
                        LMSResult.GFName__c = dr["GFName__c"] == null ? "" : dr["GFName__c"].ToString();
                        LMSResult.Type__c = dr["Type__c"] == null ? "" : dr["Type__c"].ToString();

                        // OP decides insert versus update in LMSResultToLSQSwitch, and
                        // ResultActivityId is the LSQ activity to update. Both come from the same
                        // row as the result data.
                        LMSResultWithOp.Op = dr["OP"] == null ? "" : dr["OP"].ToString();
                        LMSResultWithOp.ResultActivityId = dr["ResultActivityId"] == null ? "" : dr["ResultActivityId"].ToString();
                        LMSResultWithOp.LMSResult = LMSResult;

                        LMSResultDataWithOpList.Add(LMSResultWithOp);
                    }
                }
                return LMSResultDataWithOpList;
            }
            catch (Exception ex)
            {
                StringBuilder param = new StringBuilder();
                param.Append(testrecid);
                param.Append(";");
                param.Append(rollnumber);


                _dr.InsertLSQApiLogs("GetResultDataFromDataBase", "LMS", param.ToString(), ex.ToString(), "Failed");

                throw ex;
            }
        }

        #region Result Report
        /// <summary>
        /// Counts LSQ result activities whose mx_Custom_28 equals testRecId and returns RecordCount
        /// as a string. Any failure, including an unparsable activity code or response, is logged
        /// and an empty string is returned, which callers can tell apart from "0".
        /// </summary>
        public string GetResultCountFromLSQ(string testRecId)
        {
            string result = string.Empty;
            try
            {
                int ActivityCode = int.Parse(WebConfigurationManager.AppSettings["LSPushResultActivityCode"].ToString());
                AdvancedSearchRequest AdvanceSearch = new AdvancedSearchRequest();
                AdvanceSearch.ActivityEvent = ActivityCode;
                AdvanceSearch.AdvancedSearch = JsonConvert.SerializeObject(CreateAdvancedSearchRequestForResult(testRecId, ActivityCode.ToString()));
                // Include_CSV limits the returned columns to ProspectActivityId, since only the
                // count is read from the response.
                AdvanceSearch.Columns = new AdvancedSearchColumns { Include_CSV = "ProspectActivityId" };
                AdvanceSearch.Paging = new AdvancedSearchPaging();
                AdvanceSearch.Sorting = new AdvancedSearchSorting();

                var AdvancedSearchReq = JsonConvert.SerializeObject(AdvanceSearch);

                var AdvancedSearchResult = util.CallLSQAdvancedSearch(AdvancedSearchReq);

                ERAdvancedSearchResult ERResult = JsonConvert.DeserializeObject<ERAdvancedSearchResult>(AdvancedSearchResult);
                result = ERResult.RecordCount.ToString();

            }
            catch (Exception ex)
            { 
                _dr.SaveExLog(testRecId, "GetResultCountFromLSQ", ex.ToString(),""); 
            }
            return result;
        }

        /// <summary>
        /// Builds a single condition group: the result activity event code, mx_Custom_28 equal to
        /// the test record id (the schema name that CreateRequestForResultActivity writes TestRecId
        /// into), and an all-time range.
        /// </summary>
        private AdvancedSearchObject CreateAdvancedSearchRequestForResult(string testRecId, string activity_code)
        {
            AdvancedSearchObject ad = new AdvancedSearchObject();
            try
            {

                ad.GrpConOp = "And";
                ad.Conditions = new List<AdvancedSearchCondition>();


                AdvancedSearchCondition AdvanceSearchCondition = new AdvancedSearchCondition();


                AdvanceSearchCondition.Type = "Activity";
                AdvanceSearchCondition.ConOp = "and";
                AdvanceSearchCondition.RowCondition = new List<AdvancedSubRowSearchObject>();
                AdvancedSubRowSearchObject subRowObject = new AdvancedSubRowSearchObject
                {
                    SubConOp = "And",
                    LSO = "ActivityEvent",
                    LSO_Type = "PAEvent",
                    Operator = "eq",
                    RSO = activity_code
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject);
                AdvancedSubRowSearchObjectV2 subRowObject3 = new AdvancedSubRowSearchObjectV2
                {
                    SubConOp = "And",
                    LSO = "mx_Custom_28",
                    LSO_Type = "String",
                    Operator = "eq",
                    RSO = testRecId,
                    RSO_IsMailMerged = false
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject3);
                AdvancedSubRowSearchObject subRowObject4 = new AdvancedSubRowSearchObject
                {
                    SubConOp = "And",
                    LSO = "ActivityTime",
                    LSO_Type = "DateTime",
                    Operator = "eq",
                    RSO = "opt-all-time"
                };
                AdvanceSearchCondition.RowCondition.Add(subRowObject4);
                ad.Conditions.Add(AdvanceSearchCondition);
            }
            catch (Exception exx)
            {
                StringBuilder param = new StringBuilder();
                param.Append(string.IsNullOrEmpty(testRecId) ? "TestRecId is null or empty" : testRecId);
                param.Append(";");
                param.Append(string.IsNullOrEmpty(activity_code) ? "Activity Code is null or empty" : activity_code);

                // Logged under "CreateAdvancedSearchRequestForResults", with a trailing s unlike
                // the method name; search the exception logs for that exact text.
                _dr.SaveExLog(param.ToString(), "CreateAdvancedSearchRequestForResults", exx.ToString(), "");
            }


            return ad;
        }
        #endregion
    }
}
