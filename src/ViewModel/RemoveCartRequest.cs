/*
 * Carries the identifiers for a cart-removal request as settable strings, and any that are left
 * unset stay null.
 */
namespace IxriDor.ViewModel
{
    public class RemoveCartRequest
    {
        public string CartId { get; set; }
        public string CartReferenceId { get; set; }
        public string EmailId { get; set; }
        public string uid { get; set; }
    }

}
