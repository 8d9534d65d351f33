/*
 * Moves external exam result data between HTTP services, the ExternalResultDr repository and a
 * Redis server. One path downloads roll-number to test-id mappings for an exam date, turns them
 * into a DataTable and hands that table to the repository for insertion. Another path downloads
 * the raw result JSON for one user test and posts it to a push endpoint. It uses an access token
 * that it reads from the repository and gets again by logging in when the token is missing, or
 * once when the push is rejected with status 500. SyncDataAllRestAntheV2 loads rows through stored
 * procedures and builds key/value entries for each prefix, then cuts them into batches of the
 * configured RedisThreadBatchSize and writes each batch on its own background thread. Errors are
 * logged through the repository and become return values such as "failed", an empty string or 0,
 * while ConvertDictToDataTable logs and rethrows so that its caller catches.
 */
using IxriDor.DataRepository.ExternalResult;
using static IxriDor.ViewModel.ExternalResultModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Configuration;
using Amazon.SQS.Model;
using Amazon.SQS;
using System.IO;
using ServiceStack.Redis;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {
        /// <summary>
        /// Function to fetch rollnumber and test id for given exam date
        /// </summary>
        /// <param name="examDate">examdate</param>
        /// <returns></returns>
        public string FetchRollNumberTestIdForExamDate(string examDate)
        {
            // The current time is only a placeholder: dtExamDate is used only after TryParse
            // succeeds and overwrites it.
            DateTime dtExamDate = DateTime.Now;
            bool chkdate = false;
            string response = string.Empty;
            // "failed" is the result for every path that does not reach the repository insert,
            // including empty input, an unparsable date and any caught exception.
            string Msg = "failed";
            DataRepository.ExternalResult.ExternalResultDr objExternalResultDr = new DataRepository.ExternalResult.ExternalResultDr();

            try
            {
                // TryParse uses the current culture, so the accepted date layouts depend on the
                // server's culture settings. Null or empty input returns "failed" at once, without
                // a log entry.
                if (!string.IsNullOrEmpty(examDate))
                {
                    chkdate = DateTime.TryParse(examDate, out dtExamDate);
                }
                else
                {
                    return Msg;
                }

                if (chkdate)
                {
                    // The parsed date is normalised to yyyy-MM-dd and appended with no separator.
                    // The FetchRollNumberTestIdAPIURL setting must therefore end exactly where the
                    // date belongs, for example with a slash or an "=".
                    string strExamDate = dtExamDate.ToString("yyyy-MM-dd");
                    // A missing setting makes ToString throw a NullReferenceException. The outer
                    // catch logs that exception with the raw examDate as its input.
                    string webSyncAPI = WebConfigurationManager.AppSettings["FetchRollNumberTestIdAPIURL"].ToString();
                    webSyncAPI += strExamDate;

                    try
                    {
                        // WebRequest.Create only yields an HttpWebRequest for http or https
                        // addresses. For other schemes the cast gives null, no request is sent and
                        // response stays empty.
                        HttpWebRequest httpWebRequestSyncData = WebRequest.Create(webSyncAPI.ToString()) as HttpWebRequest;

                        if (httpWebRequestSyncData != null)
                        {
                            httpWebRequestSyncData.Method = "GET";
                            httpWebRequestSyncData.ContentType = "application/json";
                            httpWebRequestSyncData.ContentLength = 0;
                            // The timeout is 300000 milliseconds, five minutes, because the whole
                            // day's mapping comes back in one body.
                            httpWebRequestSyncData.Timeout = 300000;

                            using (HttpWebResponse httpWebResponse = httpWebRequestSyncData.GetResponse() as HttpWebResponse)
                            {
                                // GetResponse throws a WebException for error statuses, which is
                                // caught below. A success status other than 200 leaves response
                                // empty.
                                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                                {
                                    using (StreamReader responseReader = new StreamReader(httpWebResponse.GetResponseStream()))
                                    {
                                        response = responseReader.ReadToEnd();
                                        // Line breaks are removed before parsing. This does not
                                        // change the meaning of the JSON, because they can only
                                        // occur as whitespace between tokens there.
                                        response = response.Replace("\n", "");
                                        response = response.Replace("\r", "");
                                    }
                                }
                            }
                        }

                        Dictionary<string, UserIdTestId> lstUsers = new Dictionary<string, UserIdTestId>();
                        // The body must be a JSON object keyed by roll number, each value holding
                        // userTestId and testId. An empty body deserializes to null, and
                        // ConvertDictToDataTable then fails on Count; that exception is logged
                        // there, rethrown and logged again in the catch below.
                        lstUsers = JsonConvert.DeserializeObject<Dictionary<string, UserIdTestId>>(response);
                        // The parsed date, not the original string, is passed on, so every row
                        // carries the same yyyy-MM-dd value used in the URL.
                        DataTable dtExamRecord = ConvertDictToDataTable(lstUsers, dtExamDate);

                        // Msg becomes whatever text the repository insert returns, so success
                        // wording is decided by ExternalResultDr, not here.
                        Msg = objExternalResultDr.InsertTestDataInDB(dtExamRecord);
                    }
                    catch (WebException ExWeb)
                    {
                        // The full URL, date included, is logged as the input so that the failing
                        // request can be identified.
                        objExternalResultDr.InsertExternalExLogs("FetchRollNumberTestIdForExamDate", webSyncAPI, ExWeb.ToString(), "");
                    }
                    catch (Exception ex)
                    {
                        objExternalResultDr.InsertExternalExLogs("FetchRollNumberTestIdForExamDate", webSyncAPI, ex.ToString(), "");
                    }
                }
                else
                {
                    return Msg;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures before the inner try, such as a missing URL setting. The
                // raw examDate is logged, because no URL exists yet.
                objExternalResultDr.InsertExternalExLogs("FetchRollNumberTestIdForExamDate", examDate, ex.ToString(), "");
            }
            return Msg;
        }


        /// <summary>
        /// Converting Dictionary to datatable for bulk insert into table 
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="examDate"></param>
        /// <returns>DataTable</returns>
        private DataTable ConvertDictToDataTable(Dictionary<string, UserIdTestId> dataModel, DateTime examDate)
        {
            // The table is created before the check so that an empty dictionary returns a table
            // with no columns and no rows, rather than null.
            DataTable dtTestData = new DataTable();

            try
            {
                int CountRecord = dataModel.Count;

                if (CountRecord > 0)
                {
                    // All four columns are strings, so the ids and the date are stored as text and
                    // conversion is left to the repository's insert. The one DataColumn variable
                    // is reused, and a fresh DataColumn is created before each is added.
                    DataColumn dcRollNumber = new DataColumn();
                    dcRollNumber.DataType = System.Type.GetType("System.String");
                    dcRollNumber.ColumnName = "RollNumber";
                    dtTestData.Columns.Add(dcRollNumber);
                    dcRollNumber = new DataColumn();

                    dcRollNumber.DataType = System.Type.GetType("System.String");
                    dcRollNumber.ColumnName = "UserTestId";
                    dtTestData.Columns.Add(dcRollNumber);
                    dcRollNumber = new DataColumn();

                    dcRollNumber.DataType = System.Type.GetType("System.String");
                    dcRollNumber.ColumnName = "TestId";
                    dtTestData.Columns.Add(dcRollNumber);
                    dcRollNumber = new DataColumn();

                    dcRollNumber.DataType = System.Type.GetType("System.String");
                    dcRollNumber.ColumnName = "ExamDate";
                    dtTestData.Columns.Add(dcRollNumber);

                    // Each dictionary entry becomes one row: for example, key "R1" with userTestId
                    // 10 and testId 5 gives RollNumber "R1", UserTestId "10", TestId "5" and the
                    // exam date. Row order follows the dictionary's enumeration order.
                    foreach (var data in dataModel)
                    {
                        DataRow dtrow = dtTestData.NewRow();
                        dtrow["RollNumber"] = data.Key;
                        dtrow["UserTestId"] = data.Value.userTestId.ToString();
                        dtrow["TestId"] = data.Value.testId.ToString();
                        // The date is formatted the same way as in the fetch URL, so the stored
                        // text matches the date that was requested.
                        dtrow["ExamDate"] = examDate.ToString("yyyy-MM-dd");

                        dtTestData.Rows.Add(dtrow);
                    }
                }
            }
            catch (Exception Ex)
            {
                // The failure is logged here with no input text, then thrown again.
                // FetchRollNumberTestIdForExamDate catches it and logs it a second time with the
                // URL.
                ExternalResultDr objExRes = new ExternalResultDr();
                objExRes.InsertExternalExLogs("ConvertDictToDataTable", "", Ex.ToString(), "");
                throw Ex;
            }

            return dtTestData;
        }

        /// <summary>
        /// Fetchraw data from webapi
        /// </summary>
        /// <param name="usertestid"></param>
        /// <param name="testid"></param>
        /// Response: Raw result data in Json format
        /// <returns></returns>
        public string FetchRawResultDataFromWeb(string usertestid, string testid)
        {
            // strRawResultData is never assigned. The method's result is response, which stays
            // empty on any failure or non-200 reply.
            string strRawResultData = string.Empty;
            string response = string.Empty;

            ExternalResultDr objExternalResultDr = new ExternalResultDr();
            try
            {
                // The URL is the FetchRawResultDataWebAPIURL setting followed by usertestid, "/"
                // and testid. For example, a base ending in "raw/" with ids 12 and 34 gives
                // "raw/12/34".
                var webAPIURL = WebConfigurationManager.AppSettings["FetchRawResultDataWebAPIURL"].ToString();
                webAPIURL = webAPIURL + usertestid + "/" + testid;

                try
                {
                    HttpWebRequest httpWebRequestResultData = WebRequest.Create(webAPIURL) as HttpWebRequest;

                    if (httpWebRequestResultData != null)
                    {
                        // No timeout is set here, so the HttpWebRequest default of 100 seconds
                        // applies, unlike the five minutes used for the roll-number fetch.
                        httpWebRequestResultData.Method = "GET";

                        using (HttpWebResponse httpWebResponseResult = httpWebRequestResultData.GetResponse() as HttpWebResponse)
                        {
                            if (httpWebResponseResult.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader responseReader = new StreamReader(httpWebResponseResult.GetResponseStream()))
                                {
                                    response = responseReader.ReadToEnd();
                                    // Line breaks are removed so that the body can be sent on as
                                    // one line by PushResultDataToScoreToolAPI.
                                    response = response.Replace("\n", "");
                                    response = response.Replace("\r", "");
                                }
                            }
                        }
                    }
                    // Returns the body on 200, otherwise an empty string. Callers cannot tell an
                    // empty body from a failed fetch.
                    return response;
                }
                catch (WebException Exweb)
                {
                    // HTTP failures are logged with the full URL and reported only as an empty
                    // string, so callers must check for emptiness.
                    objExternalResultDr.InsertExternalExLogs("FetchRawResultDataFromWeb", webAPIURL, Exweb.ToString(), "");
                    return response;
                }
                catch (Exception ex)
                {
                    objExternalResultDr.InsertExternalExLogs("FetchRawResultDataFromWeb", webAPIURL, ex.ToString(), "");
                    return response;
                }
            }
            catch (Exception ex)
            {
                // Reached when the URL setting is missing. The two ids joined by ";" are logged
                // instead of a URL.
                objExternalResultDr.InsertExternalExLogs("FetchRawResultDataFromWeb", usertestid + ";" + testid, ex.ToString(), "");
                return response;
            }
        }

        /// <summary>
        /// Login to Webservice to create access token and insert into database
        /// </summary>
        private void ResultWebAPILogin()
        {
            // Logs in to the result web API and stores the returned token under the name
            // "ResultWebAPI", where PushResultDataToScoreToolAPI reads it back. Failures are only
            // logged, so the caller sees a failed login as a token that is still missing.
            ExternalResultDr objExtRes = new ExternalResultDr();
            string accessTokenKey = string.Empty;
            StringBuilder input = new StringBuilder();
            string response = string.Empty;

            try
            {
                // Eight settings feed the login. A missing one makes ToString throw, and the catch
                // below logs it without sending any request.
                string resultWebAPIAuth = WebConfigurationManager.AppSettings["FetchResultAccessTokenWebAPIURL"].ToString();
                string ResultWebAPIClientName = WebConfigurationManager.AppSettings["ResultWebAPIClientIdHeader"].ToString();
                string ResultWebAPIClientSecret = WebConfigurationManager.AppSettings["ResultWebAPIClientSecretHeader"].ToString();
                string ResultWebAPIGrantType = WebConfigurationManager.AppSettings["ResultWebAPIGrantType"].ToString();
                string ResultWebAPIPasswordHeader = WebConfigurationManager.AppSettings["ResultWebAPIPasswordHeader"].ToString();
                string ResultWebAPIPassword = WebConfigurationManager.AppSettings["ResultWebAPIPassword"].ToString();
                string ResultWebAPIUserName = WebConfigurationManager.AppSettings["ResultWebAPIUserName"].ToString();
                string ResultWebAPIClientId = WebConfigurationManager.AppSettings["ResultWebAPIClientId"].ToString();
                input.Append("grant_type=" + ResultWebAPIGrantType + "&client_id=" + ResultWebAPIClientId + "&username=" + ResultWebAPIUserName + "&password=" + ResultWebAPIPassword);

                //Web API addaess
                HttpWebRequest httpWebAuth = WebRequest.Create(resultWebAPIAuth) as HttpWebRequest;

                if (httpWebAuth != null)
                {
                    // The client name, client secret, grant type, password header setting and user
                    // name go out as custom headers. The password header uses its own setting,
                    // separate from the password in the form body.
                    httpWebAuth.Method = "POST";
                    httpWebAuth.ContentType = "application/x-www-form-urlencoded";
                    httpWebAuth.Headers.Add("client_id", ResultWebAPIClientName);
                    httpWebAuth.Headers.Add("client_secret", ResultWebAPIClientSecret);
                    httpWebAuth.Headers.Add("grant_type", ResultWebAPIGrantType);
                    httpWebAuth.Headers.Add("password", ResultWebAPIPasswordHeader);
                    httpWebAuth.Headers.Add("username", ResultWebAPIUserName);

                    // The form body carries grant_type, client_id, username and password joined
                    // with "&", in the application/x-www-form-urlencoded layout named by
                    // ContentType.
                    string sb = "grant_type=" + ResultWebAPIGrantType + "&client_id=" + ResultWebAPIClientId + "&username=" + ResultWebAPIUserName + "&password=" + ResultWebAPIPassword;

                    // Disposing the writer closes the request stream, which must happen before
                    // GetResponse so that the body is complete. ASCII encoding turns any non-ASCII
                    // character into "?".
                    using (var streamWriterAuth = new StreamWriter(httpWebAuth.GetRequestStream(), Encoding.ASCII))
                    {
                        streamWriterAuth.Write(sb);
                    }

                    var responseAuth = (HttpWebResponse)httpWebAuth.GetResponse();
                    var responseStreamAuth = responseAuth.GetResponseStream();

                    using (var responseReader = new StreamReader(responseStreamAuth))
                    {
                        response = responseReader.ReadToEnd();

                        // The token JSON is mapped onto ResultWebAPIAuthModel. Only access_token
                        // is checked here; the whole model is handed to the repository.
                        ResultWebAPIAuthModel resultAuthToken = JsonConvert.DeserializeObject<ResultWebAPIAuthModel>(response);

                        if (!String.IsNullOrEmpty(resultAuthToken.access_token.ToString()))
                        {
                            // The form body and the raw response are stored alongside the token
                            // model, under the same "ResultWebAPI" name that
                            // FetchResultWebAPIAccessToken reads.
                            objExtRes.InsertResultWebAPIAccessToken("ResultWebAPI", resultAuthToken, sb, response);
                        }
                    }
                }
            }
            catch (WebException ExWeb)
            {
                // WebExceptions, such as rejected credentials, are logged with an empty input
                // field, and no token is stored.
                objExtRes.InsertExternalExLogs("ResultWebAPILogin", "", ExWeb.ToString(), "");
            }
            catch (Exception ex)
            {
                objExtRes.InsertExternalExLogs("ResultWebAPILogin", "", ex.ToString(), "");
            }
        }


        /// <summary>
        /// Push fetched data to  Scoretool api
        /// </summary>
        /// <param name="reqData"></param>
        /// Response in Guid
        /// <returns></returns>
        public string PushResultDataToScoreToolAPI(string reqData)
        {
            // "failed" stays the result unless a 200 reply body replaces it or the single 500
            // retry returns something else.
            string responseRst = "failed";
            string result;

            ExternalResultDr objExtRes = new ExternalResultDr();
            try
            {
                // The stored token is read first. Only when it is null or empty does the method
                // log in and read it again.
                result = objExtRes.FetchResultWebAPIAccessToken("ResultWebAPI");

                if (String.IsNullOrEmpty(result))
                {
                    ResultWebAPILogin();
                    result = objExtRes.FetchResultWebAPIAccessToken("ResultWebAPI");
                }

                // If no token exists even after login, the push is skipped and "failed" is
                // returned without a log entry.
                if (!String.IsNullOrEmpty(result))
                {
                    var resultWebAPIURL = WebConfigurationManager.AppSettings["PushResultToScoreToolWebAPIURL"].ToString();

                    try
                    {
                        HttpWebRequest webRequest = WebRequest.Create(resultWebAPIURL) as HttpWebRequest;

                        // ContentLength is set from the UTF-8 byte count, not the character count,
                        // so multi-byte characters in reqData are measured correctly.
                        var data = Encoding.UTF8.GetBytes(reqData);

                        if (webRequest != null)
                        {
                            webRequest.Method = "POST";
                            webRequest.ContentType = "application/json";
                            // The stored token is sent as the whole authorization header value,
                            // with nothing added in front of it.
                            webRequest.Headers.Add("authorization", result);
                            webRequest.ContentLength = data.Length;
                            webRequest.GetRequestStream().Write(data, 0, data.Length);

                            using (HttpWebResponse httpWebResponseResult = webRequest.GetResponse() as HttpWebResponse)
                            {
                                if (httpWebResponseResult.StatusCode == HttpStatusCode.OK)
                                {
                                    using (StreamReader responseReader = new StreamReader(httpWebResponseResult.GetResponseStream()))
                                    {
                                        // The 200 reply body, with line breaks removed, becomes
                                        // the method's return value.
                                        responseRst = responseReader.ReadToEnd();
                                        responseRst = responseRst.Replace("\n", "");
                                        responseRst = responseRst.Replace("\r", "");
                                    }
                                }
                            }
                        }
                    }
                    catch (WebException ExWeb)
                    {
                        // ExWeb.Response is null when no HTTP reply arrived, for example on a
                        // timeout. GetResponseStream then throws inside this catch, and the outer
                        // catch logs that exception and returns "failed".
                        using (WebResponse response = ExWeb.Response)
                        {
                            StreamReader reader = new StreamReader(response.GetResponseStream());
                            string strResp = reader.ReadToEnd();
                            // The server's error body, not the exception text, is logged with the
                            // request data.
                            objExtRes.InsertExternalExLogs("PushResultDataToScoreToolAPI", reqData, strResp, "");
                            PushRawResultWebExceptionModel ServerRespModel = JsonConvert.DeserializeObject<PushRawResultWebExceptionModel>(strResp);

                            // A reply whose JSON status is 500 is taken as a token problem: the
                            // method logs in again, increments ResultWebAPILoginCount and calls
                            // itself once with the same data. This method only increments the
                            // counter, so once it reaches 1 it no longer retries from here.
                            if (ServerRespModel.status == 500 && ResultWebAPILoginCount < 1)
                            {
                                ResultWebAPILogin();
                                ResultWebAPILoginCount = ResultWebAPILoginCount + 1;
                                return PushResultDataToScoreToolAPI(reqData);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Non-HTTP failures during the push, such as a stream write error, are
                        // logged with the request data, and "failed" is kept.
                        objExtRes.InsertExternalExLogs("PushResultDataToScoreToolAPI", reqData, ex.ToString(), "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures outside the inner try, including token lookup errors and
                // exceptions thrown from inside the WebException handler.
                objExtRes.InsertExternalExLogs("PushResultDataToScoreToolAPI", reqData, ex.ToString(), "");
                responseRst = "failed";
            }

            return responseRst;
        }


        /// <summary>
        /// Fetch UTS raw result data from webapi and push to score tool API
        /// </summary>
        /// <param name="reqData"></param>
        /// <returns></returns>
        public string FetchPushResultFromWebToScoreTool(string reqData)
        {
            // Runs the two-step flow: fetch the raw result, then push it. The push reply, or
            // "failed", is the result.
            string strRawResultData = string.Empty;
            string Msg = "failed";

            ExternalResultDr objExRes = new ExternalResultDr();
            FetchPushResultFromWebToScoreToolModel dataModel = new FetchPushResultFromWebToScoreToolModel();

            try
            {
                // reqData must be JSON with usertestid and testid. Null, empty or malformed text
                // raises an exception that is caught below, and the method returns "failed".
                dataModel = JsonConvert.DeserializeObject<FetchPushResultFromWebToScoreToolModel>(reqData);

                // If either id is null or empty, nothing is fetched or pushed, and "failed" is
                // returned without a log entry.
                if (!String.IsNullOrEmpty(dataModel.usertestid) && !String.IsNullOrEmpty(dataModel.testid))
                {
                    // An empty fetch result is still passed to the push, so the push endpoint's
                    // reply decides the outcome in that case.
                    strRawResultData = FetchRawResultDataFromWeb(dataModel.usertestid, dataModel.testid);
                    Msg = PushResultDataToScoreToolAPI(strRawResultData);
                }
            }
            catch (Exception ex)
            {
                objExRes.InsertExternalExLogs("FetchPushResultFromWebToScoreTool", reqData, ex.ToString(), "");
            }
            return Msg;
        }

        /// <summary>
        /// Sync to Redis for Anthe Result
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="prefix"></param>
        /// <param name="keyVal"></param>
        /// <param name="entityName"></param>
        /// <param name="testRecId"></param>
        /// <param name="queryType"></param>
        /// <param name="examStreamClass"></param>
        /// <returns></returns>
        public string SyncDataAllRestAntheV2(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            // One RedisClassService instance is shared by every thread started in this call.
            RedisClassService redisService = new RedisClassService();
            // apiName prefixes every log entry from this method. The branches add "_Performance",
            // "Score", "Difficulty" or "Result".
            string apiName = "SyncDataAllRestAnthe";
            string returnResponse = "";
            DataRepository.ExternalResult.ExternalResultDr objectDr = new DataRepository.ExternalResult.ExternalResultDr();
            ExternalRedisExceptionModel redisExceptionModel = new ExternalRedisExceptionModel();
            DataTable datatable = new DataTable("Keys");
            datatable.Columns.Add(new DataColumn("TestRecId", typeof(String)));
            datatable.Columns.Add(new DataColumn("Prefix", typeof(String)));
            datatable.Columns.Add(new DataColumn("RedisKey", typeof(String)));
            string query = string.Empty;

            try
            {
                DataSet SPResultDS = new DataSet();
                // Stays "Sync Unsuccessful" only when prefix matches none of the four names. Each
                // matching branch sets "success" even when no tables came back.
                string result = "Sync Unsuccessful";
                // The Redis host comes from the AntheResultRedisServer setting, the same one
                // GetRedisKeysPatternCountRestV2 reads.
                string host = ConfigurationManager.AppSettings["AntheResultRedisServer"].ToString();

                //Performance Sync
                if (prefix.ToLower() == "Performance".ToLower())
                {
                    ExternalPerformanceDataSyncModel allData = new ExternalPerformanceDataSyncModel();
                    // The stored procedure data is fetched by entityName, testRecId and queryType.
                    // With no tables returned, nothing is written.
                    SPResultDS = objectDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    if (SPResultDS.Tables.Count != 0)
                    {
                        allData.PerformanceData = GeneratePerformaceDataForRedis(SPResultDS, prefix, keyVal, testRecId);

                        // The batch size comes from RedisThreadBatchSize. A non-numeric value
                        // throws in int.Parse, which the outer catch turns into "failed".
                        var redisBatchSize = int.Parse(WebConfigurationManager.AppSettings["RedisThreadBatchSize"].ToString());
                        // divisionFactor is the number of full batches. For example, 2500 entries
                        // with a batch size of 1000 give 2: entries 0 to 999 and 1000 to 1999 each
                        // get a thread, and the 500 remaining entries, 2000 to 2499, get a third
                        // thread after the last full batch. With fewer than 1000 entries,
                        // divisionFactor is 0 and one thread writes them all.
                        var divisionFactor = allData.PerformanceData.Count / redisBatchSize;

                        try
                        {
                            if (divisionFactor == 0)
                            {
                                Thread threadSub;
                                ThreadStart threadBeginSub = delegate
                                {
                                    // The null argument makes the worker build its dictionary from
                                    // every generated performance entry.
                                    WorkerThreadSubmitAllPerformanceData(null, host, redisService, prefix, keyVal, testRecId, allData);
                                };

                                threadSub = new Thread(threadBeginSub);
                                threadSub.Start();
                                // Each start is followed by a 100 ms pause. The threads are never
                                // joined, so this method returns "success" before the Redis writes
                                // finish, and errors on those threads do not reach the catch
                                // below.
                                Thread.Sleep(100);
                            }
                            else
                            {
                                for (var i = 0; i < divisionFactor; i++)
                                {
                                    ThreadStart threadBeginSubNew = null;
                                    Dictionary<string, string> keyValData = new Dictionary<string, string>();
                                    for (var j = 0; j < redisBatchSize; j++)
                                    {
                                        // Dictionary.Add throws on a key repeated within a batch.
                                        // The catch below logs that, while threads already started
                                        // keep running.
                                        keyValData.Add(allData.PerformanceData[(i * redisBatchSize) + j].key, allData.PerformanceData[(i * redisBatchSize) + j].data);
                                    }

                                    // batchKeyValData holds this batch, so assigning keyValData a
                                    // new dictionary for the remainder does not change what this
                                    // thread writes.
                                    Dictionary<string, string> batchKeyValData = keyValData;
                                    Thread threadSuba = new Thread(delegate ()
                                    {
                                        WorkerThreadSubmitNewPerformanceData(host, redisService, prefix, keyVal, testRecId, allData, batchKeyValData);
                                    });
                                    threadSuba.Start();
                                    Thread.Sleep(100);

                                    // The remainder is handled inside the last loop pass. It
                                    // starts at index (i + 1) * redisBatchSize, which equals
                                    // divisionFactor * redisBatchSize there.
                                    if (i == divisionFactor - 1)
                                    {
                                        if (allData.PerformanceData.Count - (divisionFactor * redisBatchSize) > 0)
                                        {
                                            keyValData = new Dictionary<string, string>();
                                            for (var k = 0; k < allData.PerformanceData.Count - (divisionFactor * redisBatchSize); k++)
                                            {
                                                keyValData.Add(allData.PerformanceData[((i + 1) * redisBatchSize) + k].key, allData.PerformanceData[((i + 1) * redisBatchSize) + k].data);
                                            }

                                            if (threadBeginSubNew == null)
                                                threadBeginSubNew = delegate ()
                                                {
                                                    WorkerThreadSubmitNewPerformanceData(host, redisService, prefix, keyVal, testRecId, allData, keyValData);
                                                };
                                            Thread threadSubNew = new Thread(threadBeginSubNew);
                                            threadSubNew.Start();
                                            Thread.Sleep(100);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The whole generated data set is serialized into the log, which can
                            // be large for big tests.
                            objectDr.InsertExternalRedisSyncAPILogs(apiName + "_Performance", JsonConvert.SerializeObject(allData),
                            ex.Message + ";" + ex.StackTrace, "");
                        }
                    }
                    // "success" means the writer threads were started, not that Redis accepted the
                    // data.
                    result = "success";
                }

                //Score Sync
                if (prefix.ToLower() == "Score".ToLower())
                {
                    List<ExternalTestDataModel> allData = new List<ExternalTestDataModel>();
                    SPResultDS = objectDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    if (SPResultDS.Tables.Count != 0)
                    {
                        allData = GenerateScoreDataForRedis(SPResultDS, prefix, keyVal, testRecId);

                        var redisBatchSize = int.Parse(WebConfigurationManager.AppSettings["RedisThreadBatchSize"].ToString());
                        var divisionFactor = allData.Count / redisBatchSize;
                        try
                        {
                            if (divisionFactor == 0)
                            {
                                // ToDictionary throws on a repeated key. That exception lands in
                                // the catch below, and no thread is started.
                                Dictionary<string, string> keyValData = allData.Distinct().ToDictionary(x => x.key, x => x.data);
                                Thread threadSub = new Thread(delegate ()
                                {
                                    WorkerThreadSubmitAllScoreData(host, redisService, prefix, keyVal, testRecId, keyValData);
                                });
                                threadSub.Start();
                                Thread.Sleep(100);
                            }
                            else
                            {
                                for (var i = 0; i < divisionFactor; i++)
                                {
                                    ThreadStart threadBeginSubNew = null;
                                    Dictionary<string, string> keyValData = new Dictionary<string, string>();
                                    for (var j = 0; j < redisBatchSize; j++)
                                    {
                                        // Batch slicing follows the same full-batch and remainder
                                        // rule as the performance branch, with keys and data taken
                                        // from ExternalTestDataModel entries.
                                        keyValData.Add(allData[(i * redisBatchSize) + j].key, allData[(i * redisBatchSize) + j].data);
                                    }
                                    Thread threadSuba = new Thread(delegate ()
                                    {
                                        WorkerThreadSubmitNewScoreData(host, redisService, prefix, keyVal, testRecId, keyValData);
                                    });
                                    threadSuba.Start();
                                    Thread.Sleep(100);

                                    if (i == divisionFactor - 1)
                                    {
                                        if (allData.Count - (divisionFactor * redisBatchSize) > 0)
                                        {
                                            keyValData = new Dictionary<string, string>();
                                            for (var k = 0; k < allData.Count - (divisionFactor * redisBatchSize); k++)
                                            {
                                                keyValData.Add(allData[((i + 1) * redisBatchSize) + k].key, allData[((i + 1) * redisBatchSize) + k].data);
                                            }

                                            if (threadBeginSubNew == null)
                                                threadBeginSubNew = delegate ()
                                                {
                                                    WorkerThreadSubmitNewScoreData(host, redisService, prefix, keyVal, testRecId, keyValData);
                                                };
                                            Thread threadSubNew = new Thread(threadBeginSubNew);
                                            threadSubNew.Start();
                                            Thread.Sleep(100);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The whole score list is serialized into the log.
                            objectDr.InsertExternalRedisSyncAPILogs(apiName + "Score", JsonConvert.SerializeObject(allData),
                            ex.Message + ";" + ex.StackTrace, "");
                        }
                    }
                    result = "success";
                }

                //Difficulty Sync
                if (prefix.ToLower() == "Difficulty".ToLower())
                {
                    ThreadStart threadBeginDiff = null;
                    List<ExternalDifficultyDataModel> allData = new List<ExternalDifficultyDataModel>();
                    SPResultDS = objectDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    if (SPResultDS.Tables.Count != 0)
                    {
                        // The difficulty entries come from GenerateDifficultyDataForRedis and are
                        // cut into batches the same way as the other branches.
                        allData = GenerateDifficultyDataForRedis(SPResultDS, prefix, keyVal, testRecId);

                        var redisBatchSize = int.Parse(WebConfigurationManager.AppSettings["RedisThreadBatchSize"].ToString());
                        var divisionFactor = allData.Count / redisBatchSize;

                        try
                        {
                            if (divisionFactor == 0)
                            {

                                if (threadBeginDiff == null)
                                    threadBeginDiff = delegate ()
                                    {
                                        // As in the performance branch, a null dictionary is
                                        // passed and the worker fills it from every difficulty
                                        // entry.
                                        WorkerThreadSubmitAllDifficultyData(null, host, redisService, prefix, keyVal, testRecId, allData);
                                    };

                                Thread threadSub = new Thread(threadBeginDiff);
                                threadSub.Start();
                                Thread.Sleep(100);
                            }
                            else
                            {
                                for (var i = 0; i < divisionFactor; i++)
                                {
                                    ThreadStart threadBeginSubNew = null;
                                    Dictionary<string, string> keyValData = new Dictionary<string, string>();
                                    for (var j = 0; j < redisBatchSize; j++)
                                    {
                                        keyValData.Add(allData[(i * redisBatchSize) + j].key, allData[(i * redisBatchSize) + j].data);
                                    }
                                    Thread threadSuba = new Thread(delegate ()
                                    {
                                        // Each batch thread writes only its own keyValData batch.
                                        WorkerThreadSubmitNewDifficultyData(allData, host, redisService, prefix, keyVal, testRecId, keyValData);
                                    });
                                    threadSuba.Start();
                                    Thread.Sleep(100);

                                    if (i == divisionFactor - 1)
                                    {
                                        if (allData.Count - (divisionFactor * redisBatchSize) > 0)
                                        {
                                            keyValData = new Dictionary<string, string>();
                                            for (var k = 0; k < allData.Count - (divisionFactor * redisBatchSize); k++)
                                            {
                                                keyValData.Add(allData[((i + 1) * redisBatchSize) + k].key, allData[((i + 1) * redisBatchSize) + k].data);
                                            }

                                            if (threadBeginSubNew == null)
                                                threadBeginSubNew = delegate ()
                                                {
                                                    WorkerThreadSubmitNewDifficultyData(allData, host, redisService, prefix, keyVal, testRecId, keyValData);
                                                };
                                            Thread threadSubNew = new Thread(threadBeginSubNew);
                                            threadSubNew.Start();
                                            Thread.Sleep(100);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The whole difficulty list is serialized into the log.
                            objectDr.InsertExternalRedisSyncAPILogs(apiName + "Difficulty", JsonConvert.SerializeObject(allData),
                            ex.Message + ";" + ex.StackTrace, "");
                        }
                    }
                    result = "success";
                }

                //Result Sync
                if (prefix.ToLower() == "Result".ToLower())
                {
                    ThreadStart threadBegin = null;

                    // The call text is built by hand. The procedure name is bracket-quoted by
                    // QuoteProcedureName, and testRecId and examStreamClass become single-quoted
                    // literals with quotes doubled, so "a'b" becomes 'a''b'. Null values become
                    // ''.
                    query = string.Format("EXEC {0} '{1}','{2}'", QuoteProcedureName(entityName), (testRecId ?? "").Replace("'", "''"), (examStreamClass ?? "").Replace("'", "''"));
                    // Unlike the other branches, the data set is not checked for tables. Failures
                    // in building the result JSON escape this branch's catch and end in the outer
                    // catch with "failed".
                    SPResultDS = objectDr.ExecuteQueryBulk_EXT(query);
                    // accessToken is passed only to GenerateResultDataForRedis. The result entries
                    // to write are in reqData.json_data.
                    ExternalResultSyncJson reqData = GenerateResultDataForRedis(SPResultDS, prefix, accessToken, keyVal, testRecId);
                    ExternalResultSyncJson resultJSONData = new ExternalResultSyncJson();

                    var redisBatchSize = int.Parse(WebConfigurationManager.AppSettings["RedisThreadBatchSize"].ToString());
                    // Batches here are lists of StudentResultModel, split by the same full-batch
                    // and remainder arithmetic as the key/value branches.
                    var divisionFactor = reqData.json_data.Count / redisBatchSize;
                    try
                    {
                        if (divisionFactor == 0)
                        {
                            if (threadBegin == null)
                                threadBegin = delegate ()
                                {
                                    WorkerThreadResultData(reqData, host, redisService, prefix, keyVal, testRecId);
                                };

                            Thread thread = new Thread(threadBegin);
                            thread.Start();
                            Thread.Sleep(100);
                        }
                        else
                        {
                            for (var i = 0; i < divisionFactor; i++)
                            {
                                ThreadStart threadBeginSubNew = null;
                                List<StudentResultModel> newBatch = new List<StudentResultModel>();
                                for (var j = 0; j < redisBatchSize; j++)
                                {
                                    newBatch.Add(reqData.json_data[(i * redisBatchSize) + j]);
                                }
                                // batchResultData holds this batch, so assigning newBatch a new
                                // list for the remainder does not change what this thread writes.
                                List<StudentResultModel> batchResultData = newBatch;
                                Thread threadSuba = new Thread(delegate ()
                                {
                                    WorkerThreadSubmitNewResultData(reqData, host, redisService, prefix, keyVal, testRecId, batchResultData);
                                });
                                threadSuba.Start();
                                Thread.Sleep(100);

                                if (i == divisionFactor - 1)
                                {
                                    if (reqData.json_data.Count - (divisionFactor * redisBatchSize) > 0)
                                    {
                                        newBatch = new List<StudentResultModel>();
                                        for (var k = 0; k < reqData.json_data.Count - (divisionFactor * redisBatchSize); k++)
                                        {
                                            newBatch.Add(reqData.json_data[((i + 1) * redisBatchSize) + k]);
                                        }

                                        if (threadBeginSubNew == null)
                                            threadBeginSubNew = delegate ()
                                            {
                                                WorkerThreadSubmitNewResultData(reqData, host, redisService, prefix, keyVal, testRecId, newBatch);
                                            };
                                        Thread threadSubNew = new Thread(threadBeginSubNew);
                                        threadSubNew.Start();
                                        Thread.Sleep(100);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The whole result payload is serialized into the log.
                        objectDr.InsertExternalRedisSyncAPILogs(apiName + "Result", JsonConvert.SerializeObject(reqData),
                        ex.Message + ";" + ex.StackTrace, "");
                    }
                    result = "success";
                }

                returnResponse = result;

            }
            catch (Exception ex)
            {
                // The log input lists every argument under a label, with nulls shown as empty, so
                // the failed call can be reproduced. The access token is included in that text.
                StringBuilder sbInput = new StringBuilder();
                sbInput.Append("accessToken: ");
                sbInput.Append(String.IsNullOrEmpty(accessToken) ? "" : accessToken);
                sbInput.Append(";prefix: ");
                sbInput.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                sbInput.Append(";entityName: ");
                sbInput.Append(String.IsNullOrEmpty(entityName) ? "" : entityName);
                sbInput.Append(";testRecId: ");
                sbInput.Append(String.IsNullOrEmpty(testRecId) ? "" : testRecId);
                sbInput.Append(";keyVal: ");
                sbInput.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                sbInput.Append(";queryType: ");
                sbInput.Append(String.IsNullOrEmpty(queryType) ? "" : queryType);
                sbInput.Append(";examStreamClass: ");
                sbInput.Append(String.IsNullOrEmpty(examStreamClass) ? "" : examStreamClass);

                objectDr.InsertExternalRedisSyncAPILogs(apiName, sbInput.ToString(),
                            ex.Message + ";" + ex.StackTrace, "");
                returnResponse = "failed";
            }

            return returnResponse;
        }

        /// <summary>
        /// Quotes each part of a (possibly schema-qualified) procedure name as a delimited identifier
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string QuoteProcedureName(string name)
        {
            // Splits a possibly schema-qualified name on dots and bracket-quotes each part. An
            // already-bracketed part is first unwrapped and its "]]" turned back into "]", so
            // quoting is not applied twice. For example, "dbo.[My]]Proc]" becomes
            // "[dbo].[My]]Proc]", and a null name becomes "[]".
            string[] parts = (name ?? "").Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                // Every "]" inside a part is doubled, so the part cannot close its own delimiter
                // early.
                parts[i] = "[" + part.Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }

        // Redis writers that SyncDataAllRestAntheV2 starts on their own threads. The "All" forms write every
        // generated entry (the first argument is null there), the "New" forms one batch; RedisClassService
        // records the keys written and logs and swallows failures, so nothing is thrown on the thread.
        private void WorkerThreadSubmitAllPerformanceData(Dictionary<string, string> keyValData, string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, ExternalPerformanceDataSyncModel allData)
        {
            // A null dictionary is replaced. Entries are assigned through the indexer, so a
            // repeated key keeps its last value instead of throwing, unlike the Add calls in the
            // batch paths.
            keyValData = keyValData ?? new Dictionary<string, string>();
            foreach (var item in allData.PerformanceData) keyValData[item.key] = item.data;
            redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);
        }

        /// <summary>
        /// Writes just the batch dictionary it was given. The performance model passed alongside it
        /// is not read.
        /// </summary>
        private void WorkerThreadSubmitNewPerformanceData(string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, ExternalPerformanceDataSyncModel allData, Dictionary<string, string> keyValData)
            => redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);

        /// <summary>
        /// Receives the score dictionary already built by ToDictionary and writes it in one call.
        /// </summary>
        private void WorkerThreadSubmitAllScoreData(string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, Dictionary<string, string> keyValData)
            => redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);

        private void WorkerThreadSubmitNewScoreData(string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, Dictionary<string, string> keyValData)
            => redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);

        /// <summary>
        /// Builds the full dictionary from every difficulty entry in the same last-value-wins way
        /// as the performance worker.
        /// </summary>
        private void WorkerThreadSubmitAllDifficultyData(Dictionary<string, string> keyValData, string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, List<ExternalDifficultyDataModel> allData)
        {
            keyValData = keyValData ?? new Dictionary<string, string>();
            foreach (var item in allData) keyValData[item.key] = item.data;
            redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);
        }

        private void WorkerThreadSubmitNewDifficultyData(List<ExternalDifficultyDataModel> allData, string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, Dictionary<string, string> keyValData)
            => redisService.SaveDataInRedisV2(host, keyValData, prefix, testRecId);

        /// <summary>
        /// Sends the whole json_data list in one call. Unlike the SaveDataInRedisV2 writers,
        /// SyncResultInRedis also receives keyVal.
        /// </summary>
        private void WorkerThreadResultData(ExternalResultSyncJson reqData, string host, RedisClassService redisService, string prefix, string keyVal, string testRecId)
            => redisService.SyncResultInRedis(host, reqData.json_data, keyVal, prefix, testRecId);

        /// <summary>
        /// Sends only its batch of StudentResultModel entries. reqData is passed along but not
        /// read.
        /// </summary>
        private void WorkerThreadSubmitNewResultData(ExternalResultSyncJson reqData, string host, RedisClassService redisService, string prefix, string keyVal, string testRecId, List<StudentResultModel> newBatch)
            => redisService.SyncResultInRedis(host, newBatch, keyVal, prefix, testRecId);

        /// <summary>
        /// Get Redis Test keys count
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="Pattern"></param>
        /// <returns></returns>
        public int GetRedisKeysPatternCountRestV2(string accessToken, string Pattern)
        {
            DataRepository.ExternalResult.ExternalResultDr objectDr = new DataRepository.ExternalResult.ExternalResultDr();
            bool returnResult = false;
            int keyCount = 0;
            string key = string.Empty;

            try
            {
                // Uses the same AntheResultRedisServer setting as the sync method, so the count is
                // taken on the server the sync writes to.
                string redisHost = WebConfigurationManager.AppSettings["AntheResultRedisServer"].ToString();
                // The count of keys matching Pattern comes from
                // RedisClassService.GetRedisKeysCount. accessToken is only used in the failure
                // log.
                return new RedisClassService().GetRedisKeysCount(redisHost, Pattern);
            }
            catch (Exception ex)
            {
                StringBuilder sbInput = new StringBuilder();
                sbInput.Append(String.IsNullOrEmpty(accessToken) ? "" : accessToken);
                sbInput.Append(";");
                sbInput.Append(String.IsNullOrEmpty(Pattern) ? "" : Pattern);
                // Logged under the name GetRedisKeysPatternCountRest, with the token and the
                // pattern joined by ";".
                objectDr.InsertExternalRedisSyncAPILogs("GetRedisKeysPatternCountRest", sbInput.ToString(), ex.Message + ";" + ex.StackTrace, "");
                // Returns 0 on failure, so callers cannot tell an error from a pattern with no
                // matching keys without checking the logs.
                return keyCount;
            }
        }
    }
}
