/*
 * Declares a web contract with one GET route that takes its inputs from the query string and two
 * POST routes that take the raw body as a Stream.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace IxriDor
{
    [ServiceContract(Namespace = "/api/LorrinexUtility/",
    Name = "ServiceAContract")]
    interface ILorrinexUtility
    {

        /// <summary>
        /// message travels in the URL, so callers must percent-encode it, and URL length limits
        /// bound its size.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
         UriTemplate = "sendSmsReq?accessToken={accessToken}&mobileNumber={mobileNumber}&message={message}")]
        string sendSmsReq(string accessToken, string mobileNumber, string message);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "sendSmsBulkReq")]
        string sendSmsBulkReq(Stream file);

        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "PushDataErpSf")]
        [OperationContract]
        string PushDataErpSf(Stream file);

    }
}
