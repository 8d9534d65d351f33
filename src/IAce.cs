/*
 * Declares one WCF POST route that hands the raw request body to the implementation as a stream
 * and returns a JSON-encoded string.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract]
    interface IAce
    {
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushDataACE")]
        string PushDataACE(System.IO.Stream data);
    }
}
