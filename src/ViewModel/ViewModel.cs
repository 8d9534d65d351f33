/*
 * Holds request, response and record shapes as plain data classes, each a set of private fields
 * exposed through public get/set properties that read and write the field directly. No property
 * validates, trims or converts its value, so a read returns exactly what was last assigned.
 * Unassigned members keep the language defaults: null for strings, zero for int and decimal, false
 * for bool. The classes neither reference nor call one another and share no state, so any property
 * may be set in any order. Only UpdateDataOnPSIDRequestModel has a constructor that sets a value.
 */
#region NameSpaces


#endregion

namespace IxriDor.ViewModel
{
    #region AdmissionFormModel
    /// <summary>
    /// Carries the fields of one admission form record. Every member is a string, including
    /// AES_LATITUDE and AES_LONGITUDE, so coordinates are never parsed or range-checked here; a
    /// caller that needs numbers must convert them itself and handle null or malformed text.
    /// </summary>
    public class AdmissionFormModel
    {
        #region Declaration
        private string _EMPLID;
        private string _AES_LMS_ID;
        private string _AES_SFDC_EMPL_ID;
        private string _AES_OTP;
        private string _AES_STUDENT_PHOTO;
        private string _AES_SESSION;
        private string _AES_PDF_LINK_ID;
        private string _AES_IP_ADDRESS;
        private string _AES_LATITUDE;
        private string _AES_LONGITUDE;


        /// <summary>
        /// These last five fields start a second group in the class; the properties below still
        /// follow the declaration order of all fifteen fields.
        /// </summary>
        private string _ADM_APPL_NBR;
        private string _AES_SFDC_OPPR_ID;
        private string _AES_FORM_STATUS;
        private string _AES_S3_PDF_PATH;
        /// <summary>
        /// AccessToken is stored and returned unchanged like every other field, with no masking or
        /// expiry handling in this class.
        /// </summary>
        private string _AccessToken;

        #endregion

        #region Get/Set

        public string EMPLID { get => _EMPLID; set => _EMPLID = value; }
        public string AES_LMS_ID { get => _AES_LMS_ID; set => _AES_LMS_ID = value; }
        public string AES_SFDC_EMPL_ID { get => _AES_SFDC_EMPL_ID; set => _AES_SFDC_EMPL_ID = value; }
        public string AES_OTP { get => _AES_OTP; set => _AES_OTP = value; }
        public string AES_STUDENT_PHOTO { get => _AES_STUDENT_PHOTO; set => _AES_STUDENT_PHOTO = value; }
        public string AES_SESSION { get => _AES_SESSION; set => _AES_SESSION = value; }
        public string AES_PDF_LINK_ID { get => _AES_PDF_LINK_ID; set => _AES_PDF_LINK_ID = value; }
        public string AES_IP_ADDRESS { get => _AES_IP_ADDRESS; set => _AES_IP_ADDRESS = value; }
        public string AES_LATITUDE { get => _AES_LATITUDE; set => _AES_LATITUDE = value; }
        public string AES_LONGITUDE { get => _AES_LONGITUDE; set => _AES_LONGITUDE = value; }
        public string ADM_APPL_NBR { get => _ADM_APPL_NBR; set => _ADM_APPL_NBR = value; }
        public string AES_SFDC_OPPR_ID { get => _AES_SFDC_OPPR_ID; set => _AES_SFDC_OPPR_ID = value; }
        public string AES_FORM_STATUS { get => _AES_FORM_STATUS; set => _AES_FORM_STATUS = value; }
        public string AES_S3_PDF_PATH { get => _AES_S3_PDF_PATH; set => _AES_S3_PDF_PATH = value; }
        public string AccessToken { get => _AccessToken; set => _AccessToken = value; }

        #endregion


    }
    #endregion

    #region CRM 


    /// <summary>
    /// Holds five string properties whose names and types match five properties of
    /// AdmissionFormModel. Nothing here copies values between the two classes; any such mapping is
    /// done elsewhere, one property at a time.
    /// </summary>
    public class AES_ADMFORM_TBL
    {
        private string _EMPLID;
        private string _AES_LMS_ID;
        private string _AES_SFDC_EMPL_ID;
        private string _AES_SFDC_OPPR_ID;
        private string _ADM_APPL_NBR;

