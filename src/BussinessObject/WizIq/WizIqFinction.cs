/*
 * Enrolls a learner in a WizIQ course. Signed builds the access key, timestamp, method and
 * HMAC-SHA1 signature fields, and EnrollCourseLearner adds the course and learner fields, posts
 * the form, logs it and converts the XML reply. AuthBase stands apart from this request path.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web.Configuration;
using System.Xml;
using IxriDor.Util;
using IxriDor.ViewModel.WizIq;
using Newtonsoft.Json;

namespace IxriDor.BussinessObject.WizIq
{
    // WizIQ class API (setting WizIqApiUrl): signed form POSTs; the XML answer is handed back as JSON.
    public class WizIqFinction
    {
        public static string EnrollCourseLearner(PurchaseModel p)
        {
            // Only access_key, timestamp and method go into the signature, so the course and
            // learner fields added next are not signed.
            var form = Signed("enroll_course_learner");
            form["course_id"] = p.wiziq_batch_id; form["email"] = p.email; form["first_name"] = p.first_name; form["last_name"] = p.lastname;
            // Each value is percent-escaped and a null value becomes empty, while keys are written
            // unescaped.
            string body = string.Join("&", Array.ConvertAll(new List<KeyValuePair<string, string>>(form).ToArray(), kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value ?? "")));
            string xml;
            using (var wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                xml = wc.UploadString(WebConfigurationManager.AppSettings["WizIqApiUrl"] + "?method=enroll_course_learner", body);
            }
            // The call is logged before parsing, so a reply that cannot be parsed still reaches
            // the log.
            ExLog.InsertAPILog("EnrollCourseLearner", "WizIq", body, xml, "");
            // A non-XML reply makes LoadXml throw, and network errors from UploadString propagate
            // too, because nothing here catches them.
            var doc = new XmlDocument(); doc.LoadXml(xml);
            return JsonConvert.SerializeXmlNode(doc.DocumentElement);
        }

        static Dictionary<string, string> Signed(string method)
        {
            string key = WebConfigurationManager.AppSettings["WizIqAccessKey"], ts = DorveFen.DorveFenApi.DorveFenApi.GetTimestamp(DateTime.Now);
            // The HMAC key is the UTF-8 of the percent-escaped secret, and the signed text joins
            // the three fields in this fixed order.
            using (var h = new HMACSHA1(Encoding.UTF8.GetBytes(Uri.EscapeDataString(WebConfigurationManager.AppSettings["WizIqSecretKey"]))))
                return new Dictionary<string, string> { { "access_key", key }, { "timestamp", ts }, { "method", method },
                    { "signature", Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes("access_key=" + key + "&timestamp=" + ts + "&method=" + method))) } };
        }
    }

    // 3DES (ECB, PKCS7) of the text with the given key, MD5-hashed when useHashing; Base64 out.
    public class AuthBase
    {
        public static string Encrypt(string text, bool useHashing, string key)
        {
            // MD5 yields 16 bytes, which is a valid two-key 3DES key; without hashing, the key's
            // UTF-8 must come to 16 or 24 bytes.
            byte[] k = useHashing ? MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key)) : Encoding.UTF8.GetBytes(key);
            using (var des = new TripleDESCryptoServiceProvider { Key = k, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
            {
                byte[] b = Encoding.UTF8.GetBytes(text);
                // PKCS7 pads the text to 8-byte blocks, so 5 bytes of text give 8 bytes of output,
                // or 12 Base64 characters.
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
            }
        }
    }
}
