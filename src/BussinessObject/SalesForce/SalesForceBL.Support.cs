using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using Newtonsoft.Json;

// Names the SalesForceBL parts use that no file declared, written from their calls.
namespace IxriDor.BussinessObject.SalesForce
{
    public enum ComStatus { AccessNotGranted = -1 }
    /// <summary>Sync state stored per voucher by USP_UpdateAntheDataSyncStatusForSFDC.</summary>
    public enum AntheSyncStatus { SUCCESS = 1, FAILED = 2, EXCEPTION = 3 }

    /// <summary>A staged ANTHE admission request with the lead's source and centre name.</summary>
    public class LMS : AdmissionRequestANTHE { public string LeadSource; public string CENTER_NAME; }

    public class CallbackModel { public string PSID; public string USID; public string SFDC_Lead; public string REQUEST_UUID; }
    public class SFCallBackResult : LorrinexDigitalModel.LeadResponse { public int ResponseCode; public bool Status; }
    public interface IHitAPIManagerDR { }
    public class HitAPIManagerDR : IHitAPIManagerDR { }
    public class SDataManager { }

    public static class AppConstant
    {
        public const string SAPAPIsCode = "SAP", SFAPIsCode = "SF";
        public const string GeneratePSIDFromStaging_ApiKey = "GeneratePSIDFromStaging", SFPSIDCallBackApiKEY = "SFPSIDCallBack";
        public static readonly int isFailedOrMissingLeadPushMsgLog = Convert.ToInt32(ConfigurationManager.AppSettings["isFailedOrMissingLeadPushMsgLog"] ?? "0");
    }

    public static class ApplicationController
    {
        public static void RunWithCallBack(Action work) { work(); }
        public static void RunWithCallBack<T>(Action<T> callBack, T input) { callBack(input); }
        public static void HandleError(Exception ex, string message, string code) { ExLog.SaveExLog(code + "_" + message, ex, ""); }
    }

    public static class HitAPIHelper
    {
        /// <summary>The CRM exam-registration record (key) and the PSID fields to write on it (value).</summary>
        public static KeyValuePair<string, SFPSIDCallBackResponseModel> GenerateLMSPSIDCallBack(CallbackModel r) =>
            new KeyValuePair<string, SFPSIDCallBackResponseModel>(r.SFDC_Lead, new SFPSIDCallBackResponseModel
            { AESL_PSID__c = r.PSID, AESL_PSID_Generation_Status__c = (r.PSID ?? "").Length == 11 ? "Success" : "Failed", AESL_Data_processing_Error__c = "" });
    }

    public static class AppConstantHelper
    {
        public static SFCallBackApi Object(string apiKey) => new SFCallBackApi();
    }

    public class SFCallBackApi
    {
        /// <summary>PATCHes the PSID fields onto the CRM record; success as CallBackSalesForceAPIFrmStaging(Stream) reads it.</summary>
        public SFCallBackResult CallBackSalesForceAPI(KeyValuePair<string, SFPSIDCallBackResponseModel> cb)
        {
            string s = new SalesForceBL().SendPSIDToSalesForce_CallBack(JsonConvert.SerializeObject(cb.Value), cb.Key) ?? "";
            bool ok = s == "" || s.ToLower().Contains("success");
            return new SFCallBackResult { Status = ok, ResponseCode = ok ? 200 : 500, StatusCode = ok ? "200" : "500", Message = s };
        }
    }

    public static class TeamNotificationAlert
    {
        /// <summary>Mails the failed lead push to the operations mailbox.</summary>
        public static void TeamNotificationAlertforEnquiryPush(IEnumerable<HttpCookie> cookies, string psid, string usid, string sfdcLead, string oldSf, string source, string message, string serverName)
        {
            AntheEmailer.MailFromEmailer("Lead push failed (" + source + ", " + serverName + ")",
                "USID " + HttpUtility.HtmlEncode(usid) + ", CRM record " + HttpUtility.HtmlEncode(sfdcLead) + " " + HttpUtility.HtmlEncode(oldSf) + ": " + HttpUtility.HtmlEncode(message), psid);
        }
    }

    public static class ProcessRiaSFCallBack
    {
        /// <summary>
        /// Generates the PSID for a staged ANTHE admission (json holds its RecordId and BatchId) and
        /// writes it back to the CRM record; answers "SUCCESS: psid" or why it failed.
        /// </summary>
        public static string CALL_RIA_API(string json, AdmissionRequestANTHE request)
        {
            var ids = JsonConvert.DeserializeObject<GeneratePSIDRequestModel>(json);
            var lms = JsonConvert.DeserializeObject<LMS>(JsonConvert.SerializeObject(request));
            lms.CENTER_NAME = request.Campus;
            new SalesForceBL().GeneratePSIDFromStaging_Wrapper(lms, out string psid, ids.RecordId, ids.BatchId);
            return string.IsNullOrEmpty(psid) ? "PSID Failed for USID " + request.USID : "SUCCESS: " + psid;
        }
    }

    public partial class SalesForceBL
    {
        private void resolveAPI(string apiKey, string requestId, string request, string response, string apiCode)
        {
            ExLog.InsertAPILog(apiKey, apiCode, requestId + " " + request, response, "Resolved");
        }

        /// <summary>Records the payment transaction of a successful PSID callback in the PSID request/response log.</summary>
        private void InsertCallBackUssTransPayment(CallbackModel request)
        {
            _dR.InsertPSIDRequestResponse(request.REQUEST_UUID, "CALLBACK_TRANSACTION_LOG_USS", JsonConvert.SerializeObject(request), "", "Payment", "200", null, "", "", request.PSID);
        }
    }
}