        public string EMPLID { get => _EMPLID; set => _EMPLID = value; }
        public string AES_LMS_ID { get => _AES_LMS_ID; set => _AES_LMS_ID = value; }
        public string AES_SFDC_EMPL_ID { get => _AES_SFDC_EMPL_ID; set => _AES_SFDC_EMPL_ID = value; }
        public string AES_SFDC_OPPR_ID { get => _AES_SFDC_OPPR_ID; set => _AES_SFDC_OPPR_ID = value; }
        public string ADM_APPL_NBR { get => _ADM_APPL_NBR; set => _ADM_APPL_NBR = value; }



    }

    /// <summary>
    /// Holds three string properties, the same names and types as the first three of
    /// AES_ADMFORM_TBL.
    /// </summary>
    public class AES_APPL_TBL
    {
        private string _EMPLID;
        private string _AES_LMS_ID;
        private string _AES_SFDC_EMPL_ID;

        public string EMPLID { get => _EMPLID; set => _EMPLID = value; }
        public string AES_LMS_ID { get => _AES_LMS_ID; set => _AES_LMS_ID = value; }
        public string AES_SFDC_EMPL_ID { get => _AES_SFDC_EMPL_ID; set => _AES_SFDC_EMPL_ID = value; }



    }

    #endregion

    #region UpdateDataOnPSIDRequestModel
    /// <summary>
    /// Carries the values of an update request as strings only. EXAM_DT and STRM are not parsed, so
    /// any date or term format reaches the receiver exactly as set.
    /// </summary>
    public class UpdateDataOnPSIDRequestModel
    {
        #region declaration
        private string _EMPLID;
        private string _AES_LMS_ID;
        private string _AES_STUD_TYPE;
        private string _AES_SD_ID;
        private string _CRSE_ID;
        private string _STRM;
        private string _EXAM_TIME_CODE;
        private string _EXAM_DT;
        private string _AES_FATHER_NAME;
        private string _AES_MOTHER_NAME;
        private string _ACAD_CAREER;
        private string _ACAD_GROUP;
        private string _CAMPUS;
        private string _AES_CLASS_CD;
        private string _AES_EXT_ROLL_NO;
        /// <summary>
        /// _DUMMY is the only field in the file that the class itself initialises.
        /// </summary>
        private string _DUMMY;
        #endregion
        #region constructor
        /// <summary>
        /// Sets DUMMY to the empty string, so a new instance starts with DUMMY as "" and not null,
        /// while every other property starts as null. A caller can still assign null afterwards.
        /// </summary>
        public UpdateDataOnPSIDRequestModel()
        {
            DUMMY = "";
        }


        #endregion
        #region Features


        public string EMPLID { get => _EMPLID; set => _EMPLID = value; }
        public string AES_LMS_ID { get => _AES_LMS_ID; set => _AES_LMS_ID = value; }
        public string AES_STUD_TYPE { get => _AES_STUD_TYPE; set => _AES_STUD_TYPE = value; }
        public string AES_SD_ID { get => _AES_SD_ID; set => _AES_SD_ID = value; }
        public string CRSE_ID { get => _CRSE_ID; set => _CRSE_ID = value; }
        public string STRM { get => _STRM; set => _STRM = value; }
        public string EXAM_TIME_CODE { get => _EXAM_TIME_CODE; set => _EXAM_TIME_CODE = value; }
        public string EXAM_DT { get => _EXAM_DT; set => _EXAM_DT = value; }
        public string AES_FATHER_NAME { get => _AES_FATHER_NAME; set => _AES_FATHER_NAME = value; }
        public string AES_MOTHER_NAME { get => _AES_MOTHER_NAME; set => _AES_MOTHER_NAME = value; }
        public string ACAD_CAREER { get => _ACAD_CAREER; set => _ACAD_CAREER = value; }
        public string ACAD_GROUP { get => _ACAD_GROUP; set => _ACAD_GROUP = value; }
        public string CAMPUS { get => _CAMPUS; set => _CAMPUS = value; }
        public string AES_CLASS_CD { get => _AES_CLASS_CD; set => _AES_CLASS_CD = value; }
        public string AES_EXT_ROLL_NO { get => _AES_EXT_ROLL_NO; set => _AES_EXT_ROLL_NO = value; }

        /// <summary>
        /// DUMMY is the only property here that a default-constructed object gives a non-null
        /// value.
        /// </summary>
        public string DUMMY { get => _DUMMY; set => _DUMMY = value; }

