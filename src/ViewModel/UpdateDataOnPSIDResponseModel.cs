/*
 * Holds a response and remarks pair as two settable strings, each null until assigned.
 */
namespace IxriDor.ViewModel
{
    public class UpdateDataOnPSIDResponseModel
    {
        public string response { get; set; }
        public string remarks { get; set; }
    }
}
