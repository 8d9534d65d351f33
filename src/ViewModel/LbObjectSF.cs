using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Wraps LeadObjectSF items in a records list that stays null until assigned.
    /// </summary>
    public class LbObjectSF
    {
        public List<LeadObjectSF> records { get; set; }
    }
}
