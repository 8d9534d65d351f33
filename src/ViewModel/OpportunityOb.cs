/*
 * Holds one opportunity record as a flat set of auto-properties with no logic of its own. Every
 * value except the nested attributes object is a string, including dates, amounts and tenure
 * counts, so nothing is parsed or range-checked here and callers must convert and validate.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class OpportunityOb
    {
        public string AccountId { get; set; }
        /// <summary>
        /// Unlike every other member this is an object, not text, so it stays null unless a caller
        /// assigns it.
        /// </summary>
        public attributesObject attributes { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// An empty or malformed date is stored as given; any parse error surfaces only where a
        /// caller converts it.
        /// </summary>
        public string CloseDate { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// Under name-based serialization each property maps to a key with the same spelling and
        /// casing, double-underscore suffix included, so renaming one changes the key it reads or
        /// writes.
        /// </summary>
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
        public string AESL_Transaction_Status__c { get; set; }
        public string AESL_PS_Created_By__c { get; set; }
        public string AESL_PS_Modified_By__c { get; set; }
        public string AESL_PS_Created_Date__c { get; set; }
        public string AESL_PS_Modified_Date__c { get; set; }
        public string AESL_SDID__c { get; set; }
        public string AESL_Lead_Type__c { get; set; }
        public string CampaignId { get; set; }
        public string AESL_Stream__c { get; set; }       
        public string AESL_Course_LK__c { get; set; }  
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        public string LeadSource { get; set; }
        public string Loss_Reason__c { get; set; }
        public string AESL_Payment_URL__c { get; set; }
        public string AESL_Voucher_ID__c { get; set; }
        public string AESL_Roll_No__c { get; set; }
        public string AESL_Class_LKP__c { get; set; }
        public string AESL_Course_Type_Interested_In__c { get; set; }
        public string AESPL_Exam_Location__c { get; set; }
        public string AESPL_Exam_Mode__c { get; set; }



    }
}
