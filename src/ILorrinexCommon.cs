#pragma warning disable CS1591
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Web;
using System.Data.Entity;
using System.Web;
using System.IO;
using ServiceStack.Redis;
using Redis.Data;
using System.Net.Mail;
using IxriDor.ViewModel;
using com.wpisoft.www;
using MCPG.CCA.Util;
using System.Runtime.Caching;
using com.wpisoft.sis;
using wpisoft.api.file;

namespace IxriDor
{
    /// <summary>
    /// ILorrinexDigital uses the same contract Name, so the two interfaces are told apart only by
    /// Namespace; changing either one changes the contract callers see.
    /// </summary>
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/AC/")]
    interface ILorrinexCommon
    {
        #region "DataRetreive by PSID"
        /// <summary>
        /// Retrieves the active data by PSID.
        /// </summary>
        /// <param name="PSID">The PSID.</param>
        /// <param name="AccessToken">The access token.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "SerachbyPSID?PSID={PSID}&AccessToken={AccessToken}", RequestFormat = WebMessageFormat.Json)]
        string GetActiveDataByPSID(string PSID, string AccessToken);
        #endregion

        #region  "Update Bio graphic Detail from LMS from To Student Verify page "
        /// <summary>
        /// Updates the bio graphical.
        /// </summary>
        /// <param name="AccessToken">The access token.</param>
        /// <param name="PSID">The PSID.</param>
        /// <param name="FirstName">The first name.</param>
        /// <param name="LastName">The last name.</param>
        /// <param name="Addres">The addres.</param>
        /// <param name="City">The city.</param>
        /// <param name="State">The state.</param>
        /// <param name="Mobile">The mobile.</param>
        /// <param name="AadharNo">The aadhar no.</param>
        /// <param name="PinCode">The pin code.</param>
        /// <param name="Email">The email.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateBioGraphical?AccessToken={AccessToken}&PSID={PSID}&FirstName={FirstName}&LastName={LastName}&Addres={Addres}&City={City}&State={State}&Mobile={Mobile}&AadharNo={AadharNo}&PinCode={PinCode}&Email={Email}", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string UpdateBioGraphical(string AccessToken, string PSID, string FirstName, string LastName, string Addres, string City, string State, string Mobile, string AadharNo, string PinCode, string Email);
        #endregion

        #region  "Update Bio graphicDetail from LMS from NEST Verify page "
        /// <summary>
        /// Updates the bio graphical nest.
        /// </summary>
        /// <param name="AccessToken">The access token.</param>
        /// <param name="PSID">The PSID.</param>
        /// <param name="FirstName">The first name.</param>
        /// <param name="LastName">The last name.</param>
        /// <param name="Addres">The addres.</param>
        /// <param name="City">The city.</param>
        /// <param name="State">The state.</param>
        /// <param name="Mobile">The mobile.</param>
        /// <param name="AadharNo">The aadhar no.</param>
        /// <param name="PinCode">The pin code.</param>
        /// <param name="Email">The email.</param>
        /// <param name="ExamDate">The exam date.</param>
        /// <param name="MotherName">Name of the mother.</param>
        /// <param name="Gender">The gender.</param>
        /// <param name="RollNo">The roll no.</param>
        /// <param name="Percentage">The percentage.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateBioGraphicalNEST?AccessToken={AccessToken}&PSID={PSID}&FirstName={FirstName}&LastName={LastName}&Addres={Addres}&City={City}&State={State}&Mobile={Mobile}&AadharNo={AadharNo}&PinCode={PinCode}&Email={Email}&ExamDate={ExamDate}&MotherName={MotherName}&Gender={Gender}&RollNo={RollNo}&Percentage={Percentage}", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string UpdateBioGraphicalNEST(string AccessToken, string PSID, string FirstName, string LastName, string Addres, string City, string State, string Mobile, string AadharNo, string PinCode, string Email, string ExamDate, string MotherName, string Gender, string RollNo, string Percentage);
        #endregion

