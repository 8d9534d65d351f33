/*
 * Looks up a voucher's payment status with Paytm, HDFC or PayU and returns it as a JSON-serialized
 * GatewayStatus. GetVoucherStatus loads gateway credentials for a center from PaymentGatewayDr. It
 * then either calls the one named gateway or tries the returned gateway rows in turn until one
 * gives an answer other than an unknown order. Each Checkon method builds its gateway's request,
 * maps the reply onto the shared GatewayStatus fields and turns caught exceptions into a status
 * whose Response holds the error text. Paytm gets a signed JSON body, HDFC an encrypted form post,
 * and PayU a query string with an Authorization header. The HDFC path uses two private helpers:
 * one posts the form and one splits the key=value reply.
 */
using IxriDor.DataRepository.PaymentGateway;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Configuration;
using Newtonsoft.Json;
using System.Collections.Generic;
using IxriDor.ViewModel.PaymentGateway;
using CCA.Util;
using IxriDor.Util;

namespace IxriDor.BussinessObject.PaymentGateway
{
    public class PaymentGatewayBl
    {
        /// <summary>
        /// Repository created in the constructor; GetVoucherStatus uses it to fetch the MerchantId,
        /// GateWayKey, Token and GateWayUrl rows for a center.
        /// </summary>
        public readonly PaymentGatewayDr _dr = null;
        public PaymentGatewayBl()
        {
            _dr = new PaymentGatewayDr();
        }

        /// <summary>
        /// Bussiness logic to get status of voucher
        /// </summary>
        /// <param name="Vouherid"></param>
        /// <param name="Center"></param>
        /// <param name="PaymentGateway"></param>
        public string GetVoucherStatus(string Vouherid, string Center, string PaymentGateway)
        {
            string response = "";
            string result = "";
            bool flag = false;
            string voucherstatus = "";
           List<GetGatewayAccess> gateways = new List<GetGatewayAccess>();
            // The list returned by Getdetails replaces the empty one, and its rows feed every
            // Checkon call below.
            gateways = _dr.Getdetails(Center, PaymentGateway);
            ExLog.InsertAPILog("GetVoucherStatus", "Requestloginfo: " + ExLog.GetIp(), Vouherid, "", "");

            // A named gateway is called once using only the first returned row, so the lookup must
            // yield at least one row. A name other than paytm, hdfc or payu leaves the result as
            // an empty string.
            if (!string.IsNullOrEmpty(PaymentGateway))
            {
                // Comparison goes through ToLower, so "PayTM" and "paytm" both select Paytm.
                if (PaymentGateway.ToLower() == "paytm")
                {
                    voucherstatus = CheckonPaytm(gateways[0].MerchantId, gateways[0].GateWayKey, Vouherid, gateways[0].GateWayUrl);
                }
                else if (PaymentGateway.ToLower() == "hdfc")
                {
                    // HDFC takes the key first and receives Token as its access code.
                    voucherstatus = CheckonHDFC(gateways[0].GateWayKey, gateways[0].MerchantId, gateways[0].Token, Vouherid, gateways[0].GateWayUrl);
                }
                else if (PaymentGateway.ToLower() == "payu")
                {
                    // PayU receives the key as merchantKey and Token as the Authorization header
                    // value.
                    voucherstatus = CheckonPayu(gateways[0].GateWayKey, gateways[0].MerchantId, gateways[0].Token, Vouherid, gateways[0].GateWayUrl);
                }
            }
            else
            {
                // With no gateway named, rows are tried in repository order and the loop stops at
                // the first answer that is not an unknown-order reply. Example: with rows paytm
                // then hdfc, if Paytm's JSON contains "Invalid Order Id" HDFC is asked next, and
                // HDFC's JSON is returned even if it also reports no record.
                for (int i = 0; i < gateways.Count() && !flag; i++)
                {
                    if (!flag)
                    {
                        if (gateways[i].PaymentGateWay.ToLower() == "paytm")
                        {
                            voucherstatus = CheckonPaytm(gateways[i].MerchantId, gateways[i].GateWayKey, Vouherid, gateways[i].GateWayUrl);
                        }
                        else if (gateways[i].PaymentGateWay.ToLower() == "hdfc")
                        {
                            voucherstatus = CheckonHDFC(gateways[i].GateWayKey, gateways[i].MerchantId, gateways[i].Token, Vouherid, gateways[i].GateWayUrl);
                        }
                        else if (gateways[i].PaymentGateWay.ToLower() == "payu")
                        {
                            voucherstatus = CheckonPayu(gateways[i].GateWayKey, gateways[i].MerchantId, gateways[i].Token, Vouherid, gateways[i].GateWayUrl);
                        }
                        // This is a substring search over the whole serialized status, so the
                        // marker text can match in any field. A row with an unrecognized gateway
                        // name keeps the previous value. On the first row that value is an empty
                        // string, which passes this check and ends the loop with "".
                        if (!voucherstatus.Contains("Invalid Order Id") && !voucherstatus.Contains("No Record Found"))
                        {
                            flag = true;
                        }
                    }

                }
            }

            return voucherstatus;
        }



