/*
 * Pairs a batch name and a subject name with three separate string batch ids, all plain settable
 * properties.
 */
using System.Web;

namespace IxriDor.ViewModel.LearnTronViewModels
{
    public class BatchNameAndIds
    {
        public string SameBatchId { get; set; }
        public string MitevikBatchID { get; set; }
        public string LearntronBatchId { get; set; }
        public string BatchName { get; set; }

        public string SubjectName { get; set; }
    }
}
