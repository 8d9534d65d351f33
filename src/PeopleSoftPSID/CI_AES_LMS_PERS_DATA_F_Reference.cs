namespace IxriDor.PeopleSoftPSID {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_CI_AES_LMS_PERS_DATA_FCompletedEventHandler(object sender, CI_CI_AES_LMS_PERS_DATA_FCompletedEventArgs e);
}
