/*
 * Declares an empty class with no members or behavior.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class SalesForce
    {
       
    }
}
