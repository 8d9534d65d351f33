/*
 * Holds the fields for creating a user as public auto-properties with no validation, so any caller
 * or serializer can set them in any order.
 */
namespace IxriDor.ViewModel
{
    public class CreateUser
    {
        public string username { get; set; }
        public string password { get; set; }
        public string groups { get; set; }
        public string email { get; set; }
        public string role { get; set; }
        public string stream { get; set; }
        public string uid { get; set; }
        /// <summary>
        /// Status is the only non-string member, so it stays 0 when unset while every unset string
        /// stays null.
        /// </summary>
        public int Status { get; set; }
        public string mobile { get; set; }
        public string address { get; set; }
        public string Class { get; set; }
        public string LoginVia { get; set; }
        public string login_source { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string statecode { get; set; }
        public string centrecode { get; set; }
        public string sso_username { get; set; }
    }
}
