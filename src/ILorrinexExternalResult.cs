/*
 * Declares the web routes of a WCF contract and maps HTTP requests onto methods of an implementing
 * service class. Each operation takes one of three kinds of input: the whole request body as a raw
 * Stream that the implementation parses itself, typed arguments that WCF fills from query-string
 * variables in its UriTemplate, or no input at all. Query variables are matched to parameters by
 * the name in braces. Most operations return a string and five return an int, and ResponseFormat
 * writes both out as JSON. Apart from CreateMasterDetailsV2, each V2 operation keeps the exact
 * signature of its counterpart under a separate route, so callers pick a version by path alone.
 */
using IxriDor.ViewModel;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxriDor
{
    /// <summary>
    /// Namespace and Name together form the contract's identity, so other contracts can reuse the
    /// name ServiceAContract without a clash as long as each keeps its own Namespace value.
    /// </summary>
    [ServiceContract(Namespace = "/api/AR/",
    Name = "ServiceAContract")]
    interface ILorrinexExternalResult
    {
        /// <summary>
        /// A Stream parameter makes WCF hand over the request body unread, so the contract enforces
        /// no JSON shape. The implementation decides how to parse the body, and the stream is
        /// forward-only, so it can be read only once.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "PushExternalResultTB")]
        string PushExternalResultTB(Stream data);
        /// <summary>
        /// The = "" default helps only direct C# callers. Over HTTP the dispatcher fills RollNumber
        /// from the query string, so a request that leaves it out does not get the empty string
        /// from this declaration.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateMasterDetails?TID={TID}&RollNumber={RollNumber}",
        RequestFormat = WebMessageFormat.Json)]
        string CreateMasterDetails(string TID,string RollNumber="");

        /// <summary>
        /// The V2 form takes eleven filters instead of TID and RollNumber. All of them arrive as
        /// strings straight from the query string, so the contract does not parse or check dates
        /// such as fromDate; the implementation gets the caller's text after URL decoding.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateMasterDetailsV2?fromDate={fromDate}&campus={campus}&examType={examType}&term={term}&masterName={masterName}&masterFrom={masterFrom}&stream={stream}&erptype={erptype}&session={session}&Class={Class}&TID={TID}",  RequestFormat = WebMessageFormat.Json)]
        string CreateMasterDetailsV2(string fromDate,string campus,string examType,string term,string masterName,string masterFrom,string stream,string erptype,string session,string Class,string TID);

        /// <summary>
        /// The template names the variable accessToken while the parameter is accesstoken.
        /// UriTemplate variables bind to parameters without regard to case, so the two still match.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CallTBResultAPI?nid={nid}&accessToken={accessToken}&timespan={timespan}", RequestFormat = WebMessageFormat.Json)]
        string CallTBResultAPI(string nid, string accesstoken, string timespan);

        /// <summary>
        /// The same seven query variables recur on SyncDataAllRestAnthe and SyncDataAllRestAntheV2,
        /// so a caller can switch among the three routes by changing only the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "SyncDataAllRest?accessToken={accessToken}&prefix={prefix}&keyVal={keyVal}&entityName={entityName}&testRecId={testRecId}&queryType={queryType}&examStreamClass={examStreamClass}"
        )]
        string SyncDataAllRest(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass);

        /// <summary>
        /// This POST takes every input from the query string and has no body parameter. The = ""
        /// default on dob has the same C#-only effect as RollNumber on CreateMasterDetails.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteKeyFromRedisRest?accessToken={accessToken}&TID={TID}&rollno={rollno}&dob={dob}")]
        string DeleteKeyFromRedisRest(string accessToken, string TID, string rollno,string dob="");

        /// <summary>
        /// Uses the same raw-body shape as PushExternalResultTB on a separate route.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "PushRawExternalResult")]
        string PushRawExternalResult(Stream data);
        /// <summary>
        /// All four values come from the query string as text, so the contract does not turn
        /// examdate into a date.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "UpdateDummyMasterFromERPExt?examdate={examdate}&MasterName={MasterName}&TID={TID}&rollno={rollno}")]
        string UpdateDummyMasterFromERPExt(string examdate, string MasterName, string TID, string rollno);

        /// <summary>
        /// Takes the examdate, TID and roll-number inputs of UpdateDummyMasterFromERPExt without
        /// MasterName; note the query key is spelled RollNo here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchMasterFromERP_TB?examdate={examdate}&TID={TID}&RollNo={RollNo}")]
        string FetchMasterFromERP_TB(string examdate, string TID, string RollNo);

        /// <summary>
        /// WCF's query-string converter turns these values into int and double before the method
        /// runs, so a non-numeric value such as ThreadCount=abc fails the request instead of
        /// reaching the implementation. IsThreadAble and isDelete are ints, not bools, so callers
        /// pass numbers.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchProcessResultFromAWSSQS?ThreadCount={ThreadCount}&MaxMessages={MaxMessages}&waitTime={waitTime}&VisibilityTimeout={VisibilityTimeout}&ThreadSleep={ThreadSleep}&IsThreadAble={IsThreadAble}&isDelete={isDelete}")]
        string FetchProcessResultFromAWSSQS(int ThreadCount, int MaxMessages, int waitTime, double VisibilityTimeout, int ThreadSleep, int IsThreadAble, int isDelete);

        /// <summary>
        /// The payload is the raw request body rather than a query value, so URL length does not
        /// bound its size.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "InsertMessageInExternalSQSQueue")]
        string InsertMessageInExternalSQSQueue(Stream Data);

        /// <summary>
        /// Takes no inputs; a GET on the bare route returns the string result as JSON.
        /// </summary>
        [OperationContract,WebInvoke(Method = "GET", ResponseFormat=WebMessageFormat.Json,
        UriTemplate="GetExternalAWSSQSAttributes")]
        string GetExternalAWSSQSAttributes();

        /// <summary>
        /// Whatever identifies the message travels in the body, and only the implementation defines
        /// that body's format.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteMessageFromExternalAWSSQSQueue")]
        string DeleteMessageFromExternalAWSSQSQueue(Stream Data);
        /// <summary>
        /// Shares the seven-variable template of SyncDataAllRest.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "SyncDataAllRestAnthe?accessToken={accessToken}&prefix={prefix}&keyVal={keyVal}&entityName={entityName}&testRecId={testRecId}&queryType={queryType}&examStreamClass={examStreamClass}"
       )]
        string SyncDataAllRestAnthe(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass);
        /// <summary>
        /// The query key TestRecId feeds the template variable testRecId and then the parameter
        /// TestRecId; the variable-to-parameter match ignores case.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteKeyFromRedisRestAnthe?accessToken={accessToken}&TestRecId={testRecId}&prefix={prefix}")]
        string DeleteKeyFromRedisRestAnthe(string accessToken,  string TestRecId, string prefix);

        /// <summary>
        /// Returns an int, which the JSON formatter writes as a bare number, unlike the quoted JSON
        /// strings that the string-returning operations produce.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetRedisKeysPatternCountRest?accessToken={accessToken}&Pattern={Pattern}"
       )]
        int GetRedisKeysPatternCountRest(string accessToken, string Pattern);

        /// <summary>
        /// A raw-body POST, so the contract puts no shape on the uploaded data.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "UpdateExamDetailsFromSF")]
        string UpdateExamDetailsFromSF(Stream Data);


        /// <summary>
        /// Binds four string inputs from the query string and returns the int count as a JSON
        /// number.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetRedisKeysCountByTestRecId?accessToken={accessToken}&pattern={pattern}&testrecid={testrecid}&prefix={prefix}"
       )]
        int GetRedisKeysCountByTestRecId(string accessToken, string pattern, string testrecid, string prefix);

        /// <summary>
        /// This POST takes its only input, examDate, from the query string, so no body content is
        /// bound to a parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchRollNumberTestIdForExamDate?examDate={examDate}"
       )]
        string FetchRollNumberTestIdForExamDate(string examDate);
        /// <summary>
        /// Takes both inputs from the query string on a POST that has no body parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchRawResultDataFromWeb?rollnumber={rollnumber}&testid={testid}"
       )]
        string FetchRawResultDataFromWeb(string rollnumber,string testid);

        /// <summary>
        /// A raw-body POST, like the other Stream operations in this contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchPushResultFromWebToScoreTool")]
        string FetchPushResultFromWebToScoreTool(Stream Data);

        /// <summary>
        /// A V2 route with the exact parameter list and query keys of SyncDataAllRestAnthe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "SyncDataAllRestAntheV2?accessToken={accessToken}&prefix={prefix}&keyVal={keyVal}&entityName={entityName}&testRecId={testRecId}&queryType={queryType}&examStreamClass={examStreamClass}"
       )]
        string SyncDataAllRestAntheV2(string accessToken, string prefix, string keyVal, string entityName, string testRecId, string queryType, string examStreamClass);
        /// <summary>
        /// Takes the same inputs as DeleteKeyFromRedisRestAnthe, including the TestRecId/testRecId
        /// case difference.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteKeyFromRedisRestAntheV2?accessToken={accessToken}&TestRecId={testRecId}&prefix={prefix}")]
        string DeleteKeyFromRedisRestAntheV2(string accessToken, string TestRecId, string prefix);

        /// <summary>
        /// A V2 route that mirrors GetRedisKeysPatternCountRest and also returns a JSON number.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetRedisKeysPatternCountRestV2?accessToken={accessToken}&Pattern={Pattern}"
       )]
        int GetRedisKeysPatternCountRestV2(string accessToken, string Pattern);

        /// <summary>
        /// A V2 route that mirrors GetRedisKeysCountByTestRecId.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetRedisKeysCountByTestRecIdV2?accessToken={accessToken}&pattern={pattern}&testrecid={testrecid}&prefix={prefix}"
       )]
        int GetRedisKeysCountByTestRecIdV2(string accessToken, string pattern, string testrecid, string prefix);

        /// <summary>
        /// Differs from GetRedisKeysCountByTestRecIdV2 only by the extra host query value, which
        /// comes first in both the template and the signature.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetRedisKeysCountByTestRecIdV2_Test?host={host}&accessToken={accessToken}&pattern={pattern}&testrecid={testrecid}&prefix={prefix}"
       )]
        int GetRedisKeysCountByTestRecIdV2_Test(string host, string accessToken, string pattern, string testrecid, string prefix);

        /// <summary>
        /// Has the same signature and query keys as DeleteKeyFromRedisRestAntheV2, on its own
        /// route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteKeyFromRedisRestAntheV2_MultiThread?accessToken={accessToken}&TestRecId={testRecId}&prefix={prefix}")]
        string DeleteKeyFromRedisRestAntheV2_MultiThread(string accessToken, string TestRecId, string prefix);

        /// <summary>
        /// A raw-body POST, so the contract puts no shape on the data.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "UpdateDummyMasterFromSF")]
        string UpdateDummyMasterFromSF(Stream Data);
        /// <summary>
        /// Takes the same seven numeric inputs as FetchProcessResultFromAWSSQS, under the same
        /// conversion rules.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "FetchProcessResultFromAWSSQSV2?ThreadCount={ThreadCount}&MaxMessages={MaxMessages}&waitTime={waitTime}&VisibilityTimeout={VisibilityTimeout}&ThreadSleep={ThreadSleep}&IsThreadAble={IsThreadAble}&isDelete={isDelete}")]
        string FetchProcessResultFromAWSSQSV2(int ThreadCount, int MaxMessages, int waitTime, double VisibilityTimeout, int ThreadSleep, int IsThreadAble, int isDelete);

        /// <summary>
        /// The V2 counterpart of InsertMessageInExternalSQSQueue, with the body passed as a Stream.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "InsertMessageInExternalSQSQueueV2")]
        string InsertMessageInExternalSQSQueueV2(Stream Data);

        /// <summary>
        /// The V2 counterpart of GetExternalAWSSQSAttributes, also without inputs.
        /// </summary>
        [OperationContract,
        WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "GetExternalAWSSQSAttributesV2")]
        string GetExternalAWSSQSAttributesV2();

        /// <summary>
        /// The V2 counterpart of DeleteMessageFromExternalAWSSQSQueue, with the body format left to
        /// the implementation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "DeleteMessageFromExternalAWSSQSQueueV2")]
        string DeleteMessageFromExternalAWSSQSQueueV2(Stream Data);

        /// <summary>
        /// A raw-body POST.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateExternalMasterFromSF")]
        string CreateExternalMasterFromSF(Stream Data);

        /// <summary>
        /// A raw-body POST.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "ProcessExternalResultNew")]
        string ProcessExternalResultNew(Stream Data);

        /// <summary>
        /// A raw-body POST declared with separate OperationContract and WebInvoke attributes, which
        /// has the same effect as the combined form.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "PushERDataToScoretool")]
        string PushERDataToScoretool(Stream Data);

        /// <summary>
        /// A raw-body POST on a route separate from CreateExternalMasterFromSF.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json,
        UriTemplate = "CreateExternalMasterFromSFAnthe")]
        string CreateExternalMasterFromSFAnthe(Stream Data);
    }
}
