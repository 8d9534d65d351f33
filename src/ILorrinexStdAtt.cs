/*
 * Declares a web contract with two POST routes that take the raw request body as a Stream and one
 * GET route that takes eight query-string values. RequestFormat Json does not parse a Stream body,
 * so the implementation reads and decodes it itself.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace IxriDor
{
    [ServiceContract(Namespace = "/api/LorrinexStdAtt/",
    Name = "ServiceAContract")]
    interface ILorrinexStdAtt
    {
       
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
         RequestFormat = WebMessageFormat.Json,
         UriTemplate = "PushStdFcmToken")]
         string PushStdFcmToken(Stream stdAttFcmToken);
      
        [OperationContract]
        [WebInvoke(Method = "POST",
        ResponseFormat = WebMessageFormat.Json,
         RequestFormat = WebMessageFormat.Json,
         UriTemplate = "PushFaceRecoAttendance")]
         string PushFaceRecoAttendance(Stream attData);
        

        /// <summary>
        /// Parameters bind by name, so mode can come last in the signature but earlier in the
        /// query. All eight values, including LastUpdatedDate, arrive as unparsed strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
        ResponseFormat = WebMessageFormat.Json,
         UriTemplate = "PushStdToFaceReco?psid={psid}&studentName={studentName}&studentPicPath={studentPicPath}&studentPaymentStatus={studentPaymentStatus}&LastUpdatedDate={LastUpdatedDate}&mode={mode}&centerId={centerId}&facerecosysid={facerecosysid}",
         RequestFormat = WebMessageFormat.Json)]
        string PushStdToFaceReco(string psid, string studentName, string studentPicPath, string studentPaymentStatus, string LastUpdatedDate, string centerId,string facerecosysid, string mode);

    }
}
