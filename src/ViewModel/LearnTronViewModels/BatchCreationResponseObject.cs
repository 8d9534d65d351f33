/*
 * Carries a course's numeric id and name plus a list of SubjectResponse entries, each pairing a
 * subject with a batch.
 */
using System.Collections.Generic;


namespace IxriDor.ViewModel.LearnTronViewModels
{

    public class BatchCreationResponseObject
    {
        public int courseId { get; set; }
        public string course_name { get; set; }
        public List<SubjectResponse> subjects { get; set; }
        
    }
}
