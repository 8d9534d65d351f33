/*
 * Defines plain property containers, with no logic, for exchanges with an external learning
 * service: request shapes for creating a user (online or offline), creating a product and
 * subscribing a user to a product; response shapes for each of those calls; and a callback
 * payload. Each response class pairs numeric status and response_code fields and a message with a
 * data object that carries a returned identifier and an error object that carries a code and
 * message. The mnUid returned in DataResUserCreation is the same field that ProductSubscriptionMN
 * and PririroCallbackResMN carry, and the mnSku returned in Data appears in the subscription
 * request and the callback.
 */
using System;

namespace IxriDor.ViewModel.MeritnationViewModels
{
    /// <summary>
    /// Outer class used only as a namespace-like holder, so callers refer to the types as
    /// Meritnation.CreateUserMN and so on.
    /// </summary>
    public class Meritnation
    {
        #region Meritnation User Create class

        public class CreateUserMN
        {
            public string username { get; set; }
            public string ssoUsername { get; set; }
            public string psid { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public string email { get; set; }
            public string @class { get; set; }
            public string stream { get; set; }
            public string mobile { get; set; }
            public string gender { get; set; }
            public string fatherName { get; set; }
            public string motherName { get; set; }
            /// <summary>
            /// Date of birth is kept as free text here, so no format is enforced; the offline
            /// variant uses DateTime instead.
            /// </summary>
            public string dob { get; set; }
            public string fatherMobile { get; set; }
            public string motherMobile { get; set; }
            public string fatherEmail { get; set; }
            public string motherEmail { get; set; }
            public string pincode { get; set; }
            public string status { get; set; }
            public string mnUid { get; set; }
        }

        #endregion

        #region Meritnation Offline User Create class

        /// <summary>
        /// Same fields as CreateUserMN, except dob is a DateTime and branch and batch details are
        /// added.
        /// </summary>
        public class CreateUserOfflineMN
        {
            public string username { get; set; }
            public string ssoUsername { get; set; }
            public string psid { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public string email { get; set; }
            public string @class { get; set; }
            public string stream { get; set; }
            public string mobile { get; set; }
            public string gender { get; set; }
            public string fatherName { get; set; }
            public string motherName { get; set; }
            /// <summary>
            /// A DateTime left unset holds DateTime.MinValue rather than null, so a missing birth
            /// date cannot be told apart from that value.
            /// </summary>
            public DateTime dob { get; set; }
            public string fatherMobile { get; set; }
            public string motherMobile { get; set; }
            public string fatherEmail { get; set; }
            public string motherEmail { get; set; }
            public string pincode { get; set; }
            public string status { get; set; }
            public string mnUid { get; set; }
            public string branchCode { get; set; }
            /// <summary>
            /// This is a DateTime while ProductSubscriptionMN.batchDate is a string, so copying
            /// batch details from an offline user into a subscription needs an explicit
            /// date-to-string conversion.
            /// </summary>
            public DateTime batchDate { get; set; }
            public string batchTiming { get; set; }
        }

        #endregion

        #region Meritnation Product Subscription class

        /// <summary>
        /// Links a user identifier (mnUid) to a product (mnSku), with optional branch and batch
        /// details.
        /// </summary>
        public class ProductSubscriptionMN
        {
            public string mnSku { get; set; }
            public string mnUid { get; set; }
            public string branchCode { get; set; }
            public string batchDate { get; set; }
            public string batchTiming { get; set; }
        }

        #endregion

        #region Meritnation Product Create Request class

        public class MNProductCreateRequest
        {
            public string mnSku { get; set; }
            /// <summary>
            /// An int, so an unset course id reads as 0.
            /// </summary>
            public int erpCourseId { get; set; }
            public string websiteProductId { get; set; }
            public string webSku { get; set; }
            public string title { get; set; }
            public string displayName { get; set; }
            public string productStartDate { get; set; }
            public string productEndDate { get; set; }
            /// <summary>
            /// Several subject ids, if sent, must be packed into this one string.
            /// </summary>
            public string subjectIds { get; set; }
            public string @class { get; set; }
            public string stream { get; set; }
            public string status { get; set; }
        }

        #endregion

        #region Meritnation Product Creation Response class

        /// <summary>
        /// status and response_code are ints that default to 0 when never assigned.
        /// </summary>
        public class MNProductCreationResp
        {
            public int status { get; set; }
            public int response_code { get; set; }
            public string message { get; set; }
            /// <summary>
            /// Either data or error may be left null depending on the outcome, so check both before
            /// dereferencing.
            /// </summary>
            public Data data { get; set; }
            public Error error { get; set; }
        }

        #endregion

        #region MN Product Creation Data Inner class

        public class Data
        {
            public string message { get; set; }
            public string mnSku { get; set; }
        }

        #endregion

        #region MN Product Creation Error Inner class

        /// <summary>
        /// Shared by MNProductCreationResp and MNProdSubscriptionResp.
        /// </summary>
        public class Error
        {
            public int code { get; set; }
            public string message { get; set; }
        }

        #endregion

        #region MN User Creation Resp class

        /// <summary>
        /// Same envelope as MNProductCreationResp, but its data returns the new mnUid.
        /// </summary>
        public class MNUserCreationResp
        {
            public int status { get; set; }
            public int response_code { get; set; }
            public string message { get; set; }
            public DataResUserCreation data { get; set; }
            public ErrorRespUserCreation error { get; set; }
        }

        #endregion

        #region MN User Creation Data Inner Resp class

        public class DataResUserCreation
        {
            public string message { get; set; }
            public string mnUid { get; set; }
        }


        #endregion

        #region MN User Creation Error Inner Resp class

        public class ErrorRespUserCreation
        {
            public int code { get; set; }
            public string message { get; set; }
        }

        #endregion

        #region MN Product Subscription Resp class

        /// <summary>
        /// Reuses Error for failures and returns a subscriptionId on success.
        /// </summary>
        public class MNProdSubscriptionResp
        {
            public int status { get; set; }
            public int response_code { get; set; }
            public string message { get; set; }
            public DataResprodSubsResp data { get; set; }
            public Error error { get; set; }
        }

        #endregion

        #region MN Product Subscription message class

        public class DataResprodSubsResp
        {
            public string message { get; set; }
            public string subscriptionId { get; set; }
        }

        #endregion

        #region MN Product Creation Error Inner class

        /// <summary>
        /// Has the same two fields as Error.
        /// </summary>
        public class ErrorRespProdCreation
        {
            public int code { get; set; }
            public string message { get; set; }
        }

        #endregion

        #region MN PRIRIRO subsequent Callback Request Resp class

        /// <summary>
        /// Gathers in one object the identifiers produced by user creation (mnUid), product
        /// creation (mnSku) and subscription (subscriptionId), together with WebUid and PSID.
        /// </summary>
        public class PririroCallbackResMN
        {
            public string WebUid { get; set; }
            public string PSID { get; set; }
            public string mnSku { get; set; }
            public string mnUid { get; set; }
            public string subscriptionId { get; set; }
        }

        #endregion
    }
}
