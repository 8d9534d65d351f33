/*
 * Builds a token string from an HMAC-SHA1 of a message keyed with the APPSECRET app setting, with
 * helpers that convert between hex, decimal and binary strings. It also creates an empty user
 * table and bulk-copies a filled one into IxriDor.Users. A caller fills the table from
 * GetUserDataTableClone and passes it to SaveUserToDataBase.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Configuration;
using System.Data;
using System.Web;

namespace IxriDor.BussinessObject.DorveFen.DorveFenApi
{
    public class AuthenticationToken
    {
        #region Variables
        /// <summary>
        /// UTF-8 turns both the secret key and the message into bytes before hashing.
        /// </summary>
        static readonly System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        static readonly string APPKEY = System.Web.Configuration.WebConfigurationManager.AppSettings["APPKEY"];
        static readonly string APPSECRET = System.Web.Configuration.WebConfigurationManager.AppSettings["APPSECRET"];
        static readonly string DOMAIN = System.Web.Configuration.WebConfigurationManager.AppSettings["DOMAIN"];
        #endregion
        /// <summary>
        /// Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF". An empty array
        /// gives "".
        /// </summary>
        public static string ByteToString(byte[] buff)
        {
            string sbinary = "";
            for (int i = 0; i < buff.Length; i++)
                sbinary += buff[i].ToString("X2"); // hex format
            return (sbinary);
        }
        /// <summary>
        /// The result is padded to at least bit digits but never cut short. For example, "A" with
        /// bit 8 gives 10, then "1010", then "00001010".
        /// </summary>
        public string hex2Bin(string strHex, int bit)
        {
            int val_1 = hex2Dec(strHex);
            return dec2Bin(val_1).PadLeft(bit, '0');
        }

        public string dec2Bin(int val, int bit)
        {
            return Convert.ToString(val, 2).PadLeft(bit, '0');
        }

        public string hex2Bin(string strHex)
        {
            int val_1 = hex2Dec(strHex);
            return dec2Bin(val_1);
        }


        /// <summary>
        /// For example, "1111" gives 15, then "F".
        /// </summary>
        public string bin2Hex(string strBin)
        {
            int val = bin2Dec(strBin);
            return dec2Hex(val);
        }

        private string dec2Hex(int val)
        {
            return val.ToString("X");
        }
        public static string AuthenticationToken_GET(string _TB_API_NAME, string message)
        {
            string returnValue = string.Empty;
            var KeyByte = encoding.GetBytes(APPSECRET);

            string Hashmessage = "";
            string hashextract = "";
            string encryptedString = "";
            using (var hmacsha1 = new System.Security.Cryptography.HMACSHA1(KeyByte))
            {
                var hashmessage = hmacsha1.ComputeHash(encoding.GetBytes(message));
                // The Hash property holds the same digest that ComputeHash returned. Its 20 bytes
                // become 40 lowercase hex digits.
                Hashmessage = ByteToString(hmacsha1.Hash).ToLower();

            }

            // Each hex digit is replaced by its decimal value, so 'a' to 'f' become "10" to "15"
            // and "a3" becomes "103". The token therefore has 40 to 80 digits.
            foreach (char item in Hashmessage)
            {
                encryptedString += hex2Dec(item.ToString());
            }
            returnValue = encryptedString;
            return returnValue;
        }


        /// <summary>
        /// Parses as a 16-bit signed value, so at most four hex digits fit, and "FFFF" gives -1.
        /// Longer input throws OverflowException.
        /// </summary>
        public static int hex2Dec(string strHex)
        {
            return Convert.ToInt16(strHex, 16);
        }


        private string dec2Bin(int val)
        {
            return Convert.ToString(val, 2);
        }

        /// <summary>
        /// Parses at most 16 binary digits. A 16-digit string with a leading 1 comes out negative.
        /// </summary>
        public int bin2Dec(string strBin)
        {
            return Convert.ToInt16(strBin, 2);
        }


    }
    public class SaveUser
    {
        /// <summary>
        /// The initializer adds thirteen columns by name only, so each column is a string column.
        /// </summary>
        public System.Data.DataTable GetUserDataTableClone()
        {
            var vDataTable = new System.Data.DataTable()
            {
                Columns = { "Name", "Email", "Password", "Phone", "Class", "Stream", "Groups", "UID", "LoginVia", "FirstName", "LastName", "StateCode", "CentreCode" }
            };
            return vDataTable;
        }

        public void SaveUserToDataBase(System.Data.DataTable dt)
        {
            // If the AESLFMSDB entry is missing, the lookup returns null and reading
            // ConnectionString throws.
            string datacon = ConfigurationManager.ConnectionStrings["AESLFMSDB"].ConnectionString;
            using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(datacon))
            {
                sqlConnection.Open();
                using (System.Data.SqlClient.SqlBulkCopy sqlBulkCopy = new System.Data.SqlClient.SqlBulkCopy(sqlConnection))
                {
                    //Set Destination Table Name
                    sqlBulkCopy.DestinationTableName = "IxriDor.Users";
                    // Once mappings are set, only these nine columns are copied. FirstName,
                    // LastName, StateCode and CentreCode stay in the table but are not sent.
                    sqlBulkCopy.ColumnMappings.Add("Name", "Name");
                    sqlBulkCopy.ColumnMappings.Add("Email", "Email");
                    sqlBulkCopy.ColumnMappings.Add("Password", "Password");
                    sqlBulkCopy.ColumnMappings.Add("Phone", "Phone");
                    sqlBulkCopy.ColumnMappings.Add("Class", "Class");
                    sqlBulkCopy.ColumnMappings.Add("Stream", "Stream");
                    sqlBulkCopy.ColumnMappings.Add("Groups", "Groups");
                    sqlBulkCopy.ColumnMappings.Add("UID", "UID");
                    sqlBulkCopy.ColumnMappings.Add("LoginVia", "LoginVia");
                    // All rows of dt go to the server in one bulk write.
                    sqlBulkCopy.WriteToServer(dt);
                }
            }
        }

    }

}
