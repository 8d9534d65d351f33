/*
 * Wraps a list of ERPOpportunityObject items in the records property; the list stays null until a
 * caller assigns one.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class ERPOppObject
    {
        private List<ERPOpportunityObject> recordList;
        public List<ERPOpportunityObject> records
        {
            get { return recordList; }
            set { recordList = value; }
        }
    }
}