        #endregion
    }
    #endregion
    #region SMSDLR
    /// <summary>
    /// Holds the fields of one SMS delivery report as strings. Timestamps, costs, charges and
    /// counts are kept as text, so sums and comparisons need parsing first. For example, iCharge
    /// "0.50" and iMessageCount "2" must be converted before any arithmetic.
    /// </summary>
    public class SMSDLR
    {

        #region declaration
        private string _sMessageId;
        private string _sMobileNo;
        private string _sStatus;
        private string _sDlrErrCode;
        private string _sSender;
        /// <summary>
        /// _dtSubmit and _dtDone are strings despite their prefix, so no date format is enforced.
        /// </summary>
        private string _dtSubmit;
        private string _dtDone;
        /// <summary>
        /// _iCostPerSms, _iCharge, _iMCCMNC and _iMessageCount are strings despite their prefix, so
        /// empty or non-numeric text is accepted.
        /// </summary>
        private string _iCostPerSms;
        private string _iCharge;
        private string _iMCCMNC;
        private string _iMessageCount;
        private string _sDlrErrExp;
        #endregion
        #region Features
        public string sMessageId { get => _sMessageId; set => _sMessageId = value; }
        public string sMobileNo { get => _sMobileNo; set => _sMobileNo = value; }
        public string sStatus { get => _sStatus; set => _sStatus = value; }
        public string sDlrErrCode { get => _sDlrErrCode; set => _sDlrErrCode = value; }
        public string sSender { get => _sSender; set => _sSender = value; }
        public string dtSubmit { get => _dtSubmit; set => _dtSubmit = value; }
        public string dtDone { get => _dtDone; set => _dtDone = value; }
        public string iCostPerSms { get => _iCostPerSms; set => _iCostPerSms = value; }
        public string iCharge { get => _iCharge; set => _iCharge = value; }
        public string iMCCMNC { get => _iMCCMNC; set => _iMCCMNC = value; }
        public string iMessageCount { get => _iMessageCount; set => _iMessageCount = value; }
        public string sDlrErrExp { get => _sDlrErrExp; set => _sDlrErrExp = value; }




        #endregion

    }
    #endregion

    #region SignUp
    /// <summary>
    /// Wraps a single email string with no format check; an empty or null value is stored as given.
    /// </summary>
    public class SignUp
    {
        #region "Declaration
        private string _email;

        #endregion

        #region "Constructor"

        #endregion

        #region "Properties"
        public string email { get => _email; set => _email = value; }
        #endregion
    }
    #endregion
    #region SavePSID
    /// <summary>
    /// Pairs a numeric uid with a psid string. uid is an int here but a string in
    /// CreateUserResponse, ValidateCouponRequest and AddCartReuqest, so a value moving between
    /// these classes must be converted. For example, "42" parses to 42, while null or non-numeric
    /// text cannot be parsed.
    /// </summary>
    public class SavePSID
    {
        #region "Declaration"

        /// <summary>
        /// Defaults to 0 when not assigned, so an unset uid cannot be told apart from a real 0.
        /// </summary>
        private int _uid;
        private string _psid;
        #endregion

        #region "Constructor"

        #endregion

        #region "Properties"
        public int uid { get => _uid; set => _uid = value; }
        public string psid { get => _psid; set => _psid = value; }
        #endregion


    }
    #endregion

    #region CreateUserResponse
    /// <summary>
    /// Holds three strings; uid is text here, unlike the int in SavePSID.
    /// </summary>
    public class CreateUserResponse
    {

        #region "Declarations"
        private string _username;
        private string _email;
        private string _uid;
        #endregion

        #region "Properties"
        public string username { get => _username; set => _username = value; }
        public string email { get => _email; set => _email = value; }
        public string uid { get => _uid; set => _uid = value; }
        #endregion

    }
    #endregion

    #region AddToCart
    /// <summary>
    /// Both members are ints that default to 0 when not set. AddCartReuqest carries product and
    /// subscription values as strings, so moving values between the two classes needs parsing and
    /// formatting.
    /// </summary>
    public class AddToCart
    {

        #region "Declaration"

        private int _product_nid;
        private int _subscription_type;
        #endregion

        #region "Constructors"

        #endregion

