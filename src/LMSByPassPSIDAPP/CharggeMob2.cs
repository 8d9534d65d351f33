namespace IxriDor.LMSByPassPSIDAPP {
    using System.Web.Services;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void CI_AES_BYPASS_LMS_CI_CCompletedEventHandler(object sender, CI_AES_BYPASS_LMS_CI_CCompletedEventArgs e);
}
