// Response shape named by CI_AES_OPR_INF_CI_GCompletedEventArgs (this web reference has no caller).
namespace IxriDor.PeopleSoftAdmissionOPPID {
    public partial class Get__CompIntfc__AES_OPR_INF_CIResponseTypeShape { }
}
