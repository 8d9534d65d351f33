/*
 * Reports a batch's numeric id, its name and whether it was found.
 */
namespace IxriDor.ViewModel.LearnTronViewModels
{
    public class BatchUpdationResponseObject
    {
        public int batchId { get; set; }
        public string batchName { get; set; }
        public bool isFound { get; set; }

    }
}
