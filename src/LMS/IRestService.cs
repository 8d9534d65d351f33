using System;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace IxriDor.LMS
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "LMS.IRestService")]
    
    public interface IRestService
    {
        [OperationContract(Action = "http://tempuri.org/IRestService/JSONData", ReplyAction = "http://tempuri.org/IRestService/JSONDataResponse")]
        User JSONData(string id);

        [OperationContract(Action = "http://tempuri.org/IRestService/JSONData", ReplyAction = "http://tempuri.org/IRestService/JSONDataResponse")]
        System.Threading.Tasks.Task<User> JSONDataAsync(string id);
    }
}
