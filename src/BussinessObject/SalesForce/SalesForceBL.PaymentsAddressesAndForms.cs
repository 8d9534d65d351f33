/*
 * Relays student, opportunity, payment, address, admission-form and token data from callers to
 * Salesforce REST endpoints and returns Salesforce's raw response text. Stream-based methods read
 * the request body through get1MbBytes, stop with "" when the result exceeds 1,000,000 bytes,
 * decode it as UTF-8 and log it, and some first reshape it into a smaller DTO. Each method that
 * calls Salesforce uses the same token path: read the stored token for the "username" app setting
 * through SalesForceDR.GetAuthorisedData, call login() and read again when it is empty, send with
 * a Bearer header through CallMethod, and on an "Unauthorised" reply log in once more and resend.
 * SaveStudentAddress differs: it checks a caller-supplied access token and writes addresses to the
 * local store only.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Newtonsoft.Json;
using IxriDor.Util;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using IxriDor.DataRepository.SalesForce;
using System.Linq;
using System.IO;
using IxriDor.App_Code.ApiUtil;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;


namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
         /// <summary>
         /// Reads an Opportunity list payload, copies the payment fields of its first record into
         /// OpportunityObUpdatePayment, and PATCHes them to the Opportunity sObject addressed by
         /// that record's AccountId value. The result is Salesforce's reply text, or "" when the
         /// body is too large or no token could be obtained. An empty or missing records list makes
         /// the [0] index throw, and nothing in this method catches it.
         /// </summary>
         public string UpdateOpportunityPayment(Stream data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            string jsonResult = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;

            // When the array returned for the stream is longer than 1,000,000 bytes, the method
            // returns "" before logging or contacting Salesforce; exactly 1,000,000 bytes still
            // goes on.
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes); ;
            OppObject OpportunityObjects = new OppObject();
            List<OpportunityOb> Opportunities = new List<OpportunityOb>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // JavaScriptSerializer maps the JSON "records" array into OppObject; only element 0 is
            // read afterwards, so any further records in the same payload are ignored.
            OpportunityObjects = serializer.Deserialize<OppObject>(json);
            Opportunities = OpportunityObjects.records;
            string Accountid = Opportunities[0].AccountId;


            // A separate DTO limits the PATCH body to these ten payment fields, so other
            // Opportunity fields present in the input are never sent; properties left null are
            // serialized as JSON null.
            OpportunityObUpdatePayment criteria = new OpportunityObUpdatePayment();
            criteria.AESL_Payment_Mode__c = Opportunities[0].AESL_Payment_Mode__c;
            criteria.AESL_Instalment_Tenure__c = Opportunities[0].AESL_Instalment_Tenure__c;
            criteria.AESL_Transaction_ID__c = Opportunities[0].AESL_Transaction_ID__c;
            criteria.AESL_Payment_Date__c = Opportunities[0].AESL_Payment_Date__c;
            criteria.AESL_Payment_Type__c = Opportunities[0].AESL_Payment_Type__c;
            criteria.AESL_Installment_Number__c = Opportunities[0].AESL_Installment_Number__c;
            criteria.AESL_Payment_Vendor__c = Opportunities[0].AESL_Payment_Vendor__c;
            criteria.AESL_Transaction_Status__c = Opportunities[0].AESL_Transaction_Status__c;
            criteria.AESL_Payment_URL__c = Opportunities[0].AESL_Payment_URL__c;
            criteria.AESL_Voucher_ID__c = Opportunities[0].AESL_Voucher_ID__c;           


            // json is replaced here by the reduced payload, so both the log entry and the first
            // CallMethod attempts carry only the ten payment fields, not the incoming body.
            json = new JavaScriptSerializer().Serialize(criteria).ToString();
            ExLog.InsertAPILog("updateOpportunityPayment", "Requestloginfo: " + ExLog.GetIp(), json, "", "");
            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            // The "username" setting is the key under which the data layer stores the Salesforce
            // token; a missing setting makes ToString throw a NullReferenceException before any
            // call is made.
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            responseObject = wfDr.GetAuthorisedData(grantSF);
            // After login() the token is read back through GetAuthorisedData rather than taken
            // from login's result, so the data layer's stored row is the single source of the
            // token and instance URL.
            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            // The record id comes from the first record's AccountId; for example an AccountId of
            // "006X" yields instance_url + "/services/data/v51.0/sobjects/Opportunity/006X".
            url = responseObject.instance_url + "/services/data/v51.0/sobjects/Opportunity/"+Accountid+"";
            versionType = "PATCH";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;

            // Only an empty string fails this test; a null token still compares unequal to "" and
            // takes the first branch with a bare "Bearer " header.
            if (responseObject.access_token != "")
            {
                jsonResult = data.ToString();
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Lead));
                // CallMethod reports a rejected token as the literal "Unauthorised"; the method
                // logs in, rereads the token and resends the same body once, and a second
                // "Unauthorised" is returned to the caller unchanged.
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            else
            {
                // Reached only when the token is still empty after the earlier refresh; if a
                // further login also leaves it empty, nothing is sent and response stays "".
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            // Returns the Salesforce reply text from CallMethod without parsing or checking it.
            return response;
        }

        /// <summary>
        /// Follows the same read, reduce, authenticate and PATCH sequence as
        /// UpdateOpportunityPayment, but copies course, branch, class, roll number, lead type,
        /// level and exam fields of the first record into OpportunityAntheUpdate. Requests are
        /// logged under "UpdateAntheOpportunity", and an empty records list throws at the [0]
        /// index.
        /// </summary>
        public string UpdateAntheOpportunity(Stream data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            string jsonResult = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;

            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes); ;
            OppObject OpportunityObjects = new OppObject();
            List<OpportunityOb> Opportunities = new List<OpportunityOb>();
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            OpportunityObjects = serializer.Deserialize<OppObject>(json);
            Opportunities = OpportunityObjects.records;
            string Accountid = Opportunities[0].AccountId;


            // Only these ten fields reach Salesforce; everything else in the first record, and
            // every later record, is dropped before serialization.
            OpportunityAntheUpdate criteria = new OpportunityAntheUpdate();                        
            criteria.AESL_Course_LK__c = Opportunities[0].AESL_Course_LK__c;
            criteria.AESL_Branch_LK__c = Opportunities[0].AESL_Branch_LK__c;
            criteria.AESL_Stream__c = Opportunities[0].AESL_Stream__c;
            criteria.AESL_Roll_No__c = Opportunities[0].AESL_Roll_No__c;
            criteria.AESL_Lead_Type__c = Opportunities[0].AESL_Lead_Type__c;
            criteria.AESL_Level__c = Opportunities[0].AESL_Level__c;
            criteria.AESL_Class_LKP__c = Opportunities[0].AESL_Class_LKP__c;
            criteria.AESL_Course_Type_Interested_In__c = Opportunities[0].AESL_Course_Type_Interested_In__c;
            criteria.AESPL_Exam_Location__c = Opportunities[0].AESPL_Exam_Location__c;
            criteria.AESPL_Exam_Mode__c = Opportunities[0].AESPL_Exam_Mode__c;
            // The reduced payload replaces json here, so the log and the first send attempts carry
            // only the ten copied fields.
            json = new JavaScriptSerializer().Serialize(criteria).ToString();
            ExLog.InsertAPILog("UpdateAntheOpportunity", "Requestloginfo: " + ExLog.GetIp(), json, "", "");
            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            responseObject = wfDr.GetAuthorisedData(grantSF);
            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            // Same v51.0 Opportunity sObject URL as the payment update, keyed by the first
            // record's AccountId value.
            url = responseObject.instance_url + "/services/data/v51.0/sobjects/Opportunity/" + Accountid + "";
            versionType = "PATCH";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;

            if (responseObject.access_token != "")
            {
                jsonResult = data.ToString();
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Lead));
                // One retry after a fresh login when CallMethod answers "Unauthorised"; the same
                // reduced body is resent.
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            else
            {
                // Only an empty token string reaches this branch; when this login still yields no
                // token, response stays "".
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            return response;
        }
        /// <summary>
        /// Stores each address of the request in the local database and returns a JSON array with
        /// one result per address; no Salesforce call is made. The caller's AccessToken is
        /// validated through getStatusOfAccessTokenOrAccessIp before any insert, and a rejected
        /// token returns the status JSON for code -1.
        /// </summary>
        public string SaveStudentAddress(Stream data)
        {
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();
            string responseJson = string.Empty;
            string result = "0";
            string accessToken = string.Empty;
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes);
            // Masks the AccessToken value before logging: {"AccessToken" : "abc"} is logged as
            // {"AccessToken" : "***"}; the match ignores case, so "accesstoken" keys are masked
            // too.
            ExLog.InsertAPILog("SaveStudentAddress", "Requestloginfo: " + ExLog.GetIp(), Regex.Replace(json, "(\"AccessToken\"\\s*:\\s*\")[^\"]*", "$1***", RegexOptions.IgnoreCase), "", "");
            var ser = new JavaScriptSerializer();
            // Deserialization runs outside the try block, so malformed JSON throws to the caller
            // instead of returning HttpCodeResponse.Failed.
            StudentAddressWithAccessCode criteria = JsonConvert.DeserializeObject<StudentAddressWithAccessCode>(json);
            accessToken = criteria.AccessToken;

            try
            {
                // The empty second argument leaves only the token to be checked; a false result
                // returns before any address is written.
                if (!(wfDr.getStatusOfAccessTokenOrAccessIp(accessToken, "")))
                {
                    responseJson = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    return responseJson;
                }
                List<StudentAddress> model = new List<StudentAddress>();
                model = criteria.Data;
                List<StudentAddressResponse> responsedata = new List<StudentAddressResponse>();
                // Each address is inserted on its own and gets its own entry, so a failed insert
                // does not stop later ones; result order matches input order. A null Data list
                // throws inside the try and returns Failed.
                for (int i=0; i<model.Count; i++)
                {
                    // The code treats "0" from InsertAddress as failure and any other value as the
                    // new address id returned to the caller.
                    result = wfDr.InsertAddress(model[i].SDID.ToString(), model[i].Address1, model[i].Address2, model[i].Address_Type, model[i].City, model[i].State, model[i].Country, model[i].Pincode);
                    StudentAddressResponse response = new StudentAddressResponse();

                    // Success and failure entries both echo SDID and SFID so the caller can match
                    // results to inputs; only the Message and AddressId differ.
                    if (result != "0")
                    {
                        response.SDID = model[i].SDID;
                        response.Message = "Success";
                        response.AddressId = result;
                        response.SFID = model[i].SFID;
                    }
                    else if (result == "0")
                    {
                        response.SDID = model[i].SDID;
                        response.Message = "Failed";
                        response.AddressId = null;
                        response.SFID = model[i].SFID;
                    }
                    responsedata.Add(response);
                }

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var responseData = serializer.Serialize(responsedata).ToString();

                // Every backslash is removed from the serialized text before it is returned,
                // including those of escape sequences the serializer produced.
                return responseData.Replace("\\", "");
            }
            catch (Exception ex)
            {
                // Errors from the token check or any insert are returned as a Failed response
                // carrying the exception message; inserts already done stay in place.
                return HttpCodeResponse.Failed(ex.Message);
            }
        }

        /// <summary>
        /// Reads an SDID with its address list, looks up that student's Salesforce opportunity and
        /// account ids, maps each address's city, state and country to Salesforce ids, saves each
        /// mapped address locally, and POSTs all mapped records in one body to the StudentAddress
        /// apexrest endpoint. The logged request is the raw body.
        /// </summary>
        public string InsertStudentAddress(Stream data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            string jsonResult = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;

            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes); ;
            ExLog.InsertAPILog("InsertStudentAddress", "Requestloginfo: " + ExLog.GetIp(), json, "", "");
            StudentAddressLMS StudentAddressLMSObject = new StudentAddressLMS();
            List<StudentAddressBySdid> StudentAddress = new List<StudentAddressBySdid>();
            // Newtonsoft deserializes here; a null Data list makes the loop's Count() throw, since
            // nothing in this method catches exceptions.
            StudentAddressLMSObject = JsonConvert.DeserializeObject<StudentAddressLMS>(json);
            StudentAddress = StudentAddressLMSObject.Data;
            string sdid = StudentAddressLMSObject.SDID;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The lookup is keyed by SDID; when it returns no rows, jsonResult1 stays "" and the
            // POST below still runs with that empty body.
            DataTable dtfrmLMS = wfDr.GetOpportunityAccount(sdid);            
            StudentAddressSFModel model = new StudentAddressSFModel();
            List<StudentAddressSF> Newmodel = new List<StudentAddressSF>();
            string jsonResult1 = "";

            if (dtfrmLMS.Rows.Count > 0)
            {
                // Each address is processed independently; the loop builds Newmodel from those
                // whose location lookup succeeds.
                for (int i = 0; i < StudentAddress.Count(); i++)
                {
                    DataTable mergedataLMS = new DataTable();
                    // Translates the local city, state and country values into Salesforce ids;
                    // when no row matches, the address is skipped and neither sent nor stored
                    // locally.
                    mergedataLMS = wfDr.GetCityStateCountryforSF(StudentAddress[i].City, StudentAddress[i].State, StudentAddress[i].Country);
                    if (mergedataLMS.Rows.Count > 0)
                    {

                        StudentAddressSF criteria = new StudentAddressSF();
                        criteria.TORRERIO_Address_1__c = StudentAddress[i].Address1;
                        criteria.TORRERIO_Address_2__c = StudentAddress[i].Address2;
                        criteria.TORRERIO_Address_Type__c = StudentAddress[i].Address_Type;
                        criteria.TORRERIO_Pincode__c = StudentAddress[i].Pincode;
                        // Every record shares the opportunity and student ids from the first
                        // lookup row, since only row 0 is read.
                        criteria.TORRERIO_Opportunity__c = dtfrmLMS.Rows[0]["SFOpportunityId"].ToString();
                        criteria.TORRERIO_Student__c = dtfrmLMS.Rows[0]["SFAccountid"].ToString();
                        criteria.TORRERIO_Country__c = mergedataLMS.Rows[0]["AES_SFDC_COUNTRY"].ToString();
                        criteria.TORRERIO_State__c = mergedataLMS.Rows[0]["AES_SFDC_STATE_ID"].ToString();
                        criteria.TORRERIO_City__c = mergedataLMS.Rows[0]["AES_SFDC_ID_CITY"].ToString();
                        Newmodel.Add(criteria);
                        
                        // The local insert happens before the Salesforce POST, so a failed or
                        // rejected POST leaves these rows in the local store.
                        wfDr.InsertAddressData(sdid.ToString(), StudentAddress[i].Address1, StudentAddress[i].Address2, StudentAddress[i].Address_Type, StudentAddress[i].City, StudentAddress[i].State, StudentAddress[i].Country, StudentAddress[i].Pincode);
                    }
                }
                // If every lookup missed, records is an empty list and the serialized body still
                // wraps that empty list.
                model.records = Newmodel.ToList();
                jsonResult1 = JsonConvert.SerializeObject(model);
            }
            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            responseObject = wfDr.GetAuthorisedData(grantSF);
            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            // Custom apexrest endpoint that receives all address records of this call in one POST.
            url = responseObject.instance_url + "/services/apexrest/StudentAddress";
            versionType = "POST";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;
            if (responseObject.access_token != "")
            {
                jsonResult = jsonResult1.ToString();
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Lead));
                // One retry with a fresh token on "Unauthorised", resending the same serialized
                // address list.
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            else
            {
                // Reached only with an empty token string; if this login also yields none, no POST
                // is made and "" is returned.
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = jsonResult1.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Lead));
                }
            }
            return response;


        }


        /// <summary>
        /// Forwards the admission data string unchanged to the AdmissionAPI apexrest endpoint and
        /// records the sent body with the reply, or with the exception text, through
        /// InsertBulkrecords keyed by USID and Requestype. With data null, json becomes "" but
        /// data.ToString() then throws, the catch records an empty body with the error, and "" is
        /// returned.
        /// </summary>
        public string AdmissionForm(string data, string USID, string Requestype)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            // Null input is sent as an empty string body rather than failing at this point.
            string json = (data ?? "");
            try
            {
                SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
                LoginResponseObject responseObject = new LoginResponseObject();
                string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();

                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token == "" || responseObject.access_token == null)
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                }
                url = responseObject.instance_url + "/services/apexrest/AdmissionAPI/";
                versionType = "POST";
                contentType = "application/json";
                bearerKey = "Bearer " + responseObject.access_token;

                // The first attempt sends json, which equals data for any non-null input.
                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    // A single re-login and resend when the first reply is "Unauthorised"; the
                    // second reply is kept whatever it is.
                    if (response == "Unauthorised")
                    {
                        sfAuthenticate.login();
                        responseObject = wfDr.GetAuthorisedData(grantSF);
                        bearerKey = "Bearer " + responseObject.access_token;
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                else
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);

                    // The header is rebuilt before the token test, but it is only used when the
                    // refreshed token is non-empty.
                    bearerKey = "Bearer " + responseObject.access_token;

                    if (responseObject.access_token != "")
                    {
                        jsonResult = data.ToString();
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                // Runs only when no exception occurred, storing the sent body and Salesforce's
                // reply together with USID and Requestype.
                wfDr.InsertBulkrecords(jsonResult, response, USID, Requestype);
            }
            catch (Exception ex)
            {
                // Stores message, inner exception and stack trace joined as text; jsonResult holds
                // whatever was assigned before the failure, "" when it came earlier, and response
                // is still returned below.
                wfDr.InsertBulkrecords(jsonResult, ex.Message + "-" + ex.InnerException+ex.StackTrace, USID, Requestype);
            }
            return response;

        }

        /// <summary>
        /// Posts the caller's string unchanged to the UpdatePayment apexrest endpoint and returns
        /// Salesforce's reply. Nothing here logs or catches, so a missing "username" setting or a
        /// null data value throws to the caller.
        /// </summary>
        public string UpdatePaymentAuto(string data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            string json = data ;
            
                SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
                LoginResponseObject responseObject = new LoginResponseObject();
                string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();

                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token == "" || responseObject.access_token == null)
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                }
                // Custom apexrest endpoint; the body is the caller's JSON exactly as passed in.
                url = responseObject.instance_url + "/services/apexrest/UpdatePayment/";
                versionType = "POST";
                contentType = "application/json";
                bearerKey = "Bearer " + responseObject.access_token;

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    // On "Unauthorised" the method logs in once and resends the same body.
                    if (response == "Unauthorised")
                    {
                        sfAuthenticate.login();
                        responseObject = wfDr.GetAuthorisedData(grantSF);
                        bearerKey = "Bearer " + responseObject.access_token;
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                else
                {
                    // Only an empty token string reaches this branch; if the refresh still yields
                    // none, "" is returned.
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);

                    bearerKey = "Bearer " + responseObject.access_token;

                    if (responseObject.access_token != "")
                    {
                        jsonResult = data.ToString();
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                

            return response;

        }


        /// <summary>
        /// Wraps a payment link id into a one-field JSON body and POSTs it to the GetAdmissionData
        /// apexrest endpoint, returning the reply. For data "PL1" the body is {"PaymentLinkId"
        /// :"PL1" }.
        /// </summary>
        public string GetAdmissionForm(string data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            // This null-coalesced value is overwritten on the next lines; concatenating a null
            // data yields {"PaymentLinkId" :"" }, though data.ToString() later throws for null.
            string json = (data ?? "");
            string jsonS = "PaymentLinkId\" :";
            // data is inserted between the quotes verbatim, so it must not contain characters that
            // need JSON escaping, such as a double quote or backslash.
            json ="{\"" + jsonS + "\"" + data + "\" }";            
                SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
                LoginResponseObject responseObject = new LoginResponseObject();
                string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();

                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token == "" || responseObject.access_token == null)
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                }
                url = responseObject.instance_url + "/services/apexrest/GetAdmissionData/";
                versionType = "POST";
                contentType = "application/json";
                bearerKey = "Bearer " + responseObject.access_token;

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    // The wrapped body is sent on the first attempt and on the retry after
                    // "Unauthorised".
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    if (response == "Unauthorised")
                    {
                        sfAuthenticate.login();
                        responseObject = wfDr.GetAuthorisedData(grantSF);
                        bearerKey = "Bearer " + responseObject.access_token;
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                else
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);

                    bearerKey = "Bearer " + responseObject.access_token;

                    if (responseObject.access_token != "")
                    {
                        jsonResult = data.ToString();
                        // In this branch, after a fresh login, the send uses jsonResult, which
                        // holds the raw data value rather than the wrapped body.
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Account));
                    }
                }
                // Logs the raw data value and Salesforce's reply; reached only when no exception
                // was thrown earlier.
                ExLog.InsertAPILog("GetAdmissionDataPririro","SF", jsonResult, response, "");
            return response;

        }
        /// <summary>
        /// Posts the caller's JSON string unchanged to the updateStudentInfoBulk apexrest endpoint
        /// with the Scholarship response mapping and returns the reply. There is no size check,
        /// logging or exception handling here.
        /// </summary>
        public string UpdateApplicationNoBulk(string data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            

                SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
                LoginResponseObject responseObject = new LoginResponseObject();
                string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token == "" || responseObject.access_token == null)
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                }
                // Bulk variant of the updateStudentInfo endpoint used by UpdateApplicationNo; the
                // body format is whatever the caller supplies.
                url = responseObject.instance_url + "/services/apexrest/updateStudentInfoBulk";
                versionType = "Post";
                contentType = "application/json";
                bearerKey = "Bearer " + responseObject.access_token;

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, data, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                    // One retry after re-login when the reply is "Unauthorised", resending the
                    // same string.
                    if (response == "Unauthorised")
                    {
                        sfAuthenticate.login();
                        responseObject = wfDr.GetAuthorisedData(grantSF);
                        bearerKey = "Bearer " + responseObject.access_token;
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, data, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                    }
                }
                else
                {
                    // Only an empty token string reaches this branch; a still-empty token after
                    // login means no call and a "" result.
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);

                    if (responseObject.access_token != "")
                    {
                        jsonResult = data.ToString();
                        bearerKey = "Bearer " + responseObject.access_token;
                        response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                    }
                }
            return response;

        }

        /// <summary>
        /// Reads the body from a stream, logs it, and POSTs it unchanged to the updateStudentInfo
        /// apexrest endpoint with the Scholarship response mapping, logging again once Salesforce
        /// has replied.
        /// </summary>
        public string UpdateApplicationNo(Stream data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes);
           
            // Logs the decoded body before authentication, so an oversized request is the only
            // case that skips this entry.
            ExLog.InsertAPILog("UpdateApplicationNo", "Requestloginfo: " + ExLog.GetIp(), json, "", "");
            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            responseObject = wfDr.GetAuthorisedData(grantSF);
            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            url = responseObject.instance_url + "/services/apexrest/updateStudentInfo";
            versionType = "Post";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;

            if (responseObject.access_token != "")
            {
                jsonResult = data.ToString();
                // The decoded stream text is sent as is; no reshaping happens in this method.
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                // On "Unauthorised" the method logs in once and resends the same decoded body.
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }
            else
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }

            // Second log entry under source "ERP", written with Salesforce's reply after every
            // path that gets past the size check, including the no-token path where response is
            // "".
            ExLog.InsertAPILog("UpdateApplicationNo", "ERP", jsonResult, response, "");
            return response;

        }

        /// <summary>
        /// POSTs the caller's JSON to the v41.0 composite tree endpoint for
        /// AESL_Token_Management__c, which creates records from a tree-shaped body in one request,
        /// and returns the reply. The log entry records the configured "username" value rather than
        /// the request body.
        /// </summary>
        public string Token(string AccessToken, string data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            string json = data;

            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            

            // The logged payload is grantSF, so the request body itself is not written to the API
            // log.
            ExLog.InsertAPILog("Token", "Requestloginfo: " + ExLog.GetIp(), grantSF, "", "");


            responseObject = wfDr.GetAuthorisedData(grantSF);

            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            // The composite tree endpoint expects the sObject tree format with per-record
            // attributes; the string is passed through without validation.
            url = responseObject.instance_url + "/services/data/v41.0/composite/tree/AESL_Token_Management__c";
            versionType = "Post";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;

            if (responseObject.access_token != "")
            {
                jsonResult = data.ToString();
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                // A single retry with a refreshed token when CallMethod returns "Unauthorised".
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }
            else
            {
                // Reached only with an empty token string; if login leaves it empty, no request is
                // sent and "" is returned.
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }
                       
            return response;

        }



        /// <summary>
        /// Reads the body from a stream, logs it, and POSTs it unchanged to the UpdateProfile
        /// apexrest endpoint with the Scholarship response mapping, returning the reply. Bodies
        /// over 1,000,000 bytes return "" before logging.
        /// </summary>
        public string UpdateProfileSaleForce(Stream data)
        {
            string response = "";
            string url = "";
            string versionType = "";
            string contentType = "";
            string bearerKey = "";
            bool syncReq = true;
            SalesForceDR wfDr = new SalesForceDR();

            string message = string.Empty;
            string sendmail = string.Empty;
            string callingcode = string.Empty;
            string jsonResult = "";
            byte[] bytes = new ApiComUtil().get1MbBytes(data);
            if (bytes.Length > 1000000)
            {
                syncReq = false;
                return string.Empty;
            }
            string json = Encoding.UTF8.GetString(bytes);

            ExLog.InsertAPILog("UpdateProfileSalesForce", "Requestloginfo: " + ExLog.GetIp(), json, "", "");
            SalesForceAuthentication sfAuthenticate = new SalesForceAuthentication();
            LoginResponseObject responseObject = new LoginResponseObject();
            string grantSF = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            responseObject = wfDr.GetAuthorisedData(grantSF);
            if (responseObject.access_token == "" || responseObject.access_token == null)
            {
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);
            }
            // Custom apexrest endpoint; the decoded request text becomes the POST body without any
            // reshaping.
            url = responseObject.instance_url + "/services/apexrest/UpdateProfile";
            versionType = "Post";
            contentType = "application/json";
            bearerKey = "Bearer " + responseObject.access_token;

            if (responseObject.access_token != "")
            {
                 jsonResult = data.ToString();
                response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));

                // Retries once after re-login when the first reply is "Unauthorised", resending
                // the same decoded body.
                if (response == "Unauthorised")
                {
                    sfAuthenticate.login();
                    responseObject = wfDr.GetAuthorisedData(grantSF);
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, json, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }
            else
            {
                // Only an empty token string reaches this branch; if the refresh also fails, the
                // method returns "" without calling Salesforce.
                sfAuthenticate.login();
                responseObject = wfDr.GetAuthorisedData(grantSF);

                if (responseObject.access_token != "")
                {
                    jsonResult = data.ToString();
                    bearerKey = "Bearer " + responseObject.access_token;
                    response = sfAuthenticate.CallMethod(url, versionType, contentType, bearerKey, jsonResult, (SalesForceConfig.ResponseMapping.Get.Scholarship));
                }
            }
            return response;

        }


    }
}
