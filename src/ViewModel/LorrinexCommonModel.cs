/*
 * Groups plain data-carrier classes nested inside one outer class: a student record summary, a
 * request keyed by PSID with an access token, a biographical update request and its response,
 * phone entries, a short-URL request, and a generic outbound push request. None of them hold
 * logic. UpdateBioGraphicalDataModel links to PhoneDetails through its PhoneList. Most values,
 * including dates and fees, are kept as strings, so parsing is left to whoever reads them.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class LorrinexCommonModel
    {
        /// <summary>
        /// The constructor has an empty body, and the outer class has no state of its own; it only
        /// groups the nested types, which are referred to as LorrinexCommonModel.X.
        /// </summary>
        public LorrinexCommonModel()
        {

        }
        /// <summary>
        /// Every member is a string, including registration and birth dates and fee totals, so any
        /// date or number handling happens where these values are used.
        /// </summary>
        public class StudentSummary  
        {
            public string Address { get; set; }
            public string Centerid { get; set; }
            public string City { get; set; }
            public string CourseName { get; set; }
            public string Email { get; set; }
            public string LRTStaus { get; set; }
            public string Mobile { get; set; }
            public string PSID { get; set; }
            public string RecievableFeesWithStax { get; set; }
            public string RegDate { get; set; }
            public string RegNo { get; set; }
            public string State { get; set; }
            public string stdClass { get; set; }
            public string stdDob { get; set; }
            public string stdFatherName { get; set; }
            public string stdStream { get; set; }
            public string StreamId { get; set; }
            public string StreamName { get; set; }
            public string StudentName { get; set; }
            public string Term { get; set; }
            public string TotalFeeWStax { get; set; }
            public string USID { get; set; }
            public string Matriculate { get; set; }
        }
        public class GetActiveDataByPSID
        {
            /// <summary>
            /// PSID and AccessToken are public fields rather than properties, and some serializers
            /// and binders treat fields and properties differently, so turning them into properties
            /// can change how this type is filled or written.
            /// </summary>
            public string PSID;
            public string AccessToken;
        }


        public class UpdateBioGraphicalDataModel
        {
            public string AccessToken { get; set; }
            public string PSID { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Addres { get; set; }
            public string City { get; set; }
            public string State { get; set; }
            public string Mobile { get; set; }
            public string AadharNo { get; set; }
            public string PinCode { get; set; }
            public string Email { get; set; }
            public string recordId { get; set; }
            /// <summary>
            /// BirthDate is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
            /// than null, unlike the string members around it.
            /// </summary>
            public DateTime BirthDate { get; set; }
            public string FatherName { get; set; }
            public string MotherName { get; set; }
            public string Gender { get; set; }
            public string School { get; set; }
            /// <summary>
            /// PhoneList has no initialiser and stays null until assigned, so code that loops over
            /// it must check for null first.
            /// </summary>
            public List<PhoneDetails> PhoneList { get; set; }
            public string Image { get; set; }
            public string WhatsAppPhone { get; set; }
            public string WhatsAppFlag { get; set; }
            public string Category { get; set; }
            public string Nationality { get; set; }
            public string BloodType { get; set; }
            public string Occupation { get; set; }
            public string Classstudying { get; set; }
            public string Percentage { get; set; }
            public string Grade { get; set; }



        }

        public class UpdateBioGraphicalRes
        {
            public string recordId { get; set; }
            public string Status { get; set; }
        }

        public class PhoneDetails
        {
            public string PHONE_TYPE { get; set; }
            public string PHONE { get; set; }
            public string EXTENSION { get; set; }
            public string PREF_PHONE_FLAG { get; set; }
        }

        public class ShortURLModel
        {
            public string longUrl { get; set; }
            /// <summary>
            /// ttl is a long and defaults to 0 when not set.
            /// </summary>
            public long ttl { get; set; }
        }

        public class PushDataErpSfModel
        {
            public string methodType { get; set; }

            public string url { get; set; }
            /// <summary>
            /// payload is a string, so any object must be serialized to text before it is stored
            /// here.
            /// </summary>
            public string payload { get; set; }
        }
    }
}
