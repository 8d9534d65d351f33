/*
 * Takes a lead submitted as JSON by a website, checks the caller's access token, and hands the
 * real work to a background thread so the caller gets an Accepted status at once.
 * SaveStudentWebsiteUTM_Main then resolves course, class and stream mappings, looks the student up
 * through SalesForceBL, and saves a new record through DorveFenDR when no SDID comes back. It then
 * stores UTM data, optionally notifies a configured callback page on another thread, builds and
 * posts a SalesForce lead when the SalesForce app setting is Y, and writes a RedisInsert entry.
 * SalesForce maps loose class, stream and course-type values onto fixed codes before filling the
 * LeadObject, and ConvertTimetoTimeZone formats its timestamps. The data-access objects are
 * created once per instance in the constructor and shared by every method.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using IxriDor.DataRepository.Pririro;
using IxriDor.DataRepository.DorveFen;
using IxriDor.DataRepository.SalesForce;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.ViewModel.PririroViewModels;
using System.IO;
using System.Reflection;
using System.Web.SessionState;
using System.Net.Http;
using Newtonsoft.Json;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using IxriDor.Util;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.ViewModel;
using System.Security.Policy;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;
using System.Threading;
namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        public readonly DorveFenDR _dr = null;
        public ErpData _sa;

        public readonly PririroDR _kltdr = null;
        int recursiveCount = 0;
        int recursivecnt = 0;
        /// <summary>
        /// Each instance builds its own data-access objects here; the methods below use them
        /// without null checks, so this constructor must run before any call.
        /// </summary>
        public PririroBL()
        {
            _dr = new DorveFenDR();
            _sa = new ErpData();

            _kltdr = new PririroDR();
        }

        /// <summary>
        /// Ignores both arguments and returns a fixed string, so it can only show that the service
        /// answers.
        /// </summary>
        public string HelloWorld(string accessToken, string voucherId)
        {
            string Response = "Hello world>>>>>>";
            return Response;
        }

        /// <summary>
        /// Entry point for a website lead: Data is a JSON SaveStudentWebsiteUTM object. The method
        /// returns a status string at once, and the lead is processed later on a separate thread.
        /// </summary>
        public string SaveStudentWebsiteUTM(string AccessToken, string Data)
        {
            // The token is checked with an empty IP argument, so only the token decides access
            // here.
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                // A failed check returns the -1 status text without logging or parsing the
                // payload.
                string Response2 = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                return Response2;
            }
            else
            {
                string Response = "";
                try
                {

                    // The raw payload is logged before parsing with an empty response, so even
                    // requests that fail to deserialize leave a log row.
                    ExLog.InsertAPILog("SaveStudentWebsite", "Mitevik", Data, Response, "");
                    // Invalid JSON throws into the catch below and the caller gets "error". A JSON
                    // null literal gives a null Params, which fails at the next line the same way.
                    SaveStudentWebsiteUTM Params = JsonConvert.DeserializeObject<SaveStudentWebsiteUTM>(Data);
                    // Missing state and city become "UN", so later lookups and the saved record
                    // never receive an empty value for them.
                    if (string.IsNullOrEmpty(Params.State))
                        Params.State = "UN";
                    if (string.IsNullOrEmpty(Params.City))
                        Params.City = "UN";
                    // This default lands only on Params.TermId. The threads below pass the TermId
                    // app setting instead, so the request's TermId does not reach
                    // SaveStudentWebsiteUTM_Main.
                    if (string.IsNullOrEmpty(Params.TermId))
                        Params.TermId = ConfigurationManager.AppSettings["TermId"].ToString();
                    // Reading a missing app setting throws on ToString and ends in "error". Every
                    // branch below starts the same call and sets the same Accepted response, so
                    // neither this flag nor ResponseInCallBackURL changes what runs.
                    string bypassFlg = System.Web.Configuration.WebConfigurationManager.AppSettings["LMS_BYPASS_FLAG"].ToString();
                    // A null FirstName throws here and yields "error". LastName is null-coalesced
                    // first, so a missing last name becomes an empty string.
                    Params.FirstName = Params.FirstName.Trim();
                    Params.LastName = (Params.LastName ?? "").Trim();
                    // Remarks from the request are discarded before the lead is passed on.
                    Params.Remarks = "";

                    if (bypassFlg == "OFF")
                    {
                        if (Params.ResponseInCallBackURL)
                        {

                            // The lambda captures Params, so the new thread reads its fields after
                            // this method may have returned. Source goes in as given,
                            // StrmCsrsMasterId is "0", CentreID is empty, LeadType is "IL Manual",
                            // Stream is passed as sourceS, and ErpCourse and TermId come from app
                            // settings.
                            Thread objInsertThreadr = new Thread(() =>
                            {
                                SaveStudentWebsiteUTM_Main(Params.FirstName, Params.LastName, Params.Mobile, Params.Email, Params.City, Params.State, Params.Source, "0", "", Params.InquiryStatus, Params.Remarks, Params.UtmSource, Params.UtmId,
                                      Params.UtmCampaign, Params.UtmMedium, Params.Gclid, Params.UtmOther1, Params.UtmOther2, Params.UtmOther3, System.Configuration.ConfigurationManager.AppSettings["ErpCourse"].ToString(),
                                      System.Configuration.ConfigurationManager.AppSettings["TermId"].ToString(), Params.LeadPriority, "IL Manual", Params.DOB, Params.Campaign, Params.ResponseInCallBackURL, Params.strClass, Params.CourseId, Params.CenterCode,
                                      Params.Voucherid, Params.ResponseInCallBackURLLink, Params.ResponseCallID, Params.WebMessage, Params.Stream, Params.SignupType, Params.OTPverified, Params.FatherName, Params.PinCode, Params.WebEngageId, Params.CountryCode, Params.WhatsAppFlag, Params.EVTELIO_Location__c, Params.NeetMarks, Params.NeetRank, Params.EVTELIO_UtmContent__c);
                            }
                            );
                            // The thread is not joined. The string returned by
                            // SaveStudentWebsiteUTM_Main is dropped, and the caller never sees
                            // whether the save worked.
                            objInsertThreadr.Start();
                            // Status 2 "Accepted" only means the work was queued, not that a
                            // student record exists.
                            Response = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");
                        }
                        else
                        {
                            Thread objInsertThreadr = new Thread(() =>
                            {
                                SaveStudentWebsiteUTM_Main(Params.FirstName, Params.LastName, Params.Mobile, Params.Email, Params.City, Params.State, Params.Source, "0", "", Params.InquiryStatus, Params.Remarks, Params.UtmSource, Params.UtmId,
                                     Params.UtmCampaign, Params.UtmMedium, Params.Gclid, Params.UtmOther1, Params.UtmOther2, Params.UtmOther3, System.Configuration.ConfigurationManager.AppSettings["ErpCourse"].ToString(),
                                     System.Configuration.ConfigurationManager.AppSettings["TermId"].ToString(), Params.LeadPriority, "IL Manual", Params.DOB, Params.Campaign, Params.ResponseInCallBackURL, Params.strClass, Params.CourseId, Params.CenterCode,
                                     Params.Voucherid, Params.ResponseInCallBackURLLink, Params.ResponseCallID, Params.WebMessage, Params.Stream, Params.SignupType, Params.OTPverified, Params.FatherName, Params.PinCode, Params.WebEngageId, Params.CountryCode, Params.WhatsAppFlag, Params.EVTELIO_Location__c, Params.NeetMarks, Params.NeetRank, Params.EVTELIO_UtmContent__c);
                            }
                            );
                            objInsertThreadr.Start();
                            Response = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");
                        }
                    }
                    else
                    {
                        if (Params.ResponseInCallBackURL)
                        {

                            Thread objInsertThreadr = new Thread(() =>
                            {
                                SaveStudentWebsiteUTM_Main(Params.FirstName, Params.LastName, Params.Mobile, Params.Email, Params.City, Params.State, Params.Source, "0", "", Params.InquiryStatus, Params.Remarks, Params.UtmSource, Params.UtmId,
                                      Params.UtmCampaign, Params.UtmMedium, Params.Gclid, Params.UtmOther1, Params.UtmOther2, Params.UtmOther3, System.Configuration.ConfigurationManager.AppSettings["ErpCourse"].ToString(),
                                      System.Configuration.ConfigurationManager.AppSettings["TermId"].ToString(), Params.LeadPriority, "IL Manual", Params.DOB, Params.Campaign, Params.ResponseInCallBackURL, Params.strClass, Params.CourseId, Params.CenterCode,
                                      Params.Voucherid, Params.ResponseInCallBackURLLink, Params.ResponseCallID, Params.WebMessage, Params.Stream, Params.SignupType, Params.OTPverified, Params.FatherName, Params.PinCode, Params.WebEngageId, Params.CountryCode, Params.WhatsAppFlag, Params.EVTELIO_Location__c, Params.NeetMarks, Params.NeetRank, Params.EVTELIO_UtmContent__c);
                            }
                            );
                            objInsertThreadr.Start();
                            Response = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");
                        }
                        else
                        {
                            Thread objInsertThreadr = new Thread(() =>
                            {
                                SaveStudentWebsiteUTM_Main(Params.FirstName, Params.LastName, Params.Mobile, Params.Email, Params.City, Params.State, Params.Source, "0", "", Params.InquiryStatus, Params.Remarks, Params.UtmSource, Params.UtmId,
                                     Params.UtmCampaign, Params.UtmMedium, Params.Gclid, Params.UtmOther1, Params.UtmOther2, Params.UtmOther3, System.Configuration.ConfigurationManager.AppSettings["ErpCourse"].ToString(),
                                     System.Configuration.ConfigurationManager.AppSettings["TermId"].ToString(), Params.LeadPriority, "IL Manual", Params.DOB, Params.Campaign, Params.ResponseInCallBackURL, Params.strClass, Params.CourseId, Params.CenterCode,
                                     Params.Voucherid, Params.ResponseInCallBackURLLink, Params.ResponseCallID, Params.WebMessage, Params.Stream, Params.SignupType, Params.OTPverified, Params.FatherName, Params.PinCode, Params.WebEngageId, Params.CountryCode, Params.WhatsAppFlag, Params.EVTELIO_Location__c, Params.NeetMarks, Params.NeetRank, Params.EVTELIO_UtmContent__c);
                            }
                            );
                            objInsertThreadr.Start();
                            Response = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");
                        }
                    }
                }
                catch (Exception ex)
                {

                    // Only exceptions raised on this thread land here. Failures inside the started
                    // thread are handled by SaveStudentWebsiteUTM_Main itself.
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                    Response = "error";
                }
                return Response;
            }
        }

        /// <summary>
        /// Saves one lead and returns "USID@SDID" when an SDID longer than three characters is
        /// obtained. Otherwise it returns the default error text, the local save's response, or an
        /// exception message. Many optional parameters are passed straight through to SalesForce.
        /// </summary>
        public string SaveStudentWebsiteUTM_Main(string FirstName, string LastName, string Mobile, string Email, string City, string State,
            string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus,
            string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium, string Gclid, string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "",
            string ErpCourse = "", string TermId = "", string LeadPriority = "", string LeadType = "", string DOB = "", string Campaign = "", bool ResponseInCallBackURL = false, string strClass = "",
            string CourseId = "", string CenterCode = "", string Voucherid = "", string ResponseInCallBackURLLink = "", string ResponseCallID = "", string WebMessage = "", string sourceS = "", string SignupType = "", bool OTPverified = false, string FatherName = "", string PinCode = "", string WebEngageId = "",string CountryCode="",string WhatsAppFlag="" , string AESLLocation = "", string NeetMarks = "", string NeetRank = "",string AESL_UtmContent__c="")
        {
            SalesForceBL obj = new SalesForceBL();
            // This text stays the result when FirstName or Mobile is blank. In that case no lookup
            // or save runs, but the callback and SalesForce steps below still do.
            string Response = "Error occured First Name and Mobile No  Mandatory";
            string SFResponse;
            string USID = "";
            string SDID = "";
            Remarks = "";
            try
            {
                string CourseType = "";
                string CampaignCode = "Website";
                string ERP_CampusCode = "";

                // Whitespace-only values count as blank, so "  " for Mobile skips the whole lookup
                // and save block.
                if (!string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(Mobile))
                {
                    if (!string.IsNullOrEmpty(sourceS))
                    {
                        // The checks run in this order on the lower-cased stream: a value
                        // containing both "engineering" and "medical" maps to 711022. A CourseId
                        // already equal to a mapped value keeps it, and the class is only
                        // defaulted when none was given.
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
                        // Any non-empty stream forces Source to "0". SalesForce then writes
                        // sourceS itself as the lead source instead of looking up Source.
                        Source = "0";
                    }

                    string ErpLeadCourse = ""; string ErpLeadStream = "";
                    string strErpCamp = "";
                    // A non-empty ErpCourse with all four keys present uses the class-aware
                    // lookup. Otherwise the CourseId and TermId lookup runs, which also supplies
                    // the centre. Results are used only when the list has more than one entry;
                    // otherwise CourseType and the lead course and stream stay empty.
                    if (!string.IsNullOrEmpty(ErpCourse))
                    {
                        if (!string.IsNullOrEmpty(CourseId) && !string.IsNullOrEmpty(TermId) && !string.IsNullOrEmpty(strClass) && !string.IsNullOrEmpty(CenterCode))
                        {
                            List<string> lstrs = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                            if (lstrs != null && lstrs.Count > 1)
                            {
                                CourseType = lstrs[0];
                                ErpLeadCourse = lstrs[1];
                                ErpLeadStream = lstrs[2];
                            }
                        }
                        else
                        {
                            // Element 3 of this result becomes both CenterCode and CentreID,
                            // replacing whatever centre the caller sent.
                            List<string> lstrs = _kltdr.GetErpCourseClass(CourseId, TermId);
                            if (lstrs != null && lstrs.Count > 1)
                            {
                                CourseType = lstrs[0];
                                ErpLeadCourse = lstrs[1];
                                ErpLeadStream = lstrs[2];
                                strErpCamp = lstrs[3];
                                CenterCode = strErpCamp;
                                CentreID = CenterCode;
                            }
                        }
                    }
                    else
                    {
                        // Without an ERP course, CourseId stands in for it, both for the lookup
                        // and for the later SalesForce and callback steps.
                        ErpCourse = CourseId;
                        List<string> lstrs = _kltdr.GetErpCourseType(CourseId, TermId, strClass, CenterCode);
                        if (lstrs != null && lstrs.Count > 1)
                        {
                            CourseType = lstrs[0];
                            ErpLeadCourse = lstrs[1];
                            ErpLeadStream = lstrs[2];
                        }
                    }

                    // The stream mapping id becomes StrmCsrsMasterId. It is later parsed with
                    // Convert.ToInt32 for the local save, so a non-numeric result throws into the
                    // outer catch.
                    string Strid = _kltdr.GetStreamMapping(CourseType, TermId, ErpLeadStream, ErpLeadCourse);
                    StrmCsrsMasterId = Strid;

                    if (string.IsNullOrEmpty(SDID))
                    {
                        // A multi-word first name keeps only its first word, and the rest is moved
                        // in front of LastName. For example, FirstName "A B C" with LastName "D"
                        // becomes "A" and "B C D".
                        string[] name = FirstName.Split(' ');
                        if (name.Count() > 1)
                        {
                            FirstName = name[0].ToString();
                            LastName = (string.Join(" ", name.Skip(1)) + " " + LastName).Trim();
                        }
                        else
                        {
                            // A single-word name with a blank last name gets "." as the last name,
                            // so downstream systems always receive a non-empty last name.
                            if (string.IsNullOrEmpty(LastName) || string.IsNullOrWhiteSpace(LastName))
                            {
                                FirstName = FirstName;
                                LastName = ".";
                            }
                            else
                            {
                                FirstName = FirstName;
                                LastName = LastName;
                            }

                        }

                        // A result containing "@" is split into USID, SDID and campus code in that
                        // order. A result without "@" leaves USID and SDID empty, which triggers
                        // the local save below.
                        string strUidSid = obj.GetUSIDSDIDFromSF(FirstName, LastName, Mobile, "", "", TermId, CentreID, ErpCourse, "");
                        if (strUidSid.Contains("@"))
                        {
                            string[] sd = strUidSid.Split('@');
                            USID = sd[0];
                            SDID = sd[1];
                            ERP_CampusCode = sd[2];
                        }

                        // USID and SDID are filled by ref. Source and Strid must parse as
                        // integers, or a FormatException ends the method through the outer catch
                        // with its message as the result.
                        if (string.IsNullOrEmpty(SDID))
                        {
                            Response = _dr.SaveStudentDetailByStrmCrs_Pririro(FirstName, LastName, Mobile, Email, City, State,
                                Convert.ToInt32(Source), Convert.ToInt32(Strid), CentreID, InquiryStatus,
                                Remarks, CampaignCode, ref USID, ref SDID, strClass, TermId, CourseId, sourceS, USID, FatherName, DOB, PinCode);
                        }

                    }
                }

                // An SDID of three characters or fewer is treated as no record. UTM rows, the
                // Redis entry and the "USID@SDID" result are all gated on this length.
                if (SDID.Length > 3)
                {
                    long sid = Convert.ToInt64(SDID);
                    _dr.AddUTMS(sid, UtmId, UtmSource, UtmCampaign, UtmMedium, Gclid, CampaignCode);
                }

                try
                {
                    // With no link and no call id, the fixed-page callback with the voucher id is
                    // used; otherwise the generic callback gets the caller's link. Either way it
                    // runs on its own thread, so this try only covers starting it.
                    if (ResponseInCallBackURL)
                    {
                        if (ResponseInCallBackURLLink == "" && ResponseCallID == "" )
                        {

                            Thread objOUResponse = new Thread(() =>
                            {
                            ResponseByCallBack(Voucherid, USID, SDID, ResponseInCallBackURLLink);
                              
                            }
                                   );
                            objOUResponse.Start();
                        }
                        else
                        {
                            Thread objGECallBack = new Thread(() =>
                            {
                                ResponseByCallBackGeneric(ResponseCallID, USID, SDID, "", ResponseInCallBackURLLink);
                            });
                            objGECallBack.Start();
                        }
                    }
                }
                catch (Exception ex)
                {

                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }

                //Sales Force Code
                if (ConfigurationManager.AppSettings["SalesForce"].ToString() == "Y")
                {
                    // Campaign2 and LeadPriority2 hold the values actually sent, so the caller's
                    // Campaign and LeadPriority stay unchanged. The lookup fills only the ones
                    // that were empty: element 0 is the priority and element 1 is the campaign.
                    try
                    {
                        string Campaign2 = Campaign;
                        string LeadPriority2 = LeadPriority;
                        if (string.IsNullOrEmpty(Campaign) || string.IsNullOrEmpty(LeadPriority))
                        {
                            List<string> lstrs = _kltdr.GetLeadCampaignSF(CourseId, TermId, sourceS, CourseType);
                            if (lstrs != null && lstrs.Count > 1)
                            {
                                if (string.IsNullOrEmpty(LeadPriority))
                                {
                                    LeadPriority2 = lstrs[0];
                                }
                                if (string.IsNullOrEmpty(Campaign))
                                {
                                    Campaign2 = lstrs[1];
                                }

                            }
                            // The course-type fallback applies only when the lookup left the
                            // priority empty. For example, CourseType "RCC" gives "1", and a type
                            // outside the four listed leaves it empty.
                            if (string.IsNullOrEmpty(LeadPriority2))
                            {
                                if (CourseType.ToLower() == "dlp")
                                    LeadPriority2 = "8";
                                else if (CourseType.ToLower() == "rcc")
                                    LeadPriority2 = "1";
                                else if (CourseType.ToLower() == "itut" || CourseType.ToLower() == "icon")
                                    LeadPriority2 = "2";
                                else if (CourseType.ToLower() == "prim")
                                    LeadPriority2 = "11";
                            }
                        }
                        // For ITUT and ICON leads, OTPverified is forced to true unless a
                        // CountryCode other than "IND" was given. Other course types keep the
                        // caller's flag.
                        if(CourseType.ToLower()=="itut" || CourseType.ToLower() == "icon")
                        {
                            if (!string.IsNullOrEmpty(CountryCode) && CountryCode != "IND")
                            {
                                OTPverified = OTPverified;
                            }
                            else
                                OTPverified = true;
                        }
                        else
                        {
                            OTPverified = OTPverified;
                        }
                        Remarks = "";
                        
                        // The stream mapping id is passed both as Stream and as CourseTypeName;
                        // SalesForce resolves each separately. Mobile also fills Phone, Gender is
                        // "M", Class is empty so SalesForce derives it from strClass, and
                        // Transtatus is "Failed".
                        SFResponse = SalesForce(StrmCsrsMasterId.ToString(), USID, FirstName, LastName, Email, DOB, CountryCode, PinCode, Mobile, "M",
                        FatherName, "", Mobile, "", State, City, "", "", strClass,
                        InquiryStatus.ToString(), SDID.ToString(), StrmCsrsMasterId.ToString(), CentreID.ToString(), ErpCourse.ToString(),
                        TermId.ToString(), "", "", null, CenterCode, "1", "", "", UtmSource, "", "", FatherName,
                        UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, "Failed", "", "", LeadPriority2, LeadType, Campaign2, Source, WebMessage
                           , sourceS, Remarks, OTPverified, WebEngageId, WhatsAppFlag, AESLLocation, NeetMarks, NeetRank,AESL_UtmContent__c);
                    }
                    catch (Exception ex)
                    {

                        ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                    }
                }

                // The Redis write has its own try, so a failure there is logged and does not stop
                // the response below from being built.
                if (SDID.Length > 3)
                {
                    try
                    {
                        RedisInsert obj1 = new RedisInsert();
                        obj1.RedissData(USID, Mobile, Mobile, FirstName, LastName, CentreID, CampaignCode, Voucherid, SDID);
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                    }

                    // The success result joins the ids with "@", the same separator
                    // GetUSIDSDIDFromSF uses. The API log records the mobile number as the
                    // request.
                    Response = USID + "@" + SDID;
                    ExLog.InsertAPILog("SaveStudentWebsite", "Mitevik", Mobile, Response, "");
                }
            }
            catch (Exception ex)
            {
                // Any uncaught failure, including number parsing, returns the exception message
                // rather than the default error text.
                Response = ex.Message;
                ExLog.SaveExLog(this.GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return Response;

        }

        /// <summary>
        /// Sends the voucher id, USID, SDID and key to a callback page as a GET query string, logs
        /// any failure, and returns string.Empty on every path.
        /// </summary>
        private string ResponseByCallBack(string VoucherId, string USID, string SDID, string ResponseByCallBackURlLink)
        {
            try
            {
                // This default URL and the placeholder key are kept only if reading the settings
                // below throws.
                string url = ConfigurationManager.AppSettings["AntheLeadCallbackHost"] + "anthe/ajax/lms_update.php?";
                string securitykey = "CALLBACK_SECURITY_KEY";
                try
                {
                    // An empty link selects the configured callback page; any other link replaces
                    // it.
                    if (ResponseByCallBackURlLink == "")
                    {
                        url = System.Web.Configuration.WebConfigurationManager.AppSettings["CallBAckUrlAntheLead"].ToString();
                    }
                    else
                    {
                        url = ResponseByCallBackURlLink;
                    }
                    securitykey = System.Web.Configuration.WebConfigurationManager.AppSettings["CallBAckUrlAntheLeadKey"].ToString();
                }
                catch (Exception ex)
                {

                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
                // The key goes only to the host of the configured callback page.
                if (new Uri(url).Host != new Uri(System.Web.Configuration.WebConfigurationManager.AppSettings["CallBAckUrlAntheLead"]).Host) return string.Empty;
                // The query is appended directly to url, so the URL has to end in "?" or "&", as
                // the built-in default does.
                string ReqString = "vid=" + VoucherId + "&luid=" + USID + "&suid=" + SDID + "&key=" + securitykey;
                WebClient Client = new WebClient();
                // The page's reply is not examined. A network error or an invalid URI is caught
                // and logged below.
                string DataResponse = Client.DownloadString(url + ReqString);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            return string.Empty;
        }
        /// <summary>
        /// Same pattern as ResponseByCallBack, but it sends the caller's call id and a password,
        /// and it always targets the caller's link. SaveStudentWebsiteUTM_Main passes an empty
        /// password.
        /// </summary>
        private string ResponseByCallBackGeneric(string ResponseCallID, string USID, string SDID, string Password, string ResponseByCallBackURlLink)
        {
            try
            {
                // There is no fallback URL here. An empty link fails in the Uri constructor and is
                // logged by the outer catch.
                string url = ResponseByCallBackURlLink;
                string securitykey = "CALLBACK_SECURITY_KEY";
                try
                {
                    securitykey = System.Web.Configuration.WebConfigurationManager.AppSettings["CallBAckUrlAntheLeadKey"].ToString();
                }
                catch (Exception ex)
                {

                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
                // The key goes only to the host of the configured callback page.
                if (new Uri(url).Host != new Uri(System.Web.Configuration.WebConfigurationManager.AppSettings["CallBAckUrlAntheLead"]).Host) return string.Empty;
                // As above, the link must already end in "?" or "&" for this query to form valid
                // parameters.
                string ReqString = "id=" + ResponseCallID + "&luid=" + USID + "&suid=" + SDID + "&pass=" + Password + "&key=" + securitykey;
                WebClient Client = new WebClient();
                string DataResponse = Client.DownloadString(url + ReqString);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one LeadObject from the lead details, normalizing stream, class, course type,
        /// country and source on the way. It records a student ERP mapping, then returns whatever
        /// Saleforceapicall returns for that single-item list.
        /// </summary>
        public string SalesForce(string Stream, string USID, string FirstName, string LastName, string Email, string DOB, string CountryId, string Pin, string Mobile, string Gender, string GFName, string MotherName, string Phone, string StudentMobile
            , string State, string City, string Address, string followupdate, string ClassStudying, string InquiryStatus, string SDID, string CourseTypeName, string center, string erpCourse, string TermId, string Psid,
            string VoucherID = "", string TransactionAmount = "", string CenterCode = "", string UserID = "", string PaymentSource = "", string CourseName = "", string UtmSource = "", string Class = "",
            string DOE = "", string FatherName = "", string UtmId = "", string UtmCampaign = "", string UtmMedium = "", string Gclid = "", string UtmOther1 = "", string UtmOther2 = "", string UtmOther3 = "",
            string Transtatus = "", string PaymentID = "", string PaymentStatus = "", string LeadPriority = "", string LeadType = "", string Campaign = "", string Source = "", string WebMessage = "", string SourceS = "", string Remarks = "", bool OTPverified=false
            , string WebEngageId="", string WhatsAppFlag="",string AESLLocation="",string NeetMarks="", string NeetRank="",string AESL_UtmContent__c="" )
        {
            // Stream arrives as a mapping id and is replaced by its name. Only Medical,
            // Engineering and Foundation(s) get a short code; any other name leaves sfStream
            // empty.
            Stream = _dr.GetStream(Stream);
            Remarks = "";
            string sfStream = "";

            if (Stream == "Medical")
            {
                sfStream = "SOM";
            }
            else if (Stream == "Engineering")
            {
                sfStream = "SOE";
            }
            else if (Stream == "Foundations" || Stream == "Foundation")
            {
                sfStream = "SOF";
            }

            LeadObject objIL = new LeadObject();

            // Loose class labels become a roman label plus a number: "12th Pass" gives "XIIth
            // Passout" and 13, "XI Pass" gives "XII" and 12. A value not listed stays as sent and
            // Class keeps its incoming value.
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
                default:
                    break;
            }

            objIL.AESL_LMS_USID__c = USID;
            objIL.id = null;
            // Only the first two words are used: "A B C" gives first name "A" and last name "B",
            // and the LastName argument is ignored in that case.
            string[] name = FirstName.Split(' ');
            if (name.Count() > 1)
            {
                objIL.FirstName = name[0].ToString();
                objIL.LastName = name[1].ToString();
            }
            else
            {
                objIL.FirstName = FirstName;
                objIL.LastName = LastName;
            }
            objIL.Email = Email;
            // A non-empty DOB is reparsed to yyyy-MM-dd, and an unparsable value throws to the
            // caller. An empty DOB becomes "2000-01-01", while a null DOB stays null.
            if (!string.IsNullOrEmpty(DOB))
            {
                objIL.AESL_Date_Of_Birth__c = Convert.ToDateTime(DOB).ToString("yyyy-MM-dd");
            }
            else
                objIL.AESL_Date_Of_Birth__c = (DOB == "" ? "2000-01-01" : DOB);

            // A missing country code falls back to "IND" before the country lookup.
            if (!string.IsNullOrEmpty(CountryId))
            {
                objIL.AESL_Country__c = _sa.getSDFCCountry(CountryId).SaleForceId;
            }
            else
                objIL.AESL_Country__c = _sa.getSDFCCountry("IND").SaleForceId;
            objIL.AESL_Area_Code__c = Pin;
            objIL.AESL_Primary_Mobile_Number__c = Mobile;
            // "M" and "F" are expanded, and any other value is passed through unchanged.
            objIL.AESL_Gender__c = (Gender == "M" ? "Male" : (Gender == "F" ? "Female" : Gender));
            objIL.AESL_Father_s_Name__c = FatherName;
            objIL.AESL_Mother_s_Name__c = MotherName;
            // Both the father's mobile and the primary mobile take Mobile. The mother's and
            // student's numbers come from Phone and StudentMobile.
            objIL.AESL_Father_s_Mobile_Number__c = Mobile;
            objIL.AESL_Mother_s_Mobile_Number__c = Phone;
            objIL.AESL_Student_s_Mobile_Number__c = StudentMobile;
            objIL.AESL_State__c = _sa.getSDFCState(State);
            objIL.AESL_School_Name__c = null;
            objIL.AESL_Address__c = Address;
            objIL.AESL_LMS_Created_By__c = "Website";
            // Both LMS timestamps use local time sent through ConvertTimetoTimeZone, so they carry
            // a fixed +05:30 offset whatever the server's zone.
            objIL.AESL_LMS_Created_Date__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            objIL.AESL_Inquiry_Date__c = DateTime.Now.ToString("yyyy-MM-dd");
            // The follow-up date is always the day after the lead is built, taken from the server
            // clock.
            objIL.AESL_Next_Follow_up_date__c = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            objIL.AESL_Class_Studying_In__c = ClassStudying;
            objIL.Status = _dr.GetInquiryStatus(InquiryStatus);
            objIL.AESL_Lead_Status_Sub_Disposition__c = "";
            objIL.AESL_Stream__c = _sa.getSDFCStream(sfStream);
            objIL.AESL_UTM_Source__c = UtmSource;
            objIL.AESL_UTM_Medium__c = UtmMedium;
            objIL.AESL_UTM_Campaign__c = UtmCampaign;
            objIL.AESL_SDID__c = SDID;
            objIL.AESL_Manual_LMS_Lead__c = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            objIL.AESL_Payment_Mode__c = "";
            objIL.AESL_Payment_URL__c = "";
            objIL.AESL_Instalment_Tenure__c = "";
            objIL.AESL_Transaction_ID__c = "";
            objIL.AESL_Payment_Date__c = "";
            objIL.AESL_Payment_Type__c = null;
            objIL.AESL_Transaction_Amount__c = null;
            objIL.AESL_Payment_Vendor__c = null;
            objIL.AESL_Transaction_Status__c = null;
            CourseTypeName = _dr.GetCourseTypeName(CourseTypeName);
            // The course type name is normalized step by step. "regular" becomes RCC and "itutor"
            // becomes ITUT, two other names become ICON, and anything unmatched passes through
            // unchanged. These codes then drive the lead source and the course-type lookup.
            string CouserType = (CourseTypeName.ToString().ToLower() == "regular" ? "RCC" : CourseTypeName);
            CouserType = (CouserType.ToString().ToLower() == "itutor") ? "ITUT" : CouserType;
            CouserType = (CouserType.ToString().ToLower() == "iconnect") ? "ICON" : CouserType;
            CouserType = (CouserType.ToString().ToLower() == "aakashlive") ? "ICON" : CouserType;
            CouserType = (CouserType.ToString().ToLower() == "prim") ? "PRIM" : CouserType;

            // A substring match is used here, so any code containing "itut" or "icon" counts as a
            // digital lead; all others are "Outbound".
            if (CouserType.ToLower().Contains("itut") || CouserType.ToLower().Contains("icon"))
            {
                objIL.LeadSource = "Integrated-Digital Website";
            }
            else
                objIL.LeadSource = "Outbound";
            objIL.AESL_Course_type_interested_in__c = _sa.GetSDFCAcadCarrer(CouserType);
            objIL.AESL_Branch__c = _sa.getBranch(center);
            objIL.AESL_Level__c = _sa.getTermsfromid(TermId);
            objIL.AESL_Lead_Priority__c = LeadPriority;
            objIL.AESL_GCLID__c = Gclid;
            objIL.AESL_UTM_Other1__c = UtmOther1;
            objIL.AESL_UTM_Other2__c = UtmOther2;
            objIL.AESL_UTM_Other3__c = UtmOther3;
            objIL.AESL_Lead_Type__c = LeadType;
            objIL.AESL_Course__c = _sa.getErpCourse(erpCourse, TermId, Class, center);
            objIL.AESL_Class_LKP__c = _dr.GetClassSalesForce(Class);
            objIL.AESL_City__c = _kltdr.GetCitySFDC(City);
            // Source "0" means the free-text SourceS is stored as is. Any other value is looked up
            // as an LMS source.
            if (Source == "0")
            {
                objIL.AESL_Source__c = SourceS;
            }
            else
                objIL.AESL_Source__c = _dr.GetLMSsource(Source);

            objIL.AESL_Campaign_Id__c = _dr.GetCampaignSFID(Campaign);

            if (SourceS == "Contact")
            {
                objIL.AESL_Remark__c = Remarks;
            }
            else
            {
                objIL.AESL_Remark__c = "";
            }


            objIL.AESL_OTP_Verified__c = OTPverified;
            objIL.AESL_LMS_Last_Modified_By__c = "Website";
            objIL.WebEngageId__c = WebEngageId;
            objIL.AESL_WhatsApp_Opt_In__c = WhatsAppFlag;
            objIL.AESL_Location__c = AESLLocation;

            // Marks and rank are set only when they parse as integers. Empty or non-numeric text
            // leaves these fields at the LeadObject's defaults.
            int  neetMarks = 0;
            if (int.TryParse(NeetMarks, out neetMarks))
            {
                objIL.NEET_Marks__c = neetMarks;
            }
            var neetRank = 0;
            if (int.TryParse(NeetRank, out neetRank))
            {
                objIL.NEET_Rank__c = neetRank;
            }
            objIL.AESL_UtmContent__c = AESL_UtmContent__c;
            // The ERP mapping is recorded before the lead is posted, so it is written even if the
            // post fails.
            string StudentVoucherMapping = _dr.StudentERPMapping(SDID, erpCourse, TermId, "Website", center, Campaign, ClassStudying);

            List<LeadObject> objPostData = new List<LeadObject>();
            objPostData.Add((objIL));
            // An empty SDID is sent as 0 so the Int64 conversion does not throw.
            if (string.IsNullOrEmpty(SDID)) SDID = "0";
            return Saleforceapicall(objPostData, Convert.ToInt64(SDID), Psid, USID, CourseTypeName, WebMessage);

        }

        /// <summary>
        /// Turns "yyyy-MM-dd HH:mm:ss" into "yyyy-MM-ddTHH:mm:ss+05:30" by splitting on the space.
        /// Input without a space throws on index 1, and any parts after the second are dropped.
        /// </summary>
        public string ConvertTimetoTimeZone(string TimeData)
        {
            string retData = "";
            string[] ISTTime = TimeData.Split(' ');
            retData = ISTTime[0] + "T" + ISTTime[1] + "+05:30";
            return retData;
        }

    }
}
