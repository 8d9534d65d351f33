/*
 * Holds one record of account, inquiry, course, batch and recruitment details as a flat set of
 * read-write properties, each backed by its own private field with no logic in the getter or
 * setter. Nearly every value is a string, including ones whose names suggest dates, percentages or
 * identifiers, so no parsing, format check or range check happens here, and whatever text is
 * assigned is returned unchanged. The only members that are not strings are two boolean flags and
 * a list of LMSOpprtunity items. No constructor sets anything, so the strings and the list start
 * as null and the flags start as false until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Has only the implicit parameterless constructor, so callers fill it through setters or an
    /// object initializer. No property reads or writes another, so they can be set in any order and
    /// each keeps exactly the last value assigned.
    /// </summary>
    public class LMSAccountObject
    {
        /// <summary>
        /// Declared with the System.String type name rather than the string keyword; both name the
        /// same type, so this field behaves exactly like the other string fields.
        /// </summary>
        private String _SFDC_Account_Id;
        /// <summary>
        /// Separate from SFAccountId further down, with its own backing field; setting one leaves
        /// the other unchanged, and nothing here keeps the two equal.
        /// </summary>
        public String SFDC_Account_Id
        {
            get { return _SFDC_Account_Id; }
            set { _SFDC_Account_Id = value; }
        }

        /// <summary>
        /// FirstName and LastName are stored as given, with no trimming or case change, and no
        /// combined name is built from them.
        /// </summary>
        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }
        private string _DOB;
        /// <summary>
        /// Kept as raw text with no date format enforced, so any string, or null, is stored and
        /// returned as is; readers that need a date must parse it and handle failure themselves.
        /// </summary>
        public string DOB
        {
            get { return _DOB; }
            set { _DOB = value; }
        }
        private string _Gender;
        public string Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }
        private string _GFName;
        public string GFName
        {
            get { return _GFName; }
            set { _GFName = value; }
        }
        private string _GOccupation;
        public string GOccupation
        {
            get { return _GOccupation; }
            set { _GOccupation = value; }
        }
        private string _MotherName;
        public string MotherName
        {
            get { return _MotherName; }
            set { _MotherName = value; }
        }
        private string _Address;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        private string _City;
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        private string _State;
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }
        private string _Phone;
        /// <summary>
        /// Phone, Mobile, PhoneOther and StudentMobile are independent strings; none is checked for
        /// digits or length, and setting one never fills another.
        /// </summary>
        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }
        private string _Email;
        /// <summary>
        /// Not validated, so any text is accepted here as an address.
        /// </summary>
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        private string _Mobile;
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }
        private string _Aflag;
        public string Aflag
        {
            get { return _Aflag; }
            set { _Aflag = value; }
        }
        private string _ALMSCreatedBy;
        public string ALMSCreatedBy
        {
            get { return _ALMSCreatedBy; }
            set { _ALMSCreatedBy = value; }
        }
        private string _Category;
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }
        private string _PhoneOther;
        public string PhoneOther
        {
            get { return _PhoneOther; }
            set { _PhoneOther = value; }
        }
        private string _SchoolName;
        public string SchoolName
        {
            get { return _SchoolName; }
            set { _SchoolName = value; }
        }
        private string _LastPercentage;
        /// <summary>
        /// Held as text, so a value such as "85.5" is neither checked to be a number nor kept
        /// between 0 and 100; a caller converting it must cope with values that are not numbers.
        /// </summary>
        public string LastPercentage
        {
            get { return _LastPercentage; }
            set { _LastPercentage = value; }
        }
        private string _LastGrade;
        public string LastGrade
        {
            get { return _LastGrade; }
            set { _LastGrade = value; }
        }
        private string _ClassStudying;
        public string ClassStudying
        {
            get { return _ClassStudying; }
            set { _ClassStudying = value; }
        }
        private string _ImageFilePath;
        /// <summary>
        /// Holds only the path text; nothing here checks that the file exists or reads it.
        /// </summary>
        public string ImageFilePath
        {
            get { return _ImageFilePath; }
            set { _ImageFilePath = value; }
        }
        private string _ParentSalutation;
        public string ParentSalutation
        {
            get { return _ParentSalutation; }
            set { _ParentSalutation = value; }
        }
        private string _EduSession;
        public string EduSession
        {
            get { return _EduSession; }
            set { _EduSession = value; }
        }
        private string _IPAddress;
        /// <summary>
        /// Stored as a plain string and never parsed, so no address format is enforced.
        /// </summary>
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        private string _StreamID;
        /// <summary>
        /// StreamID, CourseHeadTypeID and StreamCrsMastrId are identifier-like values kept as text,
        /// so "012" stays "012" rather than becoming the number 12, and spaces are kept too.
        /// </summary>
        public string StreamID
        {
            get { return _StreamID; }
            set { _StreamID = value; }
        }
        private string _CourseHeadTypeID;
        public string CourseHeadTypeID
        {
            get { return _CourseHeadTypeID; }
            set { _CourseHeadTypeID = value; }
        }
        private string _StreamCrsMastrId;
        public string StreamCrsMastrId
        {
            get { return _StreamCrsMastrId; }
            set { _StreamCrsMastrId = value; }
        }

        private string _Center;
        public string Center
        {
            get { return _Center; }
            set { _Center = value; }
        }
        private string _InquiryType;
        public string InquiryType
        {
            get { return _InquiryType; }
            set { _InquiryType = value; }
        }
        private string _InquiryDate;
        /// <summary>
        /// Text only; nothing compares it with FollowUpDate, so a follow-up earlier than the
        /// inquiry, or in another date format, is accepted.
        /// </summary>
        public string InquiryDate
        {
            get { return _InquiryDate; }
            set { _InquiryDate = value; }
        }
        private string _InquiryStatus;
        public string InquiryStatus
        {
            get { return _InquiryStatus; }
            set { _InquiryStatus = value; }
        }
        private string _ACSTScholarshipPercentage;
        /// <summary>
        /// ACSTScholarshipPercentage and ConcPercentageOffered are unrelated strings; nothing adds
        /// them, caps them, or checks that either is numeric.
        /// </summary>
        public string ACSTScholarshipPercentage
        {
            get { return _ACSTScholarshipPercentage; }
            set { _ACSTScholarshipPercentage = value; }
        }
        private string _ConcPercentageOffered;
        public string ConcPercentageOffered
        {
            get { return _ConcPercentageOffered; }
            set { _ConcPercentageOffered = value; }
        }
        private string _MKTPerson;
        public string MKTPerson
        {
            get { return _MKTPerson; }
            set { _MKTPerson = value; }
        }
        private string _RegDone;
        /// <summary>
        /// A string rather than a bool, so any text is accepted and readers must decide which
        /// values count as done.
        /// </summary>
        public string RegDone
        {
            get { return _RegDone; }
            set { _RegDone = value; }
        }
        private string _Remarks;
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }
        private string _FollowUpDate;
        public string FollowUpDate
        {
            get { return _FollowUpDate; }
            set { _FollowUpDate = value; }
        }
        private string _UtmSource;
        public string UtmSource
        {
            get { return _UtmSource; }
            set { _UtmSource = value; }
        }
        private string _USIDPara;
        public string USIDPara
        {
            get { return _USIDPara; }
            set { _USIDPara = value; }
        }

        private string _Return_Message;
        /// <summary>
        /// Settable like every other member; nothing in this class writes it on its own, so it
        /// stays null unless a caller assigns it.
        /// </summary>
        public string Return_Message
        {
            get { return _Return_Message; }
            set { _Return_Message = value; }
        }
        private string _SdIDPara;
        public string SdIDPara
        {
            get { return _SdIDPara; }
            set { _SdIDPara = value; }
        }
        private string _CampusIDPara;
        public string CampusIDPara
        {
            get { return _CampusIDPara; }
            set { _CampusIDPara = value; }
        }
        private string _InquiryTypeid;
        public string InquiryTypeid
        {
            get { return _InquiryTypeid; }
            set { _InquiryTypeid = value; }
        }
        private string _Source;
        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        private string _SFLeadId;
        public string SFLeadId
        {
            get { return _SFLeadId; }
            set { _SFLeadId = value; }
        }

        private string _SFAccountId;
        public string SFAccountId
        {
            get { return _SFAccountId; }
            set { _SFAccountId = value; }
        }

        private string _SFOpportunityId;
        public string SFOpportunityId
        {
            get { return _SFOpportunityId; }
            set { _SFOpportunityId = value; }
        }
        private string _Term;
        public string Term
        {
            get { return _Term; }
            set { _Term = value; }
        }
        private string _CourseCode;
        public string CourseCode
        {
            get { return _CourseCode; }
            set { _CourseCode = value; }
        }
        private string _AccountName;
        /// <summary>
        /// Written with multi-line accessors, but it behaves the same as the compact properties
        /// above: a plain read and write of the backing field.
        /// </summary>
        public string AccountName
        {
            get
            {
                return _AccountName;
            }

            set
            {
                _AccountName = value;
            }
        }
        private string _PSID;

        /// <summary>
        /// A string that is independent of the CreatePSID flag below; assigning either one does not
        /// change the other.
        /// </summary>
        public string PSID
        {
            get
            {
                return _PSID;
            }

            set
            {
                _PSID = value;
            }
        }
        private string _Country;

        public string Country
        {
            get
            {
                return _Country;
            }

            set
            {
                _Country = value;
            }
        }
        private string _Pincode;

        /// <summary>
        /// Being text, a code with a leading zero such as "040" is kept intact, which would not be
        /// true if it were stored as an integer.
        /// </summary>
        public string Pincode
        {
            get
            {
                return _Pincode;
            }

            set
            {
                _Pincode = value;
            }
        }
        private string _StudentMobile;

        public string StudentMobile
        {
            get
            {
                return _StudentMobile;
            }

            set
            {
                _StudentMobile = value;
            }
        }
        private string _CampaignId;

        public string CampaignId
        {
            get
            {
                return _CampaignId;
            }

            set
            {
                _CampaignId = value;
            }
        }

        private bool _CreatePSID;

        /// <summary>
        /// As a bool field with no initializer it is false until set; the class does nothing with
        /// it beyond storing it.
        /// </summary>
        public bool CreatePSID
        {
            get
            {
                return _CreatePSID;
            }

            set
            {
                _CreatePSID = value;
            }
        }

        private bool _CreateApplicationNo;

        /// <summary>
        /// Also false by default; the class holds no application number value for this flag to
        /// affect, so it only carries what the caller sets.
        /// </summary>
        public bool CreateApplicationNo
        {
            get
            {
                return _CreateApplicationNo;
            }

            set
            {
                _CreateApplicationNo = value;
            }
        }

        private string _Acad_Prgm;

        public string Acad_Prgm
        {
            get
            {
                return _Acad_Prgm;
            }

            set
            {
                _Acad_Prgm = value;
            }
        }

        private string _Acad_Plan;

        public string Acad_Plan
        {
            get
            {
                return _Acad_Plan;
            }

            set
            {
                _Acad_Plan = value;
            }
        }

        private string _SaleBranch;

        public string SaleBranch
        {
            get
            {
                return _SaleBranch;
            }

            set
            {
                _SaleBranch = value;
            }
        }

        private string _BatchDate;
        /// <summary>
        /// BatchDate, BatchStartTime and BatchEndTime are independent strings, so an end time
        /// earlier than the start time, or times in mixed formats, are stored without complaint.
        /// </summary>
        public string BatchDate
        {
            get
            {
                return _BatchDate;
            }

            set
            {
                _BatchDate = value;
            }
        }
        private string _BatchStartTime;

        public string BatchStartTime
        {
            get
            {
                return _BatchStartTime;
            }

            set
            {
                _BatchStartTime = value;
            }
        }
        private string _BatchEndTime;

        public string BatchEndTime
        {
            get
            {
                return _BatchEndTime;
            }

            set
            {
                _BatchEndTime = value;
            }
        }
        private string _ClassCrsCode;

        public string ClassCrsCode
        {
            get
            {
                return _ClassCrsCode;
            }

            set
            {
                _ClassCrsCode = value;
            }
        }

        private string _EVTELIO_Subdisposition;

        /// <summary>
        /// Like the recruitment fields that follow, a free string with no link to any other member
        /// and no fixed set of allowed values enforced here.
        /// </summary>
        public string EVTELIO_Subdisposition
        {
            get
            {
                return _EVTELIO_Subdisposition;
            }

            set
            {
                _EVTELIO_Subdisposition = value;
            }
        }

        private string _RECRUITMENT_CAT;

        public string RECRUITMENT_CAT
        {
            get
            {
                return _RECRUITMENT_CAT;
            }

            set
            {
                _RECRUITMENT_CAT = value;
            }
        }
        private string _RECRUIT_SUB_CAT;

        public string RECRUIT_SUB_CAT
        {
            get
            {
                return _RECRUIT_SUB_CAT;
            }

            set
            {
                _RECRUIT_SUB_CAT = value;
            }
        }
        private string _DESCRLONG;

        /// <summary>
        /// No length limit is applied, so text of any size is kept as assigned.
        /// </summary>
        public string DESCRLONG
        {
            get
            {
                return _DESCRLONG;
            }

            set
            {
                _DESCRLONG = value;
            }
        }
        private string _RECRUITER_ID;

        public string RECRUITER_ID
        {
            get
            {
                return _RECRUITER_ID;
            }

            set
            {
                _RECRUITER_ID = value;
            }
        }


        /// <summary>
        /// Starts as null rather than an empty list, so readers must check before iterating. The
        /// setter stores the given list reference itself, so later changes through either that
        /// reference or this property are seen by both.
        /// </summary>
        private List<LMSOpprtunity> _LMSOpprtunity;
        public List<LMSOpprtunity> LMSOpprtunity
        {
            get
            {
                return _LMSOpprtunity;
            }

            set
            {
                _LMSOpprtunity = value;
            }
        }
    }

}
