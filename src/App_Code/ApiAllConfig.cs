/*
 * Exposes two SMS endpoint URLs read from web.config appSettings when the object is constructed;
 * SmsUrl returns the base-URL key, while SmsBaseUrl and SmsUrlForOneSMS both return the single-SMS
 * key.
 */
using System.Web.Configuration;

namespace IxriDor.App_Code
{
    public class ApiAllConfig
    {
        /// <summary>
        /// A missing key makes the indexer return null, so ToString throws and construction fails.
        /// </summary>
        private readonly string _SmsUrl = WebConfigurationManager.AppSettings["LorrinexSmsBaseUrl"].ToString();
        private readonly string _SmsBaseUrl = WebConfigurationManager.AppSettings["LorrinexSmsUrlForSingleSms"].ToString();

        public string SmsUrl
        {
            get
            {
                return _SmsUrl;
            }
        }

        public string SmsBaseUrl
        {
            get
            {
                return _SmsBaseUrl;
            }
        }

        public string SmsUrlForOneSMS
        {
            get
            {
                return _SmsBaseUrl;
            }
        }
    }
}
