/*
 * Moves JSON requests between a Salesforce org, a local store reached through SalesForceDR, an
 * exam scoring service and a help-desk ticket call. Every method that takes a Stream first reads
 * the body through get1MbBytes, checks its size and decodes it as UTF-8. The Salesforce methods
 * share one token pattern: the stored bearer token and instance URL for the configured username
 * are read from SalesForceDR, SalesForceAuthentication.login refreshes them when the token is
 * empty, and a call answered with "Unauthorised" is retried once after another login. The remarks
 * and exam methods instead check a caller-supplied AccessToken with
 * getStatusOfAccessTokenOrAccessIp before doing any work. The exam methods return their text
 * wrapped by StringToStream, and ToDataTable is a standalone reflection helper.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.Util.SalesForce;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// Patches selected fields of one Salesforce Opportunity from the first posted record and
        /// returns the text CallMethod gives back; result starts empty and stays empty when no call
        /// is made.
        /// </summary>
        public string UpdateOpportunity(Stream data)
        {
            string result = "";
            string endpoint = "";
            string method = "";
            string mimetype = "";
            string authorisation = "";
            string requestdata = "";
            bool flag = true;
            SalesForceDR SDR = new SalesForceDR();
            string ResponseStatus = string.Empty;
            string AccessToken = string.Empty;
            string IpAddress = string.Empty;
            
            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            // Bodies longer than 1,000,000 bytes are rejected with an empty string before any
            // logging or parsing; a body of exactly 1,000,000 bytes still passes.
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }
            
            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);
            // The raw body is logged with the caller's IP before parsing, so a request that later
            // fails to parse still leaves a log entry.
            Util.ExLog.InsertAPILog("UpdateOpportunity", "Requestloginfo: " + Util.ExLog.GetIp(), DataString, "", "");


            OppObject opp = new OppObject();
            List<OpportunityOb> Obj = new List<OpportunityOb>();

            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            opp = serializer.Deserialize<OppObject>(DataString);

            Obj = opp.records;


            // Only the first record is used, and its AccountId becomes the record id in the PATCH
            // URL built below. An empty records list makes Obj[0] throw, and nothing in this
            // method catches it.
            string Sfid = Obj[0].AccountId;  //-------------- Account Id -------------


            //Fields to be updated


            OpportunityObUpdate sfrespons = new OpportunityObUpdate();
            // Only these nine fields are copied from the incoming record; anything else it carries
            // is left out of the outgoing body.
            sfrespons.AESL_Next_Follow_up_date__c = Obj[0].AESL_Next_Follow_up_date__c;
            sfrespons.AESL_PS_Modified_By__c = Obj[0].AESL_PS_Modified_By__c;
            sfrespons.AESL_PS_Modified_Date__c = Obj[0].AESL_PS_Modified_Date__c;
            sfrespons.AESL_School_Name__c = Obj[0].AESL_School_Name__c;
            sfrespons.StageName = Obj[0].StageName;
            sfrespons.AESL_Subdisposition__c = Obj[0].AESL_Subdisposition__c;
            sfrespons.LeadSource = Obj[0].LeadSource;
            sfrespons.Loss_Reason__c = Obj[0].Loss_Reason__c;
            sfrespons.CampaignId = Obj[0].CampaignId;


            // DataString is reused here: from this point it holds the outgoing JSON, not the
            // received body.
            DataString = new JavaScriptSerializer().Serialize(sfrespons).ToString();


            SalesForceAuthentication Salesforceauth = new SalesForceAuthentication();
            LoginResponseObject ResObj = new LoginResponseObject();

            string username = ConfigurationManager.AppSettings["username"].ToString();


            // Login is forced only when no token is stored, so a stored token that Salesforce no
            // longer accepts is handled later by the Unauthorised retry.
            ResObj = SDR.GetAuthorisedData(username);

            if (ResObj.access_token == "" || ResObj.access_token == null)
            {

                Salesforceauth.login();
                ResObj = SDR.GetAuthorisedData(username);

            }

           

            //Config Implementation
            endpoint = ResObj.instance_url + "/services/data/v51.0/sobjects/Opportunity/" + Sfid;
            // PATCH on an sObject URL with a record id updates only the fields present in the
            // body.
            method = "PATCH";
            mimetype = "application/json";
            authorisation = "Bearer " + ResObj.access_token;

            if (ResObj.access_token != "")
            {
                requestdata = data.ToString();
                result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Lead);

                // Single retry: on "Unauthorised" the method logs in again, re-reads the stored
                // token and repeats the same call once; a second failure is returned as it comes.
                if (result == "Unauthorised")
                {
                    Salesforceauth.login();
                    ResObj = SDR.GetAuthorisedData(username);
                    authorisation = "Bearer " + ResObj.access_token;

                    result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Lead);

                }
            }
            else
            {
                // Reached when the token read after the first refresh is still empty. One more
                // login is tried; if the token is still empty no call is made and the empty result
                // is returned.
                Salesforceauth.login();
                ResObj = SDR.GetAuthorisedData(username);

                if (ResObj.access_token != "")
                {
                    requestdata = data.ToString();
                    authorisation = "Bearer " + ResObj.access_token;
                    result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, requestdata, SalesForceConfig.ResponseMapping.Get.Lead);

                }
            }


            return result;
        }


        /// <summary>
        /// Does not parse or forward the remarks. It only applies the size limit, logs the body and
        /// returns "NA".
        /// </summary>
        public string InsertRemarksLMS(Stream data)
        {
            string result = "NA";
            string endpoint = "";
            string method = "";
            string mimetype = "";
            string authorisation = "";
            string requestdata = "";
            bool flag = true;
            SalesForceDR SDR = new SalesForceDR();
            string ResponseStatus = string.Empty;
            string AccessToken = string.Empty;
            string IpAddress = string.Empty;

            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }

            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);
            RemeaksData remark = new RemeaksData();
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // Single quotes are removed before logging, so a remark such as O'Neil is logged as
            // ONeil.
            Util.ExLog.InsertAPILog("InsertRemarksLMS2SF", DataString.Replace("'", ""), "NA", "", "");
            return "NA";
        }


        /// <summary>
        /// Stores each posted remark locally through SDR.InsertRemarks and answers with one
        /// RemarksResponse per remark, in input order.
        /// </summary>
        public string InsertUpdateRemarksSF(Stream data)
        {
            bool flag = true;
            SalesForceDR SDR = new SalesForceDR();
            string ResponseStatus = string.Empty;
            string result = "0";
            string AccessToken = string.Empty;
            string IpAddress = string.Empty;

            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }

            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);
            Util.ExLog.InsertAPILog("InsertUpdateRemarksSF", "Requestloginfo: " + Util.ExLog.GetIp(), DataString, "", "");

            var serializer = new JavaScriptSerializer();
            // Json.NET parsing runs before the try block, so a malformed body throws out of this
            // method instead of becoming a Failed response.
            RemarksWithAccessCode RemarksWithAccessCode = JsonConvert.DeserializeObject<RemarksWithAccessCode>(DataString);

            AccessToken = RemarksWithAccessCode.AccessToken;
            try
            {

                // The caller's token is checked before any insert; on refusal the AccessNotGranted
                // status text is returned and no remark is stored.
                if (!SDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    ResponseStatus = HttpCodeResponse.GetStatusbyComStatus((int)ComStatus.AccessNotGranted, "");
                    return ResponseStatus;
                }

                List<Remarks> remarks = new List<Remarks>();

                remarks = RemarksWithAccessCode.records;
                List<RemarksResponse> rm = new List<RemarksResponse>();

                // A "0" result for one remark does not stop the loop. An exception, for example
                // from a null Remark reaching Contains, ends it and returns Failed for the whole
                // request, while the inserts already made stay stored.
                for (int i = 0; i < remarks.Count; i++)
                {
                    string sfdid = remarks[i].SFDID;
                    string sfrmkid = remarks[i].SFRmkId;
                    if (remarks[i].Remark.Contains("'"))
                    { 
                        remarks[i].Remark.Replace("'", "'");
                    }
                    // InsertRemarks returns "0" on failure and otherwise the new local remark id,
                    // which is echoed back as LMSRmkid. A return of "5821" gives Message "Success"
                    // with LMSRmkid "5821"; "0" gives "Failed" with LMSRmkid "0".
                    result = SDR.InsertRemarks(remarks[i].SDID.ToString(), remarks[i].Remark, remarks[i].FollowupDate, remarks[i].PrevInquirytype, remarks[i].Responsetype, remarks[i].Createdby, remarks[i].CreatedDate);

                    RemarksResponse remarksResponse = new RemarksResponse();
                    if (result != "0")
                    {
                        remarksResponse.SDID = remarks[i].SDID;
                        remarksResponse.SFDID = remarks[i].SFDID;
                        remarksResponse.Message = "Success";
                        remarksResponse.SFRmkId = sfrmkid;
                        remarksResponse.LMSRmkid = result;
                    }
                    else if (result == "0")
                    {
                        remarksResponse.SDID = remarks[i].SDID;
                        remarksResponse.SFDID = remarks[i].SFDID;
                        remarksResponse.SFRmkId = sfrmkid;
                        remarksResponse.LMSRmkid = result.ToString();
                        remarksResponse.Message="Failed";
                    }

                    rm.Add(remarksResponse);
                }

                var resposn = new JavaScriptSerializer();
                string jsondata = resposn.Serialize(rm).ToString();
                // The JSON array is returned with every backslash the serializer produced removed.
                return jsondata.Replace("\\", "");
            }
            catch (Exception e)
            {
                // Any exception inside the try, whether from the access check, an insert or
                // serialization, is reported through HttpCodeResponse.Failed with only its
                // message.
                return HttpCodeResponse.Failed(e.Message);
            }



        }

        /// <summary>
        /// Builds a DataTable named after T, with one column per public instance property except
        /// four named ones and one row per item. GetProperties is read once, and that single order
        /// decides both column order and value order, which keeps each value under its column.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            var tb = new DataTable(typeof(T).Name);
            try
            {
                PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                int flag = 0;


                foreach (var prop in props)
                {
                    // DataColumn does not accept Nullable<T>, so an int? property becomes an int
                    // column.
                    var type = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
               ? Nullable.GetUnderlyingType(prop.PropertyType)
               : prop.PropertyType;
                    // These four properties get no column. Meeting any of them sets flag to 1,
                    // which switches row building to the compacting branch below.
                    if (prop.Name == "EVTELIO_Quote" || prop.Name == "EVTELIO_QuoteLine" || prop.Name == "EVTELIO_Scholarship" || prop.Name == "StudentAddressBySdid")
                    {
                        flag = 1;
                    }
                    else
                    {
                        tb.Columns.Add(prop.Name, type);
                    }


                }
                foreach (var item in items)
                {
                    if (flag == 1)
                    {
                        // When properties were skipped, values is sized to the column count and
                        // filled through j, which advances only for kept properties. For
                        // properties A, EVTELIO_Quote and B, the columns are A and B and each row
                        // is {A value, B value}.
                        var values = new object[tb.Columns.Count];
                        int j = 0;
                        for (var i = 0; i < props.Length; i++)
                        {
                            if (props[i].Name == "EVTELIO_Quote" || props[i].Name == "EVTELIO_QuoteLine" || props[i].Name == "EVTELIO_Scholarship" || props[i].Name == "StudentAddressBySdid")
                            {

                            }
                            else
                            {
                                values[j++] = props[i].GetValue(item, null);

                            }
                        }

                        tb.Rows.Add(values);
                    }
                    else
                    {
                        // With nothing skipped, properties and columns line up one to one, so
                        // index i is used directly. The name test here never matches, because any
                        // of those names would have set flag to 1.
                        var values = new object[props.Length];
                        for (var i = 0; i < props.Length; i++)
                        {
                            if (props[i].Name == "EVTELIO_Quote" || props[i].Name == "EVTELIO_QuoteLine" || props[i].Name == "EVTELIO_Scholarship")
                            {

                            }
                            else
                            {
                                values[i] = props[i].GetValue(item, null);

                            }
                        }

                        tb.Rows.Add(values);
                    }


                }
            }
            catch (Exception e)
            {

            }
            // Exceptions during building are swallowed, so a failure returns the columns and rows
            // added up to that point.
            return tb;
        }
        /// <summary>
        /// Forwards a lookup by PSID and ExamType to the scoring service named by the ScoretoolAPI
        /// setting and returns the service's body, or an error text, as a stream.
        /// </summary>
        public Stream GetExam(Stream data)
        {

            SalesForceDR SDR = new SalesForceDR();

            string ResponseStatus = string.Empty;
            bool flag = true;

            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;

            }

            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);
            Util.ExLog.InsertAPILog("GetExam", "Requestloginfo: " + Util.ExLog.GetIp(), DataString, "", "");


            // Parsing runs outside both try blocks, so a malformed body throws to the caller
            // instead of being returned as text.
            GetExamData Getexamdata = JsonConvert.DeserializeObject<GetExamData>(DataString);
            string AccessToken = string.Empty;

            AccessToken = Getexamdata.AccessToken;

            try
            {

                // A refused token is answered with the AccessNotGranted status text, wrapped as a
                // stream like every other return.
                if (!SDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    ResponseStatus = HttpCodeResponse.GetStatusbyComStatus((int)ComStatus.AccessNotGranted, "");
                    return StringToStream(ResponseStatus);
                }

                // The setting is used as a plain prefix, so it must end where the method name can
                // follow directly. PSID and ExamType are appended exactly as they arrive.
                string url = ConfigurationManager.AppSettings["ScoretoolAPI"].ToString() + "getStudentExam2?PSID=" + Getexamdata.PSID + "&ExamType=" + Getexamdata.ExamType;
                string result = "";
                try
                {


                    HttpWebRequest req = WebRequest.Create(url.ToString()) as HttpWebRequest;
                    if (req != null)
                    {
                        req.Method = "GET";
                        req.ContentType = "application/json";
                        // HttpWebRequest throws WebException for error status codes, which the
                        // inner catch turns into text. A success status other than 200 leaves
                        // result empty, so an empty stream is returned.
                        using (HttpWebResponse response = req.GetResponse() as HttpWebResponse)
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                                {
                                    result = sr.ReadToEnd();
                                }
                            }
                        }
                    }

                    return StringToStream(result);
                }

                catch (Exception ex)
                {
                    // The full exception text, including its stack trace, becomes the response
                    // body.
                    result = ex.ToString();
                    return StringToStream(result);
                }


            }
            catch (Exception e)
            {
                // This outer catch covers failures in the access check and in reading the
                // ScoretoolAPI setting, and returns their text the same way.
                string result = e.ToString();
                return StringToStream(result);
            }
        }


        /// <summary>
        /// Fetches a result by test record id and roll number from the same scoring service. Apart
        /// from the URL and one text replacement it follows GetExam step by step, including the
        /// same error handling.
        /// </summary>
        public Stream GetExamResult(Stream data)
        {

            SalesForceDR SDR = new SalesForceDR();

            string ResponseStatus = string.Empty;
            bool flag = true;

            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;

            }

            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);
            Util.ExLog.InsertAPILog("GetExamResult", "Requestloginfo: " + Util.ExLog.GetIp(), DataString, "", "");


            GetExamResult ExamResults = JsonConvert.DeserializeObject<GetExamResult>(DataString);
            string AccessToken = string.Empty;

            AccessToken = ExamResults.AccessToken;

            try
            {

                if (!SDR.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    ResponseStatus = HttpCodeResponse.GetStatusbyComStatus((int)ComStatus.AccessNotGranted, "");
                    return StringToStream(ResponseStatus);
                }

                // TestRecid and Rollno are appended as received after the GetResultByFrmRoll
                // method name.
                string url = ConfigurationManager.AppSettings["ScoretoolAPI"].ToString() + "GetResultByFrmRoll?id=" + ExamResults.TestRecid + "&rollno=" + ExamResults.Rollno;
                string result = "";
                try
                {


                    HttpWebRequest req = WebRequest.Create(url.ToString()) as HttpWebRequest;
                    if (req != null)
                    {
                        req.Method = "GET";
                        req.ContentType = "application/json";
                        using (HttpWebResponse response = req.GetResponse() as HttpWebResponse)
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                                {
                                    result = sr.ReadToEnd();

                                    // Every occurrence of the text "300%" in the body becomes
                                    // "100%" before it is returned. The replacement works on raw
                                    // text, so it applies anywhere in the body, not only inside
                                    // one JSON field.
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
            catch (Exception e)
            {
                string result = e.ToString();
                return StringToStream(result);
            }
        }

        /// <summary>
        /// Wraps the UTF-8 bytes in a MemoryStream that starts at position zero, so a caller can
        /// read it without seeking. A null string makes GetBytes throw.
        /// </summary>
        public Stream StringToStream(string data)
        {
            Byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(data);
            Stream stream = new MemoryStream(byteArray);
            return stream;
        }




        /// <summary>
        /// Creates one Salesforce Opportunity per posted ERP record in a single composite tree
        /// request and raises a help-desk ticket when Salesforce reports errors.
        /// </summary>
        public string InsertOpportunityForERP(Stream data)
        {
            string result = "Error";
            string endpoint = "";
            string method = "";
            string mimetype = "";
            string authorisation = "";
            string requestdata = "";
            bool flag = true;
            SalesForceDR SDR = new SalesForceDR();
            string ResponseStatus = string.Empty;
            string AccessToken = string.Empty;
            string IpAddress = string.Empty;

            byte[] SizeDataInBytes = new ApiComUtil().get1MbBytes(data);
            if (SizeDataInBytes.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }

            string DataString = System.Text.Encoding.UTF8.GetString(SizeDataInBytes);


            SalesForceAuthentication Salesforceauth = new SalesForceAuthentication();
            LoginResponseObject ResObj = new LoginResponseObject();

            string username = ConfigurationManager.AppSettings["username"].ToString();


            List<ERPOpportunityObject> Obj = new List<ERPOpportunityObject>();
            List<attributesObject> attributesObj = new List<attributesObject>();



            SFOppObject erpopp = new SFOppObject();
            List<SFOpportunityObject> erpOpportunity = new List<SFOpportunityObject>();
            SFOpportunityObject erpOpp = new SFOpportunityObject();

            // There is no try block here, so bad JSON, or a records list that comes back null and
            // then fails the foreach, throws to the caller.
            ERPOppObject opp = JsonConvert.DeserializeObject<ERPOppObject>(DataString);

            Obj = opp.records;

            string ApplicationID = "";
            string PSID = "";
            string Courseid = "";
            string Application = "";
            string Businesunit = "";
            string CreatedBy = "";
            // Only the last row's Term, PSID, Courseid, Application, BusinessUnit and created-by
            // values survive the loop; those are what the ticket carries. ApplicationID holds the
            // row's Term.
            foreach (ERPOpportunityObject row in Obj)
            {
                attributesObj.Clear();
                // A new object per row is needed because each one is added to the list; reusing a
                // single instance would make every entry the same record.
                erpOpp = new SFOpportunityObject();

                attributesObj.Add(row.attributes);
                //storing fro sending mail
                ApplicationID = row.Term;
                PSID = row.PSID;
                Courseid = row.Courseid;
                Application = row.Application;
                Businesunit = row.BusinessUnit;
                CreatedBy = row.AESL_PS_Created_By__c;
                erpOpp.AccountId = row.AccountId;
                erpOpp.CloseDate = row.CloseDate;
                erpOpp.Amount = row.Amount;
                erpOpp.Name = row.Name;
                erpOpp.AESL_Actual_Amount__c = row.AESL_Actual_Amount__c;
                erpOpp.StageName = row.StageName;
                erpOpp.AESL_Subdisposition__c = row.AESL_Subdisposition__c;
                erpOpp.AESL_Next_Follow_up_date__c = row.AESL_Next_Follow_up_date__c;
                erpOpp.AESL_Opportunity_Type__c = row.AESL_Opportunity_Type__c;
                erpOpp.AESL_Payment_Mode__c = row.AESL_Payment_Mode__c;
                erpOpp.AESL_Instalment_Tenure__c = row.AESL_Instalment_Tenure__c;
                erpOpp.AESL_Transaction_ID__c = row.AESL_Transaction_ID__c;
                erpOpp.AESL_Payment_Date__c = row.AESL_Payment_Date__c;
                erpOpp.AESL_Payment_Type__c = row.AESL_Payment_Type__c;
                erpOpp.AESL_Installment_Number__c = row.AESL_Installment_Number__c;
                erpOpp.AESL_Transaction_Amount__c = row.AESL_Transaction_Amount__c;
                erpOpp.AESL_Payment_Vendor__c = row.AESL_Payment_Vendor__c;
                erpOpp.AESL_Transaction_Status__c = row.AESL_Transaction_Status__c;
                erpOpp.AESL_PS_Created_By__c = row.AESL_PS_Created_By__c;
                erpOpp.AESL_PS_Modified_By__c = row.AESL_PS_Modified_By__c;
                erpOpp.AESL_PS_Created_Date__c = row.AESL_PS_Created_Date__c;
                erpOpp.AESL_PS_Modified_Date__c = row.AESL_PS_Modified_Date__c;
                erpOpp.AESL_SDID__c = row.AESL_SDID__c;
                erpOpp.AESL_Lead_Type__c = row.AESL_Lead_Type__c;
                erpOpp.AESL_Stream__c = row.AESL_Stream__c;
                erpOpp.AESL_Course_LK__c = row.AESL_Course_LK__c;
                erpOpp.AESL_Branch_LK__c = row.AESL_Branch_LK__c;
                erpOpp.AESL_Level__c = row.AESL_Level__c;
                erpOpp.AESL_School_Name__c = row.AESL_School_Name__c;
                erpOpp.AESL_Class_LKP__c = row.AESL_Class_LKP__c;
                erpOpp.CampaignId = row.CampaignId;
                erpOpp.LeadSource = row.LeadSource;
                erpOpp.Loss_Reason__c = row.Loss_Reason__c;
                erpOpp.AESL_Course_Type_Interested_In__c = row.AESL_Course_Type_Interested_In__c;
                // attributes is copied through because the composite tree endpoint reads each
                // record's type and referenceId from it.
                erpOpp.attributes = row.attributes;
                erpOpportunity.Add(erpOpp); 
                

                // records is replaced with a copy of the growing list on every pass, so after the
                // loop it holds all rows. With no rows it keeps whatever SFOppObject starts with.
                erpopp.records = erpOpportunity.ToList();
            }



            DataString = JsonConvert.SerializeObject(erpopp);

            // The same stored-token lookup as UpdateOpportunity: login is forced only when the
            // stored token is empty or null.
            ResObj = SDR.GetAuthorisedData(username);

            if (ResObj.access_token == "" || ResObj.access_token == null)
            {

                Salesforceauth.login();
                ResObj = SDR.GetAuthorisedData(username);

            }

            //Config Implementation
            endpoint = ResObj.instance_url + "/services/data/v39.0/composite/tree/Opportunity/";
            // The composite tree endpoint creates all records in one request and reports the batch
            // outcome through a hasErrors flag.
            method = "POST";
            mimetype = "application/json";
            authorisation = "Bearer " + ResObj.access_token;


            if (ResObj.access_token != "")
            {
                requestdata = data.ToString();
                result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Opportunity);

                // Same single retry after "Unauthorised": log in, re-read the token and repeat the
                // call once.
                if (result == "Unauthorised")
                {
                    Salesforceauth.login();
                    ResObj = SDR.GetAuthorisedData(username);
                    authorisation = "Bearer " + ResObj.access_token;

                    result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Opportunity);

                }
            }
            else
            {
                Salesforceauth.login();
                ResObj = SDR.GetAuthorisedData(username);
                authorisation = "Bearer " + ResObj.access_token;
                if (ResObj.access_token != "")
                {
                    requestdata = data.ToString();
                    result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, requestdata, SalesForceConfig.ResponseMapping.Get.Opportunity);

                }
            }
            HelpDesk helpDesk;

            // Error detection is a plain text search for hasErrors set to true. A match raises a
            // ticket with the last row's details, and the Salesforce response is returned prefixed
            // with "Error@". A missing Categoryid setting converts to 0.
            if (result.Contains("\"hasErrors\":true"))
            {
                helpDesk = new HelpDesk();
                helpDesk.TicketCreation(ConfigurationManager.AppSettings["Appid"].ToString(), "Salesforce", Convert.ToInt32(ConfigurationManager.AppSettings["Categoryid"]), "Opprotunity Error", 1, "Opprotunity not Synched from ERP", "Oportunity Error", ApplicationID, Application, Businesunit, Courseid, PSID, "", Businesunit, CreatedBy);
                result = "Error@" + result;
            }

            // If no call was made, result still holds its initial "Error" text, which contains no
            // hasErrors flag and is returned unchanged.
            return result;
        }


        /// <summary>
        /// Same flow as InsertOpportunityForERP for a JSON string argument. It also copies extra
        /// application fields, logs the request and the outgoing body through _dR, and on success
        /// stores the new Opportunity id with its application details.
        /// </summary>
        public string InsertOpportunityForERPSoap(string data)
        {

            string result = "Error";
            string endpoint = "";
            string method = "";
            string mimetype = "";
            string authorisation = "";
            string requestdata = "";

            string ReqJson = string.Empty;
            try
            {
                // The argument is logged as a JSON string literal. A logging failure is ignored so
                // it cannot stop the sync.
                ReqJson = JsonConvert.SerializeObject(data);
                _dR.Insert_ANTHE_Log(ReqJson, "", "", "", "", "", "InsertOpportunityForERPSoap");
            }
            catch (Exception ex)
            { }

            bool flag = true;
            SalesForceDR SDR = new SalesForceDR();
            string ResponseStatus = string.Empty;
            string AccessToken = string.Empty;
            string IpAddress = string.Empty;



            SalesForceAuthentication Salesforceauth = new SalesForceAuthentication();
            LoginResponseObject ResObj = new LoginResponseObject();

            string username = ConfigurationManager.AppSettings["username"].ToString();


            List<ERPOpportunityObject> Obj = new List<ERPOpportunityObject>();
            List<attributesObject> attributesObj = new List<attributesObject>();



            SFOppObject erpopp = new SFOppObject();
            List<SFOpportunityObject> erpOpportunity = new List<SFOpportunityObject>();
            SFOpportunityObject erpOpp = new SFOpportunityObject();

            // Everything from parsing to the local insert sits in this try. Any exception is
            // logged with the original request, and the method returns whatever result held at
            // that moment: "Error" if no call had been made.
            try
            {
                ERPOppObject opp = JsonConvert.DeserializeObject<ERPOppObject>(data);

                Obj = opp.records;

                string ApplicationID = "";
                string PSID = "";
                string Courseid = "";
                string Application = "";
                string Businesunit = "";
                string CreatedBy = "";

                string ApplicationPlan = "";

                string ApplicationPrgm = "";
                foreach (ERPOpportunityObject row in Obj)
                {
                    attributesObj.Clear();
                    erpOpp = new SFOpportunityObject();

                    attributesObj.Add(row.attributes);
                    //storing fro sending mail
                    ApplicationID = row.Term;
                    PSID = row.PSID;
                    ApplicationPlan = row.ApplicationPlan;
                    ApplicationPrgm = row.ApplicationPrgm;
                    Courseid = row.Courseid;
                    Application = row.Application;
                    Businesunit = row.BusinessUnit;
                    CreatedBy = row.AESL_PS_Created_By__c;
                    erpOpp.AccountId = row.AccountId;
                    erpOpp.CloseDate = row.CloseDate;
                    erpOpp.Amount = row.Amount;
                    erpOpp.Name = row.Name;
                    erpOpp.AESL_Actual_Amount__c = row.AESL_Actual_Amount__c;
                    erpOpp.StageName = row.StageName;
                    erpOpp.AESL_Subdisposition__c = row.AESL_Subdisposition__c;
                    erpOpp.AESL_Next_Follow_up_date__c = row.AESL_Next_Follow_up_date__c;
                    erpOpp.AESL_Opportunity_Type__c = row.AESL_Opportunity_Type__c;
                    erpOpp.AESL_Payment_Mode__c = row.AESL_Payment_Mode__c;
                    erpOpp.AESL_Instalment_Tenure__c = row.AESL_Instalment_Tenure__c;
                    erpOpp.AESL_Transaction_ID__c = row.AESL_Transaction_ID__c;
                    erpOpp.AESL_Payment_Date__c = row.AESL_Payment_Date__c;
                    erpOpp.AESL_Payment_Type__c = row.AESL_Payment_Type__c;
                    erpOpp.AESL_Installment_Number__c = row.AESL_Installment_Number__c;
                    erpOpp.AESL_Transaction_Amount__c = row.AESL_Transaction_Amount__c;
                    erpOpp.AESL_Payment_Vendor__c = row.AESL_Payment_Vendor__c;
                    erpOpp.AESL_Transaction_Status__c = row.AESL_Transaction_Status__c;
                    erpOpp.AESL_PS_Created_By__c = row.AESL_PS_Created_By__c;
                    erpOpp.AESL_PS_Modified_By__c = row.AESL_PS_Modified_By__c;
                    erpOpp.AESL_PS_Created_Date__c = row.AESL_PS_Created_Date__c;
                    erpOpp.AESL_PS_Modified_Date__c = row.AESL_PS_Modified_Date__c;
                    erpOpp.AESL_SDID__c = row.AESL_SDID__c;
                    erpOpp.AESL_Lead_Type__c = row.AESL_Lead_Type__c;
                    erpOpp.AESL_Stream__c = row.AESL_Stream__c;
                    erpOpp.AESL_Course_LK__c = row.AESL_Course_LK__c;
                    erpOpp.AESL_Branch_LK__c = row.AESL_Branch_LK__c;
                    erpOpp.AESL_Level__c = row.AESL_Level__c;
                    erpOpp.AESL_School_Name__c = row.AESL_School_Name__c;
                    erpOpp.AESL_Class_LKP__c = row.AESL_Class_LKP__c;
                    erpOpp.CampaignId = row.CampaignId;
                    erpOpp.LeadSource = row.LeadSource;
                    erpOpp.Loss_Reason__c = row.Loss_Reason__c;
                    erpOpp.AESL_Course_Type_Interested_In__c = row.AESL_Course_Type_Interested_In__c;
                    erpOpp.attributes = row.attributes;

                    // These five fields appear only in this variant. Application, ApplicationPlan
                    // and ApplicationPrgm also go to the local insert after a successful call.
                    erpOpp.Is_Transfer_Case__c = row.Is_Transfer_Case__c;
                    erpOpp.AESL_Generate_Application_Id__c = row.AESL_Generate_Application_Id__c;
                    erpOpp.AESL_Application_ID__c = row.Application;
                    erpOpp.AESL_ACAD_PLAN__c = row.ApplicationPlan;
                    erpOpp.AESL_ACAD_PROG__c = row.ApplicationPrgm;



                    erpOpportunity.Add(erpOpp);


                    erpopp.records = erpOpportunity.ToList();
                }



                string DataString = JsonConvert.SerializeObject(erpopp);
                // The outgoing body is logged before the token lookup and the call, so it is
                // recorded even if sending fails.
                _dR.Insert_ANTHE_Log(DataString, "", "", "", "", "", "InsertOpportunityForERPSoap");

                ResObj = SDR.GetAuthorisedData(username);

                if (ResObj.access_token == "" || ResObj.access_token == null)
                {

                    Salesforceauth.login();
                    ResObj = SDR.GetAuthorisedData(username);

                }

                //Config Implementation
                endpoint = ResObj.instance_url + "/services/data/v39.0/composite/tree/Opportunity/";
                method = "POST";
                mimetype = "application/json";
                authorisation = "Bearer " + ResObj.access_token;


                if (ResObj.access_token != "")
                {
                    requestdata = data.ToString();
                    result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Opportunity);

                    if (result == "Unauthorised")
                    {
                        Salesforceauth.login();
                        ResObj = SDR.GetAuthorisedData(username);
                        authorisation = "Bearer " + ResObj.access_token;

                        result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, DataString, SalesForceConfig.ResponseMapping.Get.Opportunity);

                    }
                }
                else
                {
                    Salesforceauth.login();
                    ResObj = SDR.GetAuthorisedData(username);
                    authorisation = "Bearer " + ResObj.access_token;
                    if (ResObj.access_token != "")
                    {
                        requestdata = data.ToString();
                        result = Salesforceauth.CallMethod(endpoint, method, mimetype, authorisation, requestdata, SalesForceConfig.ResponseMapping.Get.Opportunity);

                    }
                }
                HelpDesk helpDesk;

                // Same ticket-and-prefix handling as InsertOpportunityForERP. The local insert
                // below runs only when this text search finds no error.
                if (result.Contains("\"hasErrors\":true"))
                {
                    helpDesk = new HelpDesk();
                    helpDesk.TicketCreation(ConfigurationManager.AppSettings["Appid"].ToString(), "Salesforce", Convert.ToInt32(ConfigurationManager.AppSettings["Categoryid"]), "Opprotunity Error", 1, "Opprotunity not Synched from ERP", "Oportunity Error", ApplicationID, Application, Businesunit, Courseid, PSID, "", Businesunit, CreatedBy);
                    result = "Error@" + result; 
                }
                else
                {
                    string[] splitRes;
                    // Parsing the response and calling ToString turns it into indented JSON text,
                    // which is then cut at commas into pieces of about one key and value each. A
                    // result that is not JSON, such as the initial "Error", makes
                    // DeserializeObject throw into the catch.
                    string idRes = JsonConvert.DeserializeObject(result).ToString();
                    splitRes = idRes.Split(',');

                    string opportunityId = "", applicationId = "", sfdi = "";
                    for (int i = 0; i < splitRes.Length; i++)
                    {
                        string strVal = splitRes[i];
                        // The test is case sensitive, so it matches the "id" key but not
                        // referenceId, and the last matching piece wins; with several records only
                        // the final id is kept. The text after the first colon loses backslashes,
                        // quotes, braces and dots and is cut to 18 characters, the length of a
                        // Salesforce record id. A shorter value makes Substring throw into the
                        // catch.
                        if (strVal.Contains("id"))
                        {
                            opportunityId = strVal.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim().Substring(0,18);
                        }
                    }

                    // Links the Opportunity id to the last row's application, program, plan,
                    // course, Term, creator and business unit in the local store. The id is an
                    // empty string when no piece matched, and the trailing "N" is passed as given.
                    SDR.insertOpportunitywithApplication(opportunityId, Application, ApplicationPrgm, ApplicationPlan, Courseid, ApplicationID,CreatedBy
      ,Businesunit,"N"
      );
                }
            }
            catch (Exception exxx)
            {
                // The log keeps the serialized request and the exception message; the exception is
                // not rethrown, so the caller sees only the returned result.
                _dR.Insert_ANTHE_Log(ReqJson, exxx.Message.ToString(), "", "", "", "", "InsertOpportunityForERPSoap");
            }



            return result;
        }

    }
}
