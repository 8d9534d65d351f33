/*
 * Holds a smaller subset of the opportunity members as auto-properties with no logic: stage,
 * follow-up, modification audit, school, class, campaign and source values. Every member is a
 * string, so an unset value stays null rather than taking a default.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateOpportunity
    {
        public string AccountId { get; set; }
        public attributesObject attributes { get; set; }
        public string StageName { get; set; }
        public string AESL_Subdisposition__c { get; set; }
        public string AESL_Next_Follow_up_date__c { get; set; }

        public string AESL_PS_Modified_By__c { get; set; }
        public string AESL_PS_Modified_Date__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        public string AESL_Class_LKP__c { get; set; }

        public string CampaignId { get; set; }
        public string LeadSource { get; set; }
        public string Loss_Reason__c { get; set; }

        public string AESL_Source__c { get; set; }
        public string  AESL_WhatsApp_Opt_In__c { get; set; }

    }
}