        #region "Resolve Tickets"
        /// <summary>
        /// Resolves the ticket.
        /// </summary>
        /// <param name="AccessToken">The access token.</param>
        /// <param name="Title">The title.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ResolveTicket?AccessToken={AccessToken}&Title={Title}&Data={Data}", RequestFormat = WebMessageFormat.Json)]
        string ResolveTicket(string AccessToken, string Title, string data);
        #endregion

        #region "Web Refund Request"
        /// <summary>
        /// Webs the refund request.
        /// </summary>
        /// <param name="data">The data.</param>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "WebRefundRequest?data={data}", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string WebRefundRequest(string data);
        #endregion
       
        #region "SynchPhoto To ERP"
        /// <summary>
        /// Synchs the photo to ERP.
        /// </summary>
        /// <param name="PSID">The PSID.</param>
        /// <param name="Photo">The photo.</param>
        /// <param name="RollNo">The roll no.</param>
        /// <param name="AccessToken">The access token.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "SynchPhotoToERP?PSID={PSID}&Photo={Photo}&RollNo={RollNo}&AccessToken={AccessToken}", RequestFormat = WebMessageFormat.Json)]
        string SynchPhotoToERP(string PSID, string Photo,string RollNo,string AccessToken);
        #endregion
        /// <summary>
        /// This operation has no RequestFormat and takes a raw Stream, so the body reaches the
        /// method unparsed and the method reads and parses it itself.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ERPUpdateBioGraphical")]
        [OperationContract]
        string ERPUpdateBioGraphical(Stream data);

        #region  "Generate the Firlink"
        /// <summary>
        /// Responses the by call back.
        /// </summary>
        /// <param name="VoucherId">The voucher id.</param>
        /// <param name="USID">The usid.</param>
        /// <param name="SDID">The sdid.</param>
        /// <param name="ResponseByCallBackURlLink">The response by call back U rl link.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ResponseByCallBack?VoucherId={VoucherId}&USID={USID}&SDID={SDID}&ResponseByCallBackURlLink={ResponseByCallBackURlLink}", RequestFormat = WebMessageFormat.Json)]
        string ResponseByCallBack(string VoucherId, string USID, string SDID, string ResponseByCallBackURlLink);
        #endregion
        #region "GetShortURL"
        /// <summary>
        /// With a Stream parameter the JSON RequestFormat does not bind any fields; the whole body
        /// is passed through as one stream.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetShortURL", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetShortURL(Stream Data);
        #endregion
        #region "VerifyBankAccount"
        /// <summary>
        /// Banks the account verification.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate ="BankAccVerification", RequestFormat = WebMessageFormat.Json)]
        string BankAccVerification(Stream Data);
        #endregion
        #region "DigiSingnCreateFormAPI"
        /// <summary>
        /// Creates the form digio.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CreateFormDigio", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string CreateFormDigio(Stream Data);
        #endregion
        #region "CreateDebitRequestNew"
        /// <summary>
        /// Gets the mandate details digio.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetMandateDetailsDigio", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetMandateDetailsDigio(Stream Data);
        #endregion
        #region "PaymentIssue"
        /// <summary>
        /// Creates the debit request digio.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CreateDebitRequestDigio", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string CreateDebitRequestDigio(Stream Data);
        #endregion
        #region "PaytmAPIIntegration"
        /// <summary>
        /// Creates the qr code paytm.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "CreateQRCodePaytm", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string CreateQRCodePaytm(Stream Data);
        #endregion
        #region "PaytmCheckSum"
        /// <summary>
        /// Paytms the check sum.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "PaytmCheckSum", RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string PaytmCheckSum(Stream Data);
        #endregion
        #region "PaytmTransactionStatus"
        /// <summary>
        /// Paytms the transaction status.
        /// </summary>
        /// <param name="Data">The data.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "PaytmTransactionStatus", RequestFormat = WebMessageFormat.Json)]
        string PaytmTransactionStatus(Stream Data);
        #endregion
        /// <summary>
        /// This is the only GET operation in the contract, so it changes user state from a query
        /// string alone, with no request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "LMSUserDisable?UserId={UserId}&Status={Status}", RequestFormat = WebMessageFormat.Json)]
        string LMSUserDisable(string UserId, string Status);
    }
}
