/*
 * Exposes a WCF service whose operations mostly act as thin adapters. Each one builds a fresh
 * business-logic object per call, passes it the request arguments or body, and returns that
 * object's string or stream unchanged. Bodies arrive either as a raw Stream handed straight on, or
 * are first read to text with a StreamReader or ApiComUtil.get1MbBytes. Many operations share one
 * gate: GetDecryptedToken reads and decrypts the AccessToken header, CheckAcessToken compares the
 * result with the AccessToken_Mitevik app setting, and GetUnauthorized builds the reply for a
 * mismatch. The class keeps no fields, so calls share only configuration and the current
 * WebOperationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Data.Entity;
using IxriDor;
using IxriDor.BussinessObject;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.BussinessObject.SparkTG;
using IxriDor.BussinessObject.DorveFen;
using IxriDor.BussinessObject.EducatorCom;
using IxriDor.BussinessObject.LorrinexCommon;
using IxriDor.BussinessObject.ExternalResult;
using IxriDor.ViewModel;
using IxriDor.DataRepository;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.Util;
using ViewModel1 = IxriDor.ViewModel1;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using Microsoft.Win32;
using Oracle.ManagedDataAccess.Types;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Web.Configuration;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace IxriDor
{
    /// <summary>
    /// Implements all the listed service contracts in one class that has no fields. Each request
    /// works only from its arguments, the current request headers and web.config app settings, so
    /// concurrent calls share no mutable state held in this class. Several operations read
    /// WebOperationContext.Current, which is only set while a call runs through the WCF web (REST)
    /// binding.
    /// </summary>
    public class Service1 : IJustDial, IDorveFen, ISparkTG, ILorrinexUtility, ISalesForce, ILorrinexInteraUtilRest, ILorrinexInteraUtilSoap, ILorrinexDigital, IEducatorcom, ILorrinexCommon, IDaffodil, Iklt, ILt, ILorrinexStdAtt, ILorrinexSmsDLR, ILorrinexExternalResult, ITortemex, ILeadSquared, IJodo, IPayTM, IAce
    {
        /// <summary>
        /// Returns the exam time codes exactly as LorrinexInteraUtilBL produces them. The empty
        /// list built first is replaced unconditionally, so it is never what a caller receives.
        /// </summary>
        public List<IxriDor.ViewModel.ExamTimeCodeForERP> getAllExamTimeCodeFromScoreTool(string accessToken)
        {
            List<IxriDor.ViewModel.ExamTimeCodeForERP> data = new List<IxriDor.ViewModel.ExamTimeCodeForERP>();
            data = new IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().getAllExamTimeCodeFromScoreTool();
            return data;
        }

        #region "DORVEFEN"


        /// <summary>
        /// Echoes its argument back unchanged, so a null or empty input returns the same value. No
        /// business object is involved, which makes it a cheap way to see that the endpoint
        /// answers.
        /// </summary>
        public string GetData(string data)
        {
            return data;
        }
        #region interaUtility
        /// <summary>
        /// Forwards the lead fields, in the same order, to LorrinexInteraUtilBL.saveStudent and
        /// returns its reply string.
        /// </summary>
        public string saveStudentIntera(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId, string centerId, bool NeedResponse)
        {
            return new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().saveStudent(accessToken, firstName, lastName, mobile, emailId, city, state, source, streamId, courseHeadTypeId, courseId, centerId, false);
        }
        #endregion interaUtility
        #region UtilityService
        /// <summary>
        /// Creates a new ApiUrlShortner for each call and returns whatever getShortURL produces for
        /// the URL exactly as given.
        /// </summary>
        public string getShortUrl(string longUrl)
        {
            return new App_Code.ApiUtil.ApiUrlShortner().getShortURL(longUrl);
        }
        public string getShortUrlBase64(string longUrlBase64)
        {
            byte[] data = Convert.FromBase64String(longUrlBase64);
            string longUrl = Encoding.UTF8.GetString(data);
            return new App_Code.ApiUtil.ApiUrlShortner().getShortURL(longUrl);
        }
        /// <summary>
        /// Runs the same decode-then-shorten steps as getShortUrlBase64 under a separate operation
        /// name. The parameter is Base64 text, not a plain URL, and invalid Base64 throws
        /// FormatException.
        /// </summary>
        public string getShortUrlSoap(string longUrlBase64)
        {
            byte[] data = Convert.FromBase64String(longUrlBase64);
            string longUrl = Encoding.UTF8.GetString(data);
            return new App_Code.ApiUtil.ApiUrlShortner().getShortURL(longUrl);
        }
        /// <summary>
        /// Every "$" in the input is turned into "&amp;" before shortening, so "p?a=1$b=2" becomes
        /// "p?a=1&amp;b=2". A literal dollar sign therefore cannot pass through this operation, and
        /// a null argument throws NullReferenceException on Replace.
        /// </summary>
        public string getShortUrlWithDolar(string longUrl)
        {
            string longurl = longUrl.Replace("$", "&");
            return new App_Code.ApiUtil.ApiUrlShortner().getShortURL(longurl);
        }
        #endregion UtilityService

        #region LorrinexInteraUtility
        /// <summary>
        /// Passes voucher id, PSID and receipt number, in that order, to
        /// LorrinexInteraUtilBL.UpdateAutoReceipt and returns its result string.
        /// </summary>
        public string UpdateAutoReceipt(string Voucherid, string Psid, string ReceiptNumber)
        {
            var result = new IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().UpdateAutoReceipt(Voucherid, Psid, ReceiptNumber);
            return result;
        }
        #endregion
        #endregion "DORVEFEN"

        #region "ERP INTEGRATION"

        /// <summary>
        /// Hands the unread request body to SalesForceBL.InsertOpportunityForERP, which does the
        /// parsing. A request stream can only be consumed once, so nothing here may read it first.
        /// </summary>
        public string InsertOpportunityByERP(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertOpportunityForERP(data);
            return retValue;
        }
        /// <summary>
        /// Text counterpart of InsertOpportunityByERP for the SOAP contract: the payload arrives as
        /// a string and goes to InsertOpportunityForERPSoap instead.
        /// </summary>
        public string InsertOpportunityByERPSoap(string data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertOpportunityForERPSoap(data);
            return retValue;
        }
        /// <summary>
        /// Passes the status payload text unchanged to LorrinexInteraUtilBL.UpdateEmployeeStatus
        /// and returns its reply.
        /// </summary>
        public string UpdateEmployeeStatus(string data)
        {
            string retValue = "";
            IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL obj = new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL();
            retValue = obj.UpdateEmployeeStatus(data);
            return retValue;
        }

        /// <summary>
        /// Builds a receipt-create request for the component-interface web reference and sends it
        /// with CI_AES_RT_RECEIPT_CI_C. The method returns void, so the caller learns nothing of
        /// the outcome from its return.
        /// </summary>
        public void Autoreciept()
        {
            IxriDor.WebReference.Create__CompIntfc__AES_RT_RECEIPT_CITypeShape input = new IxriDor.WebReference.Create__CompIntfc__AES_RT_RECEIPT_CITypeShape();

            // Voucher and student ids are fixed literals, so every call submits a request for the
            // same pair.
            string VoucherId = "AESPLCR20170002";
            string PSId = "00001798787";
            input.AKS_VOUCHERID = new IxriDor.WebReference.AKS_VOUCHERIDTypeShape();
            input.AKS_VOUCHERID.Value = VoucherId;

            input.EMPLID = new WebReference.EMPLIDTypeShape();
            input.EMPLID.Value = PSId;

            input.BUSINESS_UNIT = new IxriDor.WebReference.BUSINESS_UNITTypeShape();
            // Each remaining text field is filled with a single space, and CRSE_OFFER_NBR with 1.
            // Every field needs its own TypeShape wrapper object before its Value can be set.
            input.BUSINESS_UNIT.Value = " ";

            input.CASHIER_OFFICE = new IxriDor.WebReference.CASHIER_OFFICETypeShape();
            input.CASHIER_OFFICE.Value = " ";

            input.CRSE_ID = new IxriDor.WebReference.CRSE_IDTypeShape();
            input.CRSE_ID.Value = " ";

            input.CRSE_OFFER_NBR = new IxriDor.WebReference.CRSE_OFFER_NBRTypeShape();
            input.CRSE_OFFER_NBR.Value = 1;

            input.STRM = new IxriDor.WebReference.STRMTypeShape();
            input.STRM.Value = " ";

            input.TRANSACTION_ID = new IxriDor.WebReference.TRANSACTION_IDTypeShape();
            input.TRANSACTION_ID.Value = " ";

            input.BUSINESS_UNIT = new WebReference.BUSINESS_UNITTypeShape();
            input.BUSINESS_UNIT.Value = " ";

            input.STATUS1 = new WebReference.STATUS1TypeShape();
            input.STATUS1.Value = " ";

            WebReference.CI_AES_RT_RECEIPT_CI obj = new WebReference.CI_AES_RT_RECEIPT_CI();
            WebReference.Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape result;
            // Only FaultException, the type WCF uses for SOAP faults, is caught, and no action
            // follows. Network errors and any other exception type still propagate to the caller.
            try
            {
                result = obj.CI_AES_RT_RECEIPT_CI_C(input);
            }
            catch (System.ServiceModel.FaultException soapWebServiceException)
            {
            }
        }

        /// <summary>
        /// Passes the token and the Ids string to LorrinexInteraUtilBL.AntheDataSyncERP; how Ids is
        /// split or parsed is decided there.
        /// </summary>
        public string AntheDataSyncERP(string accessToken, string Ids)
        {
            return new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().AntheDataSyncERP(accessToken, Ids);
        }

        /// <summary>
        /// Sends one SMS through ApiSendSMS.sendSmsReq; the sender id argument is passed as an
        /// empty string.
        /// </summary>
        public string sendSmsReq(string accessToken, string mobileNumber, string message)
        {
            return new App_Code.ApiUtil.ApiSendSMS().sendSmsReq(accessToken, "", mobileNumber, message);
        }

        public string sendSmsBulkReq(Stream file)
        {
            string smsText = string.Empty;
            string accessToken = string.Empty;
            string senderId = string.Empty;
            return new App_Code.ApiUtil.ApiSendSMS().sendSmsBulkReq(accessToken, senderId, smsText, file);
        }

        #endregion "ERP INTEGRATION"
        #region "JUSTDIAL"


        /// <summary>
        /// Maps the lead fields into a JustDialViewModel and passes it to JustDial.Transferdata.
        /// Every outcome is plain text: Transferdata's own message, or "Error" followed directly by
        /// the exception message when any step throws.
        /// </summary>
        public string getLeadData(string leadid, string leadtype, string prefix, string name, string mobile, string phone, string email, string date, string category, string city, string Area, string brancharea, string dncmobile, string dncphone, string company, string pincode, string time, string branchpin, string parentid)
        {
            BussinessObject.JustDial.JustDial obj = new BussinessObject.JustDial.JustDial();
            string msg = "Failed";
            try
            {
                IxriDor.ViewModel1.JustDialViewModel model = new ViewModel1.JustDialViewModel();
                model.Area = Area;
                model.brancharea = brancharea;
                model.branchpin = branchpin;
                model.category = category;
                model.city = city;
                model.company = company;
                model.date = date;
                // The two DNC fields are the only numeric ones. Convert.ToInt32 turns null into 0,
                // while empty or non-numeric text such as "yes" throws FormatException, which the
                // catch below turns into the error reply.
                model.dncmobile = Convert.ToInt32(dncmobile);
                model.dncphone = Convert.ToInt32(dncphone);
                model.email = email;
                model.leadid = leadid;
                model.leadtype = leadtype;
                model.mobile = mobile;
                model.name = name;
                model.parentid = parentid;
                model.phone = phone;
                model.pincode = pincode;
                model.prefix = prefix;
                model.time = time;
                msg = obj.Transferdata(model);
            }
            catch (Exception ex)
            {
                // No separator is inserted, so the reply reads "Error" immediately followed by the
                // exception's message text.
                msg = "Error" + ex.Message;
            }
            // Set after the try block so both the success and the error reply go out as text/html.
            // This needs a live web operation context; otherwise Current is null and the call
            // throws.
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
            return msg;
        }
        #endregion "JUSTDIAL"
        #region "DORVEFEN"
        /// <summary>
        /// Forwards the caller's token and receipt date unchanged to DorveFen.getRCC.
        /// </summary>
        public string getRCC(string accessToken, string receiptDate)
        {
            return new DorveFen().getRCC(accessToken, receiptDate);
        }

        /// <summary>
        /// Parameterless variant of getRCC: the token comes from the DorveFenAccessToken app
        /// setting and the date is the server's local today in yyyy-MM-dd form, with month and day
        /// always two digits. A missing setting sends a null token on to getRCC.
        /// </summary>
        public string getRCC2()
        {
            string accessToken = WebConfigurationManager.AppSettings["DorveFenAccessToken"];
            DateTime now = DateTime.Now;
            return new DorveFen().getRCC(accessToken, now.ToString("yyyy-MM-dd"));
        }
        /// <summary>
        /// Forwards the twelve lead fields, in order, to DorveFen.saveStudent; unlike
        /// saveStudentIntera it goes through the DorveFen business object.
        /// </summary>
        public string saveStudent(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId, string centerId)
        {
            return new DorveFen().saveStudent(accessToken, firstName, lastName, mobile, emailId, city, state, source, streamId, courseHeadTypeId, courseId, centerId);
        }

        /// <summary>
        /// Passes the seven payment-result arguments in order to DorveFen.updateTransStatus and
        /// returns its reply.
        /// </summary>
        public string updateTransStatus(string accessToken, string usid, string sdid, string voucherId, string paymentId, string paymentStatus, string paymentSource)
        {
            return new DorveFen().updateTransStatus(accessToken, usid, sdid, voucherId, paymentId, paymentStatus, paymentSource);
        }

        /// <summary>
        /// Hands the raw body to DorveFen.InsertLead. ItutorAppSaveLeadNew below has the same shape
        /// but calls InsertLeadNew, so the two routes can differ only inside DorveFen.
        /// </summary>
        public string ItutorAppSaveLead(Stream data)
        {
            string retValue = "";
            BussinessObject.DorveFen.DorveFen obj = new BussinessObject.DorveFen.DorveFen();
            retValue = obj.InsertLead(data);
            return retValue;
        }

        /// <summary>
        /// Passes the body stream to DorveFen.ItutorForgetPassword; no AccessToken header check is
        /// made at this level.
        /// </summary>
        public string ItutorForgetPassword(Stream data)
        {
            string retValue = "";
            BussinessObject.DorveFen.DorveFen obj = new BussinessObject.DorveFen.DorveFen();
            retValue = obj.ItutorForgetPassword(data);
            return retValue;
        }

        /// <summary>
        /// See ItutorAppSaveLead; only the DorveFen method called differs.
        /// </summary>
        public string ItutorAppSaveLeadNew(Stream data)
        {
            string retValue = "";
            BussinessObject.DorveFen.DorveFen obj = new BussinessObject.DorveFen.DorveFen();
            retValue = obj.InsertLeadNew(data);
            return retValue;
        }
        #endregion "DORVEFEN"
        #region "SPARK TG"
        /// <summary>
        /// Passes the call-record fields as strings to SparkTgBL.PushCSATDataBL; durations and
        /// times are not parsed or range-checked here.
        /// </summary>
        public string pushCSATData(string accessToken, string sids, string callId, string callDuration, string customerNumber, string startTime, string endTime, string callType, string ivr)
        {
            return new SparkTgBL().PushCSATDataBL(accessToken, sids, callId, callDuration, customerNumber, startTime, endTime, callType, ivr);
        }
        #endregion "SPARK TG"
        #region "SALESFORCE"
        /// <summary>
        /// SalesForceBL entry points follow one pattern: a new SalesForceBL per call, the unread
        /// body stream handed over, and its string reply returned. Stream and Soap variants reach
        /// different SalesForceBL methods, so a change to one path does not carry over to the
        /// other.
        /// </summary>
        public string InsertLead(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertLead(data);
            return retValue;
        }
        /// <summary>
        /// String-body twin of InsertLead for the SOAP contract, calling InsertLeadSoap.
        /// </summary>
        public string InsertLeadSoap(string data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertLeadSoap(data);
            return retValue;
        }
        /// <summary>
        /// Stream body goes to SalesForceBL.InsertAccount; InsertAccountSoap below is the string
        /// form.
        /// </summary>
        public string InsertAccount(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertAccount(data);
            return retValue;
        }
        public string InsertAccountSoap(string data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertAccountSoap(data);
            return retValue;
        }
        /// <summary>
        /// Unlike InsertOpportunityByERP, this calls SalesForceBL.InsertOpportunity rather than
        /// InsertOpportunityForERP, so the two opportunity routes are handled separately.
        /// </summary>
        public string InsertOpportunity(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertOpportunity(data);
            return retValue;
        }
        /// <summary>
        /// Quote headers and quote lines have separate operations; both pass the body unread to
        /// their own SalesForceBL method.
        /// </summary>
        public string InsertQuote(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertQuote(data);
            return retValue;
        }
        public string InsertQuoteLine(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertQuoteLine(data);
            return retValue;
        }
        /// <summary>
        /// Passes the scholarship body unread to SalesForceBL.InsertScholarship.
        /// </summary>
        public string InsertScholarship(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.InsertScholarship(data);
            return retValue;
        }
        /// <summary>
        /// Calls SalesForceBL.CreateCampign; the operation name and the business-object method name
        /// differ, as they also do for UpdateCampaign and UpdateCampign.
        /// </summary>
        public string CreateCampaign(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.CreateCampign(data);
            return retValue;
        }
        public string UpdateCampaign(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.UpdateCampign(data);
            return retValue;
        }
        /// <summary>
        /// SaveStudent and SaveStudentCloseWon call different SalesForceBL methods, and the
        /// ByPassLMS variants further down call yet others, so each route's behaviour is set inside
        /// SalesForceBL.
        /// </summary>
        public string SaveStudent(Stream data)
        {
            SalesForceBL obj = new SalesForceBL();
            return obj.SaveStudent(data);
        }

        public string SaveStudentCloseWon(Stream data)
        {
            SalesForceBL obj = new SalesForceBL();
            return obj.SaveStudentCloseWon(data);
        }
        /// <summary>
        /// Passes the body unread to SalesForceBL.InsertCampaignBySF.
        /// </summary>
        public string InsertCampaignBySF(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.InsertCampaignBySF(data);
        }

        public string InsertUpdateRemarksSF(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.InsertUpdateRemarksSF(data);
        }

        /// <summary>
        /// Calls SalesForceBL.InsertRemarksLMS, a different method from the InsertUpdateRemarksSF
        /// used just above.
        /// </summary>
        public string InsertRemarksByLMS(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.InsertRemarksLMS(data);
        }

        /// <summary>
        /// Opportunity update, payment update and the Anthe variant below each reach their own
        /// SalesForceBL method with the unread body.
        /// </summary>
        public string UpdateOpportunity(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.UpdateOpportunity(data);
        }
        public string UpdateOpportunityPayment(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.UpdateOpportunityPayment(data);
        }
        public string UpdateAntheOpportunity(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.UpdateAntheOpportunity(data);
        }
        /// <summary>
        /// Calls SalesForceBL.UpdateProfileSaleForce; the operation and method names differ.
        /// </summary>
        public string UpdateProfileSalesForce(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.UpdateProfileSaleForce(data);
        }
        /// <summary>
        /// Though grouped with the SalesForceBL operations, this one is handled by
        /// LorrinexInteraUtilBL.UpdateSchoolDetails.
        /// </summary>
        public string UpdateSchoolDetails(Stream data)
        {
            BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL obj = new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL();
            return obj.UpdateSchoolDetails(data);
        }
        /// <summary>
        /// Returns a Stream rather than a string, so the business object controls the response body
        /// bytes directly; GetExamResult below does the same.
        /// </summary>
        public Stream GetExam(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.GetExam(Data);
        }
        public Stream GetExamResult(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.GetExamResult(Data);
        }
        public string GetExamType(string Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return "";
        }
        /// <summary>
        /// InsertStudentAddress and SaveStudentAddress reach different SalesForceBL methods with
        /// the same unread body.
        /// </summary>
        public string InsertStudentAddress(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.InsertStudentAddress(data);
        }
        public string SaveStudentAddress(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.SaveStudentAddress(data);
        }
        /// <summary>
        /// Passes the body unread to SalesForceBL.SynchedLMSUser.
        /// </summary>
        public string SynchedLMSUser(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.SynchedLMSUser(Data);
        }
        public string UpdateApplicationNo(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.UpdateApplicationNo(data);
            return retValue;
        }

        /// <summary>
        /// Uses SalesForceBL.AntheDataSync; the same token and voucher pair sent to
        /// AntheDataSyncDDIL goes to DaffodilBL instead.
        /// </summary>
        public string AntheDataSyncSFDC(string accessToken, string voucherId)
        {
            string retValue = new SalesForceBL().AntheDataSync(accessToken, voucherId);
            return retValue;
        }

        /// <summary>
        /// Passes token and data text to SalesForceBL.Token and returns its reply unchanged.
        /// </summary>
        public string Token(string AccessToken, string Data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.Token(AccessToken, Data);
            return retValue;
        }
        /// <summary>
        /// The first argument passed to AntherDataSyncCallBackSFDC is the still-empty retValue
        /// string; the JSON body travels as the second argument.
        /// </summary>
        public string AntherDataSyncCallBackSFDC(Stream dataJson)
        {
            string retValue = "";
            return new SalesForceBL().AntherDataSyncCallBackSFDC(retValue, dataJson);
        }
        /// <summary>
        /// The ByPassLMS pair mirrors SaveStudent and SaveStudentCloseWon but calls separately
        /// named SalesForceBL methods.
        /// </summary>
        public string SaveStudentByPassLMS(Stream data)
        {
            SalesForceBL obj = new SalesForceBL();
            return obj.SaveStudentByPassLMS(data);
        }

        public string SaveStudentCloseWonByPassLMS(Stream data)
        {
            SalesForceBL obj = new SalesForceBL();
            return obj.SaveStudentCloseWonByPassLMS(data);
        }

        /// <summary>
        /// Calls SalesForceBL.AdmissionANTHE; the Pririro admission flow used by PreOrder and
        /// PostOrder is a separate path.
        /// </summary>
        public string PostOrderForANTHE(Stream data)
        {
            SalesForceBL obj = new SalesForceBL();
            return obj.AdmissionANTHE(data);
        }

        #endregion "SALESFORCE"
        #region "Lorrinex Digital"
        /// <summary>
        /// LorrinexDigitalBL operations in this group take the body unread and make no token check
        /// here. The Set* operations further down wrap the same methods behind CheckAcessToken.
        /// </summary>
        public string Country(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Country(data);
        }
        public string State(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.State(data);
        }

        public string City(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.City(data);
        }

        public string Stream(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Stream(data);
        }

        public string Class(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Class(data);
        }

        public string Course(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Course(data);
        }

        public string Lead(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Lead(data);
        }

        public string Admission(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.Admission(data);
        }

        /// <summary>
        /// Maps to LorrinexDigitalBL.UpdateTransStatus; the Pririro UpdateTransStatus operation
        /// further down is a different path with the same business meaning in its name.
        /// </summary>
        public string UpdateTransStatusAuto(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.UpdateTransStatus(data);
        }

        /// <summary>
        /// Passes the body unread to LorrinexDigitalBL.GetAdmissionData.
        /// </summary>
        public string GetAdmissionData(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.GetAdmissionData(data);
        }

        /// <summary>
        /// The whole bulk body is passed in one call to
        /// LorrinexDigitalBL.UpdateApplicationNumberBulk.
        /// </summary>
        public string UpdateApplicationNumberBulk(Stream data)
        {
            BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.UpdateApplicationNumberBulk(data);
        }
        #endregion "Lorrinex Digital"
        #region "Educator"
        /// <summary>
        /// Returns the exam result Stream from EducatorcomBl; roll number, test id and token arrive
        /// as separate arguments instead of a body.
        /// </summary>
        public Stream GetExamResultEducatorCom(string Rollno, string TestRecid, string AccessToken)
        {
            EducatorcomBl ObjEducatorcomBl = new EducatorcomBl();
            return ObjEducatorcomBl.GetExamResult(Rollno, TestRecid, AccessToken);

        }
        /// <summary>
        /// Takes a string, not a stream, and returns the Stream that EducatorcomBl.GetExam builds.
        /// </summary>
        public Stream GetExamEducatorCom(string data)
        {
            EducatorcomBl ObjEducatorcomBl = new EducatorcomBl();
            return ObjEducatorcomBl.GetExam(data);
        }
        /// <summary>
        /// Calls EducatorcomBl.SerachbyPSID with PSID first and token second, the same order as the
        /// operation's parameters.
        /// </summary>
        public string SerachbyPSID(string PSID, string AccessToken)
        {
            EducatorcomBl ObjEducatorcomBl = new EducatorcomBl();
            return ObjEducatorcomBl.SerachbyPSID(PSID, AccessToken);
        }
        /// <summary>
        /// ExamType and ExamDetails both take PSID and token and differ only in the EducatorcomBl
        /// method they call.
        /// </summary>
        public string ExamType(string PSID, string AccessToken)
        {
            EducatorcomBl ObjEducatorcomBl = new EducatorcomBl();
            return ObjEducatorcomBl.ExamType(PSID, AccessToken);
        }
        public string ExamDetails(string PSID, string AccessToken)
        {
            EducatorcomBl ObjEducatorcomBl = new EducatorcomBl();
            return ObjEducatorcomBl.ExamDetails(PSID, AccessToken);
        }
        /// <summary>
        /// Though in the Educator group, this uses LorrinexCommonBL.GetActiveDataByPSID.
        /// </summary>
        public string GetActiveDataByPSID(string PSID, string AccessToken)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.GetActiveDataByPSID(PSID, AccessToken);
        }
        /// <summary>
        /// Passes eleven profile fields to LorrinexCommonBL.UpdateBioGraphical in the order
        /// received; the NEST variant below adds exam date, mother's name, gender, roll number and
        /// percentage.
        /// </summary>
        public string UpdateBioGraphical(string AccessToken, string PSID, string FirstName, string LastName, string Address, string City, string State, string Mobile, string AadharNo, string PinCode, string Email)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.UpdateBioGraphical(AccessToken, PSID, FirstName, LastName, Address, City, State, Mobile, AadharNo, PinCode, Email);
        }
        public string UpdateBioGraphicalNEST(string AccessToken, string PSID, string FirstName, string LastName, string Address, string City, string State, string Mobile, string AadharNo, string PinCode, string Email, string ExamDate, string MotherName, string Gender, string RollNo, string Percentage)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.UpdateBioGraphicalNEST(AccessToken, PSID, FirstName, LastName, Address, City, State, Mobile, AadharNo, PinCode, Email, ExamDate, MotherName, Gender, RollNo, Percentage);
        }
        /// <summary>
        /// Passes token, title and data text to LorrinexCommonBL.ResolveTicket.
        /// </summary>
        public string ResolveTicket(string AccessToken, string Title, string Data)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.ResolveTicket(AccessToken, Title, Data);
        }
        #endregion "Educator"
        #region "Test Service"
        /// <summary>
        /// The photo arrives as a string argument and is forwarded with PSID, roll number and token
        /// to LorrinexCommonBL.SynchPhotoToERP.
        /// </summary>
        public string SynchPhotoToERP(string PSID, string Photo, string Rollno, string AccessToken)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.SynchPhotoToERP(PSID, Photo, Rollno, AccessToken);
        }
        #endregion "Test Service"
        /// <summary>
        /// Delegates to PeopleSoft.CreateWebRefundRequest.GetWebRefundRequest with the data string;
        /// WebToErpRefund below is the update path that calls the component interface itself.
        /// </summary>
        public string WebRefundRequest(string data)
        {
            Util.PeopleSoft.CreateWebRefundRequest ext = new Util.PeopleSoft.CreateWebRefundRequest();
            return ext.GetWebRefundRequest(data);
        }

        /// <summary>
        /// Sends a refund-form update to the WebRefundRequest component interface and reduces the
        /// outcome to text: "Success" only when the response notification equals "1", otherwise
        /// "failed". Every exception, including number parsing and a missing notification, is
        /// caught and also ends as "failed".
        /// </summary>
        public string WebToErpRefund(string BUSINESS_UNIT, string EMPLID, string CASHIER_OFFICE, string CAMPUS, string STRM, string CRSE_ID
, string CRSE_OFFER_NBR, string AES_WEB_RFND_RQNUM, string AES_WB_RFND_STATUS)
        {
            string msg = "failed";
            try
            {
                // The call is logged with the client IP and EMPLID before any field is built, so
                // even a request that later fails leaves a log entry.
                IxriDor.Util.ExLog.InsertAPILog("WebToErpRefund", "Requestloginfo: " + ExLog.GetIp(), EMPLID, "", "");

                IxriDor.WebRefundRequest.Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape UpdatedataInput = new IxriDor.WebRefundRequest.Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape();

                UpdatedataInput.BUSINESS_UNIT = new IxriDor.WebRefundRequest.BUSINESS_UNITTypeShape5();
                UpdatedataInput.BUSINESS_UNIT.Value = BUSINESS_UNIT;

                UpdatedataInput.EMPLID = new IxriDor.WebRefundRequest.EMPLIDTypeShape6();
                UpdatedataInput.EMPLID.Value = EMPLID;

                UpdatedataInput.CASHIER_OFFICE = new IxriDor.WebRefundRequest.CASHIER_OFFICETypeShape5();
                UpdatedataInput.CASHIER_OFFICE.Value = CASHIER_OFFICE;

                UpdatedataInput.CAMPUS = new IxriDor.WebRefundRequest.CAMPUSTypeShape5();
                UpdatedataInput.CAMPUS.Value = CAMPUS;

                UpdatedataInput.STRM = new IxriDor.WebRefundRequest.STRMTypeShape5();
                UpdatedataInput.STRM.Value = STRM;

                UpdatedataInput.CRSE_ID = new IxriDor.WebRefundRequest.CRSE_IDTypeShape5();
                UpdatedataInput.CRSE_ID.Value = CRSE_ID;

                UpdatedataInput.CRSE_OFFER_NBR = new IxriDor.WebRefundRequest.CRSE_OFFER_NBRTypeShape5();
                // CRSE_OFFER_NBR and AES_WEB_RFND_RQNUM must be integer text: "3" becomes 3 and
                // null becomes 0, while "3a" or "" throws FormatException, ending the method with
                // "failed" before the interface is called.
                UpdatedataInput.CRSE_OFFER_NBR.Value = Convert.ToInt32(CRSE_OFFER_NBR);

                UpdatedataInput.AES_WEB_RFND_RQNUM = new IxriDor.WebRefundRequest.AES_WEB_RFND_RQNUMTypeShape2();
                UpdatedataInput.AES_WEB_RFND_RQNUM.Value = Convert.ToInt32(AES_WEB_RFND_RQNUM);
                UpdatedataInput.AES_WB_RFND_STATUS = new IxriDor.WebRefundRequest.AES_WB_RFND_STATUSTypeShape2();
                UpdatedataInput.AES_WB_RFND_STATUS.Value = AES_WB_RFND_STATUS;

                IxriDor.WebRefundRequest.CI_AES_RFND_FORM_CMP_CI_V obj = new IxriDor.WebRefundRequest.CI_AES_RFND_FORM_CMP_CI_V();

                IxriDor.WebRefundRequest.Updatedata__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape result = obj.CI_AES_RFND_FORM_CMP_CI_V_UD(UpdatedataInput);
                // Any notification value other than the string "1", for example "0", leaves msg at
                // "failed".
                if (result.notification.Value.ToString() == "1")
                    msg = "Success";
            }
            catch (Exception ex)
            {
            }
            return msg;
        }
        #region "Daffodil"
        /// <summary>
        /// Sends the token and voucher id to DaffodilBL.AntheDataSync; AntheDataSyncSFDC takes the
        /// same arguments into SalesForceBL.
        /// </summary>
        public string AntheDataSyncDDIL(string accessToken, string voucherId)
        {
            string retValue =  new BussinessObject.Daffodil.DaffodilBL().AntheDataSync(accessToken, voucherId);
            return retValue;

        }

        /// <summary>
        /// Passes both strings to PririroBL.HelloWorld and returns its reply.
        /// </summary>
        public string HelloWorld(string accessToken, string voucherId)
        {
            string retValue = new BussinessObject.Pririro.PririroBL().HelloWorld(accessToken, voucherId);
            return retValue;

        }

        #endregion
        #region "Klelton"

        /// <summary>
        /// Resolves the caller token from the AccessToken request header: with the header present
        /// its value is decrypted by Authentication.GetDEncpt, without it the fixed text
        /// "defaultToken" is returned. Header-gated operations start here and then compare the
        /// result with CheckAcessToken or pass it on to a business object.
        /// </summary>
        private string GetDecryptedToken()
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string tok = "defaultToken";
            // WebHeaderCollection lookups ignore case, so "accesstoken" also matches; a missing
            // header gives null rather than an exception.
            string headerValue = re.Headers["AccessToken"];
            if (headerValue != null)
            {
                tok = new IxriDor.Util.Authentication().GetDEncpt(headerValue);
            }
            return tok;
        }

        /// <summary>
        /// True only when the token equals the AccessToken_Mitevik app setting by exact,
        /// case-sensitive string comparison. The setting must be present, because ToString on a
        /// missing value throws NullReferenceException.
        /// </summary>
        private bool CheckAcessToken(string token)
        {
            if (token == WebConfigurationManager.AppSettings["AccessToken_Mitevik"].ToString())
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads the whole body as text and hands it, with the decrypted token, to
        /// PririroBL.SaveStudentWebsiteUTM. This operation does not call CheckAcessToken; the token
        /// is passed on as an argument.
        /// </summary>
        public string SaveStudentWebsiteUTM(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().SaveStudentWebsiteUTM(token, textToReturn);
        }

        /// <summary>
        /// Same read-then-forward steps as SaveStudentWebsiteUTM, for transaction records.
        /// </summary>
        public string SaveStudentTransactionWebsiteUTM(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().SaveStudentTransactionWebsiteUTM(token, textToReturn);
        }

        /// <summary>
        /// Pririro transaction-status update: body text plus decrypted token go to
        /// PririroBL.UpdateTransStatus.
        /// </summary>
        public string UpdateTransStatus(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().UpdateTransStatus(token, textToReturn);
        }

        /// <summary>
        /// No token check here; UpdatePaymentStatus reaches this same method after passing
        /// CheckAcessToken.
        /// </summary>
        public string UpdateTransStatusAuto_IW(Stream data)
        {
            IxriDor.BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.UpdateTransStatus_IW(data);
        }

        /// <summary>
        /// Builds the rejection reply from status -1 and the text "Unauthorized" through
        /// HttpCodeResponse; gated operations return this string as their whole reply on a
        /// mismatch.
        /// </summary>
        public string GetUnauthorized()
        {
            return Util.HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
        }

        /// <summary>
        /// Gated wrapper over Country: a matching token forwards to it, anything else gets the
        /// unauthorized reply with the body left unread. SetState through SetLead repeat this shape
        /// for State, City, Stream, Class, Course and Lead.
        /// </summary>
        public string SetCountry(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return Country(data);
            }
            else
                return GetUnauthorized();
        }
        public string SetState(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return State(data);
            }
            else
                return GetUnauthorized();
        }

        public string SetCity(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return City(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Stream(data) here is this class's own Stream method, not the System.IO type, since it is
        /// called with an argument and returns a string.
        /// </summary>
        public string SetStream(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return Stream(data);
            }
            else
                return GetUnauthorized();
        }

        public string SetClass(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return Class(data);
            }
            else
                return GetUnauthorized();
        }

        public string SetCourse(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return Course(data);
            }
            else
                return GetUnauthorized();
        }

        public string SetLead(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {

                return Lead(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// PreOrder and PostOrder both call PririroBL.Admission with the body, so the two routes
        /// behave alike for the same input.
        /// </summary>
        public string PreOrder(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().Admission(data);
            }
            
            else
                return GetUnauthorized();
        }
        public string PostOrder(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().Admission(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// ACST orders go to PririroBL.AdmissionACST instead of Admission.
        /// </summary>
        public string PostOrderForACST(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().AdmissionACST(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated route to UpdateTransStatusAuto_IW; the token check happens before
        /// LorrinexDigitalBL reads the body.
        /// </summary>
        public string UpdatePaymentStatus(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return UpdateTransStatusAuto_IW(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated lookup through PririroBL.GetAdmissionDataPririro with the unread body.
        /// </summary>
        public string GetAdmissionDataPririro(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().GetAdmissionDataPririro(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Scheduler entry: token and data arrive as plain string arguments, so neither the
        /// AccessToken header nor CheckAcessToken takes part.
        /// </summary>
        public string SaveStudentTransactionWebsiteUTM_Scheduler(string AccessToken, string Data)
        {
            return new BussinessObject.Pririro.PririroBL().SaveStudentTransactionWebsiteUTM_Scheduler(AccessToken, Data);
        }

        /// <summary>
        /// Scheduler twin of SaveStudentWebsiteUTM, with the same argument style as
        /// SaveStudentTransactionWebsiteUTM_Scheduler.
        /// </summary>
        public string SaveStudentWebsiteUTM_Scheduler(string AccessToken, string Data)
        {
            return new BussinessObject.Pririro.PririroBL().SaveStudentWebsiteUTM_Scheduler(AccessToken, Data);
        }

        /// <summary>
        /// Reads the body to text and passes it with the decrypted token to
        /// PririroBL.ProductCreation; ProductUpdation follows the same steps.
        /// </summary>
        public string ProductCreation(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().ProductCreation(token, textToReturn);
        }

        /// <summary>
        /// Unlike ProductCreation, the stream is passed unread to PririroBL.ProfileUpdation along
        /// with the token.
        /// </summary>
        public string ProfileUpdation(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.Pririro.PririroBL().ProfileUpdation(token, Data);
        }

        /// <summary>
        /// Concession master text goes with the token to PririroBL.ConcessionMaster;
        /// ConcessionMasterTESTA later calls ConcessionMasterTest with the same inputs.
        /// </summary>
        public string ConcessionMaster(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().ConcessionMaster(token, textToReturn);
        }

        public string ProductUpdation(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().ProductUpdation(token, textToReturn);
        }



        /// <summary>
        /// Calls PririroBL.UpdateBatchByVendor; the operation and method names differ.
        /// </summary>
        public string UpdateBatchMitevik(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().UpdateBatchByVendor(token, textToReturn);
        }



        /// <summary>
        /// The email arrives as an argument, not a body, and goes with the decrypted token to
        /// PririroBL.CheckUserExist.
        /// </summary>
        public string CheckIfUserExist(string Email)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().CheckUserExist(token, Email);
            return textToReturn;
        }


        /// <summary>
        /// WebsiteOrderHistory and WebsiteReceipt each pass one lookup value plus the decrypted
        /// token to PririroBL.
        /// </summary>
        public string WebsiteOrderHistory(string PSID)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().WebsiteOrderHistory(token, PSID);
            return textToReturn;
        }

        public string WebsiteReceipt(string Key)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().WebsiteReceipt(token, Key);
            return textToReturn;
        }

        /// <summary>
        /// Passes token and unread body to DorveFenApi.LoginToLearingPortal.
        /// </summary>
        public string LoginToLearingPortal(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.DorveFen.DorveFenApi.DorveFenApi().LoginToLearingPortal(token, Data);
        }
        /// <summary>
        /// Gated route to PririroBL.OfflineMNUser; the operation name and method name differ.
        /// </summary>
        public string OfflineJourneyPririro(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().OfflineMNUser(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// The header token is checked first; PSID and password then go to
        /// PririroBL.ValidatePassword without the token.
        /// </summary>
        public string ValidatePassword(string Psid, string Password)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().ValidatePassword(Psid, Password);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Same gate; PSID and new password go to PririroBL.ResetPassword.
        /// </summary>
        public string ResetPassword(string PSID, string NewPassword)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().ResetPassword(PSID, NewPassword);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Same gate and argument pair as ValidatePassword, calling
        /// PririroBL.ValidatePwdAndGetDetails.
        /// </summary>
        public string ValidatePwdAndGetDetails(string Psid, string Password)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().ValidatePwdAndGetDetails(Psid, Password);
            }
            else
                return GetUnauthorized();
        }
        #endregion "Klelton"

        #region "LearnTron"

        /// <summary>
        /// LearnTron operations pass the decrypted token and the unread body to LtBL without
        /// calling CheckAcessToken here.
        /// </summary>
        public string BatchCreation(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.LearnTron.LtBL().BatchCreation(token, Data);
        }
        public string BatchUpdation(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.LearnTron.LtBL().BatchUpdation(token, Data);
        }
        /// <summary>
        /// The ProgramUpdate operation calls LtBL.ProgramUpdation.
        /// </summary>
        public string ProgramUpdate(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.LearnTron.LtBL().ProgramUpdation(token, Data);
        }
        public string SubjectUpdation(Stream Data)
        {
            string token = GetDecryptedToken();
            return new BussinessObject.LearnTron.LtBL().SubjectUpdation(token, Data);
        }
        #endregion "LearnTron"

        #region "DorveFen"

        /// <summary>
        /// Passes user id and status text to LorrinexCommonBL.LMSUserDisable and returns its reply.
        /// </summary>
        public string LMSUserDisable(string UserId, string Status)
        {
            string retValue = "";
            LorrinexCommonBL obj = new LorrinexCommonBL();
            retValue = obj.LMSUserDisable(UserId, Status);

            return retValue;
        }
        // CreateUserAPI
        public string CreateUser(Stream Data)
        {
            // Token decryption runs before the try, so a failure there propagates. Failures inside
            // DorveFenApi.CreateUser are logged through ExLog.SaveExLog and the full exception
            // text becomes the reply.
            string token = GetDecryptedToken();
            string returndata = "";

            try
            {
                returndata = new BussinessObject.DorveFen.DorveFenApi.DorveFenApi().CreateUser(token, Data);
            }
            catch (Exception ex)
            {
                returndata = ex.ToString();
                ExLog.SaveExLog("CreateUser", ex, "");
            }

            return returndata;


        }
        // Product CreationAPI
        public string CreateProduct(Stream Data)
        {
            // No try block: exceptions from DorveFenApi.CreateProduct reach WCF's own fault
            // handling.
            string token = GetDecryptedToken();
            return new BussinessObject.DorveFen.DorveFenApi.DorveFenApi().CreateProduct(token, Data);
        }

        // Login API

        public string Login(Stream Data)
        {       
            
            // Login reads no header token; the whole body is read to text and DorveFenApi.LogIn
            // works from that alone.
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.DorveFen.DorveFenApi.DorveFenApi().LogIn(textToReturn);
        }


        /// <summary>
        /// Gated activation through DorveFenApi.ActivateProduct. The token step sits inside the
        /// try, so a decryption error is logged and returned as exception text, while a mismatched
        /// token returns the unauthorized reply directly from within the try.
        /// </summary>
        public string ActivateUser(Stream Data)
        {
            string token ="";
            
            string returndata = "";

            try
            {
                token = GetDecryptedToken();
                if (CheckAcessToken(token))
                {
                    returndata = new BussinessObject.DorveFen.DorveFenApi.DorveFenApi().ActivateProduct(Data);
                }
                else
                    return GetUnauthorized();
            }
            catch (Exception ex)
            {
                returndata = ex.ToString();
                ExLog.SaveExLog("ActivateUser", ex, "");
            }

            return returndata;
        }

        public string UpdateUsernameDorvefen(string Psid, string Uid)
        {
            

            // Calls the static DorveFenApi.updatePSID, so no business object is created; PSID goes
            // first and user id second.
            return BussinessObject.DorveFen.DorveFenApi.DorveFenApi.updatePSID(Psid, Uid);
        }
        #endregion "DorveFen"

        #region "TESTDB SERVICES"

        /// <summary>
        /// Looks up the SKU mapping through LorrinexDigitalBL.GetSKULMS with product id,
        /// subscription type and keyword, in that order.
        /// </summary>
        public string Get_LMSSFDCNIDMASTER(string ProductId, string SubscriptionType, string Keyword)
        {
            IxriDor.BussinessObject.LorrinexDigital.LorrinexDigitalBL obj = new BussinessObject.LorrinexDigital.LorrinexDigitalBL();
            return obj.GetSKULMS(ProductId, SubscriptionType, Keyword);
        }

        /// <summary>
        /// Both QR lookups pass the decrypted token with a search type and value; GetStudentDataQR
        /// adds an Operation argument.
        /// </summary>
        public string GetOutstanding(string SearchType, string SearchValue)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetoutstandingQR(token, SearchType, SearchValue);
            return textToReturn;
        }
        public string GetStudentDataQR(string SearchType, string SearchValue, string Operation)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetStudentDataQR(token, SearchType, SearchValue, Operation);
            return textToReturn;
        }
        #endregion "TESTDB SERVICES"

        #region "Student Attendance API"

        /// <summary>
        /// GetAllNestStudents and GetUpdatedNestStudents take nothing beyond the header token.
        /// </summary>
        public string GetAllNestStudents()
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetNestStudents(token);
            return textToReturn;
        }

        public string GetUpdatedNestStudents()
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetUpdatedNestStudents(token);
            return textToReturn;
        }

        /// <summary>
        /// Passes the decrypted token and PSID to PririroBL.GetLastExam.
        /// </summary>
        public string GetLastExam(string Psid)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetLastExam(token, Psid);
            return textToReturn;
        }

        /// <summary>
        /// GetTimeTable, GetStudentAttendance, GetUpcomingTest and GetMitevikStudentData each read
        /// the full body to text and pass it with the decrypted token to the PririroBL method of
        /// the same name.
        /// </summary>
        public string GetTimeTable(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().GetTimeTable(token, textToReturn);
        }

        public string GetStudentAttendance(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().GetStudentAttendance(token, textToReturn);
        }

        public string GetUpcomingTest(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().GetUpcomingTest(token, textToReturn);
        }

        public string GetMitevikStudentData(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().GetMitevikStudentData(token, textToReturn);
        }

        #endregion "Student Attendance API"

        #region "Student Attendance API to mobile"
        /// <summary>
        /// No header token is read; the body text alone goes to
        /// LorrinexStdAttendanceBL.PushStdFcmToken.
        /// </summary>
        public string PushStdFcmToken(Stream stdAttFcmToken)
        {
            StreamReader reader = new StreamReader(stdAttFcmToken);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.LorrinexStdAttendance.LorrinexStdAttendanceBL().PushStdFcmToken(textToReturn);
        }
        #endregion

        #region "MessageAPIforstdattendance"

        public string PushFaceRecoAttendance(Stream MessageRequest)
        {
            string token = GetDecryptedToken();
            string message = string.Empty;
            // The using block disposes the reader, and with it the request stream, once the text
            // is read; only the string is passed on.
            using (var reader = new System.IO.StreamReader(MessageRequest))
            {
                message = reader.ReadToEnd();
            }
            // Argument order is message first, token second, the reverse of most Pririro calls in
            // this class.
            return new BussinessObject.LorrinexStdAttendance.LorrinexStdAttendanceBL().PushFaceRecoAttendance(message, token);
        }

        /// <summary>
        /// Passes eight student attributes as strings to PushStdDataToFaceReco; dates and status
        /// are not parsed here.
        /// </summary>
        public string PushStdToFaceReco(string psid, string studentName, string studentPicPath, string studentPaymentStatus, string LastUpdatedDate, string centerid, string facerecosysid, string mode)
        {
            return new IxriDor.BussinessObject.LorrinexStdAttendance.LorrinexStdAttendanceBL().PushStdDataToFaceReco(psid, studentName, studentPicPath, studentPaymentStatus, LastUpdatedDate, centerid, facerecosysid, mode);
        }

        #endregion
        #region "SMSDLRPushToIxriDor"
        /// <summary>
        /// Returns an int, unlike most operations; the delivery-report text is handed whole to
        /// SMSStatusBL.PushDLRStatus.
        /// </summary>
        public int PushROneSMSDLRStatus(Stream file)
        {
            StreamReader reader = new StreamReader(file);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.SMSDeliveryPushAPI.SMSStatusBL().PushDLRStatus(textToReturn);
        }
        #endregion

        /// <summary>
        /// Passes the decrypted token and PSID to PririroBL.Getoutstanding_ERP.
        /// </summary>
        public string GetOutstanding_ERP(string PSID)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().Getoutstanding_ERP(token, PSID);
            return textToReturn;

        }


        #region WebsiteOrderHistory

        /// <summary>
        /// Passes the decrypted token and PSID to PririroBL.GetExamDetails.
        /// </summary>
        public string WebExamDetails(string PSID)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetExamDetails(token, PSID);
            return textToReturn;
        }

        #endregion

        #region "NEW"

        /// <summary>
        /// Gated; the five SSO fields go to PririroBL.WebSsoSyncErp without the token.
        /// </summary>
        public string WebSsoSyncErp(string Psid, string CourseId, string SsoVerify, string Mobile, string Email)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().WebSsoSyncErp(Psid, CourseId, SsoVerify, Mobile, Email);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the four SKU identifiers go to PririroBL.InsertUpdateSkuErp in the order
        /// received.
        /// </summary>
        public string InsertUpdateSkuErp(string ParentId, string MitevikSku, string TbSku, string AakasLiveId)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().InsertUpdateSkuErp(ParentId, MitevikSku, TbSku, AakasLiveId);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #region "Mitevik to dorvefen user data migration"
        /// <summary>
        /// The body is only read after the token matches, so a rejected call leaves it unread.
        /// </summary>
        public string CognitoUserMigration(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();
                return new BussinessObject.Pririro.PririroBL().CognitoUserMigration(textToReturn);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        

        /// <summary>
        /// Same gate-then-read order as CognitoUserMigration, calling
        /// PririroBL.OfflineCourseMapping.
        /// </summary>
        public string OfflineCourseMapping(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();
                return new BussinessObject.Pririro.PririroBL().OfflineCourseMapping(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// PushProvisionalData and PushPickUpConfirmation pass the stream unread to PririroBL after
        /// the gate.
        /// </summary>
        public string PushProvisionalData(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().PushProvisionalData(Data);
            }
            else
                return GetUnauthorized();
        }

        public string PushPickUpConfirmation(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().PushPickUpConfirmation(Data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Calls PririroBL.SendNotificationThroughEPMR; the operation and method names differ.
        /// </summary>
        public string SendNotyToMobUserDevice(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().SendNotificationThroughEPMR(Data);
            }
            else
                return GetUnauthorized();
        }

        #region "Client side Api Calling."

        /// <summary>
        /// No token step; the Flag text goes straight to PririroBL.PushUserTBLT.
        /// </summary>
        public string PushUserTBLT(string Flag)
        {
            return new BussinessObject.Pririro.PririroBL().PushUserTBLT(Flag);
        }

        #endregion

        #region "Retrieve AIATS Admit CardI"
        /// <summary>
        /// Uses PririroBL.GetAiatsAdmitCard_PSID with the header token; GetAIATSAdmitCard further
        /// down is a separate gated, body-based route.
        /// </summary>
        public string GetAiatsAdmitCard(string PSID)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetAiatsAdmitCard_PSID(token, PSID);
            return textToReturn;
        }
        #endregion
        #region "ERP_Outstanding_Required_On_ewebsite"
        /// <summary>
        /// Body text and token go to PririroBL.UpdateTransStatus_Outsatnding.
        /// </summary>
        public string UpdateTransStatus_Outsatnding(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().UpdateTransStatus_Outsatnding(token, textToReturn);

        }

        /// <summary>
        /// Adds CourseId to the PSID lookup that GetOutstanding_ERP makes.
        /// </summary>
        public string GetOutstanding_ERP_Kel(string PSID, string CourseId)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetOutstanding_ERP_Kel(token, PSID, CourseId);
            return textToReturn;

        }

        /// <summary>
        /// Body text and token go to PririroBL.SaveTransactionNewOnline;
        /// SaveTransactionNewonlineMobile below takes the fields as separate arguments instead.
        /// </summary>
        public string SaveTransactionNewOnline(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().SaveTransactionNewOnline(token, textToReturn);

        }

        /// <summary>
        /// Passes the decrypted token and PSID to PririroBL.GetoutstandingfromERP.
        /// </summary>
        public string GetOutstandingFromERP(string PSID)
        {
            string token = GetDecryptedToken();
            string textToReturn = new BussinessObject.Pririro.PririroBL().GetoutstandingfromERP(token, PSID);
            return textToReturn;
        }

        #endregion   
        #region BFL Chatop Integration
        /// <summary>
        /// Gated; the stream reaches BFL.BFLLeadManagement unread.
        /// </summary>
        public string BFLLeadManagement(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.BFL.BFL().BFLLeadManagement(Data);
            }
            else
                return GetUnauthorized();
        }


        public string BFLInboundOne(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                // The JSON content type is set only on the authorized path, so the unauthorized
                // reply keeps the binding's default content type; BFLInboundTwo does the same.
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json";
                return new BussinessObject.BFL.BFL().BFLInboundOne(Data);
            }
            else
                return GetUnauthorized();
        }

        public string BFLInboundTwo(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json";
                return new BussinessObject.BFL.BFL().BFLInboundTwo(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion BFL Chatop Integration
        #region "TryByte Create User DB"


        /// <summary>
        /// Always returns an empty string: exceptions from CreateUserTrybyteDb are caught with no
        /// action, so the reply is the same on success and failure.
        /// </summary>
        public string CreateTrybyteUserDb()
        {
            try
            {
                new BussinessObject.Pririro.PririroBL().CreateUserTrybyteDb();
            }
            catch (Exception ex)
            {

            }

            return "";
        }
        #endregion "TryByte Create User DB"
        #region "Adaptive inetgration with Klelton ITECH"
        /// <summary>
        /// Gated unsubscribe. Exceptions from decryption or from PririroBL.UnSubscribeProductUser
        /// are returned as full exception text without being logged, unlike CreateUser.
        /// </summary>
        public string ProductUnSubscribe(Stream data)
        {
            string retValue = "";

            try
            {
                string token = GetDecryptedToken();
                if (CheckAcessToken(token))
                {
                    retValue = new BussinessObject.Pririro.PririroBL().UnSubscribeProductUser(data);


                }
                else
                    return GetUnauthorized();



            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
            return retValue;
        }
        #endregion
        #region "GetOutstandingDate"
        /// <summary>
        /// Passes the decrypted token and the unread stream to PririroBL.GetOutstandingDate without
        /// calling CheckAcessToken.
        /// </summary>
        public string GetOutstandingDate(Stream Data)
        {
            string token = GetDecryptedToken();

            return new BussinessObject.Pririro.PririroBL().GetOutstandingDate(token, Data);
        }
        #endregion "GetOutstandingDate"
        #region "Update Exam Details"

        /// <summary>
        /// Calls SalesForceBL.UpdateExamDetails; UpdateExamDetailsFromSF further down goes to
        /// ExternalResultBL instead.
        /// </summary>
        public string UpdateExamDetails(Stream data)
        {
            IxriDor.BussinessObject.SalesForce.SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.UpdateExamDetails(data);
        }

        #endregion "Update Exam Details"
        #region "Notification FCM"
        /// <summary>
        /// Gated; the body goes unread to LorrinexInteraUtilBL.Notification.
        /// </summary>
        public string Notification(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL ObjLorrinexInteraUtilBL = new IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL();
                return ObjLorrinexInteraUtilBL.Notification(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #region "University Payment Update"

        /// <summary>
        /// Calls LorrinexCommonBL.ERPUpdateBioGraphical_ERP with the unread body.
        /// </summary>
        public string ERPUpdateBioGraphical(Stream data)
        {
            LorrinexCommonBL ObjLorrinexCommonBL = new LorrinexCommonBL();
            return ObjLorrinexCommonBL.ERPUpdateBioGraphical_ERP(data);
        }

        #endregion "University Payment Update"

        /// <summary>
        /// Normalises a plus-separated list: a segment containing "-" keeps only the part after the
        /// first dash, other segments are kept whole, and repeats are dropped in first-seen order.
        /// Example: "A-X+B+C-X+B" gives segments A-X, B, C-X, B, collects X and B, skips the later
        /// X and B, and returns "X+B". Input without "+" is returned untouched, so "A-X" stays
        /// "A-X"; null throws on Contains.
        /// </summary>
        public string Check(string data)
        {
            string retValue = "";
            List<string> CourseFilter = new List<string>();
            if (data.Contains("+"))
            {
                string[] massarray = data.Split('+');
                foreach (string message in massarray)
                {
                    if (message.Contains("-"))
                    {
                        // Split keeps empty parts, so "A-" contributes an empty entry, "A-X-Y"
                        // contributes X, and "-X" contributes X.
                        string[] courseFilter = message.Split('-');
                        if (CourseFilter.Contains(courseFilter[1].ToString()) == false)
                        {
                            CourseFilter.Add(courseFilter[1].ToString());
                        }
                    }
                    else
                    {
                        // Both branches add the segment when it is new; with an empty list the
                        // Contains test would pass anyway, so the result is the same either way.
                        if (CourseFilter.Count > 0)
                        {
                            if (CourseFilter.Contains(message) == false)
                            {
                                CourseFilter.Add(message);
                            }
                        }
                        else
                            CourseFilter.Add(message);
                    }

                }
                // Joins the kept values back with "+"; an input of just "+" yields two empty
                // segments, keeps one, and returns "".
                retValue = string.Join("+", CourseFilter.ToArray());
            }
            else
            {
                retValue = data;
            }



            return retValue;
        }


        /// <summary>
        /// Reads the outstanding data for a PSID straight from LorrinexInteraUtilDR and returns it
        /// as JSON text, "No data" for an empty table, or "0" when anything throws. The call is
        /// logged once before with the PSID and once after with the reply, so each request is
        /// paired with its outcome.
        /// </summary>
        public string GetoutstandingfromERPMobile(string AccessToken, string PSID)
        {
            string textToReturn = "0";
            IxriDor.Util.ExLog.InsertAPILog("GetoutstandingfromERPSoap", "Paytm", PSID, "", "");
            LorrinexInteraUtilDR ObjLorrinexInteraUtilDR = new LorrinexInteraUtilDR();
            try
            {
                // A null table from the data layer throws inside ConvertDataTabletoString and is
                // caught below, leaving the reply at "0".
                textToReturn = ConvertDataTabletoString(ObjLorrinexInteraUtilDR.GetoutstandingfromERPSoap(PSID));
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog("GetoutstandingfromERPMobile", ex, "");
            }
            IxriDor.Util.ExLog.InsertAPILog("GetoutstandingfromERPSoap", "Paytm", PSID, textToReturn, "");
            return textToReturn; ;
        }
        /// <summary>
        /// Serializes each row into a dictionary keyed by column name and returns the list as a
        /// JSON array, so one row with PSID "P1" and Amount 10 becomes [{"PSID":"P1","Amount":10}].
        /// Columns appear in table order within each object.
        /// </summary>
        public string ConvertDataTabletoString(DataTable datatable)
        {
            string retValue = "";
            DataTable dt = new DataTable();
            if (datatable.Rows.Count > 0)
            {
                dt = datatable;
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                List<Dictionary<String, Object>> _result = new List<Dictionary<String, Object>>();
                Dictionary<String, Object> _row;

                foreach (DataRow dr in dt.Rows)
                {
                    _row = new Dictionary<String, Object>();
                    foreach (DataColumn col in dt.Columns)
                    {
                        // Column names within one DataTable are unique, so Add never meets a
                        // duplicate key here.
                        _row.Add(col.ColumnName, dr[col]);
                    }
                    _result.Add(_row);
                }
                 retValue = serializer.Serialize(_result);
            }
            else
            {
                // An empty table returns the literal "No data" rather than "[]", so callers must
                // check for that text before parsing JSON.
                retValue = "No data";
            }
            return retValue;
        }
        #region PAYTM integration from mobile
        /// <summary>
        /// Records a payment from the mobile flow through
        /// LorrinexInteraUtilBL.SaveTransactionNewOnlinePaytm and logs every argument plus the
        /// reply. Optional parameters default to empty strings, so callers can omit the trailing
        /// fields.
        /// </summary>
        public string SaveTransactionNewonlineMobile(string AccessToken, string UserID, string FirstName, string LastName,
              string Email, string VoucherID, string TransactionAmount, string centerid,
               string CourseName = "", string Source = "", string regno = ""
               , string usid = "", string Installment_Detail = "", string PSEMPID = "", string STRM = "", string Courseid = "", string Cashierofficer = "", string itemTypes = ""  )
        {
            // The log line is each value followed by one space, in a fixed order that puts
            // itemTypes, Cashierofficer and Courseid last.
            StringBuilder log = new StringBuilder();
            log.Append(UserID + " ");
            log.Append(FirstName + " ");
            log.Append(LastName + " ");
            log.Append(Email + " ");
            log.Append(VoucherID + " ");
            log.Append(TransactionAmount + " ");
            log.Append(centerid + " ");
            log.Append(CourseName + " ");
            log.Append(Source + " ");
            log.Append(regno + " ");
            log.Append(usid + " ");
            log.Append(Installment_Detail + " ");
            log.Append(PSEMPID + " ");
            log.Append(STRM + " ");
            log.Append(itemTypes + " ");
            log.Append(Cashierofficer + " ");
            log.Append(Courseid + " ");
            IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL ObjLorrinexInteraUtilBL = new IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL();
            string textToReturn = "Fail";
            try
            {
                // The business-object call takes Cashierofficer, itemTypes, Courseid in that
                // order, which differs from this method's parameter order, so match by name rather
                // than position when editing either side.
                textToReturn = ObjLorrinexInteraUtilBL.SaveTransactionNewOnlinePaytm(AccessToken, UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, Source, regno
                , usid, Installment_Detail, PSEMPID, STRM, Cashierofficer, itemTypes, Courseid);
            }
            catch (Exception ex) { textToReturn = textToReturn + (ex.InnerException ?? ex).ToString(); }
            // Logged after the try, so success and error replies are both recorded; on error the
            // reply is "Fail" immediately followed by the inner exception text, or the exception
            // itself when there is no inner one.
            IxriDor.Util.ExLog.InsertAPILog("SaveTransactionNewonlineMobile", "Paytm", log.ToString(), textToReturn, "");
            return textToReturn; ;
        }


        /// <summary>
        /// Passes the payment result to LorrinexInteraUtilBL.UpdateTransStatus_OutsatndingPaytm;
        /// PaymentSource and PSID default to empty strings.
        /// </summary>
        public string UpdateTransStatusMobile(string AccessToken, string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource = "", string PSID = "")
        {
            string retun = "";
            IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL ObjLorrinexInteraUtilBL = new IxriDor.BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL();
            string retValue = ObjLorrinexInteraUtilBL.UpdateTransStatus_OutsatndingPaytm(AccessToken, USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource, PSID);
            return retValue;
        }
        /// <summary>
        /// Joins a date part and a time part separated by a space into date + "T" + time +
        /// "+05:30", a fixed offset regardless of the input. Input without a space throws
        /// IndexOutOfRangeException, and any third space-separated part, such as an AM/PM marker,
        /// is dropped.
        /// </summary>
        public string ConvertTimetoTimeZone(string TimeData)
        {
            string retValue = "";
            string[] dayNew = TimeData.Split(' ');
            retValue = dayNew[0] + "T" + dayNew[1]+"+05:30";
            return retValue;
        }

        /// <summary>
        /// Passes voucher id, USID, SDID and the callback link to
        /// LorrinexCommonBL.ResponseByCallBack.
        /// </summary>
        public string ResponseByCallBack(string VoucherId, string USID, string SDID, string ResponseByCallBackURlLink)
        {
            IxriDor.BussinessObject.LorrinexCommon.LorrinexCommonBL Obj = new BussinessObject.LorrinexCommon.LorrinexCommonBL();
            return Obj.ResponseByCallBack(VoucherId, USID, SDID, ResponseByCallBackURlLink);
        }
        #endregion PAYTM integration from mobile 
        #region "Concession Category from SF to ERP"

        /// <summary>
        /// The two concession-category routes reach SalesForceBL.ConcessionCategory and
        /// ConcessionCategoryNew respectively with the unread body.
        /// </summary>
        public string ConcessionCategoryFromERP(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.ConcessionCategory(data);
            return retValue;
        }
        public string ConcessionCategoryFromERPNew(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.ConcessionCategoryNew(data);
            return retValue;
        }
        /// <summary>
        /// Calls SalesForceBL.GetAdmissionApproval with the unread body.
        /// </summary>
        public string GetAdmissionApproval(Stream data)
        {
            string retValue = "";
            SalesForceBL obj = new SalesForceBL();
            retValue = obj.GetAdmissionApproval(data);
            return retValue;
        }

        #endregion

        #region mitevik concession category API
        /// <summary>
        /// The PririroBL object is created before the check, but the body only reaches
        /// WebConcessionCategory after the token matches.
        /// </summary>
        public string WebConcessionCategoryFromERP(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {


                retValue = obj.WebConcessionCategory(data);
            }
            else
                return GetUnauthorized();



            return retValue;
        }


        #endregion
        #region "MS Teams integration"

        #region "User Module"
        /// <summary>
        /// MS Teams operations share one rule: the header token must match and, where a route
        /// checks them, identifying headers such as UserId, GroupId or TeamId must be non-empty, or
        /// the same unauthorized reply is returned. Headers are only tested for presence here; the
        /// body goes unread to the MsTeams business object.
        /// </summary>
        public string CreateUserMsTeamsOne(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.MsTeams.MsTeams().UserCreationOne(Data);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Calls MsTeams.UserCreation, while CreateUserMsTeamsOne calls UserCreationOne.
        /// </summary>
        public string CreateUserMsTeams(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.MsTeams.MsTeams().UserCreation(Data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Requires the UserId header; a missing header is reported as unauthorized, not as a bad
        /// request.
        /// </summary>
        public string UpdateUserMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string users = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(users))
            {
                return new BussinessObject.MsTeams.MsTeams().UpdateUserMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Token-only gate; no identifying header is required for this call.
        /// </summary>
        public string DeleteUserMsTeams(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.MsTeams.MsTeams().DeleteUserMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion "User Module"
        #region "Group Module"

        #region "Create Group"
        /// <summary>
        /// Requires a non-empty Stream header alongside the body.
        /// </summary>
        public string CreateGroupMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string stream = re.Headers["Stream"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(stream))
            {
                return new BussinessObject.MsTeams.MsTeams().CreateGroup(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Create Team"
        /// <summary>
        /// The condition is the token comparison alone.
        /// </summary>
        public string CreateTeam(Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string group = re.Headers["GroupId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.MsTeams.MsTeams().CreateTeam(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Create Channel"
        /// <summary>
        /// Requires a non-empty TeamId header besides the token.
        /// </summary>
        public string CreateChannel(Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string team = re.Headers["TeamId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(team))
            {
                return new BussinessObject.MsTeams.MsTeams().CreateChannel(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Add Member to group"
        public string AddMemberGroup(Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string group = re.Headers["GroupId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(group))
            {
                return new BussinessObject.MsTeams.MsTeams().AddMemberGroup(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Remove Member to group"
        /// <summary>
        /// Both the GroupId and the UserId header must be non-empty before
        /// MsTeams.RemoveMemberGroup runs.
        /// </summary>
        public string RemoveMemberGroup(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string group = re.Headers["GroupId"];
            string directoryObject = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(group) && !string.IsNullOrEmpty(directoryObject))
            {
                return new BussinessObject.MsTeams.MsTeams().RemoveMemberGroup(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #endregion "Group Module"
        #region "License Module"
        /// <summary>
        /// License assignment, sign-in revocation, refresh-token invalidation, password reset and
        /// call-record lookup below each require a non-empty UserId header with the token.
        /// </summary>
        public string AssignLicenseMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string user = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(user))
            {
                return new BussinessObject.MsTeams.MsTeams().AssignLicenseMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion "License Module"

        #region "Sigin Sessioner"
        public string RevokeSignInSessionsMsTeams(Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string user = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(user))
            {
                return new BussinessObject.MsTeams.MsTeams().RevokeSignInSessionsMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion "Sigin Sessioner"

        #region "Teams Archive"
        /// <summary>
        /// Archiving requires a non-empty TeamId header.
        /// </summary>
        public string ArchiveMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string team = re.Headers["TeamId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(team))
            {
                return new BussinessObject.MsTeams.MsTeams().ArchiveMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #region "InvalidateAllRefreshTokensMsTeams"
        public string invalidateAllRefreshTokensMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string user = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(user))
            {
                return new BussinessObject.MsTeams.MsTeams().InvalidateAllRefreshTokensMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Subscriptions"
        /// <summary>
        /// Token-only gate around MsTeams.Subscriptions; GetSubscriptions further down calls
        /// SubscriptionsFromProc without any token check.
        /// </summary>
        public string Subscriptions(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.MsTeams.MsTeams().Subscriptions(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Reset Password MS User"

        public string ResetPasswordMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string user = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(user))
            {
                return new BussinessObject.MsTeams.MsTeams().ResetPasswordMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #region "GetCallRecord"
        public string GetCommunicationCallrecord(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string user = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(user))
            {
                return new BussinessObject.MsTeams.MsTeams().GetCommunicationCallrecord(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #region "AddOwnerMemberGroup"

        /// <summary>
        /// Requires GroupId, as AddMemberGroup does.
        /// </summary>
        public string AddOwnerMemberGroup(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string group = re.Headers["GroupId"];

            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(group))
            {
                return new BussinessObject.MsTeams.MsTeams().AddOwnerMemberGroup(Data);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #region "SubscriptionsFromproc"

        public string GetSubscriptions()
        {
           
            return new BussinessObject.MsTeams.MsTeams().SubscriptionsFromProc();
        }
        #endregion

        #region "Create Meeting Link MS Teams"
        /// <summary>
        /// Event creation needs UserId; update and delete below also need EventId.
        /// </summary>
        public string CreateEventMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string users = re.Headers["UserId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(users))
            {
                return new BussinessObject.MsTeams.MsTeams().CreateEventMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Update Meeting Link MS Teams"
        public string UpdateEventMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string users = re.Headers["UserId"];
            string Event = re.Headers["EventId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(users) && !string.IsNullOrEmpty(Event))
            {
                return new BussinessObject.MsTeams.MsTeams().UpdateEventMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Delete Meeting Link MS Teams"
        public string DeleteEventMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string users = re.Headers["UserId"];
            string Event = re.Headers["EventId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(users) && !string.IsNullOrEmpty(Event))
            {
                return new BussinessObject.MsTeams.MsTeams().DeleteEventMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Post Message"
        /// <summary>
        /// Posting a channel message requires both TeamsId and ChannelId; the header is named
        /// TeamsId here, not TeamId as in CreateChannel.
        /// </summary>
        public string ChatMessageChannelMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string teamsId = re.Headers["TeamsId"];
            string ChannelId = re.Headers["ChannelId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(teamsId) && !string.IsNullOrEmpty(ChannelId))
            {
                return new BussinessObject.MsTeams.MsTeams().ChatMessageChannelMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "List Channel"
        /// <summary>
        /// Listing channels requires only the TeamsId header besides the token.
        /// </summary>
        public string ListChannelMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string teamsId = re.Headers["TeamsId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(teamsId))
            {
                return new BussinessObject.MsTeams.MsTeams().ListChannelMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Get User"
        /// <summary>
        /// Requires a non-empty UserPrincipalName header.
        /// </summary>
        public string GetUserMsTeams(System.IO.Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string UserName = re.Headers["UserPrincipalName"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(UserName))
            {
                return new BussinessObject.MsTeams.MsTeams().GetUserMsTeams(Data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #endregion "MS Teams integration"

        #region "PRIRIROService v2"


        #region "INTERINT"


        #region Retrieve AIATS Admit Card

        /// <summary>
        /// Gated, body-based admit card route through PririroBL.GetAIATSAdmitCard.
        /// </summary>
        public string GetAIATSAdmitCard(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.Pririro.PririroBL().GetAIATSAdmitCard(data);
            }
            else
                return GetUnauthorized();
        }
        #endregion
        #region "KLTUTILITY v2"
        /// <summary>
        /// Gated; the request arrives as a body and is handled by LorrinexCommonBL.GetShortURL,
        /// separate from the ApiUrlShortner routes near the top.
        /// </summary>
        public string GetShortURL(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().GetShortURL(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the body goes to LorrinexCommonBL.CreateQRCodePaytm.
        /// </summary>
        public string CreateQRCodePaytm(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().CreateQRCodePaytm(data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// No header token is read; the body goes directly to LorrinexCommonBL.PaytmCheckSum.
        /// </summary>
        public string PaytmCheckSum(Stream data)
        {
            return new BussinessObject.LorrinexCommon.LorrinexCommonBL().PaytmCheckSum(data);

        }

        /// <summary>
        /// PaytmTransactionStatus, BankAccVerification and CreateFormDigio share the token gate and
        /// pass the unread body to LorrinexCommonBL.
        /// </summary>
        public string PaytmTransactionStatus(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().PaytmTransactionStatus(data);
            }
            else
                return GetUnauthorized();
        }

        public string BankAccVerification(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().BankAccVerification(data);
            }
            else
                return GetUnauthorized();
        }

        public string CreateFormDigio(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().CreateFormDigio(data);
            }
            else
                return GetUnauthorized();
        }



        /// <summary>
        /// Requires a non-empty MandateId header besides the token.
        /// </summary>
        public string GetMandateDetailsDigio(Stream Data)
        {
            IncomingWebRequestContext re = WebOperationContext.Current.IncomingRequest;
            string MandateId = re.Headers["MandateId"];
            string token = GetDecryptedToken();
            if (CheckAcessToken(token) && !string.IsNullOrEmpty(MandateId))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().GetMandateDetailsDigio(Data);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the debit request body goes to LorrinexCommonBL.CreateDebitRequestDigio.
        /// </summary>
        public string CreateDebitRequestDigio(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexCommon.LorrinexCommonBL().CreateDebitRequestDigio(data);
            }
            else
                return GetUnauthorized();
        }
        #endregion "KLTUTILITY v2"
        #region "Get Center of Rsm/Asm"
        /// <summary>
        /// No token step; the body goes to SalesForceBL.GetUserDefaultCenter.
        /// </summary>
        public string GetUserDefaultCenter(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.GetUserDefaultCenter(Data);
        }
        #endregion "Get Center of Rsm/Asm"
        #region "concession category if mitevik"

        /// <summary>
        /// The three concession lookups share one shape: create PririroBL, check the token, then
        /// call GetConcExAakashian, GetConcCatWeb or GetAllConcession with the unread body; a
        /// mismatch returns the unauthorized reply instead.
        /// </summary>
        public string GetConcExAakashian(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetConcExAakashian(data);


            }
            else
                return GetUnauthorized();



            return retValue;
        }
        public string GetConcCatWeb(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetConcCatWeb(data);


            }
            else
                return GetUnauthorized();



            return retValue;
        }
        public string GetAllConcession(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetAllConcession(data);


            }
            else
                return GetUnauthorized();



            return retValue;
        }
        #endregion "concession category if mitevik"

        #region "ANTHEGETVOUCHERSTATUS"
        /// <summary>
        /// Takes the token as an argument and compares it with AccessToken_Mitevik directly,
        /// without the header or GetDecryptedToken, so callers send the configured value as is.
        /// PaymentGateway defaults to an empty string.
        /// </summary>
        public string GetVoucherStatus(string Accesstoken, string Voucherid, string Center, string PaymentGateway="")
        {
            if (CheckAcessToken(Accesstoken))
            {
                return new BussinessObject.PaymentGateway.PaymentGatewayBl().GetVoucherStatus(Voucherid, Center, PaymentGateway);
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "External Result"
        /// <summary>
        /// Gated; the result body goes unread to ExternalResultBL.PushExternalResultTB.
        /// </summary>
        public string PushExternalResultTB(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.PushExternalResultTB(data);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// CreateMasterDetails and its V2 take plain arguments with no token step; V2 passes its
        /// eleven fields in the order received.
        /// </summary>
        public string CreateMasterDetails(string TID, string RollNumber)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.CreateMasterDetails(TID, RollNumber);
        }
        public string CreateMasterDetailsV2(string fromDate, string campus, string examType, string term, string masterName, string masterFrom, string stream, string erptype, string session, string Class, string TID)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.CreateMasterDetailsV2(fromDate, campus, examType, term, masterName, masterFrom, stream, erptype, session, Class, TID);
        }
        /// <summary>
        /// No header check: the accessToken argument goes to ExternalResultBL.SyncDataAllRest
        /// together with the key and query fields.
        /// </summary>
        public string SyncDataAllRest(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.SyncDataAllRest(accessToken, prefix, keyVal, entityName, testRecId, queryType, examStreamClass);
        }
        /// <summary>
        /// Two tokens are involved: the header token must pass CheckAcessToken, and the accessToken
        /// argument is then passed on to ExternalResultBL. The dob argument defaults to an empty
        /// string.
        /// </summary>
        public string DeleteKeyFromRedisRest(string accessToken, string TID, string rollno, string dob = "")
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteKeyFromRedisRest(accessToken, TID, rollno, dob);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Gated; the raw result body goes to ExternalResultBL.PushRawExternalResult.
        /// </summary>
        public string PushRawExternalResult(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.PushRawExternalResult(data);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// No token step; exam date, master name, TID and roll number go to
        /// ExternalResultBL.UpdateDummyMasterFromERP.
        /// </summary>
        public string UpdateDummyMasterFromERPExt(string examdate, string MasterName, string TID, string rollno)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.UpdateDummyMasterFromERP(examdate, MasterName, TID, rollno);
        }

        public string FetchMasterFromERP_TB(string examdate, string TID, string RollNo)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.FetchMasterFromERP_TB(examdate, TID, RollNo);
        }

        /// <summary>
        /// Starts queue polling through ExternalResultBL.InitiateParallelSQSCalls. All seven tuning
        /// values come from the caller and are not range-checked here, so a ThreadCount of 0 or a
        /// negative wait reaches the business object as given.
        /// </summary>
        public string FetchProcessResultFromAWSSQS(int ThreadCount, int MaxMessages, int waitTime, double VisibilityTimeout, int ThreadSleep, int IsThreadAble, int isDelete)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.InitiateParallelSQSCalls(ThreadCount, MaxMessages, waitTime, VisibilityTimeout, ThreadSleep, IsThreadAble, isDelete);
        }

        /// <summary>
        /// Gated; the body is read only after the token matches, then the text goes to
        /// InsertMesagesInSQSQueue.
        /// </summary>
        public string InsertMessageInExternalSQSQueue(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.InsertMesagesInSQSQueue(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// No token step; returns the queue attributes text from ExternalResultBL.GetSQSAttributes.
        /// </summary>
        public string GetExternalAWSSQSAttributes()
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetSQSAttributes();
        }

        /// <summary>
        /// Gated delete; the body text goes to DeleteMessageFromExternalAWSSQSQueueAPI.
        /// </summary>
        public string DeleteMessageFromExternalAWSSQSQueue(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteMessageFromExternalAWSSQSQueueAPI(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the text goes to ExternalResultBL.UpdateExamDetailsFromSF, not the SalesForceBL
        /// method used by UpdateExamDetails.
        /// </summary>
        public string UpdateExamDetailsFromSF(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.UpdateExamDetailsFromSF(textToReturn);
            }
            else
                return GetUnauthorized();
        }


        /// <summary>
        /// The Anthe sync routes mirror SyncDataAllRest but call the Anthe-named ExternalResultBL
        /// methods, again without reading the header token.
        /// </summary>
        public string SyncDataAllRestAnthe(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.SyncDataAllRestAnthe(accessToken, prefix, keyVal, entityName, testRecId, queryType, examStreamClass);
        }
        /// <summary>
        /// Same two-token pattern as DeleteKeyFromRedisRest, with TestRecId and prefix instead of
        /// TID and roll number.
        /// </summary>
        public string DeleteKeyFromRedisRestAnthe(string accessToken, string TestRecId, string prefix)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteKeyFromRedisRestAnthe(accessToken, TestRecId, prefix);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Returns an int count from ExternalResultBL for the given pattern; no header token is
        /// read.
        /// </summary>
        public int GetRedisKeysPatternCountRest(string accessToken, string Pattern)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetRedisKeysPatternCountRest(accessToken, Pattern);
        }
        /// <summary>
        /// Int count by pattern, test record id and prefix, with the arguments kept in the caller's
        /// order.
        /// </summary>
        public int GetRedisKeysCountByTestRecId(string accessToken,string pattern, string testrecid, string prefix)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetRedisKeysCountByTestRecId(accessToken,pattern, testrecid, prefix);
        }

        /// <summary>
        /// Gated; the exam date string is passed on as is, without parsing here.
        /// </summary>
        public string FetchRollNumberTestIdForExamDate(string examDate)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.FetchRollNumberTestIdForExamDate(examDate);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; roll number and test id go to FetchRawResultDataFromWeb.
        /// </summary>
        public string FetchRawResultDataFromWeb(string rollnumber, string testid)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL objExResultBL = new ExternalResultBL();
                return objExResultBL.FetchRawResultDataFromWeb(rollnumber, testid);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Gated; the body text goes to FetchPushResultFromWebToScoreTool.
        /// </summary>
        public string FetchPushResultFromWebToScoreTool(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {

                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.FetchPushResultFromWebToScoreTool(textToReturn);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// V2 counterpart of SyncDataAllRestAnthe with the same seven arguments.
        /// </summary>
        public string SyncDataAllRestAntheV2(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.SyncDataAllRestAntheV2(accessToken, prefix, keyVal, entityName, testRecId, queryType, examStreamClass);
        }
        public string DeleteKeyFromRedisRestAntheV2(string accessToken, string TestRecId, string prefix)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteKeyFromRedisRestAntheV2(accessToken, TestRecId, prefix);
            }
            else
                return GetUnauthorized();
        }
        /// <summary>
        /// Multi-thread V2 delete: same gate and arguments as DeleteKeyFromRedisRestAntheV2,
        /// different ExternalResultBL method.
        /// </summary>
        public string DeleteKeyFromRedisRestAntheV2_MultiThread(string accessToken, string TestRecId, string prefix)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteKeyFromRedisRestAntheV2_MultiThread(accessToken, TestRecId, prefix);
            }
            else
                return GetUnauthorized();
        }
        public int GetRedisKeysPatternCountRestV2(string accessToken, string Pattern)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetRedisKeysPatternCountRestV2(accessToken, Pattern);
        }
        public int GetRedisKeysCountByTestRecIdV2(string accessToken,string pattern, string testrecid, string prefix)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetRedisKeysCountByTestRecIdV2(accessToken,pattern, testrecid, prefix);
        }
        /// <summary>
        /// Adds a host argument ahead of the V2 count parameters; no token step.
        /// </summary>
        public int GetRedisKeysCountByTestRecIdV2_Test(string host,string accessToken, string pattern, string testrecid, string prefix)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetRedisKeysCountByTestRecIdV2_Test(host,accessToken,pattern, testrecid, prefix);
        }

        /// <summary>
        /// Gated; the text goes to ExternalResultBL.UpdateDummyMasterFromSF.
        /// </summary>
        public string UpdateDummyMasterFromSF(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.UpdateDummyMasterFromSF(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// V2 of FetchProcessResultFromAWSSQS with the same seven pass-through parameters.
        /// </summary>
        public string FetchProcessResultFromAWSSQSV2(int ThreadCount, int MaxMessages, int waitTime, double VisibilityTimeout, int ThreadSleep, int IsThreadAble, int isDelete)
        {
         ExternalResultBL   obj = new ExternalResultBL();


            return obj.InitiateParallelSQSCallsV2(ThreadCount, MaxMessages, waitTime, VisibilityTimeout, ThreadSleep, IsThreadAble, isDelete);
        }

        /// <summary>
        /// The V2 insert, attributes and delete routes mirror the earlier queue routes, each
        /// calling the V2-named ExternalResultBL method.
        /// </summary>
        public string InsertMessageInExternalSQSQueueV2(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.InsertMesagesInSQSQueueV2(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        public string GetExternalAWSSQSAttributesV2()
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.GetSQSAttributesV2();
        }

        public string DeleteMessageFromExternalAWSSQSQueueV2(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.DeleteMessageFromExternalAWSSQSQueueAPIV2(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the text goes to CreateExternalMasterFromSF, and CreateExternalMasterFromSFAnthe
        /// below repeats the same steps for the Anthe method.
        /// </summary>
        public string CreateExternalMasterFromSF(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.CreateExternalMasterFromSF(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Gated; the text goes to ExternalResultBL.ProcessExternalResultNew.
        /// </summary>
        public string ProcessExternalResultNew(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.ProcessExternalResultNew(textToReturn);
            }
            else
                return GetUnauthorized();
        }
        #endregion "External Result"

        /// <summary>
        /// Same inputs as ConcessionMaster, but calls PririroBL.ConcessionMasterTest.
        /// </summary>
        public string ConcessionMasterTESTA(Stream Data)
        {
            string token = GetDecryptedToken();
            StreamReader reader = new StreamReader(Data);
            string textToReturn = reader.ReadToEnd();
            return new BussinessObject.Pririro.PririroBL().ConcessionMasterTest(token, textToReturn);
        }

        #region "GetDocStatusERP"
        /// <summary>
        /// No token step; the body goes to SalesForceBL.GetDocStatusERP.
        /// </summary>
        public string GetDocStatusERP(Stream dataJson)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.GetDocStatusERP(dataJson);
        }
        #endregion "GetDocStatusERP"

        #region "ANTHE NEW BATCH SYNC"


        /// <summary>
        /// Passes Nid, token and TimeSpan to ExternalResultBL.StoredDatafromTBtoExternalResult;
        /// TimeSpan here is a string, not System.TimeSpan.
        /// </summary>
        public string CallTBResultAPI(string Nid, string AccessToken, string TimeSpan)
        {
            ExternalResultBL obj = new ExternalResultBL();
            return obj.StoredDatafromTBtoExternalResult(Nid, AccessToken, TimeSpan);
        }
        /// <summary>
        /// Single and bulk admission forms go to SalesForceBL.Admissionform and AdmissionformBulk
        /// with the unread body.
        /// </summary>
        public string AdmissionForm(Stream data)
        {
            SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.Admissionform(data);
        }

        public string AdmissionFormBulk(Stream data)
        {
            SalesForceBL obj = new BussinessObject.SalesForce.SalesForceBL();
            return obj.AdmissionformBulk(data);
        }
        #endregion "ANTHE NEW BATCH SYNC"

        #region "Staging"
        /// <summary>
        /// Gated; the body goes to PririroBL.GetValidatePSID.
        /// </summary>
        public string GetPSID(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetValidatePSID(data);


            }
            else
                return GetUnauthorized();



            return retValue;
        }

        /// <summary>
        /// Gated; the body goes to PririroBL.GetStdACSTScore.
        /// </summary>
        public string GetStdACSTScore(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetStdACSTScore(data); ;


            }
            else
                return GetUnauthorized();



            return retValue;
        }

        #endregion

        #region Scholarship Engine
        /// <summary>
        /// Passes nine scholarship fields as strings to Tortemex.UpdateScholarshipResultInLS with
        /// no token step.
        /// </summary>
        public string UpdateScholarshipResultInLS(string MobileNumber, string PSID, string Type, string Eligible_Scholarship, string Percentage,
            string Centre_Name, string Concession_Information, string Display_Remarks, string Stream_Rank)
        {


            IxriDor.BussinessObject.TORTEMEX.Tortemex obj = new BussinessObject.TORTEMEX.Tortemex();
            return obj.UpdateScholarshipResultInLS(MobileNumber, PSID, Type, Eligible_Scholarship, Percentage,
            Centre_Name, Concession_Information, Display_Remarks, Stream_Rank);
        }
        #endregion

        #region AWČ webservice feed 
        /// <summary>
        /// Gated; the body text goes to Tortemex.CreateCRPOrderActivityOnLead.
        /// </summary>
        public string PushOrderDataToLSFromERP(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();
                return new BussinessObject.TORTEMEX.Tortemex().CreateCRPOrderActivityOnLead(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #region TORTEMEXDiscServiceERP
        /// <summary>
        /// Gated; the stream goes unread to LorrinexInteraUtilBL.TORTEMEXDiscServiceERP.
        /// </summary>
        public string TORTEMEXDiscServiceERP(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().TORTEMEXDiscServiceERP(Data);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #region "Enter Results from Educomp-Nest to LeadSquared"

        /// <summary>
        /// Gated; the text goes to LSQ.PushResultToER.
        /// </summary>
        public string PushResultToLS(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();
                return new BussinessObject.LeadSquared.LSQ().PushResultToER(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #region "Test CreateOpportunityActivityOnLeadWithStatusReportA"

        /// <summary>
        /// No token step; passes testRecId to LSQ.GetResultCountFromLSQ.
        /// </summary>
        public string GetResultCountFromLSQ(string testRecId)
        {
            return new BussinessObject.LeadSquared.LSQ().GetResultCountFromLSQ(testRecId);
        }

        /// <summary>
        /// No arguments and no token; returns LSQ.TestLSQModel's reply.
        /// </summary>
        public string TestLSQMethod()
        {
            return new BussinessObject.LeadSquared.LSQ().TestLSQModel();
        }

        #endregion

        #region "POST ORDER FOR ANTHE multiple callback URL"
        /// <summary>
        /// No token step; the body goes to SalesForceBL.PostOrderForANTHECallBackPSID.
        /// </summary>
        public string PostOrderForAntheCallBackPSID(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.PostOrderForANTHECallBackPSID(Data);
        }

        #endregion

        #region "PostOrderForANTHECentance"
        /// <summary>
        /// Calls SalesForceBL.GeneratePSIDFromStaging_Main with the unread body.
        /// </summary>
        public string GeneratePSIDFromStaging(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.GeneratePSIDFromStaging_Main(Data);
        }

        #endregion

        #region "Staging/Callback Anthe API"
        /// <summary>
        /// Calls SalesForceBL.CallBackSalesForceAPIFrmStaging with the unread body.
        /// </summary>
        public string POSTSFCallBackAPIStaging(Stream Data)
        {
            SalesForceBL pObj = new SalesForceBL();
            return pObj.CallBackSalesForceAPIFrmStaging(Data);

        }
        #endregion

        #region "ICPA code"
        /// <summary>
        /// Fee lookup through PririroBL.GetCourseFeesWithConcession. A token mismatch returns an
        /// empty string, not the unauthorized reply the other gated routes use.
        /// </summary>
        public string GetCourseFees(Stream data)
        {
            string token = GetDecryptedToken();
            string retValue = "";
            BussinessObject.Pririro.PririroBL obj = new BussinessObject.Pririro.PririroBL();
            if (CheckAcessToken(token))
            {
                retValue = obj.GetCourseFeesWithConcession(data);


            }
            return retValue;
        }
        #endregion
        /// <summary>
        /// Gated; the text goes to ExternalResultBL.PushERDataToScoretool.
        /// </summary>
        public string PushERDataToScoretool(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();
                return new BussinessObject.ExternalResult.ExternalResultBL().PushERDataToScoretool(textToReturn);
            }
            else
                return GetUnauthorized();
        }

       
        public string CreateExternalMasterFromSFAnthe(Stream Data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                StreamReader reader = new StreamReader(Data);
                string textToReturn = reader.ReadToEnd();

                ExternalResultBL obj = new ExternalResultBL();
                return obj.CreateExternalMasterFromSFAnthe(textToReturn);
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// After the token matches, the body is read through ApiComUtil.get1MbBytes, decoded as
        /// UTF-8, and passed with four fixed string arguments to JodoBL.GetDatafromERPToJodo.
        /// </summary>
        public string GetStdInfo(Stream data)
        {
            BussinessObject.JODO.JodoBL obj = new BussinessObject.JODO.JodoBL();
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                // Bytes are decoded as UTF-8, so a body in another encoding yields replacement
                // characters rather than an error.
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);

                string result = new BussinessObject.JODO.JodoBL().GetDatafromERPToJodo(jsonData, "ERPURL_STD_INFO", "StdInfo_Jodo", "JODO", "JodoGetStdInfo");
                return result;

            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Installment events share one shape: read bytes, decode UTF-8, then call
        /// JodoBL.PushToERPFromJodo with an ERPURL key and an event name that differ per route,
        /// here ERPURL_INST_DEBITED with flex.instalment.debited.
        /// </summary>
        public string PushInstDebited(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);

                string pushAlive = WebConfigurationManager.AppSettings["JODO_PUSH_REQUEST_THREAD_ON_FOR"];
                if(pushAlive.Contains("PushInstDebited"))
                {

                }
                return new BussinessObject.JODO.JodoBL().PushToERPFromJodo(jsonData, "ERPURL_INST_DEBITED", "flex.instalment.debited","JODO", "jodoPushInstDebited");
            }
            else
                return GetUnauthorized();
        }


        /// <summary>
        /// Subscription setup uses ERPURL_SUBS_SETUP with flex.subscription.setup.
        /// </summary>
        public string PushSubsSetup(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);
                return new BussinessObject.JODO.JodoBL().PushToERPFromJodo(jsonData, "ERPURL_SUBS_SETUP", "flex.subscription.setup", "JODO", "jodoPushSubsSetup");
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Settled installments use ERPURL_INST_SETTLED with flex.instalment.settled.
        /// </summary>
        public string PushInstSettled(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);
                return new BussinessObject.JODO.JodoBL().PushToERPFromJodo(jsonData, "ERPURL_INST_SETTLED", "flex.instalment.settled", "JODO", "jodoPushInstSettled");



            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Bounced installments use ERPURL_INST_BOUNCED with flex.instalment.bounced.
        /// </summary>
        public string PushInstBounced(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);


                return new BussinessObject.JODO.JodoBL().PushToERPFromJodo(jsonData, "ERPURL_INST_BOUNCED", "flex.instalment.bounced","JODO", "jodoPushInstBounced");
            }
            else
                return GetUnauthorized();
        }


        /// <summary>
        /// Gated; the decoded JSON text goes to JodoBL.CheckJsonToXml along with two fixed string
        /// arguments.
        /// </summary>
        public string CheckJsonToXml(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonString = Encoding.UTF8.GetString(a);
                return new BussinessObject.JODO.JodoBL().CheckJsonToXml(jsonString, "IxriDorNode", "IxriDor");
            }
            else
                return GetUnauthorized();




        }
        /// <summary>
        /// Same read and decode steps as GetStdInfo, but calls JodoBL.GetDatafromERPToJodoWithXML
        /// with the ERPURL_INST_EMANDATE key.
        /// </summary>
        public string PushStdEmandateInfo(Stream data)
        {
            BussinessObject.JODO.JodoBL obj = new BussinessObject.JODO.JodoBL();
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);


                return new BussinessObject.JODO.JodoBL().GetDatafromERPToJodoWithXML(jsonData, "ERPURL_INST_EMANDATE", "StdEmandateInfo_Emandate", "JODO", "PushStdEmandateInfo");
            }
            else
                return GetUnauthorized();
        }



        #region "Paytm QR Code"
        /// <summary>
        /// Token gate, UTF-8 decode, then PaytmBL.GetDatafromERPToPTM with the same ERPURL_STD_INFO
        /// key that GetStdInfo passes to JodoBL.
        /// </summary>
        public string GetStdInfoPTM(Stream data)
        {

            string token = GetDecryptedToken();

            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);

                return new BussinessObject.PaytmQR.PaytmBL().GetDatafromERPToPTM(jsonData, "ERPURL_STD_INFO", "StudentdInfo", "PAYTMQR", "GetStdInfoPTM");
            }
            else
                return GetUnauthorized();
        }

        /// <summary>
        /// Decodes the body and calls PaytmBL.PushToERPFromPTM with the ERPURL_INST_DEBITED key
        /// also used by PushInstDebited.
        /// </summary>
        public string PushTransactionPTM(Stream data)
        {
            string result = "";
            string token = GetDecryptedToken();
            byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
            string jsonData = Encoding.UTF8.GetString(a);
            return new BussinessObject.PaytmQR.PaytmBL().PushToERPFromPTM(jsonData, "ERPURL_INST_DEBITED", "PAYTM", "VAN", "PushTransactionPTM");
        }



        /// <summary>
        /// No token step; the decoded body goes to PaytmBL.ERPToPaytmVanApi.
        /// </summary>
        public string ERPPaytmVANApi(Stream Data)
        {
            byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(Data);
            string jsonData = Encoding.UTF8.GetString(a);

            return new BussinessObject.PaytmQR.PaytmBL().ERPToPaytmVanApi(jsonData);
        }

        /// <summary>
        /// Gated; the decoded text goes to PaytmBL.PushPayTmQR with the ERPURL_PAYTM_PUSH key.
        /// </summary>
        public string PushPayTmQR(Stream Data)
        {
            string result = "";
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(Data);
                string jsonData = Encoding.UTF8.GetString(a);
                return new BussinessObject.PaytmQR.PaytmBL().PushPayTmQR(jsonData, "ERPURL_PAYTM_PUSH", "PAYTM", "PAYTMQR", "PushPayTmQR");
            }
            else
                return GetUnauthorized();
        }
        #endregion

        #region "Ace OPT"
        /// <summary>
        /// Gated; the decoded text goes to AceBL.PushToERPFromACE with the ERPURL_INST_ACE key.
        /// </summary>
        public string PushDataACE(Stream data)
        {
            string token = GetDecryptedToken();

            if (CheckAcessToken(token))
            {
                byte[] a = new App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
                string jsonData = Encoding.UTF8.GetString(a);
                return new BussinessObject.Ace.AceBL().PushToERPFromACE(jsonData, "ERPURL_INST_ACE", "Transaction", "ACE", "PushDataACE");
            }
            else
                return GetUnauthorized();
        }


        /// <summary>
        /// Gated; the stream goes unread to LorrinexInteraUtilBL.PushDataErpSf.
        /// </summary>
        public string PushDataErpSf(Stream data)
        {
            string token = GetDecryptedToken();
            if (CheckAcessToken(token))
            {
                return new BussinessObject.LorrinexInteraUtil.LorrinexInteraUtilBL().PushDataErpSf(data);
            }
            else
                return GetUnauthorized();
        }

        #endregion

        #endregion

        #endregion

    }
}
