/*
 * Declares two kinds of WCF web routes. GET routes bind their string arguments by name from
 * query-string variables. POST routes pass a single Stream argument holding the unparsed request
 * body, which the implementation reads itself. Each method returns a string, which the JSON
 * response format writes as a quoted JSON string literal rather than as an object.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/TB/")]
    interface IDorveFen
    {
        /// <summary>
        /// Query variables are optional during matching, so a request without receiptDate still
        /// reaches getRCC, with null for the missing value.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "getRCC?accessToken={accessToken}&receiptDate={receiptDate}")]
        string getRCC(string accessToken,string receiptDate);


        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "getRCC2")]
        string getRCC2();

        /// <summary>
        /// All twelve query values arrive as strings, so the implementation must convert ids such
        /// as streamId, courseId and centerId, and it sees null for any value the request omits.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "saveStudent?accessToken={accessToken}&firstName={firstName}&lastName={lastName}&mobile={mobile}&emailId={emailId}&city={city}&state={state}&source={source}&streamId={streamId}&courseHeadTypeId={courseHeadTypeId}&courseId={courseId}&centerId={centerId}")]
        string saveStudent(string accessToken, string firstName, string lastName, string mobile, string emailId, string city, string state, string source, string streamId, string courseHeadTypeId, string courseId, string centerId);

        /// <summary>
        /// Each template variable needs a parameter of the same name; renaming one side without the
        /// other makes the service fail when the host opens.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "updateTransStatus?accessToken={accessToken}&usid={usid}&sdid={sdid}&voucherId={voucherId}&paymentId={paymentId}&paymentStatus={paymentStatus}&paymentSource={paymentSource}")]
        string updateTransStatus(string accessToken,string usid, string sdid, string voucherId, string paymentId,string paymentStatus,string paymentSource);

        /// <summary>
        /// The lone Stream parameter carries the body as raw bytes, so decoding and validating the
        /// payload is left to the implementation, as on the other Stream routes here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ItutorAppSaveLead")]
        string ItutorAppSaveLead(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "ItutorAppSaveLeadNew")]
        string ItutorAppSaveLeadNew(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ItutorForgetPassword")]
        string ItutorForgetPassword(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "CreateUser")]
        string CreateUser(System.IO.Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,RequestFormat = WebMessageFormat.Json, UriTemplate = "CreateProduct")]
        string CreateProduct(System.IO.Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "Login")]
        string Login(System.IO.Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "ActivateUser")]
        string ActivateUser(System.IO.Stream Data);

        /// <summary>
        /// This POST takes both inputs from the query string and has no body parameter, so nothing
        /// in the request body is bound to the method.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "UpdateUsernameDorvefen?Psid={Psid}&Uid={Uid}")]
        string UpdateUsernameDorvefen(string Psid, string Uid);

        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "CreateTrybyteUserDb")]
        string CreateTrybyteUserDb();

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json, UriTemplate = "ProductUnSubscribe")]
        string ProductUnSubscribe(System.IO.Stream data);
    }
}
