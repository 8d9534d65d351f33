/*
 * Plain data holders, grouped in one outer class, for several shapes: activity create and update
 * payloads with lists of field entries, a flat results record, an advanced search request with its
 * paging, sorting and column settings, and the records a search returns. None of the classes has
 * behaviour beyond its constructor. Some constructors fill in defaults: a timestamp, an empty
 * note, a time zone, a page size and sort column, and a column list. List and object properties
 * are left null until callers assign them.
 */
using System;
using System.Collections.Generic;
using System.Web;


namespace IxriDor.ViewModel.LeadSquared
{
    /// <summary>
    /// The outer class has no members of its own and only groups the nested types, so code outside
    /// it refers to them as LSQViewModel.TypeName.
    /// </summary>
    public class LSQViewModel
    {
        
        public class LeadByPhoneResponseModel
        {
            public string ProspectID { get; set; }
        }

        public class LSQActivityModelMain
        {
            public LSQActivityModelMain()
            {
                // Stamps local machine time at construction in 24-hour form, so 2:05:09 pm ends in
                // "14:05:09" after the year-month-day part; callers wanting another moment must
                // overwrite it.
                ActivityDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Starts as an empty string rather than null, so an unset note still has a value.
                ActivityNote = "";
            }

            /// <summary>
            /// Typed as the abstract base so one list can mix plain attributes and parent-child
            /// entries; it stays null until assigned because the constructor does not create it.
            /// </summary>
            public List<LSQFieldsBase> Fields { get; set; }
            public string RelatedProspectId { get; set; }
            public int ActivityEvent { get; set; }
            public string ActivityNote { get; set; }
            public string ActivityDateTime { get; set; }
        }

        public class LSQUpdateActivityModelMain
        {
            public LSQUpdateActivityModelMain()
            {
                // Only the note gets a default here; unlike the create model, this one carries no
                // timestamp.
                ActivityNote = "";
            }

            public string ProspectActivityId { get; set; }
            public int ActivityEvent { get; set; }
            public string ActivityNote { get; set; }
            public List<LSQFieldsBase> Fields { get; set; }
        }

        /// <summary>
        /// Empty base with no members; its only role is to let both attribute kinds share one list
        /// type.
        /// </summary>
        public abstract class LSQFieldsBase
        {
        }

        public class LSQActivityAttributeModel: LSQFieldsBase
        {
            public string SchemaName { get; set; }
            public string Value { get; set; }
        }

        public class LSQActivityParentChildAttribute: LSQFieldsBase
        {
            public string SchemaName { get; set; }
            public string Value { get; set; }
            /// <summary>
            /// Child entries are plain attributes, which cannot hold children of their own, so
            /// nesting stops at one level.
            /// </summary>
            public List<LSQActivityAttributeModel>  Fields { get; set; }
        }

        /// <summary>
        /// Gets the timestamp and empty-note defaults through the base constructor and adds one
        /// more id.
        /// </summary>
        public class LSQOppActivityModelMain: LSQActivityModelMain
        {
            public string RelatedOpportunityId { get; set; }
        }

        public class LMSResultModel
        {
            /// <summary>
            /// Every value is a string, including those whose names suggest fees, dates or
            /// percentages, so any arithmetic or date handling needs parsing first.
            /// </summary>
            public string AESL_AdmFee__c { get; set; }
            public string AESL_CashAward_Classroom_Course_Type_E__c { get; set; }
            public string AESL_CashAward_Digital_Course_Type_F__c { get; set; }
            public string AESL_CenterCode__c { get; set; }
            public string AESL_CentreName__c { get; set; }
            public string AESL_Class__c { get; set; }
            public string AESL_ClassOpted__c { get; set; }
            public string AESL_Date_of_Exam__c { get; set; }
            public string AESL_DisplayRemarks__c { get; set; }
            public string AESL_DOB__c { get; set; }
            public string AESL_Eligible_Scholarship__c { get; set; }
            public string GFName__c { get; set; }
            public string AESL_Name__c { get; set; }
            public string AESL_Percentage__c { get; set; }
            public string AESL_PSID__c { get; set; }
            public string AESL_RegFee__c { get; set; }
            public string AESL_RollNo__c { get; set; }
            public string AESL_Stream_Class__c { get; set; }
            public string AESL_StreamRank__c { get; set; }
            public string AESL_Technology_Examination_Fee__c { get; set; }
            public string AESL_TestRecId__c { get; set; }
            public string AESL_TuitionFee__c { get; set; }
            public string Type__c { get; set; }
            public string MobileNumber { get; set; }
        }