        /// <summary>
        /// Bussiness logic to get status of voucher from paytm Api
        /// </summary>
        /// <param name="mid"></param>
        /// <param name="key"></param>
        /// <param name="Vouherid"></param>
        /// <param name="url"></param>
        public string CheckonPaytm(string mid, string key, string Vouherid, string url)

        {
            // Request shape: {"body":{"mid":...,"orderId":...},"head":{"signature":...}}. The body
            // dictionary is serialized alone for signing and again inside the wrapper.
            Dictionary<string, string> body = new Dictionary<string, string>();
            Dictionary<string, string> header = new Dictionary<string, string>();
            Dictionary<string, Dictionary<string, string>> object1 = new Dictionary<string, Dictionary<string, string>>();
            string responseFromServer = string.Empty;
            body.Add("mid", mid);
            body.Add("orderId", Vouherid);

            GatewayStatus status = new GatewayStatus();
            // The signature covers the JSON text of the body alone and uses the merchant key. The
            // body must therefore be complete before this line and stay unchanged, so that the
            // body sent matches what was signed.
            string checksum = Paytm.Checksum.generateSignature(Newtonsoft.Json.JsonConvert.SerializeObject(body), key);
            header.Add("signature", checksum);
            object1.Add("body", body);
            object1.Add("head", header);
            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(object1);
            try
            {
                // Any failure from here on is caught below and reported with the exception
                // message. This covers network errors, bad JSON, and replies lacking body or
                // resultInfo.
                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.Method = "POST";
                webRequest.ContentType = "application/json";
                webRequest.ContentLength = jsonString.Length;
                using (var requestStream = new StreamWriter(webRequest.GetRequestStream()))
                {
                    requestStream.Write(jsonString);
                }
                using (var responseStream = new StreamReader(webRequest.GetResponse().GetResponseStream()))
                {
                    responseFromServer = responseStream.ReadToEnd();
                }
                // resultMsg becomes Response and resultStatus becomes TransactionStatus, while
                // txnId and txnDate are copied through as given.
                PaytmResponse paytmRResponse = JsonConvert.DeserializeObject<PaytmResponse>(responseFromServer.ToString());
                status = new GatewayStatus();
                status.PaymentGateway = "Paytm";
                status.Response = paytmRResponse.body.resultInfo.resultMsg;
                status.TransactionId = paytmRResponse.body.txnId;
                status.TransactionDate = paytmRResponse.body.txnDate;
                status.TransactionStatus = paytmRResponse.body.resultInfo.resultStatus;
                status.VoucherId = Vouherid;
            }
            catch (Exception ex)
            {
                // Caught errors still produce a GatewayStatus with empty transaction fields, so
                // callers get the same JSON shape.
                status = new GatewayStatus();
                status.PaymentGateway = "Paytm";
                status.Response = ex.Message.ToString();
                status.TransactionId = "";
                status.TransactionDate = "";
                status.TransactionStatus = "";
                status.VoucherId = Vouherid;
            }
            return JsonConvert.SerializeObject(status).ToString();

        }

