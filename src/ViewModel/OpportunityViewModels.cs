/*
 * Plain data holders for opportunity records: one wrapper around a list of records, three classes
 * that each carry a separate group of string fields (stage and follow-up, payment, then course and
 * exam), and one wrapper around a list of remarks. None of them has logic, constructors or
 * validation, so every value starts as null and is stored exactly as set. Any parsing, formatting
 * or check on these values has to happen in the code that fills or reads them.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Holds a batch of records; the list starts as null, so a reader must check for null before
    /// iterating.
    /// </summary>
    public class OppObject
    {
        List<OpportunityOb> _records;
        /// <summary>
        /// The lowercase name is used as it stands; any name-based serializer reads or writes the
        /// key "records" from it.
        /// </summary>
        public List<OpportunityOb> records { get { return _records; } set { _records = value; } }
    }
    /// <summary>
    /// Carries only stage, disposition, follow-up, source, loss and campaign fields, so an instance
    /// never includes payment or course values.
    /// </summary>
    public class OpportunityObUpdate
    {
        private string _StageName;
        private string _AESL_Subdisposition__c;
        private string _AESL_Next_Follow_up_date__c;
        private string _AESL_PS_Modified_By__c;
        private string _AESL_PS_Modified_Date__c;
        private string _AESL_School_Name__c;
        private string _LeadSource;
        private string _Loss_Reason__c;
        private string _CampaignId;
        public string StageName { get { return _StageName; } set { _StageName = value; } }
        public string AESL_Subdisposition__c { get { return _AESL_Subdisposition__c; } set { _AESL_Subdisposition__c = value; } }
        /// <summary>
        /// Dates are kept as plain strings, so whatever format the caller supplies passes through
        /// unchanged.
        /// </summary>
        public string AESL_Next_Follow_up_date__c { get { return _AESL_Next_Follow_up_date__c; } set { _AESL_Next_Follow_up_date__c = value; } }
        public string AESL_PS_Modified_By__c { get { return _AESL_PS_Modified_By__c; } set { _AESL_PS_Modified_By__c = value; } }
        public string AESL_PS_Modified_Date__c { get { return _AESL_PS_Modified_Date__c; } set { _AESL_PS_Modified_Date__c = value; } }
        public string AESL_School_Name__c { get { return _AESL_School_Name__c; } set { _AESL_School_Name__c = value; } }
        public string LeadSource { get { return _LeadSource; } set { _LeadSource = value; } }
        public string Loss_Reason__c { get { return _Loss_Reason__c; } set { _Loss_Reason__c = value; } }
        public string CampaignId { get { return _CampaignId; } set { _CampaignId = value; } }
    }
    /// <summary>
    /// Groups the payment fields. Every value is a string, so amounts of time, counts and dates are
    /// not type-checked here.
    /// </summary>
    public class OpportunityObUpdatePayment
    {
        private string _AESL_Payment_Mode__c;
        private string _AESL_Instalment_Tenure__c;
        private string _AESL_Transaction_ID__c;
        private string _AESL_Payment_Date__c;
        private string _AESL_Payment_Type__c;
        private string _AESL_Installment_Number__c;
        private string _AESL_Payment_Vendor__c;
        private string _AESL_Transaction_Status__c;
        private string _AESL_Payment_URL__c;
        private string _AESL_Voucher_ID__c;
        public string AESL_Payment_Mode__c { get { return _AESL_Payment_Mode__c; } set { _AESL_Payment_Mode__c = value; } }
        public string AESL_Instalment_Tenure__c { get { return _AESL_Instalment_Tenure__c; } set { _AESL_Instalment_Tenure__c = value; } }
        public string AESL_Transaction_ID__c { get { return _AESL_Transaction_ID__c; } set { _AESL_Transaction_ID__c = value; } }
        public string AESL_Payment_Date__c { get { return _AESL_Payment_Date__c; } set { _AESL_Payment_Date__c = value; } }
        public string AESL_Payment_Type__c { get { return _AESL_Payment_Type__c; } set { _AESL_Payment_Type__c = value; } }
        /// <summary>
        /// The instalment number is a string, so "3" and "03" are two different values and no range
        /// is enforced.
        /// </summary>
        public string AESL_Installment_Number__c { get { return _AESL_Installment_Number__c; } set { _AESL_Installment_Number__c = value; } }
        public string AESL_Payment_Vendor__c { get { return _AESL_Payment_Vendor__c; } set { _AESL_Payment_Vendor__c = value; } }
        public string AESL_Transaction_Status__c { get { return _AESL_Transaction_Status__c; } set { _AESL_Transaction_Status__c = value; } }
        public string AESL_Payment_URL__c { get { return _AESL_Payment_URL__c; } set { _AESL_Payment_URL__c = value; } }
        public string AESL_Voucher_ID__c { get { return _AESL_Voucher_ID__c; } set { _AESL_Voucher_ID__c = value; } }
    }

    /// <summary>
    /// Groups course, branch, stream, class and exam fields into one payload separate from the
    /// stage and payment groups.
    /// </summary>
    public class OpportunityAntheUpdate
    {
        private string _AESL_Course_LK__c;
        private string _AESL_Branch_LK__c;
        private string _AESL_Stream__c;
        private string _AESL_Roll_No__c;
        private string _AESL_Lead_Type__c;
        private string _AESL_Level__c;
        private string _AESL_Class_LKP__c;
        private string _AESL_Course_Type_Interested_In__c;
        private string _AESPL_Exam_Location__c;
        private string _AESPL_Exam_Mode__c;
        public string AESL_Course_LK__c { get { return _AESL_Course_LK__c; } set { _AESL_Course_LK__c = value; } }
        public string AESL_Branch_LK__c { get { return _AESL_Branch_LK__c; } set { _AESL_Branch_LK__c = value; } }
        public string AESL_Stream__c { get { return _AESL_Stream__c; } set { _AESL_Stream__c = value; } }
        public string AESL_Roll_No__c { get { return _AESL_Roll_No__c; } set { _AESL_Roll_No__c = value; } }
        public string AESL_Lead_Type__c { get { return _AESL_Lead_Type__c; } set { _AESL_Lead_Type__c = value; } }
        public string AESL_Level__c { get { return _AESL_Level__c; } set { _AESL_Level__c = value; } }
        public string AESL_Class_LKP__c { get { return _AESL_Class_LKP__c; } set { _AESL_Class_LKP__c = value; } }
        public string AESL_Course_Type_Interested_In__c { get { return _AESL_Course_Type_Interested_In__c; } set { _AESL_Course_Type_Interested_In__c = value; } }

        /// <summary>
        /// These two properties use the prefix AESPL_ rather than AESL_; the exact spelling forms
        /// the key name, so it must be kept as is.
        /// </summary>
        public string AESPL_Exam_Location__c { get { return _AESPL_Exam_Location__c; } set { _AESPL_Exam_Location__c = value; } }
        public string AESPL_Exam_Mode__c { get { return _AESPL_Exam_Mode__c; } set { _AESPL_Exam_Mode__c = value; } }
    }
    /// <summary>
    /// Wraps a list of remarks under the single member records.
    /// </summary>
    public class RemeaksData
    {
        /// <summary>
        /// This is a public field, not a property as in OppObject, so a serializer that reads only
        /// properties would skip it.
        /// </summary>
        public List<RemarksSF> records;
    }
}
