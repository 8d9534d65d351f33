/*
 * Encrypts and decrypts strings with TripleDES in ECB mode with PKCS7 padding, using a key taken
 * from the "SecurityKey" app setting. Encrypt yields Base64 text and Decrypt reverses it. Both
 * read the setting on every call and build the key the same way, so text only round-trips when
 * both use the same useHashing flag. Neither method throws: Encrypt returns "" and Decrypt returns
 * "Failed" on any exception.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace IxriDor.Util {
    public class Encrypter {
        /// <summary>
        ///     Encriptacion de contraseña con security key
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <param name="useHashing"></param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypt, bool useHashing) {
            try {
                byte[] twoWayEncryptionTSPlusKeyAsBytes;
                var toEncryptAsBytes = Encoding.UTF8.GetBytes(toEncrypt);
                var twoWayEncryptionTSPlusKey = new AppSettingsReader();
                // A missing "SecurityKey" setting makes GetValue throw, and the catch below then
                // returns "".
                var twoWayEncryptionValue = (string)twoWayEncryptionTSPlusKey.GetValue("SecurityKey", typeof (string));

                if (useHashing) {
                    var md5Crypto = new MD5CryptoServiceProvider();
                    // MD5 always yields 16 bytes, which TripleDES accepts as a two-part key, so
                    // any setting length works in this branch.
                    twoWayEncryptionTSPlusKeyAsBytes =
                        md5Crypto.ComputeHash(Encoding.UTF8.GetBytes(twoWayEncryptionValue));
                    md5Crypto.Clear();
                }
                else
                    twoWayEncryptionTSPlusKeyAsBytes = Encoding.UTF8.GetBytes(twoWayEncryptionValue);

                var tdesCrypto = new TripleDESCryptoServiceProvider();
                tdesCrypto.Key = twoWayEncryptionTSPlusKeyAsBytes;
                // ECB uses no IV, so the key alone is enough to decrypt, and the same input always
                // gives the same output.
                tdesCrypto.Mode = CipherMode.ECB;
                tdesCrypto.Padding = PaddingMode.PKCS7;

                var transform = tdesCrypto.CreateEncryptor();
                var resultAsBytes = transform.TransformFinalBlock(toEncryptAsBytes, 0, toEncryptAsBytes.Length);
                tdesCrypto.Clear();

                // PKCS7 pads to 8-byte blocks: a 5-byte input becomes 8 bytes (12 Base64
                // characters), and an 8-byte input gains a full pad block, giving 16 bytes (24
                // characters).
                return Convert.ToBase64String(resultAsBytes, 0, resultAsBytes.Length);
            }
            catch (Exception ex) {
                return "";
            }
        }

        /// <summary>
        ///     Decriptacion de contraseña con security key
        /// </summary>
        /// <param name="cipherString"></param>
        /// <param name="useHashing"></param>
        /// <returns></returns>
        public static string Decrypt(string cipherString, bool useHashing) {
            try {
                byte[] twoWayEncryptionTSPlusKeyAsBytes;
                // Text that is not valid Base64 throws here and yields "Failed" without the key
                // being read.
                var resultAsBytes = Convert.FromBase64String(cipherString);

                var twoWayEncryptionTSPlusKey = new AppSettingsReader();
                var twoWayEncryptionValue = (string)twoWayEncryptionTSPlusKey.GetValue("SecurityKey", typeof (string));

                if (useHashing) {
                    var md5Crypto = new MD5CryptoServiceProvider();
                    twoWayEncryptionTSPlusKeyAsBytes =
                        md5Crypto.ComputeHash(Encoding.UTF8.GetBytes(twoWayEncryptionValue));
                    md5Crypto.Clear();
                }
                else
                    twoWayEncryptionTSPlusKeyAsBytes = Encoding.UTF8.GetBytes(twoWayEncryptionValue);

                var tdesCrypto = new TripleDESCryptoServiceProvider();
                tdesCrypto.Key = twoWayEncryptionTSPlusKeyAsBytes;
                tdesCrypto.Mode = CipherMode.ECB;
                tdesCrypto.Padding = PaddingMode.PKCS7;

                var transform = tdesCrypto.CreateDecryptor();
                // Text made with another key usually breaks the PKCS7 padding check, which throws
                // and also ends in "Failed".
                var toEncryptAsBytes = transform.TransformFinalBlock(resultAsBytes, 0, resultAsBytes.Length);
                tdesCrypto.Clear();

                var returnValue = Encoding.UTF8.GetString(toEncryptAsBytes);
                return returnValue;
            }
            catch (Exception ex) {
                return "Failed";
            }
        }
    }
}
