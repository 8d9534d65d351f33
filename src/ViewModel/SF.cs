/*
 * Holds two plain data shapes, an opportunity record and a response about a student address, as
 * classes whose members are properties that each read and write a private backing field with no
 * logic in between. Nothing is parsed, checked or converted. Amounts, dates, counts and yes/no
 * values all stay text exactly as assigned, and every string member is null until set. The two
 * classes share no state and need no call order, so the code that fills or reads them decides
 * formats and meaning.
 */
namespace IxriDor.ViewModel
{
    /// <summary>
    /// No attribute renames any property. Anything that matches members by name sees exactly these
    /// spellings, including the mixed-case AESL_..._c members and the lowercase attributes, so
    /// renaming a property changes that mapping.
    /// </summary>
    public class SFOpportunityObject
    {
        /// <summary>
        /// AccountId, CampaignId and the other id members get no length or format check, so null,
        /// an empty string and any text are all stored as given and kept distinct.
        /// </summary>
        private string accountId;
        public string AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        /// <summary>
        /// This is the only member not typed as string. It is also the only pair where the field
        /// uses a leading underscore and the property a lowercase name.
        /// </summary>
        private attributesObject _attributes;
        public attributesObject attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// CloseDate, like the follow-up, payment and PS created/modified dates below, is plain
        /// text with no fixed format. Comparing two of them as strings orders them by time only
        /// when both use the same zero-padded year-month-day layout.
        /// </summary>
        private string closeDate;
        public string CloseDate
        {
            get { return closeDate; }
            set { closeDate = value; }
        }

        /// <summary>
        /// Amount and the other money members (AESL_Actual_Amount__c, AESL_Transaction_Amount__c)
        /// are strings, so no number format or range is enforced. A value like "1500.00" or "1,500"
        /// is stored as given, and any arithmetic needs the caller to parse it first.
        /// </summary>
        private string amount;
        public string Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        private string aESL_Actual_Amount__c;
        public string AESL_Actual_Amount__c
        {
            get { return aESL_Actual_Amount__c; }
            set { aESL_Actual_Amount__c = value; }
        }

        private string stageName;
        public string StageName
        {
            get { return stageName; }
            set { stageName = value; }
        }

        private string aESL_Subdisposition__c;
        public string AESL_Subdisposition__c
        {
            get { return aESL_Subdisposition__c; }
            set { aESL_Subdisposition__c = value; }
        }

        private string aESL_Next_Follow_up_date__c;
        public string AESL_Next_Follow_up_date__c
        {
            get { return aESL_Next_Follow_up_date__c; }
            set { aESL_Next_Follow_up_date__c = value; }
        }

        private string aESL_Opportunity_Type__c;
        public string AESL_Opportunity_Type__c
        {
            get { return aESL_Opportunity_Type__c; }
            set { aESL_Opportunity_Type__c = value; }
        }

        private string aESL_Payment_Mode__c;
        public string AESL_Payment_Mode__c
        {
            get { return aESL_Payment_Mode__c; }
            set { aESL_Payment_Mode__c = value; }
        }

        private string aESL_Instalment_Tenure__c;
        public string AESL_Instalment_Tenure__c
        {
            get { return aESL_Instalment_Tenure__c; }
            set { aESL_Instalment_Tenure__c = value; }
        }

        private string aESL_Transaction_ID__c;
        public string AESL_Transaction_ID__c
        {
            get { return aESL_Transaction_ID__c; }
            set { aESL_Transaction_ID__c = value; }
        }

        private string aESL_Payment_Date__c;
        public string AESL_Payment_Date__c
        {
            get { return aESL_Payment_Date__c; }
            set { aESL_Payment_Date__c = value; }
        }

        private string aESL_Payment_Type__c;
        public string AESL_Payment_Type__c
        {
            get { return aESL_Payment_Type__c; }
            set { aESL_Payment_Type__c = value; }
        }

        /// <summary>
        /// AESL_Installment_Number__c and AESL_Instalment_Tenure__c are text, not integers. The two
        /// spell the word differently (Installment vs Instalment), and each must be referenced
        /// exactly as written.
        /// </summary>
        private string aESL_Installment_Number__c;
        public string AESL_Installment_Number__c
        {
            get { return aESL_Installment_Number__c; }
            set { aESL_Installment_Number__c = value; }
        }

        private string aESL_Transaction_Amount__c;
        public string AESL_Transaction_Amount__c
        {
            get { return aESL_Transaction_Amount__c; }
            set { aESL_Transaction_Amount__c = value; }
        }

        private string aESL_Payment_Vendor__c;
        public string AESL_Payment_Vendor__c
        {
            get { return aESL_Payment_Vendor__c; }
            set { aESL_Payment_Vendor__c = value; }
        }

        private string aESL_Transaction_Status__c;
        public string AESL_Transaction_Status__c
        {
            get { return aESL_Transaction_Status__c; }
            set { aESL_Transaction_Status__c = value; }
        }

