namespace IxriDor.PeopleSoftAdmissionOPPID {
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public partial class CI_AES_OPR_INF_CI_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal CI_AES_OPR_INF_CI_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public Get__CompIntfc__AES_OPR_INF_CIResponseTypeShape Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Get__CompIntfc__AES_OPR_INF_CIResponseTypeShape)(this.results[0]));
            }
        }
    }
}
