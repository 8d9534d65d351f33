/*
 * Receives student and close-won opportunity data as JSON and either saves it through the data
 * layer or forwards it to a Salesforce Apex REST endpoint. The save path checks a caller token,
 * flattens nested opportunity, quote, quote line and scholarship lists, parses their string
 * fields, converts them to DataTables, then per account picks one of two data-layer saves, reads
 * the '@'-separated reply into a result entry and may push the record on through the create or
 * update helpers. The forward path reuses a stored bearer token and logs in again when it is empty
 * or rejected. Three private helpers keep 60-second keys in the process-wide default memory cache.
 */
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
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// Used to insert Student Data in Portal Database.
        /// </summary>
        /// <param name="data">Take JSON Stream</param>
        /// <returns></returns>
        public string SaveStudentCloseWonByPassLMS(Stream data)
        {
            bool scale = true;
            SalesForceDR sFDR = new SalesForceDR();
            string responseobj = string.Empty;
            string accessToken = string.Empty;
            string ip = string.Empty;
            //get jsonbytes with not more 1 MB otherwise Ignore and skip.
            App_Code.ApiUtil.ApiComUtil ApiComUtil = new App_Code.ApiUtil.ApiComUtil();
            // The length check ends the call with an empty string before any parsing, logging or
            // token check. For example, 1,000,001 bytes return "" while exactly 1,000,000 bytes go
            // on.
            byte[] jsonbytes = ApiComUtil.get1MbBytes(data);
            if (jsonbytes.Length > 1000000)
            {
                scale = false;
                return string.Empty;
                //Request for json size restricted.
            }
            // Decoding, deserializing, logging and reading the token all happen before the try
            // block. An exception here reaches the caller instead of becoming the empty string
            // returned by the catch at the end.
            string json = Encoding.UTF8.GetString(jsonbytes);
            JavaScriptSerializer js = new JavaScriptSerializer();
            LMSLeadWonwithAccesstoken _eventJson = JsonConvert.DeserializeObject<LMSLeadWonwithAccesstoken>(json);


            // The raw JSON is logged under this method's name before the token is checked, so
            // rejected requests are logged too.
            _dR.Insert_CheckByPassLMSAPICall_Log("SaveStudentCloseWonByPassLMS", json);


            accessToken = _eventJson.AccessToken;

            List<LMSAccountObject> _eventJsondata = new List<LMSAccountObject>();
            List<LMSOpprtunity> lmsOpprtunity = new List<LMSOpprtunity>();
            List<LMSQuote> lMSQuote = new List<LMSQuote>();
            List<QuoteLine> quoteLine = new List<QuoteLine>();
            List<Scholarship> scholarship = new List<Scholarship>();
            try
            {
                // The token is checked with an empty IP argument. On failure the caller gets
                // whatever GetStatusbyComStatus builds for status -1, and nothing else runs.
                if (!sFDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
                {
                    responseobj = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    return responseobj;
                    //Request is Unauthorised
                }
                // A missing Data list makes the Count test throw inside the try, so such a request
                // returns an empty string.
                _eventJsondata = _eventJson.Data;
                #region get records of JSON Data in different Lists
                // Walks account, then opportunity, quote, quote line and scholarship, appending
                // each level to the method-wide lists. Later lookups can then search across every
                // account at once. For example, one account with two opportunities, each with one
                // quote of three lines, yields 2 opportunities, 2 quotes and 6 quote lines.
                if (_eventJsondata.Count > 0)
                {
                    foreach (var dt in _eventJsondata)
                    {
                        List<LMSAccountObject> _eventJsonItem = new List<LMSAccountObject>();
                        // These per-account temporaries start empty, so AddRange on a level that
                        // has no children adds nothing.
                        List<LMSOpprtunity> EVTELIOOpportunity = new List<LMSOpprtunity>();
                        List<LMSQuote> EVTELIOQuote = new List<LMSQuote>();
                        List<QuoteLine> EVTELIOQuoteLine = new List<QuoteLine>();
                        List<Scholarship> EVTELIOScholarship = new List<Scholarship>();

                        //get all EVTELIOOpportunity from json
                        if (dt.LMSOpprtunity.Count > 0)
                        {
                            EVTELIOOpportunity = dt.LMSOpprtunity;
                            foreach (var EVTELIOOppo in EVTELIOOpportunity)
                            {
                                //get all EVTELIOQuote from json
                                if (EVTELIOOppo.EVTELIO_Quote.Count > 0)
                                {
                                    EVTELIOQuote = EVTELIOOppo.EVTELIO_Quote;
                                    foreach (var Quote in EVTELIOQuote)
                                    {
                                        //get all EVTELIOQuoteLine from json
                                        if (Quote.EVTELIO_QuoteLine.Count > 0)
                                        {
                                            EVTELIOQuoteLine = Quote.EVTELIO_QuoteLine;
                                            foreach (var QuoteLne in EVTELIOQuoteLine)
                                            {
                                                //get all EVTELIOScholarship from json
                                                if (QuoteLne.EVTELIO_Scholarship.Count > 0)
                                                {
                                                    EVTELIOScholarship = QuoteLne.EVTELIO_Scholarship;
                                                }
                                                scholarship.AddRange(EVTELIOScholarship);
                                                // Resetting after each quote line means a following
                                                // line with no scholarships adds an empty list
                                                // rather than the previous line's scholarships
                                                // again.
                                                EVTELIOScholarship = new List<Scholarship>();
                                            }
                                            quoteLine.AddRange(EVTELIOQuoteLine);
                                            // Clearing is safe here because the variable is only
                                            // read by the AddRange inside the same Count guard,
                                            // after it has been reassigned.
                                            EVTELIOQuoteLine = null;
                                        }
                                    }
                                }
                                lMSQuote.AddRange(EVTELIOQuote);
                                // This AddRange sits outside the quote Count guard, so the reset
                                // is what keeps an opportunity without quotes from re-adding the
                                // previous opportunity's quotes.
                                EVTELIOQuote = new List<LMSQuote>();
                            }
                        }
                        lmsOpprtunity.AddRange(EVTELIOOpportunity);
                        EVTELIOOpportunity = null;
                    }
                }
                #region Make datatable withh all Data
                DataTable EVTELIOOpportunityDT = new DataTable();
                DataTable EVTELIOQuoteDT = new DataTable();
                DataTable QuoteLineDT = new DataTable();
                DataTable ScholarshipDT = new DataTable();
                // Each string field is copied into a typed companion. An empty string becomes a
                // null date or 0. A null string fails the "" test and goes to Convert, which
                // yields 0 or DateTime.MinValue. Other text that does not parse under the current
                // culture throws, and the outer catch then returns an empty string for the whole
                // request.
                foreach (var abc in lmsOpprtunity)
                {
                    DateTime? dnl = null;
                    abc.EVTELIO_FollowUpdate_dt = (abc.EVTELIO_FollowUpdate == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_FollowUpdate);
                    abc.EVTELIO_Installment_Number_int = (abc.EVTELIO_Installment_Number == "") ? 0 : (Convert.ToInt32(abc.EVTELIO_Installment_Number));
                    abc.EVTELIO_Instalment_Tenure_int = (abc.EVTELIO_Instalment_Tenure == "") ? 0 : (Convert.ToInt32(abc.EVTELIO_Instalment_Tenure));
                    abc.Installments_completed_int = (abc.Installments_completed == "") ? 0 : (Convert.ToInt32(abc.Installments_completed));
                    abc.EVTELIO_Installment_Number_int = (abc.EVTELIO_Installment_Number == "") ? 0 : (Convert.ToInt32(abc.EVTELIO_Installment_Number));
                    // SDID is parsed as a 64-bit value, so ids beyond the Int32 range still
                    // convert.
                    abc.EVTELIO_SDID_int = (abc.EVTELIO_SDID == "") ? 0 : (Convert.ToInt64(abc.EVTELIO_SDID));
                    abc.CloseDate_dt = (abc.CloseDate == "") ? dnl : Convert.ToDateTime(abc.CloseDate);
                    abc.EVTELIO_PS_Created_Date_dt = (abc.EVTELIO_PS_Created_Date == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_PS_Created_Date);
                    abc.EVTELIO_PS_Modified_Date_dt = (abc.EVTELIO_PS_Modified_Date == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_PS_Modified_Date);
                }
                foreach (var abc in lMSQuote)
                {
                    DateTime? dnl = null;
                    abc.EVTELIO_Installment_Number_int = (abc.EVTELIO_Installment_Number == "") ? 0 : (Convert.ToInt32(abc.EVTELIO_Installment_Number));
                    abc.EVTELIO_Instalment_Tenure_int = (abc.EVTELIO_Instalment_Tenure == "") ? 0 : (Convert.ToInt32(abc.EVTELIO_Instalment_Tenure));
                    abc.Installments_completed_int = (abc.Installments_completed == "") ? 0 : (Convert.ToInt32(abc.Installments_completed));
                    abc.EVTELIO_SDID_int = (abc.EVTELIO_SDID == "") ? 0 : (Convert.ToInt64(abc.EVTELIO_SDID));
                    abc.Total_Installments_int = (abc.Total_Installments == "") ? 0 : (Convert.ToInt32(abc.Total_Installments));
                    abc.EVTELIO_PS_Created_Date_dt = (abc.EVTELIO_PS_Created_Date == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_PS_Created_Date);
                    abc.EVTELIO_PS_Modified_Date_dt = (abc.EVTELIO_PS_Modified_Date == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_PS_Modified_Date);
                }
                foreach (var abc in quoteLine)
                {
                    DateTime? dnl = null;
                    // A discount of "12.5" becomes 12.5m; "" becomes 0.
                    abc.Discount_dc = (abc.Discount == "") ? 0 : (Convert.ToDecimal(abc.Discount));
                    abc.ServiceDate_dt = (abc.ServiceDate == "") ? dnl : Convert.ToDateTime(abc.ServiceDate);
                    abc.LineNumber_int = (abc.LineNumber == "") ? 0 : (Convert.ToInt64(abc.LineNumber));
                    // Quantity goes through decimal first so fractional text is accepted.
                    // Convert.ToInt32(decimal) rounds half to even: "2.0" gives 2, "2.5" gives 2
                    // and "3.5" gives 4.
                    abc.Quantity_int = (abc.Quantity == "") ? 0 : (Convert.ToInt32(Convert.ToDecimal(abc.Quantity)));
                }
                foreach (var abc in scholarship)
                {
                    DateTime? dnl = null;
                    abc.EVTELIO_Effective_Date_dt = (abc.EVTELIO_Effective_Date == "") ? dnl : Convert.ToDateTime(abc.EVTELIO_Effective_Date);
                }

                #endregion
                #endregion

                List<LMSAccountObject> lmsAccountObj = new List<LMSAccountObject>();
                // This is the same list object as the deserialized Data, not a copy; the loop
                // below reads the original account objects.
                lmsAccountObj = _eventJsondata;
                List<LMSLeadObjectRespone> _eventJsonResponse = new List<LMSLeadObjectRespone>();
                #region convert list to datatable
                // Conversion runs after the parsing loops, because those loops change the list
                // items in place before they are handed over here.
                EVTELIOOpportunityDT = ToDataTable<LMSOpprtunity>(lmsOpprtunity);
                EVTELIOQuoteDT = ToDataTable<LMSQuote>(lMSQuote);
                QuoteLineDT = ToDataTable<QuoteLine>(quoteLine);
                ScholarshipDT = ToDataTable<Scholarship>(scholarship);
                #endregion

                // Declared outside the loop, so after the loop it holds the last account's lead
                // id, which is used when the response is logged. It stays "" when there are no
                // accounts.
                string recruitmentId = "";
                // Each account produces exactly one response entry, in input order, whether its
                // save succeeds or not.
                for (int i = 0; i < lmsAccountObj.Count; i++)
                {
                    string quoteId = "";
                    string quoteLineItem = "";
                    string courseCode = "";
                    string term = "";
                    string center = "";
                    string SDID = "";
                    bool CreatePSID = false;
                    bool CreateApplicationNo = false;
                    string EVTELIO_Acad_Prgm = "";
                    string EVTELIO_Institution = "";
                    string erpMsg = "";
                    string ApplicationNo = "";
                    string EVTELIO_Subdisposition = "";
                    recruitmentId = lmsAccountObj[i].SFLeadId;
                    string SaleBranch = "";
                    string BatchDate = "";
                    string BatchStartTime = "";
                    string BatchEndTime = "";
                    // Opportunity and quote rows are found by a substring LIKE match on the
                    // account's opportunity id, and only the first matching row is read below.
                    DataRow[] oppRow = EVTELIOOpportunityDT.Select(" SFDC_Opportunity_Id LIKE '%" + lmsAccountObj[i].SFOpportunityId + "%'");
                    DataRow[] quoteRow = EVTELIOQuoteDT.Select(" Opportunity LIKE '%" + lmsAccountObj[i].SFOpportunityId + "%'");
                    // With no matching opportunity row, every local keeps its "" or false default,
                    // so the save path below is taken instead of the create path.
                    if (oppRow.Count() > 0)
                    {
                        // Locals are not filled from same-named columns. center comes from
                        // StageName, courseCode from EVTELIO_FollowUpdate, term from ClassCrsCode
                        // and EVTELIO_Institution from Acad_Plan. courseCode and term are what the
                        // save call and the class lookup receive.
                        center = oppRow[0]["StageName"].ToString();
                        courseCode = oppRow[0]["EVTELIO_FollowUpdate"].ToString();
                        term = oppRow[0]["ClassCrsCode"].ToString();
                        SDID = oppRow[0]["EVTELIO_SDID"].ToString();
                        EVTELIO_Acad_Prgm = oppRow[0]["Acad_Prgm"].ToString();
                        EVTELIO_Institution = oppRow[0]["Acad_Plan"].ToString();
                        // The direct cast needs a non-null boolean cell. Anything else throws
                        // InvalidCastException, and the outer catch returns an empty string for
                        // the whole request.
                        CreatePSID = (Boolean)oppRow[0]["CreatePSID"];
                        CreateApplicationNo = (Boolean)oppRow[0]["CreateApplicationNo"];
                        ApplicationNo = oppRow[0]["ApplicationNo"].ToString();
                        EVTELIO_Subdisposition = oppRow[0]["EVTELIO_Subdisposition"].ToString();
                        SaleBranch = oppRow[0]["SaleBranch"].ToString();
                        BatchDate = oppRow[0]["BatchDate"].ToString();
                        BatchStartTime = oppRow[0]["BatchStartTime"].ToString();
                        BatchEndTime = oppRow[0]["BatchEndTime"].ToString();
                    }
                    // The ids chain from opportunity to first quote to first quote line to its
                    // scholarships, so a missing link leaves every later id empty.
                    if (quoteRow.Count() > 0)
                    {
                        quoteId = quoteRow[0]["SFDC_Quote_Id"].ToString();
                        quoteRow = null;
                    }
                    // An empty quote id yields an empty array instead of running LIKE '%%', which
                    // would match every quote line row.
                    quoteRow = quoteId == "" ? new DataRow[0] : QuoteLineDT.Select(" Quote LIKE '%" + quoteId + "%'");

                    if (quoteRow.Count() > 0)
                    {
                        quoteLineItem = quoteRow[0]["QuoteLineItem_SFDC_Id"].ToString();
                        quoteRow = null;
                    }
                    // The same guard stops an empty quote line id from selecting every scholarship
                    // row.
                    quoteRow = quoteLineItem == "" ? new DataRow[0] : ScholarshipDT.Select(" EVTELIO_Quote_Line_Item LIKE '%" + quoteLineItem + "%'");
                    List<ScholarshipQuote> scholarshipQuoteList = new List<ScholarshipQuote>();
                    if (quoteRow.Count() > 0)
                    {
                        // Every matching scholarship becomes one ScholarshipQuote tied to the
                        // single quote line item chosen above.
                        for (int j = 0; j < quoteRow.Count(); j++)
                        {
                            ScholarshipQuote scholarshipQuote = new ScholarshipQuote();
                            scholarshipQuote.QuoteLineItem_SFDC_Id = quoteLineItem;
                            scholarshipQuote.Scholarship_SFDC_Id = quoteRow[j]["Scholarship_SFDC_Id"].ToString();
                            scholarshipQuoteList.Add(scholarshipQuote);
                        }
                    }
                    SalesForceDR _tc = new SalesForceDR();
                    // Either flag from the opportunity row selects the create path; otherwise the
                    // save path runs. Both fill erpMsg through ref, and both return the string
                    // parsed below.
                    if (CreatePSID || CreateApplicationNo)
                    {
                        recruitmentId = lmsAccountObj[i].SFLeadId;
                        // This path passes the raw request JSON and SFAccountId, takes term and
                        // SaleBranch from the opportunity row, and takes batch fields from the
                        // account object.
                        responseobj = sFDR.CreatePSIDAppIdByPassLMS(lmsAccountObj[i].FirstName, lmsAccountObj[i].LastName, lmsAccountObj[i].DOB, lmsAccountObj[i].GFName, lmsAccountObj[i].Address
                       , lmsAccountObj[i].City, lmsAccountObj[i].State, lmsAccountObj[i].Email, lmsAccountObj[i].Mobile, lmsAccountObj[i].ClassStudying, lmsAccountObj[i].StreamID, lmsAccountObj[i].CourseCode
                       , lmsAccountObj[i].SFLeadId, lmsAccountObj[i].SFAccountId, lmsAccountObj[i].SFOpportunityId, EVTELIO_Acad_Prgm, EVTELIO_Institution, CreatePSID, CreateApplicationNo, json, lmsAccountObj[i].Term
                       , lmsAccountObj[i].Center, lmsAccountObj[i].Pincode, Convert.ToInt32(lmsAccountObj[i].StreamCrsMastrId), lmsAccountObj[i].CampusIDPara, lmsAccountObj[i].Source, lmsAccountObj[i].InquiryStatus
                       , lmsAccountObj[i].Remarks, lmsAccountObj[i].Phone, lmsAccountObj[i].InquiryType, lmsAccountObj[i].CourseHeadTypeID, lmsAccountObj[i].Gender, lmsAccountObj[i].GOccupation, lmsAccountObj[i].MotherName
                       , lmsAccountObj[i].Category, lmsAccountObj[i].ImageFilePath, lmsAccountObj[i].SchoolName, lmsAccountObj[i].LastPercentage, lmsAccountObj[i].LastGrade, lmsAccountObj[i].EduSession
                       , lmsAccountObj[i].UtmSource, lmsAccountObj[i].MKTPerson, lmsAccountObj[i].EVTELIO_Subdisposition, lmsAccountObj[i].ALMSCreatedBy, lmsAccountObj[i].CampaignId, lmsAccountObj[i].StudentMobile
                       , lmsAccountObj[i].FollowUpDate, term, SaleBranch, lmsAccountObj[i].BatchDate, lmsAccountObj[i].BatchStartTime, lmsAccountObj[i].BatchEndTime, ref erpMsg
                       , lmsAccountObj[i].SdIDPara, lmsAccountObj[i].USIDPara, "", "");
                    }
                    else
                    {
                        // This path passes SFDC_Account_Id, the quote and scholarship ids, and the
                        // batch fields read from the opportunity row, along with the request's
                        // PSID.
                        responseobj = _tc.SaveStudentDetailByStrmCrsMaster(lmsAccountObj[i].RECRUITMENT_CAT, lmsAccountObj[i].RECRUIT_SUB_CAT, lmsAccountObj[i].DESCRLONG, lmsAccountObj[i].RECRUITER_ID
                      , lmsAccountObj[i].FirstName, lmsAccountObj[i].LastName, lmsAccountObj[i].Mobile, lmsAccountObj[i].Email, lmsAccountObj[i].City, lmsAccountObj[i].State, lmsAccountObj[i].Source
                      , Convert.ToInt32(lmsAccountObj[i].StreamCrsMastrId), lmsAccountObj[i].CampusIDPara, lmsAccountObj[i].InquiryStatus, lmsAccountObj[i].Remarks, lmsAccountObj[i].DOB, lmsAccountObj[i].Phone
                      , lmsAccountObj[i].ClassStudying, lmsAccountObj[i].InquiryType, lmsAccountObj[i].StreamID, lmsAccountObj[i].CourseHeadTypeID, lmsAccountObj[i].Gender, lmsAccountObj[i].GFName
                      , lmsAccountObj[i].GOccupation, lmsAccountObj[i].MotherName, lmsAccountObj[i].Address, lmsAccountObj[i].Category, lmsAccountObj[i].ImageFilePath, lmsAccountObj[i].SchoolName
                      , lmsAccountObj[i].LastPercentage, lmsAccountObj[i].LastGrade, lmsAccountObj[i].EduSession, lmsAccountObj[i].UtmSource, lmsAccountObj[i].MKTPerson, lmsAccountObj[i].SFLeadId
                      , lmsAccountObj[i].SFDC_Account_Id, lmsAccountObj[i].SFOpportunityId, quoteId, quoteLineItem, scholarshipQuoteList, lmsAccountObj[i].ALMSCreatedBy, lmsAccountObj[i].CourseCode
                      , lmsAccountObj[i].Term, lmsAccountObj[i].CampaignId, SDID, courseCode, term, lmsAccountObj[i].Pincode, lmsAccountObj[i].StudentMobile, EVTELIO_Acad_Prgm, EVTELIO_Institution
                      , CreatePSID, CreateApplicationNo, ref erpMsg, EVTELIO_Subdisposition, SaleBranch, BatchDate, BatchStartTime, BatchEndTime, lmsAccountObj[i].USIDPara, lmsAccountObj[i].PSID, "", "");
                    }
                    #region Insert In Portal
                    LMSLeadObjectRespone lmsLeadObjectRespone = new LMSLeadObjectRespone();

                    string SDID1 = "";
                    string SDID2 = "";
                    // Only a reply containing '@' is treated as a record. Any other reply becomes
                    // the message of an entry with empty ids.
                    if (responseobj.Contains("@"))
                    {

                        string[] lmsLeadObject = responseobj.Split('@');
                        // A reply containing "Update" anywhere is read one position later.
                        // "Update@U1@S1@P1@A1" gives USID U1, SDID S1, PSID P1 and ApplicationNo
                        // A1, while "U1@S1@P1@A1" gives the same values from index 0. Too few
                        // parts throw, and the outer catch returns an empty string.
                        if (responseobj.Contains("Update"))
                        {
                            lmsLeadObjectRespone.USID = lmsLeadObject[1];
                            lmsLeadObjectRespone.SDID = lmsLeadObject[2];
                            lmsLeadObjectRespone.SFID = lmsAccountObj[i].SFOpportunityId;
                            lmsLeadObjectRespone.PSID = lmsLeadObject[3];
                            // An application number already on the opportunity row wins over the
                            // one in the reply.
                            if (ApplicationNo == "" || ApplicationNo == null)
                            {
                                lmsLeadObjectRespone.ApplicationNo = lmsLeadObject[4];
                            }
                            else
                            {
                                lmsLeadObjectRespone.ApplicationNo = ApplicationNo;
                            }
                            lmsLeadObjectRespone.message = "Inserted/Updated Successfully. " + erpMsg;
                        }
                        else
                        {
                            lmsLeadObjectRespone.USID = lmsLeadObject[0];
                            lmsLeadObjectRespone.SDID = lmsLeadObject[1];
                            lmsLeadObjectRespone.SFID = lmsAccountObj[i].SFOpportunityId;
                            lmsLeadObjectRespone.PSID = lmsLeadObject[2];
                            if (ApplicationNo == "" || ApplicationNo == null)
                            {
                                lmsLeadObjectRespone.ApplicationNo = lmsLeadObject[3];
                            }
                            else
                            {
                                lmsLeadObjectRespone.ApplicationNo = ApplicationNo;
                            }
                        }
                        lmsLeadObjectRespone.message = "Inserted/Updated Successfully. " + erpMsg;

                        // Errors from the cache write are swallowed so they never change this
                        // account's response entry.
                        if (lmsLeadObjectRespone.USID != "")
                        {
                            //if phone number changed on sfdc. then it will update at Student User Mapping Table. 
                            try
                            {
                                RedisInsert redissInsert = new RedisInsert();
                                redissInsert.RedissData(lmsLeadObjectRespone.USID, lmsAccountObj[i].Mobile, lmsAccountObj[i].Mobile, lmsAccountObj[i].FirstName, lmsAccountObj[i].LastName, lmsAccountObj[i].Center, lmsAccountObj[i].ALMSCreatedBy, "", lmsLeadObjectRespone.SDID);
                            }
                            catch (Exception ex)
                            {
                                //ignore;
                            }
                        }
                        else
                        {
                            // A reply with an empty USID is turned into an error entry: all
                            // returned ids are cleared, and only an existing application number is
                            // kept.
                            lmsLeadObjectRespone.SFID = lmsAccountObj[i].SFOpportunityId;
                            lmsLeadObjectRespone.USID = "";
                            lmsLeadObjectRespone.SDID = "";
                            lmsLeadObjectRespone.PSID = "";
                            if (ApplicationNo == "" || ApplicationNo == null)
                            {
                                lmsLeadObjectRespone.ApplicationNo = "";
                            }
                            else
                            {
                                lmsLeadObjectRespone.ApplicationNo = ApplicationNo;
                            }
                            lmsLeadObjectRespone.message = "Error " + erpMsg;
                        }
                    }
                    else
                    {
                        lmsLeadObjectRespone.SFID = lmsAccountObj[i].SFOpportunityId;
                        lmsLeadObjectRespone.USID = "";
                        lmsLeadObjectRespone.SDID = "";
                        lmsLeadObjectRespone.PSID = "";
                        if (ApplicationNo == "" || ApplicationNo == null)
                        {
                            lmsLeadObjectRespone.ApplicationNo = "";
                        }
                        else
                        {
                            lmsLeadObjectRespone.ApplicationNo = ApplicationNo;
                        }
                        // The reply text itself becomes the message, followed by erpMsg.
                        lmsLeadObjectRespone.message = responseobj + " " + erpMsg;
                    }
                    // The downstream push runs only when a PSID is known, either sent in the
                    // request or returned by the save.
                    if ((lmsAccountObj[i].PSID != "" && lmsAccountObj[i].PSID != null) || (lmsLeadObjectRespone.PSID != "" && lmsLeadObjectRespone.PSID != null))
                    {
                        string Scholarship_SFDC_Id = "";

                        if (scholarshipQuoteList.Count > 0)
                        {
                            Scholarship_SFDC_Id = scholarshipQuoteList[0].Scholarship_SFDC_Id;
                        }
                        string Crm_PsId = lmsAccountObj[i].PSID;

                        // A PSID sent in the request takes priority over the one returned by the
                        // save.
                        if (lmsAccountObj[i].PSID != "" && lmsAccountObj[i].PSID != null)
                        {
                            Crm_PsId = lmsAccountObj[i].PSID;
                        }
                        else
                        {
                            Crm_PsId = lmsLeadObjectRespone.PSID;
                        }

                        string UsgMobileid = SDID2.Trim();
                        string UsgMobileSDID = SDID1.Trim();
                        // The response entry's USID and SDID are used unless SDID2 holds text.
                        if (UsgMobileid != "" && UsgMobileid != null)
                        {
                            UsgMobileid = SDID2.Trim();
                            UsgMobileSDID = SDID1.Trim();
                        }
                        else
                        {
                            UsgMobileid = lmsLeadObjectRespone.USID;
                            UsgMobileSDID = lmsLeadObjectRespone.SDID;
                        }

                        // No existing record leads to the create push. An existing record leads to
                        // a second check, and only a false result there leads to the update push.
                        // When both checks find a record, nothing is sent.
                        bool CheckRecord = sFDR.CheckOpportuinity(lmsAccountObj[i].SFDC_Account_Id, UsgMobileid.Trim(), Crm_PsId);
                        if (!CheckRecord)
                        {
                            try
                            {
                                // Quote, quote line and scholarship lists are filtered by exact id
                                // equality here, unlike the LIKE lookups above, while the full
                                // opportunity list is passed unfiltered. Branch, course, term and
                                // class values are first mapped through the data layer.
                                string response = PeopleSoftWithSDFC(lmsAccountObj[i].ALMSCreatedBy, UsgMobileid.Trim(), Crm_PsId, lmsAccountObj[i].SFDC_Account_Id, lmsAccountObj[i].SFOpportunityId, sFDR.GetERPBranch(lmsAccountObj[i].CampusIDPara), sFDR.GetLMSCourseCode(lmsAccountObj[i].CourseCode), sFDR.GetLMSTerm(lmsAccountObj[i].Term), "", "Normal", quoteId, quoteLineItem, UsgMobileSDID, Scholarship_SFDC_Id, lmsOpprtunity, lMSQuote.Where(x => x.SFDC_Quote_Id == quoteId).ToList(), quoteLine.Where(x => x.QuoteLineItem_SFDC_Id == quoteLineItem).ToList(), scholarship.Where(x => x.EVTELIO_Quote_Line_Item == quoteLineItem).ToList(), sFDR.GetClassValuefromERP(term));
                                // An "error" reply or an exception only rewrites the message; the
                                // entry is still added below.
                                if (response == "error")
                                    lmsLeadObjectRespone.message = "Error " + erpMsg;
                            }
                            catch (Exception ex)
                            {
                                lmsLeadObjectRespone.message = "Error " + erpMsg;
                            }
                        }
                        else
                        {
                            bool CheckERPRecord;
                            CheckERPRecord = sFDR.CheckOpportuinityERP(lmsAccountObj[i].SFDC_Account_Id, lmsAccountObj[i].SFOpportunityId, UsgMobileid.Trim(), Crm_PsId);
                            if (!CheckERPRecord)
                            {
                                try
                                {
                                    // Takes the same arguments as the create push, so a change to
                                    // one call usually needs the same change in the other.
                                    string response = PeopleSoftWithSDFCUpdate(lmsAccountObj[i].ALMSCreatedBy, UsgMobileid.Trim(), Crm_PsId, lmsAccountObj[i].SFDC_Account_Id, lmsAccountObj[i].SFOpportunityId, sFDR.GetERPBranch(lmsAccountObj[i].CampusIDPara), sFDR.GetLMSCourseCode(lmsAccountObj[i].CourseCode), sFDR.GetLMSTerm(lmsAccountObj[i].Term), "", "Normal", quoteId, quoteLineItem, UsgMobileSDID, Scholarship_SFDC_Id, lmsOpprtunity, lMSQuote.Where(x => x.SFDC_Quote_Id == quoteId).ToList(), quoteLine.Where(x => x.QuoteLineItem_SFDC_Id == quoteLineItem).ToList(), scholarship.Where(x => x.EVTELIO_Quote_Line_Item == quoteLineItem).ToList(), sFDR.GetClassValuefromERP(term));
                                    if (response == "error")
                                        lmsLeadObjectRespone.message = "Error " + erpMsg;
                                }
                                catch (Exception ex)
                                {
                                    lmsLeadObjectRespone.message = "Error " + erpMsg;
                                }
                            }
                        }

                    }
                    _eventJsonResponse.Add(lmsLeadObjectRespone);
                    #endregion
                }
                SalesForceDR sFDR1 = new SalesForceDR();
                // All four tables are inserted in one call after every account has been handled.
                // If this throws, the method returns an empty string even though the per-account
                // saves have already run.
                sFDR1.InsertOpportunityData(EVTELIOOpportunityDT, EVTELIOQuoteDT, QuoteLineDT, ScholarshipDT);

                JavaScriptSerializer jsonString = new JavaScriptSerializer();
                string response1 = jsonString.Serialize(_eventJsonResponse).ToString();
                try
                {
                    // A failure while logging the response is ignored, so the serialized result is
                    // still returned.
                    _dR.ResponseByPassLMS(response1, recruitmentId);
                }
                catch (Exception ex)
                {
                    //ignore;
                }
                return response1.Replace(@"\", @"");

            }
            catch (Exception ex)
            {
                //ignore;
                return string.Empty;
            }
        }
        /// <summary>
        /// Used to send student details to SalesForce.
        /// </summary>
        /// <param name="data">Take JSON Stream</param>
        /// <returns></returns>
        public string InsertByPassLMSData(Stream data)
        {

            string response3 = "";
            string url = "";
            string method = "";
            string contentType = "";
            string Authorization = "";
            string requestbody = "";
            bool scale = true;
            SalesForceDR sFDR = new SalesForceDR();
            string accessToken = string.Empty;
            string responseobj = string.Empty;
            string ip = string.Empty;
            //get jsonbytes with not more 1 MB otherwise Ignore and skip.
            App_Code.ApiUtil.ApiComUtil ApiComUtil = new App_Code.ApiUtil.ApiComUtil();
            // The same 1,000,000-byte limit applies here, with an empty string returned before any
            // login or network call.
            byte[] jsonbytes = ApiComUtil.get1MbBytes(data);
            if (jsonbytes.Length > 1000000)
            {
                scale = false;
                return string.Empty;
                //Request for json size restricted.
            }
            string json = Encoding.UTF8.GetString(jsonbytes);
            SalesForceAuthentication salesForceAuthentication = new SalesForceAuthentication();
            LoginResponseObject loginResponse = new LoginResponseObject();
            // A missing "username" setting makes ToString throw before any Salesforce call.
            string username = ConfigurationManager.AppSettings["username"].ToString();
            loginResponse = sFDR.GetAuthorisedData(username);
            // A null or empty stored token triggers a login, after which the stored data is read
            // again.
            if (loginResponse.access_token == "" || loginResponse.access_token == null)
            {
                salesForceAuthentication.login();
                loginResponse = sFDR.GetAuthorisedData(username);
            }
            // The endpoint is built from the instance URL stored alongside the token, so it
            // changes if a login returns a different instance.
            url = loginResponse.instance_url + "/services/apexrest/UpdateStudentDetails/";
            method = "POST";
            contentType = "application/json";
            Authorization = "Bearer" + " " + loginResponse.access_token;

            // A null token also passes this test and is sent as "Bearer " followed by nothing.
            if (loginResponse.access_token != "")
            {
                requestbody = data.ToString();
                response3 = salesForceAuthentication.CallMethodByPassLMS(url, method, contentType, Authorization, json, SalesForceConfig.ResponseMapping.Get.UpdateStudentDetails);
                // A rejected token gets exactly one retry after a fresh login; a second
                // "Unauthorised" is returned as it stands.
                if (response3 == "Unauthorised")
                {
                    salesForceAuthentication.login();
                    loginResponse = sFDR.GetAuthorisedData(username);
                    Authorization = "Bearer" + " " + loginResponse.access_token;
                    response3 = salesForceAuthentication.CallMethodByPassLMS(url, method, contentType, Authorization, json, SalesForceConfig.ResponseMapping.Get.UpdateStudentDetails);
                }



            }
            else
            {
                // Reached only when the token is exactly the empty string. This branch logs in
                // again and sends requestbody with the Lead mapping. If the token is still empty,
                // nothing is sent and "" is returned.
                salesForceAuthentication.login();
                loginResponse = sFDR.GetAuthorisedData(username);
                Authorization = "Bearer" + " " + loginResponse.access_token;
                if (loginResponse.access_token != "")
                {
                    requestbody = data.ToString();
                    response3 = salesForceAuthentication.CallMethodByPassLMS(url, method, contentType, Authorization, requestbody, SalesForceConfig.ResponseMapping.Get.Lead);
                }
            }
            return response3;
        }

        /// <summary>
        /// Reports true while a string is stored under the key in the process-wide default cache. A
        /// value of another type under the same key reads as absent, because the as-cast yields
        /// null.
        /// </summary>
        private bool getPostAntheProcess(string ckey)
        {

            System.Runtime.Caching.ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;
            string fileContents = cache[ckey] as string;
            if (fileContents != null)
            {
                //exist
                return true;
            }
            //does not exist
            return false;
        }

        /// <summary>
        /// Stores the current local time as text under the key. Only its presence matters to the
        /// check above.
        /// </summary>
        private void setPostAntheProcess(string ckey)
        {
            System.Runtime.Caching.ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;
            System.Runtime.Caching.CacheItemPolicy policy = new System.Runtime.Caching.CacheItemPolicy();
            // The expiry is absolute, so reading the key does not extend it. Calling this again
            // resets the expiry to 60 seconds from that call.
            policy.AbsoluteExpiration = DateTimeOffset.UtcNow.AddSeconds(60);
            string abc = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
            cache.Set(ckey, abc, policy);
        }
        /// <summary>
        /// Lets a key be cleared before its 60 seconds run out. Any exception from the cache is
        /// swallowed, so removal never fails the caller.
        /// </summary>
        private void removePostAntheProcess(string ckey)
        {
            try
            {
                System.Runtime.Caching.ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;

                cache.Remove(ckey);
            }
            catch (Exception ex)
            {
            }
        }
    }

}
