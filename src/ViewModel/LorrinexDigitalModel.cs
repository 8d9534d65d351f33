/*
 * Defines mutable data-carrying types for leads, locations, admissions, payments, application
 * records and external user provisioning, with no logic beyond plain get/set pairs. Wrapper types
 * hold a single data or records list of row types. Admission types form a tree: a request at the
 * root, with lists of products, addresses, discounts and installments below. Nearly every value is
 * a string, including dates, amounts and flags, so parsing and checking fall to whoever fills or
 * reads these objects. No type shares state or needs a call order, and each new instance has every
 * member null except two bools, which start false.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Container for the plain data shapes exchanged by the enrolment service; every shape is
    /// nested here, so a reference from outside must be written as LorrinexDigitalModel.Country and
    /// so on, and renaming the outer class changes every such reference.
    /// </summary>
    public class LorrinexDigitalModel
    {
        /// <summary>
        /// One row of the country list. CountryCode is the key that State and City rows repeat to
        /// point at their parent. No type here overrides Equals, so two Country objects with the
        /// same code are still unequal under == and Equals, and de-duplicating needs a comparison
        /// on CountryCode.
        /// </summary>
        public class Country
        {
            public string CountryCode;
            public string CountryName;
        }
        /// <summary>
        /// Wrapper whose only member is the data list. A fresh instance has data null rather than
        /// empty, so code reading it before assignment must check for null before iterating.
        /// </summary>
        public class CountryModel
        {
            public List<Country> data;
        }
        /// <summary>
        /// Follows the same wrapper pattern as CountryModel, holding State rows. Nothing restricts
        /// the list to one country, so narrowing to one country means filtering on each row's
        /// CountryCode.
        /// </summary>
        public class StateModel
        {
            public List<State> data;
        }
        /// <summary>
        /// Nothing here makes StateCode unique across countries, so matching on StateCode alone may
        /// return rows from more than one country. The pair CountryCode and StateCode together
        /// identifies a state.
        /// </summary>
        public class State
        {
            public string CountryCode;
            public string StateCode;
            public string StateName;
        }

        public class CityModel
        {
            public List<City> data;
        }

        /// <summary>
        /// Carries both parent codes, so a City row can be placed without a separate lookup. For
        /// example, a row whose CountryCode and StateCode equal a State's two codes belongs under
        /// that State.
        /// </summary>
        public class City
        {
            public string CountryCode;
            public string StateCode;
            public string CityCode;
            public string CityName;
        }

        public class StreamModel
        {
            public List<Stream> data;
        }

        /// <summary>
        /// Stream rows are flat code and name pairs with no parent code, unlike State and City.
        /// </summary>
        public class Stream
        {
            public string StreamCode;
            public string StreamName;
        }

        /// <summary>
        /// Besides its code and name, each row carries LMSClass as a third independent string.
        /// LMSNIDDetails also has an LMSClass member, and nothing here ties the two together.
        /// </summary>
        public class ClassStudying
        {
            public string ClassCode;
            public string ClassName;
            public string LMSClass;
        }
        /// <summary>
        /// Wrapper for class rows. It follows the data-list pattern but is named ...List rather
        /// than ...Model.
        /// </summary>
        public class ClassStudyingList
        {
            public List<ClassStudying> data;
        }

        /// <summary>
        /// The naming is reversed from the location types: Course is the wrapper holding the data
        /// list, and CourseModel is the single row. So Course corresponds to CountryModel, and
        /// CourseModel to Country.
        /// </summary>
        public class Course
        {
            public List<CourseModel> data;
        }

        /// <summary>
        /// Each row ties a Term, Centerid and Courseid to a Stream and a Class, all as strings.
        /// Centerid differs in case from CenterId on the request types, so a case-sensitive name
        /// match would not pair them.
        /// </summary>
        public class CourseModel
        {
            public string Term;
            public string Centerid;
            public string Courseid;
            public string Stream;
            public string Class;
        }


        /// <summary>
        /// Flat request for creating a lead. It holds contact details, the chosen class, stream and
        /// centre, the product and batch, and the Utm and campaign tracking values, all as strings.
        /// The AccessToken travels inside the body with the data. Nothing here marks any member as
        /// required, so an unset value stays null.
        /// </summary>
        public class LeadRequest
        {

            public string AccessToken;
            public string FirstName;
            public string LastName;
            public string Mobile;
            public string Email;
            public string ClassStudying;
            /// <summary>
            /// Inside LeadRequest, the simple names Stream and ClassStudying resolve to these
            /// string fields, not to the nested row types of the same names. Code added here that
            /// needs a row type must write LorrinexDigitalModel.Stream or
            /// LorrinexDigitalModel.ClassStudying.
            /// </summary>
            public string Stream;
            public string CenterId;
            public string ApplicationType;
            public string ProductID;
            public string ProductSubscriptionId;
            public string ProductSubscriptionType;
            public string ProductBatchTime;
            public string ProductBatchDate;
            public string UtmSource;
            public string UtmId;
            public string UtmMedium;
            public string UtmCampaign;
            public string GCLID;
            public string UtmOther1;
            public string UtmOther2;
            public string UtmOther3;
            public string CampaignId;
            public string Term;
            /// <summary>
            /// Held as a plain string. This type neither checks that it is a well-formed URL nor
            /// calls it.
            /// </summary>
            public string RequestCallBackUrl;
            /// <summary>
            /// LeadResponse, LeadCallBack and TrybyteResponse each also carry a UID string. Nothing
            /// in these types links them, so any pairing is done by comparing the string values.
            /// </summary>
            public string UID;
            public string CourseClass;
        } 

        /// <summary>
        /// StatusCode is text rather than a number or bool, so readers decide success by comparing
        /// the code's characters.
        /// </summary>
        public class LeadResponse 
        {
            public string UID;
            public string StatusCode;
            public string Message;
        }

        /// <summary>
        /// Pairs a pass/fail flag with a message. Validate defaults to false, so a new instance
        /// reads as failed until something sets it to true.
        /// </summary>
        public class LeadValidation
        {
            public bool Validate;
            public string Message;
        }


        #region Proxy

        /// <summary>
        /// Callback shape with three identifiers as strings. USID and SDID reappear in
        /// AdmissionRequest, AdmissionProducdetails, AdmissionResponse and TransactionUpdate.
        /// </summary>
        public class LeadCallBack
        {
            public string UID;
            public string  USID;
            public string  SDID;

        }
        
        /// <summary>
        /// Root of an admission: student and parent details and one payment sit at the top level,
        /// with a list of products and a list of addresses below. ProductDetails and Address both
        /// start null. Code building a request must create both lists before adding rows, and code
        /// reading one must handle null as well as empty.
        /// </summary>
        public class AdmissionRequest
        {
            public string AccessToken;
            public string USID;
            public string FirstName;
            public string LastName;
            public string Mobile;
            public string Email;
            public string FatherEmail;
            public string DOB;
            public string Gender;
            public string FatherName;
            public string MotherName;
            public string FatherNumber;
            public string SchoolName;
            public string FatherOccupation;
            /// <summary>
            /// These payment members describe a single transaction for the whole request. A request
            /// covering several products still records one Transaction_Id and one
            /// Transaction_Amount, while per-product amounts live in each AdmissionProducdetails
            /// row.
            /// </summary>
            public string Payment_Mode;
            public string Payment_Url;
            public string Instalment_Tenure;
            public string Transaction_Id;
            public string Payment_Date;
            public string Payment_Type;
            /// <summary>
            /// Amount held as text. For example, "1500.00" and "1500" are different strings, so an
            /// equality check on this member compares text, not value.
            /// </summary>
            public string Transaction_Amount;
            public string Payment_Vendor;
            public string VoucherId;
            /// <summary>
            /// Spelled Paymnent_Link_Id here and in SFAdmissionRequest. Any name-based binding must
            /// use exactly this spelling, and it will not match AdmissionData.PaymentLinkId.
            /// </summary>
            public string Paymnent_Link_Id;
            /// <summary>
            /// Several products can be admitted in one request. Each row carries its own SDID,
            /// pricing, concessions, discounts and installments.
            /// </summary>
            public List<AdmissionProducdetails> ProductDetails;
            /// <summary>
            /// The address row type is shared with SFAdmissionRequest, so a change to
            /// StudentAddressBySdid alters both request shapes.
            /// </summary>
            public List<StudentAddressBySdid> Address;
            /// <summary>
            /// Uses the same three exam location names as LMSExtraArgs. AdmissionProducdetails
            /// separately holds an ExamLocationInfo string per product.
            /// </summary>
            public string Exam_State;
            public string Exam_City;
            public string Exam_Center;
            public string Website_Order_Id;

            /// <summary>
            /// From here on, many members are properties over private backing fields instead of
            /// public fields. The accessors add no checks, so callers see field-like behaviour.
            /// Reflection-based tools, however, see two kinds of member, and a serializer set to
            /// read only properties or only fields would treat the two groups differently.
            /// </summary>
            private string _RegisteredEmail;
            public string RegisteredEmail { get { return _RegisteredEmail; } set { _RegisteredEmail = value; } }
            private string _RegisteredMobile;
            public string RegisteredMobile { get { return _RegisteredMobile; } set { _RegisteredMobile = value; } }
            private string _RegisteredPwd;
            public string RegisteredPwd { get { return _RegisteredPwd; } set { _RegisteredPwd = value; } }

            private string _ExamDate;
            public string ExamDate { get { return _ExamDate; } set { _ExamDate = value; } }

            private string _RollNo;
            public string RollNo { get { return _RollNo; } set { _RollNo = value; } }

            private string _SsoUsername;
            public string SsoUsername { get { return _SsoUsername; } set { _SsoUsername = value; } }

            public string TransactionStatus;
            private string _mnUid;
            public string mnUid { get { return _mnUid; } set { _mnUid = value; } }
            private string _status;
            /// <summary>
            /// Lower-case status is separate from the TransactionStatus field above. Both are free
            /// text, and nothing here keeps them consistent.
            /// </summary>
            public string status { get { return _status; } set { _status = value; } }
            public string RequestCallBackUrl;
            public string RequestType;
            /// <summary>
            /// Flag held as a string, not a bool, so its accepted values are whatever the writer
            /// and reader agree on. No parsing happens here.
            /// </summary>
            public string IsPSID;
            public string PSID;
            public string ClassStudyingIn; 
            private string _WebUid;
            public string WebUid { get { return _WebUid; } set { _WebUid = value; } }
            private string _WebEngageId;
            public string WebEngageId { get { return _WebEngageId; } set { _WebEngageId = value; } }
            private string _WhatsAppPhone;
            public string WhatsAppPhone { get { return _WhatsAppPhone; } set { _WhatsAppPhone = value; } }
            private string _WhatsAppFlag;
            public string WhatsAppFlag { get { return _WhatsAppFlag; } set { _WhatsAppFlag = value; } }

            //for Sales Force
            public string isExpired;
            private string _StudentImageUrl;
            public string StudentImageUrl { get { return _StudentImageUrl; } set { _StudentImageUrl = value; } }
            private string _PDFPath;
            public string PDFPath { get { return _PDFPath; } set { _PDFPath = value; } }

        }

        /// <summary>
        /// One product inside an admission. It combines the product and batch choice, tracking
        /// values, prices, concession and approval values, and nested discount and installment
        /// lists. No member is derived from another, so ProductPrice "1000", TotalDiscountAmount
        /// "200" and AfterDiscountPrice "900" can coexist; consistency depends on whoever fills the
        /// row.
        /// </summary>
        public class AdmissionProducdetails
        {
            public string SDID;
            /// <summary>
            /// Inside this type, the simple name Stream means this field, not the nested Stream row
            /// type. Code added here must write LorrinexDigitalModel.Stream to reach the type.
            /// </summary>
            public string Stream;
            public string CenterId;
            public string ApplicationType;
            public string ProductId;
            public string SubscriptionType;
            public string SubscriptionId;
            /// <summary>
            /// The start and end times sit beside the ProductBatchTime property further down. All
            /// three are independent strings, and none is computed from the others.
            /// </summary>
            public string ProductBatchStartTime;
            public string ProductBatchEndTime;
            public string ProductBatchDate;
            public string Term;
            public string ClassCourse;
            public string Lead_Priority;
            /// <summary>
            /// These tracking values repeat LeadRequest's GCLID, Utm and CampaignId members name
            /// for name, so a lead's values can be copied onto each product row by name.
            /// </summary>
            public string GCLID;
            public string UtmSource;
            public string UtmId;
            public string UtmMedium;
            public string UtmCampaign;
            public string UtmOther1;
            public string UtmOther2;
            public string UtmOther3;
            public string CampaignId;
            public string ProductPrice;
            public string TotalDiscountAmount;
            public string AfterDiscountPrice;
            public string AcadPlan;
            public string AcadPrgm;
            public string IsApplication;
            public string ApplicationNumber;
            //payment
            public string PaymentSourceERP;
            public string Created_By;
            public string Created_date;
            public string Inquiry_Date;
            public string Follow_up_date;
            public string InquiryType;
            public string Source;
            public string Career;
            public string Lead_Type;
            public string Selling_Branch;
            /// <summary>
            /// Holds five concession amounts per product as text. They are separate from
            /// DiscountDetails, and nothing here sums them into TotalDiscountAmount.
            /// </summary>
            public string Concession_on_tuition_fees;
            public string Concession_on_technology;
            public string Concession_on_admission;
            public string Concession_on_exam_fees;
            public string Concession_on_registration;
            /// <summary>
            /// Three approval values stored side by side as strings. Nothing here requires a higher
            /// level to be set only after a lower one.
            /// </summary>
            public string APPROVAL_LEVEL1;
            public string APPROVAL_LEVEL2;
            public string APPROVAL_LEVEL3;
            public string TotalProductPrice;
            public string OriginalInstallmentAmount;
            public string ClassStudyingIn;
            public string ExamLocationInfo;
            private string _product_sku;
            public string product_sku { get { return _product_sku; } set { _product_sku = value; } }
            private string _ProductBatchTime;
            public string ProductBatchTime { get { return _ProductBatchTime; } set { _ProductBatchTime = value; } } 






            /// <summary>
            /// Starts null like every list here. A product with no discounts may come with a null
            /// list or an empty one, so readers should accept both.
            /// </summary>
            public List<Discount> DiscountDetails;
            public List<Installment> InstallmentDetails;
            public string ProductVoucherId;
            
            //Proxy
            private string _mnSku;
            public string mnSku { get { return _mnSku; } set { _mnSku = value; } } 
            /// <summary>
            /// Per-product identifiers for several outside systems, each a separate string.
            /// ApplicationModel has the same LearntronBatchId, LearntronSKU, TBSKU and WizIqSku
            /// names, and CreateTrybyteUserModel has TBSKU and WizIqSku, so these values can be
            /// carried across by name.
            /// </summary>
            public string ERPCourseId;
            public string LearntronBatchId;
            public string LearntronSKU;
            public string TBSKU;
            public string WizIqSku;
            //Buy Today now
            private string _PaymentPyablefor;
            /// <summary>
            /// A property here but a plain field in SFAdmissionProducdetails, as is
            /// discountPercentage. A tool that maps only properties to properties would skip these
            /// two when copying between the types.
            /// </summary>
            public string PaymentPyablefor { get { return _PaymentPyablefor; } set { _PaymentPyablefor = value; } }

            private string _discountPercentage;
            public string discountPercentage { get { return _discountPercentage; } set { _discountPercentage = value; } }


            private string _ACSTExamMode;
            /// <summary>
            /// ApplicationModel has ACSTExamMode and ACSTCenter as properties with the same names.
            /// </summary>
            public string ACSTExamMode { get { return _ACSTExamMode; } set { _ACSTExamMode = value; } }
            private string _ACSTCenter;
            public string ACSTCenter { get { return _ACSTCenter; } set { _ACSTCenter = value; } }
        }

        /// <summary>
        /// One discount line, with a three-level category and a code. DiscountAmount is text, so
        /// summing lines means parsing each one, and a blank or non-numeric value is for the reader
        /// to handle.
        /// </summary>
        public class Discount
        {
            public string DiscountAmount;
            public string ConcesssionCategory;
            public string ConcesssionSubCategory;
            public string ConcesssionSubSubCategory;
            public string CoupanCode;
            public string DocumentLink;
        }

        /// <summary>
        /// One installment line. The amounts are independent strings, and IsDiscount and IsPayable
        /// are string flags. For example, InstallmentAmount "500" with Discount "50" does not make
        /// AmountAfterDiscount "450" unless the producer writes it.
        /// </summary>
        public class Installment
        {
            public string InstallmentAmount;
            /// <summary>
            /// Inside Installment, the simple name Discount means this field. Code added here that
            /// needs the Discount row type must qualify it as LorrinexDigitalModel.Discount.
            /// </summary>
            public string Discount;
            public string AmountAfterDiscount;
            public string ItemTypeName;
            public string Itemtype;
            public string IsDiscount;
            public string IsPayable;
        }

        /// <summary>
        /// One address line, typed by Address_Type. City, State and Country are plain strings, not
        /// the City, State and Country row types, so nothing ties them to the location lists'
        /// codes.
        /// </summary>
        public class StudentAddressBySdid
        {
            public string Address1;
            public string Address2;
            public string Address_Type;
            public string City;
            public string State;
            public string Country;
            public string Pincode;
        }

        /// <summary>
        /// A counterpart of AdmissionRequest with fewer members, all of them public fields. It
        /// lacks AccessToken, the registration and exam members, RollNo, SsoUsername, mnUid,
        /// status, WebUid and WhatsAppPhone, and it adds WebEngageId__c. A name-based copy from
        /// AdmissionRequest fills only matching names, so WebEngageId__c needs its own assignment
        /// from WebEngageId.
        /// </summary>
        public class SFAdmissionRequest
        {
            public string USID;
            public string FirstName;
            public string LastName;
            public string Mobile;
            public string Email;
            public string FatherEmail;
            public string DOB;
            public string Gender;
            public string FatherName;
            public string MotherName;
            public string FatherNumber;
            public string SchoolName;
            public string FatherOccupation;
            public string Payment_Mode;
            public string Payment_Url;
            public string Instalment_Tenure;
            public string Transaction_Id;
            public string Payment_Date;
            public string Payment_Type;
            public string Transaction_Amount;
            public string Payment_Vendor;
            public string VoucherId;
            public string Paymnent_Link_Id;
            /// <summary>
            /// Products use SFAdmissionProducdetails, while the address list shares
            /// StudentAddressBySdid with AdmissionRequest.
            /// </summary>
            public List<SFAdmissionProducdetails> ProductDetails;
            public List<StudentAddressBySdid> Address;
            public string TransactionStatus;
            public string RequestCallBackUrl;
            public string RequestType;
            public string IsPSID;
            public string PSID;
            public string ClassStudyingIn;
            public string Website_Order_Id;
            //for Sales Force
            public string isExpired;
            public string WebEngageId__c;
            public string WhatsAppFlag;
            
        }

        /// <summary>
        /// Per-product counterpart of AdmissionProducdetails. It drops ApplicationType,
        /// SubscriptionType, SubscriptionId, PaymentSourceERP, product_sku, ProductBatchTime,
        /// mnSku, ERPCourseId, the per-system SKU and batch members, and the ACST properties. All
        /// of its remaining members are public fields.
        /// </summary>
        public class SFAdmissionProducdetails
        {
            public string SDID;
            public string Stream;
            public string CenterId;
            public string ProductId;
            public string ProductBatchStartTime;
            public string ProductBatchEndTime;
            public string ProductBatchDate;
            public string Term;
            public string ClassCourse;
            public string Lead_Priority;
            public string GCLID;
            public string UtmSource;
            public string UtmId;
            public string UtmMedium;
            public string UtmCampaign;
            public string UtmOther1;
            public string UtmOther2;
            public string UtmOther3;
            public string CampaignId;
            public string ProductPrice;
            public string TotalDiscountAmount;
            public string AfterDiscountPrice;
            public string AcadPlan;
            public string AcadPrgm;
            public string IsApplication;
            public string ApplicationNumber;
            public string Created_By;
            public string Created_date;
            public string Inquiry_Date;
            public string Follow_up_date;
            public string InquiryType;
            public string Source;
            public string Career;
            public string Lead_Type;
            public string Selling_Branch;
            public string Concession_on_tuition_fees;
            public string Concession_on_technology;
            public string Concession_on_admission;
            public string Concession_on_exam_fees;
            public string Concession_on_registration;
            public List<Discount> DiscountDetails;
            public List<Installment> InstallmentDetails;

            public string APPROVAL_LEVEL1;
            public string APPROVAL_LEVEL2;
            public string APPROVAL_LEVEL3;
            public string TotalProductPrice;
            public string OriginalInstallmentAmount;
            public string ClassStudyingIn;

            //Proxy
            public string ProductVoucherId;
            public string PaymentPyablefor;
            public string discountPercentage;
            public string ExamLocationInfo;
            



        }

        /// <summary>
        /// Matches StudentAddressBySdid member for member, but it is a separate type. An instance
        /// of one cannot be assigned to a variable of the other, so converting needs a copy of each
        /// field.
        /// </summary>
        public class SFStudentAddressBySdid
        {
            public string Address1;
            public string Address2;
            public string Address_Type;
            public string City;
            public string State;
            public string Country;
            public string Pincode;
        }

        /// <summary>
        /// Status update for one transaction, carrying USID, SDID and VoucherId. TransStatus and
        /// TransactionDate are text, so no status set or date format is enforced here.
        /// </summary>
        public class TransactionUpdate
        {
            public string USID;
            public string SDID;
            public string VoucherId;
            public string TransStatus;
            public string TransactionDate;
            public string TransactionId;
            public string TransactionSource;
        }




        /// <summary>
        /// Identifiers returned for an admission, all as properties. ProductNID also appears on
        /// ProductMapping, and product_sku also appears on AdmissionProducdetails.
        /// </summary>
        public class AdmissionResponse
        {
            private string _USID;
            public string USID { get { return _USID; } set { _USID = value; } }
            private string _SDID;
            public string SDID { get { return _SDID; } set { _SDID = value; } }
            private string _ProductNID;
            public string ProductNID { get { return _ProductNID; } set { _ProductNID = value; } }
            private string _PSID;
            public string PSID { get { return _PSID; } set { _PSID = value; } }
            private string _product_sku;
            public string product_sku { get { return _product_sku; } set { _product_sku = value; } }
            private string _Email;
            public string Email { get { return _Email; } set { _Email = value; } }
        }

        /// <summary>
        /// Application record for one SDID, with concession values, approval levels, per-system
        /// SKUs and two nested tables. It mixes public fields and properties, so the
        /// field-versus-property note on AdmissionRequest applies here too.
        /// </summary>
        public class ApplicationModel
        {
            public string SDID;
            public string Institution;
            public string Career;
            private string _ClassCourse;
            public string ClassCourse { get { return _ClassCourse; } set { _ClassCourse = value; } }
            private string _Stream;
            public string Stream { get { return _Stream; } set { _Stream = value; } }
            public string Term;
            public string Campus;
            public string Course_Id;
            public string Concession_on_tuition_fees;
            public string Concession_on_technology;
            public string Concession_on_admission;
            public string Concession_on_exam_fees;
            public string Concession_on_registration;

            /// <summary>
            /// Both tables start null and hold rows whose amounts and percentages are text.
            /// </summary>
            public List<ChargeAutoModel> Charge_Table;
            public List<PaymentAutoModel> Payment_Table;

            public string APPROVAL_LEVEL1;
            public string APPROVAL_LEVEL2;
            public string APPROVAL_LEVEL3;
            private string _mnSku;
            public string mnSku { get { return _mnSku; } set { _mnSku = value; } }
            private string _BatchDate;
            public string BatchDate { get { return _BatchDate; } set { _BatchDate = value; } }
            private string _BatchTiming;
            public string BatchTiming { get { return _BatchTiming; } set { _BatchTiming = value; } }


            public string LearntronBatchId;
            public string LearntronSKU;
            public string TBSKU;
            public string WizIqSku;




            private string _ACSTExamMode;
            public string ACSTExamMode { get { return _ACSTExamMode; } set { _ACSTExamMode = value; } }
            private string _ACSTCenter;
            public string ACSTCenter { get { return _ACSTCenter; } set { _ACSTCenter = value; } }
        }

        /// <summary>
        /// Uses three category levels, like Discount's Concesssion categories but under different
        /// names, so copying between the two types needs explicit mapping. Discount_Percentage is
        /// text, so both "10" and "10%" fit, and the reader decides which it accepts.
        /// </summary>
        public class ChargeAutoModel
        {
            public string Item_Type;
            public string Category;
            public string Sub_Category;
            public string Sub_Sub_Category;
            public string Discount_Percentage;
        }

        public class PaymentAutoModel
        {
            public string Payment_Item_Type;
            public string Transaction_Id;
            public string Transaction_Date;
            public string Payment_Source;
            public string Total_Amount;
        }

        /// <summary>
        /// Flat record whose upper-case member names are kept as they stand. All values,
        /// DATETIME_CREATED included, are strings.
        /// </summary>
        public class OpportunityAutoModel
        {
            public string AES_SFDC_OPPR_ID;

            public string DESCR30;
            public string DESCR50;
            public string DESCR;
            public string CRSE_ID;
            public string BUSINESS_UNIT;
            public string STRM;
            public string FLAG4;
            public string OPRID_APPROVED_BY;
            public string DATETIME_CREATED;
        }

        /// <summary>
        /// Every one of its ten members has a same-named member in AdmissionRequest, so a payment
        /// update can be filled from a request by name.
        /// </summary>
        public class UpdateAutoPaymentModel
        {
            public string AccessToken;
            public string Website_Order_Id;
            public string VoucherId;
            public string USID;
            public string Payment_Url;
            public string Transaction_Id;
            public string Payment_Date;
            public string Transaction_Amount;
            public string Payment_Vendor;
            public string TransactionStatus;
        }

        /// <summary>
        /// Has the same ten members as UpdateAutoPaymentModel but is a distinct type. Neither can
        /// stand in for the other without copying.
        /// </summary>
        public class SFUpdateAutoPaymentModel
        {
            public string AccessToken;
            public string Website_Order_Id;
            public string VoucherId;
            public string USID;
            public string Payment_Url;
            public string Transaction_Id;
            public string Payment_Date;
            public string Transaction_Amount;
            public string Payment_Vendor;
            public string TransactionStatus;
        }

        public class AdmissionData
        {
            public string PaymentLinkId;
        }

        /// <summary>
        /// Row linking a ProductNID to a CourseID, Term and subscription. Every key is text, so an
        /// ordinal lookup matches exactly; for example, "T1" and "t1" count as different terms.
        /// </summary>
        public class ProductMapping
        {
            public string ProductNID;
            public string CourseID;
            public string Term;
            public string SubscriptionId;
            public string SubscriptionType;
        }
        #endregion

        #region LMS Update Application Number
        /// <summary>
        /// The list member here is lower-case records, while UpdateApplicationNumberERPList uses
        /// Records. A case-sensitive name match treats these as different keys.
        /// </summary>
        public class UpdateApplicationNumberList
        {
            public List<UpdateApplicationNumber> records;
        }
        public class UpdateApplicationNumber
        {
            public string application_id;
            public string ps_id;
            public string student_id;
            public string opportunity_id;
        }
        public class UpdateApplicationNumberERPList
        {
            public List<UpdateApplicationNumberERP> Records;
        }

        /// <summary>
        /// Lower-case sdid and psid here differ from SDID and PSID elsewhere, so a case-sensitive
        /// name match would not pair them.
        /// </summary>
        public class UpdateApplicationNumberERP
        {
            public string sdid;
            public string psid;
            public string ApplicationNumber;
        }
        #endregion

        #region LMS Update product Admissoin
        /// <summary>
        /// Outcome row for one product, with an sd_id, an opportunity_id and a message. It has no
        /// status flag; success appears only on SFAdmissionResponse.
        /// </summary>
        public class SFAdmissionResponseProductDetail
        {
            private string _sd_id;
            public string sd_id { get { return _sd_id; } set { _sd_id = value; } }
            private string _opportunity_id;
            public string opportunity_id { get { return _opportunity_id; } set { _opportunity_id = value; } }
            private string _message;
            public string message { get { return _message; } set { _message = value; } }
        }
        #endregion

        #region ERP Admission Response
        /// <summary>
        /// Its success member is one of only two bools in the document and starts false, so a
        /// response reads as failed until something sets it to true. product_details starts null
        /// and may stay null when no rows are filled.
        /// </summary>
        public class SFAdmissionResponse
        {
            private string _us_id;
            public string us_id { get { return _us_id; } set { _us_id = value; } }
            private bool _success;
            public bool success { get { return _success; } set { _success = value; } }
            private string _message;
            public string message { get { return _message; } set { _message = value; } }
            private string _account_id;
            public string account_id { get { return _account_id; } set { _account_id = value; } }
            private List<SFAdmissionResponseProductDetail> _product_details;
            public List<SFAdmissionResponseProductDetail> product_details { get { return _product_details; } set { _product_details = value; } }
        }
        #endregion

        #region ByPassLMS Callback
        /// <summary>
        /// Callback holding eight lower-case identifiers, including temp_usid beside usid. The type
        /// keeps both, and nothing here replaces one with the other.
        /// </summary>
        public class ByPassLMSCallBack
        {
            public string usid;
            public string sdid;
            public string psid;
            public string lead_id;
            public string application_id;
            public string student_id;
            public string opportunity_id;
            public string temp_usid;
        }
        public class LMSNIDDetails
        {
            private string _LMSNID;
            public string LMSNID { get { return _LMSNID; } set { _LMSNID = value; } }
            private string _LMSClass;
            public string LMSClass { get { return _LMSClass; } set { _LMSClass = value; } }
            private string _LMSStream;
            public string LMSStream { get { return _LMSStream; } set { _LMSStream = value; } }

            private string _LMSSKU;
            public string LMSSKU { get { return _LMSSKU; } set { _LMSSKU = value; } }
        }
        #endregion

        #region Proxy
        /// <summary>
        /// Request for creating a user, with every member as a property. apiToCall travels as a
        /// string inside the payload. Groups and BatchIds are single strings rather than lists, so
        /// more than one value would have to be encoded within that one string.
        /// </summary>
        public class CreateTrybyteUserModel
        {
            private string _UserName;
            public string UserName { get { return _UserName; } set { _UserName = value; } }
            private string _Groups;
            public string Groups { get { return _Groups; } set { _Groups = value; } }
            private string _Email;
            public string Email { get { return _Email; } set { _Email = value; } }
            private string _Mobile;
            public string Mobile { get { return _Mobile; } set { _Mobile = value; } }
            private string _Address;
            public string Address { get { return _Address; } set { _Address = value; } }
            private string _Password;
            public string Password { get { return _Password; } set { _Password = value; } }
            private string _Role;
            public string Role { get { return _Role; } set { _Role = value; } }
            private string _Stream;
            public string Stream { get { return _Stream; } set { _Stream = value; } }

            private string _FirstName;
            public string FirstName { get { return _FirstName; } set { _FirstName = value; } }

            private string _LastName;
            public string LastName { get { return _LastName; } set { _LastName = value; } }

            private string _BatchIds;
            public string BatchIds { get { return _BatchIds; } set { _BatchIds = value; } }

            private string _AvailableUntil;
            public string AvailableUntil { get { return _AvailableUntil; } set { _AvailableUntil = value; } }

            private string _UserContext;
            public string UserContext { get { return _UserContext; } set { _UserContext = value; } }

            private string _UserRole;
            public string UserRole { get { return _UserRole; } set { _UserRole = value; } }

            private string _apiToCall;
            public string apiToCall { get { return _apiToCall; } set { _apiToCall = value; } }
            private string _PSID;
            public string PSID { get { return _PSID; } set { _PSID = value; } }
            private string _subscriptiontype;
            public string subscriptiontype { get { return _subscriptiontype; } set { _subscriptiontype = value; } }

            private string _SSO_UserName;
            public string SSO_UserName { get { return _SSO_UserName; } set { _SSO_UserName = value; } }

            private string _Campus;
            public string Campus { get { return _Campus; } set { _Campus = value; } }

            private string _ClassCourse;
            public string ClassCourse { get { return _ClassCourse; } set { _ClassCourse = value; } }

            /// <summary>
            /// The property is declared before its backing field. Member order has no effect in C#,
            /// so moving either line changes nothing.
            /// </summary>
            public string TBSKU { get { return _TBSKU; } set { _TBSKU = value; } }
            private string _TBSKU;

            public string WizIqSku { get { return _WizIqSku; } set { _WizIqSku = value; } }

            private string _WizIqSku;
        }

        public class DeactivateTrybyteUserModel
        {

            private string _UserName;
            public string UserName { get { return _UserName; } set { _UserName = value; } }
            private string _PSID;
            public string PSID { get { return _PSID; } set { _PSID = value; } }
            private string _SKU;
            public string SKU { get { return _SKU; } set { _SKU = value; } }
        }

        /// <summary>
        /// Has the same three members as LeadResponse, but it is a separate type.
        /// </summary>
        public class TrybyteResponse
        {
            public string UID;
            public string StatusCode;
            public string Message;
        }
        #endregion

        #region OfflineAdmission
        /// <summary>
        /// User creation data with both UserName and SsoUsername, parent contacts, a Pincode, and
        /// the status, batch, SKU and identifier properties that follow.
        /// </summary>
        public class MNCreateUserOffline
        {
            private string _UserName;
            public string UserName { get { return _UserName; } set { _UserName = value; } }
            private string _SsoUsername;
            public string SsoUsername { get { return _SsoUsername; } set { _SsoUsername = value; } }
            private string _PSID;
            public string PSID { get { return _PSID; } set { _PSID = value; } }
            private string _FirstName;
            public string FirstName { get { return _FirstName; } set { _FirstName = value; } }
            private string _LastName;
            public string LastName { get { return _LastName; } set { _LastName = value; } }
            private string _Email;
            public string Email { get { return _Email; } set { _Email = value; } }

            private string _ClassCourse;
            public string ClassCourse { get { return _ClassCourse; } set { _ClassCourse = value; } }

            private string _Stream;
            public string Stream { get { return _Stream; } set { _Stream = value; } }

            private string _Mobile;
            public string Mobile { get { return _Mobile; } set { _Mobile = value; } }

            private string _Gender;
            public string Gender { get { return _Gender; } set { _Gender = value; } }

            private string _FatherName;
            public string FatherName { get { return _FatherName; } set { _FatherName = value; } }

            private string _MotherName;
            public string MotherName { get { return _MotherName; } set { _MotherName = value; } }

            private string _DOB;
            public string DOB { get { return _DOB; } set { _DOB = value; } }

            private string _FatherMobile;
            public string FatherMobile { get { return _FatherMobile; } set { _FatherMobile = value; } }

            private string _MotherMobile;
            public string MotherMobile { get { return _MotherMobile; } set { _MotherMobile = value; } }

            private string _FatherEmail;
            public string FatherEmail { get { return _FatherEmail; } set { _FatherEmail = value; } }

            private string _MotherEmail;
            public string MotherEmail { get { return _MotherEmail; } set { _MotherEmail = value; } }

            private string _Pincode;
            public string Pincode { get { return _Pincode; } set { _Pincode = value; } }


            //Proxy
            private string _Status;
            public string Status { get { return _Status; } set { _Status = value; } }
            private string _mnUid;
            public string mnUid { get { return _mnUid; } set { _mnUid = value; } }
            private string _BranchCode; // For Campus
            public string BranchCode { get { return _BranchCode; } set { _BranchCode = value; } }
            private string _ProductBatchDate;
            public string ProductBatchDate { get { return _ProductBatchDate; } set { _ProductBatchDate = value; } }
            private string _ProductBatchTime;
            public string ProductBatchTime { get { return _ProductBatchTime; } set { _ProductBatchTime = value; } }
            private string _mnSku;
            public string mnSku { get { return _mnSku; } set { _mnSku = value; } }
            private string _WebUid;
            public string WebUid { get { return _WebUid; } set { _WebUid = value; } }
        }
        /// <summary>
        /// The mnUid, PSID and mnSku members match MNCreateUserOffline by name. StatusCode is text,
        /// as in LeadResponse.
        /// </summary>
        public class MNCreateUSerOfflineRes
        {
            private string _mnUid;
            public string mnUid { get { return _mnUid; } set { _mnUid = value; } }
            private string _PSID;
            public string PSID { get { return _PSID; } set { _PSID = value; } }
            private string _mnSku;
            public string mnSku { get { return _mnSku; } set { _mnSku = value; } }
            private string _StatusCode;
            public string StatusCode { get { return _StatusCode; } set { _StatusCode = value; } }
            private string _Message;
            public string Message { get { return _Message; } set { _Message = value; } }
        }
        #endregion


        /// <summary>
        /// Holds only the three exam location strings that AdmissionRequest carries under the same
        /// names, so they copy across by name.
        /// </summary>
        public class LMSExtraArgs
        {
            public string Exam_City;
            public string Exam_State;
            public string Exam_Center;
            
        }
    }


}
