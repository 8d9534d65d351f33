/*
 * Bridges staging records to two Salesforce-facing operations: building a PSID request from an LMS
 * record, and forwarding a PSID callback. Both methods hand their work to
 * ApplicationController.RunWithCallBack and read back locals that their lambda assigns. Those
 * locals are then exposed through out parameters and the return value. Rows written through _dR
 * carry the staging batchId so that log entries can be matched to a staging batch.
 */
using IxriDor.Util;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using static IxriDor.BussinessObject.SalesForce.SalesForceConfig.ResponseMapping;
using System.Web;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        #region Global OBJECT 
        private readonly IHitAPIManagerDR hits = new HitAPIManagerDR();
        private readonly SDataManager sphereDataManager = new SDataManager();
        #endregion

        #region NKS Section

        /// <summary>
        /// Flattens the LMS record into a long positional overload, so the argument order here must
        /// match that overload's parameters exactly. The return value is the overload's string
        /// result, and ReturnPSID is the PSID it writes through ref. Both stay empty if an
        /// exception reaches the catch before they are set.
        /// </summary>
        public string GeneratePSIDFromStaging_Wrapper(LMS lms, out string ReturnPSID, string recordId, string batchId)
        {
            // Initialize return PSID
            string returnPSID = "";
            string returnData = "";
            try
            {
                string examCode = "";

                // A lead whose LeadSource equals the literal compared here gets the fixed campus
                // "Virtual Campus". Any other lead uses its CENTER_NAME, e.g. a lead with another
                // source and CENTER_NAME "North" passes "North".
                string CAMPUS = (lms.LeadSource == "Lorrinex iTutor") ? "Virtual Campus" : lms.CENTER_NAME;

                // returnPSID is passed by ref from inside the lambda, so whatever the overload
                // assigns lands in this method's local and is copied to ReturnPSID at the end.
                ApplicationController.RunWithCallBack(() => returnData = GeneratePSIDFromStaging_Wrapper(
                    lms.RECRUITMENT_CAT,
                    lms.RECRUIT_SUB_CAT,
                    lms.DESCRLONG,
                    lms.RECRUITER_ID,
                    lms.USID,
                    lms.FirstName,
                    lms.LastName,
                    lms.Mobile,
                    lms.Email,
                    lms.DOB,
                    lms.Gender,
                    lms.FatherName,
                    lms.MotherName,
                    lms.FatherNumber,
                    lms.SchoolName,
                    examCode,
                    lms.FatherOccupation,
                    lms.Payment_Mode,
                    lms.Payment_Url,
                    lms.Instalment_Tenure,
                    lms.Transaction_Id,
                    lms.Payment_Date,
                    lms.Payment_Type,
                    lms.Transaction_Amount,
                    lms.Payment_Vendor,
                    lms.VoucherId,
                    lms.Paymnent_Link_Id,
                    lms.ProductDetails,
                    lms.Address,
                    lms.FatherEmail,
                    lms.RequestType,
                    lms.PSID,
                    lms.ClassStudyingIn,
                    lms.TransactionStatus,
                    lms.RegisteredEmail,
                    lms.RegisteredMobile,
                    lms.ExamDate,
                    lms.RollNo,
                    CAMPUS,
                    lms.EXAM_TIME_CODE,
                    lms.SFDC_Account_Id,
                    lms.CreateApplicationNo,
                    ref returnPSID,
                    recordId,
                    batchId,
                    lms.WhatsAppPhone,
                    lms.WhatsAppFlag,
                    lms));
            }
            catch (Exception ex)
            {
                // The exception is reported, then written to both the request/response log (with
                // status "0") and the staging error log, whose tag carries this method's name
                // obtained by reflection.
                ApplicationController.HandleError(ex, ex.Message, AppConstant.SAPAPIsCode);
                _dR.InsertPSIDRequestResponse(null, AppConstant.GeneratePSIDFromStaging_ApiKey, "", "", ex.Message, "0", null, recordId, batchId);
                _dR.InsertPSIDRequestToStagingErrorLog("", ex.Message, "GeneratePSIDFromStaging-ErrorlOG_" + MethodBase.GetCurrentMethod().Name, recordId, "", "", batchId);
            }

            ReturnPSID = returnPSID;
            return returnData;
        }

        public string CallBackSalesForceAPIFrmStaging(CallbackModel request, IEnumerable<HttpCookie> _cookie, out LorrinexDigitalModel.LeadResponse lresponse, string serverName, string recordId, string batchId)
        {

            // These locals are filled inside the callback lambda and read after RunWithCallBack
            // returns. If the callback does not reach them, the caller gets an empty string and a
            // blank LeadResponse.
            var dataresult = "";
            var CallBackAPIResponse = "";
            string oldsf = string.Empty;
            string errmsg = string.Empty;
            var leadResponse = new LorrinexDigitalModel.LeadResponse();
            // RunWithCallBack receives the lambda together with the payload built by
            // GenerateLMSPSIDCallBack(request). The lambda's response argument is what gets logged
            // and then forwarded to CallBackSalesForceAPI.
            ApplicationController.RunWithCallBack(response =>
            {
                try
                {
                    CallBackAPIResponse = JsonConvert.SerializeObject(response);
                    _dR.InsertPSIDRequestToStagingErrorLog(CallBackAPIResponse, "", "CallBackSalesForceAPIFrmStaging-lOG", recordId, "", "", batchId);
                    var result = AppConstantHelper.Object(AppConstant.SFPSIDCallBackApiKEY).CallBackSalesForceAPI(response);
                    dataresult = JsonConvert.SerializeObject(result);
                    leadResponse = result;
                    #region  world test Api
                    // Message classification runs only when this setting equals 1. Each branch
                    // builds a prefixed errmsg, e.g. "NO_FILE_FOUND x" becomes "DNE-NO_FILE_FOUND
                    // x". errmsg only decides whether the alert is sent; the alert itself receives
                    // the unprefixed result.Message. A null Message throws here and is handled by
                    // the catch below.
                    if (AppConstant.isFailedOrMissingLeadPushMsgLog == 1)
                    {
                        if (result.Message.Contains("NO_FILE_FOUND"))
                        {
                            oldsf = "";
                            errmsg = "DNE-" + result.Message;
                        }
                        else if (result.Message.Contains("WKT Not Found !"))
                        {
                            oldsf = "";
                            errmsg = "WKT-" + result.Message;
                        }
                        else if (result.Message.Contains("200-"))
                        {
                            oldsf = "";
                            errmsg = "200-" + result.Message;
                        }
                        else
                        {
                            // An empty Message leaves errmsg empty in this branch, so no alert is
                            // sent.
                            oldsf = "";
                            errmsg = result.Message;
                        }

                        //Send msg
                        if (errmsg != "")
                        {
                            TeamNotificationAlert.TeamNotificationAlertforEnquiryPush(_cookie, request.PSID, request.USID, request.SFDC_Lead, oldsf, "handleErrorresolveAPI", result.Message, serverName);

                        }
                    }
                    #endregion
                    resolveAPI(AppConstant.SFPSIDCallBackApiKEY, request.REQUEST_UUID ?? "", "", dataresult, AppConstant.SFAPIsCode);

                    _dR.InsertPSIDRequestResponse(request.REQUEST_UUID, AppConstant.SFPSIDCallBackApiKEY, Newtonsoft.Json.JsonConvert.SerializeObject(request), dataresult,
                        result.Message, result.ResponseCode.ToString(), _cookie, recordId, batchId, request.PSID);

                    bool successPSIDFlag;
                    // The USS transaction insert applies only to request ids containing "U" or,
                    // failing that, "OJ". A null REQUEST_UUID throws on Contains, which skips the
                    // insert and goes to the catch.
                    successPSIDFlag = request.REQUEST_UUID.Contains("U");
                    if (!successPSIDFlag)
                        successPSIDFlag = request.REQUEST_UUID.Contains("OJ");

                    // The setting must be exactly the string "1", and a missing key yields null,
                    // which disables the insert. All four conditions must hold, so a 200 code with
                    // Status false is not recorded.
                    var callBackTranslogUssFlag = ConfigurationManager.AppSettings["CALLBACK_TRANSACTION_LOG_USS"];
                    if (result.ResponseCode == 200 && result.Status && callBackTranslogUssFlag == "1" && successPSIDFlag == true)
                        InsertCallBackUssTransPayment(request);
                }
                catch (Exception ex)
                {
                    // Logs whatever serialized result exists so far, together with the lead
                    // message and the exception text. recordId is passed empty here.
                    _dR.InsertPSIDRequestToStagingErrorLog(dataresult, leadResponse.Message + " ::=> " + ex.Message, "CallBackSalesForceAPIFrmStaging-Error_" + MethodBase.GetCurrentMethod().Name, "", "", "", batchId);
                }
            },
            HitAPIHelper.GenerateLMSPSIDCallBack(request)
            );

            lresponse = leadResponse;
            return dataresult;
        }
        #endregion
    }
}
