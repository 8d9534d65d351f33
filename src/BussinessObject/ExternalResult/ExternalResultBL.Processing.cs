/*
 * Receives external exam results and related master data, stores them through ExternalResultDr,
 * and mostly reports failures as status strings and log rows instead of exceptions. A result
 * payload is parsed from JSON and saved raw under a fresh batch GUID. Its subject-mark and
 * difficulty lists are then turned into DataTables and bulk-saved. When the raw save reports
 * "success", a background thread runs the procedure-based processing for that TID, roll number and
 * batch. Master records come from forwarding a registration JSON array to
 * SalesForceBL.CallExamDetailsAPI and saving each returned item, while separate methods read SQS
 * queue attributes with credentials loaded from the database and store raw payloads keyed by a
 * request GUID.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Configuration;
using Amazon;
using Amazon.SQS;
using Amazon.SQS.Model;
using IxriDor.Util;
using Newtonsoft.Json;
using static IxriDor.ViewModel.ExternalResultModel;
using IxriDor.DataRepository.ExternalResult;
using IxriDor.BussinessObject.SalesForce;
using ServiceStack.Redis;
using Amazon.Runtime;
using ServiceStack;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {
        /// <summary>
        /// Returns every attribute of the configured SQS queue as JSON, or a "Failed" status
        /// string. Queue type and subtype come from app settings; the access key, secret key and
        /// queue URL come from the first row FetchDetailsForSQSQueue returns. Each of the three
        /// paths writes a row through InsertExternalResultSQSLogs.
        /// </summary>
        public string GetSQSAttributesV2()
        {
            DateTime startTime, endTime;
            // Both times start at the same instant, and endTime moves only on the success and
            // exception paths, so the no-row log records a zero-length span.
            startTime = DateTime.Now; endTime = DateTime.Now;
            // taskId stays 0 in every log written here. errLog holds the serialized response, so a
            // failure after serialization still logs it in front of the exception message.
            int taskId = 0;string errLog = string.Empty;
            ExternalResultDr _edr = new ExternalResultDr();
            try
            {
                // A missing key makes ToString throw NullReferenceException, which the catch below
                // turns into a "Failed" response and a log entry.
                string queueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueTypeV2"].ToString();
                string queueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubTypeV2"].ToString();
                
                DataTable dtQueue = _edr.FetchDetailsForSQSQueue(queueType, queueSubType);
                // Only the first row is read when several queue configurations match.
                if (dtQueue.Rows.Count > 0)
                {
                    string tempaccesskey = dtQueue.Rows[0]["AccessKey"].ToString();
                    string tempsecretkey = dtQueue.Rows[0]["SecretKey"].ToString();
                    string AWSQueueEndPoint = dtQueue.Rows[0]["AWSQueueEndPoint"].ToString();
                    string queueName = dtQueue.Rows[0]["QueueName"].ToString();
                    Amazon.Runtime.BasicAWSCredentials credentials =
                    new Amazon.Runtime.BasicAWSCredentials(tempaccesskey, tempsecretkey);

                    // The region is fixed to APSouth1; the queue itself is addressed by the URL
                    // taken from the row.
                    AmazonSQSClient sqsClient = new AmazonSQSClient(credentials, RegionEndpoint.APSouth1);

                    GetQueueAttributesResponse myQueueAttributes = sqsClient.GetQueueAttributes(
                        new GetQueueAttributesRequest
                        {
                            QueueUrl = AWSQueueEndPoint,
                            AttributeNames = new List<string>() { "All" }
                        }
                        );
                    errLog = JsonConvert.SerializeObject(myQueueAttributes);
                    endTime = DateTime.Now;
                    _edr.InsertExternalResultSQSLogs(startTime, endTime, taskId, errLog, "Fetch AttributesV2");
                    return errLog;
                }
                else
                {
                    // Logged with an empty action name and an empty errLog because SQS was never
                    // called.
                    _edr.InsertExternalResultSQSLogs(startTime, endTime, taskId, errLog, "");
                    return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.ComInternalServererr, "Failed");
                }
            }
            catch (Exception ex)
            {
                endTime = DateTime.Now;
                _edr.InsertExternalResultSQSLogs(startTime, endTime, taskId, errLog + " - " + ex.Message, "Fetch AttributesV2");
                return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.ComInternalServererr, "Failed");
            }
        }

        #region External Result Processing NEW (Both Student & Phase 3)
        /// <summary>
        /// Handles one result payload in a fixed order: raw insert first, whose status decides the
        /// return value and whether processing starts, then the subject and difficulty rows for the
        /// same TID and roll number. The background job is launched only after both child inserts
        /// have returned. Returns the raw-insert status, "parseError" for a JsonReaderException, or
        /// "failed" for any other exception.
        /// </summary>
        public string ProcessExternalResultNew(string rawResult)
        {
            string msg = "failed";
            ExternalResultModelMain mainReq = new ExternalResultModelMain();
            List<ExternalResultSubjectMarksModel> sub = new List<ExternalResultSubjectMarksModel>();
            List<ExternalResultDifficultyAnalysisModel> diff = new List<ExternalResultDifficultyAnalysisModel>();
            ExternalResultDr _edr = new ExternalResultDr();
            // Explicit nulls in the payload are kept as nulls on the model.
            JsonSerializerSettings settings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Include };

            // One GUID per call ties the raw row to the later processing run, so two submissions
            // for the same TID and roll number get different batch ids.
            string BatchId = Guid.NewGuid().ToString();
            try
            {
                mainReq = JsonConvert.DeserializeObject<ExternalResultModelMain>(rawResult, settings);
                sub = mainReq.SubjectMarks;
                diff = mainReq.lodWiseMarks;
                string TID = mainReq.TID;
                string RollNumber = mainReq.RollNo;
                string vendor = mainReq.Source;

                // msg comes only from the raw insert. The two child inserts below report their own
                // statuses, which affect neither the return value nor whether processing starts.
                msg = _edr.InsertRawExternalResultNew(mainReq, BatchId);

                // If SubjectMarks is absent from the JSON, sub is null and the table builder
                // throws on Count. It logs and rethrows, ProcessExternalSubjectiveData logs again
                // and returns "failed", and this method carries on.
                string appDate2 = ProcessExternalSubjectiveData(sub, TID, RollNumber, vendor);
                string appDate3 = ProcessExternalDifficultyData(diff, TID, RollNumber, vendor);
                // Exact, case-sensitive match on "success". Any other status leaves the batch
                // stored but never processed.
                if (msg.Equals("success"))
                {
                    // Runs on its own thread so the caller gets its answer without waiting for the
                    // procedure. Errors there are caught and logged by
                    // InitiateExternalResultProcessingMain and never reach this method.
                    Thread bgJob = new Thread(() => InitiateExternalResultProcessingMain(mainReq.TID, mainReq.RollNo, BatchId));
                    bgJob.Start();
                }
                return msg;
            }
            catch (Newtonsoft.Json.JsonReaderException jsonEx)
            {
                // TID and roll number are logged as empty because parsing failed before they were
                // known.
                var jsonLogData = (string.IsNullOrEmpty(rawResult) ? "" : rawResult);
                _edr.InsertExternalResultPhase3_ExLog("", "", "ProcessExternalResultNew", jsonLogData, jsonEx.ToString(), "");
                return "parseError";
            }
            catch (Exception ex)
            {
                var jsonLogData = (string.IsNullOrEmpty(rawResult) ? "" : rawResult);
                _edr.InsertExternalResultPhase3_ExLog("", "", "ProcessExternalResultNew", jsonLogData, ex.ToString(), "");
                return "failed";
            }
            
        }

        /// <summary>
        /// Converts the subject list to a table and saves it with the vendor, returning the
        /// repository status. On any exception it logs the list as JSON with the identifiers, null
        /// ones written as "", and returns "failed".
        /// </summary>
        public string ProcessExternalSubjectiveData(List<ExternalResultSubjectMarksModel> subjDataModel, string TID, string rollNumber, string vendor)
        {
            string msg = "failed";
            ExternalResultDr _edr = new ExternalResultDr();
            try
            {
                DataTable dt_sub = CreateSubjectiveDtFromList(subjDataModel, TID, rollNumber);
                msg = _edr.InsertExternalSubjectiveData(dt_sub, vendor);
                return msg;
            }
            catch (Exception ex)
            {
                var jsonLogData = JsonConvert.SerializeObject(subjDataModel);
                var logTID = (string.IsNullOrEmpty(TID) ? "" : TID);
                var logRollNo = (string.IsNullOrEmpty(rollNumber) ? "" : rollNumber);
                _edr.InsertExternalResultPhase3_ExLog(logTID, logRollNo, "ProcessExternalSubjectiveData", jsonLogData, ex.ToString(), "");
                return msg;
            }
        }

        /// <summary>
        /// Mirrors ProcessExternalSubjectiveData for difficulty rows: the table comes from
        /// CreateDifficultyDtFromList, is saved through InsertExternalDifficultyData, and failures
        /// are logged under this method's name and return "failed".
        /// </summary>
        public string ProcessExternalDifficultyData(List<ExternalResultDifficultyAnalysisModel> diffDataModel, string TID, string rollNumber, string vendor)
        {
            string msg = "failed";
            ExternalResultDr _edr = new ExternalResultDr();
            try
            {
                DataTable dt_diff = CreateDifficultyDtFromList(diffDataModel, TID, rollNumber);
                msg = _edr.InsertExternalDifficultyData(dt_diff, vendor);
                return msg;
            }
            catch (Exception ex)
            {
                var jsonLogData = JsonConvert.SerializeObject(diffDataModel);
                var logTID = (string.IsNullOrEmpty(TID) ? "" : TID);
                var logRollNo = (string.IsNullOrEmpty(rollNumber) ? "" : rollNumber);
                _edr.InsertExternalResultPhase3_ExLog(logTID, logRollNo, "ProcessExternalDifficultyData", jsonLogData, ex.ToString(), "");
                return msg;
            }
        }

        /// <summary>
        /// Builds one row per list item, each stamped with the same TID and roll number. For
        /// example, three subjects give three rows that share one TID.
        /// </summary>
        public DataTable CreateSubjectiveDtFromList(List<ExternalResultSubjectMarksModel> subModel, string TID, string rollNumber)
        {
            DataTable dt_sub = new DataTable();
            List<string> named_columns = new List<string>
                {
                    "TID",
                    "RollNo",
                    "Subject",
                    "Marks",
                    "MaxMarks",
                    "RightAnswer",
                    "WrongAnswer",
                    "BlankAnswer",
                    "QIDS",
                    "TestRecId"
                };

            // Columns are added by name only, so every column is typed string and each assigned
            // value is stored in its string form.
            foreach (var c in named_columns)
            {
                dt_sub.Columns.Add(c);
            }
            try
            {
                // An empty list yields a table with columns and no rows. A null list throws here
                // and goes to the catch.
                for (int i = 0; i < subModel.Count; i++)
                {
                    var row = dt_sub.NewRow();
                    row["TID"] = TID;
                    row["RollNo"] = rollNumber;
                    row["Subject"] = subModel[i].Subject;
                    row["Marks"] = subModel[i].Marks;
                    row["MaxMarks"] = subModel[i].MaxMarks;
                    row["RightAnswer"] = subModel[i].RightAnswer;
                    row["WrongAnswer"] = subModel[i].WrongAnswer;
                    row["BlankAnswer"] = subModel[i].BlankAnswer;
                    row["QIDS"] = subModel[i].QIDS;
                    dt_sub.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // Logs the whole input list with its identifiers, then rethrows so the calling
                // Process method also logs and returns "failed".
                var jsonLogData = JsonConvert.SerializeObject(subModel);
                var logTID = (string.IsNullOrEmpty(TID) ? "" : TID);
                var logRollNo = (string.IsNullOrEmpty(rollNumber) ? "" : rollNumber);
                ExternalResultDr _edr = new ExternalResultDr();
                _edr.InsertExternalResultPhase3_ExLog(logTID, logRollNo, "CreateSubjectiveDtFromList", jsonLogData, ex.ToString(), "");
                throw ex;
            }
            return dt_sub;
        }

        /// <summary>
        /// Same pattern as CreateSubjectiveDtFromList, with difficulty-analysis columns; Subject
        /// sits at a different column position here.
        /// </summary>
        public DataTable CreateDifficultyDtFromList(List<ExternalResultDifficultyAnalysisModel> diffModel, string TID, string rollNumber)
        {
            DataTable dt_sub = new DataTable();
            List<string> named_columns = new List<string>
                {
                    "TID",
                    "RollNo",
                    "TypeOfQuestion",
                    "TotalNoOfQuestion",
                    "Maximum",
                    "YourScore",
                    "Average",
                    "Highest",
                    "Subject",
                    "SetName",
                    "QIDS",
                    "TestRecId"
                };

            foreach (var c in named_columns)
            {
                dt_sub.Columns.Add(c);
            }
            try
            {
                for (int i = 0; i < diffModel.Count; i++)
                {
                    var row = dt_sub.NewRow();
                    row["TID"] = TID;
                    row["RollNo"] = rollNumber;
                    row["TypeOfQuestion"] = diffModel[i].TypeOfQuestion;
                    row["TotalNoOfQuestion"] = diffModel[i].TotalNoOfQuestion;
                    row["Maximum"] = diffModel[i].Maximum;
                    row["YourScore"] = diffModel[i].YourScore;
                    row["Average"] = diffModel[i].Average;
                    row["Highest"] = diffModel[i].Highest;
                    row["Subject"] = diffModel[i].Subject;
                    row["SetName"] = diffModel[i].SetName;
                    row["QIDS"] = diffModel[i].QIDS;
                    dt_sub.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                var jsonLogData = JsonConvert.SerializeObject(diffModel);
                var logTID = (string.IsNullOrEmpty(TID) ? "" : TID);
                var logRollNo = (string.IsNullOrEmpty(rollNumber) ? "" : rollNumber);
                ExternalResultDr _edr = new ExternalResultDr();
                _edr.InsertExternalResultPhase3_ExLog(logTID, logRollNo, "CreateDifficultyDtFromList", jsonLogData, ex.ToString(), "");
                throw ex;
            }
            return dt_sub;
        }

        /// <summary>
        /// Runs the procedure-based processing for one TID, roll number and batch, and returns ""
        /// whether it succeeds or fails. Failures surface only in the Phase 3 exception log.
        /// </summary>
        public string InitiateExternalResultProcessingMain(string TID, string RollNumber, string BatchId)
        {
            ExternalResultDr _edr = new ExternalResultDr();
            try
            {
                _edr.ProcessExternalResultByProc(TID, RollNumber, BatchId);
            }
            catch (Exception ex)
            {
                var logTID = (string.IsNullOrEmpty(TID) ? "" : TID);
                var logRollNo = (string.IsNullOrEmpty(RollNumber) ? "" : RollNumber);

                // The three values are joined with no separator, and each missing one is replaced
                // by a marker. For example, TID "T1", an empty roll number and batch "B" give
                // "T1RollNumber is Null/EmptyB".
                StringBuilder logData = new StringBuilder();
                logData.Append(string.IsNullOrEmpty(TID) ? "TID is Null/Empty" : TID); 
                logData.Append(string.IsNullOrEmpty(RollNumber) ? "RollNumber is Null/Empty" : RollNumber); 
                logData.Append(string.IsNullOrEmpty(BatchId) ? "BatchId is Null/Empty" : BatchId); 
                var postLog = logData.ToString();

                _edr.InsertExternalResultPhase3_ExLog(logTID, logRollNo, "InitiateExternalResultProcessingMain", postLog, ex.ToString(), "");
            }
            return "";
        }
        #endregion

        #region Create Master from SF Data
        /// <summary>
        /// Forwards the registration array to CallExamDetailsAPI and saves each returned item with
        /// CreateMasterDetailsFromSF. An empty request array skips the API call and still returns
        /// "success". An empty response returns "Master Data Not Found in SF", and any exception
        /// returns "failed; " plus its message.
        /// </summary>
        public string CreateExternalMasterFromSF(string data)
        {           
            ExternalResultDr _edr = new ExternalResultDr();
            string registerResponse = string.Empty;
            var _SFBL = new SalesForceBL();
            List<ExamRegistrationRequestModel> req = new List<ExamRegistrationRequestModel>();
            List<ExamRegistrationResponseModel> res = new List<ExamRegistrationResponseModel>();
            try
            {
                req = JsonConvert.DeserializeObject<List<ExamRegistrationRequestModel>>(data);
                // The parsed list is used only for its count; the original data string is what
                // gets sent to the API.
                if (req.Count > 0) {
                    registerResponse = _SFBL.CallExamDetailsAPI(data);
                    // The API reply is a JSON string literal whose content is itself JSON, so it
                    // is decoded twice: first to the inner string, then to the list.
                    string response = JsonConvert.DeserializeObject<string>(registerResponse);
                    res = JsonConvert.DeserializeObject<List<ExamRegistrationResponseModel>>(response);
                    if (res.Count > 0) {
                        for (int j = 0; j < res.Count; j++)
                        {
                            // Items are saved one at a time. A failure on item j leaves items
                            // before j saved and returns the failure message.
                            _edr.CreateMasterDetailsFromSF(res[j]);
                        }
                    }
                    else
                    {
                        return "Master Data Not Found in SF";
                    }                    
                }
            }
            catch (Exception ex) {
                var jsonLogData = (string.IsNullOrEmpty(data) ? "" : data);
                _edr.InsertExternalResultPhase3_ExLog("", "", "CreateExternalMasterFromSF", jsonLogData, ex.ToString(), "");
                 return "failed; " + ex.Message;
            }
            
            return "success";
        }

        #endregion

        #region Pick data from Raw Response
        /// <summary>
        /// Logs the body as "Request Accepted" under a new GUID before parsing, so even unparseable
        /// input leaves a log row. On failure, a second row with the same id records the exception
        /// as "Request Failed".
        /// </summary>
        public string PushERDataToScoretool(string reqData)
        {
            string requestId = Guid.NewGuid().ToString();
            try
            {
                _edr.InsertLSQERDataRequestLogs(requestId, reqData, "", "Request Accepted");
                ERDataModel req = JsonConvert.DeserializeObject<ERDataModel>(reqData);
                // The RequestId returned to the caller is the one written to the log rows; it is
                // not passed to InsertLSQERData.
                _edr.InsertLSQERData(req);
                return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.ExRes, "RequestId : "+requestId);
            }
            catch (Exception ex)
            {
                _edr.InsertLSQERDataRequestLogs(requestId, reqData, ex.ToString(), "Request Failed");
                return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.ComInternalServererr, "Failed");
            }
        }
        #endregion

        #region Anthe
        /// <summary>
        /// Same flow and return values as CreateExternalMasterFromSF. Returned items are saved
        /// through CreateMasterDetailsFromSFAnthe, and failures are logged under this method's
        /// name.
        /// </summary>
        public string CreateExternalMasterFromSFAnthe(string data)
        {
            ExternalResultDr _edr = new ExternalResultDr();
            string registerResponse = string.Empty;
            var _SFBL = new SalesForceBL();
            List<ExamRegistrationRequestModel> req = new List<ExamRegistrationRequestModel>();
            List<ExamRegistrationResponseModel> res = new List<ExamRegistrationResponseModel>();
            try
            {
                req = JsonConvert.DeserializeObject<List<ExamRegistrationRequestModel>>(data);
                if (req.Count > 0)
                {
                    registerResponse = _SFBL.CallExamDetailsAPI(data);
                    string response = JsonConvert.DeserializeObject<string>(registerResponse);
                    res = JsonConvert.DeserializeObject<List<ExamRegistrationResponseModel>>(response);
                    if (res.Count > 0)
                    {
                        for (int j = 0; j < res.Count; j++)
                        {
                            _edr.CreateMasterDetailsFromSFAnthe(res[j]);
                        }
                    }
                    else
                    {
                        return "Master Data Not Found in SF";
                    }
                }
            }
            catch (Exception ex)
            {
                var jsonLogData = (string.IsNullOrEmpty(data) ? "" : data);
                _edr.InsertExternalResultPhase3_ExLog("", "", "CreateExternalMasterFromSFAnthe", jsonLogData, ex.ToString(), "");
                return "failed; " + ex.Message;
            }

            return "success";
        }
        #endregion 
    }
}
