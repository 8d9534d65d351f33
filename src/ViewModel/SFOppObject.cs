/*
 * Wraps a list of SFOpportunityObject items in the records property; the list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class SFOppObject
    {
        private List<SFOpportunityObject> recordList;
        public List<SFOpportunityObject> records
        {
            get { return recordList; }
            set { recordList = value; }
        }
    }
}
