/*
 * Declares a second WCF web contract under its own namespace, split between GET routes that take
 * every input from the query string and POST routes that mostly receive the raw request body as a
 * Stream. Results go back as JSON: most operations return a string, and
 * getAllExamTimeCodeFromScoreTool returns a List<ExamTimeCodeForERP> that the formatter writes as
 * a JSON array. Query values bind to parameters by the variable name in braces, not by the key the
 * caller types, which matters for the short-URL routes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxriDor
{
    /// <summary>
    /// This contract shares the Name ServiceAContract with the others, and its distinct Namespace
    /// keeps its identity separate.
    /// </summary>
    [ServiceContract(Namespace = "/api/LorrinexInteraUtilRest/",
    Name = "ServiceAContract")]
    interface ILorrinexInteraUtilRest
    {
        /// <summary>
        /// The route path getExamTimeCodeFromScoreTool differs from the method name, so callers use
        /// the path in UriTemplate, not the C# name.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "getExamTimeCodeFromScoreTool?accessToken={accessToken}")]
        [OperationContract]
        List<ExamTimeCodeForERP> getAllExamTimeCodeFromScoreTool(string accessToken);

      


        /// <summary>
        /// NeedResponse is a bool, so WCF converts its query value before the call, and text that
        /// is not a boolean fails the request. Every other field, including mobile and emailId, is
        /// plain text with no format check at this layer.
        /// </summary>
        [OperationContract]

        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "saveStudentIntera?accessToken={accessToken}&firstName={firstName}&lastName={lastName}&mobile={mobile}&emailId={emailId}&city={city}&state={state}&source={source}&streamId={streamId}&courseHeadTypeId={courseHeadTypeId}&courseId={courseId}&centerId={centerId}&NeedResponse={NeedResponse}")]

        string saveStudentIntera(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId, string centerId, bool NeedResponse);


        /// <summary>
        /// The caller sends the key LUrl, but the value lands in longUrl because binding follows
        /// the braced variable name. A URL passed as a query value must itself be percent-encoded,
        /// or its own ? and &amp; are read as part of this request's query.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "getShortUrl?LUrl={longUrl}")]
        string getShortUrl(string longUrl);

        /// <summary>
        /// Base64 text can contain +, / and =, which a caller should percent-encode in a query
        /// value so that they reach longUrlBase64 unchanged.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "getShortUrlBase64?LUrl={longUrlBase64}")]
        string getShortUrlBase64(string longUrlBase64);

        /// <summary>
        /// Uses the same LUrl key and binding as getShortUrl.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "getShortUrlWithDolar?LUrl={longUrl}")]
        string getShortUrlWithDolar(string longUrl);

        /// <summary>
        /// This POST binds data from the query string, not from the body, so URL length limits its
        /// size.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "UpdateEmployeeStatus?data={data}")]
        string UpdateEmployeeStatus(string data);


        /// <summary>
        /// Ids arrives as one string, and the implementation decides any list format inside it.
        /// </summary>
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "AntheDataSyncERP?accessToken={accessToken}&Ids={Ids}")]
        string AntheDataSyncERP(string accessToken, string Ids);

        /// <summary>
        /// Takes the raw body as a Stream, so the contract defines no request schema.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "BFLLeadManagement")]
        string BFLLeadManagement(Stream data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "Notification")]
        string Notification(Stream Data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "BFLInboundOne")]
        string BFLInboundOne(Stream data);
        /// <summary>
        /// Uses the same raw-body shape as BFLInboundOne on its own route.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "BFLInboundTwo")]
        string BFLInboundTwo(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateUserMsTeamsOne")]
        string CreateUserMsTeamsOne(Stream data);

        /// <summary>
        /// A raw-body POST on a route separate from CreateUserMsTeamsOne.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateUserMsTeams")]
        string CreateUserMsTeams(Stream data);
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "UpdateUserMsTeams")]
        string UpdateUserMsTeams(Stream data);
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteUserMsTeams")]
        string DeleteUserMsTeams(Stream data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateGroupMsTeams")]
        string CreateGroupMsTeams(Stream data);

        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateTeam")]
        string CreateTeam(Stream data);

        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "AddMemberGroup")]
        string AddMemberGroup(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "RemoveMemberGroup")]
        string RemoveMemberGroup(Stream data);
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateChannel")]
        string CreateChannel(Stream data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "AssignLicenseMsTeams")]
        string AssignLicenseMsTeams(Stream data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "RevokeSignInSessionsMsTeams")]
        string RevokeSignInSessionsMsTeams(Stream data);
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ArchiveMsTeams")]
        string ArchiveMsTeams(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "invalidateAllRefreshTokensMsTeams")]
        string invalidateAllRefreshTokensMsTeams(Stream data);
        /// <summary>
        /// Takes the raw body as a Stream, like the other POST routes that receive a body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "Subscriptions")]
        string Subscriptions(Stream data);
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ResetPasswordMsTeams")]
        string ResetPasswordMsTeams(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetCommunicationCallrecord")]
        string GetCommunicationCallrecord(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "AddOwnerMemberGroup")]
        string AddOwnerMemberGroup(Stream data);
        /// <summary>
        /// The only parameterless route in this contract; WebGet fixes the method as GET.
        /// </summary>
        [OperationContract,
        WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetSubscriptions")]
        string GetSubscriptions();

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateEventMsTeams")]
        string CreateEventMsTeams(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "UpdateEventMsTeams")]
        string UpdateEventMsTeams(Stream data);
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteEventMsTeams")]
        string DeleteEventMsTeams(Stream data);
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ChatMessageChannelMsTeams")]
        string ChatMessageChannelMsTeams(Stream data);
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ListChannelMsTeams")]
        string ListChannelMsTeams(Stream data);
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetUserMsTeams")]
        string GetUserMsTeams(Stream data);

        /// <summary>
        /// The = "" default on PaymentGateway applies only to C# callers, not to HTTP requests that
        /// omit the value.
        /// </summary>
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetVoucherStatus?Accesstoken={Accesstoken}&Voucherid={Voucherid}&Center={Center}&PaymentGateway={PaymentGateway}")]
        string GetVoucherStatus(string Accesstoken, string Voucherid, string Center, string PaymentGateway = "");

        /// <summary>
        /// A raw-body POST, so the implementation decides how Data is decoded.
        /// </summary>
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "TORTEMEXDiscServiceERP")]
        string TORTEMEXDiscServiceERP(Stream Data);

    }
}
