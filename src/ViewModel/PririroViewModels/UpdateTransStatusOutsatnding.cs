/*
 * Carries identifiers and payment details as settable strings. Nothing is checked here, so empty
 * or null values pass through unchanged.
 */
using System.Web;


namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateTransStatusOutsatnding
    {
        public string USID { get; set; }
        public string SDID { get; set; }
        public string VoucherID { get; set; }
        public string PaymentID { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentSource { get; set; }
        public string PSID { get; set; }
    }
}
