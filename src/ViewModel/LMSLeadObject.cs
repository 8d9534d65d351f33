/*
 * Plain data holders for lead records. One class carries a lead's details, one carries identifiers
 * and a message for a lead, and one pairs an access token with a list of leads. None of the
 * classes has methods or checks, so any validation or conversion of these values happens wherever
 * they are filled or read. The wrapper holds lead objects directly, so a batch and its token
 * travel together as a single value.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;



namespace IxriDor.ViewModel
{
    /// <summary>
    /// Every member is a settable string except CreatePSID and CreateApplicationNo. This means
    /// dates, percentages, times and identifiers are kept as text with no format enforced here, and
    /// unset strings stay null.
    /// </summary>
    public class LMSLeadObject
    {
        
        public string RECRUITMENT_CAT { get; set; }
        public string RECRUIT_SUB_CAT { get; set; }
        public string DESCRLONG { get; set; }
        public string RECRUITER_ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DOB { get; set; }
        public string Gender { get; set; }
        public string GFName { get; set; }
        public string GOccupation { get; set; }
        public string MotherName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Aflag { get; set; }
        public string ALMSCreatedBy { get; set; }
        public string Category { get; set; }
        public string PhoneOther { get; set; }
        public string SchoolName { get; set; }
        public string LastPercentage { get; set; }
        public string LastGrade { get; set; }
        public string ClassStudying { get; set; }
        public string ImageFilePath { get; set; }
        public string ParentSalutation { get; set; }
        public string EduSession { get; set; }
        public string IPAddress { get; set; }
        public string StreamID { get; set; }
        public string CourseHeadTypeID { get; set; }
        public string StreamCrsMastrId { get; set; }
        public string Center { get; set; }
        public string InquiryType { get; set; }
        public string InquiryDate { get; set; }
        public string InquiryStatus { get; set; }
        public string ACSTScholarshipPercentage { get; set; }
        public string ConcPercentageOffered { get; set; }
        public string MKTPerson { get; set; }
        public string RegDone { get; set; }
        public string Remarks { get; set; }
        public string FollowUpDate { get; set; }
        public string USIDPara { get; set; }

        public string Return_Message { get; set; }
        public string SdIDPara { get; set; }
        public string CampusIDPara { get; set; }
        public string InquiryTypeid { get; set; }
        public string Source { get; set; }
        public string SFLeadId { get; set; }

        public string SFAccountId { get; set; }
        public string SFOpportunityId { get; set; }
        public string Term { get; set; }
        public string CourseCode { get; set; }
        public string Country { get; set; }
        public string Pincode { get; set; }
        public string StudentMobile { get; set; }
        public string UtmSource { get; set; }
        public string UTM_Medium { get; set; }
        public string UTM_Campaign { get; set; }
        public string EVTELIO_GCLID { get; set; }
        public string EVTELIO_UTM_Other1 { get; set; }

        public string EVTELIO_UTM_Other2 { get; set; }

        public string EVTELIO_UTM_Other3 { get; set; }

        public string Lead_Sub_Disposition { get; set; }

        public string EVTELIO_Lead_Type { get; set; }

        public string EVTELIO_Campaign_Id { get; set; }

        public string ClassCrsCode { get; set; }
        /// <summary>
        /// Both bools default to false when an object is created, so they read false unless a
        /// caller sets them.
        /// </summary>
        public bool CreatePSID { get; set; }
        public bool CreateApplicationNo { get; set; }
        public string Acad_Prgm { get; set; }
        public string Acad_Plan { get; set; }
        public string SaleBranch { get; set; }
        public string BatchDate { get; set; }
        public string BatchStartTime { get; set; }
        public string BatchEndTime { get; set; }
        public string PSID { get; set; }
        public string DOE { get; set; }
        public string ExamCode { get; set; }





    }

    /// <summary>
    /// Uses public fields instead of properties, so reflection that lists only properties, such as
    /// Type.GetProperties, returns none of these members. Unassigned fields are null.
    /// </summary>
    public class LMSLeadObjectRespone
    {
        public string SFID;
        public string USID;
        public string SDID;
        /// <summary>
        /// PSID also appears on LMSLeadObject, and ApplicationNo sits beside it. The copies are
        /// separate members, and nothing in these classes keeps them in step.
        /// </summary>
        public string PSID;
        public string ApplicationNo;
        public string message;


    }

    /// <summary>
    /// Data has no initializer and stays null until assigned, so code adding leads must create the
    /// list first.
    /// </summary>
    public class LMSleadwithAccesstoken
    {
        public string AccessToken { get; set; }
        public List<LMSLeadObject> Data { get; set; }
    }



}
