/*
 * Carries nine settable string properties as a plain data object, with no logic or validation.
 */
namespace IxriDor.ViewModel
{
    public class WebRefundRequestModel
    {
        /// <summary>
        /// None of the properties has an initializer, so each stays null until a caller assigns it.
        /// </summary>
        public string BUSINESS_UNIT { get; set; }
        public string EMPLID { get; set; }
        public string CASHIER_OFFICE { get; set; }
        public string CAMPUS { get; set; }
        public string STRM { get; set; }
        public string CRSE_ID { get; set; }
        public string CRSE_OFFER_NBR { get; set; }
        public string AES_WEB_RFND_RQNUM { get; set; }
        public string AES_WB_RFND_STATUS { get; set; }
    }
}
