/*
 * Relays requests between an ERP and Paytm over HTTP POST. Each public method reads its target URL
 * or credentials from app settings, logs the incoming request through JodoDR, and may reshape the
 * payload into XML under a CRoot root with data_for and data_source elements added. It then posts
 * the payload through a private sender and logs the request together with the reply. The VAN path
 * wraps the ERP's JSON body in a signed head, posts it to Paytm and converts the reply to XML.
 * Errors are logged through InsertJodoAPIExLog and returned as a status string from
 * GetStatusbyComStatus instead of being thrown.
 */
using IxriDor.DataRepository.JodoDR;
using IxriDor.Util;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Xml;

namespace IxriDor.BussinessObject.PaytmQR
{
    /// <summary>
    /// Holds no fields, so every call reads its own settings and builds its own request.
    /// </summary>
    public class PaytmBL
    {
        /// <summary>
        /// ERP for Paytm
        /// To Call Paytm API through ERP request in Orinigal Raw format
        /// </summary>
        public string GetDatafromERPToPTM(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            // Holds the raw reply text; it stays empty when the configured URL is an empty string.
            string Consulatationoutput_Id = "";
            string apivanURL = "";
            try
            {

                // AppSettings returns null for a missing key, so ToString then throws and the
                // catch below reports the failure.
                apivanURL = WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apivanURL != "")
                {
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", "" + data_source + "" + "-In-" + "" + "Success");

                    // The incoming text is forwarded unchanged, with no XML conversion.
                    Consulatationoutput_Id = GetSetERPForPTM(apivanURL, "POST", dataStream);

                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, Consulatationoutput_Id, "" + data_source + "" + "Out-" + "" + "Success");
                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                // The caller gets a status string with code 0 and the exception message instead of
                // an exception.
                return Consulatationoutput_Id = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return Consulatationoutput_Id;

        }

        /// <summary>
        /// Returns the reply body only for a 200 OK. Any other success status returns an empty
        /// string. Error statuses make GetResponse throw a WebException, which reaches the public
        /// caller's catch.
        /// </summary>
        private string GetSetERPForPTM(string apiUri, string apiMethodType, string jsonData)
        {
            string jsonString = "";
            String responseString = "";
            try
            {
                var webRequest = WebRequest.Create(apiUri) as HttpWebRequest;
                var data = Encoding.UTF8.GetBytes(jsonData);
                if (webRequest != null)
                {
                    webRequest.Method = apiMethodType;
                    webRequest.ContentType = "text/plain";
                    webRequest.ContentLength = data.Length;
                    webRequest.GetRequestStream().Write(data, 0, data.Length);
                    using (var webResponse = webRequest.GetResponse() as HttpWebResponse)
                    {
                        // A success code other than 200, such as 201, leaves responseString empty.
                        if (webResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var sr = new StreamReader(webResponse.GetResponseStream()))
                            {
                                responseString = sr.ReadToEnd();
                            }
                        }
                    }
                }
                jsonString = responseString;
            }
            catch (WebException ex)
            {
                throw (ex);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return jsonString;
        }

        /// <summary>
        /// ERP for Paytm
        /// To Call ERP API through Request in Paytm format
        /// </summary>
        public string PushToERPFromPTM(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            string Consulatationoutput_Id = "";
            string apivanURL = "";
            try
            {
                apivanURL = WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apivanURL != "")
                {


                    // Reads the input as form-encoded pairs. For example, "a=1&b=2" becomes
                    // {"a":"1","b":"2"} on the next line.
                    var queryParameters = HttpUtility.ParseQueryString(dataStream);
                    var JsonString = new JavaScriptSerializer().Serialize(queryParameters.AllKeys.ToDictionary(k => k, k => queryParameters[k]));
                    // Removes line breaks and every backslash, and drops the quotes around braces.
                    // A value that was itself JSON text, serialized as "{\"x\":1}", therefore
                    // becomes the nested object {"x":1} and turns into child elements rather than
                    // one text node.
                    string ToworkJson = JsonString.Replace("\r", "").Replace("\n", "").Replace("\\", "").Replace("\"{", "{").Replace("}\"", "}");
                    string jsonRequest = JsonToXMLWithEncoding(ToworkJson, data_for, data_source);
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", "" + data_source + "" + "-In-" + "" + "Success");

                    Consulatationoutput_Id = GetSetERPForPTM(apivanURL, "POST", jsonRequest);

                    // Logs the converted XML, not the original form text, as the request side of
                    // the record.
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, jsonRequest, Consulatationoutput_Id, "" + data_source + "" + "-In-Out-" + "" + "Success");
                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                return Consulatationoutput_Id = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return Consulatationoutput_Id;

        }

