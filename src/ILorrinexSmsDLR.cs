/*
 * Declares one POST route that receives the raw request body as a Stream and answers with an int
 * written as a JSON number.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract]
    public interface ILorrinexSmsDLR
    {
        [OperationContract]
        [WebInvoke( Method = "POST",
            UriTemplate = "PushROneSMSDLRStatus", ResponseFormat = WebMessageFormat.Json)]
        int PushROneSMSDLRStatus(Stream file);
    }
}
