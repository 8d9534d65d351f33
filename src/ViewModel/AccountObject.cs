/*
 * Plain data holders for a student account, an opportunity record with its payment, transaction
 * and campaign-tracking fields, and a response about opportunities. None of the types has
 * constructors or methods with logic, so nothing is validated, converted or defaulted here. Every
 * scalar property is a string, including dates, amounts, counts and yes/no flags, which leaves
 * parsing and formatting to the code that fills or reads them. List properties start out null
 * rather than empty.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Holds an account with student, parent, school, course and inquiry details; the lms_ fields
    /// record who created or modified the record and when, all as text.
    /// </summary>
    public class AccountObject
    {
        public string sfdc_acc_id { get; set; }
        public string name { get; set; }
        public string parent_id { get; set; }
        public string address { get; set; }
        public string area_code { get; set; }
        public string city { get; set; }
        public string class_studying_in { get; set; }
        public string country { get; set; }
        public string course_end_date { get; set; }
        public string course_registered_in { get; set; }
        public string course_start_date { get; set; }
        public string course_type_interested_in { get; set; }
        /// <summary>
        /// deactivate and is_community_portal are flags kept as text, so any comparison must match
        /// the exact string form the producer uses, such as a word or a digit.
        /// </summary>
        public string deactivate { get; set; }
        public string email { get; set; }
        public string enrollment_date { get; set; }
        public string father_mobile_number { get; set; }
        public string father_name { get; set; }
        public string father_occupation { get; set; }
        public string first_name { get; set; }
        public string gender { get; set; }
        public string grade { get; set; }
        public string inquiry_date { get; set; }
        public string inquiry_type { get; set; }
        public string is_community_portal { get; set; }
        public string last_name { get; set; }
        public string lead_source { get; set; }
        public string lms_created_by { get; set; }
        public string lms_created_date { get; set; }
        public string lms_modified_by { get; set; }
        public string lms_modified_date { get; set; }
        public string lms_usid { get; set; }
        public string manual_lms_lead { get; set; }
        public string mother_mobile_number { get; set; }
        public string mother_name { get; set; }
        public string next_follow_up_date { get; set; }
        public string parent_branch { get; set; }
        public string pincode { get; set; }
        public string primary_mobile_number { get; set; }
        public string program_interested_in { get; set; }
        public string ps_id { get; set; }
        public string school_name { get; set; }
        public string sdid { get; set; }
        public string state { get; set; }
        public string status { get; set; }
        public string stream_interested_in { get; set; }
        /// <summary>
        /// Birth, enrollment, inquiry and follow-up dates are unparsed strings; sorting or
        /// comparing them as strings is only correct if every producer uses the same sortable
        /// format.
        /// </summary>
        public string student_s_birth_date { get; set; }
        public string student_mobile_number { get; set; }
        public string student_name { get; set; }
    }




    /// <summary>
    /// Pairs a type name with a reference id; each opportunity carries a list of these through
    /// Attributes.
    /// </summary>
    public class OpportunityRerence
    {
        public string Type { get; set; }
        public string RefrenceId { get; set; }

    }
    public class OpportunityObject
    {
        /// <summary>
        /// Null until assigned, so code that loops over it must check for null first.
        /// </summary>
        public List<OpportunityRerence> Attributes { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string CloseDate { get; set; }
        /// <summary>
        /// Amount, actual amount, installment counts and transaction amount are text, so arithmetic
        /// such as installments left (Total_Installments "6" and Installments_completed "2" giving
        /// 4) needs parsing first, and a blank or non-numeric value will make that parse fail.
        /// </summary>
        public string Amount { get; set; }
        public string EVTELIO_Actual_Amount__c { get; set; }
        public string StageName { get; set; }
        public string EVTELIO_Subdisposition__c { get; set; }
        public string EVTELIO_Next_Follow_up_date__c { get; set; }
        public string EVTELIO_Opportunity_Type__c { get; set; }
        public string Total_Installments { get; set; }
        public string EVTELIO_Stream__c { get; set; }
        public string Installments_completed { get; set; }

        
        /// <summary>
        /// AccountId and ContactId hold ids of related records as text; nothing here checks that
        /// they refer to an existing record.
        /// </summary>
        public string AccountId { get; set; }
        public string ContactId { get; set; }

        public string EVTELIO_Course_LK__c { get; set; }
        public string EVTELIO_Branch_LK__c { get; set; }

        public string EVTELIO_Payment_Mode__c { get; set; }
        public string EVTELIO_Instalment_Tenure__c { get; set; }
        public string EVTELIO_Transaction_ID__c { get; set; }
        public string EVTELIO_Payment_Date__c { get; set; }
        public string EVTELIO_Payment_Type__c { get; set; }
        public string EVTELIO_Installment_Number__c { get; set; }
        public string EVTELIO_Transaction_Amount__c { get; set; }
        public string EVTELIO_Payment_Vendor__c { get; set; }
        public string EVTELIO_Transaction_Status__C { get; set; }
        public string EVTELIO_PS_Created_By__c { get; set; }
        public string EVTELIO_PS_Modified_By__c { get; set; }
        public string EVTELIO_PS_Created_Date__c { get; set; }
        public string EVTELIO_PS_Modified_Date__c { get; set; }
        public string EVTELIO_SDID__c { get; set; }
        public string EVTELIO_Roll_No__c { get; set; }
        public string EVTELIO_Pwd__c { get; set; }
        public string EVTELIO_Level__c { get; set; }
        public string EVTELIO_Payment_URL__c { get; set; }
        public string EVTELIO_School_Name__c { get; set; }
        public string Ownerid { get; set; }
        public string EVTELIO_UTM_Source__c { get; set; }
        public string EVTELIO_UTM_Medium__c { get; set; }
        public string EVTELIO_UTM_Campaign__c { get; set; }
        public string EVTELIO_GCLID__c { get; set; }
        public string EVTELIO_UTM_Other1__c { get; set; }
        public string EVTELIO_UTM_Other2__c { get; set; }
        public string EVTELIO_UTM_Other3__c { get; set; }
        public string EVTELIO_Lead_Type__c { get; set; }
        public string EVTELIO_Remark__c { get; set; }

    }


    /// <summary>
    /// Top-level answer holding an error flag and a list of result entries; Results is null until
    /// assigned.
    /// </summary>
    public class OpportunityResponseObject
    {
        /// <summary>
        /// hasErrors is a string rather than a bool, so callers must compare its text, for example
        /// against "true", instead of testing it as a condition.
        /// </summary>
        public string hasErrors { get; set; }
        public List<OpportunityResponseDataObject> Results { get; set; }
    }

    public class OpportunityResponseDataObject
    {
        /// <summary>
        /// The property is spelled ReferenceId here and RefrenceId in OpportunityRerence;
        /// name-based mapping treats those as two distinct keys.
        /// </summary>
        public string ReferenceId { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// The element type has no properties, so only whether this list is null, empty or
        /// non-empty carries information.
        /// </summary>
        public List<OpportunityResponseErroObject> Error { get; set; }
    }

    /// <summary>A per-record error of a composite answer; no caller reads its fields.</summary>
    public class OpportunityResponseErroObject { }
}
