/*
 * Carries five independent string properties with no validation or defaults, so each reads as null
 * until set.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class LearningPortalLogin
    {
        public string Email { get; set; }
        public string Vendor { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string WiziqBatchId { get; set; }
    }
}
