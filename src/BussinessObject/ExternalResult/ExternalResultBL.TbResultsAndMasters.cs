/*
 * Fetches quiz results from a remote result API and flattens them into a fixed-column DataTable,
 * and runs a named stored procedure whose rows are posted as JSON to an external sync service. It
 * also asks that service to delete a key, accepts a pushed raw result, and looks up ERP master
 * data for a test and roll number. A pushed raw result is stored and, if processing is allowed, a
 * score-tool URL is called on a separate thread while the caller gets an Accepted status at once.
 * The only state shared between calls is ResultSyncRetryCount, which CallANTHESyncAPIRest uses to
 * bound its retries on WebException. Most failures are logged through ExternalResultDr or ExLog
 * and returned as an empty result, "failed" or a status string rather than thrown.
 */
using IxriDor.App_Code;
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository;
using IxriDor.DataRepository.ExternalResult;
using IxriDor.Util;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.ExternalResultModel;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Configuration;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {
        /// <summary>
        /// Counts retries made by CallANTHESyncAPIRest after a WebException; while it is below 3
        /// another attempt is made. In this file it is only ever incremented, so the retries are
        /// shared by every call made through the same instance.
        /// </summary>
        public int ResultSyncRetryCount;

        #region New Result API functions

        /// <summary>
        /// Converts the deserialized results into a DataTable, one row per record, in a column
        /// layout fixed below. Nid and TimeSpan are used only to label log entries. A failure while
        /// converting any record stops the loop, so rows added before it are kept and the partial
        /// table is returned.
        /// </summary>
        public DataTable toTblforTB(IList<TBResult> records, string Nid = "", string TimeSpan = "")
        {
            // Created before the try so a table, possibly with no columns or rows, is returned
            // even if setup fails.
            DataTable dataRes = new DataTable();
            try
            {
                // Values in Rows.Add below are matched to these columns by position, so adding,
                // removing or reordering a column needs the same change in the argument list.
                dataRes.Columns.Add(new DataColumn("TID", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Title", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Groups", typeof(string)));
                dataRes.Columns.Add(new DataColumn("PSID", typeof(string)));
                dataRes.Columns.Add(new DataColumn("UserName", typeof(string)));
                dataRes.Columns.Add(new DataColumn("RollNo", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Email", typeof(string)));
                dataRes.Columns.Add(new DataColumn("CenterCode", typeof(string)));
                dataRes.Columns.Add(new DataColumn("StateCode", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Firstname", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Phone", typeof(string)));
                dataRes.Columns.Add(new DataColumn("StartTime", typeof(DateTime)));
                dataRes.Columns.Add(new DataColumn("EndTime", typeof(DateTime)));
                dataRes.Columns.Add(new DataColumn("TimeTaken", typeof(string)));
                dataRes.Columns.Add(new DataColumn("TotalQuestions", typeof(Int32)));
                dataRes.Columns.Add(new DataColumn("TotalCorrectQuestions", typeof(Int32)));
                dataRes.Columns.Add(new DataColumn("CorrectQuestions", typeof(string)));
                dataRes.Columns.Add(new DataColumn("TotalIncorrectQuestions", typeof(string)));
                dataRes.Columns.Add(new DataColumn("IncorrectQuestions", typeof(string)));
                dataRes.Columns.Add(new DataColumn("TotalSkippedQuestions", typeof(string)));
                dataRes.Columns.Add(new DataColumn("SkippedQuestions", typeof(string)));
                dataRes.Columns.Add(new DataColumn("TotalScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("UserScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("Percentage", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("Percentile", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("Rank", typeof(int)));
                dataRes.Columns.Add(new DataColumn("ReferenceRank", typeof(int)));
                dataRes.Columns.Add(new DataColumn("PhysicsScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("ChemistryScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("BotanyScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("ZoologyScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("BiologyScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("MathematicsScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("SocialScienceScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("ScienceScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("MATScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("AchieversSectionScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("AstronomyScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("LogicalAndQuantitativeReasoningScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("EnglishLanguageScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("EverydayMathematicsScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("MathematicalReasoningScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("LogicalReasoningScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("AptitudeAndLogicalThinkingScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("GeneralKnowledgeScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("EnglishScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("LanguageComprehensiveTestScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("ScholasticAptitudeTestScore", typeof(decimal)));
                dataRes.Columns.Add(new DataColumn("STTestTypeId", typeof(int)));
                dataRes.Columns.Add(new DataColumn("STTestCodeNo", typeof(string)));
                dataRes.Columns.Add(new DataColumn("STMasterName", typeof(string)));
                dataRes.Columns.Add(new DataColumn("STCenterCode", typeof(string)));
                dataRes.Columns.Add(new DataColumn("STExamDate", typeof(DateTime)));
                dataRes.Columns.Add(new DataColumn("STTestRecId", typeof(long)));
                dataRes.Columns.Add(new DataColumn("Source", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Lastname", typeof(string)));
                dataRes.Columns.Add(new DataColumn("Tcountid", typeof(Int32)));
                dataRes.Columns.Add(new DataColumn("BatchId", typeof(string)));
                dataRes.Columns.Add(new DataColumn(" SyncTime", typeof(long)));

                // One GUID per call is written into every row, so all rows from one API response
                // share a BatchId.
                string BatchId = Guid.NewGuid().ToString();
                // Declared outside the loop and reassigned on every iteration before use.
                var RollNoValue = "";
                try
                {
                    // An empty list leaves a table with columns and no rows; a null list throws
                    // here and is caught by the inner catch.
                    for (int i = 0; i < records.Count; i++)
                    {
                        if (string.IsNullOrEmpty(records[i].ROllNo))
                        {
                            // A result with no roll number gets "T" plus the first 11 characters
                            // of UserName. Example: UserName "12345678901xy" gives PSID
                            // "12345678901" and RollNo "T12345678901". A shorter UserName is taken
                            // whole.
                            RollNoValue = "T" + records[i].UserName.Substring(0, Math.Min(11, records[i].UserName.Length)).ToString();
                        }
                        else
                        {
                            // A supplied roll number is used unchanged.
                            RollNoValue = records[i].ROllNo;
                        }
                        // The PSID column takes the first 11 characters of UserName, so a null
                        // UserName throws and stops the loop. TotalQuestions has "--" replaced
                        // with "0" before parsing, so a value of "--" becomes 0. Source is always
                        // "TB". A value that can't be converted to its column type throws and ends
                        // the loop at this record.
                        dataRes.Rows.Add(
                       records[i].TID,
                       records[i].Title,
                       records[i].Groups,
                       records[i].UserName.Substring(0, Math.Min(11, records[i].UserName.Length)).ToString(),
                       records[i].UserName,
                       RollNoValue,
                       records[i].Email,
                       records[i].CenterCode,
                       records[i].StateCode,
                       records[i].Firstname,
                       records[i].Phone,
                       Convert.ToDateTime(records[i].StartTime),
                       Convert.ToDateTime(records[i].EndTime),
                       records[i].TimeTaken,
                       Convert.ToInt32(records[i].TotalQuestions.Replace("--", "0")),
                       Convert.ToInt32(records[i].TotalCorrectQuestions),
                       records[i].CorrectQuestions,
                       records[i].TotalIncorrectQuestions,
                       records[i].IncorrectQuestions,
                       records[i].TotalSkippedQuestions,
                       records[i].SkippedQuestions,
                       Convert.ToDecimal(records[i].TotalScore),
                       Convert.ToDecimal(records[i].UserScore),
                       Convert.ToDecimal(records[i].Percentage),
                       Convert.ToDecimal(records[i].Percentile),
                       Convert.ToDecimal(records[i].Rank),
                       Convert.ToDecimal(records[i].ReferenceRank),
                       Convert.ToDecimal(records[i].PhysicsScore),
                       Convert.ToDecimal(records[i].ChemistryScore),
                       Convert.ToDecimal(records[i].BotanyScore),
                       Convert.ToDecimal(records[i].ZoologyScore),
                       Convert.ToDecimal(records[i].BiologyScore),
                       Convert.ToDecimal(records[i].MathematicsScore),
                       Convert.ToDecimal(records[i].SocialScienceScore),
                       Convert.ToDecimal(records[i].ScienceScore),
                       Convert.ToDecimal(records[i].MATScore),
                       Convert.ToDecimal(records[i].AchieversSectionScore),
                       Convert.ToDecimal(records[i].AstronomyScore),
                       Convert.ToDecimal(records[i].LogicalAndQuantitativeReasoningScore),
                       Convert.ToDecimal(records[i].EnglishLanguageScore),
                       Convert.ToDecimal(records[i].EverydayMathematicsScore),
                       Convert.ToDecimal(records[i].MathematicalReasoningScore),
                       Convert.ToDecimal(records[i].LogicalReasoningScore),
                       Convert.ToDecimal(records[i].AptitudeAndLogicalThinkingScore),
                       Convert.ToDecimal(records[i].GeneralKnowledgeScore),
                       Convert.ToDecimal(records[i].EnglishScore),
                       Convert.ToDecimal(records[i].LanguageComprehensiveTestScore),
                       Convert.ToDecimal(records[i].ScholasticAptitudeTestScore),
                       Convert.ToInt32(records[i].STTestTypeId),
                       records[i].STTestCodeNo,
                       records[i].STMasterName,
                       records[i].STCenterCode,
                       Convert.ToDateTime(records[i].STExamDate),
                       Convert.ToInt32(records[i].STTestRecId),
                       "TB",
                       records[i].Lastname,
                       Convert.ToInt32(records[i].Tcountid),
                       BatchId,
                       Convert.ToInt64(records[i].SyncTime)
                       );
                    }
                }
                catch (Exception ex)
                {
                    // Logged as "toTblforTB-Internal" so row conversion failures can be told apart
                    // from setup failures.
                    ExternalResultDr externalResultDr = new ExternalResultDr();
                    externalResultDr.InsertCallTBResultAPIExLogs(Nid, TimeSpan, "toTblforTB-Internal", "", ex.ToString());
                }
            }
            catch (Exception ex)
            {
                // Reached only if building the columns fails; logged as "toTblforTB-External".
                ExternalResultDr externalResultDr = new ExternalResultDr();
                externalResultDr.InsertCallTBResultAPIExLogs(Nid, TimeSpan, "toTblforTB-External", "", ex.ToString());
            }
            // May hold only the rows converted before a failure.
            return dataRes;
        }

        /// <summary>
        /// Calls the quiz report endpoint for one nid and timestamp with a GET, strips line breaks
        /// from the JSON body, deserializes it into TBResult records and converts them with
        /// toTblforTB. When the TBResultAPITransactionLogFlag setting is "true", the URL and raw
        /// response are also logged.
        /// </summary>
        public DataTable GetResultTB(string Nid, string TimeSpan)
        {
            List<TBResult> tBResults = new List<TBResult>();
            // Both settings are read outside the try, so a missing key throws a
            // NullReferenceException to the caller instead of being logged.
            string serviceURI = WebConfigurationManager.AppSettings["DOMAINTBRESULT"].ToString();
            // Values are appended as they are, without encoding. Example: Nid "5" and TimeSpan
            // "1700" give "{DOMAINTBRESULT}/api/get/quizreport?nid=5&timestamp=1700".
            serviceURI = serviceURI + "/api/get/quizreport?nid=" + Nid + "&timestamp=" + TimeSpan;
            DataTable dtPW = new DataTable();
            string sResponse = string.Empty;
            // Compared below with "true" using an exact, case-sensitive match.
            var flag = WebConfigurationManager.AppSettings["TBResultAPITransactionLogFlag"].ToString();
            try
            {
                // WebRequest.Create returns an HttpWebRequest for http and https URIs; otherwise
                // the cast gives null and the block is skipped, returning an empty table.
                var SyncRequest = WebRequest.Create(serviceURI.ToString()) as HttpWebRequest;

                if (SyncRequest != null)
                {
                    SyncRequest.Method = "GET";
                    SyncRequest.ContentType = "application/json";

                    // GetResponse throws WebException for an error status, which goes to the
                    // catch, so no transaction log is written for that call.
                    using (var Wresponse = SyncRequest.GetResponse() as HttpWebResponse)
                    {
                        using (var resultReader = new StreamReader(Wresponse.GetResponseStream()))
                        {
                            sResponse = resultReader.ReadToEnd();
                            // Line breaks are removed before both deserializing and logging.
                            sResponse = sResponse.Replace("\n", "");
                            sResponse = sResponse.Replace("\r", "");
                        }
                        // A body of "null" deserializes to null; toTblforTB then fails at
                        // records.Count, logs it, and returns a table with columns but no rows.
                        tBResults = JsonConvert.DeserializeObject<List<TBResult>>(sResponse);
                        dtPW = toTblforTB(tBResults, Nid, TimeSpan);
                    }
                }
                // Written only after a successful fetch and conversion.
                if (flag.Equals("true"))
                {
                    new ExternalResultDr().InsertCallTBResultAPITransactionLogs(Nid, TimeSpan, "GetResultTB", serviceURI, sResponse);
                }
                return dtPW;
            }
            catch (Exception ex)
            {
                // Logs the URL and exception. dtPW is returned as is, so if only the transaction
                // log write failed, the filled table still reaches the caller.
                ExternalResultDr externalResultDr = new ExternalResultDr();
                externalResultDr.InsertCallTBResultAPIExLogs(Nid, TimeSpan, "GetResultTB", serviceURI, ex.ToString());
            }
            return dtPW;
        }
        #endregion

        #region SyncDataAllRest Functions

        //Function call to Sync data to redis from external

        public string SyncDataAllRest(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            // Runs the procedure named by entityName with testRecId and examStreamClass as quoted
            // arguments, maps the first result set to StudentResultModel objects, wraps them with
            // accessToken, keyVal and testRecId in JSON, and posts it to the ExternalResultAPIURL
            // setting followed by "SyncDataAllRest_Json". prefix and queryType appear only in log
            // text. Returns the service's response body, "failed" when the post throws, or the
            // Failed status when anything before the post throws.
            string respons = string.Empty;
            ExternalResultDr externalResultDr = new ExternalResultDr();
            try
            {
                // Allows only word characters, dots and square brackets, so "dbo.[GetRes]" passes
                // and "GetRes 1" is rejected because of the space. A null or empty name skips the
                // check.
                if (!string.IsNullOrEmpty(entityName) && !Regex.IsMatch(entityName, @"^[\w\.\[\]]+$"))
                {
                    throw new ArgumentException("Invalid entity name.");
                }
                // Example: entityName "dbo.GetRes", testRecId "12", examStreamClass "O'Neil" give
                // "EXEC dbo.GetRes '12','O''Neil'". A null argument is formatted as an empty
                // string, giving ''.
                var query = string.Format("EXEC {0} '{1}','{2}'", entityName, EscapeSqlLiteral(testRecId), EscapeSqlLiteral(examStreamClass));
                DataSet dataSetMaster = externalResultDr.ExecuteQueryBulk_EXT(query);
                DataTable dtMaster = new DataTable();
                // With no result set the empty table is kept and DatatableToList returns an empty
                // list, so an empty json_data array is still posted.
                if (dataSetMaster.Tables.Count != 0)
                {
                    dtMaster = dataSetMaster.Tables[0];
                }
                var list = DatatableToList(dtMaster);

                string json_data = JsonConvert.SerializeObject(new ExternalResultSyncJson { accessToken = accessToken, json_data = list, keyVal = keyVal, testRecId = testRecId });
                var URL = System.Configuration.ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                // The setting must end with a path separator, since the endpoint name is appended
                // directly.
                URL += "SyncDataAllRest_Json";

                // CallANTHESyncAPIRest handles WebException itself, so this catch sees only the
                // other exceptions it rethrows.
                try
                {
                    respons = CallANTHESyncAPIRest(URL, json_data);
                }
                catch (Exception ex)
                {
                    StringBuilder strParams = new StringBuilder();
                    strParams.Append("accessToken: ");
                    // The token is logged as "***" whenever one was given.
                    strParams.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                    strParams.Append(";prefix: ");
                    strParams.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);
                    strParams.Append(";entityName: ");
                    strParams.Append(string.IsNullOrEmpty(entityName) ? "" : entityName);
                    strParams.Append(";testRecId: ");
                    strParams.Append(string.IsNullOrEmpty(testRecId) ? "" : testRecId);
                    strParams.Append(";keyVal: ");
                    strParams.Append(string.IsNullOrEmpty(keyVal) ? "" : keyVal);
                    strParams.Append(";queryType: ");
                    strParams.Append(string.IsNullOrEmpty(queryType) ? "" : queryType);
                    strParams.Append(";examStreamClass: ");
                    strParams.Append(string.IsNullOrEmpty(examStreamClass) ? "" : examStreamClass);
                    externalResultDr.InsertExternalRedisSyncAPILogs("SyncDataAllRest", strParams.ToString(), ex.Message + ";" + ex.StackTrace, "");
                    // Marks a failed post to the caller with a plain string, unlike the status
                    // string used by the outer catch.
                    respons = "failed";
                }
                return respons;
            }
            catch (Exception ex)
            {
                // Covers a rejected entity name, a failing query, the mapping and serialization,
                // and a missing ExternalResultAPIURL setting.
                StringBuilder strParams = new StringBuilder();
                strParams.Append("accessToken: ");
                strParams.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                strParams.Append(";prefix: ");
                strParams.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);
                strParams.Append(";entityName: ");
                strParams.Append(string.IsNullOrEmpty(entityName) ? "" : entityName);
                strParams.Append(";testRecId: ");
                strParams.Append(string.IsNullOrEmpty(testRecId) ? "" : testRecId);
                strParams.Append(";keyVal: ");
                strParams.Append(string.IsNullOrEmpty(keyVal) ? "" : keyVal);
                strParams.Append(";queryType: ");
                strParams.Append(string.IsNullOrEmpty(queryType) ? "" : queryType);
                strParams.Append(";examStreamClass: ");
                strParams.Append(string.IsNullOrEmpty(examStreamClass) ? "" : examStreamClass);
                externalResultDr.InsertExternalRedisSyncAPILogs("SyncDataAllRest", strParams.ToString(), ex.Message + ";" + ex.StackTrace, "");
                // Returns the status built by HttpCodeResponse for code 4 and Failed.
                return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
            }
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside one quoted T-SQL literal, e.g.
        /// "a'b" becomes "a''b"; null is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        //Call to external IQCA Score Sync
        private string CallANTHESyncAPIRest(string URL, string json_data)
        {
            // Posts json_data as a UTF-8 text/plain body and returns the response body only for
            // status 200, with line breaks removed; any other non-throwing status gives an empty
            // string. On WebException it logs and calls itself again while ResultSyncRetryCount is
            // below 3. Any other exception is logged and rethrown.
            string sResponse = string.Empty;
            ExternalResultDr externalResultDr = new ExternalResultDr();
            try
            {
                // A malformed URL makes WebRequest.Create throw, which the general catch logs and
                // rethrows.
                var SyncRequest = WebRequest.Create(URL.ToString()) as HttpWebRequest;

                // The body is encoded as UTF-8. ContentLength below must equal this byte count.
                byte[] send = Encoding.UTF8.GetBytes(json_data);

                if (SyncRequest != null)
                {
                    SyncRequest.Method = "POST";
                    SyncRequest.ContentType = "text/plain";
                    // Set before the body is written; it must equal the byte count written on the
                    // next line.
                    SyncRequest.ContentLength = send.Length;
                    SyncRequest.GetRequestStream().Write(send, 0, send.Length);

                    using (var Wresponse = SyncRequest.GetResponse() as HttpWebResponse)
                    {
                        // GetResponse throws WebException for error statuses, so this check only
                        // filters other non-error codes, such as 204, which return an empty
                        // string.
                        if (Wresponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var resultReader = new StreamReader(Wresponse.GetResponseStream()))
                            {
                                sResponse = resultReader.ReadToEnd();
                                sResponse = sResponse.Replace("\n", "");
                                sResponse = sResponse.Replace("\r", "");
                            }
                        }
                    }
                }
                return sResponse;
            }
            catch (System.Net.WebException ex)
            {
                // Each failed attempt writes its own log row containing the URL and the full
                // payload.
                StringBuilder strParams = new StringBuilder();
                strParams.Append("URL: ");
                strParams.Append(string.IsNullOrEmpty(URL) ? "" : URL);
                strParams.Append(";json_data: ");
                strParams.Append(string.IsNullOrEmpty(json_data) ? "" : json_data);
                externalResultDr.InsertExternalRedisSyncAPILogs("CallANTHESyncAPIRest", strParams.ToString(), ex.Message + ";" + ex.StackTrace, "");
                // Trace for a fresh instance: failures at counts 0, 1 and 2 each raise the count
                // and retry; the fourth failure sees 3, stops, and the empty string goes back up
                // through each recursive call. That is at most four attempts.
                if (ResultSyncRetryCount < 3)
                {
                    ResultSyncRetryCount++;
                    // The retry's result replaces sResponse and is returned by the final return
                    // below.
                    sResponse = CallANTHESyncAPIRest(URL, json_data);
                }
            }
            catch (Exception ex)
            {
                StringBuilder strParams = new StringBuilder();
                strParams.Append("URL: ");
                strParams.Append(string.IsNullOrEmpty(URL) ? "" : URL);
                strParams.Append(";json_data: ");
                strParams.Append(string.IsNullOrEmpty(json_data) ? "" : json_data);
                // The stack trace is captured into the log before rethrowing, so the log keeps the
                // original frames.
                externalResultDr.InsertExternalRedisSyncAPILogs("CallANTHESyncAPIRest", strParams.ToString(), ex.Message + ";" + ex.StackTrace, "");
                throw ex;
            }
            return sResponse;
        }

        //Function call to delete a key from redis through external API

        public string DeleteKeyFromRedisRest(string accessToken, string TID, string rollno, string dob = "")
        {
            // Builds a query-string URL for the DeleteKeyFromRedis_Ext endpoint and sends a POST
            // with no body, returning the response body for status 200. A failure during the
            // request is logged and returns an empty string; only a failure before it, such as a
            // missing setting, returns the Failed status.
            string respons = string.Empty;
            try
            {
                var URL = System.Configuration.ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                // Values are appended without encoding. Example: TID "T1", rollno "R9" and no dob
                // end the URL with "&TID=T1&rollno=R9&dob=".
                URL = URL + "DeleteKeyFromRedis_Ext?" + "accessToken=" + accessToken + "&TID=" + TID + "&rollno=" + rollno + "&dob=" + dob;
                // Masks the token in the logged URL; since the replace matches "accessToken=" plus
                // the token, an empty token is also shown as "***".
                var logURL = URL.Replace("accessToken=" + accessToken, "accessToken=***");
                try
                {
                    var SyncRequest = WebRequest.Create(URL.ToString()) as HttpWebRequest;
                    if (SyncRequest != null)
                    {
                        SyncRequest.Method = "POST";
                        SyncRequest.ContentType = "application/json";
                        // The POST carries no body, so the length is declared as zero.
                        SyncRequest.ContentLength = 0;
                        using (var Wresponse = SyncRequest.GetResponse() as HttpWebResponse)
                        {
                            if (Wresponse.StatusCode == HttpStatusCode.OK)
                            {
                                using (var resultReader = new StreamReader(Wresponse.GetResponseStream()))
                                {

                                    respons = resultReader.ReadToEnd();
                                    respons = respons.Replace("\n", "");
                                    respons = respons.Replace("\r", "");
                                }
                            }
                        }
                    }
                    // Logs the masked URL and the response, including an empty response for a
                    // non-200 status.
                    ExLog.InsertAPILog("DeleteKeyFromRedisRest", "IxriDor", logURL, respons, "");

                    return respons;
                }
                catch (Exception ex)
                {
                    // Request failures return the empty respons, not the Failed status used by the
                    // outer catch.
                    ExLog.InsertAPILog("DeleteKeyFromRedisRest", "IxriDor", logURL, ex.ToString(), "");
                }
                return respons;
            }
            catch (Exception ex)
            {
                // Parameters are logged comma-separated in the order token, TID, rollno, dob, with
                // the token masked.
                StringBuilder strParams = new StringBuilder();
                strParams.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                strParams.Append(",");
                strParams.Append(string.IsNullOrEmpty(TID) ? "" : TID);
                strParams.Append(",");
                strParams.Append(string.IsNullOrEmpty(rollno) ? "" : rollno);
                strParams.Append(",");
                strParams.Append(string.IsNullOrEmpty(dob) ? "" : dob);
                ExLog.InsertAPILog("DeleteKeyFromRedisRest", "IxriDor", strParams.ToString(), ex.ToString(), "");
                return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
            }
        }

        //To Receive Raw Result data from X 0.0 point

        public string PushRawExternalResult(Stream Data)
        {
            // Receives a raw result body, logs it, stores it with a new batch id and decides
            // whether to start scoring. When storage returns "success" and
            // CheckForResultProcessing allows it, the score-tool URL is called on a separate
            // thread and Accepted is returned without waiting for it. Storage returning "false"
            // gives Failed; any other storage result gives Accepted.
            string sResponse = "failed";
            string objResponse = "";
            string stringResponse = "";
            string Json_Data = string.Empty;
            bool sizeFlag = true;
            string ServiceResponse = string.Empty;
            string logStatus = string.Empty;
            // Read outside the try, so a missing setting throws to the caller.
            var URL = System.Configuration.ConfigurationManager.AppSettings["ExternalResultScoretoolAPI"].ToString();

            byte[] getArray = new ApiComUtil().get10MbBytes(Data);
            // A body longer than 1,000,000 bytes, e.g. 1,000,001 bytes, is rejected with an empty
            // string rather than a status, and nothing is logged or stored.
            if (getArray.Length > 1000000)
            {
                sizeFlag = false;
                return string.Empty;
            }

            string batchid = string.Empty;
            // The same id is stored with the raw result and passed to the score tool, linking the
            // two.
            batchid = Guid.NewGuid().ToString();

            var BatchIdStr = batchid;
            // The body is decoded as UTF-8.
            string Message = Encoding.UTF8.GetString(getArray);
            // Logged before parsing so a body that fails to deserialize is still recorded.
            ExLog.InsertAPILog("PushRawExternalResult", "IxriDor", Message, "", "");
            ExternalResultDr externalResultDr = new ExternalResultDr();
            ExternalResultBL externalResultBL = new ExternalResultBL();
            PushRawExternalResultModel externalResultModel = new PushRawExternalResultModel();

            DataTable dataTable = new DataTable();

            bool checkStatus = true;

            try
            {
                externalResultModel = JsonConvert.DeserializeObject<PushRawExternalResultModel>(Message);
                logStatus = externalResultDr.InsertRawExternalResult(externalResultModel, BatchIdStr);
                string examUniqueID = externalResultModel.ExamUniqueID;
                if (logStatus == "success")
                {
                    checkStatus = externalResultDr.CheckForResultProcessing(examUniqueID);
                    // When processing is not allowed the result stays stored, no score run is
                    // started, and the caller still gets Accepted.
                    if (checkStatus == false)
                    {
                        return HttpCodeResponse.GetStatusbyComStatus(1, IxriDor.Util.HttpCodeResponse.ComHttpCode.Accepted.ToString());
                    }
                    // The setting must end with "?" or "&", since "TID=" is appended directly.
                    // Example: ExamUniqueID "E1" and RollNo "R9" add
                    // "TID=E1&BatchId={guid}&RollNumber=R9".
                    URL = URL + "TID=" + externalResultModel.ExamUniqueID + "&BatchId=" + BatchIdStr + "&RollNumber=" + externalResultModel.RollNo;
                    // The thread's result is discarded; errors are logged inside CallScoreTool.
                    // The lambda captures URL after it has been completed on the line above.
                    Thread threadObj = new Thread(() =>
                    {
                        CallScoreTool(URL);
                    });
                    threadObj.Start();
                    return HttpCodeResponse.GetStatusbyComStatus(1, IxriDor.Util.HttpCodeResponse.ComHttpCode.Accepted.ToString());
                }
                else if (logStatus == "false")
                {
                    return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
                }
                else
                {
                    // Any storage result other than "success" or "false" is treated as accepted.
                    return HttpCodeResponse.GetStatusbyComStatus(1, IxriDor.Util.HttpCodeResponse.ComHttpCode.Accepted.ToString());
                }
            }
            catch (Exception ex)
            {
                // Parse and storage errors are logged together with the raw body.
                ExLog.InsertAPILog("PushRawExternalResult", "IxriDor", Message, ex.ToString(), "");
                return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
            }
        }

        //Function to convert Data Table in to List

        public List<StudentResultModel> DatatableToList(DataTable data)
        {
            // Maps each row to a StudentResultModel by column name. A row that throws, because a
            // column is missing or a value won't convert, is logged and skipped while later rows
            // continue. A table with no rows gives an empty list; a null table throws to the
            // caller.
            List<StudentResultModel> offlineBulkStudModelList = new List<StudentResultModel>();

            if (data.Rows.Count > 0)
            {
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    try
                    {
                        StudentResultModel offlineBulkStudObj = new StudentResultModel();

                        offlineBulkStudObj.Srno = Convert.ToDouble(data.Rows[i]["SrNo"]);
                        offlineBulkStudObj.centername = data.Rows[i]["centername"].ToString();
                        offlineBulkStudObj.stream = data.Rows[i]["stream"].ToString();
                        offlineBulkStudObj.Centercode = data.Rows[i]["Centercode"].ToString();
                        offlineBulkStudObj.rollno = data.Rows[i]["rollno"].ToString();
                        offlineBulkStudObj.Name = data.Rows[i]["Name"].ToString();
                        offlineBulkStudObj.Fname = data.Rows[i]["Fname"].ToString();
                        // Parsed with the current culture and reduced to its date part; an empty
                        // or null DOB fails to parse and skips the row.
                        offlineBulkStudObj.DOB = DateTime.Parse(data.Rows[i]["DOB"].ToString()).Date;
                        offlineBulkStudObj.Rank = Convert.ToDouble(data.Rows[i]["Rank"].ToString());
                        offlineBulkStudObj.DisplayRemarks = data.Rows[i]["DisplayRemarks"].ToString();
                        offlineBulkStudObj.regfee = data.Rows[i]["regfee"].ToString();
                        offlineBulkStudObj.admfee = data.Rows[i]["admfee"].ToString();
                        offlineBulkStudObj.tuitionfee = data.Rows[i]["tuitionfee"].ToString();
                        offlineBulkStudObj.cashaward = data.Rows[i]["cashaward"].ToString();
                        offlineBulkStudObj.CrsCode = data.Rows[i]["CrsCode"].ToString();
                        // Must parse as a whole number; "3.0" or an empty value throws and skips
                        // the row.
                        offlineBulkStudObj.StateRank = Convert.ToInt32(data.Rows[i]["StateRank"].ToString());
                        offlineBulkStudObj.PSID = data.Rows[i]["PSID"].ToString();
                        offlineBulkStudObj.TemplateDataHtml = data.Rows[i]["TemplateDataHtml"].ToString();
                        offlineBulkStudObj.ClassroomService = data.Rows[i]["TemplateDataHtml"].ToString();
                        offlineBulkStudObj.PreparationLevelText = data.Rows[i]["PreparationLevelText"].ToString();
                        offlineBulkStudObj.Technology_Examination_Fee = data.Rows[i]["Technology_Examination_Fee"].ToString();
                        offlineBulkStudObj.Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse = data.Rows[i]["Eligible_CashAward_TwoTheeFourYear_ClassRoomCourse"].ToString();
                        offlineBulkStudObj.Eligible_CashAward_OneYear_LongTerm_DigitalCourse = data.Rows[i]["Eligible_CashAward_OneYear_LongTerm_DigitalCourse"].ToString();
                        offlineBulkStudObj.ClassStudying = data.Rows[i]["ClassStudying"].ToString();
                        offlineBulkStudObj.ClassOpted = data.Rows[i]["ClassOpted"].ToString();
                        offlineBulkStudObj.Status = data.Rows[i]["Status"].ToString();
                        offlineBulkStudObj.OverallScorePercentage = data.Rows[i]["OverallScorePercentage"].ToString();
                        offlineBulkStudObj.ScholarshipPercentage = data.Rows[i]["ScholarshipPercentage"].ToString();
                        offlineBulkStudModelList.Add(offlineBulkStudObj);
                    }
                    catch (Exception ex)
                    {
                        // The log does not identify which row failed.
                        ExLog.InsertAPILog("DatatableToList", "IxriDor", "", ex.ToString(), "");
                    }
                }
            }
            return offlineBulkStudModelList;
        }

        //Function to Fetch Master Data for Particular Student from ERP

        public string UpdateDummyMasterFromERP(string examdate, string MasterName, string TID, string rollno)
        {
            // Looks up a test and roll number's details with GetDetails and uses only the first
            // row's fields to fetch ERP master data for that roll number, passing examdate as
            // given. Non-empty master data is written with UpdateDummyMaster. A failure in that
            // lookup or update is logged and still returns Accepted; only a failure in GetDetails
            // itself returns Failed.
            try
            {
                var dal = new ExternalResultDr();
                DataTable details = dal.GetDetails(TID, rollno);
                // No detail row means nothing is fetched, and Accepted is still returned.
                if (details.Rows.Count > 0)
                {
                    try
                    {
                        // A missing column throws ArgumentException here, which the inner catch
                        // logs against TID.
                        var FromDt = details.Rows[0]["FromDate"].ToString();
                        var Campus = details.Rows[0]["Campus"].ToString();
                        var ExamType = details.Rows[0]["ExamType"].ToString();
                        var term = details.Rows[0]["term"].ToString();
                        var MtName = details.Rows[0]["MasterName"].ToString();
                        var MstFrom = details.Rows[0]["MasterFrom"].ToString();
                        var stream = details.Rows[0]["stream"].ToString();
                        var erptype = details.Rows[0]["erptype"].ToString();
                        var session = details.Rows[0]["session"].ToString();
                        var classval = details.Rows[0]["class"].ToString();

                        // Arguments are passed by position and must stay in the order of
                        // GetMasterFromERPForRollNumber's parameters.
                        DataTable MasterData = dal.GetMasterFromERPForRollNumber(examdate, Campus, ExamType, term, MtName, MstFrom, stream, erptype, session, classval, TID, rollno);
                        // A null or empty result skips the update.
                        if (MasterData != null && MasterData.Rows.Count > 0)
                        {
                            dal.UpdateDummyMaster(MasterData);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.InsertAPILog("UpdateDummyMasterFromERP", "IxriDor", TID, ex.ToString(), "");
                    }
                }

                return HttpCodeResponse.GetStatusbyComStatus(1, IxriDor.Util.HttpCodeResponse.ComHttpCode.Accepted.ToString());
            }
            catch (Exception ex)
            {
                // This path returns Failed without writing a log.
                return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
            }
        }

        public string CallScoreTool(string URL)
        {
            // Sends a GET to the score-tool URL and returns the body for status 200, with line
            // breaks removed, or an empty string otherwise. Both catch branches log the URL and
            // exception the same way, so request failures, including a timeout, do not reach the
            // caller.
            string strReponse = "";
            try
            {
                var SyncRequest = WebRequest.Create(URL.ToString()) as HttpWebRequest;
                if (SyncRequest != null)
                {
                    SyncRequest.Method = "GET";
                    SyncRequest.ContentType = "application/json";
                    SyncRequest.ContentLength = 0;
                    // 5 min
                    SyncRequest.Timeout = 300000;
                    using (var Wresponse = SyncRequest.GetResponse() as HttpWebResponse)
                    {
                        // Non-error codes other than 200 return an empty string.
                        if (Wresponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var resultReader = new StreamReader(Wresponse.GetResponseStream()))
                            {
                                strReponse = resultReader.ReadToEnd();
                                strReponse = strReponse.Replace("\n", "");
                                strReponse = strReponse.Replace("\r", "");
                            }
                        }
                    }
                }
            }
            catch (System.Net.WebException ex)
            {
                ExLog.InsertAPILog("CallScoreTool", "IxriDor", URL, ex.ToString(), "");
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("CallScoreTool", "IxriDor", URL, ex.ToString(), "");
            }
            return strReponse;
        }

        //Function to Fetch Master Data for Particular Student from ERP

        public string FetchMasterFromERP_TB(string examdate, string TID, string RollNo = "")
        {
            // Takes the same route as UpdateDummyMasterFromERP: it reads the first detail row for
            // TID and RollNo, then asks the data layer to fetch bulk master data for the whole
            // TID, without a roll number. RollNo defaults to empty for the lookup. Inner failures
            // are logged and still return Accepted.
            try
            {
                var dal = new ExternalResultDr();
                DataTable details = dal.GetDetails(TID, RollNo);
                if (details.Rows.Count > 0)
                {
                    try
                    {
                        var FromDt = details.Rows[0]["FromDate"].ToString();
                        var Campus = details.Rows[0]["Campus"].ToString();
                        var ExamType = details.Rows[0]["ExamType"].ToString();
                        var term = details.Rows[0]["term"].ToString();
                        var MtName = details.Rows[0]["MasterName"].ToString();
                        var MstFrom = details.Rows[0]["MasterFrom"].ToString();
                        var stream = details.Rows[0]["stream"].ToString();
                        var erptype = details.Rows[0]["erptype"].ToString();
                        var session = details.Rows[0]["session"].ToString();
                        var classval = details.Rows[0]["class"].ToString();

                        // Whatever this call returns is not examined here.
                        dal.GetBulkMasterFromERPForTBEmbibe(examdate, Campus, ExamType, term, MtName, MstFrom, stream, erptype, session, classval, TID);
                    }
                    catch (Exception ex)
                    {
                        // Logs TID and examdate joined by a space.
                        ExLog.InsertAPILog("FetchMasterFromERP_TB", "IxriDor", TID + " " + examdate, ex.ToString(), "");
                    }
                }

                return HttpCodeResponse.GetStatusbyComStatus(1, IxriDor.Util.HttpCodeResponse.ComHttpCode.Accepted.ToString());
            }
            catch (Exception ex)
            {
                // This path returns Failed without writing a log.
                return HttpCodeResponse.GetStatusbyComStatus(4, IxriDor.Util.HttpCodeResponse.ComHttpCode.Failed.ToString());
            }
        }

        #endregion
    }
}
