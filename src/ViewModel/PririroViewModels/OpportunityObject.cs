/*
 * Carries one opportunity record as a flat set of public members with no logic, constructors or
 * validation, so callers set and read every value directly. Dates, amounts, tenures and
 * installment numbers are all held as strings, so any formatting or parsing happens outside this
 * class. It combines opportunity, payment, audit and lead-detail values in one object, which makes
 * it broader than the narrower update classes beside it.
 */
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class OpportunityObject
    {

        public string AccountId { get; set; }
        public attributesObject attributes { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Held as text, so no date format is enforced here, and the value stays null until a
        /// caller sets it.
        /// </summary>
        public string CloseDate { get; set; }
        public string Amount { get; set; }
        public string AESL_Actual_Amount__c { get; set; }
        public string StageName { get; set; }
        public string AESL_Subdisposition__c { get; set; }
        public string AESL_Next_Follow_up_date__c { get; set; }
        public string AESL_Opportunity_Type__c { get; set; }

        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Instalment_Tenure__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        public string AESL_Payment_Date__c { get; set; }
        public string AESL_Payment_Type__c { get; set; }
        public string AESL_Installment_Number__c { get; set; }
        public string AESL_Transaction_Amount__c { get; set; }
        public string AESL_Payment_Vendor__c { get; set; }
        public string AESL_Voucher_Id__c { get; set; }
        public string AESL_Transaction_Status__c { get; set; }
        public string AESL_PS_Created_By__c { get; set; }
        public string AESL_PS_Modified_By__c { get; set; }
        public string AESL_PS_Created_Date__c { get; set; }
        public string AESL_PS_Modified_Date__c { get; set; }
        public string AESL_SDID__c { get; set; }
        public string AESL_Lead_Type__c { get; set; }
        public string AESL_Stream__c { get; set; }
        public string AESL_Course_LK__c { get; set; }
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        public string AESL_Class_LKP__c { get; set; }

        public string CampaignId { get; set; }
        public string LeadSource { get; set; }
        public string Loss_Reason__c { get; set; }

        public string AESL_Course_Type_Interested_In__c { get; set; }
        public string AESL_Lead_Priority__c { get; set; }
        public string AESL_Class_Studying_In__c { get; set; }

        /// <summary>
        /// This is the only non-string member. As a plain bool it reads false when never set, so an
        /// unset value cannot be told apart from an explicit false.
        /// </summary>
        public bool AESL_OTP_Verified__c { get; set; }

        public string AESL_Source__c { get; set; }
        public string AESL_WhatsApp_Opt_In__c;

    }
}
