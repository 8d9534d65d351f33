/*
 * Sends website leads to a Salesforce-backed lead service and keeps the local student ID mapping
 * in step with the IDs that come back. Saleforceapicall drives the flow: it records a mapping row
 * and submits the leads through SalesForceBL.InsertLead. It then scrapes lead, account and
 * opportunity IDs out of the text reply. When the reply's success flag reads false, it builds an
 * opportunity and either creates it or updates the one already mapped, through POST endpoints
 * under the LorrinexLeap_Lead base URL. Replies are read by stripping brackets and splitting on
 * commas and colons, not by typed deserialization, and the remote calls write request and response
 * logs through _dr. The last two methods save a website transaction after an access-token check,
 * either inline or on a separate thread.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Configuration;
using Newtonsoft.Json;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.Util;
using IxriDor.ViewModel.PririroViewModels;
using IxriDor.DataRepository.Pririro;


namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Returns the lead id parsed from the InsertLead reply. It returns an empty string if no
        /// lead id was found or an exception occurred before it was set. A non-empty Meassage is
        /// posted as a remark after everything else, even when the main flow failed.
        /// </summary>
        public string Saleforceapicall(List<LeadObject> kl,long SDID,string PSID, string USID,string CourseTypename,string Meassage = "")
        {
            string SalesfoceAccountFlag = "";
            string SalesforceResponsestring = "";
            string SalesForceResponse = "";
            string Datastring = "";
            string salesforcemasterid = "";
            string salesforcleadid = "";
            string SalesfoceOppoId = "";
            string SalesfoceAccountId = "";
            string JsonAccId = "";
            try
            {
                // Writes the mapping row with empty CRM IDs before any remote call, so the
                // student's USID, SDID and PSID are recorded even if the call below throws. The
                // same method is called again further down once the IDs are known.
                _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, "", "", "",DateTime.Now,DateTime.Now);
                LbObject obj = new LbObject();
                obj.records = kl;
                string json = JsonConvert.SerializeObject(obj);
                Datastring = json;
                var Url = ConfigurationManager.AppSettings["LorrinexLeap_Lead"].ToString() + "/InsertLead";
                var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(json ?? ""));
                // The lead batch, wrapped in LbObject's records list and serialized, is handed to
                // SalesForceBL as a UTF-8 stream. Its result is turned into text and scraped below
                // rather than deserialized.
                string Response = new SalesForceBL().InsertLead(ms).ToString();
                SalesforceResponsestring = Response;
                if(!string.IsNullOrEmpty(SalesforceResponsestring))
                {
                    // Stripping "[{" and "}]" and splitting on commas yields one key/value
                    // fragment per field, provided no value contains a comma. For example,
                    // [{"a":"1","success":"false","sfdc_lead_id":"L1"}] becomes the fragments
                    // "a":"1", "success":"false" and "sfdc_lead_id":"L1".
                    var Replacestring = SalesforceResponsestring.Replace("[{", "").Replace("}]", "").ToString();
                    string[] strsalesforceMaster = Replacestring.Split(',');
                    for (int index = 0; index < strsalesforceMaster.Length; index++)
                    {
                        var response = strsalesforceMaster[index];

                        // The success flag is only taken from the second fragment (index 1). A
                        // "success" key anywhere else does not set the flag, which then stays
                        // empty, so neither the true nor the false branch below runs.
                        if (response.Contains("success") && index == 1)
                        {
                            // Split(':')[1] keeps the text between the first and second colon, and
                            // then backslashes and double quotes are removed. So "success":"false"
                            // gives false. A value that itself contains a colon is cut at that
                            // colon.
                            SalesfoceAccountFlag = response.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                        }
                        else if (response.Contains("sfdc_quotelineitem_id"))
                        {
                            salesforcemasterid = response.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                        }
                        else if (response.Contains("sfdc_quote_id"))
                        {
                            JsonAccId = response.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                        }
                        else if (response.Contains("sfdc_opportunity_id"))
                        {
                            SalesfoceOppoId = response.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                        }
                        else if (response.Contains("sfdc_lead_id"))
                        {
                            // Unlike the other keys, the lead id also has Environment.NewLine
                            // removed, so a line break in the reply does not end up in the stored
                            // id. This id is also the method's return value.
                            salesforcleadid = response.Split(':')[1].ToString().Replace(@Environment.NewLine, string.Empty).Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                            SalesForceResponse = salesforcleadid;
                        }
                        else if (response.Contains("sfdc_account_id"))
                        {
                            SalesfoceAccountId = response.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                        }
                    }

                    // A "true" flag, in any letter case, means the reply already carried the
                    // account and opportunity IDs, so they are written straight into the mapping.
                    if(SalesfoceAccountFlag.ToUpper() == "TRUE")
                    {
                        _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, salesforcleadid, SalesfoceAccountId, SalesfoceOppoId, DateTime.Now, DateTime.Now);
                    }
                    // A "false" flag leads to building an opportunity here. Any other flag value,
                    // including empty, skips both branches and only logs.
                    if(SalesfoceAccountFlag.ToUpper() == "FALSE")
                    {
                        // Both the lead id and the account id must be present. The account id is
                        // also checked against the literal text "null", because a JSON null
                        // survives the quote stripping above as that word.
                        if (salesforcleadid!= ""&& salesforcleadid!= null && SalesfoceAccountId!= "" && SalesfoceAccountId!= null && SalesfoceAccountId!="null")
                        {


                            bool CheckUpdate = false;
                            OpportunityObject opportunity = new OpportunityObject();
                            List<OpportunityObject> Opp = new List<OpportunityObject>();
                            string Opportunity = "";
                            opportunity = CreateOpportunityObjectModel(kl, SalesfoceAccountId, CourseTypename);
                            Opp.Add(opportunity);

                            // Reads the existing mapping for the first lead's USID and SDID. A
                            // stored opportunity id switches SaleforceOpportunityInsert into
                            // update mode against that id, instead of creating a new opportunity.
                            var StudentMappingKey = _kltdr.getstudentampping(kl[0].AESL_LMS_USID__c, kl[0].AESL_SDID__c);
                            if(!string.IsNullOrEmpty(StudentMappingKey[0].SFOpprotunityID))
                            {
                                CheckUpdate = true;
                                Opportunity = StudentMappingKey[0].SFOpprotunityID;
                            }

                            // In update mode the callee returns an empty string, so the check
                            // below writes no mapping row on that path. In create mode it returns
                            // the scraped id, "error", or text starting with "DUPLICATE_VALUE:".
                            Opportunity = SaleforceOpportunityInsert(Opp, SDID, PSID, USID, CheckUpdate, Opportunity);

                            // Only a non-empty id without "error" or "duplicate" (in any case) is
                            // stored. A duplicate is handled inside the callee by updating the
                            // existing opportunity, and the mapping is left as written earlier.
                            if (!Opportunity.ToLower().Contains("error") && !Opportunity.ToLower().Contains("duplicate") && Opportunity!="")
                            {
                                _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, salesforcleadid, SalesfoceAccountId, Opportunity, DateTime.Now, DateTime.Now);
                            }
                        }
                    }
                }

                // The log records the request JSON and the raw reply, even when parsing found
                // nothing.
                _dr.InsertSaleForceLeadLog(SDID, json.ToString(), Response, "Website");
            }
            catch (Exception e)
            {
                // On any exception, the log gets the request JSON followed by the inner exception
                // and the message. It also gets whatever reply text had been captured, which is
                // empty if InsertLead itself threw.
                _dr.InsertSaleForceLeadLog(Convert.ToInt64(SDID), Datastring + e.InnerException + e.Message.ToString(), SalesforceResponsestring,"Website");
            }

            // This runs outside the try block, so a remark is still sent after a failed call. The
            // SDID-to-int conversion in SFDCREmarkInsert can throw here, and that exception
            // reaches the caller.
            if(Meassage != "")
            {
                var remarks = new List<RemarksSF>();
                // The remark goes to the opportunity id taken from the InsertLead reply, not to
                // the one returned by SaleforceOpportunityInsert, when that id is usable; "no" and
                // "null" count as missing. Otherwise it goes to the lead id, which may itself be
                // empty.
                if (SalesfoceOppoId != "" && SalesfoceOppoId!="no" && SalesfoceOppoId!=null && SalesfoceOppoId!="null")
                {
                    remarks = SFDCREmarkInsert(SDID.ToString(), Meassage, SalesfoceOppoId);
                }
                else
                {
                    remarks = SFDCREmarkInsert(SDID.ToString(), Meassage, salesforcleadid);
                }

                var SalesforceResponsestringremarks = SaleforceapicallForRemarks(remarks, Convert.ToInt64(SDID), "Website");
            }
            
            return SalesForceResponse;

        }


        /// <summary>
        /// Builds a new-opportunity record from the first lead in the list only. Each value is
        /// copied from that lead or fixed here.
        /// </summary>
        public OpportunityObject CreateOpportunityObjectModel(List<LeadObject> kl, string SalesfoceAccountId,string CourseTypeName)
        {
            attributesObject Propertyattribute = new attributesObject();
            Propertyattribute.referenceId = "ref1";
            Propertyattribute.type = "Opportunity";

            OpportunityObject opportunity = new OpportunityObject();
            opportunity.attributes = Propertyattribute;
            opportunity.Name = kl[0].AESL_Primary_Mobile_Number__c;
            // A course type of "regular", in any case, gets a close date ten days out, and
            // anything else gets four. Called on day D, regular yields D+10 and other types D+4,
            // formatted yyyy-MM-dd.
            if(CourseTypeName.ToLower()=="regular")
            {
                opportunity.CloseDate = DateTime.Now.AddDays(10).ToString("yyyy-MM-dd");
            }
            else
            {
                opportunity.CloseDate = DateTime.Now.AddDays(4).ToString("yyyy-MM-dd");
            }
            
            opportunity.Amount = null;
            opportunity.AESL_Actual_Amount__c = null;
            opportunity.StageName = "Engaged";
            opportunity.AESL_Subdisposition__c = null;
            // An empty or null follow-up date defaults to today. Otherwise the text is parsed with
            // Convert.ToDateTime, which uses the current culture, and reformatted as yyyy-MM-dd,
            // so unparseable text throws.
            if (kl[0].AESL_Next_Follow_up_date__c == "" || kl[0].AESL_Next_Follow_up_date__c == null)
            {
                opportunity.AESL_Next_Follow_up_date__c = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                opportunity.AESL_Next_Follow_up_date__c = Convert.ToDateTime(kl[0].AESL_Next_Follow_up_date__c).ToString("yyyy-MM-dd");
            }
            
            opportunity.AESL_Opportunity_Type__c = null;

            var StudentMappingKey = _kltdr.getstudentampping(kl[0].AESL_LMS_USID__c, kl[0].AESL_SDID__c);
            if (StudentMappingKey.Count > 0)
            {
                if (StudentMappingKey[0].SFOpprotunityID != null && StudentMappingKey[0].SFOpprotunityID != "")
                {
                    opportunity.AccountId = SalesfoceAccountId;
                }
                else
                {
                    opportunity.AccountId = SalesfoceAccountId;
                }
            }
            else
            {
                opportunity.AccountId = SalesfoceAccountId;
            }

            // Any voucher id other than the empty string, including null, copies the transaction
            // amount and the voucher. Only an empty voucher id clears the payment fields, some to
            // "" and some to null.
            if (kl[0].AESL_Voucher_Id__c != "")
            {
                opportunity.AESL_Transaction_Amount__c = kl[0].AESL_Transaction_Amount__c;
                opportunity.AESL_Voucher_Id__c = kl[0].AESL_Voucher_Id__c;
            }
            else
            {
                opportunity.AESL_Payment_Mode__c = "";
                opportunity.AESL_Instalment_Tenure__c = "";
                opportunity.AESL_Transaction_ID__c = "";
                opportunity.AESL_Payment_Date__c = "";
                opportunity.AESL_Payment_Type__c = null;
                opportunity.AESL_Installment_Number__c = null;
                opportunity.AESL_Transaction_Amount__c = null;
                opportunity.AESL_Payment_Vendor__c = null;
                opportunity.AESL_Transaction_Status__c = null;
            }
            // The creator is fixed to "Website". SaleforceOpportunityInsert later passes this
            // value back as the modifier when it builds an update record.
            opportunity.AESL_PS_Created_By__c = "Website";
            opportunity.AESL_PS_Modified_By__c = null;
            // The created date reuses the follow-up date computed above, so both carry the same
            // yyyy-MM-dd value.
            opportunity.AESL_PS_Created_Date__c = opportunity.AESL_Next_Follow_up_date__c;
            opportunity.AESL_PS_Modified_Date__c = null;
            opportunity.AESL_SDID__c = kl[0].AESL_SDID__c;
            opportunity.AESL_Lead_Type__c = kl[0].AESL_Lead_Type__c;
            opportunity.AESL_Stream__c = kl[0].AESL_Stream__c;
            opportunity.AESL_Course_LK__c = kl[0].AESL_Course__c;
            opportunity.AESL_Branch_LK__c = kl[0].AESL_Branch__c;
            opportunity.AESL_Level__c = kl[0].AESL_Level__c;
            opportunity.AESL_School_Name__c = kl[0].AESL_School_Name__c;
            opportunity.AESL_Class_LKP__c = kl[0].AESL_Class_LKP__c;
            opportunity.CampaignId = kl[0].AESL_Campaign_Id__c;
            opportunity.LeadSource = kl[0].LeadSource;
            opportunity.AESL_Class_Studying_In__c = kl[0].AESL_Class_Studying_In__c;
            opportunity.AESL_Course_Type_Interested_In__c = kl[0].AESL_Course_type_interested_in__c;
            opportunity.Loss_Reason__c = null;
            opportunity.AESL_Lead_Priority__c = kl[0].AESL_Lead_Priority__c;
            opportunity.AESL_OTP_Verified__c = kl[0].AESL_OTP_Verified__c;
            opportunity.AESL_Source__c = kl[0].AESL_Source__c;
            opportunity.AESL_WhatsApp_Opt_In__c = kl[0].AESL_WhatsApp_Opt_In__c;
            return opportunity;
        }
        /// <summary>
        /// Creates an opportunity when CheckUpdate is false, or updates OpportunityID when it is
        /// true. The returned text is the scraped id, "error", "DUPLICATE_VALUE:" plus an id, or
        /// empty (on the update path, or when no id was found).
        /// </summary>
        public string SaleforceOpportunityInsert(List<OpportunityObject> kl, long SDID, string PSID,string USID,bool CheckUpdate,string OpportunityID)
        {

            string SFOppoID = "";
            string Str = "";
            OppObject obj = new OppObject();
            obj.records = kl;
            string json = JsonConvert.SerializeObject(obj);
            try
            {
                var Url = ConfigurationManager.AppSettings["LorrinexLeap_Lead"].ToString() + "/InsertOpportunity";
                var request = WebRequest.Create(Url) as HttpWebRequest;
                if (request != null && CheckUpdate == false)
                {
                    request.Method = "POST";
                    request.ContentType = "application/json";
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(json);
                    request.ContentLength = bytes.Length;
                    Stream os = request.GetRequestStream();
                    os.Write(bytes, 0, bytes.Length);
                    os.Close();
                    using (var response = request.GetResponse() as HttpWebResponse)

                    {
                        // Only 200, 201 and 202 replies are read. For any other status that
                        // reaches here, Str stays empty and the log below records an empty reply.
                        if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created || response.StatusCode == System.Net.HttpStatusCode.Accepted)
                        {
                            using (var reader = new StreamReader(response.GetResponseStream()))
                            {
                                var data = reader.ReadToEnd().ToString();
                                Str = data;

                                // After the outer brackets are stripped, the body is parsed as
                                // JSON and re-serialized by ToString, which gives indented text
                                // with one property per line. That is why the hasErrors test below
                                // removes spaces before matching.
                                var lstModel = JsonConvert.DeserializeObject(data.Replace("[{", "").Replace("}]", ""));
                                var Resp = lstModel.ToString();
                                string[] st = Resp.Split(',');
                                string SFOppoMasterId = "";
                                string SFAccountId = "";
                                for (int index = 0; index < st.Length; index++)
                                {
                                    var item = st[index];
                                    // Each fragment's value is the text after its first colon,
                                    // with backslashes, quotes and dots removed. The success value
                                    // is only read from the second fragment.
                                    if (item.Contains("success") && index == 1)
                                    {
                                        SFAccountId = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Replace(".", "").Trim();
                                    }
                                    else if (item.Contains("sfdc_account_id"))
                                    {
                                        SFOppoMasterId = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Replace(".", "").Trim();
                                    }
                                    else if (item.Contains("id"))
                                    {
                                        // Any other fragment whose text contains "id" overwrites
                                        // SFOppoID, so the last such fragment in the reply wins.
                                        // Braces are also stripped, because nested objects leave
                                        // them on the fragment.
                                        SFOppoID = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim();

                                    }
                                }
                                // Checks the whole reply, lower-cased and without spaces, for
                                // "haserrors":true. When it is found, the scraped id is replaced
                                // by either a duplicate marker or "error".
                                if (Resp.ToLower().Replace(" ", "").Contains("haserrors\":true"))
                                {
                                    // A DUPLICATE_VALUE error does not end the call. Instead an id
                                    // is pulled from the raw body and an update is sent for it.
                                    if (SFOppoID.ToUpper().Contains("DUPLICATE_VALUE"))
                                    {
                                        // The id comes from the raw body, not the re-indented
                                        // text. It is the segment after the eighth colon, cut at
                                        // the next comma and cleaned of backslashes, quotes,
                                        // braces and dots. A body with fewer colons throws
                                        // IndexOutOfRangeException, which the catch below handles.
                                        var DatafromID = Str.Split(':')[8].ToString();
                                        var DatafromReady = DatafromID.Split(',')[0].ToString();
                                        SFOppoID = "DUPLICATE_VALUE:" +DatafromReady.Replace(@"\", string.Empty).Replace(@"""", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim();

                                        // Split(':')[1] recovers the id just appended after the
                                        // prefix. The return value keeps the "DUPLICATE_VALUE:"
                                        // prefix, so Saleforceapicall does not store it in the
                                        // mapping.
                                        var existingOpportunityId = SFOppoID.Split(':')[1].ToString();
                                        UpdateOpportunity LstForsaleforceupdate = new UpdateOpportunity();

                                        // The update reuses the first record's follow-up date,
                                        // school, class, lead source, creator, source and WhatsApp
                                        // flag, and passes empty strings for the campaign and the
                                        // two status arguments.
                                        LstForsaleforceupdate = UpdateOpportunityObjectModel(kl[0].AESL_Next_Follow_up_date__c, existingOpportunityId, kl[0].AESL_School_Name__c, kl[0].AESL_Class_LKP__c, "", kl[0].LeadSource, "", "", kl[0].AESL_PS_Created_By__c, kl[0].AESL_Source__c, kl[0].AESL_WhatsApp_Opt_In__c);
                                        List<UpdateOpportunity> UpdateOpportunity = new List<UpdateOpportunity>();
                                        UpdateOpportunity.Add(LstForsaleforceupdate);

                                        var updateFlag = SaleforceOpportunityUpdate(UpdateOpportunity, Convert.ToInt64(SDID));
                                    }
                                    else
                                    {
                                        // Any other error yields "error", which Saleforceapicall
                                        // refuses to store.
                                        SFOppoID = "error";
                                    }
                                }

                            }
                        }
                        _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), Str, "Website");
                    }
                }
                // On the update path nothing is posted to the create endpoint. The update goes
                // through SaleforceOpportunityUpdate, and SFOppoID stays empty, so this method
                // returns an empty string.
                if(request != null && CheckUpdate == true)
                {
                    var id = OpportunityID;
                    UpdateOpportunity LstForsaleforceupdate = new UpdateOpportunity();
                    LstForsaleforceupdate = UpdateOpportunityObjectModel(kl[0].AESL_Next_Follow_up_date__c, id, kl[0].AESL_School_Name__c, kl[0].AESL_Class_LKP__c, "", kl[0].LeadSource, "", "", kl[0].AESL_PS_Created_By__c, kl[0].AESL_Source__c, kl[0].AESL_WhatsApp_Opt_In__c);
                    List<UpdateOpportunity> UpdateOpportunity = new List<UpdateOpportunity>();
                    UpdateOpportunity.Add(LstForsaleforceupdate);

                    var updateFlag = SaleforceOpportunityUpdate(UpdateOpportunity, Convert.ToInt64(SDID));
                }
            }
            catch (Exception e)
            {
                // Exceptions, including the WebException that GetResponse raises for error
                // statuses, are logged with the request JSON and then written to ExLog. Any id
                // scraped before the exception is still returned.
                _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), e.ToString(),"Website");
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, e, "");
            }
            return SFOppoID;
        }
        /// <summary>
        /// Wraps one remark in a list for SaleforceapicallForRemarks. It is stamped with "Website"
        /// and the current local time as yyyy-MM-dd HH:mm:ss, and SFID takes whichever id the
        /// caller chose.
        /// </summary>
        public List<RemarksSF> SFDCREmarkInsert(string SDID, string Remarks, string OpportunityId)
        {
           
                RemarksSF obj = new RemarksSF();
                obj.Createdby = "Website";
                obj.CreatedDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // SDID arrives as text and is narrowed to int. Non-numeric text throws
                // FormatException, and values above 2147483647 throw OverflowException.
                obj.SDID = Convert.ToInt32(SDID);
                obj.Remark = Remarks;
                obj.SFID = OpportunityId;
                

                 List<RemarksSF> LstForsalesforce = new List<RemarksSF>();
                LstForsalesforce.Add(obj);
            return LstForsalesforce;
        }
        /// <summary>
        /// Posts the remarks to /InsertRemarksByLMS. It returns "" on success, or "error" when the
        /// reply reports failure, the status is Unauthorized, or any exception occurs.
        /// </summary>
        public string SaleforceapicallForRemarks(List<RemarksSF> kl, long SDID, string CreatedBy)
        {
            string Managed_SFOppoID = "";
            string Resp = "";
            InsertRemraks Records = new InsertRemraks();
            Records.records = kl;
            string json = JsonConvert.SerializeObject(Records);
            try
            {

                var Url = ConfigurationManager.AppSettings["LorrinexLeap_Lead"].ToString() + "/InsertRemarksByLMS";
                var request = WebRequest.Create(Url) as HttpWebRequest;
                if (request != null)
                {
                    request.Method = "POST";
                    request.ContentType = "application/json";
                    // The body is encoded as UTF-8.
                    var data2 = Encoding.UTF8.GetBytes(json);
                    request.ContentLength = data2.Length;
                    var stream2 = request.GetRequestStream();
                    stream2.Write(data2, 0, data2.Length);
                    stream2.Close();
                    using (var response = request.GetResponse() as HttpWebResponse)

                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created || response.StatusCode == System.Net.HttpStatusCode.Accepted)
                        {
                            using (var reader = new StreamReader(response.GetResponseStream()))
                            {
                                var data = reader.ReadToEnd().ToString();

                                Resp = data;
                                    var lstModel = JsonConvert.DeserializeObject(data.Replace("[{", "").Replace("}]", ""));
                                    var Responses = lstModel.ToString();
                                    // Failure is detected by the text message":"failed in the
                                    // lower-cased reply. A 2xx reply without that text counts as
                                    // success.
                                    if (Responses.ToLower().Contains("message\":\"failed"))
                                    {
                                    Managed_SFOppoID = "error";
                                    }
                            }
                        }
                        else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            Managed_SFOppoID = "error";
                        }
                        // The log is written for every status that reaches this point, with an
                        // empty reply when the body was not read.
                        _dr.SaleForceRemarksLog(SDID, json.ToString(), Resp,CreatedBy);
                    }
                }
            }
            catch (Exception ex)
            {
                _dr.SaleForceRemarksLog(SDID, json.ToString(), ex.ToString(),CreatedBy);
                // An exception is logged with the request JSON and sent to ExLog, and the method
                // then reports "error".
                Managed_SFOppoID = "error";
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return Managed_SFOppoID;
        }
        /// <summary>
        /// Builds the update record for an existing opportunity. The id passed as
        /// SalesfoceOpportunity goes into AccountId. StageName "Engaged" and Subdisposition
        /// "Follow-up" are fixed, SourceId goes to CampaignId and InquiryType goes to LeadSource.
        /// </summary>
        public UpdateOpportunity UpdateOpportunityObjectModel(string followUpDate, string SalesfoceOpportunity, string Schoolname, string SaleForceClassStudying, string SourceId, string InquiryType, string InquiryStatus, string Responsetype,string Createdby,string Source="",string WhatsAppFlag = "")
        {
            attributesObject Propertyattribute = new attributesObject();
            Propertyattribute.referenceId = "ref1";
            Propertyattribute.type = "Opportunity";
            UpdateOpportunity opportunity = new UpdateOpportunity();
            opportunity.attributes = Propertyattribute;
            opportunity.AccountId = SalesfoceOpportunity;
            opportunity.AESL_Subdisposition__c = "Follow-up";
            // Uses the same date rule as CreateOpportunityObjectModel: an empty or null date
            // becomes today, and anything else is parsed and reformatted.
            if (followUpDate == "" || followUpDate == null)
            {
                opportunity.AESL_Next_Follow_up_date__c = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                opportunity.AESL_Next_Follow_up_date__c = Convert.ToDateTime(followUpDate).ToString("yyyy-MM-dd");
            }

            opportunity.AccountId = SalesfoceOpportunity;
            // The modified date is the current local time as text, passed through
            // ConvertTimetoTimeZone.
            opportunity.AESL_PS_Modified_Date__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            opportunity.AESL_PS_Modified_By__c = Createdby;
            opportunity.AESL_School_Name__c = Schoolname;
            opportunity.AESL_Class_LKP__c = SaleForceClassStudying;
            opportunity.CampaignId = SourceId;
            opportunity.LeadSource = InquiryType;
            opportunity.Loss_Reason__c = null;
            opportunity.StageName = "Engaged";
            opportunity.AESL_Source__c = Source;
            opportunity.AESL_WhatsApp_Opt_In__c = WhatsAppFlag;
            return opportunity;
        }

        /// <summary>
        /// Posts update records to /UpdateOpportunity. It returns the last id-bearing fragment of
        /// the reply, or "error" when hasErrors is true, on Unauthorized, or on an exception. It
        /// returns "" when nothing matched.
        /// </summary>
        public string SaleforceOpportunityUpdate(List<UpdateOpportunity> kl, long SDID)
        {
            string SFOppoID = "";
            string Str = "";
            UpdateOpp obj = new UpdateOpp();
            obj.records = kl;
            string json = JsonConvert.SerializeObject(obj);
            try
            {
                var Url = ConfigurationSettings.AppSettings["LorrinexLeap_Lead"].ToString() + "/UpdateOpportunity";
                var request = WebRequest.Create(Url) as HttpWebRequest;
                if (request != null)
                {
                    request.Method = "POST";
                    request.ContentType = "application/json";
                    // UTF-8 encoding here too.
                    var data = Encoding.UTF8.GetBytes(json);
                    request.ContentLength = data.Length;
                    var stream = request.GetRequestStream();
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                    using (var response = request.GetResponse() as HttpWebResponse)

                    {
                        if (response.StatusCode == System.Net.HttpStatusCode.OK || response.StatusCode == System.Net.HttpStatusCode.Created || response.StatusCode == System.Net.HttpStatusCode.Accepted)
                        {
                            using (var reader = new StreamReader(response.GetResponseStream()))
                            {
                                var data1 = reader.ReadToEnd().ToString();
                                Str = data1;
                                // Scrapes the reply the same way as the create call, except that
                                // dots are kept in the values.
                                var lstModel = JsonConvert.DeserializeObject(data1.Replace("[{", "").Replace("}]", ""));
                                var Resp = lstModel.ToString();
                                string[] st = Resp.Split(',');
                                string SFOppoMasterId = "";
                                string SFAccountId = "";
                                for (int index = 0; index < st.Length; index++)
                                {
                                    var item = st[index];
                                    if (item.Contains("success") && index == 1)
                                    {
                                        SFAccountId = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                                    }
                                    else if (item.Contains("sfdc_account_id"))
                                    {
                                        SFOppoMasterId = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Trim();
                                    }
                                    else if (item.Contains("id"))
                                    {
                                        SFOppoID = item.Split(':')[1].ToString().Replace(@"\", string.Empty).Replace(@"""", "").Replace("}", "").Replace("{", "").Trim();

                                    }

                                }
                                if (Resp.ToLower().Replace(" ", "").Contains("haserrors\":true"))
                                {
                                    SFOppoID = "error";
                                }
                            }
                        }
                        else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            SFOppoID = "error";
                        }
                        // The creator column of the log is the first record's
                        // AESL_PS_Modified_By__c, which UpdateOpportunityObjectModel copies from
                        // its Createdby argument.
                        _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), Str, kl[0].AESL_PS_Modified_By__c);
                    }

                }
            }
            catch (Exception e)
            {
                // The exception text is logged together with whatever body had been read. The
                // method then returns "error".
                _dr.InsertSaleForceOpportunityLog(SDID, e.ToString(), Str, kl[0].AESL_PS_Modified_By__c);
                SFOppoID = "error";
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, e, "");
            }
            return SFOppoID;

        }

        /// <summary>
        /// Token-checked entry point that takes the transaction as JSON text. An unknown token
        /// yields the -1 status text from HttpCodeResponse without reading Data.
        /// </summary>
        public string SaveStudentTransactionWebsiteUTM(string AccessToken, string Data)
        {

            // The access check is made with the token and an empty string in the IP position.
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string retdata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return retdata;
            }
            else
            {
                // Deserialization sits outside the try block, so malformed JSON throws to the
                // caller rather than being logged here.
                ViewModel.PririroViewModels.SaveStudentTransactionWebsiteUTM KSTWU = JsonConvert.DeserializeObject<ViewModel.PririroViewModels.SaveStudentTransactionWebsiteUTM>(Data);
                try
                {

                    string strVal = "";
                    // Every field, including the callback flag and the callback link, is passed
                    // straight to the repository, and its result text is returned unchanged. An
                    // exception returns only its message.
                    strVal = _kltdr.ExecuteSaveStudentTransactionWebsiteUTM(KSTWU.FirstName, KSTWU.LastName, KSTWU.Mobile, KSTWU.Email,
                    KSTWU.City, KSTWU.State, KSTWU.Source, KSTWU.StrmCsrsMasterId, KSTWU.CentreID, KSTWU.InquiryStatus, KSTWU.Remarks,
                    KSTWU.VoucherID, KSTWU.TransactionAmount, KSTWU.CenterCode, KSTWU.UserID, KSTWU.PaymentSource, KSTWU.CourseName, KSTWU.UtmSource, KSTWU.USId, KSTWU.SDId,
                    KSTWU.UtmId, KSTWU.UtmCampaign, KSTWU.UtmMedium, KSTWU.Gclid, KSTWU.UtmOther1, KSTWU.UtmOther2, KSTWU.UtmOther3, KSTWU.ErpCourse,
                    KSTWU.TermId, KSTWU.LeadPriority, KSTWU.LeadType, KSTWU.Installmentdetail, KSTWU.ItemType, KSTWU.Cashierofficer, KSTWU.strClass, KSTWU.CourseId, KSTWU.ResponseInCallBackURL,KSTWU.Campaign,KSTWU.ResponseByCallBackURlLink).ToString();
                    return strVal;
                }
                catch (Exception ex)
                {   
                    ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                    return ex.Message.ToString();
                }
            }
        }

        /// <summary>
        /// Overload that takes the fields directly. With ResponseInCallBackURL true, the save runs
        /// on a new thread and this method returns "" at once, without collecting the thread's
        /// result. Otherwise the save runs inline and its result is returned.
        /// </summary>
        public string SaveStudentTransactionWebsiteUTM(string FirstName, string LastName, string Mobile, string Email,
            string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks,
            string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName,
            string UtmSource, string USId = "", string SDId = "", string UtmId = "", string UtmCampaign = "", string UtmMedium = "",
            string Gclid = "", string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string ErpCourse = "",
            string TermId = "", string LeadPriority = "", string LeadType = "", string Installmentdetail = "", string ItemType = "",
            string Cashierofficer = "", string strClass = "", string CourseId = "", bool ResponseInCallBackURL = false,
            string Campaign="",string ResponseByCallBackURlLink = "")
        {
            string Str = "";

            if (ResponseInCallBackURL)
            {
                // The delegate captures the parameters as a closure. It omits the final argument,
                // so SaveStudentTransactionWebsiteUTM_Main's default for that parameter applies,
                // whereas the inline call passes "" explicitly.
                Thread th = new Thread(delegate ()
                {
                    SaveStudentTransactionWebsiteUTM_Main(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks,
 VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, USId, SDId, UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, ErpCourse,
 TermId, LeadPriority, LeadType, Installmentdetail, ItemType, Cashierofficer, strClass, CourseId, ResponseInCallBackURL,Campaign);
                });
                // Start does not wait for the thread. A new Thread is a foreground thread by
                // default, so the process keeps running until the save finishes.
                th.Start();
            }
            else
            {

                Str = SaveStudentTransactionWebsiteUTM_Main(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks,
 VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, USId, SDId, UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, ErpCourse,
 TermId, LeadPriority, LeadType, Installmentdetail, ItemType, Cashierofficer, strClass, CourseId, ResponseInCallBackURL,Campaign, "");
            }
            return Str;
        }
    }
}
