/*
 * Plain data classes for a quote and its line items, with public get/set auto-properties and no
 * logic, so values are set and read only through property assignment. Every scalar field,
 * including dates, amounts, counts and flags, is a string, so any parsing, validation or
 * arithmetic is left to the code that reads these objects. The quote and line classes each carry a
 * list of small reference records next to their scalar fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using static IxriDor.ViewModel.ExternalResultModel;

namespace IxriDor.ViewModel
{
    public class QuoteObject
    {
        /// <summary>
        /// The element type is not declared here; the static import of ExternalResultModel brings
        /// its nested types into scope. Like every list property here, it stays null until
        /// assigned.
        /// </summary>
        public List<Attributes> attributes { get; set; }
        public string id { get; set; }
        public string OpportunityId { get; set; }
        public string OwnerId { get; set; }
        public string StageName { get; set; }
        public string AESL_Subdisposition__c { get; set; }
        /// <summary>
        /// These counts are strings, so they must be parsed before comparing: compared as text,
        /// "10" sorts before "9".
        /// </summary>
        public string Total_Installments { get; set; }
        public string Installments_completed { get; set; }
        public string Name { get; set; }
        public string AccountId { get; set; }
        public string ContactId { get; set; }
        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Instalment_Tenure__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        public string AESL_Payment_Date__c { get; set; }
        public string AESL_Payment_Type__c { get; set; }
        public string AESL_Installment_Number__c { get; set; }
        /// <summary>
        /// Amounts arrive as text, so whatever number format the source uses is kept unchanged
        /// until a caller parses it.
        /// </summary>
        public string AESL_Transaction_Amount__c { get; set; }
        public string AESL_Payment_Vendor__c { get; set; }
        public string AESL_Transaction_Status__C { get; set; }
        public string AESL_PS_Created_By__c { get; set; }
        public string AESL_PS_Modified_By__c { get; set; }
        public string AESL_PS_Created_Date__c { get; set; }
        public string AESL_PS_Modified_Date__c { get; set; }
        public string AESL_SDID__c { get; set; }
        public string AESL_PS_ID__c { get; set; }
        public string AESL_USID__c { get; set; }
        public string AESL_Payment_URL__c { get; set; }
        public string AESL_Course_LK__c { get; set; }
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_Stream__c { get; set; }
        public string AESL_Inquiry_Date__c { get; set; }
        public string AESL_Last_Percentage__c { get; set; }
        public string AESL_Pincode__c { get; set; }
        public string AESL_Primary_Mobile_Number__c { get; set; }
        public string AESL_Quote_Type__c { get; set; }
        public string AESL_FollowUpdate__c { get; set; }
        public string AESL_Opportunity_Type__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        public string AESL_Stage__c { get; set; }
    }

    /// <summary>
    /// Pairs a type tag with an identifier. QuoteLineObject keeps a list of these rather than the
    /// Attributes type that QuoteObject uses.
    /// </summary>
    public class QuoteLineRerence
    {
        public string Type { get; set; }
        public string RefrenceId { get; set; }
    }

    public class QuoteLineObject
    {
        /// <summary>
        /// Null until assigned, so check it before iterating.
        /// </summary>
        public List<QuoteLineRerence> Attributes { get; set; }
        public string id { get; set; }
        public string ServiceDate { get; set; }
        public string Discount { get; set; }
        public string Description { get; set; }
        public string LineNumber { get; set; }
        public string ListPrice { get; set; }
        public string Product2 { get; set; }
        public string ProductCode { get; set; }
        public string Quantity { get; set; }
        public string Quote { get; set; }
        public string UnitPrice { get; set; }
        /// <summary>
        /// Subtotal, TotalPrice and the price fields are stored as given. Nothing here derives one
        /// from another or checks that they agree.
        /// </summary>
        public string Subtotal { get; set; }
        public string TotalPrice { get; set; }
        public string AESL_Include_Admission_Fee_In_Discount__c { get; set; }
        public string AESL_Include_Exam_Fee_In_Discount__c { get; set; }
        public string AESLInclude_Registration_Fee_In_Discount__c { get; set; }
        public string AESL_Include_Technology_Fee_In_Discount__c { get; set; }
        public string AESL_Include_Tuition_Fee_In_Discount__c { get; set; }
        public string AESL_OpportunityId { get; set; }
        public string AESL_After_Discounted_Price__c { get; set; }
        public string AESL_Before_Discounted_Price__c { get; set; }
        public string AESL_Before_Discount_Tuition_Fees__c { get; set; }
        public string AESL_Scholarship_Discount__c { get; set; }
    }
    /// <summary>
    /// Holds the same two string properties as QuoteLineRerence. They have no access modifier,
    /// which in C# makes them private, so only code inside this class can read or set them.
    /// </summary>
    public class ScholarshipRerence
    {
        string Type { get; set; }
        string RefrenceId { get; set; }
    }
}
