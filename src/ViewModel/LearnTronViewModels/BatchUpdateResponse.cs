/*
 * Carries the result of a batch update: four SKU strings, a response text and a list of mapped
 * batch id triples.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.LearnTronViewModels
{
    /// <summary>
    /// Holds the same three id strings as BatchNameAndIds, without the name fields.
    /// </summary>
    public class MappedBatchId
    {
        public string SameBatchId { get; set; }
        public string MitevikBatchID { get; set; }
        public string LearntronBatchId { get; set; }
    }

    public class BatchUpdateResponse
    {
        public string TbSKU { get; set; }
        public string WebSKU { get; set; }
        public string Response { get; set; }
        public string LearnTronSKU { get; set; }



        /// <summary>
        /// No initializer creates this list, so it stays null until assigned.
        /// </summary>
        public List<MappedBatchId> BatchIds { get; set; }

        public string mnSku { get; set; }
    }
}
