/*
 * Pushes per-test data (performance, score, difficulty and result rows) to a remote sync service
 * over HTTP, and queries or deletes the keys held there. SyncDataAllRestAnthe picks a branch by
 * prefix and loads a DataSet through ExternalResultDr. It turns the data into keyed JSON payloads
 * with one of the Generate…ForRedis builders and posts each one through CallANTHESyncAPI. Keys the
 * service confirms are gathered in a local table and saved in a single AddRedisKeys_EXT call at
 * the end, while DeleteKeyFromRedisRestAnthe and GetRedisKeysCountByTestRecId read stored keys
 * back with GetRedisKeysForDelete. Failures are logged through InsertExternalRedisSyncAPILogs with
 * the access token masked or left out, and most methods return a fallback value rather than
 * throwing.
 */
using IxriDor.DataRepository.ExternalResult;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using static IxriDor.ViewModel.ExternalResultModel;
using System.IO;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {
        /// <summary>
        /// Syncs one category of data for a test and returns "success", "failed", or "" when prefix
        /// matches none of the four branches. The four prefix checks are separate ifs, but only one
        /// can match because their lowercase forms differ. Per-item failures are logged and
        /// skipped, so "success" means the branch ran to its end, not that every item was accepted.
        /// "failed" comes only from exceptions outside the per-item try blocks, such as a missing
        /// app setting, a null prefix or a failing database call.
        /// </summary>
        public string SyncDataAllRestAnthe(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            
            // Log source name; per-item failures append a branch suffix to it.
            var caller = "SyncDataAllRestAnthe";
            var Result = "";
            ExternalResultDr externalResultDr = new ExternalResultDr();
            ExternalRedisExceptionModel ExternalRedisException = new ExternalRedisExceptionModel();
            // Holds one row per key the service reports as stored. It fills up across the branch
            // loop and is written to the database only once at the end, so a throw before that
            // point loses every collected key.
            DataTable dt = new DataTable("Keys");
            dt.Columns.Add(new DataColumn("TestRecId", typeof(string)));
            dt.Columns.Add(new DataColumn("Prefix", typeof(string)));
            dt.Columns.Add(new DataColumn("RedisKey", typeof(string)));
            string query = string.Empty;
            try
            {
                var ds = new DataSet();
                string res = "Sync Unsuccessful";
                // Base address from config; each branch appends its own endpoint name. A missing
                // setting makes ToString throw into the outer catch, which returns "failed".
                var url = ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                #region Performance
                // Both sides are lowercased, so "performance" and "PERFORMANCE" both enter this
                // branch.
                if (prefix.ToLower() == "Performance".ToLower())
                {
                    url = url + "SyncPerformanceDataAllRest_Json";

                    ExternalPerformanceDataSyncModel ExternalPerformanceDataSyncModel = new ExternalPerformanceDataSyncModel();

                    // The builders read Tables[0] as the per-student rows and Tables[1] as the
                    // detail rows matched to them by RollNo.
                    ds = externalResultDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    // With no tables nothing is sent, yet Result is still set to "success" below.
                    if (ds.Tables.Count != 0)
                    {
                        // Each returned model already carries its key and JSON data string; only
                        // the access token is added here.
                        ExternalPerformanceDataSyncModel.PerformanceData = GeneratePerformaceDataForRedis(ds, prefix, keyVal, testRecId);
                        for (int i = 0; i < ExternalPerformanceDataSyncModel.PerformanceData.Count; i++)
                        {
                            var jsonData2 = string.Empty;
                            // Each item has its own try, so one failed post or unreadable reply is
                            // logged and the loop moves on to the next item.
                            try
                            { 
                                ExternalPerformanceDataModel ExternalPerformanceDataModel = ExternalPerformanceDataSyncModel.PerformanceData[i];
                                ExternalPerformanceDataModel.AccessToken = accessToken;
                                // The token is serialized into the body, which is why the catch
                                // masks it before logging jsonData2.
                                jsonData2 = JsonConvert.SerializeObject(ExternalPerformanceDataModel);
                                res = CallANTHESyncAPI(url, jsonData2);
                                // The reply is a JSON object whose named property holds a second
                                // JSON string, so it is parsed twice: first to a string
                                // dictionary, then that value to RedisResponseModel. An empty
                                // reply deserializes to null, and the index then throws into the
                                // catch.
                                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                                var message = JsonConvert.DeserializeObject<RedisResponseModel>(dictionary["SyncPerformanceDataAllRest_JsonResult"]);
                                // Only confirmed items get a key row. The key is the one this side
                                // built, not one read from the reply.
                                if(message.isSuccess == true)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["Prefix"] = prefix;
                                    dr["RedisKey"] = ExternalPerformanceDataModel.key;
                                    dr["TestRecId"] = testRecId;
                                    dt.Rows.Add(dr);
                                }
                                ExternalPerformanceDataModel = new ExternalPerformanceDataModel();
                            }
                            catch (Exception ex)
                            {
                                // Every occurrence of the token in the logged payload is replaced
                                // with "***".
                                externalResultDr.InsertExternalRedisSyncAPILogs(caller+"_Performance",MaskAccessToken(jsonData2, accessToken),ex.Message+";"+ex.StackTrace, "");
                            }
                        }
                    }
                    Result = "success";
                }
                #endregion

                #region Score
                if (prefix.ToLower() == "Score".ToLower())
                {
                    url = url + "SyncTestDataAllRest_Json";
                    List<ExternalTestDataModel> ExternalTestDataModel = new List<ExternalTestDataModel>();

                    ds = externalResultDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    if (ds.Tables.Count != 0)
                    {
                        // The send loop matches the performance branch; only the builder differs,
                        // in how it renames and rewrites the score column.
                        ExternalTestDataModel = GenerateScoreDataForRedis(ds, prefix, keyVal, testRecId);
                        for (int i = 0; i < ExternalTestDataModel.Count; i++)
                        {
                            var jsonData2 = string.Empty;
                            try
                            {
                                ExternalTestDataModel Test = ExternalTestDataModel[i];
                                Test.AccessToken = accessToken;
                                jsonData2 = JsonConvert.SerializeObject(Test);
                                res = CallANTHESyncAPI(url, jsonData2);
                                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                                // Same double parse, read from the score endpoint's result
                                // property.
                                var message = JsonConvert.DeserializeObject<RedisResponseModel>(dictionary["SyncTestDataAllRest_JsonResult"]);
                                if (message.isSuccess == true)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["Prefix"] = prefix;
                                    dr["RedisKey"] = Test.key;
                                    dr["TestRecId"] = testRecId;
                                    dt.Rows.Add(dr);
                                }
                                Test = new ExternalTestDataModel();
                            }
                            catch (Exception ex)
                            {
                                externalResultDr.InsertExternalRedisSyncAPILogs(caller + "Score", MaskAccessToken(jsonData2, accessToken), ex.Message + ";" + ex.StackTrace, "");
                            }
                        }
                    }
                    Result = "success";
                }
                #endregion

                #region Difficulty
                if (prefix.ToLower() == "Difficulty".ToLower())
                {
                    // Difficulty follows the performance path with its own endpoint and result
                    // property name.
                    url = url + "SyncDifficultyDataAllRest_Json";
                    List<ExternalDifficultyDataModel> ExternalDifficultyDataModel = new List<ExternalDifficultyDataModel>();

                    ds = externalResultDr.GetDataFromEntity_EXT(entityName, testRecId, queryType, "");
                    if (ds.Tables.Count != 0)
                    {
                        ExternalDifficultyDataModel = GenerateDifficultyDataForRedis(ds, prefix, keyVal, testRecId);
                        for (int i = 0; i < ExternalDifficultyDataModel.Count; i++)
                        {
                            var jsonData2 = string.Empty;
                            try
                            {
                                ExternalDifficultyDataModel Difficulty = ExternalDifficultyDataModel[i];
                                Difficulty.AccessToken = accessToken;
                                jsonData2 = JsonConvert.SerializeObject(Difficulty);
                                res = CallANTHESyncAPI(url, jsonData2);
                                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                                var message = JsonConvert.DeserializeObject<RedisResponseModel>(dictionary["SyncDifficultyDataAllRest_JsonResult"]);
                                if (message.isSuccess == true)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["Prefix"] = prefix;
                                    dr["RedisKey"] = Difficulty.key;
                                    dr["TestRecId"] = testRecId;
                                    dt.Rows.Add(dr);
                                }
                                Difficulty = new ExternalDifficultyDataModel();
                            }
                            catch (Exception ex)
                            {
                                externalResultDr.InsertExternalRedisSyncAPILogs(caller + "Difficulty", MaskAccessToken(jsonData2, accessToken), ex.Message + ";" + ex.StackTrace, "");
                            }
                        }
                    }
                    Result = "success";
                }
                #endregion

                #region Result
                if (prefix.ToLower() == "Result".ToLower())
                {
                    url = url + "SyncResultDataAllRest_Json";
                    // The procedure name is bracket-quoted, and both arguments pass through
                    // EscapeSqlLiteral before being wrapped in single quotes. With entityName
                    // dbo.GetRes, testRecId 15 and examStreamClass X, and literals left unchanged
                    // by escaping, the text becomes EXEC [dbo].[GetRes] '15','X'.
                    query = string.Format("EXEC {0} '{1}','{2}'", QuoteSqlObjectName(entityName), EscapeSqlLiteral(testRecId), EscapeSqlLiteral(examStreamClass));
                    // No table-count guard here; the builder falls back to an empty table when the
                    // DataSet has none.
                    ds = externalResultDr.ExecuteQueryBulk_EXT(query);
                    ExternalResultSyncJson ExternalResultSyncJson = new ExternalResultSyncJson();
                    // The builder wraps every student row in one object; the loop below resends
                    // them one student per request.
                    ExternalResultSyncJson = GenerateResultDataForRedis(ds,prefix,accessToken,keyVal,testRecId);
                    for (int i = 0; i < ExternalResultSyncJson.json_data.Count; i++)
                    {
                        // A fresh wrapper per student, so each request carries a single-element
                        // json_data list plus the shared keyVal, prefix, testRecId and token.
                        ExternalResultSyncJson ExternalResultSync = new ExternalResultSyncJson();
                        RedisResultResponseModel redisResultResponseModel = new RedisResultResponseModel();
                        try
                        {
                            ExternalResultSync.keyVal = keyVal;
                            ExternalResultSync.prefix = prefix;
                            ExternalResultSync.testRecId = testRecId;
                            ExternalResultSync.accessToken = accessToken;
                            
                            ExternalResultSync.json_data = new List<StudentResultModel>();
                            ExternalResultSync.json_data.Add(ExternalResultSyncJson.json_data[i]);
                            var object2 = JsonConvert.SerializeObject(ExternalResultSync);
                            res = CallANTHESyncAPI(url, object2);
                            var dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                            // Parsed to RedisResultResponseModel, which carries the key the
                            // service assigned.
                            var message = JsonConvert.DeserializeObject<RedisResultResponseModel>(dictionary["SyncResultDataAllRest_JsonResult"]);
                            if (message.isSuccess == true)
                            {
                                DataRow dr = dt.NewRow();
                                dr["Prefix"] = prefix;
                                // The stored key comes from the reply here, since this side builds
                                // no key for result rows.
                                dr["RedisKey"] = message.key;
                                dr["TestRecId"] = testRecId;
                                dt.Rows.Add(dr);
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            // The wrapper is serialized again for the log, with the token masked.
                            externalResultDr.InsertExternalRedisSyncAPILogs(caller + "Result", MaskAccessToken(JsonConvert.SerializeObject(ExternalResultSync), accessToken), ex.Message + ";" + ex.StackTrace, "");
                        }
                        
                        
                    }
                    Result = "success";
                }
                #endregion
                // Runs for every prefix, including one that matched no branch, in which case the
                // table has no rows.
                externalResultDr.AddRedisKeys_EXT(dt);
                return Result;
            }
            catch (Exception ex)
            {
                // Logs every argument, with the token reduced to "***" or empty, so the failing
                // call can be traced from the log.
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("accessToken: ");
                stringBuilder.Append(String.IsNullOrEmpty(accessToken) ? "" : "***");
                stringBuilder.Append(";prefix: ");
                stringBuilder.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                stringBuilder.Append(";entityName: ");
                stringBuilder.Append(String.IsNullOrEmpty(entityName) ? "" : entityName);
                stringBuilder.Append(";testRecId: ");
                stringBuilder.Append(String.IsNullOrEmpty(testRecId) ? "" : testRecId);
                stringBuilder.Append(";keyVal: ");
                stringBuilder.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                stringBuilder.Append(";queryType: ");
                stringBuilder.Append(String.IsNullOrEmpty(queryType) ? "" : queryType);
                stringBuilder.Append(";examStreamClass: ");
                stringBuilder.Append(String.IsNullOrEmpty(examStreamClass) ? "" : examStreamClass);
                externalResultDr.InsertExternalRedisSyncAPILogs(caller, stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return "failed";

            }
        }

        /// <summary>
        /// Replaces every occurrence of the token in text with "***". Null or empty text is
        /// returned as is. An empty token also returns text unchanged, because String.Replace
        /// rejects an empty search string.
        /// </summary>
        private static string MaskAccessToken(string text, string accessToken)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(accessToken))
            {
                return text;
            }
            return text.Replace(accessToken, "***");
        }

        /// <summary>
        /// Wraps each dot-separated part of a SQL object name in square brackets so it is read as
        /// one identifier. Parts that are already bracketed are unwrapped first, with doubled ]]
        /// collapsed, so quoting is not applied twice. Example: dbo.[a]]b] splits into dbo and
        /// [a]]b]; the second unwraps to a]b, and both are requoted to give [dbo].[a]]b].
        /// </summary>
        private static string QuoteSqlObjectName(string name)
        {
            // Null, empty or whitespace names are returned unchanged rather than quoted as [].
            if (string.IsNullOrWhiteSpace(name))
            {
                return name;
            }
            var parts = name.Split('.').Select(p =>
            {
                // Spaces around a part, as in "dbo . proc", are trimmed before quoting.
                var part = p.Trim();
                if (part.Length >= 2 && part.StartsWith("[") && part.EndsWith("]"))
                {
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                }
                // Any ] inside the name is doubled, the escape T-SQL uses inside bracketed
                // identifiers.
                return "[" + part.Replace("]", "]]") + "]";
            });
            return string.Join(".", parts);
        }

        /// <summary>
        /// Posts json_data as a UTF-8 text/plain body to URL and returns the response body with all
        /// CR and LF characters removed. It returns "" when a response arrives with a status other
        /// than OK. On any exception it logs the URL without its query string and returns the
        /// exception message in place of a body. Callers that parse the result as JSON meet either
        /// fallback as a parse failure or a null dictionary, which their own catch handles.
        /// </summary>
        private string CallANTHESyncAPI(string URL, string json_data)
        {
            string result = string.Empty;
            ExternalResultDr externalResultDr = new ExternalResultDr();

            try
            {
                HttpWebRequest httpWebRequest = WebRequest.Create(URL.ToString()) as HttpWebRequest;
                // UTF-8 encoding keeps non-ASCII characters intact, and ASCII text is encoded
                // to the same bytes as before.
                byte[] array = System.Text.Encoding.UTF8.GetBytes(json_data);
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "text/plain";
                    // The length comes from the encoded bytes, not the string length, so
                    // multi-byte characters are counted correctly.
                    httpWebRequest.ContentLength = (long)array.Length;
                    // The body must be written before GetResponse. An empty json_data, as
                    // DeleteKeyFromRedisRestAnthe sends, gives a POST of zero length.
                    httpWebRequest.GetRequestStream().Write(array, 0, array.Length);
                    using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                            {
                                result = streamReader.ReadToEnd();
                                // Raw line breaks, such as those in indented JSON, are removed.
                                // Escaped \n sequences inside JSON strings are two characters and
                                // stay.
                                result = result.Replace("\n", "");
                                result = result.Replace("\r", "");
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Only the part before '?' is logged, which keeps query-string values such as the
                // access token out of the log.
                stringBuilder.Append(String.IsNullOrEmpty(URL) ? "" : URL.Split('?')[0]);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(json_data) ? "" : URL.Split('?')[0]);
                externalResultDr.InsertExternalRedisSyncAPILogs("CallANTHESyncAPI", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                // The message is returned as if it were a reply; callers do not tell the two
                // apart.
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds one performance payload per student row that has a RollNo. Tables[0] supplies the
        /// student rows and key columns. From Tables[1], the rows with the same RollNo are copied
        /// into a clone and serialized as the data string. With only one table, Tables[1] throws
        /// and the outer catch returns the empty list. A row that throws is logged and skipped, and
        /// earlier rows stay in the list.
        /// </summary>
        public List<ExternalPerformanceDataModel> GeneratePerformaceDataForRedis(DataSet dataSet, string type, string keyVal, string testRecId = "")
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            List<ExternalPerformanceDataModel> mrpList = new List<ExternalPerformanceDataModel>();
            try
            {
                var studentCols = new DataTable();
                var testCols = new DataTable();
                // With zero tables both stay empty, the loop does nothing and an empty list is
                // returned.
                if (dataSet.Tables.Count != 0)
                {
                    studentCols = dataSet.Tables[0];
                    testCols = dataSet.Tables[1];
                }
                var str1 = keyVal.Split(',');
                // keyVal is a comma-separated list of column names in Tables[0], each trimmed, so
                // "TestId, RollNo" yields TestId and RollNo.
                List<string> KeyColsName = str1.Select(p => p.Trim()).ToList();
                string keyColValue = string.Empty;
                

                foreach (DataRow drStudentCol in studentCols.Rows)
                {
                    ExternalPerformanceDataModel ExternalPerformanceDataModel = new ExternalPerformanceDataModel();
                    try
                    {
                        // Clone copies only the schema, giving an empty table of the same shape to
                        // collect this student's rows.
                        DataTable testDataWorking = testCols.Clone();
                        var oldRollNo = drStudentCol["RollNo"].ToString();
                        // Students with a blank RollNo produce no payload.
                        if (!string.IsNullOrWhiteSpace(oldRollNo))
                        {
                            // A DataTable.Select filter string that compares RollNo as a quoted
                            // string value.
                            DataRow[] dr = testCols.Select("RollNo = '" + oldRollNo + "'");
                            // Rows are copied by value, because a DataRow that already belongs to
                            // testCols cannot be added to another table.
                            testDataWorking = ToDataTable(dr, testDataWorking);
                            // The first column of the copied detail rows is dropped, so it does
                            // not appear in the data string.
                            testDataWorking.Columns.RemoveAt(0);

                            var dataString = "No Data";
                            foreach (string KeyColName in KeyColsName)
                            {
                                
                                // The first key column is prefixed with type, and the rest are
                                // joined with underscores. With type Performance, key columns
                                // TestId and RollNo, and values 12 and A7, the key becomes
                                // Performance12_A7. keyColValue is declared outside the loop, so
                                // it must be empty whenever a row starts.
                                keyColValue += string.IsNullOrEmpty(keyColValue) ? (type + drStudentCol[KeyColName].ToString()).Trim() : "_" + drStudentCol[KeyColName].ToString().Trim();
                            }
                            // Produces a JSON array with one object per matching detail row; a
                            // student with no matching rows gets [].
                            dataString = datatabletostring(testDataWorking);
                            ExternalPerformanceDataModel.data = dataString;
                            ExternalPerformanceDataModel.key = keyColValue;
                            mrpList.Add(ExternalPerformanceDataModel);
                            // Reset on success here. If a row throws partway through, the partial
                            // key is what the catch logs, and the catch then resets it.
                            keyColValue = string.Empty;
                        }
                        
                    }
                    
                    catch (Exception ex)
                    {
                        // The partial key built before the failure is logged to identify the row.
                        externalResultDr.InsertExternalRedisSyncAPILogs("GeneratePerformaceDataForRedis_InternalLoop",keyColValue, ex.Message+";"+ex.StackTrace, "");
                        keyColValue = string.Empty;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(type) ? "" : type);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                externalResultDr.InsertExternalRedisSyncAPILogs("GeneratePerformaceDataForRedis", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return mrpList;
            }
            return mrpList;
        }

        /// <summary>
        /// Uses the same pairing and key scheme as the performance builder, differing only in how
        /// the score column is shown. The detail column ScoreString is renamed after the student's
        /// RollNo before serializing, and a marker in that name is rewritten afterwards. A detail
        /// table without ScoreString makes every row throw and be logged, so the list comes back
        /// empty.
        /// </summary>
        public List<ExternalTestDataModel> GenerateScoreDataForRedis(DataSet dataSet, string type, string keyVal, string testRecId= "")
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            List<ExternalTestDataModel> mrpList = new List<ExternalTestDataModel>();
            try
            {
                var studentCols = new DataTable();
                var testCols = new DataTable();
                if (dataSet.Tables.Count != 0)
                {
                    studentCols = dataSet.Tables[0];
                    testCols = dataSet.Tables[1];
                }
                var str1 = keyVal.Split(',');
                List<string> KeyColsName = str1.Select(p => p.Trim()).ToList();
                string keyColValue = string.Empty;
                foreach (DataRow drStudentCol in studentCols.Rows)
                {
                    ExternalTestDataModel ExternalTestDataModel = new ExternalTestDataModel();
                    try
                    {
                        DataTable testDataWorking = testCols.Clone();
                        var oldRollNo = drStudentCol["RollNo"].ToString();
                        if (!string.IsNullOrWhiteSpace(oldRollNo))
                        {
                            DataRow[] dr = testCols.Select("RollNo = '" + oldRollNo + "'");
                            testDataWorking = ToDataTable(dr, testDataWorking);
                            testDataWorking.Columns.RemoveAt(0);
                            // For RollNo A7 the new name is Roll_Replace_No.(A7). After
                            // serializing, "_Replace_" becomes a space, so the JSON property reads
                            // "Roll No.(A7)".
                            var rollNoChange = "Roll_Replace_No.(" + oldRollNo + ")";
                            // The rename needs the column to survive RemoveAt(0), so ScoreString
                            // must not be the first detail column.
                            testDataWorking.Columns["ScoreString"].ColumnName = rollNoChange;
                            testDataWorking.AcceptChanges();
                            var dataString = "No Data";
                            
                            foreach (string KeyColName in KeyColsName)
                            {
                                keyColValue += string.IsNullOrEmpty(keyColValue) ? (type + drStudentCol[KeyColName].ToString()).Trim() : "_" + drStudentCol[KeyColName].ToString().Trim();
                            }
                            dataString = datatabletostring(testDataWorking);
                            // The replace runs over the whole JSON text, so any "_Replace_" inside
                            // a data value is changed too.
                            var newDataString = dataString.Replace("_Replace_", " ");
                            ExternalTestDataModel.data = newDataString;
                            ExternalTestDataModel.key = keyColValue;
                            mrpList.Add(ExternalTestDataModel);
                            keyColValue = string.Empty;

                        }
                    }
                    catch (Exception ex)
                    {
                        externalResultDr.InsertExternalRedisSyncAPILogs("GenerateScoreDataForRedis_InternalLoop", keyColValue, ex.Message + ";" + ex.StackTrace, "");
                        keyColValue = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(type) ? "" : type);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                externalResultDr.InsertExternalRedisSyncAPILogs("GenerateScoreDataForRedis", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return mrpList;
            }
            return mrpList;
        }

        /// <summary>
        /// Follows the performance builder's steps exactly: the same table pairing, RollNo filter,
        /// first-column removal and key format, with no column renaming.
        /// </summary>
        public List<ExternalDifficultyDataModel> GenerateDifficultyDataForRedis(DataSet dataSet, string type, string keyVal, string testRecId = "")
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            List<ExternalDifficultyDataModel> mrpList = new List<ExternalDifficultyDataModel>();
            try
            {
                var studentCols = new DataTable();
                var testCols = new DataTable();
                if (dataSet.Tables.Count != 0)
                {
                    studentCols = dataSet.Tables[0];
                    testCols = dataSet.Tables[1];
                }
                var str1 = keyVal.Split(',');
                List<string> KeyColsName = str1.Select(p => p.Trim()).ToList();
                string keyColValue = string.Empty;
                foreach (DataRow drStudentCol in studentCols.Rows)
                {
                    ExternalDifficultyDataModel ExternalDifficultyDataModel = new ExternalDifficultyDataModel();
                    try
                    {
                        DataTable testDataWorking = testCols.Clone();
                        var oldRollNo = drStudentCol["RollNo"].ToString();
                        if (!string.IsNullOrWhiteSpace(oldRollNo))
                        {
                            DataRow[] dr = testCols.Select("RollNo = '" + oldRollNo + "'");
                            testDataWorking = ToDataTable(dr, testDataWorking);
                            testDataWorking.Columns.RemoveAt(0);
                            var dataString = "No Data";
                            foreach (string KeyColName in KeyColsName)
                            {
                                keyColValue += string.IsNullOrEmpty(keyColValue) ? (type + drStudentCol[KeyColName].ToString()).Trim() : "_" + drStudentCol[KeyColName].ToString().Trim();
                            }
                            dataString = datatabletostring(testDataWorking);
                            ExternalDifficultyDataModel.data = dataString;
                            ExternalDifficultyDataModel.key = keyColValue;
                            mrpList.Add(ExternalDifficultyDataModel);
                            keyColValue = string.Empty;

                        }
                    }
                    catch (Exception ex)
                    {
                        externalResultDr.InsertExternalRedisSyncAPILogs("GenerateDifficultyDataForRedis_InternalLoop", keyColValue, ex.Message + ";" + ex.StackTrace, "");
                        keyColValue = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(type) ? "" : type);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                externalResultDr.InsertExternalRedisSyncAPILogs("GenerateDifficultyDataForRedis", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return mrpList;
            }
            return mrpList;

        }

        /// <summary>
        /// Converts every row of Tables[0] to a StudentResultModel list with DatatableToList and
        /// bundles it with the token, keyVal and testRecId. type is used only in the failure log.
        /// prefix is not set here; the caller sets it on each per-student wrapper it sends.
        /// </summary>
        public ExternalResultSyncJson GenerateResultDataForRedis(DataSet dataSet, string type, string accessToken, string keyVal, string testRecId="")
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            ExternalResultSyncJson ExternalResultSyncJson = new ExternalResultSyncJson();
            try
            {
                var testCols = new DataTable();
                // With zero tables an empty DataTable is used, so the conversion runs on no rows.
                if (dataSet.Tables.Count != 0)
                {
                    testCols = dataSet.Tables[0];
                }
                List<StudentResultModel> studentResultModel = DatatableToList(testCols);
                ExternalResultSyncJson.accessToken = accessToken;
                ExternalResultSyncJson.json_data = studentResultModel;
                ExternalResultSyncJson.keyVal = keyVal;
                ExternalResultSyncJson.testRecId = testRecId;

            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(type) ? "" : type);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(keyVal) ? "" : keyVal);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(accessToken) ? "" : "***");
                externalResultDr.InsertExternalRedisSyncAPILogs("GenerateResultDataForRedis", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return ExternalResultSyncJson;
            }
            return ExternalResultSyncJson;

        }

        /// <summary>
        /// Reads the stored keys for this test and prefix from the database and asks the service to
        /// delete each one in its own request. The token and key go in the query string, and the
        /// body is empty. Replies are not checked and CallANTHESyncAPI catches its own errors, so
        /// "success" is returned once every key has been attempted. "failed" comes from a missing
        /// setting, a failing key query or a missing DBKey column.
        /// </summary>
        public string DeleteKeyFromRedisRestAnthe(string accessToken, string TestRecId, string prefix)
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            string res = string.Empty;
            string Result = "failed";
            try
            {
                var url = ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                url = url + "DeleteKeyFromRedisRest";
                DataTable dt = new DataTable();
                dt = externalResultDr.GetRedisKeysForDelete(TestRecId, prefix);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Each stored key from the DBKey column gets its own request URL.
                        string urlKey = url + "?accessToken=" + accessToken + "&key=" + dt.Rows[i]["DBKey"].ToString();
                        res = CallANTHESyncAPI(urlKey, "");
                    }
                }
                Result = "success";
            }
            catch(Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(accessToken) ? "" : "***");
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(TestRecId) ? "" : TestRecId);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                externalResultDr.InsertExternalRedisSyncAPILogs("DeleteKeyFromRedisRestAnthe", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return Result;
            }
            return Result;
        }
        /// <summary>
        /// Asks the service how many keys match Pattern, using a GET with the token and pattern in
        /// the query string. The reply is read as a JSON object of integer values, and the count
        /// under GetRedisKeyCountWithPatternResult is returned. Any failure, including an empty
        /// reply, a missing property or a non-integer value, is logged and returns 0.
        /// </summary>
        public int GetRedisKeysPatternCountRest(string accessToken, string Pattern)
        {
            ExternalResultDr externalResultDr = new ExternalResultDr();
            bool success = false;
            int numericCount = 0;
            string res = string.Empty;
            try
            {
                var url = ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                url += "GetRedisKeyCountWithPattern?accessToken=" + accessToken + "&Pattern=" + Pattern;
                HttpWebRequest httpWebRequest = WebRequest.Create(url.ToString()) as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "GET";
                    using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                            {
                                res = streamReader.ReadToEnd();
                                res = res.Replace("\n", "");
                                res = res.Replace("\r", "");

                            }
                        }
                    }
                }
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, int>>(res);
                // The value is already an int, so the trip through ToString and TryParse succeeds
                // whenever the property exists.
                success = int.TryParse(dictionary["GetRedisKeyCountWithPatternResult"].ToString(), out numericCount);
                if(success)
                {
                    return numericCount;
                }
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(accessToken) ? "" : "***");
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(Pattern) ? "" : Pattern);
                externalResultDr.InsertExternalRedisSyncAPILogs("GetRedisKeysPatternCountRest", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return numericCount;
            }
            return numericCount;
        }

        /// <summary>
        /// Sends the pattern, prefix, testRecId and the keys stored in the database for that test
        /// and prefix to the service in one POST, and returns the count the service reports. With
        /// no stored keys an empty list is sent. Failures, including an empty or non-JSON reply,
        /// are logged and return 0.
        /// </summary>
        public int GetRedisKeysCountByTestRecId(string accessToken, string pattern, string testrecid,string prefix)
        {
            DataTable RedisDelKeys = new DataTable();
            ExternalResultDr externalResultDr = new ExternalResultDr();
            int numericCount = 0;
            bool success = false;
            try
            {
                var url = ConfigurationManager.AppSettings["ExternalResultAPIURL"].ToString();
                url += "GetRedisKeysCountByTestRecIdAnthe";
                RedisKeyCountTestRecIdRequestModel redisKeyCountTestRecIdRequestModel = new RedisKeyCountTestRecIdRequestModel();
                redisKeyCountTestRecIdRequestModel.accessToken = accessToken;
                redisKeyCountTestRecIdRequestModel.pattern = pattern;
                redisKeyCountTestRecIdRequestModel.prefix = prefix;
                redisKeyCountTestRecIdRequestModel.testRecId = testrecid;
                List<string> keysfromDB = new List<string>();
                // Same key lookup DeleteKeyFromRedisRestAnthe uses, so both work on the same set
                // of DBKey values.
                RedisDelKeys = externalResultDr.GetRedisKeysForDelete(testrecid,prefix);
                if(RedisDelKeys.Rows.Count > 0)
                {
                    for(int i=0; i< RedisDelKeys.Rows.Count; i++)
                    {
                        keysfromDB.Add(RedisDelKeys.Rows[i]["DBKey"].ToString());
                    }
                }
                redisKeyCountTestRecIdRequestModel.TestRecIdKeys = keysfromDB;
                var object1 = JsonConvert.SerializeObject(redisKeyCountTestRecIdRequestModel);
                var Result = CallANTHESyncAPI(url, object1);
                var dictionary = JsonConvert.DeserializeObject<Dictionary<string, int>>(Result);
                // TryParse of an int's own text succeeds, so this returns the service's count as
                // sent.
                success = int.TryParse(dictionary["GetRedisKeysCountByTestRecIdAntheResult"].ToString(), out numericCount);
                return numericCount;
            }
            catch (Exception ex)
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(String.IsNullOrEmpty(accessToken) ? "" : "***");
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(pattern) ? "" : pattern);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(testrecid) ? "" : testrecid);
                stringBuilder.Append(";");
                stringBuilder.Append(String.IsNullOrEmpty(prefix) ? "" : prefix);
                externalResultDr.InsertExternalRedisSyncAPILogs("GetRedisKeysCountByTestRecId", stringBuilder.ToString(), ex.Message + ";" + ex.StackTrace, "");
                return numericCount;
            }
        }

        

        /// <summary>
        /// Appends a copy of each row's values to dt by column position and returns the same dt
        /// instance. Copying ItemArray instead of the row itself is what lets rows from another
        /// table be added. dt needs at least as many columns, with compatible types, which
        /// testCols.Clone() provides.
        /// </summary>
        public DataTable ToDataTable(DataRow[] dv, DataTable dt)
        {
            foreach (DataRow dr in dv)
            {
                var row = dr.ItemArray;
                dt.Rows.Add(row);
            }
            return dt;
        }
        /// <summary>
        /// Serializes a table to a JSON array with one object per row, keyed by column name in
        /// column order. A table with columns Q and Mark and one row (1, 4) gives
        /// [{"Q":1,"Mark":4}]; a table with no rows gives [].
        /// </summary>
        public string datatabletostring(DataTable data)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();

            Dictionary<string, object> nRow;
            foreach (DataRow dr in data.Rows)
            {
                nRow = new Dictionary<string, object>();
                foreach (DataColumn col in data.Columns)
                {
                    // Column names are unique within a DataTable, so Add never meets a duplicate
                    // key here.
                    nRow.Add(col.ColumnName, dr[col]);
                }
                list.Add(nRow);
            }
            // JavaScriptSerializer has a default maximum output length. A very large table makes
            // Serialize throw, and the calling builder's catch logs and skips that row.
            string jsonResult = serializer.Serialize(list);
            return jsonResult;
        }

    }
}
