/*
 * Moves external result messages between an Amazon SQS queue and the database.
 * FetchMessagesFromSQSQueue receives a batch of messages and passes each body to
 * ProcessMessagesFromSQSQueue, which stores it and may start a score-tool call. It then logs each
 * message and, when asked, starts a thread that deletes the message through
 * DeleteMessageFromExternalAWSSQSQueue. InitiateParallelSQSCalls runs that fetch either inline or
 * on several threads. Other methods send a message, delete one named in a JSON request, read queue
 * attributes, and copy exam details returned by SalesForceBL into the result tables. Each SQS call
 * loads the credentials and queue URL from the first row of
 * ExternalResultDr.FetchDetailsForSQSQueue, builds a new client for the AP South 1 region and
 * writes a timing row through InsertExternalResultSQSLogs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using IxriDor.DataRepository.ExternalResult;
using IxriDor.Util;
using Amazon;
using Amazon.Runtime;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using static IxriDor.ViewModel.ExternalResultModel;

namespace IxriDor.BussinessObject.ExternalResult
{
    public partial class ExternalResultBL
    {
        /// <summary>
        /// Starts the queue fetch inline or on several threads and answers Accepted without waiting
        /// for any of them. With IsThreadAble 1 it starts max_threads threads. For example,
        /// max_threads 10 and threadSleep 5 start ten independent fetches over about 50 ms. With
        /// IsThreadAble 0 it runs one fetch on the caller's thread. Any other value starts nothing
        /// but still returns Accepted.
        /// </summary>
        public string InitiateParallelSQSCalls(int max_threads = 10, int maxMessages = 10, int waitTime = 0, double VisibilityTimeout = 0, int threadSleep = 5, int IsThreadAble = 0, int isDelete = 0)
        {
            try
            {
                if (IsThreadAble == 1)
                {
                    for (int i = 0; i < max_threads; i++)
                    {
                        // Sleeps threadSleep milliseconds before each start, so the receive calls
                        // are staggered rather than all sent at the same instant.
                        Thread.Sleep(threadSleep);
                        // Each thread runs its own fetch with its own client and data-access
                        // object, so the threads share no state in this method.
                        Thread th = new Thread(() => FetchMessagesFromSQSQueue(maxMessages, waitTime, VisibilityTimeout, isDelete));
                        th.Start();
                    }
                }
                else if (IsThreadAble == 0)
                {
                    // The string returned by the fetch is not inspected, so the caller gets
                    // Accepted whether the fetch logged success or failure.
                    FetchMessagesFromSQSQueue(maxMessages, waitTime, VisibilityTimeout, isDelete);
                }

                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Success, "Accepted");
            }
            catch (Exception Ex)
            {
                // Only exceptions raised on this thread reach this handler; they are written to
                // the API log before Failed is returned.
                IxriDor.Util.ExLog.InsertAPILog("InitiateParallelSQSCalls", "IxriDor", "", Ex.ToString(), "");
                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
            }

        }

        /// <summary>
        /// Receives one batch of up to MaxMessages messages and processes them in order. waitTime
        /// is passed as WaitTimeSeconds, and visibilityTimeout is in minutes and converted to whole
        /// seconds. For example, 0.5 gives 30 and 2 gives 120, so a fetched message stays hidden
        /// that long before SQS can hand it out again. Returns Accepted after the batch is
        /// processed, and Failed when no queue row is found or an exception escapes.
        /// </summary>
        public string FetchMessagesFromSQSQueue(int MaxMessages = 10, int waitTime = 0, double visibilityTimeout = 0, int isDelete = 0)
        {            
            // StartTime and EndTime start out equal, so the branch with no queue row logs a zero
            // duration.
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            int MessageCount = 0;
            string RawResponse = string.Empty;
            ExternalResultDr _externalResultDr = new ExternalResultDr();
            // Holds the status of the message currently being handled and is overwritten on each
            // pass of the loop.
            string ResultProcessStatus = "failed";
            bool IsSuccessStatus = false;
            string Remarks = string.Empty;
            try
            {

            // The two app settings choose which queue row is loaded. A missing key throws here,
            // and the outer catch logs it as a failed fetch.
            string QueueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueType"].ToString();
            string QueueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubType"].ToString();

            // Only the first row of the result is used.
            DataTable dt=_externalResultDr.FetchDetailsForSQSQueue(QueueType, QueueSubType);
                if(dt.Rows.Count>0){
                    string accessKey = dt.Rows[0]["AccessKey"].ToString();
                    string secretKey = dt.Rows[0]["SecretKey"].ToString();
                    string endpointUrl = dt.Rows[0]["AWSQueueEndPoint"].ToString();
                    string queueName = dt.Rows[0]["QueueName"].ToString();

                    var awsCreds = new BasicAWSCredentials(accessKey, secretKey);

                    // The region is fixed, and the queue itself is addressed by the URL taken from
                    // the row.
                    var amazonSQSClient = new AmazonSQSClient(awsCreds, RegionEndpoint.APSouth1);
                    {
                        //Get Messages From AWS SQS Queue
                        var res = amazonSQSClient.ReceiveMessage(new ReceiveMessageRequest
                        {
                            QueueUrl = endpointUrl,
                            MaxNumberOfMessages = MaxMessages,
                            WaitTimeSeconds = waitTime,
                            VisibilityTimeout = (int)TimeSpan.FromMinutes(visibilityTimeout).TotalSeconds
                        });                        
                                                
                        // Recorded in the batch log row, including when the batch is empty.
                        MessageCount = res.Messages.Count;
                        if (res.Messages.Count > 0)
                        {
                            string ExternalResultMessageBody = string.Empty;
                            string ExternalResultMessageId = string.Empty;                            
                                for (int i = 0; i < res.Messages.Count; i++)
                                {
                                    // Copies the loop counter because the delete lambdas below run
                                    // later on other threads. The for variable i is shared across
                                    // iterations, but index is a fresh variable each time, so each
                                    // delete uses its own message's receipt handle.
                                    int index = i;

                                    //Deserealize messages body and insert to queue table
                                    ExternalResultMessageBody = res.Messages[i].Body;                                    
                                    ExternalResultMessageId = res.Messages[i].MessageId;

                                    // Stores the message body and returns a status string. Only
                                    // "success", "failed" and "duplicate" select a branch below.
                                    // Any other string leaves IsSuccessStatus and Remarks as they
                                    // were after the previous message, or false and empty for the
                                    // first message.
                                    ResultProcessStatus = ProcessMessagesFromSQSQueue(ExternalResultMessageBody);
                                                                                
                                    // Without isDelete set to 1, a stored message stays in the
                                    // queue and is received again once its visibility timeout runs
                                    // out.
                                    if (ResultProcessStatus == "success")
                                    {
                                        // These values feed the per-message log row written after
                                        // this branch.
                                        IsSuccessStatus = true;
                                        Remarks = "Record Inserted";

                                        if (isDelete == 1)
                                        {
                                            // The delete runs on its own thread and is not
                                            // awaited, so the loop moves on while the delete and
                                            // its status update happen in the background.
                                            Thread Delthread = new Thread(() => DeleteMessageFromExternalAWSSQSQueue(res.Messages[index].ReceiptHandle, res.Messages[index].MessageId));
                                            Delthread.Start();
                                        }
                                    }
                                    else if (ResultProcessStatus == "failed")
                                    {
                                        // Failed messages are never deleted here, so they become
                                        // visible again after the timeout and are retried by a
                                        // later fetch.
                                        IsSuccessStatus = false;
                                        Remarks = "Record not inserted";
                                    }
                                    else if (ResultProcessStatus == "duplicate")
                                    {
                                        // A duplicate is logged as a success so that it can be
                                        // deleted like a stored message instead of being received
                                        // again.
                                        IsSuccessStatus = true;
                                        Remarks = "Duplicate Record";

                                        if (isDelete == 1)
                                        { 
                                            //Delete the duplicate messages 
                                            Thread Delthread = new Thread(() => DeleteMessageFromExternalAWSSQSQueue(res.Messages[index].ReceiptHandle, res.Messages[index].MessageId));
                                            // Same background delete as in the success branch,
                                            // using this iteration's index.
                                            Delthread.Start();
                                        }
                                    }

                                    // Writes one log row per message with its attributes,
                                    // checksums, IDs and the outcome chosen above. An exception
                                    // here is caught and ignored, so the remaining messages in the
                                    // batch are still processed.
                                    try
                                    {
                                        //Log the SQS Messages
                                        _externalResultDr.InsertExternalResultSQSLogDetails(JsonConvert.SerializeObject(res.Messages[i].Attributes), ExternalResultMessageBody, res.Messages[i].MD5OfBody, res.Messages[i].MD5OfMessageAttributes, JsonConvert.SerializeObject(res.Messages[i].MessageAttributes), res.Messages[i].MessageId, res.Messages[i].ReceiptHandle, res.ResponseMetadata.RequestId, res.ContentLength.ToString(), res.HttpStatusCode.ToString(),IsSuccessStatus, Remarks,false);
                                    }catch (Exception e)
                                    { }                                    
                                }                            
                        }

                        // The whole receive response, including all message bodies, becomes the
                        // raw text of the batch log row.
                        RawResponse = JsonConvert.SerializeObject(res);

                        EndTime = DateTime.Now;
                        // One batch-level row labelled "Fetch Messages" with the timing and the
                        // count taken from the response.
                        _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Fetch Messages");

                        return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Success, "Accepted");
                    }
                }
                else
                {
                    // With no queue row, this logs zero messages and an empty response before
                    // returning Failed.
                    _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Fetch Messages");

                    return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
                }

                           
            }
            catch (Exception Ex)
            {
                EndTime = DateTime.Now;
                // The exception text is added to whatever raw response was captured before the
                // failure.
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + Ex.Message, "Fetch Messages");

                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
            }
        }    

        /// <summary>
        /// Stores one raw result and may trigger scoring. The JSON body becomes a
        /// PushRawExternalResultModel and is inserted under a new BatchId, and the insert's status
        /// string is what the caller receives. When the insert reports "success" and
        /// CheckForResultProcessing returns true for the exam's unique ID, CallScoreTool is started
        /// on a new thread and this method returns without waiting for it. An exception returns the
        /// Failed status text from HttpCodeResponse, not the word "failed".
        /// </summary>
        public string ProcessMessagesFromSQSQueue(string RawExternalResult)
        {            
            string IsSuccessStatus = "";
            string Status = "";
            // One GUID per message, passed to both the raw insert and the score-tool URL so the
            // two can be matched.
            string BatchId=Guid.NewGuid().ToString();
            ExternalResultDr _externalResultdr = new ExternalResultDr();
            ExternalResultBL _externalResultBL = new ExternalResultBL();
            PushRawExternalResultModel ReqData = new PushRawExternalResultModel();
            DataTable ResponseStatus = new DataTable();  
            bool IsResultProcessing = true;

            try
            {
                ThreadStart Thservice = null;
                // Read before parsing, so a missing setting fails the message even if its body is
                // valid.
                var URL = System.Configuration.ConfigurationManager.AppSettings["ExternalResultScoretoolAPI"].ToString(); 

                // Malformed JSON throws here and is logged under PushRawExternalResult.
                ReqData = JsonConvert.DeserializeObject<PushRawExternalResultModel>(RawExternalResult);
                Status = _externalResultdr.InsertRawExternalResult(ReqData, BatchId);
                IsSuccessStatus = Status;

                var UID = ReqData.ExamUniqueID;

                if (Status == "success")
                {
                    // When this returns false, the stored record is kept but no score-tool call is
                    // made, and the caller still sees "success".
                    IsResultProcessing = _externalResultdr.CheckForResultProcessing(UID);

                    if (!IsResultProcessing)
                    {
                        return "success";
                    }

                    // Query parameters are appended directly, so the configured base must already
                    // end where a query can start. For example, base ".../Score?" with ID E1 and
                    // roll R7 gives ".../Score?TID=E1&BatchId=<guid>&RollNumber=R7".
                    URL += "TID=" + ReqData.ExamUniqueID + "&BatchId=" + BatchId + "&RollNumber=" + ReqData.RollNo;
                    
                    // CallScoreTool runs on a separate thread, so its outcome does not affect the
                    // status returned here.
                    Thservice = () => CallScoreTool(URL);
                    Thread th = new Thread(Thservice);
                    th.Start();

                    return IsSuccessStatus;
                }
                else if (Status == "false")
                {
                    // Every path that does not throw returns the insert's own status, so
                    // "duplicate" and other values reach the caller unchanged.
                    return IsSuccessStatus;
                }

                  return IsSuccessStatus;
            }
            catch (Exception Ex)
            {
                // Logged under the name PushRawExternalResult, with the raw message body as the
                // request text.
                IxriDor.Util.ExLog.InsertAPILog("PushRawExternalResult", "IxriDor", RawExternalResult, Ex.ToString(), "");
                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
            }
        }      

        /// <summary>
        /// Deletes one message by its receipt handle from the queue chosen by the app settings. It
        /// records the outcome against the receipt handle and message ID with
        /// UpdateDeleteStatusForSQSMessage, then writes a "Delete Messages" log row. Returns
        /// "success", the SQS error code, the exception text, or the Failed status text when no
        /// queue row exists.
        /// </summary>
        public string DeleteMessageFromExternalAWSSQSQueue(string receiptHandle,string MessageId="",int IsDelete=0)
        {           
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            int MessageCount = 0;
            string RawResponse = string.Empty;
            ExternalResultDr _externalResultDr = new ExternalResultDr();
            string Status = string.Empty;
            string MessageResponse = string.Empty;
            // The delete request takes a receipt handle from an earlier receive, not the message
            // ID. The message ID is only used for the status update.
            string strreceiptHandle = receiptHandle;

            try{
                string QueueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueType"].ToString();
                string QueueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubType"].ToString();

                DataTable dt = _externalResultDr.FetchDetailsForSQSQueue(QueueType,QueueSubType);
                if(dt.Rows.Count>0){
                    string accessKey = dt.Rows[0]["AccessKey"].ToString();
                    string secretKey = dt.Rows[0]["SecretKey"].ToString();
                    string endpointUrl = dt.Rows[0]["AWSQueueEndPoint"].ToString();
                    string queueName = dt.Rows[0]["QueueName"].ToString();

                    var awsCreds = new BasicAWSCredentials(accessKey, secretKey);

                    var amazonSQSClient = new AmazonSQSClient(awsCreds, RegionEndpoint.APSouth1);
                    {
                      
                        var dmRequest = new DeleteMessageRequest
                        {
                            QueueUrl = endpointUrl,
                            ReceiptHandle = strreceiptHandle
                        };


                        // A service-side rejection throws AmazonSQSException and is handled by the
                        // first catch below.
                        var dRes = amazonSQSClient.DeleteMessage(dmRequest);
                                                                               
                        //Update the log table with delete satatus                   
                        Status = "success";

                        EndTime = DateTime.Now;
                        
                       // Status is updated before the log row is written, so if logging throws,
                       // the general catch writes a second status of "failed".
                       _externalResultDr.UpdateDeleteStatusForSQSMessage(receiptHandle, Status, MessageId);

                       // MessageCount stays 0 for deletes. The serialized delete response is the
                       // raw text.
                       _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, JsonConvert.SerializeObject(dRes), "Delete Messages");
                       
                        // Inside the fetch loop this string is discarded by the thread that ran
                        // it.
                        return Status;
                    }
                }
                else
                {                                       
                    _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Delete Message");

                    return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
                }                                

            }
            catch (AmazonSQSException aws)
            {
                // This catch sits before the general one because AmazonSQSException is more
                // specific. C# rejects a catch for a base type placed before one for a derived
                // type.
                EndTime = DateTime.Now;
                MessageResponse = aws.ErrorCode;
                // The SQS error code becomes both the stored delete status and the return value.
                Status = MessageResponse;
                _externalResultDr.UpdateDeleteStatusForSQSMessage(receiptHandle, Status, MessageId);
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + aws.Message, "Delete Messages");

                return MessageResponse;
            }
            catch (Exception Ex)
            {
                EndTime = DateTime.Now;
                Status = "failed";
                // MessageResponse was empty, so it ends up holding only the exception message.
                MessageResponse += Ex.Message;
                _externalResultDr.UpdateDeleteStatusForSQSMessage(receiptHandle, Status, MessageId);
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + Ex.Message, "Delete Messages");

                return MessageResponse;
            }
        }

        /// <summary>
        /// API form of the delete. The JSON request supplies the receipt handle and message ID, and
        /// the queue lookup, delete, status update and logging then follow the same steps as
        /// DeleteMessageFromExternalAWSSQSQueue.
        /// </summary>
        public string DeleteMessageFromExternalAWSSQSQueueAPI(string data)
        {
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            int MessageCount = 0;
            string RawResponse = string.Empty;
            ExternalResultDr _externalResultDr = new ExternalResultDr();
            string Status = string.Empty;
            string MessageResponse = string.Empty;
            // Declared outside the try so the catch blocks can record a status. If the request
            // fails to parse, both handles stay empty in that record.
            string strreceiptHandle=string.Empty;
            string messageid=string.Empty;

            try
            {
                // Expects ReceiptHandle and MessageId properties in the request JSON.
                ExternalSQSDeleteDataModel _sqsdeleteData = JsonConvert.DeserializeObject<ExternalSQSDeleteDataModel>(data);

                strreceiptHandle = _sqsdeleteData.ReceiptHandle;
                messageid = _sqsdeleteData.MessageId;

                string receiptHandle = strreceiptHandle;

                string QueueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueType"].ToString();
                string QueueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubType"].ToString();

                DataTable dt = _externalResultDr.FetchDetailsForSQSQueue(QueueType, QueueSubType);
                if (dt.Rows.Count > 0)
                {
                    string accessKey = dt.Rows[0]["AccessKey"].ToString();
                    string secretKey = dt.Rows[0]["SecretKey"].ToString();
                    string endpointUrl = dt.Rows[0]["AWSQueueEndPoint"].ToString();
                    string queueName = dt.Rows[0]["QueueName"].ToString();

                    var awsCreds = new BasicAWSCredentials(accessKey, secretKey);

                    var amazonSQSClient = new AmazonSQSClient(awsCreds, RegionEndpoint.APSouth1);
                    {                        
                        var dmRequest = new DeleteMessageRequest
                        {
                              QueueUrl = endpointUrl,
                              ReceiptHandle = receiptHandle
                        };


                        // Failures reported by the service go to the AmazonSQSException catch.
                        var dRes = amazonSQSClient.DeleteMessage(dmRequest);
                        
                        //Update the log table with delete satatus                   
                        Status = "success";

                        EndTime = DateTime.Now;

                        // Uses the handle and ID from the request, matching the keys stored when
                        // the message was logged.
                        _externalResultDr.UpdateDeleteStatusForSQSMessage(strreceiptHandle, Status, messageid);
                        _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, JsonConvert.SerializeObject(dRes), "Delete Messages");

                        return Status;
                    }
                }
                else
                {                    
                    // Only the timing row is written when no queue row exists. No delete status is
                    // recorded.
                    _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Delete Message");

                    return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
                }

            }
            catch (AmazonSQSException aws)
            {
                EndTime = DateTime.Now;
                MessageResponse = aws.ErrorCode;
                Status = MessageResponse;
                // Stores the SQS error code as the delete status for this handle.
                _externalResultDr.UpdateDeleteStatusForSQSMessage(strreceiptHandle, Status, messageid);
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + aws.Message, "Delete Messages");

                return MessageResponse;
            }
            catch (Exception Ex)
            {
                EndTime = DateTime.Now;
                Status = "failed";
                MessageResponse += Ex.Message;
                // Non-SQS failures, including a parse failure, are stored as "failed".
                _externalResultDr.UpdateDeleteStatusForSQSMessage(strreceiptHandle, Status, messageid);
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + Ex.Message, "Delete Messages");

                return MessageResponse;
            }
        }

        /// <summary>
        /// Sends one message. The Data part of the request becomes the message body, and a group ID
        /// is chosen before sending. Returns Accepted after a "Insert Messages" log row, and Failed
        /// when no queue row exists or anything throws.
        /// </summary>
        public string InsertMesagesInSQSQueue(string data)
        {
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            int MessageCount = 0;
            string RawResponse = string.Empty;
            ExternalResultDr _externalResultDr = new ExternalResultDr();

            try
            {
                ExternalSQSInsertDataModel _sqsinsertData = JsonConvert.DeserializeObject<ExternalSQSInsertDataModel>(data);
                // Data is serialized again, so the body sent to the queue is the JSON text of that
                // field alone, not the whole request.
                string _data = JsonConvert.SerializeObject(_sqsinsertData.Data);

                string _messageGroupId=_sqsinsertData.MessageGroupId;
                // The default group ID setting is read even when the request supplies one, so a
                // missing key fails the send.
                string _anotherMessageGroupId = System.Web.Configuration.WebConfigurationManager.AppSettings["DefaultExternalResultMessageGroupId"].ToString();
                string MessageGroupId = _anotherMessageGroupId;

                // A null or empty group ID in the request falls back to the configured default.
                if (!string.IsNullOrEmpty(_messageGroupId))
                {
                     MessageGroupId=_messageGroupId;
                }

                string QueueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueType"].ToString();
                string QueueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubType"].ToString();

                // The queue row here is chosen by the fixed type and subtype shown.
                DataTable dt = _externalResultDr.FetchDetailsForSQSQueue("LMS","Result");

               if (dt.Rows.Count > 0)
                {
                string accessKey = dt.Rows[0]["AccessKey"].ToString();
                string secretKey = dt.Rows[0]["SecretKey"].ToString();
                string endpointUrl = dt.Rows[0]["AWSQueueEndPoint"].ToString();
                string queueName = dt.Rows[0]["QueueName"].ToString();

                var awsCreds = new BasicAWSCredentials(accessKey, secretKey);

                var amazonSQSClient = new AmazonSQSClient(awsCreds, RegionEndpoint.APSouth1);
                      {
                           // SQS uses MessageGroupId to order messages within a group on FIFO
                           // queues.
                           var result = amazonSQSClient.SendMessage(new SendMessageRequest()
                          {
                              QueueUrl = endpointUrl,
                              MessageBody = _data,
                              MessageGroupId = MessageGroupId
                          });

                          RawResponse = JsonConvert.SerializeObject(result);
                          EndTime = DateTime.Now;
                          // MessageCount stays 0. The send response is logged as raw text.
                          _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Insert Messages");

                          return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Success, "Accepted");
                      }
                }
                else
                {
                    _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Insert Messages");

                    return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
                }
                                                
            }
            catch (Exception Ex)
            {
                EndTime = DateTime.Now;
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + Ex.Message, "Insert Messages");

                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
            }
        }

        /// <summary>
        /// Reads every queue attribute. Unlike the other methods, it returns the serialized
        /// response itself rather than a status string. The Failed status text is returned when no
        /// queue row exists or a call throws.
        /// </summary>
        public string GetSQSAttributes()
        {
            DateTime StartTime = DateTime.Now;
            DateTime EndTime = DateTime.Now;
            int MessageCount = 0;
            string RawResponse = string.Empty;
            ExternalResultDr _externalResultDr = new ExternalResultDr();

            try
            {
                string QueueType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueType"].ToString();
                string QueueSubType = System.Web.Configuration.WebConfigurationManager.AppSettings["ExternalResultSQSQueueSubType"].ToString();

                DataTable dt = _externalResultDr.FetchDetailsForSQSQueue(QueueType, QueueSubType);
                if (dt.Rows.Count > 0)
                {
               
                string accessKey = dt.Rows[0]["AccessKey"].ToString();
                string secretKey = dt.Rows[0]["SecretKey"].ToString();
                string endpointUrl = dt.Rows[0]["AWSQueueEndPoint"].ToString();
                string queueName = dt.Rows[0]["QueueName"].ToString();

                var awsCreds = new BasicAWSCredentials(accessKey, secretKey);

                var amazonSQSClient = new AmazonSQSClient(awsCreds, RegionEndpoint.APSouth1);
                    {
                            // "All" asks SQS for every attribute of the queue, such as its
                            // approximate message counts.
                            var result = amazonSQSClient.GetQueueAttributes(new GetQueueAttributesRequest()
                                                                        {
                                                                            QueueUrl = endpointUrl,

                                                                            // You can set multiple AttributeNames
                                                                            AttributeNames = new List<string>() { "All" }
                                                                        });

                        RawResponse = JsonConvert.SerializeObject(result);
                        EndTime = DateTime.Now;
                        // Logged with the label "Fetch Attributes". The other two log calls in
                        // this method pass an empty label.
                        _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "Fetch Attributes");

                        return RawResponse;
                    }
                }
                else
                {                   
                    // The no-row log passes an empty label.
                    _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse, "");

                    return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
                }

            }
            catch (Exception Ex)
            {
                EndTime = DateTime.Now;
                // Exception text is appended to any response already serialized.
                _externalResultDr.InsertExternalResultSQSLogs(StartTime, EndTime, MessageCount, RawResponse + " - " + Ex.Message, "");

                return HttpCodeResponse.GetStatusbyComStatus((int)CommonEnums.StatusCode.Failed, "Failed");
            }
        }

        /// <summary>
        /// Copies exam details into the result tables. The request JSON is parsed only to check
        /// that it holds at least one entry. The original string is then passed unchanged to
        /// SalesForceBL.CallExamDetailsAPI, and each returned entry is written with
        /// UpdateExamDetailsInResultTables. Returns "success" even when the request or response
        /// list is empty, or "failed; " plus the message when anything throws.
        /// </summary>
        public string UpdateExamDetailsFromSF(string data)
        { 
            ExternalResultDr _externalResultDr = new ExternalResultDr();
            string Response = string.Empty;
           IxriDor.BussinessObject.SalesForce.SalesForceBL SFBL = new IxriDor.BussinessObject.SalesForce.SalesForceBL();
            List<ExamRegistrationRequestModel> Reqdata = new List<ExamRegistrationRequestModel>();
            List<ExamRegistrationResponseModel> Resdata = new List<ExamRegistrationResponseModel>();

            try
            {
                //check for request data
              Reqdata = JsonConvert.DeserializeObject<List<ExamRegistrationRequestModel>>(data);

              //verify the request data count
              if (Reqdata.Count > 0)
              {
                 //Calling exam detailss API
                    Response = SFBL.CallExamDetailsAPI(data);
                    // The API response is a JSON string whose value is itself JSON, so it is
                    // decoded twice. For example, the response text "\"[{...}]\"" first becomes
                    // [{...}] and then a list.
                    string Restrings = JsonConvert.DeserializeObject<string>(Response);

                    Resdata = JsonConvert.DeserializeObject<List<ExamRegistrationResponseModel>>(Restrings);

                    //verify the response data count
                    if (Resdata.Count > 0)
                    {
                        // Rows are updated one at a time. An exception stops the loop, and rows
                        // already updated stay updated.
                        for (int i = 0; i < Resdata.Count; i++)
                        {
                            _externalResultDr.UpdateExamDetailsInResultTables(Resdata[i]);
                        }
                    }
              }
            }
            catch (Exception Ex)
            {
                // Logs the full request text with the exception before returning the failure
                // string.
                IxriDor.Util.ExLog.InsertAPILog("UpdateExamDetailsFromSF", "IxriDor", data, Ex.ToString(), "");
                return "failed; " + Ex.Message;
            }

            // Reached after a completed update loop or when either list was empty.
            return "success";
        }

    }
}
