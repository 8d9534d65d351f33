/*
 * Declares an empty class with no members, fields or behaviour.
 */
namespace IxriDor.ViewModel
{
    public class DorveFenViewModel
    {
    }
}
