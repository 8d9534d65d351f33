/*
 * Carries a record id and a batch id as two plain strings.
 */
namespace IxriDor.ViewModel
{
    public class GeneratePSIDRequestModel
    {
        public string RecordId { get; set; }
        public string BatchId { get; set; }
    }
}
