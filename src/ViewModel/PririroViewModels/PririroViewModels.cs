/*
 * Plain data-holder classes whose properties are all strings, apart from two lists of
 * course-mapping entries; nothing here reads, checks or converts the values.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// With no access modifier this class is internal to its assembly, unlike the other classes
    /// here.
    /// </summary>
    class SFDCProvisionalResponse
    {
        public string SFId { get; set; }
        public string PMRNo { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
    }
    public class CourseMapping
    {
        public string erp_course_id { get; set; }
        /// <summary>
        /// The @ prefix escapes the C# keyword so the property can be named class.
        /// </summary>
        public string @class { get; set; }
        public string term { get; set; }
        public string acadcarrer { get; set; }
        public string course_title { get; set; }
    }

    public class UserMigration
    {
        public string full_name { get; set; }
        public string email { get; set; }
        public string mobile { get; set; }
        public string psid { get; set; }
        public string password { get; set; }
        public string dorvefen_id { get; set; }
        public string learntron_id { get; set; }
        public string to_be_activated { get; set; }
        public string user_type { get; set; }
        public string father_name { get; set; }
        public string dob { get; set; }
        /// <summary>
        /// Null until assigned, since nothing creates the list, so callers must set it before
        /// adding entries.
        /// </summary>
        public List<CourseMapping> course_mapping { get; set; }
        public string source_type { get; set; }
    }

    public class OfflineCourseMapping
    {
        public string psid { get; set; }
        /// <summary>
        /// Uses the same CourseMapping element type as UserMigration, so both carry entries of the
        /// same shape.
        /// </summary>
        public List<CourseMapping> course_mapping { get; set; }
    }

    public class PushUserTBLT
    {
        public string PsidEmail { get; set; }
        public string SsoUsername { get; set; }
        public string TbResponse { get; set; }
        public string LtResponse { get; set; }
    }
}
