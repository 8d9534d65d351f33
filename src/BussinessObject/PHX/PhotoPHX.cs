/*
 * Plain data holders with string properties only, except PHXResponse.data, which nests a
 * PHXTokenInfo holding jwtToken, refreshToken and statusCode strings.
 */
using System.Security.Cryptography;
using System.Web;

namespace IxriDor.BussinessObject.PHX
{
    class PhotoPHX
    {

        public string AES_PSID { get; set; }
        public string AES_STUDENT_PHOTO { get; set; }
    }

    class PHXResponse {

        public string code { get; set; }
        public PHXTokenInfo data { get; set; }
        public string message { get; set; }
    }
    class PHXTokenInfo {
        public string jwtToken { get; set; }
        public string refreshToken { get; set; }
        public string statusCode { get; set; }
    }


}
