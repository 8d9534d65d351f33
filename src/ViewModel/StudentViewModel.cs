/*
 * Holds one student's data as a flat, mutable set of public auto-properties. It covers names,
 * birth date, addresses, national ID, parents' names, academic placement, phone and inquiry
 * details. It has no constructor, methods or validation, so a caller can set or read any field in
 * any order. Every value keeps its type default until it is assigned: null for strings, 0 for ints
 * and DateTime.MinValue for the non-nullable dates.
 */
using System;
using System.Web;

namespace IxriDor.ViewModel
{
    public class StudentViewModel
    {
        public string Firstname
        {
            get;
            set;
        }
        public string Middlename
        {
            get;
            set;
        }
        public string Lastname
        {
            get;
            set;
        }
        /// <summary>
        /// Not nullable, so an unassigned birth date reads as DateTime.MinValue rather than null,
        /// and callers cannot tell it apart from a real value by a null check.
        /// </summary>
        public DateTime BirthDate
        {
            get;
            set;
        }
        public string ADDRESS1
        {
            get;
            set;
        }
        public string ADDRESS2
        {
            get; set;
        }
        public string PROP_COUNTRY
        {
            get; set;
        }
        public string PROP_EFF_STATUS
        {
            get; set;
        }
        public string ADDRESS_TYPE
        {
            get; set;
        }
        public string PRIMARY_NID
        {
            get; set;
        }
        public string NATIONAL_ID
        {
            get; set;
        }
        public string NATIONAL_ID_TYPE
        {
            get; set;
        }
        public string PROP_SEX
        {
            get; set;
        }
        public string MAR_STATUS
        {
            get; set;
        }
        /// <summary>
        /// This date is separate from EFFDT further down; setting one never changes the other.
        /// </summary>
        public DateTime PROP_EFFDT
        {
            get; set;
        }
        public string EFF_STATUS
        {
            get; set;
        }
        public string Derived_Emp
        {
            get; set;
        }
        public string NameType
        {
            get; set;
        }
        public string COUNTRY_NM_FORMAT
        {
            get; set;
        }
        public string AES_FATHER_NAME
        {
            get; set;
        }
        public string AES_MOTHER_NAME
        {
            get; set;
        }
        /// <summary>
        /// Stored as text, so nothing here parses or limits it; "85.5" stays a string, unlike the
        /// int percentages further down, which hold whole numbers only.
        /// </summary>
        public string LAST_PERCENTAGE
        {
            get; set;
        }
        public string CourseType
        {
            get; set;
        }
        public string Grade
        {
            get; set;
        }
        public string SchoolName
        {
            get; set;
        }
        /// <summary>
        /// This is separate from the Center string further down; nothing keeps the two in step.
        /// </summary>
        public string CenterId
        {
            get; set;
        }
        public string UserName
        {
            get; set;
        }
        public DateTime EFFDT
        {
            get; set;
        }
        public string  CITY
        {
            get; set;
        }
        public string PROP_STATE
        {
            get; set;
        }
        public string Postal
        {
            get; set;
        }
        public string AES_LMS_ID
        {
            get; set;
        }
        public string AES_STUD_TYPE
        {
            get; set;
        }
        public string ACAD_CAREER
        {
            get; set;
        }
        public string ACAD_GROUP
        {
            get; set;
        }
        public string CAMPUS
        {
            get; set;
        }
        public string SUBJECT
        {
            get; set;
        }
        public string AES_CLASS_CD
        {
            get; set;
        }
        public string PHONE_TYPE
        {
            get; set;
        }
        /// <summary>
        /// This is separate from StudentMobile further down; each must be set on its own.
        /// </summary>
        public string PHONE
        {
            get; set;
        }
        public string PREF_PHONE_FLAG
        {
            get; set;
        }
        public string PsEmpId
        {
            get; set;
        }
        public string USID
        {
            get; set;
        }
        public string CounselorName
        {
            get; set;
        }
        /// <summary>
        /// These int codes read 0 when unset, so 0 cannot be told apart from "not assigned".
        /// </summary>
        public int Stream
        {
            get; set;
        }
        public int CourseHeadTypeID
        {
            get; set;
        }
        /// <summary>
        /// This int is independent of the CourseType string above; nothing keeps the two
        /// consistent.
        /// </summary>
        public int CourseTypeID
        {
            get; set;
        }
        public string Center { get; set; }
        public string InquiryType { get; set; }
        /// <summary>
        /// This is the only nullable date here, so an unset inquiry date reads as null instead of
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? InquiryDate { get; set; }
        public string InquiryStatus { get; set; }
        /// <summary>
        /// There are no bounds on either percentage; values such as 150 or -5 are stored as given.
        /// </summary>
        public int ACSTScholarshipPercentage { get; set; }
        public int ConcPercentageOffered { get; set; }
        public string EmailID { get; set; }
        public string MKTPerson { get; set; }
        /// <summary>
        /// This is an int and starts at 0 until assigned.
        /// </summary>
        public int RegDone { get; set; } 
        public string Remarks { get; set; }
        public string CreatedBy { get; set; }
        public string Rollno { get; set; }
        public string StudentMobile { get; set; }
        public string GOccupation { get; set; }
        public string AadharNo { get; set; }
    }
}
