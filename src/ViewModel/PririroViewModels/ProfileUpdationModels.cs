/*
 * Plain data holders for the profile-update flow and the payloads built from it, with no
 * behaviour; each property name matches its JSON key. Profile and Contact come in with the
 * request, while Record and SFProfile are outgoing shapes, and TimeTable and the create-product
 * pair serve separate calls. Every value is a string except the list in SFProfileRequest, so
 * dates, pin codes and percentages travel as text in whatever format the sender used.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// Parts of the profile-update request (ProfileUpdationRootObject) and the CRM payloads
    /// PririroBL builds from it. Names are the JSON keys.
    /// </summary>
    public class Profile
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Kept as a string, so no date parsing or validation happens here.
        /// </summary>
        public string Dob { get; set; }
        public string Gender { get; set; }
        public string FathersName { get; set; }
        public string FatherOccupation { get; set; }
        public string MothersName { get; set; }
        public string MothersOccupation { get; set; }
        public string Nationality { get; set; }
        public string Category { get; set; }
        public string BloodGroup { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Landmark { get; set; }
        public string Pincode { get; set; }
    }

    public class Contact
    {
        /// <summary>
        /// Three student ids side by side; this class neither checks nor requires any of them.
        /// </summary>
        public string USID { get; set; }
        public string SDID { get; set; }
        public string PSID { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>One class passed and the grade obtained in it.</summary>
    public class MarksGradeObtained
    {
        public string Class { get; set; }
        /// <summary>
        /// Held as text, not a number, so values such as 85.5 or 85% pass through unchanged.
        /// </summary>
        public string GradePercentage { get; set; }
    }

    /// <summary>Record of SFRootObject: the profile sent to the CRM for an account.</summary>
    public class Record
    {
        /// <summary>
        /// Record uses snake_case keys, unlike the PascalCase keys of Profile and SFProfile, so
        /// values have to be copied field by field between them.
        /// </summary>
        public string student_id { get; set; }
        public string opportunity_id { get; set; }
        public string first_name { get; set; }
        public string last_name { get; set; }
        public string father_name { get; set; }
        public string mother_name { get; set; }
        public string birth_date { get; set; }
        public string gender { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string city { get; set; }
        public string pincode { get; set; }
    }

    public class SFProfileRequest
    {
        /// <summary>
        /// Null when the key is absent from the JSON; a request carrying one profile gives a list
        /// of one.
        /// </summary>
        public List<SFProfile> Profile { get; set; }
    }

    /// <summary>
    /// Gathers the fields of Profile, Contact and MarksGradeObtained, plus AccountId, OpportunityId
    /// and RollNo. MothersOccupation and Landmark from Profile have no counterpart here, and Class
    /// appears as ClassStudying.
    /// </summary>
    public class SFProfile
    {
        public string AccountId { get; set; }
        public string OpportunityId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Dob { get; set; }
        public string Gender { get; set; }
        public string FathersName { get; set; }
        public string FatherOccupation { get; set; }
        public string MothersName { get; set; }
        public string Nationality { get; set; }
        public string Category { get; set; }
        public string BloodGroup { get; set; }
        public string USID { get; set; }
        public string SDID { get; set; }
        public string PSID { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string ClassStudying { get; set; }
        public string GradePercentage { get; set; }
        public string Address { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Pincode { get; set; }
        public string CountryCode { get; set; }
        public string RollNo { get; set; }
    }

    /// <summary>Request body of the time-table, attendance, upcoming-test and student-data lookups.</summary>
    public class TimeTable
    {
        public string PSID { get; set; }
        /// <summary>
        /// The property name is the key, so it is matched exactly as spelled, BuisnessUnit.
        /// </summary>
        public string BuisnessUnit { get; set; }
        public string CourseId { get; set; }
        /// <summary>
        /// Both dates are plain strings; this class enforces no format and no ordering between
        /// FromDate and ToDate.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string Term { get; set; }
        public string ApiName { get; set; }
    }

    /// <summary>Product sent to the DorveFen create-product API.</summary>
    public class CreateProductRequest
    {
        public string title { get; set; }
        public string productname { get; set; }
        public string groups { get; set; }
        public string category { get; set; }
        public string product_type { get; set; }
        public string subscription_plan { get; set; }
        /// <summary>
        /// Price, expiry, discount and cost are strings, so when this object is serialized they
        /// reach the create-product API as JSON strings, not numbers.
        /// </summary>
        public string subscription_price { get; set; }
        public string subscription_expiry { get; set; }
        public string subscription_type { get; set; }
        public string subscription_discount { get; set; }
        public string subscription_cost { get; set; }
        public string description { get; set; }
        public string displayname { get; set; }
    }

    /// <summary>Reply of the create-product API: model is the new product's SKU.</summary>
    public class CreateProductResponse
    {
        public string model { get; set; }
    }
}
