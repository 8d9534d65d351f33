/*
 * Declares a WCF GET route that receives scholarship result fields from the query string and a
 * POST route that receives order data as a raw stream; both return JSON strings.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/LS/")]
    interface ITortemex
    {
        /// <summary>
        /// All nine fields, Percentage and Stream_Rank included, arrive as strings, so any numeric
        /// conversion, and the null that comes in for an omitted value, is left to the
        /// implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateScholarshipResultInLS?MobileNumber={MobileNumber}&PSID={PSID}&Type={Type}&Eligible_Scholarship={Eligible_Scholarship}&Percentage={Percentage}&Centre_Name={Centre_Name}&Concession_Information={Concession_Information}&Display_Remarks={Display_Remarks}&Stream_Rank={Stream_Rank}")]
        string UpdateScholarshipResultInLS(string MobileNumber, string PSID, string Type, string Eligible_Scholarship, string Percentage, string Centre_Name, string Concession_Information, string Display_Remarks, string Stream_Rank);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PushOrderDataToLSFromERP")]
        string PushOrderDataToLSFromERP(System.IO.Stream Data);
    }
}
