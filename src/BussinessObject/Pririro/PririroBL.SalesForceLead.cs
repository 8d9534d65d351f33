/*
 * Builds a CRM lead from web form fields, sends it to the remote service, and records the IDs that
 * come back. SalesForceSaveLead normalizes the inputs and resolves lookups through the repository
 * fields _dr, _sa and _kltdr. It then passes a one-item list to SaleforceapicallSaveLead, which
 * serializes it and posts it through SalesForceBL. That method reads the reply by splitting raw
 * text on commas and colons, then writes student ID mapping rows and logs. When the reply reports
 * failure but carries lead and account IDs, an opportunity is created or updated through
 * SFOpportunityInsertPreOrder, which hands updates on to SFOpportunityUpdatePreOrder or
 * SaleforceOpportunityUpdate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using System.Web;
using System.Text;
using IxriDor.Util;
using IxriDor.DataRepository.DorveFen;
using IxriDor.DataRepository.Pririro;
using System.Reflection;
using IxriDor.ViewModel.PririroViewModels;
namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Normalizes the form values into a LeadObject and returns whatever
        /// SaleforceapicallSaveLead returns, an "@"-joined string of IDs. The caller must pass
        /// non-null FirstName, LastName and CourseTypeName, because each is trimmed or lowercased
        /// without a null check.
        /// </summary>
        public string SalesForceSaveLead(string Stream, string USID, string FirstName, string LastName, string Email,
            string DOB, string CountryId, string Pin, string Mobile, string Gender, string GFName, string MotherName,
            string Phone, string StudentMobile, string State, string City, string Address, string followupdate,
            string ClassStudying, string InquiryStatus, string SDID, string CourseTypeName, string center, string erpCourse,
            string TermId, string Psid, string VoucherID = "", string TransactionAmount = "", string CenterCode = "",
            string UserID = "", string PaymentSource = "", string CourseName = "", string UtmSource = "",
            string Class = "", string DOE = "", string FatherName = "", string UtmId = "", string UtmCampaign = "",
            string UtmMedium = "", string Gclid = "", string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "",
            string PaymentID = "", string PaymentStatus = "", string LeadPriority = "", string LeadType = "", string Campaign = "", string Source="", string WebMessage="",
            string SourceS="",string Remarks = "", bool OTPverified = false,string WhatsAppFlag="")
        {
            if (string.IsNullOrEmpty(Stream))
            {
                // When no stream is supplied, it is derived from the course type name.
                Stream = _dr.GetStream(CourseTypeName);
            }
            // The comparisons below are case-sensitive. A stream matching none of the three leaves
            // shortcourse as "", and that empty value still goes to getSDFCStream further down.
            string shortcourse = "";
            if (Stream == "Medical")
            {
                shortcourse = "SOM";
            }
            else if (Stream == "Engineering")
            {
                shortcourse = "SOE";
            }
            else if (Stream == "Foundations" || Stream == "Foundation")
            {
                shortcourse = "SOF";
            }
            LeadObject leadobj = new LeadObject();
            // Maps the many spellings of a class onto one label and one numeric Class. For example
            // "12th Pass" gives "XIIth Passout"/"13", and "XI Pass" gives "XII"/"12", the class
            // after the one passed. A value with no matching case, including null, leaves both
            // ClassStudying and the caller's Class unchanged.
            switch (ClassStudying)
            {
                case "XIIth Pass":
                case "XII Pass":
                case "12th Pass":
                case "13":
                    ClassStudying = "XIIth Passout";
                    Class = "13";
                    break;
                case "XIIth":
                case "XII Studying":
                case "XIIth Studying":
                case "XI Pass":
                case "12th":
                case "12":
                    ClassStudying = "XII";
                    Class = "12";
                    break;
                case "XIth":
                case "XI Studying":
                case "X Pass":
                case "11th":
                case "11":
                    ClassStudying = "XI";
                    Class = "11";
                    break;
                case "Xth Studying":
                case "Xth":
                case "X":
                case "10th":
                case "10":
                    ClassStudying = "X";
                    Class = "10";
                    break;
                case "IXth":
                case "IXth Studying":
                case "9th":
                case "9":
                    ClassStudying = "IX";
                    Class = "9";
                    break;
                case "VIIIth":
                case "VIIIth Studying":
                case "8th":
                case "8":
                    ClassStudying = "VIII";
                    Class = "8";
                    break;
                case "VIIth":
                case "VIIth Studying":
                case "7th":
                case "7":
                    ClassStudying = "VII";
                    Class = "7";
                    break;

            }
            // The literal text "null" counts as no value, so the field keeps its default and no ID
            // is sent.
            if (USID != "null") leadobj.AESL_LMS_USID__c = USID;
            leadobj.id = null;
            leadobj.FirstName = FirstName.Trim();
            leadobj.LastName = LastName.Trim();
            leadobj.Email = Email;

            if (!String.IsNullOrEmpty(DOB))
            {
                // Convert.ToDateTime parses DOB with the current culture and throws on text it
                // cannot read. The result is sent as yyyy-MM-dd.
                leadobj.AESL_Date_Of_Birth__c = Convert.ToDateTime(DOB).ToString("yyyy-MM-dd");
            }
            else
            {
                // This branch runs only for null or "". An empty DOB becomes 1990-01-01, while a
                // null DOB stays null.
                leadobj.AESL_Date_Of_Birth__c = (DOB == "") ? "1990-01-01" : DOB;
            }
            // The country always comes from the "IND" lookup, whatever is passed in CountryId.
            leadobj.AESL_Country__c = _sa.getSDFCCountry("IND").SaleForceId;
            leadobj.AESL_Area_Code__c = Pin;
            leadobj.AESL_Primary_Mobile_Number__c = Mobile;
            // "M" and "F" expand to Male and Female. Any other value, including null, passes
            // through unchanged.
            leadobj.AESL_Gender__c = (Gender == "M") ? "Male" : (Gender == "F") ? "Female" : Gender;
            leadobj.AESL_Father_s_Name__c = FatherName;
            leadobj.AESL_Mother_s_Name__c = MotherName;
            // The father's mobile gets the same value as the primary mobile, and the mother's
            // mobile gets Phone.
            leadobj.AESL_Father_s_Mobile_Number__c = Mobile;
            leadobj.AESL_Mother_s_Mobile_Number__c = Phone;
            leadobj.AESL_Student_s_Mobile_Number__c = StudentMobile;
            leadobj.AESL_State__c = _sa.getSDFCState(State);
            leadobj.AESL_School_Name__c = null;
            leadobj.AESL_Address__c = Address;
            leadobj.AESL_LMS_Created_By__c = "Website";
            // The current time goes through ConvertTimetoTimeZone, and any "." in the result is
            // turned into ":" so the time separators are colons.
            leadobj.AESL_LMS_Created_Date__c = ConvertTimetoTimeZone(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Replace(".", ":");
            leadobj.AESL_Inquiry_Date__c = System.DateTime.Now.ToString("yyyy-MM-dd");
            // The next follow-up date is always the day after now.
            leadobj.AESL_Next_Follow_up_date__c = DateTime.Now.AddDays(+1).ToString("yyyy-MM-dd");
            leadobj.AESL_Class_Studying_In__c = ClassStudying;
            leadobj.Status = _dr.GetInquiryStatus(InquiryStatus);
            leadobj.AESL_Lead_Status_Sub_Disposition__c = "";
            leadobj.AESL_Stream__c = _sa.getSDFCStream(shortcourse);
            leadobj.AESL_UTM_Source__c = UtmSource;
            leadobj.AESL_UTM_Medium__c = UtmMedium;
            leadobj.AESL_UTM_Campaign__c = UtmCampaign;
            if (SDID != "null") leadobj.AESL_SDID__c = SDID;
            leadobj.AESL_Manual_LMS_Lead__c = ConvertTimetoTimeZone(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Replace(".", ":");
            leadobj.AESL_Payment_Mode__c = "";
            leadobj.AESL_Payment_URL__c = "";
            leadobj.AESL_Instalment_Tenure__c = "";
            leadobj.AESL_Transaction_ID__c = "";
            leadobj.AESL_Payment_Date__c = "";
            leadobj.AESL_Payment_Type__c = null;
            leadobj.AESL_Transaction_Amount__c = null;
            leadobj.AESL_Payment_Vendor__c = null;
            leadobj.AESL_Transaction_Status__c = null;
            // The resolved name passes through a chain of case-insensitive checks, each testing
            // the output of the one before. For example "Regular" becomes "RCC", "iTutor" becomes
            // "ITUT", and "iConnect" plus one more name become "ICON". Any name with no matching
            // check passes through unchanged.
            CourseTypeName = _dr.GetCourseTypeName(CourseTypeName);
            string coursetype = CourseTypeName.ToString().ToLower() == "regular" ? "RCC" : CourseTypeName;
            coursetype = coursetype.ToString().ToLower() == "itutor" ? "ITUT" : coursetype;
            coursetype = coursetype.ToString().ToLower() == "iconnect" ? "ICON" : coursetype;
            coursetype = coursetype.ToString().ToLower() == "aakashlive" ? "ICON" : coursetype;
            coursetype = coursetype.ToString().ToLower() == "prim" ? "PRIM" : coursetype;
            // This is a substring test, so any code containing "itut" or "icon" in any case is
            // marked as a digital website lead. Every other code is marked Outbound.
            if (coursetype.ToLower().Contains("itut") || coursetype.ToLower().Contains("icon"))
            {
                leadobj.LeadSource = "Integrated-Digital Website";
            }
            else
                leadobj.LeadSource = "Outbound";
            leadobj.AESL_Course_type_interested_in__c = _sa.GetSDFCAcadCarrer(coursetype);
            leadobj.AESL_Branch__c = _sa.getBranch(center);
            leadobj.AESL_Level__c = _sa.getTermsfromid(TermId);
            leadobj.AESL_Lead_Priority__c = LeadPriority;
            leadobj.AESL_GCLID__c = Gclid;
            leadobj.AESL_UTM_Other1__c = UtmOther1;
            leadobj.AESL_UTM_Other2__c = UtmOther2;
            leadobj.AESL_UTM_Other3__c = UtmOther3;
            leadobj.AESL_Lead_Type__c = LeadType;
            // The course lookup uses Class as rewritten by the switch above, so the switch must
            // stay ahead of this line and the next one.
            leadobj.AESL_Course__c = _sa.getErpCourse(erpCourse, TermId, Class, center);


            leadobj.AESL_Class_LKP__c =  _dr.GetClassSalesForce(Class);
            leadobj.AESL_City__c = _kltdr.GetCitySFDC(City);
            // Source "0" means the free-text SourceS is stored as is. Any other value is resolved
            // through GetLMSsource.
            if (Source == "0")
            {
                leadobj.AESL_Source__c = SourceS;
            }
            else
            {
                leadobj.AESL_Source__c = _dr.GetLMSsource(Source);
            }
            leadobj.AESL_Campaign_Id__c = _dr.GetCampaignSFID(Campaign);
            // Remarks are kept only for "Contact" submissions and are blanked for every other
            // source.
            if (SourceS == "Contact")
            {
                leadobj.AESL_Remark__c = Remarks;
            }
            else
            {
                leadobj.AESL_Remark__c = "";
            }
            leadobj.AESL_OTP_Verified__c = OTPverified;
            leadobj.AESL_LMS_Last_Modified_By__c = "Website";
            leadobj.AESL_WhatsApp_Opt_In__c = WhatsAppFlag;

          
            // The ERP mapping is recorded with the normalized ClassStudying before the remote call
            // is made.
            string result = _dr.StudentERPMapping(SDID, erpCourse, TermId, "Website", center, Campaign, ClassStudying);
            // The lead is wrapped in a list because the request payload carries its leads in a
            // records list.
            List<IxriDor.ViewModel.PririroViewModels.LeadObject> lslist = new List<LeadObject>();
            lslist.Add(leadobj);
            // An empty or "null" SDID becomes 0 so the conversion to long succeeds. A non-numeric SDID still
            // throws here.
            if (String.IsNullOrEmpty(SDID) || SDID == "null") SDID = "0"; 
            // The resolved CourseTypeName is passed on, not the short code. WebMessage becomes the
            // remark text posted after the lead call.
            string returnresult = SaleforceapicallSaveLead(lslist, Convert.ToInt64(SDID), Psid, USID, CourseTypeName, WebMessage);
            return returnresult;
        }



        
        public string SaleforceapicallSaveLead(List<LeadObject> kl, long SDID, string PSID, string USID, string CourseTypename, string Meassage = "")
        {
            string resultUSid = "";
            string result = "";
            string ErrorMsg = "";
            string saleforcestatus = "";
            
            string SFDCUSID = "";
            string SFDCSDID = "";
            string SFDCQuoteID = "";
            string SFDCQuoteHeaderID = "";
            string SFDCOPPORTUNITYID = "";
            string SFDCLEADID = "";
            string SFDCACCOUNTID = "";
            try
            {
                // A mapping row with blank remote IDs is written before the call, so the student
                // has a row even if the call fails.
                _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, "", "", "", DateTime.Now, DateTime.Now);  
                LbObject lbobj = new LbObject();
                lbobj.records = kl;
                string rowobj12 = JsonConvert.SerializeObject(lbobj);
                // The request JSON is kept here so the catch block can log the payload along with
                // the exception.
                ErrorMsg = rowobj12;
                System.IO.Stream dataStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(rowobj12 ?? ""));
                string postTaskResult = new BussinessObject.SalesForce.SalesForceBL().InsertLeadSalesforce(dataStream).ToString();
                result = postTaskResult;
                if (!string.IsNullOrEmpty(result))
                {
                    // Parsing strips "[{" and "}]" and splits the text on commas. Each piece's
                    // value is the text after its first colon, with backslashes and quotes
                    // removed. For example, "success":true gives "true". A value that itself
                    // contains a comma or colon comes out cut short.
                    var StudentResult = result.Replace("[{", "").Replace("}]", "").ToString();
                    var aList = StudentResult.Split(',');
                    for (int kk = 0; kk < aList.Length; kk++)
                    {
                        var arr = aList[kk];
                        // Success is read only from the second piece. The branches are checked in
                        // order and the first key found in a piece wins, so a piece mentioning two
                        // keys fills only the earlier one.
                        if (arr.Contains("success") && kk==1)
                        {
                            saleforcestatus = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                        }
                        else if (arr.Contains("us_id"))
                        {
                            SFDCUSID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                            // A literal null in the reply is stored as empty, but it still adds a
                            // bare "@" to the result.
                            if (SFDCUSID == "null") SFDCUSID = string.Empty;
                            resultUSid = resultUSid + "@" + SFDCUSID;
                            // USID is replaced by the reply's value, even an empty one, so the
                            // later mapping rows use what the service returned.
                            USID = SFDCUSID;
                        }
                        else if (arr.Contains("sfdc_sdid"))
                        {
                            SFDCSDID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                            if (SFDCSDID == "null") SFDCSDID = string.Empty;
                            resultUSid = resultUSid + "@" + SFDCSDID;                     
                            // SDID is replaced only by a non-empty value. A non-numeric value
                            // throws here, and the catch below logs it.
                            if (SFDCSDID!=null&&SFDCSDID!=""&&SFDCSDID!="null") SDID = Convert.ToInt64(SFDCSDID);                            
                        }
                        else if (arr.Contains("sfdc_quotelineitem_id"))
                        {
                            SFDCQuoteID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                        }
                        else if (arr.Contains("sfdc_quote_id"))
                        {
                            SFDCQuoteHeaderID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                        }
                        else if (arr.Contains("sfdc_opportunity_id"))
                        {
                            SFDCOPPORTUNITYID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                        }
                        else if (arr.Contains("sfdc_lead_id"))
                        {
                            // Unlike the other fields, the lead ID also has newline characters
                            // removed before it is stored.
                            SFDCLEADID = arr.Split(':')[1].ToString().Replace(System.Environment.NewLine, string.Empty).Replace("\\", string.Empty).Replace("\"", "").Trim();
                            resultUSid = resultUSid + "@" + SFDCLEADID;
                        }
                        else if (arr.Contains("sfdc_account_id"))
                        {
                            SFDCACCOUNTID = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                        }

                    }
                    // The case-insensitive "true" stores a second mapping row that now holds the
                    // lead, account and opportunity IDs.
                    if (saleforcestatus.ToUpper()=="TRUE")
                    {
                        _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, SFDCLEADID, SFDCACCOUNTID, SFDCOPPORTUNITYID, DateTime.Now, DateTime.Now);
                    }
                    // An opportunity is attempted only when the lead call reports false and still
                    // returns both a lead ID and an account ID that are non-empty.
                    if (saleforcestatus.ToUpper()=="FALSE"&&SFDCLEADID!=""&SFDCLEADID!=null&&SFDCACCOUNTID!=""&&SFDCACCOUNTID!=null&&SFDCACCOUNTID!="null")
                    {   
                        bool checkupdate = false;
                        OpportunityObject opobj = new OpportunityObject();
                        var oprecord = new List<OpportunityObject>();
                        var returnmessage = "";
                      // The opportunity is built from the lead list and the returned account ID.
                      opobj = CreateOpportunityObjectModel(kl, SFDCACCOUNTID, CourseTypename);
                            oprecord.Add(opobj);
                            // The lookup uses the USID and SDID set on the lead object, not the
                            // values just parsed. An empty result list throws on [0] and ends up
                            // in the catch below.
                            var studentdetails = _kltdr.getstudentampping(kl[0].AESL_LMS_USID__c, kl[0].AESL_SDID__c);
                            // An opportunity ID already stored switches the next call to update
                            // mode on that ID, instead of inserting a new one.
                            if (!string.IsNullOrEmpty(studentdetails[0].SFOpprotunityID))
                            {
                                checkupdate = true;
                                returnmessage = studentdetails[0].SFOpprotunityID;
                            }
                            returnmessage = SFOpportunityInsertPreOrder(oprecord, SDID, PSID, USID, checkupdate, returnmessage);
                            // The mapping is updated only with a non-empty reply that contains
                            // neither "error" nor "duplicate". A "DUPLICATE_VALUE:..." reply
                            // therefore never reaches this row.
                            if (!returnmessage.ToLower().Contains("error") && !returnmessage.ToLower().Contains("duplicate") && returnmessage != "" )
                            {
                              _dr.Insert_Tbl_Student_ID_Mapping_Master(USID, SDID, PSID, SFDCLEADID, SFDCACCOUNTID, returnmessage, DateTime.Now, DateTime.Now);
                            }
                    }
                }
                // The log records the request, the raw reply and the SDID, which the reply may
                // have replaced.
                _dr.InsertSaleForceLeadLog(SDID, rowobj12.ToString(), result, "Website");

            }
            catch (Exception ex)
            {
                // The catch logs the request JSON together with the inner exception and the
                // message. The reply may still be empty at this point.
                _dr.InsertSaleForceLeadLog(Convert.ToInt64(SDID), ErrorMsg + ex.InnerException + ex.Message.ToString(), result, "Website");
            }
            // The remark step runs after the try/catch, so it also runs when the lead call failed.
            if (Meassage != "")
            {
                List<RemarksSF> lbremarks = new List<RemarksSF>();
                // The remark is attached to the opportunity ID when a usable one was parsed.
                // Otherwise it goes to the lead ID, which may be empty.
                if (SFDCOPPORTUNITYID != "" && SFDCOPPORTUNITYID != "no" && SFDCOPPORTUNITYID != null && SFDCOPPORTUNITYID != "null")
                {
                    lbremarks = SFDCREmarkInsert(SDID.ToString(), Meassage, SFDCOPPORTUNITYID);
                }
                else
                {
                    lbremarks = SFDCREmarkInsert(SDID.ToString(), Meassage, SFDCLEADID);
                }
                var reulttask2 = SaleforceapicallForRemarks(lbremarks, Convert.ToInt64(SDID), "Website");
            }
            return resultUSid;
        }

     /// <summary>
     /// Inserts opportunities or, when CheckUpdate is set, updates OpportunityID instead. It
     /// returns the parsed ID, "DUPLICATE_VALUE:&lt;id&gt;" for a duplicate, "error" for other
     /// reported errors, OpportunityID in update mode, or "" when an exception stops it before any
     /// of these is set.
     /// </summary>
     public string SFOpportunityInsertPreOrder(List<OpportunityObject> kl, long SDID, string PSID, string USID, bool CheckUpdate, string OpportunityID)
        {
            string id = "";
            string result = "";
            // The JSON is built outside the try block so the catch block can log it.
            string json = JsonConvert.SerializeObject(new OppObject { records = kl });
            try
            {
                if (null != json && !CheckUpdate)
                {

                    System.IO.Stream dataStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json ?? ""));
                    string postTaskResult = new BussinessObject.SalesForce.SalesForceBL().InsertOpportunity(dataStream).ToString();
                    result = postTaskResult;
                    // After the brackets are stripped, the reply is parsed and written back out by
                    // Json.NET as indented text. Each comma piece then holds a line break and a
                    // space after its colon, and Trim removes both.
                    String strtext = JsonConvert.DeserializeObject(postTaskResult.Replace("[{", "").Replace("}]", "")).ToString();
                    var aList = strtext.Split(',');
           
                    var Sfdosuccess="";
                    var opporid = "";
                    for (int kk = 0; kk < aList.Length; kk++)
                    {
                        var arr = aList[kk];
                        if (arr.Contains("success") && kk==1)
                        {
                            // For this reply, dots are removed from every parsed value along with
                            // the quotes and backslashes.
                            Sfdosuccess = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace(".", "").Trim();
                        }
                        else if (arr.Contains("sfdc_account_id"))
                        {
                             opporid = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace(".", "").Trim();
                        }
                        else if (arr.Contains("id"))
                        {
                            id = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim();
                        }

                    }
                    // Spaces are removed because the indented output writes "hasErrors": true with
                    // a space. The lowercase test then matches it.
                    if (strtext.ToLower().Replace(" ", "").Contains("haserrors\":true"))
                    {
                        // A duplicate is recognized only when the piece that last set id carries
                        // DUPLICATE_VALUE.
                        if (id.ToUpper().Contains("DUPLICATE_VALUE"))
                        {
                            // Reads from "result", which holds the raw insert reply. The
                            // duplicate record ID is taken from its ninth colon-separated part.
                            var duplicateErrorPart = result.Split(':')[8].ToString();
                            // Only the part before the first comma of that ninth piece is kept,
                            // then cleaned of quotes, braces, backslashes and dots.
                            var duplicateRecordId = duplicateErrorPart.Split(',')[0].ToString();
                            id = "DUPLICATE_VALUE:" + duplicateRecordId.Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Replace(".", "").Trim();
                            // The existing record's ID is the text after the first colon of the
                            // rebuilt id.
                            var OpporID = id.Split(':')[1].ToString();
                            UpdateOpportunity opupdateobj = new UpdateOpportunity();
                            // The update is built only from the first opportunity in the list.
                            opupdateobj = UpdateOpportunityObjectModel(kl[0].AESL_Next_Follow_up_date__c,
                            OpporID,
                            kl[0].AESL_School_Name__c,
                            kl[0].AESL_Class_LKP__c,
                             "",
                                kl[0].LeadSource,
                             "", "",
                              kl[0].AESL_PS_Created_By__c,
                              kl[0].AESL_WhatsApp_Opt_In__c, ""
                             );
                            var opp_new = new List<UpdateOpportunity>();
                            opp_new.Add(opupdateobj);
                            // After this update, the method still returns the
                            // "DUPLICATE_VALUE:<id>" form, whatever the update returns.
                            var result3 = SaleforceOpportunityUpdate(opp_new, Convert.ToInt64(SDID));
                            if (result3 == "" || result3 == null || result3 == "null" || result3 == "no" || result3 == "error")
                            {
                                //Nothing to Write Here!.
                            }
                        }
                        else
                        {
                            // Any error that is not a duplicate collapses to "error", and the
                            // caller checks for that text.
                            id = "error";
                        }
                    }
                    // This log entry is written only on the insert path and only when no exception
                    // occurs.
                    _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), result, "Website");

                }
                // Update mode skips the insert entirely. It returns the OpportunityID it was
                // given, whatever the update returns.
                if (null != json && CheckUpdate)
                {
                    id = OpportunityID;
                    UpdateOpportunity updateobj = new UpdateOpportunity();
                    updateobj = UpdateOpportunityObjectModel(kl[0].AESL_Next_Follow_up_date__c,
                            id,
                            kl[0].AESL_School_Name__c,
                            kl[0].AESL_Class_LKP__c,
                            "",
                                kl[0].LeadSource,
                             "", "",
                             kl[0].AESL_PS_Created_By__c,
                             kl[0].AESL_Source__c,
                              kl[0].AESL_WhatsApp_Opt_In__c
                             );
                    var newlist = new List<UpdateOpportunity>();
                    newlist.Add(updateobj);
                    var result2 = SFOpportunityUpdatePreOrder(newlist, Convert.ToInt64(SDID));
                    if (result2 == "" || result2 == null || result2 == "null" || result2 == "no" || result2 == "error")
                    {
                        //Nothing to do here
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch logs the full exception text, and id keeps whatever value had already
                // been set.
                _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), ex.ToString(), "Website");
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return id;
        }
     /// <summary>
     /// Posts opportunity updates and returns the value of the last reply piece containing "id". It
     /// returns "error" when the reply reports errors or when an exception is thrown. kl must hold
     /// at least one item, because the log calls both here and in the catch read kl[0].
     /// </summary>
     public string SFOpportunityUpdatePreOrder(List<UpdateOpportunity> kl, long SDID)
     {
         string id = "";
         string result = "";
         string json = JsonConvert.SerializeObject(new UpdateOpp { records = kl });
         try
         {

             if (null != json)
             {
                 System.IO.Stream dataStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json ?? ""));
                 string postTaskResult = new BussinessObject.SalesForce.SalesForceBL().UpdateOpportunity(dataStream).ToString();
                 // The reply is parsed the same way as in the insert method, but dots are kept in
                 // the values.
                 String strtext = JsonConvert.DeserializeObject(postTaskResult.Replace("[{", "").Replace("}]", "")).ToString();
                 var aList = strtext.Split(',');
                     var Sfdosuccess="";
                     var opporid = "";
                 for (int kk = 0; kk < aList.Length; kk++)
                 {
                     var arr = aList[kk];
                     if (arr.Contains("success") && kk==1)
                     {
                         Sfdosuccess = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                     }
                     else if (arr.Contains("sfdc_account_id"))
                     {
                          opporid = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Trim();
                     }
                     else if (arr.Contains("id"))
                     {
                         id = arr.Split(':')[1].ToString().Replace("\\", string.Empty).Replace("\"", "").Replace("}", "").Replace("{", "").Trim();
                     }

                 }
                 // Any reported error replaces the parsed ID with "error".
                 if (strtext.ToLower().Replace(" ", "").Contains("haserrors\":true"))
                 {
                     id = "error";
                 }

             }
             // The log entry is tagged with the first record's modified-by value instead of a
             // fixed "Website".
             _dr.InsertSaleForceOpportunityLog(SDID, json.ToString(), result, kl[0].AESL_PS_Modified_By__c);
         }
         catch (Exception ex)
         {
             _dr.InsertSaleForceOpportunityLog(SDID, ex.ToString(), result, kl[0].AESL_PS_Modified_By__c);
             // Every exception also yields "error", so callers cannot tell a failed call from an
             // error the service reported.
             id = "error";
             ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
         }
         return id;
     }
    }
}
