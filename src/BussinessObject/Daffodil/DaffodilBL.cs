/*
 * Reads rows for the given vouchers through DaffodilDR, turns the first row into a one-element
 * JSON array, posts it to a configured endpoint and writes a sync status back through DaffodilDR.
 * AntheDataSync drives the flow: DataTableToJson shapes the payload, PushAntheData sends it and
 * returns the reply body, and the body decides the status. Each data-layer call creates a new
 * DaffodilDR, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using IxriDor.DataRepository.Daffodil;

namespace IxriDor.BussinessObject.Daffodil
{
    public class DaffodilBL
    {
        /// <summary>
        /// Status 1 means the reply reported success, 2 means any other reply, and 3 means an
        /// exception. If the data layer returns null or no row, the result is "failed" and no status is
        /// written.
        /// </summary>
        internal string AntheDataSync(string accessToken, string voucherIds)
        {
            string responseString = "failed";
            #region Fetch
            object dtAntheData;
            try
            {
                dtAntheData = new DaffodilDR().AntheDataSync(accessToken, voucherIds);
                if (dtAntheData is System.Data.DataTable found && found.Rows.Count > 0)
                {
                    System.Data.DataTable dataTable = (System.Data.DataTable)dtAntheData;
                    // The serializer output is reshaped before sending: every backslash is
                    // removed, then each quoted u003c token becomes an opening brace and quote and
                    // each quoted u003e token a closing quote and brace, so the posted text
                    // differs from what DataTableToJson returned.
                    string dataTableToJson = DataTableToJson(dataTable).Replace(@"\", "").Replace(@"""u003c""", @"{""").Replace(@"""u003e""", @"""}");
                    var resPonsereturned = PushAntheData(dataTableToJson);

                    // Spaces are removed first so either spacing matches; e.g. {"success": true}
                    // becomes {"success":true} and passes, while {"success":false} or the empty
                    // string PushAntheData returns on a non-200 reply falls to status 2.
                    if (resPonsereturned.Replace(" ", "").Contains(@"success"":true"))
                    {
                        var response = new DaffodilDR().UpdateStatusOfSyncAntheData(voucherIds, 1, resPonsereturned);
                        responseString = "success";
                    }
                    else
                    {
                        var response = new DaffodilDR().UpdateStatusOfSyncAntheData(voucherIds, 2, resPonsereturned);
                    }
                }
            }
            catch (Exception ex)
            {
                // HTTP error replies from PushAntheData also land here, and this text is both
                // stored as the status detail and returned to the caller in place of failed.
                var errorMessage = "Message:" + ex.Message + "; Inner" + ex.InnerException + "; StackTrace:" + ex.StackTrace;
                var response = new DaffodilDR().UpdateStatusOfSyncAntheData(voucherIds, 3, errorMessage);
                responseString = errorMessage;
            }
            #endregion
            return responseString;

        }

        /// <summary>
        /// Convert Datatable Into JSON
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private string DataTableToJson(System.Data.DataTable dataTable)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var newDictionary = new Dictionary<string, string>();
            string json = string.Empty;

            // Each row becomes a column-name to value map, and only the first map is used below;
            // the caller's row-count check keeps FirstOrDefault from returning null here.
            List<Dictionary<string, object>> rows = dataTable.Rows.Cast<System.Data.DataRow>().Select(d => dataTable.Columns.Cast<System.Data.DataColumn>()
                    .ToDictionary(col => col.ColumnName, col => d[col])).ToList();

            foreach (var row in rows.FirstOrDefault())
            {
                // DBNull and empty values become an empty string and are left out, so such columns
                // do not appear in the JSON; column names are unique in a DataTable, so Add never
                // meets a duplicate key.
                string value = row.Value == null ? "" : row.Value.ToString();

                if (!string.IsNullOrEmpty(value))
                {
                    newDictionary.Add(row.Key.ToString(), row.Value.ToString());
                }
            }
            json = serializer.Serialize(newDictionary);
            // Brackets make a one-element array; e.g. columns A='x', B=DBNull, C=5 give
            // [{"A":"x","C":"5"}], with every value sent as a string.
            json = "[" + json + "]";
            return json;
        }
        /// <summary>
        /// this fn pusht the anthe data to the live server
        /// </summary>
        /// <param name="jsonAntheDataPost">json input formatted properly</param>
        /// <returns></returns>
        private string PushAntheData(string jsonAntheDataPost)
        {
            string _urlHit = WebConfigurationManager.AppSettings["Daffodil_AntheSync_APIURL"];
            string _APIKEY = WebConfigurationManager.AppSettings["Daffodil_AntheSync_APIKEY"];
            HttpWebRequest request = WebRequest.Create(_urlHit) as HttpWebRequest;
            string result = string.Empty;
            // The cast yields null for a non-HTTP URL; nothing is sent then, and the empty result
            // leads AntheDataSync to status 2.
            if (request != null)
            {
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers.Add("API_KEY", _APIKEY);
                byte[] byteArray = Encoding.UTF8.GetBytes(jsonAntheDataPost);
                request.ContentLength = byteArray.Length;
                Stream postStream = request.GetRequestStream();
                postStream.Write(byteArray, 0, byteArray.Length);
                postStream.Close();
                using (HttpWebResponse httpWebResponse = request.GetResponse() as HttpWebResponse)
                {
                    // GetResponse throws a WebException for error statuses, which AntheDataSync
                    // records as status 3; a success code other than 200 leaves the result empty.
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            return result;
        }
    }
}
