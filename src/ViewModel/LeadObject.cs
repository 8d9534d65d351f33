/*
 * Holds one lead record as a flat set of public string properties with no logic. Values are stored
 * and returned exactly as assigned, and no property depends on another, so they may be set in any
 * order.
 */
namespace IxriDor.ViewModel
{
    public class LeadObject
    {
        /// <summary>
        /// The constructor sets nothing, so every property starts as null. Code that reads an
        /// instance must handle null for any field that was never assigned.
        /// </summary>
        public LeadObject() { }
        public string ID { get; set; }
        public string AESL_LMS_USID__c { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Dates are kept as plain text and never parsed, so their format is whatever the caller
        /// supplies. If compared as strings, the order is by character, so "10" sorts before "9".
        /// </summary>
        public string AESL_Date_Of_Birth__c { get; set; }
        public string AESL_Country__c { get; set; }
        public string AESL_Area_Code__c { get; set; }
        public string AESL_Primary_Mobile_Number__c { get; set; }
        public string AESL_Gender__c { get; set; }
        public string AESL_Father_s_Name__c { get; set; }
        public string AESL_Mother_s_Name__c { get; set; }
        public string AESL_Father_s_Mobile_Number__c { get; set; }
        public string AESL_Mother_s_Mobile_Number__c { get; set; }
        public string AESL_Student_s_Mobile_Number__c { get; set; }
        public string AESL_State__c { get; set; }
        public string AESL_School_Name__c { get; set; }
        /// <summary>
        /// No range or numeric check is made, so a value such as "105" or "n/a" is stored as given.
        /// </summary>
        public string AESL_Last_Percentage__c { get; set; }
        public string AESL_Grade__c { get; set; }
        public string AESL_Father_Occupation__c { get; set; }
        public string AESL_City__c { get; set; }
        public string AESL_Address__c { get; set; }
        public string AESL_LMS_Created_By__c { get; set; }
        /// <summary>
        /// Like the other date and time fields, this holds text only, so two values written in
        /// different formats cannot be compared directly.
        /// </summary>
        public string AESL_LMS_Created_Date__c { get; set; }
        public string AESL_Inquiry_Date__c { get; set; }
        public string AESL_Next_Follow_up_date__c { get; set; }
        public string AESL_Class_Studying_In__c { get; set; }
        public string Status { get; set; }
        public string AESL_Lead_Status_Sub_Disposition__c { get; set; }
        public string LeadSource { get; set; }
        public string AESL_Source__c { get; set; }
        public string AESL_Stream__c { get; set; }
        public string AESL_UTM_Source__c { get; set; }
        public string AESL_UTM_Medium__c { get; set; }
        public string AESL_UTM_Campaign__c { get; set; }
        public string AESL_SDID__c { get; set; }
        public string AESL_LMS_Last_Modified_By__c { get; set; }
        public string AESL_LMS_Last_Modified_Date__c { get; set; }
        public string AESL_Manual_LMS_Lead__c { get; set; }
        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Payment_URL__c { get; set; }
        public string AESL_Instalment_Tenure__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        public string AESL_Payment_Date__c { get; set; }
        public string AESL_Payment_Type__c { get; set; }
        /// <summary>
        /// The amount is held as text, so a caller that needs a number must parse it and handle
        /// input that is empty or not numeric.
        /// </summary>
        public string AESL_Transaction_Amount__c { get; set; }
        public string AESL_Payment_Vendor__c { get; set; }
        public string AESL_Transaction_Status__c { get; set; }
        public string AESL_Course_type_interested_in__c { get; set; }
        public string AESL_Branch_LK__c { get; set; }
        public string AESL_Course_LK__c { get; set; }
        public string AESL_Level__c { get; set; }
        public string AESL_Lead_Priority__c { get; set; }
        public string Company { get; set; }
        public string AESL_PS_Created_By__c { get; set; }
        public string AESL_PS_Modified_By__c { get; set; }
        public string AESL_Created_Date__c { get; set; }
        public string AESL_PS_Modified_Date__c { get; set; }
        public string AESL_PS_ID__c { get; set; }
        public string AESL_GCLID__c { get; set; }
        public string AESL_UTM_Other1__c { get; set; }
        public string AESL_UTM_Other2__c { get; set; }
        public string AESL_UTM_Other3__c { get; set; }
        public string AESL_Lead_Type__c { get; set; }
        /// <summary>
        /// Free-text fields such as this one have no length limit or trimming here, so stored
        /// values keep any surrounding whitespace.
        /// </summary>
        public string AESL_Remark__c { get; set; }
    }
}
