/*
 * Defines three record shapes: a pre-lead record, an installment detail and a concession entry.
 * Each constructor creates its own attributes object and stamps it with a fixed type string. Every
 * other member is a plain settable property, mostly strings, so amounts, percentages and flags
 * travel as text and are neither parsed nor validated here. The installment and concession shapes
 * both carry Voucher_Id__c, and the pre-lead shape carries AESL_Voucher_Id__c.
 */
namespace IxriDor.ViewModel
{
    public class LMSByPassPreModel
    {
        /// <summary>
        /// Creating attributes here means a new instance never starts with a null attributes
        /// object, and its type is Pre_Lead_Table__c; assigning another attributes object through
        /// the setter replaces that type.
        /// </summary>
        public LMSByPassPreModel()
        {
            attributes = new attributes();
            attributes.type = "Pre_Lead_Table__c";
        }

        public attributes attributes { get; set; }
        public string firstname__c { get; set; }
        public string lastname__c { get; set; }
        public string Email__c { get; set; }

        /// <summary>
        /// Typed as object rather than a date, so whatever a caller assigns, whether a string, a
        /// DateTime or null, is kept as is.
        /// </summary>
        public object AESL_Date_Of_Birth__c { get; set; }
        public string Company__c { get; set; }
        public string AESL_Gender__c { get; set; }
        public string AESL_Father_s_Name__c { get; set; }
        public string AESL_Mother_s_Name__c { get; set; }
        public string AESL_Father_s_Mobile_Number__c { get; set; }
        
        public string SchoolName__c { get; set; }

        public string AESL_Father_Occupation__c { get; set; }
        public string AESL_Transaction_ID__c { get; set; }
        public string AESL_Payment_Mode__c { get; set; }
        public string AESL_Payment_URL__c { get; set; }
        public string Request_Type__c { get; set; }
        /// <summary>
        /// Also object-typed, like AESL_Date_Of_Birth__c, so no date format is imposed here.
        /// </summary>
        public object AESL_Payment_Date__c { get; set; }
        public string AESL_Payment_Type__c { get; set; }
        /// <summary>
        /// The amount is a string, so no numeric range or rounding applies in this class.
        /// </summary>
        public string AESL_Transaction_Amount__c { get; set; }
        public string AESL_Payment_Vendor__c { get; set; }
        public string Paymnent_Link_Id__c { get; set; }
        public string RequestCallBackUrl__c { get; set; }
        public string Website_Order_Id__c { get; set; }
        public string AESPL_Father_Email__c { get; set; }
        public string AESL_Voucher_Id__c { get; set; }
        public string Class_Studying__c { get; set; }
        public string TransactionStatus__c { get; set; }
        public string RegisteredEmail__c { get; set; }
        public string RegisteredMobile__c { get; set; }
        public string RegisteredPwd__c { get; set; }
        /// <summary>
        /// IsPSID__c is a string, not a bool, so its accepted values are not fixed here.
        /// </summary>
        public string IsPSID__c { get; set; }
        public string WebUid__c { get; set; }
        public string Course_ID__c { get; set; }
        public string Stream__c { get; set; }
        public string Term__c { get; set; }
        public string Cource_Class__c { get; set; }
        public string Branch_Code__c { get; set; }
        public string Academic_Career__c { get; set; }
        public string GCLID__c { get; set; }
        public string SubscriptionType__c { get; set; }
        public string SubscriptionId__c { get; set; }
        public string Address_1__c { get; set; }
        public string Address_2__c { get; set; }
        public string Address_Type__c { get; set; }

        public string AESL_City__c { get; set; }
        public string AESL_Country__c { get; set; }
        public string AESL_State__c { get; set; }
        public string AESL_Area_Code__c { get; set; }
        public string AESL_UTM_Campaign__c { get; set; }
        public string AESL_UtmId__c { get; set; }
        public string AESL_UTM_Medium__c { get; set; }
        public string AESL_UTM_Other1__c { get; set; }
        public string AESL_UTM_Other2__c { get; set; }
        public string AESL_UTM_Other3__c { get; set; }
        public string AESL_UTM_Source__c { get; set; }
        public string priority__c { get; set; }
        public string WebEngageId__c { get; set; }
        /// <summary>
        /// A bool defaults to false, so an unset instance reads as not verified, whereas
        /// WhatsAppFlag__c is a string with no such default.
        /// </summary>
        public bool AESL_OTP_Verified__c { get; set; }
        public string AESL_Campaign_Name__c { get; set; }
        public string WhatsAppFlag__c { get; set; }
        public string SignupType__c { get; set; }
        public string LeadSource__c { get; set; }
        public string AESL_Student_Image_Url__c { get; set; }

        public string AESL_PDF_Path__c { get; set; }
    }

    public class installment_details
    {
        /// <summary>
        /// Same pattern as LMSByPassPreModel, with the attributes type set to
        /// Installment_detail_Table__c.
        /// </summary>
        public installment_details()
        {
            attributes = new attributes();
            attributes.type = "Installment_detail_Table__c";
        }
        public attributes attributes { get; set; }
        /// <summary>
        /// Amount and tax fields are all strings, and nothing here ties the displayed amount to the
        /// original amount plus tax.
        /// </summary>
        public string AESL_Amount_To_Display__c { get; set; }
        public string AESL_Fee_Type__c { get; set; }
        public string AESL_Item_Type__c { get; set; }
        public string AESL_Original_Amount__c { get; set; }
        public string AESL_Tax__c { get; set; }
        public string Voucher_Id__c { get; set; }
    }

    public class concession_table
    {
        /// <summary>
        /// Starts each concession entry with an attributes object typed Concession_Table__c.
        /// </summary>
        public concession_table()
        {
            attributes = new attributes();
            attributes.type = "Concession_Table__c";
        }
        public attributes attributes { get; set; }
        public string AESL_CATEGORY__c { get; set; }
        public string AESL_CATEGORY_CD__c { get; set; }
        public string AESL_Category_CD2__c { get; set; }
        /// <summary>
        /// Percentage and year are strings, so no range such as 0 to 100 is checked.
        /// </summary>
        public string AESL_Percentage__c { get; set; }
        public string Voucher_Id__c { get; set; }
        public string AESL_Year__c { get; set; }
        /// <summary>
        /// Six bool flags choose which fee kinds the concession covers; each defaults to false, so
        /// a new entry covers none until flags are set.
        /// </summary>
        public bool Concession_on_tuition_fees__c { get; set; }
        public bool Concession_on_technology__c { get; set; }
        public bool Concession_on_admission__c { get; set; }
        public bool Concession_on_exam_fees__c { get; set; }
        public bool Concession_on_registration__c { get; set; }
        public bool Concession_on_Classroom__c { get; set; }
    }
}
