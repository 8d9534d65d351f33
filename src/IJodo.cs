/*
 * Declares WCF POST routes that each take the request body as a raw stream and return a string
 * serialized as JSON; the implementation reads and parses each body itself.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    /// <summary>
    /// No Name or Namespace is given, so the contract takes the interface name and the default WCF
    /// namespace, unlike the contracts that set them explicitly.
    /// </summary>
    [ServiceContract]
    interface IJodo
    {
        /// <summary>
        /// The body is handed over as bytes, so the expected field layout is defined only by the
        /// code that parses the stream.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetStdInfo")]
        string GetStdInfo(System.IO.Stream data);


        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushInstDebited")]
        string PushInstDebited(System.IO.Stream data);


        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushSubsSetup")]
        string PushSubsSetup(System.IO.Stream data);


        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushInstSettled")]
        string PushInstSettled(System.IO.Stream data);


        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
 ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushInstBounced")]
        string PushInstBounced(System.IO.Stream data);




        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
ResponseFormat = WebMessageFormat.Json, UriTemplate = "CheckJsonToXml")]
        string CheckJsonToXml(System.IO.Stream dataStream);





        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushStdEmandateInfo")]
        string PushStdEmandateInfo(System.IO.Stream dataStream);

    }
}
