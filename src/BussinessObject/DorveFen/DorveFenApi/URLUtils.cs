using System;
using System.Web.Configuration;

namespace IxriDor.BussinessObject.DorveFen.DorveFenApi
{
    // DorveFen partner URLs: host from DOMAIN (DOMAIN_STAGING for the staging portal), the path,
    // the access key (APPKEY) and timestamp, and the HMAC token, keyed with APPSECRET, over "METHOD" + path and query.
    public static class URLUtils
    {
        public static string GetAuthenticatedUrl(string path, string method) { return Build("DOMAIN", path, method); }
        public static string GetAuthenticatedUrl_Staging(string path, string method) { return Build("DOMAIN_STAGING", path, method); }
        static string Build(string hostKey, string path, string method)
        {
            string query = path + (path.Contains("?") ? "&" : "?") + "accesskey=" + Uri.EscapeDataString(WebConfigurationManager.AppSettings["APPKEY"])
                + "&timestamp=" + DorveFenApi.GetTimestamp(DateTime.Now);
            return WebConfigurationManager.AppSettings[hostKey].TrimEnd('/') + query + "&authtoken=" + AuthenticationToken.AuthenticationToken_GET(path, method + query);
        }
    }
}
