/*
 * Sends a message body to an Amazon SQS queue. The credentials, endpoint and queue name come from
 * a database row looked up by SQSSource. Returns the SQS message id, an empty string when no row
 * matches, or "Failed : " followed by the error text.
 */
using IxriDor.DataRepository.LorrinexInteraUtil;
using Amazon;
using Amazon.Runtime;
using Amazon.SQS;
using Amazon.SQS.Model;
using System;
using System.Data;
using System.Web;

namespace IxriDor.Util
{
    public class Notification
    {
        public string SendSMSNotification(string Data, string SQSSource)
        {
            LorrinexInteraUtilDR _objAInDR = new LorrinexInteraUtilDR();
            string resultFlg = "";

            try
            {
                DataTable dtSQSCredentials = _objAInDR.GetSQSCredentials(SQSSource);

                // Only the first row returned for the source is used.
                if (dtSQSCredentials.Rows.Count > 0)
                {
                    Amazon.Runtime.BasicAWSCredentials awsCredentials = new Amazon.Runtime.BasicAWSCredentials(dtSQSCredentials.Rows[0]["AccessKey"].ToString(), dtSQSCredentials.Rows[0]["SecretKey"].ToString());

                    // The region is fixed to ap-south-1, whatever endpoint the row holds.
                    AmazonSQSClient client = new AmazonSQSClient(awsCredentials, Amazon.RegionEndpoint.APSouth1);

                    SendMessageRequest sendMessageRequest = new SendMessageRequest();
                    sendMessageRequest.MessageBody = Data;
                    sendMessageRequest.QueueUrl = dtSQSCredentials.Rows[0]["AWSQueueEndPoint"].ToString() + "/" + dtSQSCredentials.Rows[0]["QueueName"].ToString();
                    // SQS uses the message group id to order messages on FIFO queues. Every
                    // message sent here shares one fixed group.
                    sendMessageRequest.MessageGroupId = "37737";

                    SendMessageResponse responseSendMsg = client.SendMessage(sendMessageRequest);

                    resultFlg = responseSendMsg.MessageId;
                }
            }
            catch (Exception ex)
            {
                // Errors are returned in the string and never thrown, so callers must check for
                // the "Failed : " prefix.
                resultFlg = "Failed : " + ex.Message.ToString();
            }

            return resultFlg;
        }
    }
}
