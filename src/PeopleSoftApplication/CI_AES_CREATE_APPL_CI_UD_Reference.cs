namespace IxriDor.PeopleSoftApplication {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_CREATE_APPL_CI_UDCompletedEventHandler(object sender, CI_AES_CREATE_APPL_CI_UDCompletedEventArgs e);
}
