/*
 * Two data shapes for a login reply: success carries the token, instance URL, token type, issue
 * time and signature; failure carries an error and description.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class LoginResponseObject
    {
        public string access_token { get; set; }
        public string instance_url { get; set; }
        public string id { get; set; }
        public string token_type { get; set; }
        public string issued_at { get; set; }
        public string signature { get; set; }
    }

    public class LoginResponseObjectFailed
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
