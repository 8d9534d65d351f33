/*
 * Defines field-only carriers for lead validation results, forgotten-credential requests and
 * responses, and new-lead requests, with no logic.
 */
namespace IxriDor.ViewModel
{
    public class ItutorLeadValidation
    {
        public bool Validate;
        public string Message;
    }
    public class ItutorForgetRequest
    {
        public string PSID;
        public string Url;
        public string AccessToken;
    }
    public class ItutorForgetResponse
    {
        public string PSID;
        public string StatusCode;
        public string Message;
        public string Mobile;
        public string Email;
    }
    public class ItutorLeadRequestNew
    {
        public long UID;
        public string FirstName;
        public string LastName;
        /// <summary>
        /// Mobile is a long, so a leading zero or plus sign cannot be kept.
        /// </summary>
        public long Mobile;
        public string Email;
        public int SKUID;
        public int SubScriptionID;
        public string CourseType;
        public string AccessToken;
        public string Source;
        public string SKU;
        public string OTP;
        public string GPS;
        public string state;
        public string city;
        public string pincode;
        /// <summary>
        /// Starts as null, so an unset flag stays distinct from an explicit false.
        /// </summary>
        public bool? mobile_verified = null;

    }
}
