/*
 * Handles three stream-based endpoints. Each one reads a JSON body of at most 1,000,000 bytes,
 * checks its access token through SalesForceDR and, on success, answers with a JSON array holding
 * one result per record. SaveStudent saves each lead through SaveStudentDetailByStrmCrsMaster and
 * parses the '@'-separated reply into ids. SaveStudentCloseWon does the same per account, but
 * first flattens the nested opportunities, quotes, quote lines and scholarships into DataTables
 * and matches them to the account with escaped LIKE filters. It then may call the
 * PeopleSoftWithSDFC methods and finally bulk-inserts the four tables. InsertCampaignBySF saves
 * campaigns one by one through insertCampaign, and both student methods push saved students to
 * RedisInsert, ignoring its errors.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        /// <summary>
        /// Escapes a value for use inside the quoted string literal of a DataTable.Select LIKE
        /// filter. The wildcards * and % and the brackets themselves are each wrapped in brackets
        /// so they match literally, and a single quote is doubled so it cannot end the literal.
        /// Null gives an empty string. Example: A*1'x] becomes A[*]1''x[]].
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            // Every input character emits at least one output character, so the input length is a
            // lower bound for the builder's capacity.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Saves a batch of leads and returns a JSON array of LMSLeadObjectRespone, one per lead in
        /// input order. A body over 1,000,000 bytes returns an empty string, and a rejected token
        /// returns the HttpCodeResponse status text for -1. Any exception inside the try returns
        /// HttpCodeResponse.Failed with the exception message, so results already built for earlier
        /// leads are not returned.
        /// </summary>
        public string SaveStudent(System.IO.Stream data)
        {
            bool totalsize = true;
            SalesForceDR dR = new SalesForceDR();
            String WMessage = String.Empty;
            String Accesstoken = String.Empty;
            long AccesstokenUserid = 0;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);

            // The size check runs before anything is decoded, parsed or logged, so an oversized
            // body leaves no trace and gets an empty string back.
            if (arrbyte.Length > 1000000)
            {
                totalsize = false;
                return String.Empty;
            }
            else
            {
                string imge = System.Text.Encoding.UTF8.GetString(arrbyte);
                JavaScriptSerializer jsond = new JavaScriptSerializer();
                // Parsing and logging sit outside the try, so a malformed body or a failing log
                // call throws to the caller instead of being turned into HttpCodeResponse.Failed.
                LMSleadwithAccesstoken LMSleadObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LMSleadwithAccesstoken>(imge);
                // The raw body is logged under the name SaveStudent before the token is checked,
                // so requests that are later rejected are logged too.
                _dR.Insert_CheckByPassLMSAPICall_Log("SaveStudent", imge);
                Accesstoken = LMSleadObject.AccessToken;
                try
                {
                    // The token is checked with an empty second argument. If it fails, the method
                    // returns before any lead is saved.
                    if (!dR.getStatusOfAccessTokenOrAccessIp(Accesstoken, ""))
                    {
                        WMessage = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                        return WMessage;
                    }

                    List<LMSLeadObject> datadata = new List<LMSLeadObject>();
                    datadata = LMSleadObject.Data;
                    List<LMSLeadObjectRespone> respdata = new List<LMSLeadObjectRespone>();
                    string EleadID;
                    string Appno;
                    // Each lead is saved on its own, and its outcome is appended to respdata in
                    // the same order as the input.
                    for (int i = 0; i < datadata.Count; i++)
                    {
                        EleadID = datadata[i].SFLeadId;
                        // Appno is reset for each lead and passed by ref so the data layer can
                        // fill it. Its value is appended to the message text on both success and
                        // failure.
                        Appno = "";
                        // If StreamCrsMastrId cannot be converted, Convert.ToInt32 throws and the
                        // whole batch ends in the outer catch.
                        WMessage = dR.SaveStudentDetailByStrmCrsMaster(datadata[i].RECRUITMENT_CAT, datadata[i].RECRUIT_SUB_CAT,
                        datadata[i].DESCRLONG, datadata[i].RECRUITER_ID, datadata[i].FirstName, datadata[i].LastName,
                        datadata[i].Mobile, datadata[i].Email, datadata[i].City, datadata[i].State,
                        datadata[i].Source, Convert.ToInt32(datadata[i].StreamCrsMastrId), datadata[i].CampusIDPara, datadata[i].InquiryStatus,
                        datadata[i].Remarks, datadata[i].DOB, datadata[i].Phone, datadata[i].ClassStudying,
                        datadata[i].InquiryType, datadata[i].StreamID, datadata[i].CourseHeadTypeID, datadata[i].Gender, datadata[i].GFName, datadata[i].GOccupation, datadata[i].MotherName,
                        datadata[i].Address, datadata[i].Category, datadata[i].ImageFilePath, datadata[i].SchoolName, datadata[i].LastPercentage, datadata[i].LastGrade,
                        datadata[i].EduSession, datadata[i].UtmSource, datadata[i].MKTPerson, EleadID, datadata[i].ALMSCreatedBy, datadata[i].CourseCode, datadata[i].Term,
                        datadata[i].Lead_Sub_Disposition, datadata[i].EVTELIO_Campaign_Id, datadata[i].StudentMobile, datadata[i].Pincode, datadata[i].SdIDPara,
                        datadata[i].FollowUpDate, datadata[i].ClassCrsCode, datadata[i].Acad_Prgm, datadata[i].Acad_Plan, datadata[i].CreatePSID, datadata[i].CreateApplicationNo,
                        ref Appno, datadata[i].SaleBranch,
                        datadata[i].BatchDate, datadata[i].BatchStartTime, datadata[i].BatchEndTime, datadata[i].USIDPara, "", datadata[i].DOE, datadata[i].ExamCode);

                        LMSLeadObjectRespone dataresponse = new LMSLeadObjectRespone();

                        // A reply containing '@' is read as a list of ids. Any other reply is
                        // taken as message text.
                        if (WMessage.Contains("@"))
                        {
                            string[] resp = WMessage.Split('@');
                            // A reply containing "Update" has one extra leading part, so the ids
                            // start at index 1. For example, Update@U1@S1@P1@A1 gives USID U1,
                            // SDID S1, PSID P1 and ApplicationNo A1. Such a reply needs at least
                            // five parts, or the indexing throws into the outer catch.
                            if (WMessage.Contains("Update"))
                            {
                                dataresponse.USID = resp[1];
                                dataresponse.SDID = resp[2];
                                dataresponse.SFID = EleadID;
                                dataresponse.PSID = resp[3];
                                dataresponse.ApplicationNo = resp[4];
                                dataresponse.message = "Inserted/Updated Successfully. " + Appno;
                            }
                            else
                            {
                                // Without "Update" the ids start at index 0. For example,
                                // U1@S1@P1@A1 gives the same four values, and at least four parts
                                // are needed.
                                dataresponse.USID = resp[0];
                                dataresponse.SDID = resp[1];
                                dataresponse.SFID = EleadID;
                                dataresponse.PSID = resp[2];
                                dataresponse.ApplicationNo = resp[3];
                            }
                            dataresponse.message = "Inserted/Updated Successfully. " + Appno;
                            // The student is pushed to RedisInsert only when both USID and SDID
                            // are non-empty. Otherwise the result is rewritten as an error with
                            // blank ids.
                            if (dataresponse.USID != "" && dataresponse.SDID != "")
                            {
                                // Errors from RedissData are swallowed, so a failure there leaves
                                // the lead reported as saved.
                                try
                                {
                                    IxriDor.Util.RedisInsert redisInsert = new IxriDor.Util.RedisInsert();
                                    redisInsert.RedissData(dataresponse.USID, datadata[i].Mobile, datadata[i].Mobile, datadata[i].FirstName, datadata[i].LastName, datadata[i].Center, datadata[i].ALMSCreatedBy, "", dataresponse.SDID);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                dataresponse.SFID = EleadID;
                                dataresponse.USID = "";
                                dataresponse.SDID = "";
                                dataresponse.PSID = "";
                                dataresponse.message = "Error";
                            }
                        }
                        else
                        {
                            // The reply text itself becomes the message, followed by a space and
                            // Appno.
                            dataresponse.SFID = EleadID;
                            dataresponse.USID = "";
                            dataresponse.SDID = "";
                            dataresponse.PSID = "";
                            dataresponse.message = WMessage + " " + Appno;
                        }
                        respdata.Add(dataresponse);

                    }

                    // The array is serialized with JavaScriptSerializer, and every backslash is
                    // then removed from the resulting text before it is returned.
                    JavaScriptSerializer jsondata = new JavaScriptSerializer();
                    string jsonresopnse = jsondata.Serialize(respdata).ToString();
                    return jsonresopnse.Replace("\\", "");
                }
                catch (Exception e)
                {
                    return HttpCodeResponse.Failed(e.Message);
                }
            }
        }

        /// <summary>
        /// Saves closed-won accounts together with their opportunity, quote, quote line and
        /// scholarship data, and returns a JSON array of LMSLeadObjectRespone, one per account. The
        /// size and token checks work as in SaveStudent. Any exception inside the try returns an
        /// empty string rather than a Failed message, and in that case the four tables are not
        /// inserted.
        /// </summary>
        public string SaveStudentCloseWon(System.IO.Stream data)
        {
            bool totalsize = true;
            SalesForceDR dR = new SalesForceDR();
            String WMessage = String.Empty;
            String Accesstoken = String.Empty;
            long AccesstokenUserid = 0;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);

            // Same 1,000,000-byte guard as SaveStudent: an oversized body returns an empty string
            // and nothing is logged.
            if (arrbyte.Length > 1000000)
            {
                totalsize = false;
                return String.Empty;
            }
            else
            {
                string imge = System.Text.Encoding.UTF8.GetString(arrbyte);
                JavaScriptSerializer jsond = new JavaScriptSerializer();
                // Parsing and logging run outside the try, so a malformed body throws to the
                // caller. The raw body is logged under the name SaveStudentCloseWon before the
                // token check.
                LMSLeadWonwithAccesstoken LMSLeadWonObject = Newtonsoft.Json.JsonConvert.DeserializeObject<LMSLeadWonwithAccesstoken>(imge);
                _dR.Insert_CheckByPassLMSAPICall_Log("SaveStudentCloseWon", imge);
                Accesstoken = LMSLeadWonObject.AccessToken;

                // These four flat lists gather the children of every account in the request. They
                // are the source of the DataTables and are later filtered again per account for
                // the ERP call.
                List<LMSAccountObject> getAccding = new List<LMSAccountObject>();
                List<LMSOpprtunity> getOpprtunity = new List<LMSOpprtunity>();
                List<LMSQuote> getQuote = new List<LMSQuote>();
                List<QuoteLine> getQuoteLine = new List<QuoteLine>();
                List<Scholarship> getScholarship = new List<Scholarship>();

                try
                {
                    if (!dR.getStatusOfAccessTokenOrAccessIp(Accesstoken, ""))
                    {
                        WMessage = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                        return WMessage;
                    }

                    getAccding = LMSLeadWonObject.Data;

                    if (getAccding.Count > 0)
                    {
                        // Walks account, then LMSOpprtunity, then EVTELIO_Quote, then
                        // EVTELIO_QuoteLine, then EVTELIO_Scholarship, appending each level to its
                        // flat list. Children of all accounts end up mixed together and are told
                        // apart later only by their parent-id columns.
                        foreach (var dataAccount in getAccding)
                        {
                            List<LMSAccountObject> getAccount = new List<LMSAccountObject>();
                            List<LMSOpprtunity> getOpportunity = new List<LMSOpprtunity>();
                            List<LMSQuote> getQuotes = new List<LMSQuote>();
                            List<QuoteLine> getQLine = new List<QuoteLine>();
                            List<Scholarship> getscholar = new List<Scholarship>();
                            if (dataAccount.LMSOpprtunity.Count > 0)
                            {
                                getOpportunity = dataAccount.LMSOpprtunity;
                                foreach (var dataescOpport in getOpportunity)
                                {
                                    if (dataescOpport.EVTELIO_Quote.Count > 0)
                                    {
                                        getQuotes = dataescOpport.EVTELIO_Quote;

                                        foreach (var quotedata in getQuotes)
                                        {
                                            if (quotedata.EVTELIO_QuoteLine.Count > 0)
                                            {
                                                getQLine = quotedata.EVTELIO_QuoteLine;
                                                foreach (var qline in getQLine)
                                                {

                                                    if (qline.EVTELIO_Scholarship.Count > 0)
                                                    {
                                                        getscholar = qline.EVTELIO_Scholarship;
                                                    }
                                                    // getscholar is replaced with an empty list after
                                                    // each quote line. A line with no scholarships
                                                    // therefore adds nothing, instead of adding the
                                                    // previous line's scholarships again.
                                                    getScholarship.AddRange(getscholar);
                                                    getscholar = new List<Scholarship>();
                                                }
                                                getQuoteLine.AddRange(getQLine);
                                                getQLine = null;
                                            }

                                        }
                                    }
                                    // Quotes are appended once per opportunity. The reset that
                                    // follows makes an opportunity without quotes add an empty
                                    // list rather than repeat the previous opportunity's quotes.
                                    getQuote.AddRange(getQuotes);
                                    getQuotes = new List<LMSQuote>();
                                }



                            }
                            // getOpportunity is declared inside the account loop, so an account
                            // without opportunities adds an empty list here.
                            getOpprtunity.AddRange(getOpportunity);
                            getOpportunity = null;


                        }
                    }

                    DataTable AESLopportunitytbl = new DataTable();
                    DataTable EVTELIOQuoteTbl = new DataTable();
                    DataTable EVTELIOQuoteLineTbl = new DataTable();
                    DataTable EVTELIOScholarshipTbl = new DataTable();
                    //set value
                    foreach (var dataEv in getOpprtunity)
                    {
                        DateTime? val = null;
                        dataEv.EVTELIO_FollowUpdate_dt = dataEv.EVTELIO_FollowUpdate == "" ? val : Convert.ToDateTime(dataEv.EVTELIO_FollowUpdate);
                        dataEv.EVTELIO_Installment_Number_int = dataEv.EVTELIO_Installment_Number == "" ? 0 : Convert.ToInt32(dataEv.EVTELIO_Installment_Number);
                        dataEv.EVTELIO_Instalment_Tenure_int = dataEv.EVTELIO_Instalment_Tenure == "" ? 0 : Convert.ToInt32(dataEv.EVTELIO_Instalment_Tenure);
                        dataEv.Installments_completed_int = dataEv.Installments_completed == "" ? 0 : Convert.ToInt32(dataEv.Installments_completed);
                        dataEv.EVTELIO_Installment_Number_int = dataEv.EVTELIO_Installment_Number == "" ? 0 : Convert.ToInt32(dataEv.EVTELIO_Installment_Number);
                        // The SDID is parsed as Int64, while the instalment counts above are
                        // parsed as Int32.
                        dataEv.EVTELIO_SDID_int = dataEv.EVTELIO_SDID == "" ? 0 : Convert.ToInt64(dataEv.EVTELIO_SDID);
                        dataEv.CloseDate_dt = dataEv.CloseDate == "" ? val : Convert.ToDateTime(dataEv.CloseDate);
                        dataEv.EVTELIO_PS_Created_Date_dt = dataEv.EVTELIO_PS_Created_Date == "" ? val : Convert.ToDateTime(dataEv.EVTELIO_PS_Created_Date);
                        dataEv.EVTELIO_PS_Modified_Date_dt = dataEv.EVTELIO_PS_Modified_Date == "" ? val : Convert.ToDateTime(dataEv.EVTELIO_PS_Modified_Date);
                    }

                    foreach (var datevquote in getQuote)
                    {
                        DateTime? val = null;
                        // Quotes get the same treatment: an empty string becomes 0 or null and any
                        // other text is parsed. Total_Installments is converted here as well.
                        datevquote.EVTELIO_Installment_Number_int = datevquote.EVTELIO_Installment_Number == "" ? 0 : Convert.ToInt32(datevquote.EVTELIO_Installment_Number);
                        datevquote.EVTELIO_Instalment_Tenure_int = datevquote.EVTELIO_Instalment_Tenure == "" ? 0 : Convert.ToInt32(datevquote.EVTELIO_Instalment_Tenure);
                        datevquote.Installments_completed_int = datevquote.Installments_completed == "" ? 0 : Convert.ToInt32(datevquote.Installments_completed);
                        datevquote.EVTELIO_SDID_int = datevquote.EVTELIO_SDID == "" ? 0 : Convert.ToInt64(datevquote.EVTELIO_SDID);
                        datevquote.Total_Installments_int = datevquote.Total_Installments == "" ? 0 : Convert.ToInt32(datevquote.Total_Installments);
                        datevquote.EVTELIO_PS_Created_Date_dt = datevquote.EVTELIO_PS_Created_Date == "" ? val : Convert.ToDateTime(datevquote.EVTELIO_PS_Created_Date);
                        datevquote.EVTELIO_PS_Modified_Date_dt = datevquote.EVTELIO_PS_Modified_Date == "" ? val : Convert.ToDateTime(datevquote.EVTELIO_PS_Modified_Date);
                    }
                    foreach (var datavqln in getQuoteLine)
                    {
                        DateTime? val = null;
                        // Quote line text fields are converted with the same empty-string rule.
                        // Discount becomes a decimal and LineNumber becomes an Int64.
                        datavqln.Discount_dc = datavqln.Discount == "" ? 0 : Convert.ToDecimal(datavqln.Discount);
                        datavqln.ServiceDate_dt = datavqln.ServiceDate == "" ? val : Convert.ToDateTime(datavqln.ServiceDate);
                        datavqln.LineNumber_int = datavqln.LineNumber == "" ? 0 : Convert.ToInt64(datavqln.LineNumber);
                        // Quantity goes through decimal first, so text such as 2.00 is accepted.
                        // Convert.ToInt32 on a decimal rounds to the nearest integer, taking the
                        // even one on ties: 2.00 gives 2, 2.5 gives 2 and 3.5 gives 4.
                        datavqln.Quantity_int = datavqln.Quantity == "" ? 0 : Convert.ToInt32(Convert.ToDecimal(datavqln.Quantity));
                    }
                    foreach (var dataschlr in getScholarship)
                    {
                        DateTime? val = null;
                        // A scholarship's effective date becomes null when its text is empty.
                        dataschlr.EVTELIO_Effective_Date_dt = dataschlr.EVTELIO_Effective_Date == "" ? val : Convert.ToDateTime(dataschlr.EVTELIO_Effective_Date);
                    }
                    List<LMSAccountObject> datadata = new List<LMSAccountObject>();
                    // datadata and getAccding refer to the same list, so getAccding[i] further
                    // down is always the account being processed as datadata[i].
                    datadata = getAccding;
                    List<LMSLeadObjectRespone> respdata = new List<LMSLeadObjectRespone>();
                    // The tables are built only after the typed values have been assigned. The
                    // same tables are searched for each account and bulk-inserted after the loop.
                    AESLopportunitytbl = ToDataTable(getOpprtunity);
                    EVTELIOQuoteTbl = ToDataTable(getQuote);
                    EVTELIOQuoteLineTbl = ToDataTable(getQuoteLine);
                    EVTELIOScholarshipTbl = ToDataTable(getScholarship);
                    for (int i = 0; i < datadata.Count; i++)
                    {
                        String EVTELIOOppoptunityid = "";
                        String QuoteLineItemsfdcid = "";
                        String Quotesfdcid = "";
                        String QuoteLinesfdcid = "";
                        String Opportunity_SDID = "";
                        String Upsell_SDID = "";
                        bool isPS = false;
                        bool isAPPNo = false;
                        string EVTELIO_MST_Division = "";
                        string EVTELIO_MST_Sem_Term = "";
                        string GENAPP_NO = "";
                        string Appno = "";
                        string EVTELIO_SubDisposition = "";
                        string EVTELIO_SaleBranch = "";
                        string EVTELIO_BatchDate = "";
                        string EVTELIO_BatchStartTime = "";
                        string EVTELIO_BatchEndTime = "";
                        string EVTELIO_DOE = "";
                        string EVTELIO_ExamCode = "";
                        string EleadID = datadata[i].SFLeadId;
                        // Matches by substring: any opportunity whose SFDC_Opportunity_Id contains
                        // the account's SFOpportunityId qualifies, and any quote whose Opportunity
                        // column contains it. Only the first row of each result is used below.
                        DataRow[] getEVrecord = AESLopportunitytbl.Select(" SFDC_Opportunity_Id LIKE '%" + EscapeFilterLikeValue(datadata[i].SFOpportunityId) + "%'");
                        DataRow[] getreocrdquote = EVTELIOQuoteTbl.Select(" Opportunity LIKE '%" + EscapeFilterLikeValue(datadata[i].SFOpportunityId) + "%'");

                        if (getEVrecord.Count() > 0)
                        {
                            // The locals take their values from these columns of the first matched
                            // opportunity: EVTELIOOppoptunityid from StageName, Upsell_SDID from
                            // EVTELIO_FollowUpdate and QuoteLineItemsfdcid from ClassCrsCode. When
                            // no opportunity matches, every local keeps its empty string or false
                            // default.
                            EVTELIOOppoptunityid = getEVrecord[0]["StageName"].ToString();
                            Upsell_SDID = getEVrecord[0]["EVTELIO_FollowUpdate"].ToString();
                            QuoteLineItemsfdcid = getEVrecord[0]["ClassCrsCode"].ToString();
                            Opportunity_SDID = getEVrecord[0]["EVTELIO_SDID"].ToString();
                            EVTELIO_MST_Division = getEVrecord[0]["Acad_Prgm"].ToString();
                            EVTELIO_MST_Sem_Term = getEVrecord[0]["Acad_Plan"].ToString();
                            // These unboxing casts need the CreatePSID and CreateApplicationNo
                            // cells to hold bool values. Any other cell value, such as DBNull,
                            // throws into the outer catch.
                            isPS = (bool)getEVrecord[0]["CreatePSID"];
                            isAPPNo = (bool)getEVrecord[0]["CreateApplicationNo"];
                            // A non-empty ApplicationNo from the opportunity row later takes
                            // precedence over the application number parsed from the save reply.
                            GENAPP_NO = getEVrecord[0]["ApplicationNo"].ToString();
                            EVTELIO_SubDisposition = getEVrecord[0]["EVTELIO_Subdisposition"].ToString();
                            EVTELIO_SaleBranch = getEVrecord[0]["SaleBranch"].ToString();
                            EVTELIO_BatchDate = getEVrecord[0]["BatchDate"].ToString();
                            EVTELIO_BatchStartTime = getEVrecord[0]["BatchStartTime"].ToString();
                            EVTELIO_BatchEndTime = getEVrecord[0]["BatchEndTime"].ToString();
                            EVTELIO_DOE = getEVrecord[0]["DOE"].ToString();
                            EVTELIO_ExamCode = getEVrecord[0]["ExamCode"].ToString();
                        }
                        if (getreocrdquote.Count() > 0)
                        {
                            // Only the first matching quote's id is kept, and it drives the quote
                            // line lookup below.
                            Quotesfdcid = getreocrdquote[0]["SFDC_Quote_Id"].ToString();
                            getreocrdquote = null;
                        }

                        // The quote line is looked up by the quote id found above. If no quote
                        // matched, the id is empty and no quote line is taken.
                        getreocrdquote = Quotesfdcid == "" ? new DataRow[0] : EVTELIOQuoteLineTbl.Select(" Quote LIKE '%" + EscapeFilterLikeValue(Quotesfdcid) + "%'");
                        if (getreocrdquote.Count() > 0)
                        {
                            // Only the first matching quote line's id is kept. It drives the
                            // scholarship lookup and the exact-id filters passed to the ERP call.
                            QuoteLinesfdcid = getreocrdquote[0]["QuoteLineItem_SFDC_Id"].ToString();
                            getreocrdquote = null;
                        }


                        // Scholarships are matched by substring on the quote line id. An empty id
                        // takes none.
                        getreocrdquote = QuoteLinesfdcid == "" ? new DataRow[0] : EVTELIOScholarshipTbl.Select(" EVTELIO_Quote_Line_Item LIKE '%" + EscapeFilterLikeValue(QuoteLinesfdcid) + "%'");


                        // One ScholarshipQuote is built for each matched scholarship row, and
                        // every one of them is paired with the same QuoteLinesfdcid.
                        List<ScholarshipQuote> getQLnSchpLn = new List<ScholarshipQuote>();
                        if (getreocrdquote.Count() > 0)
                        {
                            for (int index = 0; index < getreocrdquote.Count(); index++)
                            {
                                ScholarshipQuote GETDataQLNShpLn = new ScholarshipQuote();
                                GETDataQLNShpLn.QuoteLineItem_SFDC_Id = QuoteLinesfdcid;
                                GETDataQLNShpLn.Scholarship_SFDC_Id = getreocrdquote[index]["Scholarship_SFDC_Id"].ToString();
                                getQLnSchpLn.Add(GETDataQLNShpLn);
                            }

                        }

                        SalesForceDR dataCommondR = new SalesForceDR();
                        // This overload of SaveStudentDetailByStrmCrsMaster also receives the
                        // account, opportunity, quote and quote line ids, the scholarship pairs,
                        // the isPS and isAPPNo flags and the incoming PSID, alongside the lead
                        // fields. As in SaveStudent, Appno is filled by ref.
                        WMessage = dataCommondR.SaveStudentDetailByStrmCrsMaster(datadata[i].RECRUITMENT_CAT, datadata[i].RECRUIT_SUB_CAT,
                            datadata[i].DESCRLONG, datadata[i].RECRUITER_ID, datadata[i].FirstName, datadata[i].LastName,
                            datadata[i].Mobile, datadata[i].Email, datadata[i].City, datadata[i].State,
                            datadata[i].Source, Convert.ToInt32(datadata[i].StreamCrsMastrId), datadata[i].CampusIDPara, datadata[i].InquiryStatus,
                            datadata[i].Remarks, datadata[i].DOB, datadata[i].Phone, datadata[i].ClassStudying,
                            datadata[i].InquiryType, datadata[i].StreamID, datadata[i].CourseHeadTypeID, datadata[i].Gender, datadata[i].GFName, datadata[i].GOccupation, datadata[i].MotherName,
                            datadata[i].Address, datadata[i].Category, datadata[i].ImageFilePath, datadata[i].SchoolName, datadata[i].LastPercentage, datadata[i].LastGrade,
                            datadata[i].EduSession, datadata[i].UtmSource, datadata[i].MKTPerson, datadata[i].SFLeadId, datadata[i].SFDC_Account_Id,
                            datadata[i].SFOpportunityId, Quotesfdcid, QuoteLinesfdcid, getQLnSchpLn, datadata[i].ALMSCreatedBy, datadata[i].CourseCode,
                            datadata[i].Term, datadata[i].CampaignId, Opportunity_SDID, Upsell_SDID, QuoteLineItemsfdcid, datadata[i].Pincode,
                            datadata[i].StudentMobile, EVTELIO_MST_Division, EVTELIO_MST_Sem_Term, isPS, isAPPNo, ref Appno, EVTELIO_SubDisposition, EVTELIO_SaleBranch,
                            EVTELIO_BatchDate, EVTELIO_BatchStartTime, EVTELIO_BatchEndTime, datadata[i].USIDPara, datadata[i].PSID, EVTELIO_DOE, EVTELIO_ExamCode);

                        LMSLeadObjectRespone dataresponse = new LMSLeadObjectRespone();
                        string String_sdid = "";
                        string String_usid = "";
                        // The reply is parsed as in SaveStudent: parts from index 1 when it
                        // contains "Update", from index 0 otherwise. Here SFID is set to the
                        // opportunity id, not the lead id.
                        if (WMessage.Contains("@"))
                        {
                            string[] resp = WMessage.Split('@');
                            if (WMessage.Contains("Update"))
                            {
                                dataresponse.USID = resp[1];
                                dataresponse.SDID = resp[2];
                                dataresponse.SFID = datadata[i].SFOpportunityId;
                                dataresponse.PSID = resp[3];
                                // The application number from the reply is used only when the
                                // matched opportunity row gave none.
                                if (GENAPP_NO == "" || GENAPP_NO == null)
                                {
                                    dataresponse.ApplicationNo = resp[4];
                                }
                                else
                                {
                                    dataresponse.ApplicationNo = GENAPP_NO;
                                }
                                dataresponse.message = "Inserted/Updated Successfully. " + Appno;


                            }
                            else
                            {
                                dataresponse.USID = resp[0];
                                dataresponse.SDID = resp[1];
                                dataresponse.SFID = datadata[i].SFOpportunityId;
                                dataresponse.PSID = resp[2];
                                if (GENAPP_NO == "" || GENAPP_NO == null)
                                {
                                    dataresponse.ApplicationNo = resp[3];
                                }
                                else
                                {
                                    dataresponse.ApplicationNo = GENAPP_NO;
                                }

                            }
                            dataresponse.message = "Inserted/Updated Successfully. " + Appno;
                            // The student is pushed to RedisInsert only when both USID and SDID
                            // are present, and any exception from that push is ignored.
                            if (dataresponse.USID != "" && dataresponse.SDID != "")
                            {
                                try
                                {
                                    IxriDor.Util.RedisInsert redisInsert = new IxriDor.Util.RedisInsert();
                                    redisInsert.RedissData(dataresponse.USID, datadata[i].Mobile, datadata[i].Mobile, datadata[i].FirstName, datadata[i].LastName, datadata[i].Center, datadata[i].ALMSCreatedBy, "", dataresponse.SDID);
                                }
                                catch (Exception SDILogexception)
                                {
                                }
                            }
                            else
                            {
                                // Missing ids turn the result into an error, but an application
                                // number taken from the opportunity row is still returned.
                                dataresponse.SFID = datadata[i].SFOpportunityId;
                                dataresponse.USID = "";
                                dataresponse.SDID = "";
                                dataresponse.PSID = "";
                                if (GENAPP_NO == "" || GENAPP_NO == null)
                                {
                                    dataresponse.ApplicationNo = "";
                                }
                                else
                                {
                                    dataresponse.ApplicationNo = GENAPP_NO;
                                }
                                dataresponse.message = "Error " + Appno;
                            }
                        }
                        else
                        {
                            // A reply without '@' is returned as the message, while GENAPP_NO
                            // still fills ApplicationNo when it is set.
                            dataresponse.SFID = datadata[i].SFOpportunityId;
                            dataresponse.USID = "";
                            dataresponse.SDID = "";
                            dataresponse.PSID = "";
                            if (GENAPP_NO == "" || GENAPP_NO == null)
                            {
                                dataresponse.ApplicationNo = "";
                            }
                            else
                            {
                                dataresponse.ApplicationNo = GENAPP_NO;
                            }
                            dataresponse.message = WMessage + " " + Appno;
                        }

                        //Logic for visiable in ERP *//
                        if ((datadata[i].PSID != "" && datadata[i].PSID != null) || (dataresponse.PSID != "" && dataresponse.PSID != null))
                        {
                            String Scholarship_SFDC_Id = "";
                            // Only the first matched scholarship id is passed as a single value.
                            // The full filtered scholarship list is passed separately.
                            if (getQLnSchpLn.Count > 0)
                            {
                                Scholarship_SFDC_Id = getQLnSchpLn[0].Scholarship_SFDC_Id;
                            }

                            string UPSID = datadata[i].PSID;

                            // A PSID sent in the request takes precedence over the PSID parsed
                            // from the save reply.
                            if (datadata[i].PSID != "" && datadata[i].PSID != null)
                            {
                                UPSID = datadata[i].PSID;
                            }
                            else
                            {
                                UPSID = dataresponse.PSID;
                            }

                            // The ERP calls below use these trimmed ids. While String_usid is
                            // empty, they fall back to the USID and SDID parsed from the save
                            // reply.
                            String USID = String_usid.Trim();
                            String SDID = String_sdid.Trim();

                            if (USID != "" && USID != null)
                            {
                                USID = String_usid.Trim();
                                SDID = String_sdid.Trim();
                            }
                            else
                            {
                                USID = dataresponse.USID;
                                SDID = dataresponse.SDID;
                            }



                            // When CheckOpportuinityWithkey returns false, PeopleSoftWithSDFC is
                            // called. When it returns true, CheckOpportuinityERP decides whether
                            // PeopleSoftWithSDFCUpdate runs. When both checks are true, no ERP
                            // call is made and the message is left as it is.
                            var checkstatus = dR.CheckOpportuinityWithkey(UPSID, USID.Trim(), getAccding[i].SFDC_Account_Id);

                            if (!checkstatus)
                            {
                                try
                                {
                                    // An ERP error or exception marks this account's result as
                                    // an error; the ids saved in the LMS are still returned.
                                    string Postatus = PeopleSoftWithSDFC(datadata[i].ALMSCreatedBy, USID.Trim(), UPSID, getAccding[i].SFDC_Account_Id, datadata[i].SFOpportunityId, dR.GetERPBranch(datadata[i].CampusIDPara), dR.GetLMSCourseCode(datadata[i].CourseCode), dR.GetLMSTerm(datadata[i].Term), "", "Normal", Quotesfdcid, QuoteLinesfdcid, SDID, Scholarship_SFDC_Id, getOpprtunity, getQuote.Where(x => x.SFDC_Quote_Id == Quotesfdcid).ToList(), getQuoteLine.Where(x => x.QuoteLineItem_SFDC_Id == QuoteLinesfdcid).ToList(), getScholarship.Where(x => x.EVTELIO_Quote_Line_Item == QuoteLinesfdcid).ToList(), dR.GetClassValuefromERP(QuoteLineItemsfdcid));
                                    if (Postatus == "error")
                                    {
                                        dataresponse.message = "Error " + Appno;
                                    }
                                }
                                catch (Exception datPS)
                                {
                                    dataresponse.message = "Error " + Appno;
                                }
                            }
                            else
                            {
                                // The second check uses the account id, opportunity id, USID and
                                // PSID. Only a false result leads to the update call.
                                var getEROPR = dR.CheckOpportuinityERP(getAccding[i].SFDC_Account_Id, datadata[i].SFOpportunityId, USID.Trim(), UPSID);
                                if (!getEROPR)
                                {
                                    try
                                    {
                                        // Takes the same arguments as the call in the first
                                        // branch. A returned "error" or a thrown exception marks
                                        // the result as an error while keeping the ids saved in
                                        // the LMS.
                                        string Postatus = PeopleSoftWithSDFCUpdate(datadata[i].ALMSCreatedBy, USID.Trim(), UPSID, getAccding[i].SFDC_Account_Id, datadata[i].SFOpportunityId, dR.GetERPBranch(datadata[i].CampusIDPara), dR.GetLMSCourseCode(datadata[i].CourseCode), dR.GetLMSTerm(datadata[i].Term), "", "Normal", Quotesfdcid, QuoteLinesfdcid, SDID, Scholarship_SFDC_Id, getOpprtunity, getQuote.Where(x => x.SFDC_Quote_Id == Quotesfdcid).ToList(), getQuoteLine.Where(x => x.QuoteLineItem_SFDC_Id == QuoteLinesfdcid).ToList(), getScholarship.Where(x => x.EVTELIO_Quote_Line_Item == QuoteLinesfdcid).ToList(), dR.GetClassValuefromERP(QuoteLineItemsfdcid));
                                        if (Postatus == "error")
                                        {
                                            dataresponse.message = "Error " + Appno;
                                        }
                                    }
                                    catch (Exception datPS)
                                    {
                                        dataresponse.message = "Error " + Appno;
                                    }
                                }
                            }
                        }
                        // Each account contributes exactly one response entry, whatever happened
                        // in the ERP step.
                        respdata.Add(dataresponse);
                    }

                    // The four tables are inserted once, after every account has been processed,
                    // whatever each account's result was. An exception earlier in the try skips
                    // this insert.
                    SalesForceDR insertdR = new SalesForceDR();
                    insertdR.InsertOpportunityData(AESLopportunitytbl, EVTELIOQuoteTbl, EVTELIOQuoteLineTbl, EVTELIOScholarshipTbl);
                    // As in SaveStudent, every backslash is removed from the serialized JSON text.
                    JavaScriptSerializer jsondata = new JavaScriptSerializer();
                    string jsonresopnse = jsondata.Serialize(respdata).ToString();
                    return jsonresopnse.Replace("\\", "");
                }
                catch (Exception ub)
                {
                    // Unlike SaveStudent, failures here return an empty string with no message.
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Saves each campaign record from the body through insertCampaign and returns a JSON array
        /// of SFCampaignResponse. The size and token checks match the other methods, but the raw
        /// body is not logged here.
        /// </summary>
        public string InsertCampaignBySF(System.IO.Stream data)
        {

            bool totalsize = true;
            SalesForceDR dR = new SalesForceDR();
            String WMessage = String.Empty;
            String Accesstoken = String.Empty;
            int Campiagre = 0;
            byte[] arrbyte = new ApiComUtil().get1MbBytes(data);

            // A body over 1,000,000 bytes returns an empty string before anything is parsed.
            if (arrbyte.Length > 1000000)
            {
                totalsize = false;
                return String.Empty;
            }
            else
            {
                string imge = System.Text.Encoding.UTF8.GetString(arrbyte);
                JavaScriptSerializer jsond = new JavaScriptSerializer();
                // Parsing runs outside the try, so a malformed body throws to the caller rather
                // than returning HttpCodeResponse.Failed.
                SFCampaignObject campigndata = Newtonsoft.Json.JsonConvert.DeserializeObject<SFCampaignObject>(imge);

                Accesstoken = campigndata.AccessToken;
                try
                {
                    // If the token check fails, the status text for -1 is returned and no campaign
                    // is saved.
                    if (!dR.getStatusOfAccessTokenOrAccessIp(Accesstoken, ""))
                    {
                        WMessage = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                        return WMessage;
                    }

                    List<SFCampaign> datadata = new List<SFCampaign>();
                    List<SFCampaignResponse> respdata = new List<SFCampaignResponse>();
                    datadata = campigndata.records;
                    // Campaigns are saved one at a time, and an exception on any record returns
                    // HttpCodeResponse.Failed for the whole request.
                    for (int i = 0; i < datadata.Count; i++)
                    {
                        String Sfid = datadata[i].Salesforceid;
                        Campiagre = dR.insertCampaign(datadata[i].SourceName, datadata[i].SourceTypeID,
                        datadata[i].BranchCode, datadata[i].IsActive, datadata[i].Salesforceid,
                        datadata[i].CreatedDate, datadata[i].Status, datadata[i].Type, datadata[i].Budget,
                        datadata[i].ActualBudget, datadata[i].ParentId, datadata[i].Startdate,
                        datadata[i].Enddate, datadata[i].Discription, datadata[i].Updateflag, datadata[i].BranchManagerPlan);
                        SFCampaignResponse hjk = new SFCampaignResponse();
                        // A positive return value counts as success and is returned as Sourceid.
                        // For example, 57 gives Sourceid "57". Zero or a negative value gives
                        // Failed with Sourceid "0".
                        if (Campiagre > 0)
                        {
                            hjk.Message = "Success";
                            hjk.Salesforceid = Sfid;
                            hjk.Sourceid = Campiagre.ToString();
                        }
                        else
                        {
                            hjk.Message = "Failed";
                            hjk.Salesforceid = Sfid;
                            hjk.Sourceid = "0";
                        }
                        respdata.Add(hjk);
                    }
                    // Each record's Salesforceid is echoed back, so callers can match results to
                    // their input.
                    JavaScriptSerializer jsondata = new JavaScriptSerializer();
                    string jsonresopnse = jsondata.Serialize(respdata).ToString();
                    return jsonresopnse.Replace("\\", "");
                }
                catch (Exception e)
                {
                    // The exception message is passed to HttpCodeResponse.Failed, which builds the
                    // reply text.
                    return HttpCodeResponse.Failed(e.Message);
                }
            }
        }
    }
}
