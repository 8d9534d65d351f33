/*
 * Defines a WCF web contract with a single POST operation that takes a request body and returns an
 * integer serialized as JSON.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace IxriDor.Interface
{[ServiceContract(Name = "ServiceAContract", Namespace = "/api/ILorrinexSmsDLR/")]   
      internal interface ILorrinexSmsDLR
      {

        /// <summary>
        /// Because the only parameter is a Stream, WCF passes the raw body unparsed, so the
        /// implementation must read and interpret it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "PushROneSMSDLRStatus")]
        int PushROneSMSDLRStatus(Stream file);



    }
}
