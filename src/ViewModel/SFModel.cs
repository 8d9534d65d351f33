/*
 * Plain data-carrying classes with no methods: UpdateOpp groups UpdateOpportunity entries under a
 * records list, OppObjectSF groups OpportunityObjectSF entries the same way, and LeadObjectSF
 * holds one flat lead record. The classes share no state and need no call order, since every value
 * is set and read through auto-properties. Property names keep their exact spelling, including
 * lowercase names and double-underscore suffixes, so anything that matches by name sees them as
 * written.
 */
using System;
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Holds one set of opportunity changes. Every property defaults to null until set, so a caller
    /// that fills only StageName leaves all the others null.
    /// </summary>
    public class UpdateOpportunity
    {
        public String AccountId { get; set; }
        public attributesObject attributes { get; set; }
        public string StageName { get; set; }
        public string EVTELIO_Subdisposition__c { get; set; }
        /// <summary>
        /// Dates in this class are held as strings. No format is checked or converted here, so the
        /// text passes through as the caller gives it.
        /// </summary>
        public string EVTELIO_Next_Follow_up_date__c { get; set; }
        public string EVTELIO_PS_Modified_By__c { get; set; }
        public string EVTELIO_PS_Modified_Date__c { get; set; }
        public string EVTELIO_School_Name__c { get; set; }
        public string EVTELIO_Class_LKP__c { get; set; }
        public string CampaignId { get; set; }
        public string LeadSource { get; set; }
        public string Loss_Reason__c { get; set; }
        
    }

    public class UpdateOpp
    {
        /// <summary>
        /// Starts as null rather than an empty list. Callers must assign a list before adding
        /// entries, or Add throws a NullReferenceException.
        /// </summary>
        public List<UpdateOpportunity> records { get; set; }
    }

    /// <summary>
    /// Holds one lead with contact, family, school, payment, campaign tracking and location fields.
    /// All of them are strings except the OTP flag at the end.
    /// </summary>
    public class LeadObjectSF
    {
        public string EVTELIO_LMS_USID__c { get; set; }
        /// <summary>
        /// The lowercase id sits beside PascalCase names such as FirstName, and its casing is kept
        /// exactly as written.
        /// </summary>
        public string id { get; set; }
        public String FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string EVTELIO_Date_Of_Birth__c { get; set; }
        public string EVTELIO_Country__c { get; set; }
        public string EVTELIO_Area_Code__c { get; set; }
        public string EVTELIO_Primary_Mobile_Number__c { get; set; }
        public string EVTELIO_Gender__c { get; set; }
        public string EVTELIO_Father_s_Name__c { get; set; }
        public string EVTELIO_Mother_s_Name__c { get; set; }
        public string EVTELIO_Father_s_Mobile_Number__c { get; set; }
        public string EVTELIO_Mother_s_Mobile_Number__c { get; set; }
        public string EVTELIO_Student_s_Mobile_Number__c { get; set; }
        public string EVTELIO_State__c { get; set; }
        public string EVTELIO_School_Name__c { get; set; }
        /// <summary>
        /// Numeric values such as this percentage and the transaction amount below are strings. A
        /// value like "85.5" is stored as text and is never parsed or range-checked here.
        /// </summary>
        public String EVTELIO_Last_Percentage__c { get; set; }
        public string EVTELIO_Grade__c { get; set; }
        public string EVTELIO_Father_Occupation__c { get; set; }
        public string EVTELIO_City__c { get; set; }
        public string EVTELIO_Address__c { get; set; }
        public String EVTELIO_LMS_Created_By__c { get; set; }
        public string EVTELIO_LMS_Created_Date__c { get; set; }
        public string EVTELIO_Inquiry_Date__c { get; set; }
        public string EVTELIO_Next_Follow_up_date__c { get; set; }
        public string EVTELIO_Class_Studying_In__c { get; set; }
        public string Status { get; set; }
        public string EVTELIO_Lead_Status_Sub_Disposition__c { get; set; }
        public string LeadSource { get; set; }
        public string EVTELIO_Source__c { get; set; }
        public string EVTELIO_Stream__c { get; set; }
        public string EVTELIO_UTM_Source__c { get; set; }
        public string EVTELIO_UTM_Medium__c { get; set; }
        public string EVTELIO_UTM_Campaign__c { get; set; }
        public string EVTELIO_SDID__c { get; set; }
        public string EVTELIO_LMS_Last_Modified_By__c { get; set; }
        public string EVTELIO_LMS_Last_Modified_Date__c { get; set; }
        public string EVTELIO_Manual_LMS_Lead__c { get; set; }
        public string EVTELIO_Payment_Mode__c { get; set; }
        public string EVTELIO_Payment_URL__c { get; set; }
        public string EVTELIO_Instalment_Tenure__c { get; set; }
        public string EVTELIO_Transaction_ID__c { get; set; }
        public string EVTELIO_Payment_Date__c { get; set; }
        public string EVTELIO_Payment_Type__c { get; set; }
        public string EVTELIO_Transaction_Amount__c { get; set; }
        public string EVTELIO_Payment_Vendor__c { get; set; }
        public string EVTELIO_Transaction_Status__c { get; set; }
        public string EVTELIO_Course_type_interested_in__c { get; set; }
        public string EVTELIO_Branch__c { get; set; }
        public string EVTELIO_Course__c { get; set; }
        public string EVTELIO_Level__c { get; set; }
        public string EVTELIO_Lead_Priority__c { get; set; }
        public string EVTELIO_GCLID__c { get; set; }
        public string EVTELIO_UTM_Other1__c { get; set; }
        public string EVTELIO_UTM_Other2__c { get; set; }
        public string EVTELIO_UTM_Other3__c { get; set; }
        public string EVTELIO_Lead_Type__c { get; set; }
        public string EVTELIO_Class_LKP__c { get; set; }
        public string EVTELIO_Voucher_Id__c { get; set; }
        public string EVTELIO_Password__c { get; set; }
        public string EVTELIO_Campaign_Id__c { get; set; }
        public string TORRERIO_Selling_Branch_LK__c { get; set; }
        public string TORRERIO_Batch_date__c { get; set; }
        public string TORRERIO_Batch_Time_To__c { get; set; }
        public string TORRERIO_Batch_Time_From__c { get; set; }
        public string TORRERIO_UID__c { get; set; }
        public string EVTELIO_TB_GPS_Location__c { get; set; }
        public string EVTELIO_TB_State__c { get; set; }
        public string EVTELIO_TB_City__c { get; set; }
        public string EVTELIO_TB_Pincode__c { get; set; }
        /// <summary>
        /// This is the only property that is not a string. As a bool it defaults to false, so a
        /// lead whose OTP state was never set reads the same as one marked unverified.
        /// </summary>
        public bool EVTELIO_OTP_Verified__c { get; set; }

    }

    public class OppObjectSF
    {
        /// <summary>
        /// Like UpdateOpp.records, this is null until assigned. An instance built with new
        /// OppObjectSF() has records equal to null, not an empty list.
        /// </summary>
        public List<OpportunityObjectSF> records { get; set; }
    }

}
