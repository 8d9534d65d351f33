/*
 * Groups an opportunity's course, branch, stream, roll number, level, class, and exam location and
 * mode values as plain string auto-properties with no logic. It carries the same AccountId and
 * attributes members as the other opportunity classes in this namespace.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateOpportunityAnthe
    {
        public string AccountId { get; set; }
        public attributesObject attributes { get; set; }
        public string AESL_Course_LK__c { get; set; }
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Stream__c { get; set; }
        public string AESL_Roll_No__c { get; set; }
        public string AESL_Lead_Type__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_Class_LKP__c { get; set; }
        public string AESL_Course_Type_Interested_In__c { get; set; }
        public string AESPL_Exam_Location__c { get; set; }
        public string AESPL_Exam_Mode__c { get; set; }
        public string AESL_Class_Studying_In__c { get; set; }


    }
}
