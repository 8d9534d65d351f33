/*
 * Plain data holder for one bank account entry: holder name, account number, nbin, bank name, IFSC
 * code, and an active flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace IxriDor.ViewModel
{
    public class vantpvList
    {
        public string accountHolderName { get; set; }
        public string accountNumber { get; set; }
        public string nbin { get; set; }
        public string bankName { get; set; }
        public string ifscCode { get; set; }
        public bool active { get; set; }
    }
}
