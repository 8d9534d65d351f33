
/*
 * Two plain data holders with only string properties, each backed by a private field and with no
 * logic or checks; the first carries a set of identifiers plus success and message values, the
 * second only a message and an error code.
 */
namespace IxriDor.ViewModel
{
    public class LaedResponseObject
    {
        string _us_id;
        /// <summary>
        /// success is stored as text, not a bool, so whatever string is assigned comes back
        /// unchanged and has to be read by comparing text.
        /// </summary>
        string _success;
        string _sfdc_quotelineitem_id;
        string _sfdc_quote_id;
        string _sfdc_opportunity_id;
        string _sfdc_lead_id;
        string _sfdc_account_id;
        string _message;
        public string us_id { get { return _us_id; } set { _us_id = value; } }
        public string success { get { return _success; } set { _success = value; } }
        public string sfdc_quotelineitem_id { get { return _sfdc_quotelineitem_id; } set { _sfdc_quotelineitem_id = value; } }
        public string sfdc_quote_id { get { return _sfdc_quote_id; } set { _sfdc_quote_id = value; } }
        public string sfdc_opportunity_id{ get { return _sfdc_opportunity_id; } set { _sfdc_opportunity_id = value; } }
        public string sfdc_lead_id  { get { return _sfdc_lead_id; } set { _sfdc_lead_id = value; } }
        public string sfdc_account_id{ get { return _sfdc_account_id; } set { _sfdc_account_id = value; } }
        public string message { get { return _message; } set { _message = value; } }
    }

    public class LaedResponseObjectFailed
    {
        /// <summary>
        /// Both properties return null until set, because the backing fields have no initial
        /// values.
        /// </summary>
        string _message;
        string _errorCode;

        public string message { get { return _message; } set { _message = value; } }
        public string errorCode { get { return _errorCode; } set { _errorCode = value; } }

    }
}
