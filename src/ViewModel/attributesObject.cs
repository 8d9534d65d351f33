/*
 * Holds a type and referenceId pair as two plain string properties. Each stores and returns
 * whatever is assigned, null included, and nothing links the two values.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class attributesObject
    {
        string _type; string _referenceId;

        public string type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }

        }
        public string referenceId
        {
            get
            {
                return _referenceId;
            }
            set
            {
                _referenceId = value;
            }
        }
    }
}
