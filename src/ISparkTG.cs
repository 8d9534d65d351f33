/*
 * Declares one WCF GET route that receives call details as nine query-string values and returns a
 * string serialized as JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/STG/")]
    interface ISparkTG
    {
        /// <summary>
        /// The call duration and start and end times arrive as unparsed strings, and each is null
        /// when the request omits it.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "pushCSATData?accessToken={accessToken}&sdid={sdid}&callId={callId}&callDuration={callDuration}&customerNumber={customerNumber}&startTime={startTime}&endTime={endTime}&callType={callType}&ivr={ivr}")]
        string pushCSATData(string accessToken,string sdid,string callId,string callDuration,string customerNumber,string startTime,string endTime,string callType,string ivr);

    }
}
