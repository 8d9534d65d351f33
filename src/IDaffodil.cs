/*
 * Declares one WCF GET route whose accessToken and voucherId are bound by name from the query
 * string; the string result is written as JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/deffodilRest/")]
    interface IDaffodil
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "AntheDataSyncDDIL?accessToken={accessToken}&voucherId={voucherId}")]
        string AntheDataSyncDDIL(string accessToken,string voucherId);
    }
}
