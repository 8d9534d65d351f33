/*
 * Builds and reads access tokens: a vendor name and code are joined with a comma and encrypted
 * through Encrypter, and reading a token decrypts it and splits the text back into an
 * AccessTokenViewModel. Both directions pass useHashing true, so a token can only be read with the
 * same SecurityKey setting.
 */
using System;
using System.Linq;
using System.Web;
using IxriDor.AutehnticationViewModel;

namespace IxriDor.Util
{
    public class Authentication
    {
        public string GetEncpt(string data)
        {
            string Result = string.Empty;
            Result = Encrypter.Encrypt(data.Trim(), true);
            return Result;
        }

        public string GetDEncpt(string data)
        {
            string Result = string.Empty;
            Result = Encrypter.Decrypt(data, true);
            return Result;
        }

        public string GetAccessToken(string VendorName, string VendorCode)
        {
            string Result = string.Empty;
            // The comma is the only separator that GetFromAccessToken splits on, so name "A,B"
            // with code "C" reads back as name "A" and code "B".
            Result = GetEncpt(VendorName.Trim() + "," + VendorCode.Trim());
            return Result;
        }


        /// <summary>
        /// Get VendorName and VendorCode from AccessToken
        /// </summary>
        /// <param name="AccessToken"></param>
        /// <returns></returns>
        public AccessTokenViewModel GetFromAccessToken(string AccessToken)
        {
            AccessTokenViewModel obj = new AccessTokenViewModel();
            try
            {
                // Encrypter.Decrypt returns "Failed" instead of throwing, so a malformed token
                // reads back as VendorName "Failed" with an empty VendorCode.
                string[] Data = GetDEncpt(AccessToken).ToString().Split(new[] { ',' });

                string VendorName = string.Empty;
                string VendorCode = string.Empty;

                if (Data.Length >= 0)
                {
                    try
                    {
                        VendorName = Data[0].ToString();
                    }
                    catch (Exception ex)
                    { }
                }

                if (Data.Length >= 1)
                {
                    try
                    {
                        // A token without a comma splits into one element, so Data[1] throws and
                        // the catch leaves VendorCode as the empty string.
                        VendorCode = Data[1].ToString();
                    }
                    catch (Exception ex)
                    { }
                }

                obj.VendorName = VendorName;
                obj.VendorCode = VendorCode;
            }
            catch (Exception ex)
            {
                obj = null;
            }

            return obj;

        }


    }
}
