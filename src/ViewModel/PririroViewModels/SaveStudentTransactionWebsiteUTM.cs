/*
 * A settable data holder for one student transaction record, carrying contact, payment, course and
 * UTM tracking fields. Every member is a string except the single callback flag. The constructor
 * gives a chosen subset empty strings and sets the flag to false. Everything else, such as name,
 * mobile, amount and voucher, stays null until a caller assigns it. No member validates, trims or
 * converts what it is given.
 */
using System;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class SaveStudentTransactionWebsiteUTM
    {
        /// <summary>
        /// Empty strings here mean these fields can be read with string members such as Length
        /// without a null check. Fields left out of this list, from FirstName through UtmSource,
        /// start as null.
        /// </summary>
        public SaveStudentTransactionWebsiteUTM()
        {
            USId = "";
            SDId = "";
            UtmId = "";
            UtmCampaign = "";
            UtmMedium = "";
            Gclid = "";
            UtmOther1 = "";
            UtmOther2 = "";
            UtmOther3 = "";
            ErpCourse = "";
            TermId = "";
            LeadPriority = "";
            LeadType = "";
            Installmentdetail = "";
            ItemType = "";
            Cashierofficer = "";
            strClass = "";
            CourseId = "";
            // This matches the bool default, so a new instance reports false until a caller sets
            // it.
            ResponseInCallBackURL = false;
            Campaign = "";
            ResponseByCallBackURlLink = "";
            // Here this field starts as an empty string, unlike the website lead model, where the
            // same field starts as null.
            EVTELIO_UtmContent__c = "";
        }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Mobile { get; set; }
        public String Email { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Source { get; set; }
        public String StrmCsrsMasterId { get; set; }
        public String CentreID { get; set; }
        public String InquiryStatus { get; set; }
        public String Remarks { get; set; }
        public String VoucherID { get; set; }
        /// <summary>
        /// The amount is held as text, so any numeric parsing or formatting must happen wherever
        /// the value is consumed.
        /// </summary>
        public String TransactionAmount { get; set; }
        public String CenterCode { get; set; }
        public String UserID { get; set; }
        public String PaymentSource { get; set; }
        public String CourseName { get; set; }
        public String UtmSource { get; set; }
        public String USId { get; set; }
        public String SDId { get; set; }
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
        public String Installmentdetail { get; set; }
        public String ItemType { get; set; }
        public String Cashierofficer { get; set; }
        public String strClass { get; set; }
        public String CourseId { get; set; }
        /// <summary>
        /// This is the only non-string member.
        /// </summary>
        public Boolean ResponseInCallBackURL { get; set; }
        public String Campaign { get; set; }
        public String ResponseByCallBackURlLink { get; set; }
        public String EVTELIO_UtmContent__c { get; set; }
    }
}
