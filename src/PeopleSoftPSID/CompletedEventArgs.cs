// Completed-event arguments named by the delegates of this web reference (no caller uses them).
namespace IxriDor.PeopleSoftPSID {
    public partial class CI_CI_AES_LMS_PERS_DATA_CCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the operation's return values as the asynchronous call plumbing passed them;
        /// Result only ever reads element 0.
        /// </summary>
        private object[] results;
        /// <summary>
        /// The exception, cancelled flag and user state go to AsyncCompletedEventArgs, which Result
        /// consults before it returns anything.
        /// </summary>
        internal CI_CI_AES_LMS_PERS_DATA_CCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws InvalidOperationException when the call was cancelled,
        /// or a TargetInvocationException wrapping the stored error, so Result is readable only
        /// after a successful call.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }
    public partial class CI_CI_AES_LMS_PERS_DATA_FCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Same pattern as the class above, for the F variant.
        /// </summary>
        private object[] results;
        internal CI_CI_AES_LMS_PERS_DATA_FCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }
    public partial class CI_CI_AES_LMS_PERS_DATA_GCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Same pattern again, for the G variant.
        /// </summary>
        private object[] results;
        internal CI_CI_AES_LMS_PERS_DATA_GCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public object Result { get { this.RaiseExceptionIfNecessary(); return this.results[0]; } }
    }
}
