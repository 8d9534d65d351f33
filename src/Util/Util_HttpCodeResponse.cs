namespace IxriDor.Util
{
    // Passed to HttpCodeResponse.GetStatusbyComStatus, where -1 answers 401 Unauthorized.
    public enum Util_HttpCodeResponse { AccessIPExpireAccessTokenFailed = -1 }
}
