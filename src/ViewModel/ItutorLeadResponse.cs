/*
 * Holds four string fields; UID is text here but long in ItutorLeadRequest.
 */
namespace IxriDor.ViewModel
{
    public class ItutorLeadResponse
    {
        public string UID;
        public string SDID;
        public string StatusCode;
        public string Message;
    }
}
