/*
 * Plain request holder of five settable string fields, each null until assigned, with nothing
 * validated here.
 */
using System.Web;


namespace IxriDor.ViewModel.PririroViewModels
{
    public class MitevikPostOrderRequest
    {
        public string registered_email { get; set; }
        public string registered_mobile { get; set; }
        public string psid { get; set; }
        public string pass { get; set; }
        public string mail_key { get; set; }
    }
}
