/*
 * Declares one WCF POST route that takes a raw body stream and two GET routes, all returning a
 * string serialized as JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/LSQ/")]
    interface ILeadSquared
    {
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushResultToLS")]
        string PushResultToLS(System.IO.Stream Data);


        /// <summary>
        /// WebInvoke with Method GET behaves like WebGet; testRecId is bound from the query and is
        /// null if absent.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetResultCountFromLSQ?testRecId={testRecId}")]
        string GetResultCountFromLSQ(string testRecId);


        [OperationContract]
        [WebInvoke(Method = "GET",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "TestLSQMethod")]
        string TestLSQMethod();
    }
}
