/*
 * Eight public string fields, all prefixed LMS_SFDC_, for centre, class, course, priority, SKU,
 * stream and term, with no logic.
 */
namespace IxriDor.ViewModel
{
    public class LMS_SFDC
    {
        public string LMS_SFDC_CenterId;
        public string LMS_SFDC_Class;
        public string LMS_SFDC_CourseId;
        public string LMS_SFDC_Priority;
        public string LMS_SFDC_SKU_NID;
        public string LMS_SFDC_Stream;
        public string LMS_SFDC_StrmCrsId;
        public string LMS_SFDC_Tearm;
    }
}
