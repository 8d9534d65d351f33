namespace IxriDor.ERPUpdateBioGraphical {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_BIO_UPDT_CI_FCompletedEventHandler(object sender, CI_AES_BIO_UPDT_CI_FCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_BIO_UPDT_CI_GCompletedEventHandler(object sender, CI_AES_BIO_UPDT_CI_GCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_BIO_UPDT_CI_UDCompletedEventHandler(object sender, CI_AES_BIO_UPDT_CI_UDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_BIO_UPDT_CI_UPCompletedEventHandler(object sender, CI_AES_BIO_UPDT_CI_UPCompletedEventArgs e);
}
