/*
 * Captures website leads and serves concession and admit-card lookups for PririroBL.
 * SaveStudentWebsiteUTM_Main_BYPass runs the full lead path in one method. It fixes the course id
 * and class from sourceS and resolves course type, medium and stream through _kltdr. It then looks
 * up existing student ids, creates a lead through SalesForceSaveLead and saves the student with
 * _dr only when no SDID comes back, and finally stores UTMs, starts a callback thread and writes a
 * Redis record. The V2 path hands everything to SalesForceSaveLead_V2, which builds one
 * LMSByPassLeadModel record and posts it as JSON. The stream-based methods read a body through
 * get1MbBytes, call ErpData or an HTTP endpoint, and log the exchange through ExLog.InsertAPILog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxriDor.DataRepository.Pririro;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using System.Web.Script.Serialization;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using IxriDor.DataRepository.LorrinexDigital;
using System.IO;
using IxriDor.ViewModel;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.ViewModel.PririroViewModels;
using System.Configuration;
using IxriDor.App_Code.ApiUtil;
using System.Reflection;
using Newtonsoft.Json;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Returns "USID@SDID" whenever an SDID longer than three characters is found or created.
        /// If FirstName or Mobile is blank, it returns the starting error text. If a lead is
        /// created but SDID stays short, it returns whatever _dr.SaveStudentDetailBySF_Bypass
        /// returned. Any uncaught exception returns the exception message. The callback step sits
        /// outside the name and mobile check, so it runs on every call that asks for it, even when
        /// no ids were found.
        /// </summary>
        public string SaveStudentWebsiteUTM_Main_BYPass(string FirstName, string LastName, string Mobile, string Email, string City, string State,
            string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId,
            string UtmCampaign, string UtmMedium, string Gclid, string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string ErpCourse = "",
           string TermId = "", string LeadPriority = "", string LeadType = "", string DOB = "", string Campaign = "", bool ResponseInCallBackURL = false, string strClass = "",
           string CourseId = "", string CenterCode = "", string Voucherid = "", string ResponseInCallBackURLLink = "", string ResponseCallID = "", string WebMessage = "",
           string sourceS = "", string SignupType = "", bool OTPverified = false, string FatherName = "", string PinCode = "", string WebEngageId = "", string CountryCode = "", string WhatsAppflag = "")
        {
            SalesForceBL lmsBL = new SalesForceBL();
            // Stays as the reply when FirstName or Mobile is blank, or when neither the lookup nor
            // the lead save yields an SDID and _dr is never called.
            string response = "Error occured First Name and Mobile No  Mandatory";
            string Responselmsupdate = "";
            try
            {
                // Thread and Ts are only used to start the callback on a background thread near
                // the end.
                Thread Thread = null;
                ThreadStart Ts = null;
                // USID and SDID stay empty until filled from the lookup reply or the lead-save
                // reply; SDID's length decides whether UTMs, Redis and the final "USID@SDID" reply
                // happen.
                string USID = "";
                string SDID = "";
                string ErpCourseType = "";
                string Webfrom = "Website";
                string Multiplestudent = "";
                if (!string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(Mobile))
                {
                    // The keywords are tested in order, so the first matching branch wins. For
                    // example, sourceS "Foundation batch" with CourseId "711021" hits the
                    // foundation test before the medical one and ends as CourseId "711023", with
                    // strClass "8" if it was empty. A sourceS that contains both "engineering" and
                    // "medical" maps to "711022".
                    if (!string.IsNullOrEmpty(sourceS))
                    {
                        if (sourceS.ToLower().Contains("engineering") || CourseId == "711022")
                        {
                            CourseId = "711022";
                            if (string.IsNullOrEmpty(strClass))
                            {
                                strClass = "11";
                            }
                        }
                        else if (sourceS.ToLower().Contains("foundation") || CourseId == "711023")
                        {
                            CourseId = "711023";
                            if (string.IsNullOrEmpty(strClass))
                            {
                                strClass = "8";
                            }
                        }
                        else if (sourceS.ToLower().Contains("medical") || CourseId == "711021")
                        {
                            CourseId = "711021";
                            if (string.IsNullOrEmpty(strClass))
                            {
                                strClass = "11";
                            }
                        }
                        // Source becomes "0" for every non-empty sourceS, whether or not a keyword
                        // matched. It is passed on to SalesForceSaveLead and later converted with
                        // Convert.ToInt32 for the student save.
                        Source = "0";
                    }
                    string strmedium = "";
                    string erpstream = "";
                    string erpcenter = "";
                    // With ErpCourse given and all of CourseId, TermId, strClass and CenterCode
                    // present, the course type comes from GetErpCourseType. Otherwise
                    // GetErpCourseClass supplies it together with a center code. Without
                    // ErpCourse, ErpCourse is set to CourseId first. The lists are read as type,
                    // medium, stream and center by position, and only when they hold more than one
                    // entry; otherwise all three values stay empty.
                    if (!string.IsNullOrEmpty(ErpCourse))
                    {
                        if (!string.IsNullOrEmpty(CourseId) && !string.IsNullOrEmpty(TermId) && !string.IsNullOrEmpty(strClass) && !string.IsNullOrEmpty(CenterCode))
                        {
                            List<string> lststage = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                            if (lststage != null && lststage.Count > 1)
                            {
                                ErpCourseType = lststage[0];
                                strmedium = lststage[1];
                                erpstream = lststage[2];
                            }
                        }
                        else
                        {
                            List<string> lstcourse = _kltdr.GetErpCourseClass(CourseId, TermId);
                            if (lstcourse != null && lstcourse.Count > 1)
                            {
                                ErpCourseType = lstcourse[0];
                                strmedium = lstcourse[1];
                                erpstream = lstcourse[2];
                                erpcenter = lstcourse[3];
                                // The ERP center replaces both CenterCode and CentreID, so the
                                // student lookup and the lead save both use it instead of the
                                // caller's value.
                                CenterCode = erpcenter;
                                CentreID = CenterCode;
                            }
                        }
                    }
                    else
                    {
                        ErpCourse = CourseId;
                        List<string> lststage = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                        if (lststage != null && lststage.Count > 1)
                        {
                            ErpCourseType = lststage[0];
                            strmedium = lststage[1];
                            erpstream = lststage[2];
                        }
                    }
                    // The mapped stream id replaces the caller's StrmCsrsMasterId for the lead.
                    // The same value is converted with Convert.ToInt32 for the student save, so a
                    // non-numeric mapping ends in the outer catch.
                    string erpstreamid = _kltdr.GetStreamMapping(ErpCourseType, TermId, erpstream, strmedium);
                    StrmCsrsMasterId = erpstreamid;
                    // SDID is still empty at this point, so this block runs for every request that
                    // passed the name and mobile check.
                    if (SDID == "")
                    {
                        // With several words, FirstName keeps the first word and LastName takes
                        // the second; any later words are dropped, so "Ab Cd Ef" gives "Ab" and
                        // "Cd". A single word with no LastName gets LastName ".". A one-character
                        // single word is joined to LastName, so "A" with "Bc" becomes "ABc" and
                        // ".". Because Split(' ') keeps empty entries, "Ab  Cd" gives an empty
                        // LastName.
                        string[] names = FirstName.Split(' ');
                        if (names.Count() > 1)
                        {
                            FirstName = names[0].ToString();
                            LastName = names[1].ToString();
                        }
                        else if (string.IsNullOrEmpty(LastName) || string.IsNullOrWhiteSpace(LastName))
                        {
                            FirstName = FirstName;
                            LastName = ".";
                        }
                        else if (names[0].Count() == 1)
                        {
                            FirstName = FirstName + LastName;
                            LastName = ".";
                        }
                        else
                        {
                            FirstName = FirstName;
                            LastName = LastName;
                        }
                        // A reply containing '@' is read as USID, SDID and a third part at
                        // positions 0, 1 and 2. Any other reply leaves both ids empty, which leads
                        // to creating a new lead.
                        Responselmsupdate = lmsBL.GetUSIDSDIDFromSF(FirstName, LastName, Mobile, "", "", TermId, CentreID, ErpCourse, "");
                        if (Responselmsupdate.Contains('@'))
                        {
                            string[] res = Responselmsupdate.Split('@');
                            USID = res[0];
                            SDID = res[1];
                            Multiplestudent = res[2];
                        }
                        // Only a student with no existing SDID gets a new lead. When an SDID is
                        // found, the method goes straight on to UTMs, the callback and Redis with
                        // the ids it found.
                        if (SDID == "")
                        {
                            // The lookup runs only when Campaign or LeadPriority is missing, and
                            // it fills only the missing one, so caller values are kept. If
                            // priority is still empty afterwards, it falls back by course type
                            // compared in lower case: dlp gives 8, rcc 1, itut or icon 2, prim 11.
                            // Any other type leaves it empty.
                            if (string.IsNullOrEmpty(Campaign) || string.IsNullOrEmpty(LeadPriority))
                            {
                                List<string> getlstCampPri = _kltdr.GetLeadCampaignSF(CourseId, TermId, sourceS, ErpCourseType);
                                if (getlstCampPri != null && getlstCampPri.Count > 1)
                                {
                                    if (string.IsNullOrEmpty(LeadPriority))
                                    {
                                        LeadPriority = getlstCampPri[0];
                                    }
                                    if (string.IsNullOrEmpty(Campaign))
                                    {
                                        Campaign = getlstCampPri[1];
                                    }
                                }
                                if (string.IsNullOrEmpty(LeadPriority))
                                {
                                    if (ErpCourseType.ToLower() == "dlp")
                                    {
                                        LeadPriority = "8";
                                    }
                                    else if (ErpCourseType.ToLower() == "rcc")
                                    {
                                        LeadPriority = "1";
                                    }
                                    else if (ErpCourseType.ToLower() == "itut" || ErpCourseType.ToLower() == "icon")
                                    {
                                        LeadPriority = "2";
                                    }
                                    else if (ErpCourseType.ToLower() == "prim")
                                    {
                                        LeadPriority = "11";
                                    }
                                }
                            }

                            // Together with the check that follows, itut and icon leads are always
                            // sent with OTPverified true whatever the country code; every other
                            // course type keeps the caller's value.
                            if (ErpCourseType.ToLower() == "itut" || ErpCourseType.ToLower() == "icon")
                            {
                                if (!string.IsNullOrEmpty(CountryCode) && CountryCode != "IND")
                                {
                                    OTPverified = OTPverified;
                                }
                                else
                                {
                                    OTPverified = true;
                                }
                            }
                            else
                            {
                                OTPverified = OTPverified;
                            }

                            if (ErpCourseType.ToLower() == "itut" || ErpCourseType.ToLower() == "icon")
                            {
                                OTPverified = true;
                            }

                            // The reply is split on '@' with USID at position 1 and SDID at
                            // position 2, not the positions used for the lookup reply. The student
                            // is saved through _dr only when both ids are non-empty. Its result
                            // becomes the reply unless SDID turns out longer than three
                            // characters, in which case it is overwritten with "USID@SDID" below.
                            string lmsres = SalesForceSaveLead(StrmCsrsMasterId.ToString(), USID, FirstName, LastName, Email, DOB, "IND",
                           PinCode, Mobile, "M", FatherName, "", Mobile, "", State, City, "", "", strClass, InquiryStatus.ToString(),
                           SDID.ToString(), StrmCsrsMasterId.ToString(), CentreID.ToString(), ErpCourse.ToString(), TermId.ToString(), "", "", null, CenterCode,
                           "1", "", "", UtmSource, "", "", FatherName, UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, "", "",
                           LeadPriority, LeadType, Campaign, Source, WebMessage, sourceS, Remarks, OTPverified, WhatsAppflag);
                            if (lmsres.Contains('@'))
                            {
                                string[] res = lmsres.Split('@');
                                USID = res[1];
                                SDID = res[2];
                                if (USID != "" && SDID != "" && SDID != null)
                                    response = _dr.SaveStudentDetailBySF_Bypass(FirstName, LastName, Mobile, Email, City, State, Convert.ToInt32(Source),
                                     Convert.ToInt32(erpstreamid), CentreID, InquiryStatus, Remarks, Webfrom, USID, SDID,
                                     strClass, TermId, CourseId, sourceS, USID, FatherName, DOB, PinCode);
                            }
                        }
                    }
                }

                // The SDID must parse as a long; a non-numeric SDID throws into the outer catch,
                // and the exception message is returned instead of the ids.
                if (SDID.Length > 3)
                {
                    long lgSDID = Convert.ToInt64(SDID);
                    _dr.AddUTMS(lgSDID, UtmId, UtmSource, UtmCampaign, UtmMedium, Gclid, Webfrom);
                }
                // The two callbacks of SaveStudentWebsiteUTM_Main: to the voucher callback URL, or to the caller's own link.
                void thread1() { ResponseByCallBack(Voucherid, USID, SDID, ResponseInCallBackURLLink); }
                void thread2() { ResponseByCallBackGeneric(ResponseCallID, USID, SDID, "", ResponseInCallBackURLLink); }
                try
                {
                    // The callback runs on a new thread so the reply does not wait for it. With
                    // neither a callback link nor a call id given, the voucher callback is used;
                    // otherwise the generic one gets the link. Exceptions raised inside the thread
                    // itself are not caught by this try.
                    if (ResponseInCallBackURL)
                    {
                        if (ResponseInCallBackURLLink == "" && ResponseCallID == "")
                        {
                            if (Ts == null) { Ts = new ThreadStart(thread1); };
                            Thread = new Thread(Ts);
                            Thread.Start();
                        }
                        else
                        {
                            if (Ts == null) { Ts = new ThreadStart(thread2); };
                            Thread = new Thread(Ts);
                            Thread.Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure creating or starting the callback thread is only logged; the reply
                    // is still decided by the SDID check below.
                    IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }

                string resp = "";
                // A Redis failure is logged and does not change the reply. The reply is then set
                // to "USID@SDID", replacing any earlier text, and the API log records the mobile
                // number as the request and that pair as the reply.
                if (SDID.Length > 3)
                {
                    try
                    {
                        RedisInsert redi = new RedisInsert();
                        redi.RedissData(USID, Mobile, Mobile, FirstName, LastName, CentreID, Webfrom, Voucherid, SDID);
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex);
                    }
                    response = USID + "@" + SDID;
                    ExLog.InsertAPILog("SaveStudentWebsite", "Mitevik", Mobile, response);
                }
            }
            catch (Exception ex)
            {
                // Any exception not caught by the inner blocks returns its message as the reply,
                // including parse failures of Source, the stream id or the SDID.
                response = ex.Message;
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return response;
        }

        /// <summary>
        /// Forwards every argument unchanged to SalesForceSaveLead_V2 and returns its reply. Unlike
        /// the first method, this path does not check for a name or mobile, save the student, store
        /// UTMs, start a callback or write to Redis. SalesForceSaveLead_V2 turns its own errors
        /// inside its try into "Failure", so the catch here mostly sees errors raised before that
        /// try.
        /// </summary>
        public string SaveStudentWebsiteUTM_Main_BYPass_V2(string FirstName, string LastName, string Mobile, string Email, string City, string State,
           string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId,
           string UtmCampaign, string UtmMedium, string Gclid, string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string ErpCourse = "",
          string TermId = "", string LeadPriority = "", string LeadType = "", string DOB = "", string Campaign = "", bool ResponseInCallBackURL = false, string strClass = "",
          string CourseId = "", string CenterCode = "", string Voucherid = "", string ResponseInCallBackURLLink = "", string ResponseCallID = "", string WebMessage = "",
          string sourceS = "", string SignupType = "", bool OTPverified = false, string FatherName = "", string PinCode = "", string WebEngageId = "",
          string CountryCode = "", string WhatsAppflag = "", string StudentImageUrl = "", string PDFPath = "", string EVTELIOLocation = "")
        {
            SalesForceBL lmsBL = new SalesForceBL();
            string response = "Error occured First Name and Mobile No  Mandatory";
            string Responselmsupdate = "";

            try
            {
                string USID = "";
                string SDID = "";
                string ErpCourseType = "";
                string Webfrom = "Website";
                string Multiplestudent = "";

                response = SalesForceSaveLead_V2(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId, CentreID, InquiryStatus, Remarks,
                    UtmSource, UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, ErpCourse, TermId, LeadPriority, LeadType, DOB, Campaign,
                    ResponseInCallBackURL, strClass, CourseId, CenterCode, Voucherid, ResponseInCallBackURLLink, ResponseCallID, WebMessage,
                    sourceS, SignupType, OTPverified, FatherName, PinCode, WebEngageId, CountryCode, WhatsAppflag, StudentImageUrl, PDFPath, EVTELIOLocation);

            }
            catch (Exception ex)
            {
                response = ex.Message;
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return response;
        }

        /// <summary>
        /// Builds a single lead record from the arguments and posts it through CallLMSByPassAPI. It
        /// returns the API's reply text, or "Failure" if any step inside the outer try throws. In
        /// that case nothing is logged through InsertLMSByPassLogs.
        /// </summary>
        public string SalesForceSaveLead_V2(string FirstName, string LastName, string Mobile, string Email, string City, string State,
            string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId,
            string UtmCampaign, string UtmMedium, string Gclid, string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "", string ErpCourse = "",
           string TermId = "", string LeadPriority = "", string LeadType = "",
           string DOB = "", string Campaign = "", bool ResponseInCallBackURL = false, string strClass = "", string CourseId = "", string CenterCode = "", string Voucherid = "", string ResponseInCallBackURLLink = "",
           string ResponseCallID = "", string WebMessage = "", string sourceS = "", string SignupType = "", bool OTPverified = false, string FatherName = "", string PinCode = "", string WebEngageId = "", string CountryCode = "", string WhatsAppflag = "", string StudentImageUrl = "", string PDFPath = "", string EVTELIOLocation = "")
        {
            LmsByPassModel lmsByPassModel = new LmsByPassModel();
            LMSByPassLeadModel lmsModel = new LMSByPassLeadModel();
            lmsByPassModel.records = new List<object>();
            LorrinexDigitalDR lorrinexDigitalDR = new LorrinexDigitalDR();
            string resultmaillogin = "";
            string InsertStatus = "";
            string ErpCourseType = "";
            string strmedium = "";
            string erpstream = "";
            string lmsCenterCode = "";
            string RequestType = "Lead";
            try
            {
                lmsModel.firstname__c = FirstName;
                lmsModel.lastname__c = LastName;
                lmsModel.Company__c = Mobile;
                lmsModel.Email__c = Email;
                lmsModel.EVTELIO_Father_s_Name__c = FatherName;
                lmsModel.Request_Type__c = RequestType;
                // The "10" default applies to the record only; strClass itself stays empty, so an
                // empty class sends the ERP lookup below to GetErpCourseClass whenever ErpCourse
                // is given.
                lmsModel.Cource_Class__c = string.IsNullOrEmpty(strClass) ? "10" : strClass;
                if (!string.IsNullOrEmpty(DOB))
                {
                    // DOB must be exactly yyyy-MM-dd, such as "2008-03-15". Any other format
                    // throws a FormatException, which the outer catch turns into "Failure" before
                    // anything is posted.
                    lmsModel.EVTELIO_Date_Of_Birth__c = DateTime.ParseExact(DOB, "yyyy-MM-dd", CultureInfo.InvariantCulture).Date;
                }
                lmsModel.Source_S__c = sourceS;
                lmsModel.Course_ID__c = CourseId;
                // Source "0" means the lead source comes from sourceS. Any other non-empty Source
                // is translated through _dr.GetLMSsource, and an empty Source gives "Website".
                // Whatever the branch, an empty result is replaced by "Website", so Source "0"
                // with an empty sourceS also ends as "Website".
                if (Source == "0")
                {
                    lmsModel.LeadSource__c = sourceS;
                }
                else if (!string.IsNullOrEmpty(Source))
                {
                    lmsModel.LeadSource__c = _dr.GetLMSsource(Source);
                }
                else
                {
                    lmsModel.LeadSource__c = "Website";
                }
                if (string.IsNullOrEmpty(lmsModel.LeadSource__c))
                {
                    lmsModel.LeadSource__c = "Website";
                }
                lmsModel.EVTELIO_UTM_Campaign__c = UtmCampaign;
                lmsModel.EVTELIO_UTM_Medium__c = UtmMedium;
                lmsModel.EVTELIO_UtmId__c = UtmId;
                lmsModel.EVTELIO_UTM_Source__c = UtmSource;
                lmsModel.EVTELIO_UTM_Other1__c = UtmOther1;
                lmsModel.EVTELIO_UTM_Other2__c = UtmOther2;
                lmsModel.EVTELIO_Area_Code__c = PinCode;
                // Only "IN" is rewritten, to "IND"; every other code, including an empty one, is
                // sent as given.
                lmsModel.EVTELIO_Country__c = CountryCode == "IN" ? "IND" : CountryCode;
                // This raw campaign name is replaced further down by the id from GetCampaignSFID.
                // It survives only if that block throws before then.
                lmsModel.EVTELIO_Campaign_Name__c = Campaign;
                lmsModel.EVTELIO_UTM_Other3__c = UtmOther3;
                lmsModel.ERP_Course_Code__c = ErpCourse;
                lmsModel.Term__c = TermId;
                lmsModel.EVTELIO_Student_Image_Url__c = StudentImageUrl;
                lmsModel.EVTELIO_PDF_Path__c = PDFPath;
                // The ERP course is resolved the same way as in SaveStudentWebsiteUTM_Main_BYPass.
                // On the GetErpCourseClass branch, the fourth entry becomes CenterCode and
                // CentreID as well as lmsCenterCode.
                if (!string.IsNullOrEmpty(ErpCourse))
                {
                    if (!string.IsNullOrEmpty(CourseId) && !string.IsNullOrEmpty(TermId) && !string.IsNullOrEmpty(strClass) && !string.IsNullOrEmpty(CenterCode))
                    {
                        List<string> lststage = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                        if (lststage != null && lststage.Count > 1)
                        {
                            ErpCourseType = lststage[0];
                            strmedium = lststage[1];
                            erpstream = lststage[2];
                        }
                    }
                    else
                    {
                        List<string> lstcourse = _kltdr.GetErpCourseClass(CourseId, TermId);
                        if (lstcourse != null && lstcourse.Count > 1)
                        {
                            ErpCourseType = lstcourse[0];
                            strmedium = lstcourse[1];
                            erpstream = lstcourse[2];
                            lmsCenterCode = lstcourse[3];
                            CenterCode = lmsCenterCode;
                            CentreID = CenterCode;
                        }
                    }
                }
                else
                {
                    ErpCourse = CourseId;
                    List<string> lststage = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                    if (lststage != null && lststage.Count > 1)
                    {
                        ErpCourseType = lststage[0];
                        strmedium = lststage[1];
                        erpstream = lststage[2];
                    }
                }
                lmsModel.Academic_Career__c = ErpCourseType;
                // This test uses Contains where the priority checks use equality, so any course
                // type holding "itut" or "icon" anywhere is marked "Integrated-Digital Website";
                // every other type, including an empty one, becomes "Outbound".
                if (ErpCourseType.ToLower().Contains("itut") || ErpCourseType.ToLower().Contains("icon"))
                {
                    lmsModel.Inquiry_Type__c = "Integrated-Digital Website";
                }
                else
                    lmsModel.Inquiry_Type__c = "Outbound";
                // Only the exact stream names engineering, medical and foundation, in any case,
                // map to SOE, SOM and SOF; any other stream leaves Stream__c unset.
                if (!string.IsNullOrEmpty(erpstream))
                {
                    if (erpstream.ToLower() == "engineering")
                        lmsModel.Stream__c = "SOE";
                    if (erpstream.ToLower() == "medical")
                        lmsModel.Stream__c = "SOM";
                    if (erpstream.ToLower() == "foundation")
                        lmsModel.Stream__c = "SOF";
                }
                // A non-empty CenterCode is translated with GetCampusCodeForLmsByPass. When
                // CenterCode is empty, lmsCenterCode is empty too, because it is only ever copied
                // into CenterCode, so Branch_Code__c ends up empty.
                if (!string.IsNullOrEmpty(CenterCode))
                {
                    lmsModel.Branch_Code__c = lorrinexDigitalDR.GetCampusCodeForLmsByPass(CenterCode);
                }
                else
                {
                    lmsModel.Branch_Code__c = lmsCenterCode;
                }
                lmsModel.ResponseInCallBackURL__c = ResponseInCallBackURL.ToString();
                // Only the exact spellings shown are recognised: "1", "true" and "True" give "1";
                // "2", "false" and "False" give "0". Anything else, for example "TRUE" or an empty
                // flag, is sent as an empty string.
                if (WhatsAppflag == "1" || WhatsAppflag == "true" || WhatsAppflag == "True")
                {
                    lmsModel.WhatsAppFlag__c = "1";
                }
                else if (WhatsAppflag == "2" || WhatsAppflag == "false" || WhatsAppflag == "False")
                {
                    lmsModel.WhatsAppFlag__c = "0";
                }
                else
                {
                    lmsModel.WhatsAppFlag__c = "";
                }
                lmsModel.WebEngageId__c = WebEngageId;
                lmsModel.SignupType__c = SignupType;
                lmsModel.EVTELIO_Location__c = EVTELIOLocation;
                // Holds the caller's priority so that if the lookup below throws, the record
                // carries that value rather than a partly computed one.
                string givenLeadPriority = LeadPriority;
                try
                {
                    // Campaign and priority are filled the same way as in
                    // SaveStudentWebsiteUTM_Main_BYPass: caller values are kept, missing ones come
                    // from GetLeadCampaignSF, and a still-empty priority falls back by course
                    // type.
                    if (string.IsNullOrEmpty(Campaign) || string.IsNullOrEmpty(LeadPriority))
                    {
                        List<string> getlstCampPri = _kltdr.GetLeadCampaignSF(CourseId, TermId, sourceS, ErpCourseType);
                        if (getlstCampPri != null && getlstCampPri.Count > 1)
                        {
                            if (string.IsNullOrEmpty(LeadPriority))
                            {
                                LeadPriority = getlstCampPri[0];
                            }
                            if (string.IsNullOrEmpty(Campaign))
                            {
                                Campaign = getlstCampPri[1];
                            }
                        }
                        if (string.IsNullOrEmpty(LeadPriority))
                        {
                            if (ErpCourseType.ToLower() == "dlp")
                            {
                                LeadPriority = "8";
                            }
                            else if (ErpCourseType.ToLower() == "rcc")
                            {
                                LeadPriority = "1";
                            }
                            else if (ErpCourseType.ToLower() == "itut" || ErpCourseType.ToLower() == "icon")
                            {
                                LeadPriority = "2";
                            }
                            else if (ErpCourseType.ToLower() == "prim")
                            {
                                LeadPriority = "11";
                            }
                        }
                    }

                    // For itut and icon, OTPverified becomes true unless CountryCode is non-empty
                    // and not "IND". This compares the raw CountryCode, not the mapped country, so
                    // an itut lead with CountryCode "IN" and OTPverified false is sent as false.
                    // Other course types keep the caller's value.
                    if (ErpCourseType.ToLower() == "itut" || ErpCourseType.ToLower() == "icon")
                    {
                        if (!string.IsNullOrEmpty(CountryCode) && CountryCode != "IND")
                        {
                            OTPverified = OTPverified;
                        }
                        else
                        {
                            OTPverified = true;
                        }
                    }
                    else
                    {
                        OTPverified = OTPverified;
                    }
                    lmsModel.EVTELIO_OTP_Verified__c = OTPverified;
                    lmsModel.priority__c = LeadPriority;
                    // The campaign name on the record is replaced by the id that GetCampaignSFID
                    // returns for the resolved Campaign.
                    lmsModel.EVTELIO_Campaign_Name__c = _dr.GetCampaignSFID(Campaign);
                }
                catch (Exception ex)
                {
                    // On failure, the record gets the OTP value reached so far and the caller's
                    // original priority. The campaign field keeps the raw name set earlier,
                    // because the id lookup never completed.
                    lmsModel.EVTELIO_OTP_Verified__c = OTPverified;
                    lmsModel.priority__c = givenLeadPriority;
                    ExLog.SaveExLog("Lead_SFByPass_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
                // An empty campaign is sent as null; Json.NET's default settings write it as a
                // JSON null rather than an empty string.
                if (string.IsNullOrEmpty(lmsModel.EVTELIO_Campaign_Name__c))
                {
                    lmsModel.EVTELIO_Campaign_Name__c = null;
                }
                // The request carries exactly one record, with allOrNone sent as the string
                // "false".
                lmsByPassModel.allOrNone = "false";
                lmsByPassModel.records.Add(lmsModel);

                string data = JsonConvert.SerializeObject(lmsByPassModel);
                // The API reply is returned as received. The request JSON and reply are logged
                // afterwards, so if that logging throws, the caller gets "Failure" even though the
                // API call already went through.
                resultmaillogin = new SalesForceBL().CallLMSByPassAPI(data);

                lorrinexDigitalDR.InsertLMSByPassLogs(RequestType, data, resultmaillogin);
            }
            catch (Exception ex)
            {
                resultmaillogin = "Failure";
                ExLog.SaveExLog("Lead_SFByPass_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return resultmaillogin;


        }


        /// <summary>
        /// Reads the body through get1MbBytes and forwards it, decoded as UTF-8, to the URL in the
        /// GetAIATSAdmitCardURL app setting. The endpoint's reply is returned unchanged. A missing
        /// setting makes ToString throw, which is returned as "Failed " plus the message.
        /// </summary>
        public string GetAIATSAdmitCard(System.IO.Stream data)
        {
            string strResult = "";
            string Content = "";
            string OrderNumber = "";
            string OrderAmount = "";
            string CustomerID = "";
            string CustomerEmail = "";
            string CustomerPhoneNumber = "";
            string PaymentMode = "";
            bool IsFileValid = true;
            string Purpose = string.Empty;
            string PurposeID = string.Empty;
            string dec = string.Empty;
            Byte[] Newdata = new ApiComUtil().get1MbBytes(data);
            // A body over 1,000,000 bytes returns an empty string without calling the endpoint.
            if (Newdata.Length > 1000000)
            {
                IsFileValid = false;
                return string.Empty;
            }
            else
            {
                string jsonData = System.Text.Encoding.UTF8.GetString(Newdata);
                try
                {
                    string AIATSURL = ConfigurationManager.AppSettings["GetAIATSAdmitCardURL"].ToString();
                    strResult = CallMethodGetAIATSAdmitCard(AIATSURL, jsonData, "GetAIATSAdmitCard");
                }
                catch (Exception ex)
                {

                    strResult = ("Failed " + ex.Message.ToString());
                }
                return strResult;
            }
        }


        /// <summary>
        /// POSTs the data as JSON. A 200, 201 or 202 reply returns the body as is, and any other
        /// status that reaches this point returns "Failed :" plus the body. Only WebException is
        /// caught here; other exceptions pass to the caller. Each completed call is logged with the
        /// request and the reply.
        /// </summary>
        public string CallMethodGetAIATSAdmitCard(string url, string data, string logName)
        {
            string Response = "";
            string URL = url;
            try
            {
                var request = WebRequest.Create(URL.ToString()) as HttpWebRequest;
                if (request != null)
                {
                    request.Method = "Post";
                    request.ContentType = "application/json";
                    // The body must be written and the stream closed before GetResponse, which is
                    // what sends the request.
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        string id = data;
                        streamWriter.Write(id);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                    using (var httpResponse = request.GetResponse() as HttpWebResponse)
                    {
                        if (httpResponse.StatusCode == HttpStatusCode.OK ||
                        httpResponse.StatusCode == HttpStatusCode.Created ||
                        httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader reader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = reader.ReadToEnd();
                                Response = result;
                            }
                        }
                        else
                        {
                            using (StreamReader reader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                Response = "Failed :" + reader.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    Response = "Failed :No Request Create";
                }
            }
            catch (WebException ex)
            {
                // HttpWebRequest raises WebException for error statuses, so most failed calls end
                // here with the server's error body prefixed by "Failed :".
                Response = "Failed :" + new StreamReader(ex.Response.GetResponseStream()).ReadToEnd(); ;
            }
            ExLog.InsertAPILog(logName, "Mitevik", data, Response);
            return Response;
        }



        /// <summary>
        /// Reads the body, deserializes it as WebConcessionCategoryModel and logs the raw request.
        /// It then asks ErpData.WebConcessionCategoryERP for the seven model fields and returns the
        /// result as Json.NET text. Deserialization happens outside the try blocks, so a body that
        /// is not valid JSON throws to the caller.
        /// </summary>
        public string WebConcessionCategory(System.IO.Stream data)
        {
            bool IsFileValid = true;
            ErpData erpData = new ErpData();
            string GetConcExAakashianResult = string.Empty;
            string ERPPSId = string.Empty;
            string erpResults = string.Empty;
            Byte[] Newdata = new ApiComUtil().get1MbBytes(data);
            if (Newdata.Length > 1000000)
            {
                IsFileValid = false;
                return string.Empty;
            }
            else
            {

                string jsonData = System.Text.Encoding.UTF8.GetString(Newdata);
                WebConcessionCategoryModel webConcessionWebModel = JsonConvert.DeserializeObject<WebConcessionCategoryModel>(jsonData);
                ExLog.InsertAPILog("WebConcessionCategoryFromERP", "Website", jsonData);
                try
                {
                    // "0" is the reply body when the ERP call throws; that exception is only
                    // logged.
                    GetConcExAakashianResult = "0";

                    try
                    {
                        GetConcExAakashianResult = JsonConvert.SerializeObject(erpData.WebConcessionCategoryERP(webConcessionWebModel.PSID,
                            webConcessionWebModel.BU,
                            webConcessionWebModel.AcadCareer, webConcessionWebModel.AcadGroup, webConcessionWebModel.Term,
                            webConcessionWebModel.Category, webConcessionWebModel.Category_cd));
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                    }

                    // The JSON text is serialized again as a JSON string, then every backslash is
                    // removed. For example, ERP output {"a":1} becomes "{\"a\":1}" and then
                    // "{"a":1}", still wrapped in quotes. A failed call returns "0" with its
                    // quotes, and any backslash inside the ERP data is lost too.
                    JavaScriptSerializer ser = new JavaScriptSerializer();
                    string EncryptData = "";
                    EncryptData = GetConcExAakashianResult;
                    string Encrypresult = ser.Serialize(EncryptData).ToString();
                    ExLog.InsertAPILog("WebConcessionCategoryFromERP", "Website", jsonData, Encrypresult);
                    return Encrypresult.Replace("\\", "");
                }
                catch (Exception ex)
                {
                    return HttpCodeResponse.Failed(ex.Message);
                }
            }

        }




        /// <summary>
        /// Checks that PSID, AcadCareer, BU, Term and Course_ID are all present and returns an
        /// InvalidData status if any is empty. Otherwise it returns GetConcExAakashianERP's result
        /// as Json.NET text, with no second serialization. A null model makes the check throw into
        /// its empty catch, so the ERP call runs, throws and is logged, and the reply is "0".
        /// </summary>
        public string GetConcExAakashian(System.IO.Stream data)
        {
            bool IsFileValid = true;
            ErpData erpData = new ErpData();
            string GetConcExAakashianResult = string.Empty;
            string ERPPSId = string.Empty;
            string erpResults = string.Empty;
            Byte[] Newdata = new ApiComUtil().get1MbBytes(data);
            if (Newdata.Length > 1000000)
            {
                IsFileValid = false;
                return string.Empty;
            }
            else
            {

                string jsonData = System.Text.Encoding.UTF8.GetString(Newdata);
                ConcessionCategoryWebModel webConcessionWebModel = JsonConvert.DeserializeObject<ConcessionCategoryWebModel>(jsonData);
                ExLog.InsertAPILog("GetConcExAakashian", "Website", jsonData);
                try
                {
                    GetConcExAakashianResult = "0";
                    try
                    {
                        if (string.IsNullOrEmpty(webConcessionWebModel.PSID) ||
                            string.IsNullOrEmpty(webConcessionWebModel.AcadCareer) ||
                             string.IsNullOrEmpty(webConcessionWebModel.BU) ||
                              string.IsNullOrEmpty(webConcessionWebModel.Term) ||
                               string.IsNullOrEmpty(webConcessionWebModel.Course_ID))
                            return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.InvalidData, "InvalidData");
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        // If the ERP call throws, the exception is logged and the reply stays "0";
                        // the request and that reply are still written to the API log.
                        GetConcExAakashianResult = JsonConvert.SerializeObject(erpData.GetConcExAakashianERP(webConcessionWebModel.PSID,
                            webConcessionWebModel.AcadCareer,
                            webConcessionWebModel.BU,
                            webConcessionWebModel.Term,
                             webConcessionWebModel.Course_ID));
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                    }

                    ExLog.InsertAPILog("GetConcExAakashian", "Website", jsonData, GetConcExAakashianResult);
                    return GetConcExAakashianResult;
                }
                catch (Exception ex)
                {
                    return HttpCodeResponse.Failed(ex.Message);
                }
            }

        }



        /// <summary>
        /// Follows the same steps as GetConcExAakashian, including the five-field check and the "0"
        /// reply on ERP failure. The difference is that it calls GetConcCatWebERP and logs under
        /// GetConcCatWeb.
        /// </summary>
        public string GetConcCatWeb(System.IO.Stream data)
        {
            bool IsFileValid = true;
            ErpData erpData = new ErpData();
            string GetConcExAakashianResult = string.Empty;
            string ERPPSId = string.Empty;
            string erpResults = string.Empty;
            Byte[] Newdata = new ApiComUtil().get1MbBytes(data);
            if (Newdata.Length > 1000000)
            {
                IsFileValid = false;
                return string.Empty;
            }
            else
            {

                string jsonData = System.Text.Encoding.UTF8.GetString(Newdata);
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ConcessionCategoryWebModel webConcessionWebModel = JsonConvert.DeserializeObject<ConcessionCategoryWebModel>(jsonData);
                ExLog.InsertAPILog("GetConcCatWeb", "Website", jsonData);
                try
                {
                    GetConcExAakashianResult = "0";

                    try
                    {
                        if (string.IsNullOrEmpty(webConcessionWebModel.PSID) ||
                            string.IsNullOrEmpty(webConcessionWebModel.AcadCareer) ||
                             string.IsNullOrEmpty(webConcessionWebModel.BU) ||
                              string.IsNullOrEmpty(webConcessionWebModel.Term) ||
                               string.IsNullOrEmpty(webConcessionWebModel.Course_ID))
                            return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.InvalidData, "InvalidData");
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        // The ERP result is serialized once with Json.NET and returned as that
                        // text.
                        GetConcExAakashianResult = JsonConvert.SerializeObject(erpData.GetConcCatWebERP(webConcessionWebModel.PSID,
                            webConcessionWebModel.AcadCareer,
                            webConcessionWebModel.BU,
                            webConcessionWebModel.Term,
                             webConcessionWebModel.Course_ID));

                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                    }

                    ExLog.InsertAPILog("GetConcCatWeb", "Website", jsonData, GetConcExAakashianResult);
                    return GetConcExAakashianResult;
                }
                catch (Exception ex)
                {
                    return HttpCodeResponse.Failed(ex.Message);
                }
            }

        }

        /// <summary>
        /// The access token is checked with an empty IP, and a failed check returns an InvalidToken
        /// status before any vendor call. The vendor URL comes from getVendorURL under the
        /// "KeltoConcessionnApiTest" key, and the reply is sorted by its text. Any reply containing
        /// "Unprocessable Entity" or "Failed" becomes an UnProcessable status, so a successful body
        /// that happens to contain "Failed" is reported the same way. Exceptions become a Fail
        /// status carrying the message.
        /// </summary>
        public string ConcessionMasterTest(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string giveResult2 = HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.InvalidToken, "");
                return giveResult2;
            }
            else
            {
                try
                {
                    string url = getVendorURL(Data, "KeltoConcessionnApiTest", MethodBase.GetCurrentMethod().Name);

                    string response = CallMethodBasicAuthTest(url, Data, "ConcessionMaster");
                    if (response.Contains("Unprocessable Entity"))
                    {
                        return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.UnProcessable, response);
                    }
                    else
                    {
                        if (response.Contains("Failed"))
                            return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.UnProcessable, response);
                        else
                            return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.Success, response);
                    }
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                    return HttpCodeResponse.GetStatusbyComStatus(ErrorCodes.Fail, ex.Message.ToString());
                }
            }
        }
    }
}
