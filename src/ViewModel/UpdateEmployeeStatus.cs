/*
 * Plain data holder pairing an access token and user id with an active flag, a password string,
 * and two boolean flags.
 */
namespace IxriDor.ViewModel
{
    public class UpdateEmployeeStatus
    {
        public string AccessToken { get; set; }
        public string Userid { get; set; }
        public bool IsUserStatus { get; set; }
        public bool Active { get; set; }
        
        public bool IsPasswordUpdate { get; set; }
        
        public string Password { get; set; }
    }
}
