/*
 * Declares the HTTP and JSON endpoints of a WCF service as one contract, which an implementing
 * class supplies bodies for. Each operation's HTTP method and UriTemplate decide which request
 * reaches it. Most POST operations receive the raw request body as a Stream. GET operations and
 * the two _Scheduler operations instead bind their arguments by name from the URL path or query.
 * Every operation returns a string, which the Json response format writes out as a single JSON
 * string value.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.Serialization;


namespace IxriDor
{
    /// <summary>
    /// Namespace and Name set the contract's identity in service metadata only; request URLs come
    /// from each UriTemplate appended to the endpoint address. With no access modifier, the
    /// interface is internal.
    /// </summary>
    [ServiceContract(Namespace = "/api/SetRest/", Name = "ServiceAContract")]
    interface Iklt
    {
        /// <summary>
        /// accessToken is a path segment, so a URL without it does not match this template, while
        /// voucherId comes from the query. The C# default of an empty string applies only to direct
        /// calls through the interface. Requests dispatched by WCF get their voucherId from the
        /// formatter, as null when the query omits it.
        /// </summary>
        [WebGet(UriTemplate = "HelloWorld/{accessToken}?voucherId={voucherId}", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        string HelloWorld(string accessToken, string voucherId = "");

        /// <summary>
        /// The body arrives unparsed as a Stream, so the implementation must read and deserialize
        /// it itself, and RequestFormat has no effect on a Stream parameter. The same holds for
        /// every POST operation below that takes a Stream.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "SaveStudentWebsiteUTM", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SaveStudentWebsiteUTM(Stream Data);
        /// <summary>
        /// OperationContract and WebInvoke may appear in either order, as they do throughout this
        /// contract; the attribute order changes nothing.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveStudentTransactionWebsiteUTM", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string SaveStudentTransactionWebsiteUTM(Stream Data);

        /// <summary>
        /// This route is separate from UpdateTransStatus_Outsatnding further down. Templates must
        /// not be equivalent under the same HTTP method, or the service host throws when it opens.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "UpdateTransStatus", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string UpdateTransStatus(Stream Data);

        /// <summary>
        /// SetCountry, SetState and SetCity are separate routes with the same shape, each reading
        /// its own body Stream. Nothing in the contract enforces an order of calls between them.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "SetCountry", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetCountry(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "SetState", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetState(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "SetCity", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetCity(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "SetStream", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetStream(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "SetClass", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetClass(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "SetCourse", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetCourse(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "SetLead", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SetLead(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "PreOrder", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string PreOrder(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "PostOrder", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string PostOrder(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "UpdatePaymentStatus", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string UpdatePaymentStatus (Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "GetAdmissionDataPririro", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetAdmissionDataPririro(Stream Data);
        /// <summary>
        /// Unlike the Stream operations, this POST binds AccessToken and Data from the query string
        /// and reads no body. UriTemplate URL-decodes the values, so callers must percent-encode
        /// JSON or other reserved characters in Data, and absent values bind as null.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "SaveStudentTransactionWebsiteUTM_Scheduler?AccessToken={AccessToken}&Data={Data}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SaveStudentTransactionWebsiteUTM_Scheduler(string AccessToken, string Data);
        /// <summary>
        /// Uses the same query-string binding as the scheduler variant above. The body-based
        /// SaveStudentWebsiteUTM has its own route, so the two are called independently.
        /// </summary>
        [WebInvoke(Method = "POST", UriTemplate = "SaveStudentWebsiteUTM_Scheduler?AccessToken={AccessToken}&Data={Data}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string SaveStudentWebsiteUTM_Scheduler(string AccessToken, string Data);
        
        [WebInvoke(Method = "POST", UriTemplate = "ProductCreation", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string ProductCreation(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "ProfileUpdation", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string ProfileUpdation(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "ConcessionMaster", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string ConcessionMaster(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "ProductUpdation", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string ProductUpdation(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "UpdateBatchMitevik", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string UpdateBatchMitevik(Stream Data);
        /// <summary>
        /// WebInvoke with Method GET behaves as WebGet. With no request body, RequestFormat is
        /// unused here and on the other GET operations. Email binds from the query and is null when
        /// omitted.
        /// </summary>
        [WebInvoke(Method = "GET", UriTemplate = "CheckIfUserExist?Email={Email}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string CheckIfUserExist(string Email);

        [WebInvoke(Method = "GET", UriTemplate = "WebsiteOrderHistory?PSID={PSID}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string WebsiteOrderHistory(string PSID);
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "WebsiteReceipt?Key={Key}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string WebsiteReceipt(string Key);

        [WebInvoke(Method = "POST", UriTemplate = "LoginToLearingPortal", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string LoginToLearingPortal(Stream Data);

        [WebInvoke(Method = "GET", UriTemplate = "ValidatePassword?PSID={PSID}&Password={Password}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string ValidatePassword(string PSID, string Password);

        [WebInvoke(Method = "GET", UriTemplate = "GetOutstanding?SearchType={SearchType}&SearchValue={SearchValue}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetOutstanding(string SearchType, string SearchValue);

        /// <summary>
        /// The three query values bind by name, and any of them may be omitted, leaving null, so
        /// the implementation receives partial queries as nulls.
        /// </summary>
        [WebInvoke(Method = "GET", UriTemplate = "GetStudentDataQR?SearchType={SearchType}&SearchValue={SearchValue}&Operation={Operation}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetStudentDataQR(string SearchType, string SearchValue, string Operation);

        /// <summary>
        /// Takes no arguments, so callers cannot narrow the result through this contract;
        /// GetUpdatedNestStudents below has the same shape.
        /// </summary>
        [WebInvoke(Method = "GET", UriTemplate = "GetAllNestStudents", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetAllNestStudents();
        /// <summary>
        /// The template variable and the parameter are both spelled Psid, while most other
        /// operations use PSID. Binding pairs the variable with the parameter by name, so the two
        /// must be renamed together.
        /// </summary>
        [WebInvoke(Method = "GET", UriTemplate = "GetLastExam?Psid={Psid}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetLastExam(string Psid);

        [WebInvoke(Method = "POST", UriTemplate = "GetTimeTable", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetTimeTable(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "GetStudentAttendance", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetStudentAttendance(Stream Data);
        [WebInvoke(Method = "POST", UriTemplate = "GetUpcomingTest", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetUpcomingTest(Stream Data);

        [WebInvoke(Method = "GET", UriTemplate = "GetUpdatedNestStudents", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetUpdatedNestStudents();
        [WebInvoke(Method = "POST", UriTemplate = "GetMitevikStudentData", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetMitevikStudentData(Stream Data);

        /// <summary>
        /// GetOutstanding_ERP, GetOutstanding_ERP_Kel and GetOutstandingFromERP have distinct
        /// literal paths, so each is its own route despite the similar names.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "GetOutstanding_ERP?PSID={PSID}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetOutstanding_ERP(string PSID);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "ResetPassword?PSID={PSID}&NewPassword={NewPassword}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string ResetPassword(string PSID, string NewPassword);



        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostOrderForACST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string PostOrderForACST(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "WebExamDetails?PSID={PSID}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string WebExamDetails(string PSID);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "ValidatePwdAndGetDetails?PSID={PSID}&Password={Password}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string ValidatePwdAndGetDetails(string PSID, string Password);

        /// <summary>
        /// The five query values bind by name as strings, so SsoVerify and any ids arrive as text
        /// that the implementation must parse itself.
        /// </summary>
        [WebInvoke(Method = "GET", UriTemplate = "WebSsoSyncErp?Psid={Psid}&CourseId={CourseId}&SsoVerify={SsoVerify}&Mobile={Mobile}&Email={Email}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string WebSsoSyncErp(string Psid, string CourseId, string SsoVerify, string Mobile, string Email);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "InsertUpdateSkuErp?ParentId={ParentId}&MitevikSku={MitevikSku}&TbSku={TbSku}&CalrinixLiveId={CalrinixLiveId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string InsertUpdateSkuErp(string ParentId, string MitevikSku, string TbSku, string CalrinixLiveId);



        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CognitoUserMigration", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string CognitoUserMigration(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "OfflineCourseMapping", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string OfflineCourseMapping(Stream Data);

        [WebInvoke(Method = "POST", UriTemplate = "PushProvisionalData", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        [OperationContract]
        string PushProvisionalData(Stream Data);


        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "PushUserTBLT?Flag={Flag}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string PushUserTBLT(string Flag);


        /// <summary>
        /// The name and path differ from GetAIATSAdmitCard below only in letter case. This one is a
        /// GET that takes PSID from the query, and the other is a POST that reads a body, so the
        /// HTTP method also separates them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "GetAiatsAdmitCard?PSID={PSID}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetAiatsAdmitCard(string PSID);

        /// <summary>
        /// This is a separate literal route from UpdateTransStatus. The name is spelled as it
        /// appears in the URL callers use, so renaming the template changes that URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "UpdateTransStatus_Outsatnding", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string UpdateTransStatus_Outsatnding(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "GetOutstanding_ERP_Kel?PSID={PSID}&CourseId={CourseId}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetOutstanding_ERP_Kel(string PSID, string CourseId);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "GetOutstandingFromERP?PSID={PSID}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetOutstandingFromERP(string PSID);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveTransactionNewOnline", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string SaveTransactionNewOnline(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "OfflineJourneyPririro", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string OfflineJourneyPririro(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetOutstandingDate", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetOutstandingDate(Stream Data);

        /// <summary>
        /// accessToken is a query value here, whereas HelloWorld takes it as a path segment, so the
        /// two expect the token in different parts of the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "Check?accessToken={accessToken}", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string Check(string accessToken);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PushPickUpConfirmation", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string PushPickUpConfirmation(Stream Data);


        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SendNotyToMobUserDevice", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string SendNotyToMobUserDevice(Stream Data);


        /// <summary>
        /// The POST counterpart of GetAiatsAdmitCard, with its input taken from the body Stream
        /// instead of a PSID query value.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetAIATSAdmitCard", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string GetAIATSAdmitCard(Stream Data);

        /// <summary>
        /// RequestFormat is left unset here and on the operations down to GetAllConcession. Because
        /// the parameter is a Stream, the body is read raw either way, and only the Json response
        /// format matters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "WebConcessionCategoryFromERP",
       ResponseFormat = WebMessageFormat.Json)]
        string WebConcessionCategoryFromERP(Stream dataJson);


        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetConcExAakashian",
       ResponseFormat = WebMessageFormat.Json)]
        string GetConcExAakashian(Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetConcCatWeb",
      ResponseFormat = WebMessageFormat.Json)]
        string GetConcCatWeb(Stream dataJson);

        /// <summary>
        /// Shares the body-Stream shape of ConcessionMaster but has its own route, so clients
        /// choose between the two by URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ConcessionMasterTESTA", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        string ConcessionMasterTESTA(Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetPSID",

       ResponseFormat = WebMessageFormat.Json)]

        string GetPSID(Stream dataJson);

        [OperationContract]

        [WebInvoke(Method = "POST", UriTemplate = "GetCourseFees",

   ResponseFormat = WebMessageFormat.Json)]

        string GetCourseFees(Stream dataJson);


        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetStdACSTScore",

       ResponseFormat = WebMessageFormat.Json)]

        string GetStdACSTScore(Stream dataJson);

        /// <summary>
        /// Like every other operation, its returned string is written as one JSON string value, so
        /// any JSON text it contains reaches the client quoted and escaped and has to be decoded a
        /// second time.
        /// </summary>
        [OperationContract]

        [WebInvoke(Method = "POST", UriTemplate = "GetAllConcession",

       ResponseFormat = WebMessageFormat.Json)]

        string GetAllConcession(Stream dataJson);

    }
}
