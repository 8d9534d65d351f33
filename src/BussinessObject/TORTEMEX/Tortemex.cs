/*
 * Looks up a CRM lead by phone number and posts activities made of numbered custom fields onto it,
 * for scholarship results and for CRP orders. UpdateScholarshipResultInLS and both
 * CreateCRPOrderActivityOnLead overloads resolve the lead through GetLeadIdFromMobile, build a
 * field list, serialize it and POST it; the scholarship path sends its own request, while the
 * order paths go through CallLSActivityAPI and add a Salesforce lookup through
 * GetSSAONameFromSalesForce. Keys, URLs and activity codes come from appSettings and are read on
 * every call. The only shared state is the TortemexDr instance used for logging and for reading
 * pending orders.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Web;
using System.Configuration;
using Newtonsoft.Json;
using IxriDor.DataRepository.TORTEMEX;
using static IxriDor.ViewModel.TORTEMEX.TortemexViewModel;


namespace IxriDor.BussinessObject.TORTEMEX
{
    /// <summary>
    /// Posts CRM activities onto a lead that is found by mobile number. Every outcome goes through
    /// _dr.InsertTortemexLsApiLogs, and URLs are passed through RemoveKeysFromURL before they are
    /// logged.
    /// </summary>
    public class Tortemex
    {

        /// <summary>
        /// One data-layer instance per Tortemex object, used by every method for log writes and, in
        /// the parameterless overload, for reading order rows.
        /// </summary>
        TortemexDr _dr = new TortemexDr();

        /// <summary>
        /// Returns the ProspectID of the first lead in the reply, or an empty string on any
        /// failure; the CRP order methods treat empty as no lead and skip the order. An empty JSON
        /// array makes the [0] index throw, and the general catch logs it while the result stays
        /// empty. The keys travel in the query string, which is why every logged URL goes through
        /// RemoveKeysFromURL.
        /// </summary>
        private string GetLeadIdFromMobile(string mobilenumber)
        {
            string ProspectID = string.Empty;
            String strAccessKey = ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
            String strSecretKey = ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
            String LeadFromMobileURL = ConfigurationManager.AppSettings["LSAPIGetLeadFromMobileURL"].ToString();
            string ResponseFromServer = String.Empty;
            string json = string.Empty;
            string LeadBaseURL = string.Empty;
            List<LeadByPhoneResponseModel> listLeadByPhoneResponse = new List<LeadByPhoneResponseModel>();
            try
            {
                // The phone parameter comes after both keys; RemoveKeysFromURL relies on that
                // order to cut the keys out and keep phone= in the logged URL.
                LeadBaseURL = LeadFromMobileURL + "accessKey=" + strAccessKey + "&secretKey=" + strSecretKey + "&phone=" + mobilenumber;
                HttpWebRequest requestLeadId = WebRequest.Create(LeadBaseURL.ToString()) as HttpWebRequest;
                requestLeadId.Method = "GET";
                requestLeadId.ContentType = "application/json";
                using (HttpWebResponse httpWebResponse = requestLeadId.GetResponse() as HttpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            ResponseFromServer = sr.ReadToEnd();
                            listLeadByPhoneResponse = JsonConvert.DeserializeObject<List<LeadByPhoneResponseModel>>(ResponseFromServer);
                            ProspectID = listLeadByPhoneResponse[0].ProspectID;
                        }
                        // Only a 200 reply is logged here; GetResponse throws a WebException for
                        // error statuses, which the catch below logs.
                        _dr.InsertTortemexLsApiLogs("GetLeadIdFromMobile", RemoveKeysFromURL(LeadBaseURL), ProspectID);
                    }
                }
            }
            catch (WebException webEx)
            {

                // webEx.Response is null when no reply arrived, such as on a timeout or a
                // name-resolution failure, hence the null check.
                using (WebResponse httpWebResponse = webEx.Response)
                {
                    if (httpWebResponse != null)
                    {
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            string responseText = sr.ReadToEnd();
                        }
                    }
                    _dr.InsertTortemexLsApiLogs("GetLeadIdFromMobile", RemoveKeysFromURL(LeadBaseURL), webEx.ToString());
                }
            }
            catch (Exception ex)
            {
                _dr.InsertTortemexLsApiLogs("GetLeadIdFromMobile", RemoveKeysFromURL(LeadBaseURL), ex.ToString());
            }

            return ProspectID;
        }

        /// <summary>
        /// Posts one scholarship-result activity with nine fields onto the lead found for
        /// MobileNumber and returns the final text as a JSON string literal, so success comes back
        /// wrapped in quotes with any inner quotes escaped. The text is the reply body on 200, or
        /// the platform's error body or exception text on a WebException.
        /// </summary>
        public string UpdateScholarshipResultInLS(string MobileNumber, string PSID, string Type, string Eligible_Scholarship, string Percentage, string Centre_Name, string Concession_Information, string Display_Remarks, string Stream_Rank)
        {
            string responsestr = "success";
            // ServicePointManager.SecurityProtocol is process-wide, so setting TLS 1.2 here
            // affects every other outgoing request in the application too.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // These reads and the int.Parse below sit outside the try, so a missing setting (null
            // ToString) or a non-numeric activity code throws to the caller with no log entry.
            String strAccessKey = ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
            String strSecretKey = ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
            String LSAsyncAPIKey = ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
            String LeadActivityPostURL = ConfigurationManager.AppSettings["LSAPIPostActivityLeadURL"].ToString();
            string scholarshipActivityCode = ConfigurationManager.AppSettings["LSScholarshipResultActivityCode"].ToString();
            int intScholarshipActivityCode = int.Parse(scholarshipActivityCode);
            string APIBaseURL = string.Empty;
            string ResponseFromServer = string.Empty;
            UpdateScholarshipLSModelMain updateLeadRequest = new UpdateScholarshipLSModelMain();
            List<UpdateScholarshipLSModel> lstUpdateLSModel = new List<UpdateScholarshipLSModel>();
            string json = string.Empty;
            string ProspectId = string.Empty;

            try
            {
                ProspectId = GetLeadIdFromMobile(MobileNumber);
                //Create Updated Data 
                updateLeadRequest.ActivityEvent = intScholarshipActivityCode;
                updateLeadRequest.RelatedProspectId = ProspectId;
                // CreateRequestForLeadUpdate maps the arguments onto mx_Custom_1 to mx_Custom_9 in
                // argument order.
                lstUpdateLSModel = CreateRequestForLeadUpdate(MobileNumber, PSID, Type, Eligible_Scholarship, Percentage, Centre_Name, Concession_Information, Display_Remarks, Stream_Rank);
                //Copy To Main Model
                updateLeadRequest.Fields = lstUpdateLSModel;
                json = JsonConvert.SerializeObject(updateLeadRequest);


                var data = System.Text.Encoding.UTF8.GetBytes(json);
                // The keys go in the query string and the third setting goes in the x-api-key
                // header; the log lines strip the keys from this URL and append the request JSON
                // after a dash.
                APIBaseURL = LeadActivityPostURL + "accessKey=" + strAccessKey + "&secretKey=" + strSecretKey;
                HttpWebRequest apiRequest = WebRequest.Create(APIBaseURL.ToString()) as HttpWebRequest;

                apiRequest.Method = "POST";
                apiRequest.ContentType = "application/json";
                apiRequest.ContentLength = data.Length;
                apiRequest.Headers.Add("x-api-key", LSAsyncAPIKey);

                // The body written matches ContentLength because both come from the same UTF-8
                // byte array.
                apiRequest.GetRequestStream().Write(data, 0, data.Length);

                using (HttpWebResponse httpWebResponse = apiRequest.GetResponse() as HttpWebResponse)
                {
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            ResponseFromServer = sr.ReadToEnd();
                            responsestr = ResponseFromServer;
                        }
                        _dr.InsertTortemexLsApiLogs("UpdateScholarshipResultInLS", RemoveKeysFromURL(APIBaseURL) + "-" + json, responsestr);
                    }
                }
            }
            catch (WebException webEx)
            {

                using (WebResponse httpWebResponse = webEx.Response)
                {
                    string responseText = webEx.ToString();
                    if (httpWebResponse != null)
                    {
                        // On an error status the platform's body replaces the exception text, so
                        // both the log and the return value carry the platform's own message; with
                        // no response the exception text is kept.
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            responseText = sr.ReadToEnd();
                        }
                    }
                    responsestr = responseText; // the platform's refusal, not "success"
                    _dr.InsertTortemexLsApiLogs("UpdateScholarshipResultInLS", RemoveKeysFromURL(APIBaseURL) + "-" + json, responseText);
                }
            }
            catch (Exception ex)
            {

                _dr.InsertTortemexLsApiLogs("UpdateScholarshipResultInLS", RemoveKeysFromURL(APIBaseURL) + "-" + json, ex.ToString());
            }
            return JsonConvert.SerializeObject(responsestr);
        }


        /// <summary>
        /// Maps the nine arguments one to one onto mx_Custom_1 through mx_Custom_9 in argument
        /// order, so adding a field means adding an argument and the next schema number; a null
        /// argument is passed through as a null Value.
        /// </summary>
        private List<UpdateScholarshipLSModel> CreateRequestForLeadUpdate(string MobileNumber, string PSID, string Type, string Eligible_Scholarship, string Percentage, string Centre_Name, string Concession_Information, string Display_Remarks, string Stream_Rank)
        {
            List<UpdateScholarshipLSModel> lstUpdateLSModel = new List<UpdateScholarshipLSModel>();
                UpdateScholarshipLSModel obj = new UpdateScholarshipLSModel();
            obj.SchemaName = "mx_Custom_1";
            obj.Value = MobileNumber;
            lstUpdateLSModel.Add(obj);
            UpdateScholarshipLSModel obj2 = new UpdateScholarshipLSModel();
            obj2.SchemaName = "mx_Custom_2";
            obj2.Value = PSID;
            lstUpdateLSModel.Add(obj2);
            UpdateScholarshipLSModel obj3 = new UpdateScholarshipLSModel();
            obj3.SchemaName = "mx_Custom_3";
            obj3.Value = Type;
            lstUpdateLSModel.Add(obj3);
            UpdateScholarshipLSModel obj4 = new UpdateScholarshipLSModel();
            obj4.SchemaName = "mx_Custom_4";
            obj4.Value = Eligible_Scholarship;
            lstUpdateLSModel.Add(obj4);
            UpdateScholarshipLSModel obj5 = new UpdateScholarshipLSModel();
            obj5.SchemaName = "mx_Custom_5";
            obj5.Value = Percentage;
            lstUpdateLSModel.Add(obj5);
            UpdateScholarshipLSModel obj6 = new UpdateScholarshipLSModel();
            obj6.SchemaName = "mx_Custom_6";
            obj6.Value = Centre_Name;
            lstUpdateLSModel.Add(obj6);
            UpdateScholarshipLSModel obj7 = new UpdateScholarshipLSModel();
            obj7.SchemaName = "mx_Custom_7";
            obj7.Value = Concession_Information;
            lstUpdateLSModel.Add(obj7);
            UpdateScholarshipLSModel obj8 = new UpdateScholarshipLSModel();
            obj8.SchemaName = "mx_Custom_8";
            obj8.Value = Display_Remarks;
            lstUpdateLSModel.Add(obj8);
            UpdateScholarshipLSModel obj9 = new UpdateScholarshipLSModel();
            obj9.SchemaName = "mx_Custom_9";
            obj9.Value = Stream_Rank;
            lstUpdateLSModel.Add(obj9);
            return lstUpdateLSModel;
        }


        /// <summary>
        /// Takes a JSON array of orders; for each one with a phone number and a found lead it posts
        /// an order-punched activity through CallLSActivityAPI and logs request and reply. Returns
        /// success once the loop completes, and failed for an empty array, a JSON null or any
        /// exception. Unlike the parameterless overload, one try wraps the whole loop, so an
        /// exception on one order skips all orders after it.
        /// </summary>
        public string CreateCRPOrderActivityOnLead(string reqdata)
        {

            List<CRPOrderActivityParamRequestModel> model = new List<CRPOrderActivityParamRequestModel>();
            CRPOrderActivityParamRequestModel model2 = new CRPOrderActivityParamRequestModel();

            List<UpdateScholarshipLSModel> lstUpdateLSModel = new List<UpdateScholarshipLSModel>();
            String LSCRPOrderPunchedActivityCode = ConfigurationManager.AppSettings["LSCRPOrderPunchedActivityCode"].ToString();
            string PhoneNumber = string.Empty;
            string returnmsg = "failed";

            try {

                // A JSON null deserializes to null, and model.Count then throws into the outer
                // catch, which returns failed.
                model = JsonConvert.DeserializeObject<List<CRPOrderActivityParamRequestModel>>(reqdata);
                _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLead", reqdata, "");

                    if (model.Count>0)
                    {
                    try
                    {
                    for (int i = 0; i < model.Count; i++)
                    {
                        string ProspectId = string.Empty;
                        string ResponseFromServer = string.Empty;
                        string APIBaseURL = string.Empty;
                        string json = string.Empty;

                        model2 = model[i];
                        // Null and empty phone numbers both become an empty string, and such
                        // orders are skipped without a log entry.
                        PhoneNumber = string.IsNullOrEmpty(model2.PhoneNumber) ? "" : model2.PhoneNumber;
                        if (!PhoneNumber.Equals(""))
                        {
                            ProspectId = GetLeadIdFromMobile(PhoneNumber);

                        if (!ProspectId.Equals(""))
                        {
                            CRPOrderActivityLSModelMain updateLeadRequest = new CRPOrderActivityLSModelMain();
                            // The SSAOName sent in the request is replaced with the Salesforce
                            // value, which is empty when the lookup fails, and it goes out as
                            // mx_Custom_9.
                            model2.SSAOName = GetSSAONameFromSalesForce(model2.OrderID);

                            // The parse runs per order inside the inner try, so a non-numeric
                            // activity code fails on the first order with a lead and is logged as
                            // the inner error.
                            updateLeadRequest.ActivityEvent = int.Parse(LSCRPOrderPunchedActivityCode);

                            updateLeadRequest.RelatedProspectId = ProspectId;

                            lstUpdateLSModel = CreateRequestForCRPActivityCreation(model2.StudentName, model2.InitialClass,
                                                                     model2.OrderID,
                                                                     model2.OrderPunchDate, model2.PSID,
                                                                     model2.BranchCode, model2.PaymentMode, model2.CourseId,
                                                                    model2.EmpID, model2.TransactionIDs, model2.FinalAmount, model2.SSAOName);
                            //Copy To Main Model
                            updateLeadRequest.Fields = lstUpdateLSModel;
                            json = JsonConvert.SerializeObject(updateLeadRequest);
                            ResponseFromServer = CallLSActivityAPI(json);

                            _dr.InsertTortemexLsApiLogs("CRPOrderActivityLSRequest", json, ResponseFromServer);

                        }
                        }
                        model2 = new CRPOrderActivityParamRequestModel();
                    }
                    returnmsg = "success";
                    }

                    catch(Exception ex)
                    {
                        // model2 was assigned at the start of the current pass, so its JSON, with
                        // any SSAOName already filled in, identifies the order that threw;
                        // returnmsg stays failed.
                        _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLeadInner", JsonConvert.SerializeObject(model2), ex.ToString());
                    }

                    }
            }
            catch (Exception ex)
            {
                _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLead", reqdata, ex.ToString());
                returnmsg = "failed";

            }

            return returnmsg;
        }



        /// <summary>
        /// The same flow as above, but driven by rows from _dr.GetCRPOrderData. Each row's
        /// exception is logged so one row cannot stop the rest. The method returns "", or "failed"
        /// when the rows cannot be read.
        /// </summary>
        public string CreateCRPOrderActivityOnLead()
        {

            List<CRPOrderActivityParamRequestModel> model = new List<CRPOrderActivityParamRequestModel>();
            CRPOrderActivityParamRequestModel model2 = new CRPOrderActivityParamRequestModel();

            List<UpdateScholarshipLSModel> lstUpdateLSModel = new List<UpdateScholarshipLSModel>();
            String LSCRPOrderPunchedActivityCode = ConfigurationManager.AppSettings["LSCRPOrderPunchedActivityCode"].ToString();
            string PhoneNumber = string.Empty;
            System.Data.DataTable dtRecords = new System.Data.DataTable();
            try
            {

                // A null table makes Rows throw into the outer catch, which returns failed.
                dtRecords = _dr.GetCRPOrderData();

                if (dtRecords.Rows.Count > 0)
                {
                    for (int i = 0; i < dtRecords.Rows.Count; i++)
                    {
                        try
                        {
                            string ProspectId = string.Empty;
                            string ResponseFromServer = string.Empty;
                            string APIBaseURL = string.Empty;
                            string json = string.Empty;

                            model2 = new CRPOrderActivityParamRequestModel();
                            // The column value goes through ToString, so DBNull becomes an empty
                            // string and that row is skipped like one with no phone number.
                            PhoneNumber = string.IsNullOrEmpty(dtRecords.Rows[i]["PhoneNumber"].ToString()) ? "" : dtRecords.Rows[i]["PhoneNumber"].ToString();
                            if (!PhoneNumber.Equals(""))
                            {
                                ProspectId = GetLeadIdFromMobile(PhoneNumber);

                                if (!ProspectId.Equals(""))
                                {
                                    UpdateScholarshipLSModelMain updateLeadRequest = new UpdateScholarshipLSModelMain();
                                    model2.SSAOName = GetSSAONameFromSalesForce(dtRecords.Rows[i]["OrderId"].ToString());

                                    updateLeadRequest.ActivityEvent = int.Parse(LSCRPOrderPunchedActivityCode);

                                    updateLeadRequest.RelatedProspectId = ProspectId;

                                    // Each column is read by name through ToString, so a missing
                                    // column throws ArgumentException, which the per-row catch
                                    // logs before the loop moves to the next row; DBNull values
                                    // are sent as empty strings.
                                    lstUpdateLSModel = CreateRequestForCRPActivityCreation(dtRecords.Rows[i]["StudentName"].ToString(), dtRecords.Rows[i]["InitialClass"].ToString(),
                                                                             dtRecords.Rows[i]["OrderID"].ToString(),
                                                                             dtRecords.Rows[i]["OrderPunchDate"].ToString(), dtRecords.Rows[i]["PSID"].ToString(),
                                                                             dtRecords.Rows[i]["BranchCode"].ToString(), dtRecords.Rows[i]["PaymentMode"].ToString(), dtRecords.Rows[i]["CourseId"].ToString(),
                                                                             dtRecords.Rows[i]["EmpID"].ToString(), dtRecords.Rows[i]["TransactionIDs"].ToString(), dtRecords.Rows[i]["FinalAmount"].ToString(), dtRecords.Rows[i]["SSAOName"].ToString());
                                    //Copy To Main Model
                                    updateLeadRequest.Fields = lstUpdateLSModel;
                                    json = JsonConvert.SerializeObject(updateLeadRequest);
                                    ResponseFromServer = CallLSActivityAPI(json);

                                    _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLead", json, ResponseFromServer);

                                }
                            }
                        }
                        catch (Exception e2) { _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLeadInner", JsonConvert.SerializeObject(dtRecords.Rows[i].ItemArray), e2.ToString()); }
                    }


                }
            }
            catch (Exception ex)
            {
                _dr.InsertTortemexLsApiLogs("CreateCRPOrderActivityOnLead", "", ex.ToString());
                return "failed";
            }

            // Completion, including an empty table, returns an empty string rather than success.
            return "";
        }
        /// <summary>
        /// Builds twelve fields: the first eight arguments go to mx_Custom_1 to mx_Custom_8 in
        /// order, then EmpID, TransactionIDs and FinalAmount to mx_Custom_10, 11 and 12, and
        /// SSAOName to mx_Custom_9, added last, so the list order does not follow the schema
        /// numbers.
        /// </summary>
        private List<UpdateScholarshipLSModel> CreateRequestForCRPActivityCreation(string StudentName,
                                                                    string InitialClass,
                                                                    string OrderID,
                                                                    string OrderPunchDate, string PSID,
                                                                    string BranchCode, string PaymentMode, string CourseId,
                                                                    string EmpID, string TransactionIDs, string FinalAmount, string SSAOName)
        {
            List<UpdateScholarshipLSModel> lstUpdateLSModel = new List<UpdateScholarshipLSModel>();

            try
            {
                UpdateScholarshipLSModel obj = new UpdateScholarshipLSModel();
                obj.SchemaName = "mx_Custom_1";
                obj.Value = StudentName;
                lstUpdateLSModel.Add(obj);
                UpdateScholarshipLSModel obj2 = new UpdateScholarshipLSModel();
                obj2.SchemaName = "mx_Custom_2";
                obj2.Value = InitialClass;
                lstUpdateLSModel.Add(obj2);
                UpdateScholarshipLSModel obj3 = new UpdateScholarshipLSModel();
                obj3.SchemaName = "mx_Custom_3";
                obj3.Value = OrderID;
                lstUpdateLSModel.Add(obj3);
                UpdateScholarshipLSModel obj4 = new UpdateScholarshipLSModel();
                obj4.SchemaName = "mx_Custom_4";
                obj4.Value = OrderPunchDate;
                lstUpdateLSModel.Add(obj4);
                UpdateScholarshipLSModel obj5 = new UpdateScholarshipLSModel();
                obj5.SchemaName = "mx_Custom_5";
                obj5.Value = PSID;
                lstUpdateLSModel.Add(obj5);
                UpdateScholarshipLSModel obj6 = new UpdateScholarshipLSModel();
                obj6.SchemaName = "mx_Custom_6";
                obj6.Value = BranchCode;
                lstUpdateLSModel.Add(obj6);
                UpdateScholarshipLSModel obj7 = new UpdateScholarshipLSModel();
                obj7.SchemaName = "mx_Custom_7";
                obj7.Value = PaymentMode;
                lstUpdateLSModel.Add(obj7);
                UpdateScholarshipLSModel obj8 = new UpdateScholarshipLSModel();
                obj8.SchemaName = "mx_Custom_8";
                obj8.Value = CourseId;
                lstUpdateLSModel.Add(obj8);
                UpdateScholarshipLSModel obj9 = new UpdateScholarshipLSModel();
                obj9.SchemaName = "mx_Custom_10";
                obj9.Value = EmpID;
                lstUpdateLSModel.Add(obj9);
                UpdateScholarshipLSModel obj10 = new UpdateScholarshipLSModel();
                obj10.SchemaName = "mx_Custom_11";
                obj10.Value = TransactionIDs;
                lstUpdateLSModel.Add(obj10);
                UpdateScholarshipLSModel obj11 = new UpdateScholarshipLSModel();
                obj11.SchemaName = "mx_Custom_12";
                obj11.Value = FinalAmount;
                lstUpdateLSModel.Add(obj11);
                UpdateScholarshipLSModel obj12 = new UpdateScholarshipLSModel();
                obj12.SchemaName = "mx_Custom_9";
                obj12.Value = SSAOName;
                lstUpdateLSModel.Add(obj12);
                return lstUpdateLSModel;
            }
            catch (Exception ex)
            {
                _dr.InsertTortemexLsApiLogs("CreateRequestForCRPActivityCreation", "", ex.ToString());
                // After logging, the exception is rethrown so it reaches the caller's catch, which
                // skips that order.
                throw ex;
            }

        }
    

        /// <summary>
        /// Returns MKPersonEmplID from SalesForceBL's reply for the given order ID, or an empty
        /// string when the call, the JSON parse or a null parsed model throws; such failures are
        /// logged with the order ID.
        /// </summary>
        private string GetSSAONameFromSalesForce(string appId)
        {
            string responsestr = string.Empty;
            SSAONameRespModel model = new SSAONameRespModel();
            string SSAOName = string.Empty;
            try
            {
                responsestr = new IxriDor.BussinessObject.SalesForce.SalesForceBL().GetSSAONameForCRPOrder(appId);
                model = JsonConvert.DeserializeObject<SSAONameRespModel>(responsestr);
                SSAOName = model.MKPersonEmplID;
            }
            catch (Exception ex)
            {
                _dr.InsertTortemexLsApiLogs("GetSSAONameFromSalesForce", appId, ex.ToString());
                return SSAOName;
            }
            return SSAOName;
        }


        /// <summary>
        /// Posts a prepared activity JSON and returns the reply body on 200, the error body of a
        /// WebException that carries a response, or failed when neither is available. Successful
        /// calls are not logged here; both callers log the request and reply themselves.
        /// </summary>
        private string CallLSActivityAPI(string requestJson)
        {
            string APIBaseURL = string.Empty;
            string ResponseFromServer = string.Empty;
            string json = "failed";
            try
            {
                // Set before the request is built; like the same line in
                // UpdateScholarshipResultInLS, it changes the protocol for the whole process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                String strAccessKey = ConfigurationManager.AppSettings["LSAPIAccessKey"].ToString();
                String strSecretKey = ConfigurationManager.AppSettings["LSAPISecretKey"].ToString();
                String LSAsyncAPIKey = ConfigurationManager.AppSettings["LSAsyncAPIKey"].ToString();
                String LeadActivityPostURL = ConfigurationManager.AppSettings["LSAPIPostActivityLeadURL"].ToString();
              


                var data = System.Text.Encoding.UTF8.GetBytes(requestJson);
                APIBaseURL = LeadActivityPostURL + "accessKey=" + strAccessKey + "&secretKey=" + strSecretKey; ;

                HttpWebRequest apiRequest = WebRequest.Create(APIBaseURL.ToString()) as HttpWebRequest;

                apiRequest.Method = "POST";
                apiRequest.ContentType = "application/json";
                apiRequest.ContentLength = data.Length;
                apiRequest.Headers.Add("x-api-key", LSAsyncAPIKey);

                apiRequest.GetRequestStream().Write(data, 0, data.Length);

                using (HttpWebResponse httpWebResponse = apiRequest.GetResponse() as HttpWebResponse)
                {
                    // A 2xx status other than 200 leaves the result as failed, while error
                    // statuses throw and are handled below.
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            ResponseFromServer = sr.ReadToEnd();
                            json = ResponseFromServer;
                        }

                    }
                }
            }
            catch (WebException webEx)
            {

                using (WebResponse httpWebResponse = webEx.Response)
                {
                    string responseText = webEx.ToString();
                    if (httpWebResponse != null)
                    {
                        using (StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream()))
                        {
                            responseText = sr.ReadToEnd();
                            json = responseText;
                        }
                    }
                    // Only failures are logged here, with the keys stripped from the URL and the
                    // request JSON appended after a dash.
                    _dr.InsertTortemexLsApiLogs("CallLSActivityAPI", RemoveKeysFromURL(APIBaseURL) + "-" + requestJson, responseText);
                }
            }
            catch (Exception ex)
            {

                _dr.InsertTortemexLsApiLogs("CallLSActivityAPI", RemoveKeysFromURL(APIBaseURL) + "-" + requestJson, ex.ToString());
            }
            return json;
        }

        /// <summary>
        /// Removes the key parameters from a URL before logging by cutting from accessKey= up to
        /// the ampersand before phone=, or to the end when there is no phone parameter. E.g.
        /// base?accessKey=A&amp;secretKey=S&amp;phone=99 gives base?phone=99, and
        /// base?accessKey=A&amp;secretKey=S gives base?. A URL without accessKey=, or the empty
        /// string left when a failure occurs before the URL is built, is returned unchanged.
        /// </summary>
        private static string RemoveKeysFromURL(string url)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            int keyIndex = url.IndexOf("accessKey=");
            if (keyIndex < 0)
                return url;
            int phoneIndex = url.IndexOf("&phone=", keyIndex);
            // Starting one character past phoneIndex drops the ampersand, so the kept tail begins
            // with phone= right after the question mark.
            return url.Substring(0, keyIndex) + (phoneIndex < 0 ? string.Empty : url.Substring(phoneIndex + 1));
        }
    }
}