        #region "Properties"
        public int product_nid { get => _product_nid; set => _product_nid = value; }
        public int subscription_type { get => _subscription_type; set => _subscription_type = value; }
        #endregion

    }
    #endregion
    #region Coupens
    /// <summary>
    /// Holds a single coupon string with no format or case rule applied.
    /// </summary>
    public class Coupens
    {
        #region "Declaration"
        private string _coupon;
        #endregion

        #region "Constructors"

        #endregion

        #region "Properties"
        public string coupon { get => _coupon; set => _coupon = value; }
        #endregion


    }
    #endregion
    #region RemoveFromCart
    /// <summary>
    /// cartitem_id is kept as a string, unlike the int CartID in AddCartReuqest.
    /// </summary>
    public class RemoveFromCart
    {
        #region "Declaration"
        private string _cartitem_id;

        #endregion

        #region "Constructor"

        #endregion

        #region "Properties"

        public string cartitem_id { get => _cartitem_id; set => _cartitem_id = value; }
        #endregion


    }
    #endregion

    #region ValidateCouponRequest
    /// <summary>
    /// Groups a coupon with a uid and a CartID, all three strings.
    /// </summary>
    public class ValidateCouponRequest
    {
        #region "Declaration"
        private string _coupon;
        private string _uid;
        /// <summary>
        /// CartID is a string here but an int in AddCartReuqest, so "7" here corresponds to 7
        /// there.
        /// </summary>
        private string _CartID;

        #endregion

        #region "Constructor"

        #endregion

        #region "Properties"
        public string coupon { get => _coupon; set => _coupon = value; }
        public string uid { get => _uid; set => _uid = value; }
        public string CartID { get => _CartID; set => _CartID = value; }
        #endregion


    }
    #endregion

    #region AddCartReuqest
    /// <summary>
    /// Gathers cart line data. Price, product type and subscription type are strings and are not
    /// checked against each other, so the same product could carry conflicting values.
    /// </summary>
    public class AddCartReuqest
    {

        #region "Declaration"
        private string _productID;
        private string _subType;
        private string _uid;
        /// <summary>
        /// Defaults to false when not assigned; this class never reads it.
        /// </summary>
        private bool _isSyncToDB;
        private string _EmailID;
        private string _CartReferenceID;
        private string _prodPrice;
        private string _prodSubType;
        private string _prodType;
        /// <summary>
        /// An int that defaults to 0 when unset, so 0 does not show whether a cart id was ever
        /// given.
        /// </summary>
        private int _CartID;
        private string _SKU;
        #endregion

        #region "Constructor"

        #endregion

        #region "Properties"
        public string productID { get => _productID; set => _productID = value; }
        public string subType { get => _subType; set => _subType = value; }
        public string uid { get => _uid; set => _uid = value; }
        public bool isSyncToDB { get => _isSyncToDB; set => _isSyncToDB = value; }
        public string EmailID { get => _EmailID; set => _EmailID = value; }
        public string CartReferenceID { get => _CartReferenceID; set => _CartReferenceID = value; }
        public string prodPrice { get => _prodPrice; set => _prodPrice = value; }
        public string prodSubType { get => _prodSubType; set => _prodSubType = value; }
        public string prodType{ get => _prodType; set => _prodType = value; }
        public int CartID { get => _CartID; set => _CartID = value; }
        public string SKU{ get => _SKU; set => _SKU = value; }

        #endregion

    }
    #endregion

    #region CoupenDetails
    /// <summary>
    /// Holds three decimal amounts that are set independently. Nothing here computes PayableAmount
    /// from TotalCartAmount and DiscountAmount, so any relation between them holds only if the
    /// caller keeps it.
    /// </summary>
    public class CoupenDetails
    {
        #region "Declaration"
        /// <summary>
        /// decimal stores base-ten amounts exactly, so a value such as 0.10 does not gain the
        /// rounding drift a double would.
        /// </summary>
        private decimal _TotalCartAmount;
        private decimal _DiscountAmount;
        private decimal _PayableAmount;

        #endregion


        #region "Constructor"

        #endregion

        #region "Properties"
        public decimal TotalCartAmount { get => _TotalCartAmount; set => _TotalCartAmount = value; }
        public decimal DiscountAmount { get => _DiscountAmount; set => _DiscountAmount = value; }
        public decimal PayableAmount { get => _PayableAmount; set => _PayableAmount = value; }
        #endregion

    }
    #endregion
}
