// Stands in for the PaytmChecksum library's Paytm.Checksum (not served): the signature the code sends with a
// payment-gateway request body is computed here with .NET's own cryptography, as HMAC-SHA256 of the body's UTF-8
// bytes keyed with the merchant key's UTF-8 bytes, in base64. (Not the gateway's own algorithm.)
using System;
using System.Security.Cryptography;
using System.Text;

namespace Paytm
{
    public static class Checksum
    {
        public static string generateSignature(string body, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? "")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(body ?? "")));
        }
    }
}
