/*
 * Groups a lead's identity, contact, product, token and location details as public fields rather
 * than properties.
 */
namespace IxriDor.ViewModel
{
    public class ItutorLeadRequest
    {
        public long UID;
        public string FirstName;
        public string LastName;
        /// <summary>
        /// Mobile is numeric, so a leading zero or plus sign cannot be kept.
        /// </summary>
        public long Mobile;
        public string Email;
        public int SKUID;
        public int SubScriptionID;
        public string CourseType;
        public string AccessToken;
        public string GPS;
        public string state;
        public string city;
        public string pincode;
    }
}
