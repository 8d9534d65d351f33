/*
 * Declares plain data-holder classes in which every property is a string read and written straight
 * through to a private backing field, with no validation, conversion or logic. Nothing here calls
 * other code, so values go in only through setters and come out only through getters. Any rule
 * about format, required fields or allowed values must be enforced by the code that fills or reads
 * these objects. Every field starts as null, and null or empty strings are stored as given.
 */
using System.Xml.Serialization;

namespace IxriDor.ViewModel
{
   /// <summary>
   /// Groups eight string values; ERPResponse is an ordinary string here, so whatever text is
   /// stored is kept as-is and never parsed.
   /// </summary>
   public class AdmissionResponseANTHE
    {
        string _USID; 
        public string USID  { get { return _USID; }  set { _USID = value; } }

        string _SDID; 
        public string SDID  { get { return _SDID; }  set { _SDID = value; } }

        string _ProductNID; 
        public string ProductNID { get { return _ProductNID; } set { _ProductNID = value; } }

        string _PSID; 
        public string PSID { get { return _PSID; } set { _PSID = value; } }

        string _product_sku;
        public string product_sku { get { return _product_sku; } set { _product_sku = value; } }

        string _Email;
        public string Email { get { return _Email; } set { _Email = value; } }

        string _ApplicationNo;
        public string ApplicationNo { get { return _ApplicationNo; } set { _ApplicationNo = value; } }

        string _ERPResponse; 
        public string ERPResponse { get { return _ERPResponse; } set { _ERPResponse = value; } }
    }

    /// <summary>
    /// DOB is a string rather than a date type, so no format is checked: an ISO date and free text
    /// would both be stored unchanged.
    /// </summary>
    public class stdDetails
    {
        string _FName;
        public string FName { get { return _FName; } set { _FName = value; } }

        string _LName;
        public string LName { get { return _LName; } set { _LName = value; } }

        string _Mobile;
        public string Mobile { get { return _Mobile; } set { _Mobile = value; } }
        
        string _DOB;
        public string DOB { get { return _DOB; } set { _DOB = value; } }
        
        string _FatherName;
        public string FatherName { get { return _FatherName; } set { _FatherName = value; } }
        
        string _Term;
        public string Term { get { return _Term; } set { _Term = value; } }
        
        string _BUnit;
        public string BUnit { get { return _BUnit; } set { _BUnit = value; } }

        string _CourseId;
        public string CourseId { get { return _CourseId; } set { _CourseId = value; } }

        string _PSID;
        public string PSID { get { return _PSID; } set { _PSID = value; } }
    }


    /// <summary>
    /// Campus, ExamDate, EXAM_TIME_CODE and RollNo each have a Pre_-prefixed twin, and the two sets
    /// are independent fields, so nothing here checks that they differ or that both are filled.
    /// </summary>
    public class ExamUpdaterequest
    {

        string _PSID; 
        public string PSID { get { return _PSID; } set { _PSID = value; } }

        string _RollNo; 
        public string RollNo { get { return _RollNo; } set { _RollNo = value; } }

        string _Term; 
        public string Term { get { return _Term; } set { _Term = value; } }

        string _Stream; 
        public string Stream { get { return _Stream; } set { _Stream = value; } }

        string _CourseId; 
        public string CourseId { get { return _CourseId; } set { _CourseId = value; } }

        string _ClassCourse; 
        public string ClassCourse { get { return _ClassCourse; } set { _ClassCourse = value; } }

        string _Campus; 
        public string Campus { get { return _Campus; } set { _Campus = value; } }

        string _ExamDate;
        public string ExamDate { get { return _ExamDate; } set { _ExamDate = value; } }

        string _EXAM_TIME_CODE; 
        public string EXAM_TIME_CODE { get { return _EXAM_TIME_CODE; } set { _EXAM_TIME_CODE = value; } }
       
        string _Pre_Campus; 
        public string Pre_Campus { get { return _Pre_Campus; } set { _Pre_Campus = value; } }

        string _Pre_ExamDate; 
        public string Pre_ExamDate { get { return _Pre_ExamDate; } set { _Pre_ExamDate = value; } }

        string _Pre_EXAM_TIME_CODE; 
        public string Pre_EXAM_TIME_CODE { get { return _Pre_EXAM_TIME_CODE; } set { _Pre_EXAM_TIME_CODE = value; } }

        /// <summary>
        /// The access token travels inside the request object, as it also does in
        /// ConcessionCategoryModel and GetUserDefaultCenter, so any serializer that writes public
        /// properties will write the token too.
        /// </summary>
        string _AccessToken;
        public string AccessToken { get { return _AccessToken; } set { _AccessToken = value; } }

        string _OpportunityId;
        public string OpportunityId { get { return _OpportunityId; } set { _OpportunityId = value; } }

        string _Pre_RollNo;
        public string Pre_RollNo { get { return _Pre_RollNo; } set { _Pre_RollNo = value; } }

        
    }
    /// <summary>
    /// Status is plain text with no defined set of values, so callers must compare strings to read
    /// the outcome.
    /// </summary>
    public class ExamUpdateResponse
    {
        string _PSID; 
        public string PSID { get { return _PSID; } set { _PSID = value; } }

        string _RollNo; 
        public string RollNo { get { return _RollNo; } set { _RollNo = value; } }

        string _Status; 
        public string Status { get { return _Status; } set { _Status = value; } }

    }
    /// <summary>
    /// Category and Category_cd are separate strings, so keeping them consistent is up to whoever
    /// sets them.
    /// </summary>
    public class ConcessionCategoryModel
    {

        string _AccessToken; 
        public string AccessToken { get { return _AccessToken; } set { _AccessToken = value; } }

        string _PSID; 
        public string PSID { get { return _PSID; } set { _PSID = value; } }

        string _BU; public string BU { get { return _BU; } set { _BU = value; } }

        string _AcadCareer; 
        public string AcadCareer { get { return _AcadCareer; } set { _AcadCareer = value; } }

        string _AcadGroup; 
        public string AcadGroup { get { return _AcadGroup; } set { _AcadGroup = value; } }

        string _Term; 
        public string Term { get { return _Term; } set { _Term = value; } }

        string _Category; 
        public string Category { get { return _Category; } set { _Category = value; } }

        string _Category_cd;
        public string Category_cd { get { return _Category_cd; } set { _Category_cd = value; } }


    }
    /// <summary>
    /// UserId is neither typed nor checked, so an empty or null value is stored as readily as a
    /// real one.
    /// </summary>
    public class GetUserDefaultCenter
    {
        string _AccessToken;
        public string AccessToken { get { return _AccessToken; } set { _AccessToken = value; } }

        string _UserId;
        public string UserId { get { return _UserId; } set { _UserId = value; } }

    }
    /// <summary>
    /// Result, Status and Error are independent, so all three may be set or all left null, and
    /// readers must check each one.
    /// </summary>
    public class GetDocStatusResponse
    {
        string _Result;
        public string Result { get { return _Result; } set { _Result = value; } }
        string _Status;
        public string Status { get { return _Status; } set { _Status = value; } }
        string _Error;
        public string Error { get { return _Error; } set { _Error = value; } }


    }
}
