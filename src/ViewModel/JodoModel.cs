/*
 * Declares an empty class with no state and an empty constructor.
 */
namespace IxriDor.ViewModel
{
    public class JodoModel
    {
        public JodoModel()
        {
            
        }
    }
}
