/*
 * Forwards caller payloads by HTTP POST to endpoints whose URLs come from web.config appSettings,
 * looked up by key, and returns the response body as text. The three public senders differ only in
 * the body they send: the raw JSON, or the JSON converted to XML under a CRoot root with data_for
 * and data_source elements added first. Each sender writes a JodoDR.InsertJodoAPILog entry before
 * and after the send. All of them send through GetSetERPForJodo. Any failure is passed to
 * JodoDR.InsertJodoAPIExLog and returned as a HttpCodeResponse.GetStatusbyComStatus text instead
 * of being thrown.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.JodoDR;
using IxriDor.Util;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using static IxriDor.Util.ExLog;

namespace IxriDor.BussinessObject.JODO
{
    public class JodoBL
    {
        /// <summary>
        /// Sends dataStream unchanged as the body. The log status texts are data_source followed by
        /// "-In-Success" and "-Out-Success".
        /// </summary>
        public string GetDatafromERPToJodo(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            string strResultData = "";

            try
            {
                string apiUri;
                // If the setting is missing, ToString throws and the catch returns the failure
                // status. If the setting is empty, nothing is sent and "" is returned.
                apiUri = apiUri = System.Web.Configuration.WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apiUri != "")
                {
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", data_source + "-In-Success");
                    strResultData = GetSetERPForJodo(apiUri, "POST", dataStream);
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, strResultData, data_source + "-Out-Success");

                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                return strResultData = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return strResultData;
        }

        /// <summary>
        /// Sends the XML from JsonToXMLWithoutEncoding, but both log entries record the original
        /// JSON rather than the XML sent.
        /// </summary>
        public string GetDatafromERPToJodoWithXML(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            string strResultData = "";
            try
            {
                string apiUri;
                apiUri = apiUri = System.Web.Configuration.WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apiUri != "")
                {
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", data_source + "-In-Success");

                    string Data = JsonToXMLWithoutEncoding(dataStream, data_for, data_source);
                    strResultData = GetSetERPForJodo(apiUri, "POST", Data);
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, strResultData, data_source + "Out-Success");

                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                return strResultData = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return strResultData;
        }

        /// <summary>
        /// Same flow, except the XML declaration carries encoding="UTF-8", and the converted XML is
        /// also written through ExLog.InsertAPILog together with GetIp.
        /// </summary>
        public string PushToERPFromJodo(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            string strResultData = "";
            try
            {
                string apiUri;
                apiUri = apiUri = System.Web.Configuration.WebConfigurationManager.AppSettings[apiKeyName].ToString();
                if (apiUri != "")
                {
                    string Data = JsonToXML(dataStream, data_for, data_source);

                    ExLog.InsertAPILog("PushToERPFromJodo", "Requestloginfo: " + GetIp(), Data, "", "");
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, "", data_source + "-In-Success");
                    strResultData = GetSetERPForJodo(apiUri, "POST", Data);
                    JodoDR.InsertJodoAPILog(apiMethodName, data_source, dataStream, strResultData, data_source + "-In-Out-Success");

                }
            }
            catch (Exception ex)
            {
                JodoDR.InsertJodoAPIExLog(apiMethodName, data_source, dataStream, ex.ToString(), "Failed");
                return strResultData = HttpCodeResponse.GetStatusbyComStatus(0, "Processing Failed..., " + ex.Message);
            }
            return strResultData;
        }

        /// <summary>
        /// Posts the body as UTF-8 bytes with ContentType text/plain, whether it holds JSON or XML.
        /// Only a 200 OK response body is read, so a 201 or 204 gives "". Error statuses make
        /// GetResponse throw a WebException, which reaches the caller's catch. The result is
        /// trimmed.
        /// </summary>
        private string GetSetERPForJodo(string apiUri, string apiMethodType, string jsonData)
        {
            string retext = "";
            string resultData = "";
            try
            {
                HttpWebRequest webReq = WebRequest.Create(apiUri) as HttpWebRequest;

                // The body is encoded as UTF-8.
                byte[] sentData = Encoding.UTF8.GetBytes(jsonData);
                // A URI that WebRequest.Create does not turn into an HttpWebRequest, such as an
                // ftp address, gives null here, so nothing is sent and "" is returned.
                if (webReq != null)
                {
                    webReq.Method = apiMethodType;
                    webReq.ContentType = "text/plain";
                    webReq.ContentLength = sentData.Length;
                    Stream sendStream = webReq.GetRequestStream();
                    sendStream.Write(sentData, 0, sentData.Length);
                    using (var webResp = webReq.GetResponse() as HttpWebResponse)
                    {
                        if (webResp.StatusCode == HttpStatusCode.OK)
                        {
                            using (StreamReader mysr = new StreamReader(webResp.GetResponseStream()))
                            {
                                retext = mysr.ReadToEnd();
                            }
                        }
                    }
                }
                resultData = retext;
            }
            catch (WebException we)
            {
                throw we;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resultData.Trim();
        }

        /// <summary>
        /// Decodes the bytes returned by get1MbBytes as UTF-8 text.
        /// </summary>
        private string GetStringFromStream(Stream dataStream)
        {
            ApiComUtil _ApiCom_Util = new ApiComUtil();

            byte[] b1MbBytes = _ApiCom_Util.get1MbBytes(dataStream);
            return Encoding.UTF8.GetString(b1MbBytes);
        }

        /// <summary>
        /// DeserializeXmlNode wraps the JSON in a CRoot element, and the Replace then inserts the
        /// declaration and the two XML-escaped elements right after the opening tag. For example,
        /// {"a":"1"} with data_for "X" and data_source "Y&amp;Z" gives &lt;?xml version="1.0"
        /// encoding="UTF-8"?&gt;&lt;CRoot&gt;&lt;data_for&gt;X&lt;/data_for&gt;&lt;data_source&gt;Y&amp;amp;Z&lt;/data_source&gt;&lt;a&gt;1&lt;/a&gt;&lt;/CRoot&gt;.
        /// </summary>
        private string JsonToXML(string dataStream, string data_for, string data_source)
        {
            string jsonData = dataStream;
            XmlDocument doc = new XmlDocument();
            doc = JsonConvert.DeserializeXmlNode(jsonData, "CRoot");
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            jsonData = sw.ToString();
            jsonData = jsonData.Replace("<CRoot>", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CRoot><data_for>" + System.Security.SecurityElement.Escape(data_for) + "</data_for><data_source>" + System.Security.SecurityElement.Escape(data_source) + "</data_source>");

            return jsonData;
        }

        /// <summary>
        /// Same conversion as JsonToXML, but the inserted declaration has no encoding attribute.
        /// </summary>
        private string JsonToXMLWithoutEncoding(string dataStream, string data_for, string data_source)
        {
            string jsonData = dataStream;
            XmlDocument doc = new XmlDocument();
            doc = JsonConvert.DeserializeXmlNode(jsonData, "CRoot");
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            jsonData = sw.ToString();
            jsonData = jsonData.Replace("<CRoot>", "<?xml version=\"1.0\"?><CRoot><data_for>" + System.Security.SecurityElement.Escape(data_for) + "</data_for><data_source>" + System.Security.SecurityElement.Escape(data_source) + "</data_source>");

            return jsonData;
        }

        /// <summary>
        /// Returns the XML that PushToERPFromJodo would send, without sending it or writing any
        /// log.
        /// </summary>
        public string CheckJsonToXml(string dataStream, string data_for, string data_source)
        {
            return JsonToXML(dataStream, data_for, data_source);
        }
    }
}