        /// <summary>
        /// ERP for Paytm
        /// To Convert Request from Paytm to ERP  format
        /// </summary>
        private string JsonToXML(string dataStream, string data_for, string data_source)
        {
            string jsonRequest = dataStream;
            XmlDocument docView = new XmlDocument();
            // Newtonsoft maps each JSON property to an element under a new CRoot root.
            docView = JsonConvert.DeserializeXmlNode(jsonRequest, "CRoot");
            System.IO.StringWriter writer = new System.IO.StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(writer);
            docView.WriteTo(xtw);
            jsonRequest = writer.ToString();

            // The string replace puts the XML declaration before the CRoot start tag and makes
            // data_for and data_source its first children. Their values are inserted as given,
            // with no XML escaping.
            jsonRequest = jsonRequest.Replace("<CRoot>", "<?xml version=\"1.0\"?>" + "<CRoot>" + "<data_for>" + data_for + "</data_for>" + "<data_source>" + data_source + "</data_source>");

            return jsonRequest;

        }


        /// <summary>
        /// ERP for Paytm
        /// To Convert Request from Paytm to ERP  format and Encoded Formate
        /// </summary>

        private string JsonToXMLWithEncoding(string dataStream, string data_for, string data_source)
        {
            string jsonRequest = dataStream;
            XmlDocument docView = new XmlDocument();
            docView = JsonConvert.DeserializeXmlNode(jsonRequest, "CRoot");
            System.IO.StringWriter writer = new System.IO.StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(writer);
            docView.WriteTo(xtw);
            jsonRequest = writer.ToString();

            // Same as JsonToXML, but the declaration names UTF-8. For example, data_for "PAYTM"
            // and data_source "VAN" produce <?xml version="1.0"
            // encoding="UTF-8"?><CRoot><data_for>PAYTM</data_for><data_source>VAN</data_source>
            // followed by the converted content.
            jsonRequest = jsonRequest.Replace("<CRoot>", "<?xml version=\"1.0\"" + " encoding=\"UTF-8\"?>" + "<CRoot>" + "<data_for>" + data_for + "</data_for>" + "<data_source>" + data_source + "</data_source>");

            return jsonRequest;

        }