        private string aESL_PS_Created_By__c;
        public string AESL_PS_Created_By__c
        {
            get { return aESL_PS_Created_By__c; }
            set { aESL_PS_Created_By__c = value; }
        }

        private string aESL_PS_Modified_By__c;
        public string AESL_PS_Modified_By__c
        {
            get { return aESL_PS_Modified_By__c; }
            set { aESL_PS_Modified_By__c = value; }
        }

        private string aESL_PS_Created_Date__c;
        public string AESL_PS_Created_Date__c
        {
            get { return aESL_PS_Created_Date__c; }
            set { aESL_PS_Created_Date__c = value; }
        }

        private string aESL_PS_Modified_Date__c;
        public string AESL_PS_Modified_Date__c
        {
            get { return aESL_PS_Modified_Date__c; }
            set { aESL_PS_Modified_Date__c = value; }
        }

        private string aESL_SDID__c;
        public string AESL_SDID__c
        {
            get { return aESL_SDID__c; }
            set { aESL_SDID__c = value; }
        }
        private string aESL_Lead_Type__c;

        public string AESL_Lead_Type__c
        {
            get { return aESL_Lead_Type__c; }
            set { aESL_Lead_Type__c = value; }
        }


        private string aESL_Stream__c;
        public string AESL_Stream__c
        {
            get { return aESL_Stream__c; }
            set { aESL_Stream__c = value; }
        }

        /// <summary>
        /// Members ending in _LK__c or _LKP__c are plain strings like the rest, and this class does
        /// not resolve them to any linked object.
        /// </summary>
        private string aESL_Course_LK__c;
        public string AESL_Course_LK__c
        {
            get { return aESL_Course_LK__c; }
            set { aESL_Course_LK__c = value; }
        }

        private string aESL_Branch_LK__c;
        public string AESL_Branch_LK__c
        {
            get { return aESL_Branch_LK__c; }
            set { aESL_Branch_LK__c = value; }
        }

        private string aESL_Level__c;
        public string AESL_Level__c
        {
            get { return aESL_Level__c; }
            set { aESL_Level__c = value; }
        }

        private string aESL_School_Name__c;
        public string AESL_School_Name__c
        {
            get { return aESL_School_Name__c; }
            set { aESL_School_Name__c = value; }
        }

        private string aESL_Class_LKP__c;
        public string AESL_Class_LKP__c
        {
            get { return aESL_Class_LKP__c; }
            set { aESL_Class_LKP__c = value; }
        }

        private string campaignId;
        public string CampaignId
        {
            get { return campaignId; }
            set { campaignId = value; }
        }

        private string leadSource;
        public string LeadSource
        {
            get { return leadSource; }
            set { leadSource = value; }
        }

        private string loss_Reason__c;
        public string Loss_Reason__c
        {
            get { return loss_Reason__c; }
            set { loss_Reason__c = value; }
        }

        private string aESL_Course_Type_Interested_In__c;
        public string AESL_Course_Type_Interested_In__c
        {
            get { return aESL_Course_Type_Interested_In__c; }
            set { aESL_Course_Type_Interested_In__c = value; }
        }

        /// <summary>
        /// Is_Transfer_Case__c and AESL_Generate_Application_Id__c are strings rather than bool, so
        /// null, empty and any casing of true or false are all accepted and kept apart. Readers
        /// must decide what counts as set.
        /// </summary>
        private string is_Transfer_Case__c;
        public string Is_Transfer_Case__c
        {
            get { return is_Transfer_Case__c; }
            set { is_Transfer_Case__c = value; }
        }
        private string aESL_Generate_Application_Id__c;
        public string AESL_Generate_Application_Id__c
        {
            get { return aESL_Generate_Application_Id__c; }
            set { aESL_Generate_Application_Id__c = value; }
        }

        private string aESL_Application_ID__c;
        public string AESL_Application_ID__c
        {
            get { return aESL_Application_ID__c; }
            set { aESL_Application_ID__c = value; }
        }

        private string aESL_ACAD_PLAN__c;
        public string AESL_ACAD_PLAN__c
        {
            get { return aESL_ACAD_PLAN__c; }
            set { aESL_ACAD_PLAN__c = value; }
        }

        private string aESL_ACAD_PROG__c;
        public string AESL_ACAD_PROG__c
        {
            get { return aESL_ACAD_PROG__c; }
            set { aESL_ACAD_PROG__c = value; }
        }


    }

    /// <summary>
    /// Carries four independent text values: SDID, Message, AddressId and SFID. Each starts null
    /// and is returned exactly as stored, so a reader cannot tell an unset value from one
    /// explicitly set to null.
    /// </summary>
    public class StudentAddressResponse
    {
        private string sDID;
        public string SDID
        {
            get { return sDID; }
            set { sDID = value; }
        }

        /// <summary>
        /// No member here holds a success flag or numeric code, so Message is free text only.
        /// </summary>
        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private string addressId;
        public string AddressId
        {
            get { return addressId; }
            set { addressId = value; }
        }

        private string sFID;
        public string SFID
        {
            get { return sFID; }
            set { sFID = value; }
        }
    }


}
