/*
 * Holds one opportunity record as a flat set of read/write properties, each backed by its own
 * private field, with no logic in either accessor. Every member except attributes is a string,
 * including amounts, dates, counts and flag-like values, so nothing here parses, validates or
 * converts data, and whatever text a caller assigns comes back unchanged. No constructor or
 * initializer sets anything, so string properties start as null. No property reads or updates
 * another, so they can be filled in any order.
 */
using System;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Property names keep their source spelling, including the __c suffix, underscores and mixed
    /// casing such as attributes and Courseid. If instances are serialized or bound by property
    /// name, renaming any of them changes the key that member maps to.
    /// </summary>
    public class ERPOpportunityObject
    {
        /// <summary>
        /// Each backing field is private and touched only by its own property, so a check placed in
        /// a setter would cover every assignment made through that property.
        /// </summary>
        private string _AccountId;
        public string AccountId
        {
            get { return _AccountId; }
            set { _AccountId = value; }
        }
        /// <summary>
        /// The one member not typed as string, and the only property whose name starts in
        /// lowercase; it is stored and returned as assigned and holds its default until set.
        /// </summary>
        private attributesObject _attributes;

        public attributesObject attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }  // Account Name
        /// <summary>
        /// Dates are plain strings, so no format is enforced: "2024-01-05" and "05/01/2024" are
        /// both accepted, and two values for the same day can compare as different strings.
        /// </summary>
        private string _CloseDate;

        public string CloseDate
        {
            get { return _CloseDate; }
            set { _CloseDate = value; }
        } // Actual Close
        /// <summary>
        /// Kept as text, so precision, separators and currency form are whatever the source
        /// supplied; "1,500.50" stays exactly that string, and any arithmetic needs parsing by the
        /// caller.
        /// </summary>
        private string _Amount;

        public string Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }  // Proposed amount for the Opportunity
        private string _AESL_Actual_Amount__c;

        public string AESL_Actual_Amount__c
        {
            get { return _AESL_Actual_Amount__c; }
            set { _AESL_Actual_Amount__c = value; }
        }  // Actual amount recieved
        private string _StageName;

        public string StageName
        {
            get { return _StageName; }
            set { _StageName = value; }
        } // Account Status
        private string _AESL_Subdisposition__c;

        public string AESL_Subdisposition__c
        {
            get { return _AESL_Subdisposition__c; }
            set { _AESL_Subdisposition__c = value; }
        }  // Account Sub Status
        private string _AESL_Next_Follow_up_date__c;

        public string AESL_Next_Follow_up_date__c
        {
            get { return _AESL_Next_Follow_up_date__c; }
            set { _AESL_Next_Follow_up_date__c = value; }
        } // Next Follow-up Date
        private string _AESL_Opportunity_Type__c;

        public string AESL_Opportunity_Type__c
        {
            get { return _AESL_Opportunity_Type__c; }
            set { _AESL_Opportunity_Type__c = value; }
        } // Opportunity Type
        private string _AESL_Payment_Mode__c;

        public string AESL_Payment_Mode__c
        {
            get { return _AESL_Payment_Mode__c; }
            set { _AESL_Payment_Mode__c = value; }
        } // Oppty Payment Mode
        private string _AESL_Instalment_Tenure__c;

        public string AESL_Instalment_Tenure__c
        {
            get { return _AESL_Instalment_Tenure__c; }
            set { _AESL_Instalment_Tenure__c = value; }
        } // Tenure
        private string _AESL_Transaction_ID__c;

        public string AESL_Transaction_ID__c
        {
            get { return _AESL_Transaction_ID__c; }
            set { _AESL_Transaction_ID__c = value; }
        } // Transaction ID
        private string _AESL_Payment_Date__c;

        public string AESL_Payment_Date__c
        {
            get { return _AESL_Payment_Date__c; }
            set { _AESL_Payment_Date__c = value; }
        }  // Payment Date
        private string _AESL_Payment_Type__c;

        public string AESL_Payment_Type__c
        {
            get { return _AESL_Payment_Type__c; }
            set { _AESL_Payment_Type__c = value; }
        } // Instalment/Partial/Full Payment
        /// <summary>
        /// A count held as text: under string comparison "10" sorts before "9", so convert to a
        /// number before ordering instalments.
        /// </summary>
        private string _AESL_Installment_Number__c;

        public string AESL_Installment_Number__c
        {
            get { return _AESL_Installment_Number__c; }
            set { _AESL_Installment_Number__c = value; }
        }   // Instalment Number
        private string _AESL_Transaction_Amount__c;

        public string AESL_Transaction_Amount__c
        {
            get { return _AESL_Transaction_Amount__c; }
            set { _AESL_Transaction_Amount__c = value; }
        } // Transaction Amount
        private string _AESL_Payment_Vendor__c;

        public string AESL_Payment_Vendor__c
        {
            get { return _AESL_Payment_Vendor__c; }
            set { _AESL_Payment_Vendor__c = value; }
        }  // PaymentVendor
        private string _AESL_Transaction_Status__c;

        public string AESL_Transaction_Status__c
        {
            get { return _AESL_Transaction_Status__c; }
            set { _AESL_Transaction_Status__c = value; }
        }  // TransactionStatus
        /// <summary>
        /// These four created/modified values are never filled in by the class itself; they hold
        /// only what a caller assigns and stay null otherwise.
        /// </summary>
        private string _AESL_PS_Created_By__c;

        public string AESL_PS_Created_By__c
        {
            get { return _AESL_PS_Created_By__c; }
            set { _AESL_PS_Created_By__c = value; }
        }  // PS_CreatedBy
        private string _AESL_PS_Modified_By__c;

        public string AESL_PS_Modified_By__c
        {
            get { return _AESL_PS_Modified_By__c; }
            set { _AESL_PS_Modified_By__c = value; }
        }  // PS_ModifiedBy
        private string _AESL_PS_Created_Date__c;

        public string AESL_PS_Created_Date__c
        {
            get { return _AESL_PS_Created_Date__c; }
            set { _AESL_PS_Created_Date__c = value; }
        }  // PS_CreatedDate
        private string _AESL_PS_Modified_Date__c;

        public string AESL_PS_Modified_Date__c
        {
            get { return _AESL_PS_Modified_Date__c; }
            set { _AESL_PS_Modified_Date__c = value; }
        }  // PS_ModifiedDate
        /// <summary>
        /// Typed as string here, whereas RemarksResponse holds SDID as Int32, so moving a value
        /// between them needs an explicit conversion, and text that is not a whole number within
        /// Int32 range cannot be carried over.
        /// </summary>
        private string _AESL_SDID__c;

        public string AESL_SDID__c
        {
            get { return _AESL_SDID__c; }
            set { _AESL_SDID__c = value; }
        }  // SDID
        private string _AESL_Lead_Type__c;

        public string AESL_Lead_Type__c
        {
            get { return _AESL_Lead_Type__c; }
            set { _AESL_Lead_Type__c = value; }
        }  // LeadType
        private string _AESL_Stream__c;

        public string AESL_Stream__c
        {
            get { return _AESL_Stream__c; }
            set { _AESL_Stream__c = value; }
        }  // Stream
        private string _AESL_Course_LK__c;

        public string AESL_Course_LK__c
        {
            get { return _AESL_Course_LK__c; }
            set { _AESL_Course_LK__c = value; }
        }  // Course
        private string _AESL_Branch_LK__c;

        public string AESL_Branch_LK__c
        {
            get { return _AESL_Branch_LK__c; }
            set { _AESL_Branch_LK__c = value; }
        }  // Center
        private string _AESL_Level__c;

        public string AESL_Level__c
        {
            get { return _AESL_Level__c; }
            set { _AESL_Level__c = value; }
        }  // Level
        private string _AESL_School_Name__c;

        public string AESL_School_Name__c
        {
            get { return _AESL_School_Name__c; }
            set { _AESL_School_Name__c = value; }
        }  // SchoolName
        private string _AESL_Class_LKP__c;

        public string AESL_Class_LKP__c
        {
            get { return _AESL_Class_LKP__c; }
            set { _AESL_Class_LKP__c = value; }
        }  // Class
        private string _CampaignId;

        public string CampaignId
        {
            get { return _CampaignId; }
            set { _CampaignId = value; }
        }  // Campaign Combination
        private string _LeadSource;

        public string LeadSource
        {
            get { return _LeadSource; }
            set { _LeadSource = value; }
        }  // SourceDetails
        private string _Loss_Reason__c;

        public string Loss_Reason__c
        {
            get { return _Loss_Reason__c; }
            set { _Loss_Reason__c = value; }
        }  // Loss Reason
        private string _AESL_Course_Type_Interested_In__c;

        public string AESL_Course_Type_Interested_In__c
        {
            get { return _AESL_Course_Type_Interested_In__c; }
            set { _AESL_Course_Type_Interested_In__c = value; }
        }  // Course Type Interested In
        private string _Term;

        public string Term
        {
            get { return _Term; }
            set { _Term = value; }
        }  // Term
        private string _PSID;

        public string PSID
        {
            get { return _PSID; }
            set { _PSID = value; }
        }  // PSID
        /// <summary>
        /// Independent of AESL_Course_LK__c; the class keeps no link between them, so setting one
        /// leaves the other unchanged.
        /// </summary>
        private string _Courseid;

        public string Courseid
        {
            get { return _Courseid; }
            set { _Courseid = value; }
        }
        /// <summary>
        /// Separate from AESL_Application_ID__c below; neither setter touches the other.
        /// </summary>
        private string _Application;

        public string Application
        {
            get { return _Application; }
            set { _Application = value; }
        }
        private string _BusinessUnit;

        public string BusinessUnit
        {
            get { return _BusinessUnit; }
            set { _BusinessUnit = value; }
        } //AESL_Business_Unit
        private string _ApplicationPrgm;

        public string ApplicationPrgm
        {
            get { return _ApplicationPrgm; }
            set { _ApplicationPrgm = value; }
        }//Course/Program/Plan/Degree
        private string _ApplicationPlan;

        public string ApplicationPlan
        {
            get { return _ApplicationPlan; }
            set { _ApplicationPlan = value; }
        }//Mode

        /// <summary>
        /// Flag-like but typed as string, so any text is accepted; whether "true", "1" or something
        /// else counts as set is decided only by the code that reads it.
        /// </summary>
        private string _Is_Transfer_Case__c;

        public string Is_Transfer_Case__c
        {
            get { return _Is_Transfer_Case__c; }
            set { _Is_Transfer_Case__c = value; }
        }

        /// <summary>
        /// Also a flag held as free text, with no default other than null.
        /// </summary>
        private string _AESL_Generate_Application_Id__c;

        public string AESL_Generate_Application_Id__c
        {
            get { return _AESL_Generate_Application_Id__c; }
            set { _AESL_Generate_Application_Id__c = value; }
        }

        private string _AESL_Application_ID__c;

        public string AESL_Application_ID__c
        {
            get { return _AESL_Application_ID__c; }
            set { _AESL_Application_ID__c = value; }
        }

        /// <summary>
        /// Stored apart from ApplicationPlan; assigning one does not update the other.
        /// </summary>
        private string _AESL_ACAD_PLAN__c;

        public string AESL_ACAD_PLAN__c
        {
            get { return _AESL_ACAD_PLAN__c; }
            set { _AESL_ACAD_PLAN__c = value; }
        }

        /// <summary>
        /// Stored apart from ApplicationPrgm; assigning one does not update the other.
        /// </summary>
        private string _AESL_ACAD_PROG__c;

        public string AESL_ACAD_PROG__c
        {
            get { return _AESL_ACAD_PROG__c; }
            set { _AESL_ACAD_PROG__c = value; }
        }
    }
}
