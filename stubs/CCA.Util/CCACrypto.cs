// Stands in for the CCA.Util library's CCACrypto (not served): symmetric encryption of the payment-gateway request
// and response text with .NET's own cryptography (not the gateway's own algorithm): AES-256-CBC with PKCS7 padding,
// the key being SHA-256 of the working key's UTF-8 bytes; a random 16-byte IV is put before the cipher text, and
// the whole is written as lower-case hex (safe in a form field). Decrypt(Encrypt(x, k), k) == x.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CCA.Util
{
    public class CCACrypto
    {
        static Aes Make(string key)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create()) aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
            return aes;
        }

        public string Encrypt(string plainText, string workingKey)
        {
            using (var aes = Make(workingKey))
            using (var enc = aes.CreateEncryptor())
            {
                var data = Encoding.UTF8.GetBytes(plainText ?? "");
                var all = aes.IV.Concat(enc.TransformFinalBlock(data, 0, data.Length));
                return string.Concat(all.Select(b => b.ToString("x2")));
            }
        }

        public string Decrypt(string encryptedText, string workingKey)
        {
            var all = Enumerable.Range(0, encryptedText.Length / 2).Select(i => Convert.ToByte(encryptedText.Substring(2 * i, 2), 16)).ToArray();
            using (var aes = Make(workingKey))
            {
                aes.IV = all.Take(16).ToArray();
                using (var dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(all, 16, all.Length - 16));
            }
        }
    }
}
