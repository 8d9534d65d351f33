/*
 * Data shapes for payment gateway exchanges, with no logic. There are three families of
 * gateway-specific response classes and a gateway-access settings record. There is also one common
 * status record. Every member is a string, a list or a nested object. Parsing dates, codes or
 * statuses is therefore left to callers.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PaymentGateway
{
    public class PaymentGateway
    {

    }
    public class PaytmHead
    {
        public string responseTimestamp { get; set; }
        public string version { get; set; }
        public string signature { get; set; }
    }

    public class PaytmResultInfo
    {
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
        /// Kept as a string; no date parsing or format check happens in this class.
        /// </summary>
        public string txnDate { get; set; }
    }

    /// <summary>
    /// The response splits into a head carrying the signature and timestamp and a body carrying the
    /// result info and transaction fields.
    /// </summary>
    public class PaytmResponse
    {
        public PaytmHead head { get; set; }
        public PaytmBody body { get; set; }
    }

    public class GetGatewayAccess
    {
        public string Token { get; set; }
        public string PaymentGateWay { get; set; }
        public string GateWayKey { get; set; }
        public string GateWayUrl { get; set; }
        public string MerchantId { get; set; }
        public string GatewayOrder { get; set; }
    }

    /// <summary>
    /// A gateway-neutral record; dates and status are strings here too, so comparisons are textual
    /// unless a caller parses them.
    /// </summary>
    public class GatewayStatus
    {
        public string PaymentGateway { get; set; }
        public string Response { get; set; }
        public string TransactionId { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionStatus { get; set; }
        public string VoucherId { get; set; }
        public string LastStatusDate { get; set; }
    }

    public class HDFCResponse
    {
        /// <summary>
        /// Defaults to null, so reading order_status through it needs a null check first.
        /// </summary>
        public HDFCOrderStatus Order_Status_Result { get; set; }
    }

    public class HDFCOrderStatus
    {
        public string error_desc { get; set; }
        public string reference_no { get; set; }
        public string order_date_time { get; set; }
        public string order_status_date_time { get; set; }
        public string order_status { get; set; }
    }

    public class PayuReponse
    {
        public string status { get; set; }
        public string message { get; set; }
        /// <summary>
        /// A list that starts as null rather than empty; each entry wraps one postBackParam.
        /// </summary>
        public List<PayuResult> result { get; set; }
    }

    public class PayuResult
    {
        public PayuPostBackParam postBackParam { get; set; }
    }

    public class PayuPostBackParam
    {
        public string txnid { get; set; }
        public string createdOn { get; set; }
        public string status { get; set; }
    }
}
