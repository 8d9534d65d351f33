/*
 * Pairs a subject's id and name with a batch name and id; BatchCreationResponseObject lists these.
 */
namespace IxriDor.ViewModel.LearnTronViewModels
{
    public class SubjectResponse
    {
        public int subjectId { get; set; }
        public string subjectName { get; set; }
        public string batchName { get; set; }
        public int batchId { get; set; }
        
    }
}
