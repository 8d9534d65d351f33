/*
 * Declares four WCF POST routes, each passing the raw request body to the implementation as a
 * stream and returning a string written as JSON. The routes differ only in path and method name,
 * so the payload shape each expects is set by the implementation.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "/api/LtRest/")]
    interface ILt
    {
        /// <summary>
        /// The UriTemplate fixes the public path, so renaming the method leaves its URL unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "BatchCreation")]
        string BatchCreation(System.IO.Stream Data);

        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "BatchUpdation")]
        string BatchUpdation(System.IO.Stream Data);


        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "ProgramUpdate")]
        string ProgramUpdate(System.IO.Stream Data);


        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json,
        ResponseFormat = WebMessageFormat.Json, UriTemplate = "SubjectUpdation")]
        string SubjectUpdation(System.IO.Stream Data);

    }
}
