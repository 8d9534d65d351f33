namespace IxriDor.LMS_Service {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LMS_Service.IRestService")]
    public interface IRestService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestService/JSONData", ReplyAction="http://tempuri.org/IRestService/JSONDataResponse")]
        IxriDor.LMS_Service.User JSONData(string id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestService/JSONData", ReplyAction="http://tempuri.org/IRestService/JSONDataResponse")]
        System.Threading.Tasks.Task<IxriDor.LMS_Service.User> JSONDataAsync(string id);
    }
}
