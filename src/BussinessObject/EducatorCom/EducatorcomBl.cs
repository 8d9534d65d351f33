/*
 * Exposes the educator-facing API operations. Every public method first checks the caller's access
 * token through a repository object, and on failure returns the text from
 * HttpCodeResponse.GetStatusbyComStatus(-1, ""). GetExam and GetExamResult then call the scoring
 * service whose base URL is in the ScoretoolAPI app setting, and hand back its body as a UTF-8
 * stream via StringToStream. They return exception text in that stream rather than throwing.
 * SerachbyPSID, ExamType and ExamDetails query EducatorcomDR by PSID and return JSON strings. No
 * state is kept between calls: each method creates its own repository object.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.SessionState;
using System.IO;
using System.Text;
using System.Configuration;
using Newtonsoft.Json;
using IxriDor.ViewModel;
using System.Data;
using IxriDor.Util;
using IxriDor.DataRepository.Educatorcom;
using static IxriDor.ViewModel.EducatorcomModel;
using IxriDor.DataRepository.SalesForce;


namespace IxriDor.BussinessObject.EducatorCom
{
    public class EducatorcomBl
    {
        public Stream GetExam(string data)
        {
            SalesForceDR obj = new SalesForceDR();
            // Deserialization runs before the try block, so malformed JSON throws to the caller
            // instead of coming back as text in the stream.
            GetExamData p = JsonConvert.DeserializeObject<GetExamData>(data);
            string status = string.Empty;
            string AccessToken = string.Empty;
            AccessToken = p.AccessToken;
            try
            {
              
                // The token is checked here with SalesForceDR, while the string-returning methods
                // below check it with EducatorcomDR.
                var stat = obj.getStatusOfAccessTokenOrAccessIp(AccessToken, "");
                if (!stat)
                {
                    status = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    return StringToStream(status);
                }

                // A missing ScoretoolAPI setting makes ToString throw; the outer catch then
                // returns that exception text. QueryValue escapes each value, so a PSID of "A B&C"
                // is sent as "A%20B%26C".
                string url = ConfigurationManager.AppSettings["ScoretoolAPI"].ToString() + "getStudentExam2?PSID=" + QueryValue(p.PSID) + "&ExamType=" + QueryValue(p.ExamType);
                string result = "";
                try
                {
                    HttpWebRequest request = WebRequest.Create(url.ToString()) as HttpWebRequest;

                    if (request != null)
                    {
                        request.Method = "GET";

                        request.ContentType = "application/json";
                        using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                        {
                            // Error statuses usually surface as a WebException from GetResponse
                            // and land in the inner catch. Any other non-OK status that does not
                            // throw leaves result empty.
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                                {
                                    result = reader.ReadToEnd();
                                }
                            }
                        }
                    }
                    // When the request is null or the status is not OK, this returns an empty
                    // stream.
                    return StringToStream(result);
                }
                catch (Exception ex)
                {
                    // The caller receives the full exception text, stack trace included, as the
                    // response body.
                    result = ex.ToString();
                    return StringToStream(result);
                }

            }
            catch (Exception ex)
            {
                string result = ex.ToString();
                return StringToStream(result);
            }

        }

        private static string QueryValue(object value)
        {
            // A null value becomes an empty query parameter. Convert.ToString lets non-string
            // values such as numbers be sent as text.
            return value == null ? string.Empty : Uri.EscapeDataString(Convert.ToString(value));
        }

        public Stream StringToStream(string data)
        {
            // UTF-8 encoding keeps non-ASCII characters such as accented names intact; the
            // stream starts at position 0 and is ready to read.
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(data);
            Stream stream = new MemoryStream(byteArray);
            return stream;
        }

        /// <summary>
        /// Same flow as GetExam: check the token, call the scoring service, and return its body, a
        /// status text or exception text as a UTF-8 stream.
        /// </summary>
        public Stream GetExamResult(string Rollno, string TestRecid, string AccessToken)
        {
            SalesForceDR obj = new SalesForceDR();
            string status = string.Empty;
            string access = string.Empty;
            access = AccessToken;
            try
            {
                var stat = obj.getStatusOfAccessTokenOrAccessIp(access, "");
                if (!stat)
                {
                    status = HttpCodeResponse.GetStatusbyComStatus(-1, "");

                    return StringToStream(status);

                }
                // TestRecid goes into the id parameter and Rollno into rollno, which is the
                // reverse of the method's parameter order.
                string url = ConfigurationManager.AppSettings["ScoretoolAPI"].ToString() + "GetResultByFrmRoll?id=" + QueryValue(TestRecid) + "&rollno=" + QueryValue(Rollno);

                string result = "";
                try
                {
                    HttpWebRequest request = WebRequest.Create(url.ToString()) as HttpWebRequest;

                    if (request != null)
                    {
                        request.Method = "GET";

                        request.ContentType = "application/json";
                        using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                                {
                                    result = reader.ReadToEnd();
                                    // This is a plain substring replacement over the whole body,
                                    // so every "300%" anywhere in it becomes "100%". For example,
                                    // "Score: 300%" becomes "Score: 100%".
                                    result = result.Replace("300%", "100%");
                                }
                            }
                        }
                    }

                    return StringToStream(result);
                }
                catch (Exception ex)
                {
                    result = ex.ToString();
                    return StringToStream(result);
                }

            }
            catch (Exception ex)
            {
                string result = ex.ToString();
                return StringToStream(result);
            }
        }

        /// <summary>
        /// Unlike the two exam methods, this returns a string and has no try block. Exceptions from
        /// the log call or the repository query therefore reach the caller.
        /// </summary>
        public string SerachbyPSID(string PSID, string AccessToken)
        {
            string data = string.Empty;
            string result = "";
            EducatorcomDR obj = new EducatorcomDR();
            var stat = obj.getStatusOfAccessTokenOrAccessIp(AccessToken, "");
            if (!stat)
            {
                result = HttpCodeResponse.GetStatusbyComStatus(-1, "");
            }
            else
            {
                // The log entry is written only after the token passes. It records the caller's IP
                // and the requested PSID.
                ExLog.InsertAPILog("SerachbyPSID", "Requestloginfo: " + ExLog.GetIp(), Convert.ToString(PSID), "", "");
                DataTable dt = new DataTable();
                List<StudentSummary> sum = new List<StudentSummary>();
                StudentSummary sumall = new StudentSummary();
                dt = obj.SerachbyPSID(PSID);

                // This reads dt.Rows directly, so a null table from the repository would throw
                // here.
                if (dt.Rows.Count > 0)
                {
                  
                    
                    foreach (DataRow row in dt.Rows)
                    {
                        sumall.StudentName = row["Name"].ToString() == null ? "-" : row["Name"].ToString();
                        // Fields with no matching column are filled with fixed placeholders. These
                        // are "-" in every case except RecievableFeesWithStax, which is "0".
                        sumall.RegNo = "-";
                        sumall.RegDate = "-";
                        sumall.USID = row["USID"].ToString() == null ? "-" : row["USID"].ToString();
                        // PSID is copied from the argument, not read from the row, so every entry
                        // carries the requested value.
                        sumall.PSID =PSID;
                        sumall.CourseName = "-";
                        sumall.City = row["City"].ToString() == null ? "-" : row["City"].ToString();
                        sumall.State = "-";
                        sumall.Address = row["Address"].ToString() == null ? "-" : row["Address"].ToString();
                        sumall.Mobile = row["Mobile"].ToString() == null ? "-" : row["Mobile"].ToString();
                        sumall.Email = row["EmailId"].ToString() == null ? "-" : row["EmailId"].ToString();
                        sumall.RecievableFeesWithStax = "0";
                        sumall.TotalFeeWStax ="-";
                        sumall.LRTStaus = "-";
                        sumall.Centerid = "-";
                        sumall.Term = "-";
                        sumall.stdClass = row["Class"].ToString() == null ? "-" : row["Class"].ToString();
                        sumall.stdDob = row["DOB"].ToString() == null ? "-" : row["DOB"].ToString();
                        // The column name is read exactly as written here, "Sream". Renaming it on
                        // either side breaks the lookup and throws.
                        sumall.stdStream = row["Sream"].ToString() == null ? "-" : row["Sream"].ToString();
                        sumall.stdFatherName = row["AES_FATHER_NAME"].ToString() == null ? "-" : row["AES_FATHER_NAME"].ToString();
                        sum.Add(sumall);
                        // A fresh object is needed for each row. Reusing one instance would make
                        // every list entry reference the same object, holding the last row's
                        // values.
                        sumall = new StudentSummary();
                    }
                    result = JsonConvert.SerializeObject(sum);
                   
                }
                else
                {
                    result = "No data found"; 
                    // This serializes to the JSON string "\"No data found\"", so both data
                    // outcomes are valid JSON. The token-failure branch returns the status text
                    // without serializing it.
                    result = JsonConvert.SerializeObject(result);
                }

                             
            }
            return result;
        }

        /// <summary>
        /// The token-failure path returns the unserialized status text, the same as the other
        /// methods.
        /// </summary>
        public string ExamType(string PSID, string AccessToken)
        {
            EducatorcomDR obj = new EducatorcomDR();
            string result = "No data found";
            var stat = obj.getStatusOfAccessTokenOrAccessIp(AccessToken, "");
            if (!stat)
            {
                result = HttpCodeResponse.GetStatusbyComStatus(-1, "");
            }
            else
            {

                DataTable dt = new DataTable();
                dt = obj.GetExamTypeOnPSID(PSID);
                // Only null is treated as no data. An empty table serializes to "[]", not to the
                // "No data found" message.
                if (dt != null)
                {
                   
                    // Newtonsoft.Json writes a DataTable as an array of objects, one per row,
                    // keyed by column name.
                    result = JsonConvert.SerializeObject(dt);
                }
                else
                {
                    result = JsonConvert.SerializeObject(result);
                }
            }
            return result;
        }
        /// <summary>
        /// This has three outcomes. Rows come back as a JSON array, and both a null table and an
        /// empty table come back as the JSON string "No data found".
        /// </summary>
        public string ExamDetails(string PSID, string AccessToken)
        {
            EducatorcomDR obj = new EducatorcomDR();
            string result = "No data found";
            var stat = obj.getStatusOfAccessTokenOrAccessIp(AccessToken, "");
            if (!stat)
            {
                result = HttpCodeResponse.GetStatusbyComStatus(-1, "");
            }
            else
            {
                DataTable dt = new DataTable();
                dt = obj.GetExamDetailsPSID(PSID);
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        result = JsonConvert.SerializeObject(dt);
                    }
                    else 
                    {
                        result = JsonConvert.SerializeObject(result);
                    }
                }
                else
                {
                    result = JsonConvert.SerializeObject(result);
                }
            }
            return result;
        }
    }
}
