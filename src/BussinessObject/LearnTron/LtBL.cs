/*
 * Forwards JSON bodies to LearnTron endpoints and reports the outcome as HttpCodeResponse text.
 * Each public entry point checks the access token with the shared Authorization instance, reads
 * the whole body stream as one string, looks up the endpoint URL in app settings through
 * getVendorURL, and posts the text with CallMethod. CallMethod adds the Learntron-Api-Token
 * header, logs every attempt through ExLog, and turns exceptions into text starting with "Failed
 * :". The entry point then maps the reply to status 1 or 0 by searching it for "Failed", and any
 * exception it catches becomes status 4.
 */
using System;
using IxriDor.Util;
using Authorization = IxriDor.Util.Authorization;
using System.IO;
using System.Reflection;
using System.Net;
using System.Web;
using System.Configuration;
namespace IxriDor.BussinessObject.LearnTron
{
    public class LtBL
    {
        public readonly Authorization _auth = null;
      /// <summary>
      /// Read when the instance is created; if the Learntron-Api-Token setting is absent, ToString
      /// on the null lookup throws and construction fails.
      /// </summary>
      public readonly string LearnTronAT = System.Configuration.ConfigurationManager.AppSettings["Learntron-Api-Token"].ToString();
        public LtBL()
        {
            _auth = new Authorization();
        }
        /// <summary>
        /// Returns HttpCodeResponse text: -1 when the token check fails, 1 when the vendor reply
        /// lacks "Failed", 0 when it contains it, and 4 when an exception is caught; this inner
        /// catch reports only the message, while the outer one also appends the inner exception.
        /// </summary>
        public string BatchCreation(string AccessToken, Stream Data)
        {
            try
            {
                // The check runs before the body is read, so an unauthorized call leaves Data
                // unread.
                if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken,""))
                {
                    return HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                }
                try {
                    // The body is read in full and forwarded as text without parsing.
                    StreamReader reader = new StreamReader(Data);
                    string text = reader.ReadToEnd();
                    // If the setting is missing, getVendorURL returns an empty string,
                    // WebRequest.Create fails on it inside CallMethod, and the caller gets status
                    // 0 with "Failed :" text rather than status 4.
                    string url = getVendorURL(text, "LearnTronBatchCreationApi", MethodBase.GetCurrentMethod().Name);
                    string Result = this.CallMethod(url, text, "BatchCreation");
                    // Success is decided by substring: a reply like {"status":"Failed"} or
                    // CallMethod's own "Failed :timeout" maps to 0, while anything else, including
                    // an empty reply, maps to 1.
                    if (!Result.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(1, Result);
                    else
                        return HttpCodeResponse.GetStatusbyComStatus(0, Result);
                }
                catch (Exception ex) {  return HttpCodeResponse.GetStatusbyComStatus(4,ex.Message.ToString());  }
            }
            catch (Exception ex) {  return HttpCodeResponse.GetStatusbyComStatus(4,ex.Message.ToString()+"-"+ Convert.ToString(ex.InnerException));  }
        }
        /// <summary>
        /// Same flow as BatchCreation against the LearnTronBatchUpdationApi setting.
        /// </summary>
        public string BatchUpdation(string AccessToken, Stream Data)
        {
            try
            {
                if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    return HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                }
                try
                {
                    StreamReader reader = new StreamReader(Data);
                    string text = reader.ReadToEnd();
                    string url = getVendorURL(text, "LearnTronBatchUpdationApi", MethodBase.GetCurrentMethod().Name);
                    string Result = this.CallMethod(url, text, "BatchUpdation");
                    if (!Result.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(1, Result);
                    else
                        return HttpCodeResponse.GetStatusbyComStatus(0, Result);
                }
                catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4,ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
            }
            catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
        }
        /// <summary>
        /// Same authorize, read, post and classify steps as BatchCreation, using the
        /// LearnTronProgramUpdateApi setting and logging under ProgramUpdation.
        /// </summary>
        public string ProgramUpdation(string AccessToken, Stream Data)
        {
            try
            {
                if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    return HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                }
                try
                {
                    StreamReader reader = new StreamReader(Data);
                    string text = reader.ReadToEnd();
                    string url = getVendorURL(text, "LearnTronProgramUpdateApi", MethodBase.GetCurrentMethod().Name);
                    string Result = this.CallMethod(url, text, "ProgramUpdation");
                    if (!Result.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(1, Result);
                    else
                        return HttpCodeResponse.GetStatusbyComStatus(0, Result);
                }
                catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
            }
            catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
        }
        /// <summary>
        /// Same steps again, against the LearnTronSubjectUpdateApi setting.
        /// </summary>
        public string SubjectUpdation(string AccessToken, Stream Data)
        {
            try
            {
                if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    return HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                }
                try
                {
                    StreamReader reader = new StreamReader(Data);
                    string text = reader.ReadToEnd();
                    string url = getVendorURL(text, "LearnTronSubjectUpdateApi", MethodBase.GetCurrentMethod().Name);
                    string Result = this.CallMethod(url, text, "SubjectUpdation");
                    if (!Result.Contains("Failed"))
                        return HttpCodeResponse.GetStatusbyComStatus(1, Result);
                    else
                        return HttpCodeResponse.GetStatusbyComStatus(0, Result);
                }
                catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
            }
            catch (Exception ex) { return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + Convert.ToString(ex.InnerException)); }
        }

        /// <summary>
        /// Returns the value of the app setting named by Vendor; when the key is missing, ToString
        /// throws on null, the exception is logged under the class and method name, and an empty
        /// string is returned.
        /// </summary>
        public string getVendorURL(string data, string Vendor, string APIName)
        {
            string url = "";
            try
            {
                var tURL = ConfigurationManager.AppSettings[Vendor].ToString();
                url = tURL;
            }
            catch (Exception ex) { ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, ""); }
            return url;
        }

      /// <summary>
      /// Posts data as the JSON body with the token header and returns the reply body unchanged;
      /// exceptions inside the try become "Failed :" plus the message instead of propagating.
      /// </summary>
      public string CallMethod(string url, string data, string logName = "Callback")
      {
        string responseData = "";
        string PostURL = url ;
        try
        {
          HttpWebRequest request = WebRequest.Create(PostURL.ToString()) as HttpWebRequest;
          if (request != null)
          {
            request.Method = "Post";
            request.ContentType = "application/json";
            request.Headers["Learntron-Api-Token"] = LearnTronAT;
            // Closing the writer closes the request stream, so the body is complete before
            // GetResponse sends the request.
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
              string json = data;
              streamWriter.Write(json);
              streamWriter.Flush();
              streamWriter.Close();
            }

            // HttpWebRequest.GetResponse throws WebException for error statuses such as 404 or
            // 500, so those reach the catch below as "Failed :" text.
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {

              if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created ||
                  response.StatusCode == HttpStatusCode.Accepted)
              {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                  String temp = reader.ReadToEnd();
                  responseData = temp;
                }
              }
              else
              {
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                  responseData = reader.ReadToEnd();
                }
              }
            }
          }
          else
          {
            responseData = "Failed :No Request Create";
          }
        }
        catch (Exception ex)
        {
            responseData = "Failed :" + ex.Message.ToString();
        }
        // Every attempt, successful or not, is logged with the sent body and the reply under
        // logName.
        ExLog.InsertAPILog(logName, "LearnTron", data, responseData, "");
        return responseData;
      }

    }
}
