namespace IxriDor.ViewModel
{
    /// <summary>A user as the DorveFen user-info API lists it; uid is the platform's user id.</summary>
    public class UserInfo
    {
        public string uid { get; set; }
    }
}
