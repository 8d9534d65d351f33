/*
 * Carries one lead record as a flat set of get/set properties, each backed by its own private
 * field with no logic in between. Public names follow the Salesforce API-name pattern, ending in
 * __c for custom fields, while id, FirstName, LastName, Email, Status and LeadSource have no
 * suffix. Most values are strings, including dates, amounts, percentages and yes/no flags, so
 * nothing here parses, formats or validates them: whatever text is set is returned unchanged. The
 * only non-string members are one bool and two nullable ints. Every property is independent of the
 * others, so they can be set in any order.
 */
using System;

namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// No constructor fills anything in, so a new instance has every string property null, the bool
    /// false and both nullable ints null.
    /// </summary>
    public class LeadObject
    {

        // Lms Usid
        private string lmsUsid;

        public string AESL_LMS_USID__c
        {
            get { return lmsUsid; }
            set { lmsUsid = value; }
        }


        // Salesforce ID
        private string leadId;

        /// <summary>
        /// The one property whose public name is all lowercase; its value sits in the field leadId,
        /// which is never exposed.
        /// </summary>
        public string id
        {
            get { return leadId; }
            set { leadId = value; }
        }


        // First Name
        private string firstName;

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }


        // Last Name
        private string lastName;

        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }


        // Email
        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }


        // Date Of Birth
        private string dateOfbirth;

        /// <summary>
        /// Kept as text, so a value such as 31/12/2005 comes back as that same string; nothing
        /// checks that it is a real date or converts it to DateTime.
        /// </summary>
        public string AESL_Date_Of_Birth__c
        {
            get { return dateOfbirth; }
            set { dateOfbirth = value; }
        }


        // Country
        private string country;

        public string AESL_Country__c
        {
            get { return country; }
            set { country = value; }
        }


        // STD
        private string Std;

        /// <summary>
        /// The field Std holds the area code; callers only ever see the name AESL_Area_Code__c.
        /// </summary>
        public string AESL_Area_Code__c
        {
            get { return Std; }
            set { Std = value; }
        }


        // Primary Mobile Number
        private string PrimaryMobileNumber;

        /// <summary>
        /// Phone numbers are strings, so a number such as 0123456789 keeps its leading zero and any
        /// plus sign, which an int would lose.
        /// </summary>
        public string AESL_Primary_Mobile_Number__c
        {
            get { return PrimaryMobileNumber; }
            set { PrimaryMobileNumber = value; }
        }


        // Gender
        private string gender;

        public string AESL_Gender__c
        {
            get { return gender; }
            set { gender = value; }
        }


        // Father's Name
        private string FathersName;

        /// <summary>
        /// Apostrophes in the labels become _s_ in the public names, so Father's Name is exposed as
        /// AESL_Father_s_Name__c.
        /// </summary>
        public string AESL_Father_s_Name__c
        {
            get { return FathersName; }
            set { FathersName = value; }
        }


        // Mother's Name
        private string MothersName;

        public string AESL_Mother_s_Name__c
        {
            get { return MothersName; }
            set { MothersName = value; }
        }


        // Father's Mobile Number
        private string FathersMobileNumber;

        public string AESL_Father_s_Mobile_Number__c
        {
            get { return FathersMobileNumber; }
            set { FathersMobileNumber = value; }
        }


        // Mother's Mobile Number
        private string MothersMobileNumber;

        public string AESL_Mother_s_Mobile_Number__c
        {
            get { return MothersMobileNumber; }
            set { MothersMobileNumber = value; }
        }


        // Student's Mobile Number
        private string StudentsMobileNumber;

        /// <summary>
        /// The father's, mother's, student's and primary mobile numbers each have their own field,
        /// so setting one leaves the other three as they were.
        /// </summary>
        public string AESL_Student_s_Mobile_Number__c
        {
            get { return StudentsMobileNumber; }
            set { StudentsMobileNumber = value; }
        }


        // State
        private string state;

        public string AESL_State__c
        {
            get { return state; }
            set { state = value; }
        }


        // School Name
        private string SchoolName;

        public string AESL_School_Name__c
        {
            get { return SchoolName; }
            set { SchoolName = value; }
        }


        // Last Percentage
        private string LastPercentage;

        /// <summary>
        /// The percentage is stored as text, so "85.5" stays "85.5"; any comparison or arithmetic
        /// needs the reader to parse it first.
        /// </summary>
        public string AESL_Last_Percentage__c
        {
            get { return LastPercentage; }
            set { LastPercentage = value; }
        }


        // Grade
        private string CurrentClass;

        /// <summary>
        /// Backed by a field named CurrentClass. AESL_Class_Studying_In__c and AESL_Class_LKP__c
        /// are separate properties with their own fields, so setting the grade changes neither of
        /// them.
        /// </summary>
        public string AESL_Grade__c
        {
            get { return CurrentClass; }
            set { CurrentClass = value; }
        }


        // Father's Occupation
        private string FathersOccupation;

        public string AESL_Father_Occupation__c
        {
            get { return FathersOccupation; }
            set { FathersOccupation = value; }
        }


        // City
        private string city;

        public string AESL_City__c
        {
            get { return city; }
            set { city = value; }
        }
        // Address
        private string student_address;

        public string AESL_Address__c
        {
            get { return student_address; }
            set { student_address = value; }
        }


        // LMS Created By
        private string LMSCreatedBy;

        public string AESL_LMS_Created_By__c
        {
            get { return LMSCreatedBy; }
            set { LMSCreatedBy = value; }
        }


        // LMS Created Date
        private string LMSCreatedDate;

        /// <summary>
        /// Like every other date and time member here, this is a plain string that is never parsed,
        /// so its format is whatever the setter supplied.
        /// </summary>
        public string AESL_LMS_Created_Date__c
        {
            get { return LMSCreatedDate; }
            set { LMSCreatedDate = value; }
        }


        // Inquiry Date
        private string InquiryDate;

        public string AESL_Inquiry_Date__c
        {
            get { return InquiryDate; }
            set { InquiryDate = value; }
        }


        // Follow up Date
        private string followupDate;

        /// <summary>
        /// The follow-up date is stored verbatim; nothing compares it with the inquiry date or the
        /// current time.
        /// </summary>
        public string AESL_Next_Follow_up_date__c
        {
            get { return followupDate; }
            set { followupDate = value; }
        }


        // Class Studying In
        private string Class;

        /// <summary>
        /// The backing field is called Class, which compiles because C# keywords are case-sensitive
        /// and only lowercase class is reserved.
        /// </summary>
        public string AESL_Class_Studying_In__c
        {
            get { return Class; }
            set { Class = value; }
        }

        // Status
        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        // Disposition
        private string LeadStatusSub;
        /// <summary>
        /// Stored apart from Status, so changing Status leaves this sub-disposition unchanged, and
        /// the reverse holds too.
        /// </summary>
        public string AESL_Lead_Status_Sub_Disposition__c
        {
            get { return LeadStatusSub; }
            set { LeadStatusSub = value; }
        }


        // Lead Source
        private string leadsource;

        public string LeadSource
        {
            get { return leadsource; }
            set { leadsource = value; }
        }


        // Lead Sub Source
        private string Source;

        /// <summary>
        /// Although its field is named Source, this is separate from LeadSource above, and each
        /// keeps its own value.
        /// </summary>
        public string AESL_Source__c
        {
            get { return Source; }
            set { Source = value; }
        }


        // Stream
        private string Stream;

        public string AESL_Stream__c
        {
            get { return Stream; }
            set { Stream = value; }
        }

        // UTM Source
        private string UTMSource;

        /// <summary>
        /// The UTM source, medium and campaign values are stored as given, each in its own field.
        /// </summary>
        public string AESL_UTM_Source__c
        {
            get { return UTMSource; }
            set { UTMSource = value; }
        }


        // UTM Medium
        private string UTMMedium;

        public string AESL_UTM_Medium__c
        {
            get { return UTMMedium; }
            set { UTMMedium = value; }
        }


        // UTM Campaign
        private string UTMCampaign;

        public string AESL_UTM_Campaign__c
        {
            get { return UTMCampaign; }
            set { UTMCampaign = value; }
        }


        // SDID
        private string SDID;

        public string AESL_SDID__c
        {
            get { return SDID; }
            set { SDID = value; }
        }


        // Lms Last Modified By
        private string lmsLastModifiedBy;

        public string AESL_LMS_Last_Modified_By__c
        {
            get { return lmsLastModifiedBy; }
            set { lmsLastModifiedBy = value; }
        }


        // Lms Last Modified Date
        private string lmsLastModifiedDate;

        public string AESL_LMS_Last_Modified_Date__c
        {
            get { return lmsLastModifiedDate; }
            set { lmsLastModifiedDate = value; }
        }


        // Manual Lms Lead
        private string manualLmsLead;

        public string AESL_Manual_LMS_Lead__c
        {
            get { return manualLmsLead; }
            set { manualLmsLead = value; }
        }


        // Payment Mode
        private string paymentMode;

        public string AESL_Payment_Mode__c
        {
            get { return paymentMode; }
            set { paymentMode = value; }
        }


        // Payment Url
        private string paymentURL;

        /// <summary>
        /// The payment URL is plain text, and nothing here checks that it is a well-formed URI.
        /// </summary>
        public string AESL_Payment_URL__c
        {
            get { return paymentURL; }
            set { paymentURL = value; }
        }


        // Instalment Tenure
        private string InstalmentTenure;

        public string AESL_Instalment_Tenure__c
        {
            get { return InstalmentTenure; }
            set { InstalmentTenure = value; }
        }


        // Transaction Id
        private string transactionId;

        public string AESL_Transaction_ID__c
        {
            get { return transactionId; }
            set { transactionId = value; }
        }


        // Payment Date
        private string PaymentDate;

        public string AESL_Payment_Date__c
        {
            get { return PaymentDate; }
            set { PaymentDate = value; }
        }


        // Payment Type
        private string paymentType;

        public string AESL_Payment_Type__c
        {
            get { return paymentType; }
            set { paymentType = value; }
        }


        // Transaction Amount
        private string TransAmount;

        /// <summary>
        /// The amount is a string such as "1500.00", so nothing here converts it to decimal, rounds
        /// it or attaches a currency.
        /// </summary>
        public string AESL_Transaction_Amount__c
        {
            get { return TransAmount; }
            set { TransAmount = value; }
        }


        // Payment Vendor
        private string paymentvendor;

        public string AESL_Payment_Vendor__c
        {
            get { return paymentvendor; }
            set { paymentvendor = value; }
        }


        // Transaction Status
        private string TransactionStatus;

        public string AESL_Transaction_Status__c
        {
            get { return TransactionStatus; }
            set { TransactionStatus = value; }
        }


        // Program Type
        private string Coursetype;

        /// <summary>
        /// The field Coursetype holds this value; its label reads Program Type while the public
        /// name says course type interested in.
        /// </summary>
        public string AESL_Course_type_interested_in__c
        {
            get { return Coursetype; }
            set { Coursetype = value; }
        }


        // Branch
        private string branch;

        public string AESL_Branch__c
        {
            get { return branch; }
            set { branch = value; }
        }


        // Program
        private string course;

        /// <summary>
        /// Two properties carry the label Program. This one is AESL_Course__c, backed by the field
        /// course; the other is AESL_UTM_Other3__c, backed by ProgramName. They hold separate
        /// values.
        /// </summary>
        public string AESL_Course__c
        {
            get { return course; }
            set { course = value; }
        }


        // Exam Level
        private string level;

        public string AESL_Level__c
        {
            get { return level; }
            set { level = value; }
        }


        // Lead Priority
        private string Leadpriority;

        public string AESL_Lead_Priority__c
        {
            get { return Leadpriority; }
            set { Leadpriority = value; }
        }


        // GCLID
        private string GCLID;

        /// <summary>
        /// The click identifier is kept as an opaque string and is passed through unchanged.
        /// </summary>
        public string AESL_GCLID__c
        {
            get { return GCLID; }
            set { GCLID = value; }
        }


        // UTM Term
        private string entranceExam;

        /// <summary>
        /// The three AESL_UTM_OtherN__c properties are backed by fields named entranceExam,
        /// preferredUniversity and ProgramName. Callers see only the public names, so the field
        /// names have no effect outside this class.
        /// </summary>
        public string AESL_UTM_Other1__c
        {
            get { return entranceExam; }
            set { entranceExam = value; }
        }


        // University
        private string preferredUniversity;

        public string AESL_UTM_Other2__c
        {
            get { return preferredUniversity; }
            set { preferredUniversity = value; }
        }


        // Program
        private string ProgramName;

        public string AESL_UTM_Other3__c
        {
            get { return ProgramName; }
            set { ProgramName = value; }
        }


        // Lead Type
        private string leadtype;

        public string AESL_Lead_Type__c
        {
            get { return leadtype; }
            set { leadtype = value; }
        }


        // Class LookUp
        private string classlkp;

        /// <summary>
        /// Holds the class lookup as a string, with no link kept to AESL_Class_Studying_In__c or
        /// AESL_Grade__c.
        /// </summary>
        public string AESL_Class_LKP__c
        {
            get { return classlkp; }
            set { classlkp = value; }
        }


        // Voucher Id
        private string voucherId;

        /// <summary>
        /// The voucher id is stored and returned exactly as set.
        /// </summary>
        public string AESL_Voucher_Id__c
        {
            get { return voucherId; }
            set { voucherId = value; }
        }


        // Password
        private string password;

        public string AESL_Password__c
        {
            get { return password; }
            set { password = value; }
        }


        // CanpaignID
        private string campaignID;

        public string AESL_Campaign_Id__c
        {
            get { return campaignID; }
            set { campaignID = value; }
        }
        // Remarks
        private string remark;

        public string AESL_Remark__c
        {
            get { return remark; }
            set { remark = value; }
        }


        /// <summary>
        /// This is the only bool in the class. It defaults to false, so an instance that never sets
        /// it reports not verified; unlike the nullable ints below, it has no unset state.
        /// </summary>
        private bool booleanfield;

        public bool AESL_OTP_Verified__c
        {
            get { return booleanfield; }
            set { booleanfield = value; }
        }


        // WebengageId
        private string webengageId;

        public string WebEngageId__c
        {
            get { return webengageId; }
            set { webengageId = value; }
        }



        // Whatsapp Optin
        private string waoptin;

        /// <summary>
        /// The opt-in is a string, not a bool like AESL_OTP_Verified__c, so a value such as "Yes"
        /// or "true" is stored as it was given.
        /// </summary>
        public string AESL_WhatsApp_Opt_In__c
        {
            get { return waoptin; }
            set { waoptin = value; }
        }


        // City Preference
        private string location;

        public string AESL_Location__c
        {
            get { return location; }
            set { location = value; }
        }


        // NEET Marks
        private Nullable<int> NEET_Marks_;

        /// <summary>
        /// Being nullable, the marks stay null until set, which keeps "no marks given" apart from a
        /// real score of 0.
        /// </summary>
        public Nullable<int> NEET_Marks__c
        {
            get { return NEET_Marks_; }
            set { NEET_Marks_ = value; }
        }


        // NEET Rank
        private Nullable<int> numberfield;

        /// <summary>
        /// Backed by numberfield. As with the marks, null means no rank was given, while any int,
        /// including 0, is stored as it is.
        /// </summary>
        public Nullable<int> NEET_Rank__c
        {
            get { return numberfield; }
            set { numberfield = value; }
        }

        // UTM Content
        private string UTMcontent;

        /// <summary>
        /// Its public name uses UtmContent rather than the AESL_UTM_ pattern of the other UTM
        /// properties, and that exact name is what callers must use.
        /// </summary>
        public string AESL_UtmContent__c
        {
            get { return UTMcontent; }
            set { UTMcontent = value; }
        }



    }
}
