/*
 * A settable data holder for one student lead submitted from a website. It carries contact,
 * course, UTM tracking, OTP status, exam score and callback fields. All members are strings except
 * the two bool flags. The constructor sets City and State to "UN", most other optional fields to
 * empty strings, both flags to false, and three fields to null. Name, mobile, email, source, the
 * ID fields, StudentImageUrl and PDFPath are not touched and stay null until assigned.
 */
using System;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class SaveStudentWebsiteUTM
    {

        public SaveStudentWebsiteUTM()
        {
            // A fresh instance reports "UN" for City and State, unlike the transaction model,
            // where both start null. Code that tests for a missing location must check for this
            // value, not for null or empty.
            City = "UN";
            State = "UN";
            UtmOther1 = "";
            UtmOther2 = "";
            UtmOther3 = "";
            ErpCourse = "";
            TermId = "";
            LeadPriority = "";
            LeadType = "";
            DOB = "";
            Campaign = "";
            ResponseInCallBackURL = false;
            strClass = "";
            CourseId = "";
            CenterCode = "";
            Voucherid = "";
            ResponseInCallBackURLLink = "";
            ResponseCallID = "";
            WebMessage = "";
            SignupType = "";
            Stream = "";
            OTPverified = false;
            FatherName = "";
            PinCode = "";
            WebEngageId = "";
            CountryCode = "";
            WhatsAppFlag = "";
            EVTELIO_Location__c = "";
            // These three start null rather than empty, so readers must handle null here even
            // though the neighbouring fields default to "".
            NeetMarks = null;
            NeetRank = null;
            EVTELIO_UtmContent__c = null;
        }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Mobile { get; set; }
        public String Email { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Source { get; set; }
        public String SourceId { get; set; }
        public String StrmCsrsMasterId { get; set; }
        public String CentreID { get; set; }
        public String InquiryStatus { get; set; }
        public String Remarks { get; set; }
        public String UtmSource { get; set; }
        public String UtmId { get; set; }
        public String UtmCampaign { get; set; }
        public String UtmMedium { get; set; }
        public String Gclid { get; set; }
        public String UtmOther1 { get; set; }
        public String UtmOther2 { get; set; }
        public String UtmOther3 { get; set; }
        public String ErpCourse { get; set; }
        public String TermId { get; set; }
        public String LeadPriority { get; set; }
        public String LeadType { get; set; }
        public String DOB { get; set; }
        public String Campaign { get; set; }
        public Boolean ResponseInCallBackURL { get; set; }
        public String strClass { get; set; }
        public String CourseId { get; set; }
        public String CenterCode { get; set; }
        public String Voucherid { get; set; }
        public String ResponseInCallBackURLLink { get; set; }
        public String ResponseCallID { get; set; }
        public String WebMessage { get; set; }
        public String SignupType { get; set; }
        public String Stream { get; set; }
        /// <summary>
        /// Nothing in this class sets this flag beyond the false default, so it only reflects what
        /// a caller assigns.
        /// </summary>
        public Boolean OTPverified { get; set; }
        public String FatherName { get; set; }
        public String PinCode { get; set; }
        public String WebEngageId { get; set; }
        public String CountryCode { get; set; }
        public String WhatsAppFlag { get; set; }
        public String StudentImageUrl { get; set; }
        public String PDFPath { get; set; }
        public String EVTELIO_Location__c { get; set; }
        /// <summary>
        /// NeetMarks and NeetRank are stored as text, so any numeric comparison needs parsing at
        /// the point of use.
        /// </summary>
        public String NeetMarks { get; set; }
        public String NeetRank { get; set; }
        public String EVTELIO_UtmContent__c { get; set; }
    }
}
