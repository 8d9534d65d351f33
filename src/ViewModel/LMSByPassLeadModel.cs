/*
 * Two data holders that shape a record payload. LMSByPassLeadModel carries one record's values,
 * and its constructor presets an attributes object whose type is "Pre_Lead_Table__c".
 * LMSByPassAdmissionModel wraps a list of records and an allOrNone flag that starts false. Neither
 * class validates, converts or copies anything: each property reads and writes its own backing
 * field. Property names keep their __c suffixes and mixed casing as written, so renaming one
 * changes the member name that any name-based serializer would emit.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// One record's values. Only the constructor sets anything, and it sets only attributes.type.
    /// Every other string stays null until a caller assigns it.
    /// </summary>
    public class LMSByPassLeadModel
    {
        /// <summary>
        /// The constructor fills this, so a new instance never has null here until a caller
        /// replaces it through the attributes setter.
        /// </summary>
        private attributes _attributes;
        private string _firstname__c;
        private string _lastname__c;
        private string _Email__c;
        /// <summary>
        /// Typed as object, so a DateTime, a formatted string or null all fit. No conversion
        /// happens in this class, and the caller decides the form.
        /// </summary>
        private object _EVTELIO_Date_Of_Birth__c;
        private string _Company__c;
        private string _EVTELIO_Father_s_Name__c;
        private string _Request_Type__c;
        private string _EVTELIO_UTM_Campaign__c;
        private string _EVTELIO_UtmId__c;
        private string _EVTELIO_UTM_Medium__c;
        private string _EVTELIO_UTM_Other1__c;
        private string _EVTELIO_UTM_Other2__c;
        private string _EVTELIO_UTM_Other3__c;
        private string _EVTELIO_UTM_Source__c;
        private string _GCLID__c;
        private string _Course_ID__c;
        private string _ERP_Course_Code__c;
        private string _Stream__c;
        private string _Term__c;
        private string _Cource_Class__c;
        private string _Branch_Code__c;
        private string _Academic_Career__c;
        private string _Class_Studying__c;
        private string _EVTELIO_City__c;
        private string _EVTELIO_Country__c;
        private string _EVTELIO_State__c;
        private string _Source_S__c;
        private string _LeadSource__c;
        private string _EVTELIO_Area_Code__c;
        private string _priority__c;
        private string _WebEngageId__c;
        /// <summary>
        /// A non-nullable bool, so it reads false until set, and an unset value cannot be told
        /// apart from an explicit false.
        /// </summary>
        private bool _EVTELIO_OTP_Verified__c;
        private string _InquiryStatus__c;
        private string _EVTELIO_Campaign_Name__c;
        private string _WhatsAppFlag__c;
        private string _ResponseInCallBackURL__c;
        private string _SignupType__c;
        private string _Inquiry_Type__c;
        private string _EVTELIO_Student_Image_Url__c;
        private string _EVTELIO_PDF_Path__c;
        private string _EVTELIO_Location__c;

        /// <summary>
        /// Builds a fresh attributes object per instance, so two leads never share one. Setting
        /// type here means callers only fill in the field values.
        /// </summary>
        public LMSByPassLeadModel()
        {
            // Goes through the public setter, which stores into _attributes. The next line depends
            // on this assignment, or it would dereference null.
            this.attributes = new attributes();
            this.attributes.type = "Pre_Lead_Table__c";

        }
        /// <summary>
        /// The setter takes any value, including null. Assigning a new attributes object drops the
        /// preset "Pre_Lead_Table__c" unless the caller sets type again.
        /// </summary>
        public attributes attributes { get => _attributes; set => _attributes = value; }
        public string firstname__c { get => _firstname__c; set => _firstname__c = value; }
        public string lastname__c { get => _lastname__c; set => _lastname__c = value; }
        public string Email__c { get => _Email__c; set => _Email__c = value; }
        /// <summary>
        /// Same pass-through pattern as the string properties, but the value keeps whatever runtime
        /// type the caller supplied.
        /// </summary>
        public object EVTELIO_Date_Of_Birth__c { get => _EVTELIO_Date_Of_Birth__c; set => _EVTELIO_Date_Of_Birth__c = value; }
        public string Company__c { get => _Company__c; set => _Company__c = value; }
        public string EVTELIO_Father_s_Name__c { get => _EVTELIO_Father_s_Name__c; set => _EVTELIO_Father_s_Name__c = value; }
        public string Request_Type__c { get => _Request_Type__c; set => _Request_Type__c = value; }
        public string EVTELIO_UTM_Campaign__c { get => _EVTELIO_UTM_Campaign__c; set => _EVTELIO_UTM_Campaign__c = value; }
        public string EVTELIO_UtmId__c { get => _EVTELIO_UtmId__c; set => _EVTELIO_UtmId__c = value; }
        public string EVTELIO_UTM_Medium__c { get => _EVTELIO_UTM_Medium__c; set => _EVTELIO_UTM_Medium__c = value; }
        public string EVTELIO_UTM_Other1__c { get => _EVTELIO_UTM_Other1__c; set => _EVTELIO_UTM_Other1__c = value; }
        public string EVTELIO_UTM_Other2__c { get => _EVTELIO_UTM_Other2__c; set => _EVTELIO_UTM_Other2__c = value; }
        public string EVTELIO_UTM_Other3__c { get => _EVTELIO_UTM_Other3__c; set => _EVTELIO_UTM_Other3__c = value; }
        public string EVTELIO_UTM_Source__c { get => _EVTELIO_UTM_Source__c; set => _EVTELIO_UTM_Source__c = value; }
        public string GCLID__c { get => _GCLID__c; set => _GCLID__c = value; }
        public string Course_ID__c { get => _Course_ID__c; set => _Course_ID__c = value; }
        public string ERP_Course_Code__c { get => _ERP_Course_Code__c; set => _ERP_Course_Code__c = value; }
        public string Stream__c { get => _Stream__c; set => _Stream__c = value; }
        public string Term__c { get => _Term__c; set => _Term__c = value; }
        public string Cource_Class__c { get => _Cource_Class__c; set => _Cource_Class__c = value; }
        public string Branch_Code__c { get => _Branch_Code__c; set => _Branch_Code__c = value; }
        public string Academic_Career__c { get => _Academic_Career__c; set => _Academic_Career__c = value; }
        public string Class_Studying__c { get => _Class_Studying__c; set => _Class_Studying__c = value; }
        public string EVTELIO_City__c { get => _EVTELIO_City__c; set => _EVTELIO_City__c = value; }
        public string EVTELIO_Country__c { get => _EVTELIO_Country__c; set => _EVTELIO_Country__c = value; }
        public string EVTELIO_State__c { get => _EVTELIO_State__c; set => _EVTELIO_State__c = value; }
        public string Source_S__c { get => _Source_S__c; set => _Source_S__c = value; }
        public string LeadSource__c { get => _LeadSource__c; set => _LeadSource__c = value; }
        public string EVTELIO_Area_Code__c { get => _EVTELIO_Area_Code__c; set => _EVTELIO_Area_Code__c = value; }
        public string priority__c { get => _priority__c; set => _priority__c = value; }
        public string WebEngageId__c { get => _WebEngageId__c; set => _WebEngageId__c = value; }
        /// <summary>
        /// Reading before any assignment returns false, the default of the backing field.
        /// </summary>
        public bool EVTELIO_OTP_Verified__c { get => _EVTELIO_OTP_Verified__c; set => _EVTELIO_OTP_Verified__c = value; }
        public string InquiryStatus__c { get => _InquiryStatus__c; set => _InquiryStatus__c = value; }
        public string EVTELIO_Campaign_Name__c { get => _EVTELIO_Campaign_Name__c; set => _EVTELIO_Campaign_Name__c = value; }
        public string WhatsAppFlag__c { get => _WhatsAppFlag__c; set => _WhatsAppFlag__c = value; }
        public string ResponseInCallBackURL__c { get => _ResponseInCallBackURL__c; set => _ResponseInCallBackURL__c = value; }
        public string SignupType__c { get => _SignupType__c; set => _SignupType__c = value; }
        public string Inquiry_Type__c { get => _Inquiry_Type__c; set => _Inquiry_Type__c = value; }
        public string EVTELIO_Student_Image_Url__c { get => _EVTELIO_Student_Image_Url__c; set => _EVTELIO_Student_Image_Url__c = value; }
        public string EVTELIO_PDF_Path__c { get => _EVTELIO_PDF_Path__c; set => _EVTELIO_PDF_Path__c = value; }
        public string EVTELIO_Location__c { get => _EVTELIO_Location__c; set => _EVTELIO_Location__c = value; }
    }

    /// <summary>
    /// Wrapper for a batch of records plus the allOrNone flag. The constructor sets only the flag
    /// and leaves records unassigned.
    /// </summary>
    public class LMSByPassAdmissionModel
    {
        /// <summary>
        /// Starts false through the constructor, which matches the bool default.
        /// </summary>
        private bool _allOrNone;
        /// <summary>
        /// Not created by the constructor, so it stays null until a caller assigns a list. Calling
        /// Add on records before that throws a NullReferenceException.
        /// </summary>
        private List<Object> _records;

        public LMSByPassAdmissionModel()
        {
            // Sets the flag through the property; the result equals the field's default of false.
            allOrNone = false;
        }

        public bool allOrNone { get => _allOrNone; set => _allOrNone = value; }
        /// <summary>
        /// List&lt;object&gt; accepts any element type, including LMSByPassLeadModel instances,
        /// with no check that all elements share one shape.
        /// </summary>
        public List<object> records { get => _records; set => _records = value; }
    }
}
