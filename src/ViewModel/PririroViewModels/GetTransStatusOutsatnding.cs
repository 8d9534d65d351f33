/*
 * Plain data holders for a lookup and its reply. The reply repeats both request keys, PSID and
 * WebSKu, and adds Result and Date.
 */
using System.Web;


namespace IxriDor.ViewModel.PririroViewModels
{
    public class GetOutstandingDateRequest
    {
        public string PSID { get; set; }
        public string WebSKu { get; set; }
    }

    public class GetOutstandingDateResponse
    {
        public string PSID { get; set; }
        public string WebSKu { get; set; }
        public string Result { get; set; }
        /// <summary>
        /// Date is a string, so parsing and format are left to whoever reads it.
        /// </summary>
        public string Date { get; set; }
    }
}
