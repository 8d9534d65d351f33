namespace IxriDor.ViewModel.BFLViewModel
{
    /// <summary>
    /// The OAuth token reply read by the partner and Teams logins; only access_token is read.
    /// </summary>
    public class AccessTokenResponse
    {
        public string access_token { get; set; }
    }
}
