using IxriDor.Util;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net;

namespace IxriDor.App_Code.ApiUtil
{
    /// <summary>
    /// Asks the short-URL service (app setting GetShortURL) for a short link, with the same body
    /// and default 90-day expiry as LorrinexCommonBL.GetShortURL, and returns its answer.
    /// </summary>
    public class ApiUrlShortner
    {
        public string getShortURL(string longUrl)
        {
            string request = JsonConvert.SerializeObject(new { longUrl, ttl = (long)(DateTime.UtcNow.AddDays(90) - new DateTime(1970, 1, 1)).TotalSeconds });
            string response;
            try
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    response = client.UploadString(ConfigurationManager.AppSettings["GetShortURL"], request);
                }
            }
            catch (WebException ex)
            {
                response = "Failed :" + ex.Message;
            }
            ExLog.InsertAPILog("getShortURL", "ShortURL", request, response);
            return response;
        }
    }
}
