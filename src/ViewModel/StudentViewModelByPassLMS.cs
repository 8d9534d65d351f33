/*
 * Holds a flat set of settable values, mostly strings plus a few dates and integers, with no
 * logic, validation or defaults of its own. Whatever code fills an instance decides which members
 * are set and what they mean. Each member is a public auto-property, so a new instance has null
 * strings, zero integers and DateTime.MinValue dates until they are assigned.
 */
using System;
using System.Web;

namespace IxriDor.ViewModel
{
    public class StudentViewModelByPassLMS
    {
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// BirthDate is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null, and callers cannot tell "not supplied" apart from that date.
        /// </summary>
        public DateTime BirthDate { get; set; }
        public string ADDRESS1 { get; set; }
        public string ADDRESS2 { get; set; }
        public string ADDRESS3 { get; set; }
        public string ADDRESS4 { get; set; }
        public string PROP_COUNTRY { get; set; }
        public string PROP_EFF_STATUS { get; set; }
        public string ADDRESS_TYPE { get; set; }
        public string PRIMARY_NID { get; set; }
        public string NATIONAL_ID { get; set; }
        public string NATIONAL_ID_TYPE { get; set; }
        public string PROP_SEX { get; set; }
        public string MAR_STATUS { get; set; }
        /// <summary>
        /// PROP_EFFDT is a separate date from EFFDT below, and is likewise non-nullable, defaulting
        /// to DateTime.MinValue.
        /// </summary>
        public DateTime PROP_EFFDT { get; set; }
        public string EFF_STATUS { get; set; }
        public string Derived_Emp { get; set; }
        public string NameType { get; set; }
        public string COUNTRY_NM_FORMAT { get; set; }
        public string AES_FATHER_NAME { get; set; }
        public string AES_MOTHER_NAME { get; set; }
        /// <summary>
        /// LAST_PERCENTAGE is a string, so it takes any text as given, unlike the integer
        /// percentage members further down.
        /// </summary>
        public string LAST_PERCENTAGE { get; set; }
        public string CourseType { get; set; }
        public string Grade { get; set; }
        public string SchoolName { get; set; }
        public string CenterId { get; set; }
        public string UserName { get; set; }
        public DateTime EFFDT { get; set; }
        public string CITY { get; set; }
        public string PROP_STATE { get; set; }
        public string Postal { get; set; }
        public string AES_LMS_ID { get; set; }
        public string AES_STUD_TYPE { get; set; }
        public string ACAD_CAREER { get; set; }
        public string ACAD_GROUP { get; set; }
        public string CAMPUS { get; set; }
        public string SUBJECT { get; set; }
        public string AES_CLASS_CD { get; set; }
        public string PHONE_TYPE { get; set; }
        public string PHONE { get; set; }
        public string PREF_PHONE_FLAG { get; set; }
        public string PsEmpId { get; set; }
        public string USID { get; set; }
        public string CounselorName { get; set; }
        /// <summary>
        /// Stream and the two ID members below are ints, so an unassigned value reads as 0.
        /// </summary>
        public int Stream { get; set; }
        public int CourseHeadTypeID { get; set; }
        public int CourseTypeID { get; set; }
        public string Center { get; set; }
        public string InquiryType { get; set; }
        /// <summary>
        /// InquiryDate is the only nullable date here, so null can mark a missing value, unlike
        /// BirthDate, PROP_EFFDT and EFFDT.
        /// </summary>
        public DateTime? InquiryDate { get; set; }
        public string InquiryStatus { get; set; }
        /// <summary>
        /// Both percentage members are ints, so a value such as 12.5 cannot be held.
        /// </summary>
        public int ACSTScholarshipPercentage { get; set; }
        public int ConcPercentageOffered { get; set; }
        public string EmailID { get; set; }
        public string MKTPerson { get; set; }
        /// <summary>
        /// RegDone is an int, not a bool, and no range is enforced here.
        /// </summary>
        public int RegDone { get; set; }
        public string Remarks { get; set; }
        public string CreatedBy { get; set; }
        public string Rollno { get; set; }
        public string StudentMobile { get; set; }
        public string GOccupation { get; set; }
        public string AadharNo { get; set; }
        public string SDID { get; set; }
        public string Acad_Prgm { get; set; }
        public string Acad_Plan { get; set; }
        public string Term { get; set; }
        public string AES_SCHOLAR_CAT { get; set; }
    }
}
