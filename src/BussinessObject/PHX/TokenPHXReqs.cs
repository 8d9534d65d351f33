/*
 * Carries three string credentials, each null until assigned and never validated here.
 */
namespace IxriDor.BussinessObject.PHX
{
    class TokenPHXReqs
    {
        public string accessKey { get; set; }
        public string secretKey { get; set; }
        public string clientId { get; set; }
    }
}
