/*
 * Holds one mobile number as a string in a plain get/set property.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class Bulk_Mobile
    {
        string mobile_no;

        public string Mobile
        {
            get { return mobile_no; }
            set { mobile_no = value; }
        }
    }
}
