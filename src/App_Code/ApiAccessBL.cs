/*
 * Decides whether an access token and IP pair is valid by passing both straight to ApiAccessDR's
 * stored-procedure lookup, which yields false on any database failure.
 */
using IxriDor.App_Code.ApiDataRepository;

namespace IxriDor.App_Code
{
    public class ApiAccessBL
    {
        public bool isValidAccessToken(string accessToken, string accessIp)
        {
            bool status = getStatusOfAccessTokenOrAccessIpForSMS(accessToken, accessIp);
            return status;
        }

        private bool getStatusOfAccessTokenOrAccessIpForSMS(string accessToken, string accessIp)
        {
            return new ApiAccessDR().getStatusOfAccessTokenOrAccessIpForSMS(accessToken, accessIp);
        }
    }
}
