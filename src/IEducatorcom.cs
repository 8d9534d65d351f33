/*
 * Declares WCF GET routes that take every argument from the query string. Two return a Stream
 * whose bytes the implementation writes directly, and three return a string serialized as JSON.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/AE/")]
    interface IEducatorcom
    {
        /// <summary>
        /// With a Stream return type, the response bytes go out exactly as written; ResponseFormat
        /// Json does not wrap or encode them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExam?Data={Data}")]
        System.IO.Stream GetExamEducatorCom(string Data);

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExamResult?Rollno={Rollno}&TestRecid={TestRecid}&AccessToken={AccessToken}")]
        System.IO.Stream GetExamResultEducatorCom(string Rollno, string TestRecid, string AccessToken);

        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SerachbyPSID?PSID={PSID}&AccessToken={AccessToken}")]
        string SerachbyPSID(string PSID, string AccessToken);


        /// <summary>
        /// The route path GetExamType differs from the method name ExamType, so clients must call
        /// the template path, not the C# name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "/GetExamType?PSID={PSID}&AccessToken={AccessToken}")]
        string ExamType(string PSID,string AccessToken);


        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExamDetails?PSID={PSID}&AccessToken={AccessToken}")]
        string ExamDetails(string PSID,string AccessToken);
    }
}
