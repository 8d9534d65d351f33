/*
 * Declares WCF POST routes that take the request body as a raw stream and return a string
 * serialized as JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    /// <summary>
    /// No Name or Namespace is set, so the contract's WCF name and namespace default from the
    /// interface.
    /// </summary>
    [ServiceContract]
    interface IPayTM
    {
        /// <summary>
        /// The implementation alone decides how to parse the body bytes, since the contract
        /// declares no typed fields.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetStdInfoPTM")]
        string GetStdInfoPTM(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushTransactionPTM")]
        string PushTransactionPTM(System.IO.Stream data);

        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "ERPPaytmVANApi")]
        string ERPPaytmVANApi(System.IO.Stream data);

        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushPayTmQR")]
        string PushPayTmQR(System.IO.Stream data);
    }
}