        /// <summary>
        /// ERP for PAYTM VAN
        /// </summary>
        public string ERPToPaytmVanApi(string request)
        {
            string response = "";
            string Json_body_PTM_api_res = string.Empty;
            try
            {
                JodoDR.InsertJodoAPILog("ERPToPaytmVanApi", "PAYTM", request, "", "PAYTMQR-In-Success");
                Root transdetails = new Root();
                // The request must be JSON with a body property. Because body is typed as object,
                // it is re-serialized as it came in, not mapped to a fixed shape.
                transdetails = JsonConvert.DeserializeObject<Root>(request);
                Dictionary<string, string> head = new Dictionary<string, string>();
                Dictionary<string, object> serialize = new Dictionary<string, object>();
                Dictionary<string, object> full_object = new Dictionary<string, object>();
                string ClientId = WebConfigurationManager.AppSettings["PAYTM_VAN_ClientId"].ToString();
                string Version = WebConfigurationManager.AppSettings["PAYTM_VAN_Version"].ToString();
                string ChannelId = WebConfigurationManager.AppSettings["PAYTM_VAN_ChannelId"].ToString();
                string TokenType = WebConfigurationManager.AppSettings["PAYTM_VAN_TokenType"].ToString();
                string key = WebConfigurationManager.AppSettings["PAYTM_MERCHANT_KEY"].ToString();

                string json_body = Newtonsoft.Json.JsonConvert.SerializeObject(transdetails.body);
                // The signature covers the serialized body text, signed with the merchant key, and
                // is sent in the head as token.
                string checksum = Paytm.Checksum.generateSignature(json_body, key);
                // Seconds since 1970-01-01, measured from the local clock and cast to int. For
                // example, 1,700,000,000.7 seconds gives "1700000000".
                int totalSeconds = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                string sec_value = totalSeconds.ToString();

                head.Add("clientId", ClientId);
                head.Add("requestTimestamp", sec_value);
                head.Add("tokenType", TokenType);
                head.Add("version", Version);
                head.Add("channelId", ChannelId);
                head.Add("token", checksum);
                full_object.Add("head", head);
                // The same body object that was signed is placed next to the head, so Paytm
                // receives {"head":{...},"body":{...}}.
                full_object.Add("body", transdetails.body);

                string full_body_data = Newtonsoft.Json.JsonConvert.SerializeObject(full_object);

                Json_body_PTM_api_res = CallPAYTMVanAPI(full_body_data);


                // Paytm's JSON reply, including an error body returned by CallPAYTMVanAPI, is
                // converted to XML with data_for PAYTM and data_source VAN.
                response = JsonToXMLWithEncoding(Json_body_PTM_api_res, "PAYTM", "VAN");
                JodoDR.InsertJodoAPILog("ERPToPaytmVanApi", "PAYTM", full_body_data, response, "PAYTMQR-In-Out-Success");
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog("ERPToPaytmVanApi", "PAYTM", request, ex.ToString(), "Failed");
                response = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return response;
        }

        /// <summary>
        /// Posts the signed JSON to the VAN endpoint and returns the reply text. On an HTTP error
        /// it returns the error body instead of throwing.
        /// </summary>
        private string CallPAYTMVanAPI(string jsonRequest)
        {
            string jsonString = "";
            try
            {
                string url = WebConfigurationManager.AppSettings["PAYTM_VAN_API"].ToString();
                string mid = WebConfigurationManager.AppSettings["PAYTM_VAN_API_MID"].ToString();
                // The merchant id is appended directly to the configured URL with no separator, so
                // the setting must already end where the id belongs.
                url = url + mid;
                // This sets TLS 1.2 process-wide, so it also applies to every later request in the
                // application domain.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var webRequest = System.Net.WebRequest.Create(url.ToString()) as HttpWebRequest;


                var data = System.Text.Encoding.UTF8.GetBytes(jsonRequest);

                if (webRequest != null)
                {
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/json";
                    webRequest.ContentLength = data.Length;
                    webRequest.GetRequestStream().Write(data, 0, data.Length);
                    using (var webResponse = webRequest.GetResponse() as HttpWebResponse)
                    {
                        if (webResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var sr = new StreamReader(webResponse.GetResponseStream()))
                            {

                                jsonString = sr.ReadToEnd();
                                // Removing line breaks keeps the reply on one line before it is
                                // converted and logged.
                                jsonString = jsonString.Replace("\n", "");
                                jsonString = jsonString.Replace("\r", "");
                            }
                        }
                    }


                }
                return jsonString;
            }
            catch (WebException ex)
            {

                // The error body from Paytm is read and returned as a normal reply. If no response
                // was received, ex.Response is null and the resulting exception reaches
                // ERPToPaytmVanApi's catch.
                using (var Response = ex.Response)
                {
                    using (var sr = new StreamReader(Response.GetResponseStream()))
                    {
                        JodoDR.InsertJodoAPIExLog("CallPAYTMVanAPI", "LMS", jsonRequest, ex.ToString(), "Failed");
                        var textResponse = sr.ReadToEnd();
                        return textResponse;
                    }
                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog("CallPAYTMVanAPI", "LMS", jsonRequest, ex.ToString(), "Failed");
                jsonString = ex.ToString();
                // The exception is rethrown after logging, so ERPToPaytmVanApi logs it a second
                // time and returns a failure status.
                throw (ex);
            }
        }

        /// <summary>
        /// ERP for Paytm QR
        /// Push Request from PayTm to ERP
        /// </summary>
        public string PushPayTmQR(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            string Consulatationoutput_Id = "";
            string apivanURL = "";
            try
            {
                // A missing key throws here and is reported through the catch, the same as in the
                // other entry points.
                apivanURL = WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apivanURL != "")
                {
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", "" + data_source + "" + "-In-" + "" + "Success");
                    // Unlike PushToERPFromPTM, the input must already be JSON, because it is
                    // converted to XML without form parsing.
                    string jsonRequest = JsonToXMLWithEncoding(dataStream, data_for, data_source);
                    Consulatationoutput_Id = GetSetERPForPTM(apivanURL, "POST", jsonRequest);

                    // The log records the XML that was sent and the ERP's raw reply.
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, jsonRequest, Consulatationoutput_Id, "" + data_source + "" + "-In-Out-" + "" + "Success");
                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                // As in the other entry points, a failure becomes a code 0 status string that
                // carries the exception message.
                return Consulatationoutput_Id = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return Consulatationoutput_Id;

        }

    }
    /// <summary>The VAN request from the ERP: its body is signed and sent on as it came.</summary>
    public class Root { public object body { get; set; } }
}
