/*
 * Defines plain data carriers with no logic of their own, covering student addresses, admission
 * requests, product and fee details, application records and their responses. The request types
 * nest one another: AdmissionRequestANTHE holds lists of AdmissionProducdetailsANTHE and
 * StudentAddressBySdidANTHE, and SFAdmissionRequestANTHE mirrors it with
 * SFAdmissionProducdetailsANTHE. Both product-detail types carry DiscountANTHE and
 * InstallmentANTHE lists, and ApplicationModelANTHE carries charge and payment rows. Nearly every
 * value is a string, so the code that reads them must parse amounts, dates and flags itself. No
 * member has an initializer, so every string and list stays null until a caller or deserializer
 * sets it.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// Pairs an access token with a batch of addresses; both members here are properties, while
    /// StudentAddress exposes only fields.
    /// </summary>
    public class StudentAddressWithAccessCode
    {
        public string AccessToken { get; set; }
        public List<StudentAddress> Data { get; set; }
    }
    /// <summary>
    /// Each row carries its own SDID and SFID, so one StudentAddressWithAccessCode batch can hold
    /// addresses of several students.
    /// </summary>
    public class StudentAddress
    {
        public string SDID;
        public string Address1;
        public string Address2;
        public string Address_Type;
        public string City;
        public string State;
        public string Country;
        public string Pincode;
        public string SFID;
    }
    /// <summary>
    /// Wraps its list under the member name records, so a deserializer that matches by name fills
    /// it only from a payload whose key is records.
    /// </summary>
    public class StudentAddressSFModel
    {
        public List<StudentAddressSF> records;
    }
    /// <summary>
    /// If these objects are serialized by member name, the prefixed and suffixed names are the keys
    /// themselves, so renaming any member changes the payload it reads or writes.
    /// </summary>
    public class StudentAddressSF
    {
        public string TORRERIO_Address_1__c;
        public string TORRERIO_Address_2__c;
        public string TORRERIO_Address_Type__c;
        public string TORRERIO_City__c;
        public string TORRERIO_State__c;
        public string TORRERIO_Country__c;
        public string TORRERIO_Pincode__c;
        /// <summary>
        /// Links the address row to a student record; TORRERIO_Opportunity__c below links it to an
        /// opportunity.
        /// </summary>
        public string TORRERIO_Student__c;
        public string TORRERIO_Opportunity__c;
    }
    /// <summary>
    /// Holds the same seven address members as StudentAddress but no identifiers; StudentAddressLMS
    /// supplies the SDID once for the whole list.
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
    /// SDID is a field while Data is a property, so a serializer that reads only properties would
    /// emit Data without SDID.
    /// </summary>
    public class StudentAddressLMS
    {
        public string SDID;
        public List<StudentAddressBySdid> Data { get; set; }
    }
    /// <summary>
    /// Groups four identifiers for one application, each kept as a string with no format checked
    /// here.
    /// </summary>
    public class SFApplicationUpdate
    {
        public string application_id;
        public string ps_id;
        public string student_id;
        public string opportunity_id;
    }
    /// <summary>
    /// Carries the identifiers produced for a lead, the ERP transaction id and response, and a
    /// free-text message; any member not set stays null.
    /// </summary>
    public class AntheLeadObjectRespone
    {
        public string USID;
        public string SDID;
        public string PSID;
        public string ApplicationNo;
        public string SFDC_Account_Id;
        public string EVTELIO_OpportunityId;
        public string ERPTransId;
        public string ERPResponse;
        public string message;
    }
    /// <summary>
    /// All five members are properties, so even a serializer that reads only properties sees every
    /// one of them.
    /// </summary>
    public class ANTHEPostOrderRequest
    {
        public string registered_email { get; set; }
        public string registered_mobile { get; set; }
        public string psid { get; set; }
        public string pass { get; set; }
        public string mail_key { get; set; }
    }

    /// <summary>
    /// Amounts and tax are strings, so AMOUNT values must be parsed before they are summed, and
    /// decimal.Parse would throw on an empty one.
    /// </summary>
    public class InstallTblANTHE
    {
        public string ITEM_TYPE { get; set; }
        public string DESCR { get; set; }
        public string AMOUNT { get; set; }
        public string AMOUNT_TOTAL { get; set; }
        public string TAX { get; set; }
    }
    /// <summary>
    /// The largest request type mixes public fields, holding identity, payment, recruitment and the
    /// nested lists, with auto-properties, holding registration, exam, WhatsApp, image and PDF
    /// data.
    /// </summary>
    public class AdmissionRequestANTHE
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
        public string Website_Order_Id;
        public string TransactionStatus;
        public string RequestCallBackUrl;
        public string RequestType;
        public string IsPSID;
        public string PSID;
        public string ClassStudyingIn;
        public string isExpired;
        /// <summary>
        /// ProductDetails and Address are null until set, so code that loops over them has to
        /// handle the null case.
        /// </summary>
        public List<AdmissionProducdetailsANTHE> ProductDetails;
        public List<StudentAddressBySdidANTHE> Address;
        public string RECRUITMENT_CAT;
        public string RECRUIT_SUB_CAT;
        public string DESCRLONG;
        public string RECRUITER_ID;

        public string RegisteredEmail { get; set; }
        public string RegisteredMobile { get; set; }
        public string RegisteredPwd { get; set; }
        public string ExamDate { get; set; }
        public string RollNo { get; set; }
        public string EXAM_TIME_CODE { get; set; }
        public string SFDC_Account_Id { get; set; }
        public string Campus { get; set; }
        /// <summary>
        /// CreateApplicationNo is a bool, so it is false whenever a producer leaves it out.
        /// </summary>
        public bool CreateApplicationNo { get; set; }

        public string WhatsAppPhone { get; set; }
        public string WhatsAppFlag { get; set; }
        public string Student_Image_Url { get; set; }

        public string PDF_Path { get; set; }
        public string AES_TEST_MODE { get; set; }
        public string AES_PAYMENT_METHOD { get; set; }
        /// <summary>
        /// TOTAL_AMOUNT is the only decimal member and defaults to 0, so an unset total looks the
        /// same as a real zero.
        /// </summary>
        public decimal TOTAL_AMOUNT { get; set; }
        public string CHECK_NUM_SF { get; set; }
    }

    /// <summary>
    /// Serves as the product line for SFAdmissionRequestANTHE. Compared with
    /// AdmissionProducdetailsANTHE, it adds lead, inquiry, GCLID, UTM and CampaignId members. It
    /// lacks the subscription, SKU, batch-platform, ERP course and ACST members.
    /// </summary>
    public class SFAdmissionProducdetailsANTHE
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

        //collections
        public List<DiscountANTHE> DiscountDetails;
        /// <summary>
        /// Each product line keeps its own discount and installment lists, so these rows belong to
        /// a product rather than to the request as a whole.
        /// </summary>
        public List<InstallmentANTHE> InstallmentDetails;
        public string APPROVAL_LEVEL1;
        public string APPROVAL_LEVEL2;
        public string APPROVAL_LEVEL3;

        public string TotalProductPrice;

        public string OriginalInstallmentAmount;
        public string ClassStudyingIn;

        public string ProductVoucherId;
        public string EVTELIO_OpportunityId;
    }

    /// <summary>
    /// Matches StudentAddressBySdid member for member but is a separate type, so a value of one
    /// cannot be assigned to the other without copying each member.
    /// </summary>
    public class StudentAddressBySdidANTHE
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
    /// Describes one concession row: DiscountAmount is a string, and the three category levels and
    /// the coupon code are independent members that the type does not require.
    /// </summary>
    public class DiscountANTHE
    {
        public string DiscountAmount;
        public string ConcesssionCategory;
        public string ConcesssionSubCategory;
        public string ConcesssionSubSubCategory;
        public string CoupanCode;
    }
    /// <summary>
    /// IsDiscount is a string rather than a bool, so its true and false values are whatever text
    /// the producer sends and must be compared as text.
    /// </summary>
    public class InstallmentANTHE
    {
        public string InstallmentAmount;
        public string Discount;
        public string AmountAfterDiscount;
        public string ItemTypeName;
        public string Itemtype;
        public string IsDiscount;
    }
    /// <summary>
    /// Describes an application record with its charge and payment tables; ClassCourse and Stream
    /// are properties, while every other member is a field.
    /// </summary>
    public class ApplicationModelANTHE
    {
        public string SDID;
        public string Institution;
        public string Career;
        public string Term;
        public string Campus;
        public string Course_Id;
        public string Concession_on_tuition_fees;
        public string Concession_on_technology;
        public string Concession_on_admission;
        public string Concession_on_exam_fees;
        public string Concession_on_registration;
        public string ClassCourse { get; set; }
        /// <summary>
        /// Charge_Table rows name category levels with a discount percentage. Payment_Table rows
        /// record each transaction with its date, source and total.
        /// </summary>
        public List<ChargeAutoModelANTHE> Charge_Table;
        public List<PaymentAutoModelANTHE> Payment_Table;
        public string Stream { get; set; }
        public string APPROVAL_LEVEL1;
        public string APPROVAL_LEVEL2;
        public string APPROVAL_LEVEL3;

        public string LearntronBatchId;
        public string LearntronSKU;

        public string TBSKU;
        public string WizIqSku;
        public string ACSTExamMode;
        public string ACSTCenter;
    }
    /// <summary>
    /// Discount_Percentage is a string, so a value such as "10" must be parsed before any
    /// arithmetic uses it.
    /// </summary>
    public class ChargeAutoModelANTHE
    {
        public string Item_Type;
        public string Category;
        public string Sub_Category;
        public string Sub_Sub_Category;
        public string Discount_Percentage;
    }
    /// <summary>
    /// Transaction_Date and Total_Amount are strings whose format this type does not fix.
    /// </summary>
    public class PaymentAutoModelANTHE
    {
        public string Payment_Item_Type;
        public string Transaction_Id;
        public string Transaction_Date;
        public string Payment_Source;
        public string Total_Amount;
    }
    /// <summary>
    /// Serves as the product line for AdmissionRequestANTHE; product_sku is its only property, and
    /// every other member is a field.
    /// </summary>
    public class AdmissionProducdetailsANTHE
    {
        public string SDID;
        public string Stream;
        public string CenterId;
        public string ApplicationType;
        public string ProductId;
        public string SubscriptionType;
        public string SubscriptionId;
        public string ProductBatchStartTime;
        public string ProductBatchEndTime;
        public string ProductBatchDate;
        public string Term;
        public string ClassCourse;
        public string product_sku { get; set; }
        public string ProductPrice;
        public string TotalDiscountAmount;
        public string AfterDiscountPrice;
        public string AcadPlan;
        public string AcadPrgm;
        public string IsApplication;
        public string ApplicationNumber;
        public string PaymentSourceERP;
        public string Created_By;
        public string Created_date;
        public string Source;
        public string Career;
        public string Lead_Type;
        public string Selling_Branch;
        public string Concession_on_tuition_fees;
        public string Concession_on_technology;
        public string Concession_on_admission;
        public string Concession_on_exam_fees;
        public string Concession_on_registration;
        public string Concession_on_Classroom;

        public string APPROVAL_LEVEL1;
        public string APPROVAL_LEVEL2;
        public string APPROVAL_LEVEL3;

        public string TotalProductPrice;

        public string OriginalInstallmentAmount;
        public string ClassStudyingIn;

        public List<DiscountANTHE> DiscountDetails;
        public List<InstallmentANTHE> InstallmentDetails;
        public string ProductVoucherId;

        public string ERPCourseId;

        public string LearntronBatchId;
        public string LearntronSKU;

        public string TBSKU;
        public string WizIqSku;

        public string EVTELIO_OpportunityId;

        public string ACSTExamMode;
        public string ACSTCenter;
    }
    /// <summary>
    /// Shares the fields from USID through isExpired with AdmissionRequestANTHE but lacks
    /// AccessToken, the recruitment fields and all of its properties. Its ProductDetails list uses
    /// SFAdmissionProducdetailsANTHE. SFDC_Account_Id is a field here but a property on
    /// AdmissionRequestANTHE, which matters to property-only serializers.
    /// </summary>
    public class SFAdmissionRequestANTHE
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
        public string Website_Order_Id;
        public string TransactionStatus;
        public string RequestCallBackUrl;
        public string RequestType;
        public string IsPSID;
        public string PSID;
        public string ClassStudyingIn;
        public string isExpired;
        public List<SFAdmissionProducdetailsANTHE> ProductDetails;
        public List<StudentAddressBySdidANTHE> Address;
       
        public string SFDC_Account_Id;
    }
}
