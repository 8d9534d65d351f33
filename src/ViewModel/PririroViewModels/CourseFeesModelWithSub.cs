/*
 * Plain property-only classes with no behavior or validation; each member is an auto-property with
 * a public getter and setter. Several classes hold nested lists of other models, and a few share a
 * Status plus Message shape but have no common base type. Because nothing is initialized, every
 * reference-typed property, lists included, stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Web;
namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// Flat course record whose scalar fields are all strings, with two nested lists whose element
    /// types are defined elsewhere.
    /// </summary>
    public class CourseFeesModelWithSub
    {
        #region DataProperties
        public string acad_career { get; set; }
        public string acad_group { get; set; }
        public string crse_attr_value { get; set; }
        public string Class { get; set; }
        public string year { get; set; }
        public string crse_id { get; set; }
        public string descr_1 { get; set; }
        public string campus { get; set; }
        public string CenterName { get; set; }
        public string CenterType { get; set; }
        public string business_unit { get; set; }
        public string crse_offer_nbr { get; set; } 
        public string Eff_status { get; set; }
        /// <summary>
        /// Both amounts are strings, so any sum or comparison needs parsing by the caller.
        /// </summary>
        public string Amount { get; set; }
        public string Amount_Total { get; set; }
        /// <summary>
        /// These dates and lastupddttm are strings, so no date format is enforced by this class.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string aes_course_tenure { get; set; }
        public string lastupddttm { get; set; }
        /// <summary>
        /// Nested lists are not created here, so code reading them must handle null.
        /// </summary>
        public List<CourseFeesChildModelNEW> priceBreakup { get; set; }
        public List<CourseFeesSecurityModelWithConcession> securityDetail { get; set; }
        
        #endregion
    }
    /// <summary>
    /// This class and the next have the same five fields but are separate types with no
    /// inheritance, so changing one does not change the other.
    /// </summary>
    public class CourseFeesWithConcessionModel
    {
        #region DataProperties
        public string AccessToken { get; set; }
        public string BUUnitId { get; set; }
        public string CrseID { get; set; }
        public string AcadCarrier { get; set; }
        public string Term { get; set; }
        #endregion
    }
    public class CourseFeesWithConcessionModelWithSub
    {
        #region DataProperties
        public string AccessToken { get; set; }
        public string BUUnitId { get; set; }
        public string CrseID { get; set; }
        public string AcadCarrier { get; set; }
        public string Term { get; set; }
        /// <summary>
        /// The only field the WithSub variant adds; it is null unless assigned.
        /// </summary>
        public List<ConcessionModel> Concession { get; set; }
        #endregion
    }
    public class ConcessionModel
    {
        #region DataProperties
        public string Category { get; set; }
        public string subSubCategory { get; set; }
        public string SubsubSubCategory { get; set; }
        public string Concession { get; set; }
        #endregion
    }
    /// <summary>
    /// Same shape as LMSStudentStatus plus USID, without a shared base class.
    /// </summary>
    public class LMSSaveStatus
    {
        #region DataProperties
        public bool Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// String is the same type as string; the capital form changes nothing.
        /// </summary>
        public String USID { get; set; }
        #endregion
    }
    public class LMSStudentStatus
    {
        #region DataProperties
        public bool Status { get; set; }
        public string Message { get; set; }
        #endregion
    }

    public class StAdmitCardForStage1VM
    {
        public string Name { get; set; }
        public string GuardianName { get; set; }
        public string RollNo { get; set; }
        public string Center { get; set; }
        public string Stream { get; set; }
    }
    /// <summary>
    /// FMSCourse and FMSCourseCat differ only in the element type of Data.
    /// </summary>
    public class FMSCourse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public List<string> Data { get; set; }
    }

    public class FMSCourseCat
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public List<CourseCatName> Data { get; set; }
    }
    public class ErpAcadCarrer
    {
        public string AcadId { get; set; }
        public string Decription { get; set; }
    }

    public class ErpTerm
    {
        public string StrmId { get; set; }
        public string Decription { get; set; }
    }
}
