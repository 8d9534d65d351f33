/*
 * Reconciles and deletes Redis keys that the database lists for a test record, refreshes dummy
 * master rows from a SalesForce exam-details call, and moves external-result messages through an
 * Amazon SQS queue. Each SQS method looks up the queue's credentials and endpoint in the first row
 * that ExternalResultDr.FetchDetailsForSQSQueue returns, and builds a new AmazonSQSClient for
 * region AP South 1 on every call. Fetching receives a batch of messages and hands each body to
 * ProcessExternalResultNew. It can then delete each message on its own thread through the delete
 * method, and it logs both per-message and per-batch rows. Exceptions are caught inside each
 * method and turned into a log row plus a returned status string, so callers receive text rather
 * than exceptions.
 */
using IxriDor.DataRepository.ExternalResult;
using IxriDor.Util;
using static IxriDor.ViewModel.ExternalResultModel;
using Amazon;
using Amazon.Runtime;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Configuration;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {

        /// <summary>
        /// Counts how many keys the database lists for testrecid and prefix also exist in Redis
        /// under pattern. Redis is scanned only when prefix matches Performance, Score, Difficulty
        /// or Result, ignoring case, so any other prefix leaves the Redis list empty and the count
        /// is 0. On any exception the inputs are logged and 0 is returned, because result1 is
        /// assigned only as the last step of the try.
        /// </summary>
        public int GetRedisKeysCountByTestRecIdV2(string accessToken, string pattern, string testrecid, string prefix)
        {
            DataTable dtKeys1;
            dtKeys1 = new DataTable();
            ExternalResultDr exdr1 = new ExternalResultDr();
            int result1 = 0;

            bool IsThreadAble = false;
            try
            {

                // A missing AntheResultRedisServer setting makes ToString throw, which lands in
                // the catch below and yields 0.
                string host = WebConfigurationManager.AppSettings["AntheResultRedisServer"].ToString();

                RedisKeyCountTestRecIdRequestModel requestData = new RedisKeyCountTestRecIdRequestModel();
                requestData.accessToken = accessToken;
                requestData.pattern = pattern;
                requestData.prefix = prefix;
                requestData.testRecId = testrecid;

                List<string> dbredisKeysForDelete = new List<string>();

                // Each row's DBKey column holds one Redis key name; these form the database side
                // of the comparison.
                dtKeys1 = exdr1.GetRedisKeysForDelete(testrecid, prefix);



                if (dtKeys1.Rows.Count > 0)
                {

                    for (int i = 0; i < dtKeys1.Rows.Count; i++)
                    {
                        dbredisKeysForDelete.Add(dtKeys1.Rows[i]["DBKey"].ToString());

                    }


                }


                bool IsValidBatch = false;


                List<string> redisKeys1 = new List<string>();
                // All four branches make the same GetKeysFromRedis call with pattern; prefix only
                // decides whether any scan happens.
                if (prefix.ToLower() == "Performance".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Score".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Difficulty".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Result".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }


                // An inner join counts matching pairs, not distinct keys. Database keys {a,b,c}
                // and Redis keys {b,c,d} give 2, but database keys {a,a} against Redis {a} also
                // give 2, so duplicate DBKey rows inflate the count.
                var result = from db in redisKeys1
                             join rd in dbredisKeysForDelete
                             on db equals rd
                             select new
                             {
                                 ID = db
                             };

                var total = (from p in result select p.ID).Count();

                result1 = total;

            }
            catch (Exception ex)
            {
                // The log payload is accessToken;pattern;testrecid;prefix with the token replaced
                // by *** when present and left empty when null or empty, so the token value never
                // reaches the log table.
                System.Text.StringBuilder sb = new StringBuilder();
                sb.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(pattern) ? "" : pattern);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(testrecid) ? "" : testrecid);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);

                exdr1.InsertExternalRedisSyncAPILogs("GetRedisKeysCountByTestRecId", sb.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return result1;
            }


            return result1;

        }

        /// <summary>
        /// Deletes the database-listed keys from Redis one call at a time, in row order. It returns
        /// "success" when the loop ends, including when there are no rows. If any call throws, the
        /// remaining rows are skipped, the inputs are logged with the token masked, and "failed" is
        /// returned. Unlike the multithreaded variant, it leaves the database key rows in place.
        /// </summary>
        public string DeleteKeyFromRedisRestAntheV2(string accessToken, string TestRecId, string prefix)
        {
            RedisClassService redisService = new RedisClassService();
            ExternalResultDr exdr = new ExternalResultDr();
            int deletedKeyCount = 0;
            var result = "failed";
            try
            {

                string host = WebConfigurationManager.AppSettings["AntheResultRedisServer"].ToString();


                DataTable dtKeys;
                dtKeys = exdr.GetRedisKeysForDelete(TestRecId,prefix);



                if (dtKeys.Rows.Count > 0)
                {

                    for (int i = 0; i < dtKeys.Rows.Count; i++)
                    {
                        // Each call's return value replaces the previous one in deletedKeyCount;
                        // the count is not accumulated or returned.
                        deletedKeyCount = redisService.DeleteKeyFromRedis(host, dtKeys.Rows[i]["DBKey"].ToString());

                    }


                }
                result = "success";

            }
            catch (Exception ex)
            {
                System.Text.StringBuilder sb = new StringBuilder();
                sb.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(TestRecId) ? "" : TestRecId);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);

                exdr.InsertExternalRedisSyncAPILogs("DeleteKeyFromRedisRestAnthe", sb.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return result;
            }
            return result;
        }

        /// <summary>
        /// Splits the database-listed keys into batches of RedisThreadDeleteBatchSize and deletes
        /// each batch through DeleteKeyFromRedisV2. When there are fewer rows than one batch, the
        /// delete runs synchronously and the database rows are removed afterwards. Otherwise one
        /// thread is started per full batch, plus one for the remainder, with a 100 ms pause after
        /// each start. The database rows are removed right after the last thread starts. The
        /// threads are not joined, so the database cleanup and the "success" return can happen
        /// before the Redis deletes finish.
        /// </summary>
        public string DeleteKeyFromRedisRestAntheV2_MultiThread(string accessToken, string TestRecId, string prefix)
        {
            RedisClassService redisService = new RedisClassService();
            ExternalResultDr exdr = new ExternalResultDr();
            int deletedKeyCount = 0;
            var result = "failed";
            try
            {

                DataTable dtKeys;


                dtKeys = exdr.GetRedisKeysForDelete(TestRecId, prefix);


                string host = WebConfigurationManager.AppSettings["AntheResultRedisServer"].ToString();


                // A non-numeric setting throws FormatException. A value of 0 makes the division
                // below throw DivideByZeroException once rows exist. Both are caught, logged and
                // return "failed".
                int batchsize = int.Parse(WebConfigurationManager.AppSettings["RedisThreadDeleteBatchSize"].ToString());



                if (dtKeys.Rows.Count > 0)
                {
                    // Example: 25 rows with batch size 10 give division 2. Threads take rows 0–9
                    // and 10–19, and on the last iteration a third thread takes the 5 remaining
                    // rows 20–24.
                    int division = dtKeys.Rows.Count / batchsize;

                    // Example: 7 rows with batch size 10 give division 0, so all 7 keys go in one
                    // synchronous call.
                    if (division == 0)
                    {
                        List<string> keyBatch = new List<string>();
                        for (int i = 0; i < dtKeys.Rows.Count; i++)
                        {
                            keyBatch.Add(dtKeys.Rows[i]["DBKey"].ToString());

                        }
                        redisService.DeleteKeyFromRedisV2(host, keyBatch);
                        exdr.DeleteKeysFromDBAFterRedisDelete(TestRecId, prefix);
                    }
                    else
                    {
                        for (int j = 0; j < division; j++)
                        {
                            ThreadStart tsProcess = null;

                            List<string> keyBatch = new List<string>();
                            for (int i = 0; i < batchsize; i++)
                            {
                                // Batch j covers rows j*batchsize through j*batchsize+batchsize-1,
                                // so full batches never overlap.
                                keyBatch.Add(dtKeys.Rows[j * batchsize + i]["DBKey"].ToString());

                            }
                            var batch = keyBatch; // each thread keeps its own batch; a failure is logged by the service and must not end the host
                            Thread obj = new Thread(() => { try { redisService.DeleteKeyFromRedisV2(host, batch); } catch { } });
                            obj.Start();
                            Thread.Sleep(100);

                            // The remainder batch and the database cleanup run only inside the
                            // final iteration, so each happens exactly once.
                            if (j == division - 1)
                            {
                                // The remainder is the row count minus the rows the full batches
                                // covered. Its rows start at (j+1)*batchsize, right after the last
                                // full batch.
                                if ((dtKeys.Rows.Count - division * batchsize) > 0)
                                {
                                    keyBatch = new List<string>();
                                    for (int i = 0; i < dtKeys.Rows.Count - division * batchsize; i++)
                                    {
                                        keyBatch.Add(dtKeys.Rows[(j + 1) * batchsize + i]["DBKey"].ToString());

                                    }
                                    // As with the thread above, the empty catch means a failed
                                    // batch delete never reaches the outer catch and never changes
                                    // the returned "success".
                                    tsProcess = new ThreadStart(() => { try { redisService.DeleteKeyFromRedisV2(host, keyBatch); } catch { } });
                                    Thread obj1 = new Thread(tsProcess);
                                    obj1.Start();
                                    Thread.Sleep(100);
                                }

                                // The database key rows are removed regardless of whether the
                                // Redis deletes started above have completed or succeeded.
                                exdr.DeleteKeysFromDBAFterRedisDelete(TestRecId, prefix);
                            }
                        }
                    }
                }
                result = "success";

            }
            catch (Exception ex)
            {
                System.Text.StringBuilder sb = new StringBuilder();
                sb.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(TestRecId) ? "" : TestRecId);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);

                exdr.InsertExternalRedisSyncAPILogs("DeleteKeyFromRedisRestAnthe", sb.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return result;
            }
            return result;
        }

        /// <summary>
        /// Works like GetRedisKeysCountByTestRecIdV2, with two differences: the Redis host comes
        /// from the caller instead of configuration, and the database keys come from
        /// GetRedisKeysForDeleteV2. Matching, the prefix gate, the duplicate-sensitive join count,
        /// the 0 result on failure and the log method name are all unchanged.
        /// </summary>
        public int GetRedisKeysCountByTestRecIdV2_Test(string host, string accessToken, string pattern, string testrecid, string prefix)
        {
            DataTable dtKeys1;
            dtKeys1 = new DataTable();
            ExternalResultDr exdr1 = new ExternalResultDr();
            int result1 = 0;

            bool IsThreadAble = false;
            try
            {

                RedisKeyCountTestRecIdRequestModel requestData = new RedisKeyCountTestRecIdRequestModel();
                requestData.accessToken = accessToken;
                requestData.pattern = pattern;
                requestData.prefix = prefix;
                requestData.testRecId = testrecid;

                List<string> dbredisKeysForDelete = new List<string>();

                dtKeys1 = exdr1.GetRedisKeysForDeleteV2(testrecid,prefix);



                if (dtKeys1.Rows.Count > 0)
                {

                    for (int i = 0; i < dtKeys1.Rows.Count; i++)
                    {
                        dbredisKeysForDelete.Add(dtKeys1.Rows[i]["DBKey"].ToString());

                    }


                }


                bool IsValidBatch = false;


                List<string> redisKeys1 = new List<string>();
                if (prefix.ToLower() == "Performance".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Score".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Difficulty".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }
                if (prefix.ToLower() == "Result".ToLower())
                {
                    redisKeys1 = new RedisClassService().GetKeysFromRedis(host, pattern);
                }


                var result = from db in redisKeys1
                             join rd in dbredisKeysForDelete
                             on db equals rd
                             select new
                             {
                                 ID = db
                             };

                var total = (from p in result select p.ID).Count();

                result1 = total;

            }
            catch (Exception ex)
            {
                System.Text.StringBuilder sb = new StringBuilder();
                sb.Append(string.IsNullOrEmpty(accessToken) ? "" : "***");
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(pattern) ? "" : pattern);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(testrecid) ? "" : testrecid);
                sb.Append(";");
                sb.Append(string.IsNullOrEmpty(prefix) ? "" : prefix);

                exdr1.InsertExternalRedisSyncAPILogs("GetRedisKeysCountByTestRecId", sb.ToString(), ex.Message + ";" + ex.StackTrace, "");

                return result1;
            }


            return result1;

        }

        /// <summary>
        /// Forwards a JSON array of exam registrations to SalesForceBL.CallExamDetailsAPI and
        /// writes each returned row through UpdateDummyMasterDetails, in order. The request is
        /// deserialized only to check that it is not empty; the original data string is what gets
        /// sent. It returns "success" even when the list is empty. On any exception it logs data
        /// with the full exception text and returns "failed; " plus the message.
        /// </summary>
        public string UpdateDummyMasterFromSF(string data)
        {
            ExternalResultDr exdr = new ExternalResultDr();
            string result = string.Empty;
            SalesForce.SalesForceBL sfbl = new SalesForce.SalesForceBL();
            List<ExamRegistrationRequestModel> requestedData = new List<ExamRegistrationRequestModel>();
            List<ExamRegistrationResponseModel> responseData = new List<ExamRegistrationResponseModel>();
            try
            {
                // A data value of JSON null deserializes to null, so the Count check throws and
                // the method returns the failed text.
                requestedData = JsonConvert.DeserializeObject<List<ExamRegistrationRequestModel>>(data);



                if (requestedData.Count > 0)
                {
                    result = sfbl.CallExamDetailsAPI(data);

                    // The API result is parsed twice. First it is read as a JSON string literal,
                    // and that string's contents are then parsed as the array. So the result must
                    // be a quoted, escaped JSON array; a bare array fails the first step.
                    string stringToSerialize = JsonConvert.DeserializeObject<string>(result);
                    responseData = JsonConvert.DeserializeObject<List<ExamRegistrationResponseModel>>(stringToSerialize);

                    // Rows already written stay written if a later UpdateDummyMasterDetails call
                    // throws, because updates are not batched together.
                    if (responseData.Count > 0)
                    {
                        for (int i = 0; i < responseData.Count; i++)
                        {
                            exdr.UpdateDummyMasterDetails(responseData[i]);
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                exdr.InsertExternalExLogs("UpdateDummyMasterFromSF", data, ex.ToString(), "");
                return "failed; " + ex.Message;
            }
            return "success";
        }

        /// <summary>
        /// Starts SQS fetching. With IsThreadAble 1 it starts max_threads threads, each running
        /// FetchMessagesFromSQSQueueV2 once with the same arguments, and sleeps threadSleep
        /// milliseconds before each start. It returns Accepted without waiting for them. With 0 it
        /// runs one fetch on the calling thread, ignores that fetch's result and returns Accepted.
        /// Any other value fetches nothing yet still returns Accepted.
        /// </summary>
        public String InitiateParallelSQSCallsV2(int max_threads = 10, int maxMessages = 10, int waitTime = 0,double VisibilityTimeout=0, int threadSleep = 5, int IsThreadAble = 0,int isDelete=0)
        {
            try
            {
                if (IsThreadAble == 1)
                {
                    for (int i = 0; i < max_threads; i++)
                    {
                        Thread.Sleep(threadSleep);
                        // Exceptions inside the started threads are not seen by this try.
                        // FetchMessagesFromSQSQueueV2 catches its own and records them in its log
                        // table.
                        ThreadStart tsProcess = new ThreadStart(() => { this.FetchMessagesFromSQSQueueV2(maxMessages, waitTime,VisibilityTimeout,isDelete); });
                        Thread thrdProcess = new Thread(tsProcess);
                        thrdProcess.Start();
                    }
                }
                else if (IsThreadAble == 0)
                {
                    FetchMessagesFromSQSQueueV2(maxMessages, waitTime, VisibilityTimeout,isDelete);
                }
                return Util.HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");
            }
            catch (Exception ex)
            {
                ExLog.InsertAPILog("InitiateParallelSQSCalls", "IxriDor", "", ex.ToString(), "");
                return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }


        /// <summary>
        /// Receives one batch from the queue named by the ExternalResultSQSQueueTypeV2 and
        /// ExternalResultSQSQueueSubTypeV2 settings and processes each message in order. Every
        /// message gets a detail log row, and the batch gets one summary row. The method returns
        /// Accepted after the batch even if individual messages failed, and Failed when no queue
        /// row exists or anything outside the per-message logging throws.
        /// </summary>
        public string FetchMessagesFromSQSQueueV2(int MaxMessages = 10, int waitTime = 0, double visibilityTimeout = 0, int isDelete = 0)
        {
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;

            int recordCount = 0;
            String rawData = String.Empty;
            ExternalResultDr obj = new ExternalResultDr();
            String status = "failed";
            bool insertSuccess = false;
            string errorMessage = string.Empty;
            try
            {
                String type = WebConfigurationManager.AppSettings["ExternalResultSQSQueueTypeV2"].ToString();
                String subtype = WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubTypeV2"].ToString();
                DataTable dtRecord = obj.FetchDetailsForSQSQueue(type, subtype);
                if (dtRecord.Rows.Count > 0)
                {

                    // Only the first matching row is used; any further rows for the same type and
                    // subtype are ignored.
                    String AccessKey = dtRecord.Rows[0]["AccessKey"].ToString();
                    String SecretKey = dtRecord.Rows[0]["SecretKey"].ToString();
                    String QueueEndpoint = dtRecord.Rows[0]["AWSQueueEndPoint"].ToString();
                    String QueueName = dtRecord.Rows[0]["QueueName"].ToString();

                    AWSCredentials credential1 = new BasicAWSCredentials(AccessKey, SecretKey);
                    AmazonSQSClient sqsClient = new AmazonSQSClient(credential1, RegionEndpoint.APSouth1);
                    // SQS allows 1 to 10 for MaxNumberOfMessages, and WaitTimeSeconds 0 means a
                    // short poll. visibilityTimeout is taken in minutes and converted to seconds,
                    // so 1.5 becomes 90 and the default 0 lets the message be received again
                    // immediately.
                    var resultRecords = sqsClient.ReceiveMessage(new ReceiveMessageRequest()
                    {
                        QueueUrl = QueueEndpoint, MaxNumberOfMessages = MaxMessages, WaitTimeSeconds = waitTime, VisibilityTimeout = (int)TimeSpan.FromMinutes(visibilityTimeout).TotalSeconds
                    });

                    recordCount = resultRecords.Messages.Count;
                    if (resultRecords.Messages.Count > 0)
                    {

                        string body = string.Empty;
                        string messageId = string.Empty;

                        for (int i = 0; i < resultRecords.Messages.Count; i++)
                        {

                            body = resultRecords.Messages[i].Body;
                            messageId = resultRecords.Messages[i].MessageId;
                            // The receipt handle and id are copied into locals scoped to this
                            // iteration so that each delete thread's lambda keeps this message's
                            // values. messageId is declared outside the loop, and capturing it
                            // would let later iterations change what an earlier thread sees.
                            string currentReceiptHandle = resultRecords.Messages[i].ReceiptHandle;
                            string currentMessageId = messageId;
                            status = ProcessExternalResultNew(body);

                            // The four recognised statuses set the log fields and, when isDelete
                            // is 1, delete the message on its own thread, so "failed" and
                            // "parseError" messages are removed too. Any other status deletes
                            // nothing, leaves the message to reappear after its visibility
                            // timeout, and logs the insertSuccess and errorMessage left by the
                            // previous message (false and empty for the first).
                            if (status == "success")
                            {
                                insertSuccess = true;
                                errorMessage = "Record Inserted";
                                if (isDelete == 1) new Thread(() => DeleteMessageFromExternalAWSSQSQueueV2(currentReceiptHandle, currentMessageId, isDelete)).Start();
                            }

                            else if (status == "failed")
                            {
                                insertSuccess = false;
                                errorMessage = "Record not inserted";
                                if (isDelete == 1) new Thread(() => DeleteMessageFromExternalAWSSQSQueueV2(currentReceiptHandle, currentMessageId, isDelete)).Start();
                            }


                            else if (status == "duplicate")
                            {
                                insertSuccess = true;
                                errorMessage = "Duplicate Record";
                                if (isDelete == 1) new Thread(() => DeleteMessageFromExternalAWSSQSQueueV2(currentReceiptHandle, currentMessageId, isDelete)).Start();
                            }
                            else if (status == "parseError")
                            {
                                insertSuccess = true;
                                errorMessage = "Parsing Failed";
                                if (isDelete == 1) new Thread(() => DeleteMessageFromExternalAWSSQSQueueV2(currentReceiptHandle, currentMessageId, isDelete)).Start();
                            }

                            // The detail log insert has its own try with an empty catch, so a
                            // logging failure does not stop the remaining messages or the batch
                            // summary row.
                            try
                            {

                                obj.InsertExternalResultSQSLogDetails(JsonConvert.SerializeObject(resultRecords.Messages[i].Attributes),
                               body,
                               resultRecords.Messages[i].MD5OfBody,
                               resultRecords.Messages[i].MD5OfMessageAttributes,
                               JsonConvert.SerializeObject(resultRecords.Messages[i].MessageAttributes), resultRecords.Messages[i].MessageId
                               , resultRecords.Messages[i].ReceiptHandle,
                               resultRecords.ResponseMetadata.RequestId,
                               resultRecords.ContentLength.ToString(),
                               resultRecords.HttpStatusCode.ToString(),
                               insertSuccess, errorMessage, false);



                            }
                            catch (Exception exx)
                            {

                            }


                        }

                    }

                    // The whole receive response, including every message body, is serialized into
                    // the summary log row.
                    rawData = JsonConvert.SerializeObject(resultRecords);
                    endTime = DateTime.Now;
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Fetch MessagesV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");

                }
                else
                {
                    // When no queue row is found, nothing is received and the summary row has
                    // count 0, empty raw data and equal start and end times.
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Fetch MessagesV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
                }

            }
            catch (Exception ex)
            {
                endTime = DateTime.Now;
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + ex.Message, "Fetch MessagesV2");
                return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }
        /// <summary>
        /// Deletes one message by receipt handle and records the outcome in the database through
        /// UpdateDeleteStatusForSQSMessage, keyed by receipt handle and message id. It re-reads the
        /// queue row and builds its own client because fetching may call it on a separate thread
        /// per message. On success it stores and returns "success". On an AmazonSQSException both
        /// the stored and the returned value are the service ErrorCode. On any other exception it
        /// stores "failed" but returns only the exception message. When no queue row exists it
        /// returns the Failed status text and stores nothing.
        /// </summary>
        public String DeleteMessageFromExternalAWSSQSQueueV2(string receiptHandle,string MessageId="",int IsDelete=0)
        {
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;

            int recordCount = 0;
            String rawData = String.Empty;
            string statusMessage = string.Empty;
            ExternalResultDr obj = new ExternalResultDr();
            string status = "failed";
            string ReceiptHandle = receiptHandle;
            try
            {
                String type = WebConfigurationManager.AppSettings["ExternalResultSQSQueueTypeV2"].ToString();
                String subtype = WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubTypeV2"].ToString();

                DataTable dtRecord = obj.FetchDetailsForSQSQueue(type, subtype);
                if (dtRecord.Rows.Count > 0)
                {


                    String AccessKey = dtRecord.Rows[0]["AccessKey"].ToString();
                    String SecretKey = dtRecord.Rows[0]["SecretKey"].ToString();
                    String QueueEndpoint = dtRecord.Rows[0]["AWSQueueEndPoint"].ToString();
                    String QueueName = dtRecord.Rows[0]["QueueName"].ToString();

                    AWSCredentials credential1 = new BasicAWSCredentials(AccessKey, SecretKey);
                    AmazonSQSClient sqsClient = new AmazonSQSClient(credential1, RegionEndpoint.APSouth1);

                    DeleteMessageRequest deleteMessageRequest = new DeleteMessageRequest();
                    deleteMessageRequest.QueueUrl = QueueEndpoint;
                    deleteMessageRequest.ReceiptHandle = ReceiptHandle;
                    DeleteMessageResponse deleteMessageResponse = sqsClient.DeleteMessage(deleteMessageRequest);

                    status = "success";
                    endTime = DateTime.Now;
                    obj.UpdateDeleteStatusForSQSMessage(receiptHandle, status, MessageId);
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, JsonConvert.SerializeObject(deleteMessageResponse), "Delete Messages");
                    return status;
                }
                else
                {
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Delete MessageV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
                }
            }
            catch (AmazonSQSException amzEx)
            {
                endTime = DateTime.Now;
                statusMessage = amzEx.ErrorCode;
                status = statusMessage;
                obj.UpdateDeleteStatusForSQSMessage(receiptHandle, status, MessageId);
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + amzEx.Message, "Delete MessagesV2");
                return statusMessage;
            }
            catch (Exception ex)
            {
                endTime = DateTime.Now;
                status = "failed";
                statusMessage += ex.Message;
                obj.UpdateDeleteStatusForSQSMessage(receiptHandle, status, MessageId);
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + ex.Message, "Delete MessagesV2");
                return statusMessage;
            }
        }

        /// <summary>
        /// Does the same delete as DeleteMessageFromExternalAWSSQSQueueV2, but reads ReceiptHandle
        /// and MessageId from a JSON body. If deserialization throws, or data is JSON null so that
        /// reading model throws, both values are still empty when the catch stores the "failed"
        /// status. Success, service-error and no-queue-row outcomes match the other delete method.
        /// </summary>
        public String DeleteMessageFromExternalAWSSQSQueueAPIV2(string data)
        {
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;

            int recordCount = 0;
            String rawData = String.Empty;
            string statusMessage = string.Empty;
            ExternalResultDr obj = new ExternalResultDr();
            string status = "failed";
            string ReceiptHandle = string.Empty;
            string MessageId = string.Empty;
            try
            {
                ExternalSQSDeleteDataModel model = JsonConvert.DeserializeObject<ExternalSQSDeleteDataModel>(data);
                ReceiptHandle = model.ReceiptHandle;
                MessageId = model.MessageId;

                string encodedString = ReceiptHandle;

                String type = WebConfigurationManager.AppSettings["ExternalResultSQSQueueTypeV2"].ToString();
                String subtype = WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubTypeV2"].ToString();


                DataTable dtRecord = obj.FetchDetailsForSQSQueue(type, subtype);
                if (dtRecord.Rows.Count > 0)
                {


                    String AccessKey = dtRecord.Rows[0]["AccessKey"].ToString();
                    String SecretKey = dtRecord.Rows[0]["SecretKey"].ToString();
                    String QueueEndpoint = dtRecord.Rows[0]["AWSQueueEndPoint"].ToString();
                    String QueueName = dtRecord.Rows[0]["QueueName"].ToString();

                    AWSCredentials credential1 = new BasicAWSCredentials(AccessKey, SecretKey);
                    AmazonSQSClient sqsClient = new AmazonSQSClient(credential1, RegionEndpoint.APSouth1);

                    DeleteMessageRequest deleteMessageRequest = new DeleteMessageRequest();
                    deleteMessageRequest.QueueUrl = QueueEndpoint;
                    // The receipt handle is sent exactly as received in the JSON.
                    deleteMessageRequest.ReceiptHandle = encodedString;
                    DeleteMessageResponse deleteMessageResponse = sqsClient.DeleteMessage(deleteMessageRequest);

                    status = "success";
                    endTime = DateTime.Now;
                    obj.UpdateDeleteStatusForSQSMessage(ReceiptHandle, status, MessageId);
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, JsonConvert.SerializeObject(deleteMessageResponse), "Delete MessagesV2");
                    return status;
                }
                else
                {
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Delete MessageV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
                }
            }
            catch (AmazonSQSException amzEx)
            {
                endTime = DateTime.Now;
                statusMessage = amzEx.ErrorCode;
                status = statusMessage;
                obj.UpdateDeleteStatusForSQSMessage(ReceiptHandle, status, MessageId);
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + amzEx.Message, "Delete MessagesV2");
                return statusMessage;
            }
            catch (Exception ex)
            {
                endTime = DateTime.Now;
                status = "failed";
                statusMessage += ex.Message;
                obj.UpdateDeleteStatusForSQSMessage(ReceiptHandle, status, MessageId);
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + ex.Message, "Delete MessagesV2");
                return statusMessage;
            }
        }

        /// <summary>
        /// Sends one message built from a JSON body: the model's Data is re-serialized and becomes
        /// the message body. It returns Accepted once SendMessage completes and Failed when no
        /// queue row exists or anything throws. recordCount stays 0 in every log row.
        /// </summary>
        public String InsertMesagesInSQSQueueV2(string data)
        {
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;

            int recordCount = 0;
            string rawData = String.Empty;
            ExternalResultDr obj = new ExternalResultDr();
            try
            {
                ExternalSQSInsertDataModel mdl = JsonConvert.DeserializeObject<ExternalSQSInsertDataModel>(data);

                string dataToInsert = JsonConvert.SerializeObject(mdl.Data);

                string messageGroupId = mdl.MessageGroupId;
                string defaultMessageGroupId = WebConfigurationManager.AppSettings["DefaultExternalResultMessageGroupId"].ToString();
                string messageGroupIdActual = defaultMessageGroupId;
                // Example: a request with MessageGroupId null or empty uses the
                // DefaultExternalResultMessageGroupId setting, while a request with "g1" sends in
                // group g1.
                if (!string.IsNullOrEmpty(messageGroupId))
                {
                    messageGroupIdActual = messageGroupId;
                }
                String type = WebConfigurationManager.AppSettings["ExternalResultSQSQueueTypeV2"].ToString();
                String subtype = WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubTypeV2"].ToString();


                // The queue row is looked up with the fixed pair "LMS" and "Result", not with the
                // type and subtype settings read just above.
                DataTable dtRecord = obj.FetchDetailsForSQSQueue("LMS", "Result");
                if (dtRecord.Rows.Count > 0)
                {

                    String AccessKey = dtRecord.Rows[0]["AccessKey"].ToString();
                    String SecretKey = dtRecord.Rows[0]["SecretKey"].ToString();
                    String QueueEndpoint = dtRecord.Rows[0]["AWSQueueEndPoint"].ToString();
                    String QueueName = dtRecord.Rows[0]["QueueName"].ToString();

                    AWSCredentials credential1 = new BasicAWSCredentials(AccessKey, SecretKey);
                    AmazonSQSClient sqsClient = new AmazonSQSClient(credential1, RegionEndpoint.APSouth1);

                    // MessageGroupId is what a FIFO queue requires, and it delivers messages that
                    // share a group in the order they were sent.
                    SendMessageResponse sendMessageResponse = sqsClient.SendMessage(new SendMessageRequest()
                    {
                        QueueUrl = QueueEndpoint,
                        MessageBody = dataToInsert, MessageGroupId = messageGroupIdActual

                    });
                    // Only the send response, which carries the SQS message id and checksum, is
                    // logged here; the message body is not.
                    rawData = JsonConvert.SerializeObject(sendMessageResponse);

                    endTime = DateTime.Now;
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Insert MessagesV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(1, "Accepted");
                }
                else
                {
                    obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData, "Insert MessagesV2");
                    return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
                }

            }
            catch (Exception ex)
            {
                endTime = DateTime.Now;
                obj.InsertExternalResultSQSLogs(startTime, endTime, recordCount, rawData + " - " + ex.Message, "Insert MessagesV2");
                return Util.HttpCodeResponse.GetStatusbyComStatus(4, "Failed");
            }
        }




    }
}