        /// <summary>
        /// Bussiness logic to get status of voucher from HDFC Api
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mid"></param>
        /// <param name="accesscode"></param>
        /// <param name="voucherid"></param>
        /// <param name="url"></param>
        public string CheckonHDFC(string key, string mid, string accesscode, string voucherid, string url)
        {
            // Stays a bare GatewayStatus when the reply does not have exactly two keys or when
            // status is neither "0" nor "1". In those cases it is serialized with default field
            // values.
            GatewayStatus status = new GatewayStatus();
            string statusval = "";
            string encryptedResponse = "";
            string Paymentstatus = "";
            string encapp = "";
            string appdecry = "";
            string checksum = "";
            try
            {
                // Example: voucherid V9 gives { "order_no":"V9" }, which is encrypted with the
                // gateway key before sending.
                string command_params = "{ \"order_no\":\"" + voucherid + "\" }"; //Json params for STATUS API request 
                string encCommand_params = "";
                string redirectUrl = url;
                CCACrypto ccaCrypto = new CCACrypto();
                encCommand_params = ccaCrypto.Encrypt(command_params, key);

                // Form body for the orderStatusTracker command. enc_request carries the encrypted
                // JSON and access_code carries the Token.
                string AccessParam = "enc_request=" + encCommand_params + "&access_code=" + accesscode + "&command=orderStatusTracker" + "&request_type=JSON" + "&response_type=JSON";

                // The helper swallows its own exceptions and returns an empty string when the post
                // fails.
                string responseMessage = postPaymentRequestToGateway(redirectUrl, AccessParam);

                NameValueCollection Params = getResponseMap(responseMessage);
                // The reply is expected as status=...&enc_response=..., and the loop picks those
                // two keys out by name in whatever order they arrive.
                if (Params != null && Params.Count == 2)
                {
                    for (int i = 0; i < Params.Count; i++)
                    {
                        if ("status".Equals(Params.Keys[i]))
                        {
                            statusval = Params[i];
                        }
                        if ("enc_response".Equals(Params.Keys[i]))
                        {
                            encryptedResponse = Params[i];
                        }
                    }
                    // Status "0" means enc_response holds encrypted JSON. It is decrypted with the
                    // same key and mapped, including order_status_date_time into LastStatusDate.
                    if (!"".Equals(statusval) && statusval.Equals("0"))
                    {
                        string decryptedResponse = ccaCrypto.Decrypt(encryptedResponse, key);
                        HDFCResponse HDFCStatusTrackerEncResp = JsonConvert.DeserializeObject<HDFCResponse>(decryptedResponse);
                        status.PaymentGateway = "HDFC";
                        status.Response = HDFCStatusTrackerEncResp.Order_Status_Result.error_desc;
                        status.TransactionId = HDFCStatusTrackerEncResp.Order_Status_Result.reference_no.ToString();
                        status.TransactionDate = HDFCStatusTrackerEncResp.Order_Status_Result.order_date_time;
                        status.LastStatusDate = HDFCStatusTrackerEncResp.Order_Status_Result.order_status_date_time;
                        status.TransactionStatus = HDFCStatusTrackerEncResp.Order_Status_Result.order_status;
                        status.VoucherId = voucherid;

                    }
                    else if (!"".Equals(statusval) && statusval.Equals("1"))
                    {
                        // For status "1" the enc_response value is stored as Response exactly as
                        // received, without decryption, and the transaction fields stay empty.
                        Paymentstatus = encryptedResponse;
                        status.PaymentGateway = "HDFC";
                        status.Response = Paymentstatus;
                        status.TransactionId = "";
                        status.TransactionDate = "";
                        status.TransactionStatus = "";
                        status.VoucherId = voucherid;
                    }




                }
            }
            catch (Exception ex)
            {
                // Any exception, including decryption or JSON errors, replaces the partly filled
                // status with one carrying the message.
                status = new GatewayStatus();
                status.PaymentGateway = "HDFC";
                status.Response = ex.Message.ToString();
                status.TransactionId = "";
                status.TransactionDate = "";
                status.TransactionStatus = "";
                status.VoucherId = voucherid;

            }
            return JsonConvert.SerializeObject(status).ToString();

        }