        public class LMSResultModelWithOp
        {
            public LMSResultModel LMSResult { get; set; }
            public string Op { get; set; }
            public string ResultActivityId { get; set; }
        }

        public class PushResultAPIRequestModel
        {
            public string TestRecId { get; set; }
            public string RollNumber { get; set; }
        }

        public class OpportunityActivityResponseModel 
        { 
            public string Status { get; set; }
            public OpportunityActivityResponseMessage Message { get; set; }
            public string ExceptionType { get; set; }
            public string ExceptionMessage { get; set; }
        }

        public class OpportunityActivityResponseMessage 
        {
            public string Id { get; set; }
            public string RelatedId { get; set; }
        }

        public class AdvancedSearchRequest
        {
            public int ActivityEvent { get; set; }
            /// <summary>
            /// A string rather than an AdvancedSearchObject, so a condition tree built from those
            /// classes must be turned into text before it is assigned here.
            /// </summary>
            public string AdvancedSearch { get; set; }
            /// <summary>
            /// This class has no constructor, so Paging, Sorting and Columns stay null unless set;
            /// their own defaults only apply once instances are created and assigned.
            /// </summary>
            public AdvancedSearchPaging Paging { get; set; }
            public AdvancedSearchSorting Sorting { get; set; }
            public AdvancedSearchColumns Columns { get; set; }
        }

        public class AdvancedSearchObject
        {
            public AdvancedSearchObject()
            {
                // Time zone defaults to this label, while Conditions starts null and GrpConOp is
                // unset.
                QueryTimeZone = "India Standard Time";
            }
            public string GrpConOp { get; set; }
            public List<AdvancedSearchCondition> Conditions { get; set; }
            public string QueryTimeZone { get; set; }
        }

        public class AdvancedSearchCondition
        {
            public string Type { get; set; }
            public string ConOp { get; set; }
            public List<AdvancedSubRowSearchObject> RowCondition { get; set; }
        }

        public class AdvancedSubRowSearchObject
        {
            public string SubConOp { get; set; }
            public string LSO { get; set; }
            public string LSO_Type { get; set; }
            public string Operator { get; set; }
            public string RSO { get; set; }
        }

        public class AdvancedSubRowSearchObjectV2 : AdvancedSubRowSearchObject
        {
            /// <summary>
            /// A plain bool, so it reads false when never set.
            /// </summary>
            public bool RSO_IsMailMerged { get; set; }
            
        }

        public class AdvancedSearchPaging
        {
            public AdvancedSearchPaging()
            {
                // By default the request asks for page 1 with 10 records per page.
                PageIndex = 1;
                PageSize = 10;
            }
            public int PageIndex { get; set; }
            public int PageSize { get; set; }
        }

        public class AdvancedSearchSorting
        {
            public AdvancedSearchSorting()
            {
                ColumnName = "CreatedOn";
                Direction = 1;
            }
            public string ColumnName { get; set; }
            public int Direction { get; set; }
        }

        public class AdvancedSearchColumns
        {
            public AdvancedSearchColumns()
            {
                // Two comma-separated entries; the second joins two names with a tilde and is read
                // back through the tilde-encoded property of ERAdvancedSearchResultCollection.
                Include_CSV = "ProspectActivityId,mx_Custom_5~mx_CustomObject_24";
            }
            public string Include_CSV { get; set; }
        }

        public class ERAdvancedSearchResult
        {
            public int RecordCount { get; set; }
            public List<ERAdvancedSearchResultCollection> List { get; set; }
        }

        public class ERAdvancedSearchResultCollection
        {
            public string ProspectActivityId { get; set; }
            public string RelatedProspectId { get; set; }
            /// <summary>
            /// A string here, while the request and activity models hold ActivityEvent as int.
            /// </summary>
            public string ActivityEvent { get; set; }
            public string ActivityType { get; set; }
            public string CreatedOn { get; set; }
            public string ModifiedOn { get; set; }
            /// <summary>
            /// Mirrors the second default Include_CSV entry, with the tilde written as _x007E_
            /// because '~' is not allowed in a C# identifier.
            /// </summary>
            public string mx_Custom_5_x007E_mx_CustomObject_24 { get; set; }
        }
    }
}
