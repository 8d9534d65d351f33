/*
 * Plain data holders: a response code with its message, and a vendor's name and code.
 */
namespace IxriDor.AutehnticationViewModel
{
    public class Response
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }

    public class AccessTokenViewModel
    {
        public string VendorName { get; set; }
        public string VendorCode { get; set; }

        
    }


}
