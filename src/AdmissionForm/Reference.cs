namespace IxriDor.AdmissionForm {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_ONLINE_PG_CI_CCompletedEventHandler(object sender, CI_AES_ONLINE_PG_CI_CCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_ONLINE_PG_CI_FCompletedEventHandler(object sender, CI_AES_ONLINE_PG_CI_FCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_ONLINE_PG_CI_GCompletedEventHandler(object sender, CI_AES_ONLINE_PG_CI_GCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_ONLINE_PG_CI_UDCompletedEventHandler(object sender, CI_AES_ONLINE_PG_CI_UDCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void CI_AES_ONLINE_PG_CI_UPCompletedEventHandler(object sender, CI_AES_ONLINE_PG_CI_UPCompletedEventArgs e);
}
