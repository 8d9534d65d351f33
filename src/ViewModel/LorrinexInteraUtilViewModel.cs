using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class LorrinexInteraUtilViewModel
    {
    }
    public class ExamTimeCodeForERP
    {
        public string ExamTimeCode { get; set; }
    }
    public class SchoolModel 
    {
        public string AccessToken { get; set; }

        /// <summary>
        /// This list can be null when no data was set.
        /// </summary>
        public List<School> data { get; set; }
    }
    public class NotificationRequest
    {
        public string Source { get; set; }
        public string RefrenceId { get; set; }
        /// <summary>Any JSON; it is serialized again as the queue message body.</summary>
        public object Request { get; set; }
    }
    public class StudentMapping
    {
        /// <summary>
        /// All mapping IDs are plain strings, so no format or length is enforced here.
        /// </summary>
        public string USID { get; set; }
        public string SDID { get; set; }
        public string SFLeadID { get; set; }
        public string SFAccountID { get; set; }
        public string SFOpprotunityID { get; set; }

    }
    public class TORTEMEXDiscServiceERPModel
    {        
        /// <summary>
        /// These properties are public, so Newtonsoft.Json includes them by default when
        /// serializing or deserializing.
        /// </summary>
        public string psid { get; set; }
        public string ADM_APPL_NBR { get; set; }

    }
    public class TORTEMEXDiscServiceERPResponseModel
    {
        /// <summary>
        /// Public auto-properties like these are handled by default JSON serialization, so
        /// responses populate them.
        /// </summary>
        public string PS_ID { get; set; }
        public string ADM_APPL_NBR { get; set; }
        public string STATUS { get; set; }
        public string REMARKS { get; set; }
    }
    public class PAYTMVANRequestBody
    {
        /// <summary>
        /// Property names are lower camel case, so by default they serialize under these exact
        /// names.
        /// </summary>
        public List<vanDetails> vanDetails { get; set; }
        public string requestId { get; set; }
        public string mid { get; set; }
    }
    public class vanDetails
    {
        public string merchantPrefix { get; set; }
        public string purpose { get; set; }
        public string identificationNo { get; set; }
    }
    public class vanCustomerDetails
    {
        public string customerEmail { get; set; }
        public string customerMobile { get; set; }
        public string customerName { get; set; }
    }
    public class vanUDF
    {
        public string udf1 { get; set; }
        public string udf2 { get; set; }
        public string udf3 { get; set; }
        public string udf4 { get; set; }
        public string udf5 { get; set; }
    }
}
