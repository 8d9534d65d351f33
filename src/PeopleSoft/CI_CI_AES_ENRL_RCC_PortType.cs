namespace IxriDor.PeopleSoft {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://xmlns.oracle.com/Enterprise/HCM/services/CI_CI_AES_ENRL_RCC.1", ConfigurationName="PeopleSoft.CI_CI_AES_ENRL_RCC_PortType")]
    public interface CI_CI_AES_ENRL_RCC_PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="CI_CI_AES_ENRL_RCC_G.V1", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.FaultContractAttribute(typeof(IBResponseComplexTypeShape[]), Action="CI_CI_AES_ENRL_RCC_G.V1", Name="CIFault", Namespace="http://xmlns.oracle.com/Enterprise/Tools/schemas/M755262.V1")]
        IxriDor.PeopleSoft.M467625V1 CI_CI_AES_ENRL_RCC_G(IxriDor.PeopleSoft.M306762V1 request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="CI_CI_AES_ENRL_RCC_G.V1", ReplyAction="*")]
        System.IAsyncResult BeginCI_CI_AES_ENRL_RCC_G(IxriDor.PeopleSoft.M306762V1 request, System.AsyncCallback callback, object asyncState);
        
        IxriDor.PeopleSoft.M467625V1 EndCI_CI_AES_ENRL_RCC_G(System.IAsyncResult result);
    }
}
