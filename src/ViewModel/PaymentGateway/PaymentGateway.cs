namespace IxriDor.ViewModel.PaymentGateway
{
    public class PaymentGateway
    {

    }
    public class PaytmHead
    {
        public string responseTimestamp { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Stored as received; nothing here verifies it against the body.
        /// </summary>
        public string signature { get; set; }
    }

    public class PaytmResultInfo
    {
        /// <summary>
        /// Outcome fields are strings, so callers compare text values rather than an enum.
        /// </summary>
        public string resultStatus { get; set; }
        public string resultCode { get; set; }
        public string resultMsg { get; set; }
    }

    public class PaytmBody
    {
        public PaytmResultInfo resultInfo { get; set; }
        public string orderId { get; set; }
        public string mid { get; set; }
        public string txnId { get; set; }
        /// <summary>
        /// Left as a string; the date format is whatever the gateway sends.
        /// </summary>
        public string txnDate { get; set; }
    }

    public class PaytmResponse
    {
        public PaytmHead head { get; set; }
        public PaytmBody body { get; set; }
    }

}
