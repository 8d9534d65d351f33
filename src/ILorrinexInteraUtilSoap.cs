/*
 * Declares a SOAP-style WCF contract whose operations take plain string arguments and return
 * strings. Several also carry WebInvoke, which takes effect only when the service is exposed
 * through a web HTTP endpoint; a SOAP endpoint dispatches by operation and ignores it. Unlike the
 * other contracts it sets no Namespace or Name, so WCF's defaults apply.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxriDor
{
    [ServiceContract]
    interface ILorrinexInteraUtilSoap
    {
        [OperationContract]
        string GetData(string data);
        [OperationContract]
        string InsertAccountSoap(string data);
        [OperationContract]
        [WebInvoke(UriTemplate = "InsertLeadSoap", Method = "POST")]
        string InsertLeadSoap(string data);
        [OperationContract]
        [WebInvoke(UriTemplate = "UpdateAutoReceipt", Method = "POST")]
        string UpdateAutoReceipt(string Voucherid, string Psid, string ReceiptNumber);
        [OperationContract]
        string getShortUrlSoap(string longUrlBase64);
       
        [OperationContract]
        string InsertOpportunityByERPSoap(string data);
        /// <summary>
        /// Each of the nine strings is a separate named part of the SOAP message, so renaming or
        /// reordering a parameter changes the contract callers depend on.
        /// </summary>
        [OperationContract]
        string WebToErpRefund(
        string BUSINESS_UNIT, string EMPLID, string CASHIER_OFFICE, string CAMPUS, string STRM, string CRSE_ID, string CRSE_OFFER_NBR, string AES_WEB_RFND_RQNUM, string AES_WB_RFND_STATUS);

        [OperationContract]
        [WebInvoke(UriTemplate = "GetoutstandingfromERPMobile", Method = "GET")]
        string GetoutstandingfromERPMobile(string AccessToken,string PSID);

        [OperationContract]
        [WebInvoke(UriTemplate = "SaveTransactionNewonlineMobile", Method = "POST")]
        string SaveTransactionNewonlineMobile(string AccessToken, string UserID, string FirstName, string LastName, string Email,
            string VoucherID, string TransactionAmount, string centerid, string CourseName,
            string Source, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM, string Courseid, string Cashierofficer, string itemTypes);

        /// <summary>
        /// The = "" defaults on PaymentSource and PSID help only direct C# callers; requests over
        /// the wire supply their own values.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "UpdateTransStatusMobile", Method = "POST")]
        string UpdateTransStatusMobile(string AccessToken, string USID, string SDID,
        string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource="", string PSID = "");

    }
}
