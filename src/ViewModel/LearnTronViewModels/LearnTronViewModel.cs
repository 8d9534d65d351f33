/*
 * Plain data shapes for a course batch: its course details and a list of subjects go one way, and
 * batch names and ids come back. No type has a constructor or behaviour.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.LearnTronViewModels
{
    public class Subject
    {
        public string subjectName { get; set; }
        public string subjectImage { get; set; }
    }


    public class BatchCreationRootObject
    {
        public string courseName { get; set; }
        public string courseDescription { get; set; }
        public string courseImage { get; set; }
        public string batchName { get; set; }
        /// <summary>
        /// Stays null until assigned, because the class has no constructor to create it.
        /// </summary>
        public List<Subject> subjects { get; set; }
    }

    public class Batch
    {
        public int batchId { get; set; }
        public string batchName { get; set; }
    }

    public class LearnTronResponseRootObject
    {
        public string subjectName { get; set; }
        public string batchName { get; set; }
        public int batchId { get; set; }
    }
}
