/*
 * Declares the largest WCF web contract here. Most routes are POSTs whose single Stream argument
 * carries the unparsed request body; a few take arguments from the query string or from a
 * deserialized body string. Most return a string written as JSON, so any structured reply reaches
 * the client as a JSON string literal. GetExam and GetExamResult instead return a Stream whose
 * bytes go out as written. Each UriTemplate path fixes the public URL independently of the method
 * name, so callers depend on the paths, not the C# names.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    /// <summary>
    /// Marked public, unlike most contracts in this namespace, so it can be referenced from outside
    /// this assembly.
    /// </summary>
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/SF/")]
    public interface ISalesForce
    {
        /// <summary>
        /// The body reaches the method as raw bytes; the routes from here through InsertScholarship
        /// share this shape and differ only by path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertLead")]
        string InsertLead(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertAccount")]
        string InsertAccount(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertOpportunity")]
        string InsertOpportunity(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertQuote")]
        string InsertQuote(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST",
ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertQuoteLine")]
        string InsertQuoteLine(System.IO.Stream data);



        [OperationContract]
        [WebInvoke(Method = "POST",
       ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertScholarship")]
        string InsertScholarship(System.IO.Stream data);

        /// <summary>
        /// SaveStudent and SaveStudentCloseWon share one signature, as do the ByPassLMS pair
        /// further down; only the route path selects which handler runs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveStudent")]
        string SaveStudent(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveStudentCloseWon")]
        string SaveStudentCloseWon(System.IO.Stream data);


        /// <summary>
        /// CreateCampaign, UpdateCampaign and InsertCampaignBySF all take a raw body stream, so the
        /// fields each one expects are defined by the parsing code, not by this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "CreateCampaign")]
        string CreateCampaign(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateCampaign")]
        string UpdateCampaign(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertCampaignBySF")]
        string InsertCampaignBySF(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateOpportunity")]
        string UpdateOpportunity(System.IO.Stream data);



        /// <summary>
        /// InsertUpdateRemarksSF and InsertRemarksByLMS both accept a raw stream under different
        /// paths, so the only difference a caller sees between them is the URL it posts to.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertUpdateRemarksSF")]
        string InsertUpdateRemarksSF(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertRemarksByLMS")]
        string InsertRemarksByLMS(System.IO.Stream data);


        /// <summary>
        /// Returning a Stream means the bytes written by the implementation are sent unchanged;
        /// ResponseFormat Json does not serialize them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExam")]
        System.IO.Stream GetExam( System.IO.Stream Data);


        /// <summary>
        /// Same stream-in, stream-out shape as GetExam, so the result bytes are likewise returned
        /// untouched.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExamResult")]
        System.IO.Stream GetExamResult(System.IO.Stream data);

        /// <summary>
        /// A plain string parameter with no template variable is bound from the body by
        /// deserialization, so Data must arrive as a serialized string value, not as raw text or a
        /// JSON object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetExamType")]
        string GetExamType(string Data);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertOpportunityByERP")]
        string InsertOpportunityByERP(System.IO.Stream data);


        /// <summary>
        /// SynchedLMSUser, SaveStudentAddress and InsertStudentAddress take the body as a stream;
        /// the two address routes differ only by path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SynchedLMSUser")]
        string SynchedLMSUser(System.IO.Stream Data);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveStudentAddress")]
        string SaveStudentAddress(System.IO.Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "InsertStudentAddress")]
        string InsertStudentAddress(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateApplicationNo")]
        string UpdateApplicationNo(System.IO.Stream data);



        /// <summary>
        /// This POST binds both arguments from the query string and has no body parameter, so
        /// anything posted in the body is not passed to the method.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "/Token?AccessToken={AccessToken}&Data={Data}")]
        string Token(string AccessToken, string Data);

        /// <summary>
        /// The routes from here through UpdateSchoolDetails take the body as a raw stream and
        /// return a JSON string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateAntheOpportunity")]
        string UpdateAntheOpportunity(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateOpportunityPayment")]
        string UpdateOpportunityPayment(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateProfileSalesForce")]
        string UpdateProfileSalesForce(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateSchoolDetails")]
        string UpdateSchoolDetails(System.IO.Stream data);

        /// <summary>
        /// This is the only WebGet in this contract; accessToken and voucherId come from the query
        /// and are null when a request omits them.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, UriTemplate = "AntheDataSyncSFDC?accessToken={accessToken}&voucherId={voucherId}")]
        string AntheDataSyncSFDC(string accessToken, string voucherId);


        /// <summary>
        /// Despite the parameter name dataJson, the body arrives as bytes; turning it into JSON is
        /// the implementation's job.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "AntherDataSyncCallBackSFDC")]
        string AntherDataSyncCallBackSFDC(System.IO.Stream dataJson);


        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveStudentByPassLMS")]
        string SaveStudentByPassLMS(System.IO.Stream data);


        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveStudentCloseWonByPassLMS")]
        string SaveStudentCloseWonByPassLMS(System.IO.Stream data);



        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "PostOrderForANTHE")]
        string PostOrderForANTHE(System.IO.Stream Data);

        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateExamDetails")]
        string UpdateExamDetails(System.IO.Stream Data);

        /// <summary>
        /// ConcessionCategoryFromERP and its New variant share one raw-stream signature on separate
        /// paths, so both stay reachable side by side.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "ConcessionCategoryFromERP")]
        string ConcessionCategoryFromERP(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "ConcessionCategoryFromERPNew")]
        string ConcessionCategoryFromERPNew(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetAdmissionApproval")]
        string GetAdmissionApproval(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetUserDefaultCenter")]
        string GetUserDefaultCenter(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetDocStatusERP")]
        string GetDocStatusERP(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "AdmissionForm")]
        string AdmissionForm(System.IO.Stream dataJson);


        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "AdmissionFormBulk")]
        string AdmissionFormBulk(System.IO.Stream dataJson);

        [OperationContract]
        [WebInvoke(Method = "POST",
ResponseFormat = WebMessageFormat.Json, UriTemplate = "PostOrderForAntheCallBackPSID")]
        string PostOrderForAntheCallBackPSID(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "GeneratePSIDFromStaging")]
        string GeneratePSIDFromStaging(System.IO.Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST",
ResponseFormat = WebMessageFormat.Json, UriTemplate = "POSTSFCallBackAPIStaging")]
        string POSTSFCallBackAPIStaging(System.IO.Stream data);


    }
}
