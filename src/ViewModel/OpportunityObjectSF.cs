/*
 * Holds one opportunity-style record as a flat set of public read-write properties with no logic,
 * validation or defaults. Every member is a string except the nested attributes object, so all
 * values are kept exactly as assigned, and any unset property stays null.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class OpportunityObjectSF
    {
        public string AccountId { get; set; }
        /// <summary>
        /// attributes starts null until assigned, and its lower-case name differs from the other
        /// properties, so code that matches members by name must use it as written.
        /// </summary>
        public attributesObjectSF attributes { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// CloseDate is a string, so no date format or range is enforced here and any text is kept
        /// unchanged.
        /// </summary>
        public string CloseDate { get; set; }
        /// <summary>
        /// Amount and AESL_Actual_Amount__c are separate strings, and nothing here converts them to
        /// numbers or relates one to the other.
        /// </summary>
        public string Amount { get; set; }
        public string AESL_Actual_Amount__c { get; set; }
        public string StageName { get; set; }
        public string AESL_Subdisposition__c { get; set; }
        public string AESL_Next_Follow_up_date__c { get; set; }
        public string AESL_Opportunity_Type__c { get; set; }
        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Instalment_Tenure__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        /// <summary>
        /// Payment and transaction dates and amounts are likewise unparsed text.
        /// </summary>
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
        public string AESL_Stream__c { get; set; }
        public string AESL_Course_LK__c { get; set; }
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        public string AESL_Class_LKP__c { get; set; }
        /// <summary>
        /// CampaignId, like AccountId, is a plain string with no check that it refers to an
        /// existing record.
        /// </summary>
        public string CampaignId { get; set; }
        public string LeadSource { get; set; }
        public string Loss_Reason__c { get; set; }
        public string AESL_Course_Type_Interested_In__c { get; set; }
        public string AESPL_Selling_Branch_LK__c { get; set; }
        public string AESPL_Batch_date__c { get; set; }
        public string AESPL_Batch_Time_To__c { get; set; }
        public string AESPL_Batch_Time_From__c { get; set; }
        public string AESPL_UID__c { get; set; }
        public string AESL_TB_GPS_Location__c { get; set; }
        public string AESL_TB_State__c { get; set; }
        public string AESL_TB_City__c { get; set; }
        public string AESL_TB_Pincode__c { get; set; }
        public string AESL_Lead_Priority__c { get; set; }

        /// <summary>
        /// AESL_Source__c is independent of LeadSource, and the class does not reconcile them.
        /// </summary>
        public string AESL_Source__c { get; set; }
    }
}
