/*
 * Carries a PSID paired with a UID as two settable strings.
 */
namespace IxriDor.ViewModel
{
    public class PSIDACTIVATE
    {
        public string PSID { get; set; }
        public string UID { get; set; }

    }
}