        /// <summary>
        /// Bussiness logic to Fetch Response from HDFC Api
        /// </summary>
        /// <param name="queryUrl"></param>
        /// <param name="urlParam"></param>
        private string postPaymentRequestToGateway(string queryUrl, string urlParam)
        {
            string message = "";
            try
            {
                // SecurityProtocol on ServicePointManager is process-wide, so TLS 1.2 also applies
                // to later requests made elsewhere in the application.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                StreamWriter myWriter = null;
                WebRequest objRequest = WebRequest.Create(queryUrl);
                objRequest.Method = "POST";
                objRequest.ContentType = "application/x-www-form-urlencoded";
                // The writer is closed before GetResponse so the whole form body is written out
                // before the reply is requested.
                myWriter = new StreamWriter(objRequest.GetRequestStream());
                myWriter.Write(urlParam);
                myWriter.Close();
                HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse();
                using (StreamReader sr = new StreamReader(objResponse.GetResponseStream()))
                {
                    message = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {

            }
            // Returns the raw reply text, or an empty string when any step above throws.
            return message;


        }

        /// <summary>
        /// Convert Querystring to pair
        /// </summary>
        /// <param name="message"></param>
        private NameValueCollection getResponseMap(string message)
        {
            NameValueCollection Params = new NameValueCollection();
            if (message != null || !"".Equals(message))
            {
                // Example: "status=0&enc_response=XYZ" yields status→0 and enc_response→XYZ, with
                // keys and values trimmed.
                string[] segments = message.Split('&');
                foreach (string seg in segments)
                {
                    string[] parts = seg.Split('=');
                    if (parts.Length > 0)
                    {
                        string Key = parts[0].Trim();
                        string Value = parts[1].Trim();
                        // NameValueCollection.Add joins a repeated key's values with commas
                        // instead of adding a new entry, so repeated keys do not raise Count.
                        Params.Add(Key, Value);
                    }
                }
            }
            return Params;
        }

        /// <summary>
        /// Bussiness logic to get status of voucher from Payu Api
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mid"></param>
        /// <param name="accesscode"></param>
        /// <param name="voucherid"></param>
        /// <param name="url"></param>
        public string CheckonPayu(string key, string mid, string accesscode, string voucherid, string url)

        {
            // Sets TLS 1.2 again for this request, with the same process-wide effect as in the
            // HDFC helper.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            GatewayStatus status = new GatewayStatus();
            string result = "";
            // Example: base B, key K and voucher V9 give
            // B/chkMerchantTxnStatus?merchantKey=K&merchantTransactionIds=V9, with values appended
            // unescaped.
            url = url + "/chkMerchantTxnStatus?merchantKey=" + key + "&merchantTransactionIds=" + voucherid;
            string responseString = "";
            try
            {
                var webRequest = WebRequest.Create(url.ToString()) as HttpWebRequest;
                // WebRequest.Create returns a non-HTTP request type for other schemes. The as-cast
                // then yields null and the "No Found" status is returned.
                if (webRequest != null)
                {
                    // The POST carries no body. All inputs travel in the query string, and the
                    // Token goes in the Authorization header.
                    webRequest.Method = "Post";
                    webRequest.ContentType = "application/json";
                    webRequest.Headers["Authorization"] = accesscode;
                    // GetResponse throws WebException for HTTP error statuses, and the outer catch
                    // turns that into a status holding the exception message.
                    HttpWebResponse webResponse = webRequest.GetResponse() as HttpWebResponse;
                    try
                    {
                        // Only 200, 201 and 202 are parsed as PayU JSON, and any other code
                        // reaching this point has its raw body reported.
                        if (webResponse.StatusCode == HttpStatusCode.OK || webResponse.StatusCode == HttpStatusCode.Created || webResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (var sr = new StreamReader(webResponse.GetResponseStream()))
                            {

                                string data = sr.ReadToEnd();
                                responseString = data;
                                PayuReponse webresp = JsonConvert.DeserializeObject<PayuReponse>(responseString);
                                // A status of "-1" is treated as no result, and only message is
                                // kept. Otherwise the first entry of result supplies txnid,
                                // createdOn and status.
                                if (webresp.status != "-1")
                                {

                                    status = new GatewayStatus();
                                    status.PaymentGateway = "Payu";
                                    status.Response = webresp.message;
                                    status.TransactionId = webresp.result[0].postBackParam.txnid;
                                    status.TransactionDate = webresp.result[0].postBackParam.createdOn.ToString();
                                    status.TransactionStatus = webresp.result[0].postBackParam.status;
                                    status.VoucherId = voucherid;

                                }
                                else
                                {
                                    status = new GatewayStatus();
                                    status.PaymentGateway = "Payu";
                                    status.Response = webresp.message;
                                    status.TransactionId = "";
                                    status.TransactionDate = "";
                                    status.TransactionStatus = "";
                                    status.VoucherId = voucherid;
                                }

                            }
                        }
                        else
                        {
                            using (var sr = new StreamReader(webResponse.GetResponseStream()))
                            {
                                status = new GatewayStatus();
                                status.PaymentGateway = "Payu";
                                status.Response = sr.ReadToEnd();
                                status.TransactionId = "";
                                status.TransactionDate = "";
                                status.TransactionStatus = "";
                                status.VoucherId = voucherid;

                            }
                        }
                    }
                    finally { if (webResponse != null) ((IDisposable)webResponse).Dispose(); }
                }
                else
                {
                    status = new GatewayStatus();
                    status.PaymentGateway = "Payu";
                    status.Response = "No Found";
                    status.TransactionId = "";
                    status.TransactionDate = "";
                    status.TransactionStatus = "";
                    status.VoucherId = voucherid;
                }
            }
            catch (WebException ex)
            {
                // Only WebException is caught here. Other exceptions, such as JSON parsing errors
                // from the block above, propagate to the caller of CheckonPayu.
                status = new GatewayStatus();
                status.PaymentGateway = "Payu";
                status.Response = ex.Message.ToString();
                status.TransactionId = "";
                status.TransactionDate = "";
                status.TransactionStatus = "";
                status.VoucherId = voucherid;
            }
            return JsonConvert.SerializeObject(status).ToString(); ;

        }
    }
}
