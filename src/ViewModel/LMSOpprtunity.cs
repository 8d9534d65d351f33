/*
 * A plain data holder for one opportunity record: each value sits in a private backing field and
 * is read and written through a get/set property with no checks or conversion. Several values are
 * kept twice, once as text and once typed as DateTime?, int or Int64, and nothing here converts
 * one into the other, so whoever fills the object must set both forms and keep them in step. A
 * list of LMSQuote entries and two boolean flags complete it. No constructor is declared, so every
 * field starts at its type's default until a caller assigns it.
 */
using System;
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// With no constructor, a new instance has null for every string, DateTime? and the quote list,
    /// 0 for every int and Int64, and false for both flags; code reading an unassigned value must
    /// allow for these.
    /// </summary>
    public class LMSOpprtunity
    {
        /// <summary>
        /// Nothing here requires this identifier to be non-null or unique; two instances may carry
        /// the same value.
        /// </summary>
        private string SFDC_Opportunity_IdValue;
        private string NameValue;
        private string CloseDateValue;
        /// <summary>
        /// Amounts are held as text exactly as assigned, so "1500" and "1,500.00" are both stored
        /// unchanged and any arithmetic must parse them first.
        /// </summary>
        private string AmountValue;
        private string EVTELIO_Actual_AmountValue;
        private string OwnerValue;
        private string StageNameValue;
        private string EVTELIO_SubdispositionValue;
        private string EVTELIO_FollowUpdateValue;
        private string EVTELIO_Opportunity_TypeValue;
        /// <summary>
        /// The installment count lives here as text and separately in Total_Installments_intValue;
        /// updating one leaves the other as it was.
        /// </summary>
        private string Total_InstallmentsValue;
        private string Installments_completedValue;
        private string AccountValue;
        private string ContactValue;
        private string CourseCodeValue;
        private string BranchValue;
        private string EVTELIO_Payment_ModeValue;
        private string EVTELIO_Instalment_TenureValue;
        private string EVTELIO_Transaction_IDValue;
        private string EVTELIO_PS_ID_PymtDtlValue;
        /// <summary>
        /// Unlike CloseDate and the two PS dates, the payment date has no typed counterpart, so it
        /// exists only as the text it was given.
        /// </summary>
        private string EVTELIO_Payment_DateValue;
        private string EVTELIO_Payment_TypeValue;
        private string EVTELIO_Installment_NumberValue;
        private string EVTELIO_Transaction_AmountValue;
        private string EVTELIO_Payment_VendorValue;
        private string EVTELIO_Transaction_StatusValue;
        private string EVTELIO_PS_Created_ByValue;
        private string EVTELIO_PS_Modified_ByValue;
        private string EVTELIO_PS_Created_DateValue;
        private string EVTELIO_PS_Modified_DateValue;
        private string EVTELIO_SDIDValue;
        /// <summary>
        /// Roll number and the value that follows are plain strings stored and returned as
        /// assigned, with no transformation in this class.
        /// </summary>
        private string RollnoValue;
        private string PwdValue;
        private string TermValue;
        private string StreamValue;
        private string EVTELIO_Payment_URLValue;
        private string EVTELIO_School_NameValue;
        private string UtmSourceValue;
        private string UTM_MediumValue;
        private string UTM_CampaignValue;
        private string EVTELIO_GCLIDValue;
        private string EVTELIO_UTM_Other1Value;
        private string EVTELIO_UTM_Other2Value;
        private string EVTELIO_UTM_Other3Value;
        private string EVTELIO_Lead_TypeValue;
        private string EVTELIO_RemarkValue;
        private string EVTELIO_Campaign_IdValue;
        private string ClassCrsCodeValue;
        /// <summary>
        /// Null by default, which lets a caller tell "never set" apart from a real date; it is not
        /// filled in from CloseDateValue.
        /// </summary>
        private Nullable<DateTime> CloseDate_dtValue;
        private Nullable<DateTime> EVTELIO_FollowUpdate_dtValue;
        /// <summary>
        /// The int counterparts default to 0, so an unset count cannot be told apart from a real
        /// count of zero.
        /// </summary>
        private int Total_Installments_intValue;
        private int Installments_completed_intValue;
        private int EVTELIO_Instalment_Tenure_intValue;
        private int EVTELIO_Installment_Number_intValue;
        private Nullable<DateTime> EVTELIO_PS_Created_Date_dtValue;
        private Nullable<DateTime> EVTELIO_PS_Modified_Date_dtValue;
        private Int64 EVTELIO_SDID_intValue;
        /// <summary>
        /// Both flags default to false, so a request is made only when a caller sets them to true.
        /// </summary>
        private bool CreatePSIDValue;
        private bool CreateApplicationNoValue;
        private string Acad_PrgmValue;
        private string Acad_PlanValue;
        private string ApplicationNoValue;
        private string SaleBranchValue;
        private string BatchDateValue;
        private string BatchStartTimeValue;
        private string BatchEndTimeValue;
        private string DOEValue;
        private string ExamCodeValue;
        /// <summary>
        /// Null until assigned; no empty list is created, so reading EVTELIO_Quote on a fresh
        /// instance gives null.
        /// </summary>
        private List<LMSQuote> EVTELIO_QuoteValue;
        /// <summary>
        /// Every property from here on returns its backing field and its setter stores the value as
        /// given, null included.
        /// </summary>
        public string SFDC_Opportunity_Id { get { return SFDC_Opportunity_IdValue; } set { SFDC_Opportunity_IdValue = value; } }
        public string Name { get { return NameValue; } set { NameValue = value; } }
        /// <summary>
        /// Reading CloseDate never consults CloseDate_dt; setting "2024-05-01" here leaves
        /// CloseDate_dt null unless it is set too.
        /// </summary>
        public string CloseDate { get { return CloseDateValue; } set { CloseDateValue = value; } }
        public string Amount { get { return AmountValue; } set { AmountValue = value; } }
        public string EVTELIO_Actual_Amount { get { return EVTELIO_Actual_AmountValue; } set { EVTELIO_Actual_AmountValue = value; } }
        public string Owner { get { return OwnerValue; } set { OwnerValue = value; } }
        public string StageName { get { return StageNameValue; } set { StageNameValue = value; } }
        public string EVTELIO_Subdisposition { get { return EVTELIO_SubdispositionValue; } set { EVTELIO_SubdispositionValue = value; } }
        public string EVTELIO_FollowUpdate { get { return EVTELIO_FollowUpdateValue; } set { EVTELIO_FollowUpdateValue = value; } }
        public string EVTELIO_Opportunity_Type { get { return EVTELIO_Opportunity_TypeValue; } set { EVTELIO_Opportunity_TypeValue = value; } }
        /// <summary>
        /// Holds the text form; for example, setting "6" here leaves Total_Installments_int at 0
        /// until it is assigned 6 as well.
        /// </summary>
        public string Total_Installments { get { return Total_InstallmentsValue; } set { Total_InstallmentsValue = value; } }
        public string Installments_completed { get { return Installments_completedValue; } set { Installments_completedValue = value; } }
        public string Account { get { return AccountValue; } set { AccountValue = value; } }
        public string Contact { get { return ContactValue; } set { ContactValue = value; } }
        public string CourseCode { get { return CourseCodeValue; } set { CourseCodeValue = value; } }
        public string Branch { get { return BranchValue; } set { BranchValue = value; } }
        public string EVTELIO_Payment_Mode { get { return EVTELIO_Payment_ModeValue; } set { EVTELIO_Payment_ModeValue = value; } }
        public string EVTELIO_Instalment_Tenure { get { return EVTELIO_Instalment_TenureValue; } set { EVTELIO_Instalment_TenureValue = value; } }
        public string EVTELIO_Transaction_ID { get { return EVTELIO_Transaction_IDValue; } set { EVTELIO_Transaction_IDValue = value; } }
        public string EVTELIO_PS_ID_PymtDtl { get { return EVTELIO_PS_ID_PymtDtlValue; } set { EVTELIO_PS_ID_PymtDtlValue = value; } }
        public string EVTELIO_Payment_Date { get { return EVTELIO_Payment_DateValue; } set { EVTELIO_Payment_DateValue = value; } }
        public string EVTELIO_Payment_Type { get { return EVTELIO_Payment_TypeValue; } set { EVTELIO_Payment_TypeValue = value; } }
        public string EVTELIO_Installment_Number { get { return EVTELIO_Installment_NumberValue; } set { EVTELIO_Installment_NumberValue = value; } }
        public string EVTELIO_Transaction_Amount { get { return EVTELIO_Transaction_AmountValue; } set { EVTELIO_Transaction_AmountValue = value; } }
        public string EVTELIO_Payment_Vendor { get { return EVTELIO_Payment_VendorValue; } set { EVTELIO_Payment_VendorValue = value; } }
        public string EVTELIO_Transaction_Status { get { return EVTELIO_Transaction_StatusValue; } set { EVTELIO_Transaction_StatusValue = value; } }
        public string EVTELIO_PS_Created_By { get { return EVTELIO_PS_Created_ByValue; } set { EVTELIO_PS_Created_ByValue = value; } }
        public string EVTELIO_PS_Modified_By { get { return EVTELIO_PS_Modified_ByValue; } set { EVTELIO_PS_Modified_ByValue = value; } }
        public string EVTELIO_PS_Created_Date { get { return EVTELIO_PS_Created_DateValue; } set { EVTELIO_PS_Created_DateValue = value; } }
        public string EVTELIO_PS_Modified_Date { get { return EVTELIO_PS_Modified_DateValue; } set { EVTELIO_PS_Modified_DateValue = value; } }
        public string EVTELIO_SDID { get { return EVTELIO_SDIDValue; } set { EVTELIO_SDIDValue = value; } }
        public string Rollno { get { return RollnoValue; } set { RollnoValue = value; } }
        public string Pwd { get { return PwdValue; } set { PwdValue = value; } }
        public string Term { get { return TermValue; } set { TermValue = value; } }
        public string Stream { get { return StreamValue; } set { StreamValue = value; } }
        public string EVTELIO_Payment_URL { get { return EVTELIO_Payment_URLValue; } set { EVTELIO_Payment_URLValue = value; } }
        public string EVTELIO_School_Name { get { return EVTELIO_School_NameValue; } set { EVTELIO_School_NameValue = value; } }
        public string UtmSource { get { return UtmSourceValue; } set { UtmSourceValue = value; } }
        public string UTM_Medium { get { return UTM_MediumValue; } set { UTM_MediumValue = value; } }
        public string UTM_Campaign { get { return UTM_CampaignValue; } set { UTM_CampaignValue = value; } }
        public string EVTELIO_GCLID { get { return EVTELIO_GCLIDValue; } set { EVTELIO_GCLIDValue = value; } }
        public string EVTELIO_UTM_Other1 { get { return EVTELIO_UTM_Other1Value; } set { EVTELIO_UTM_Other1Value = value; } }
        public string EVTELIO_UTM_Other2 { get { return EVTELIO_UTM_Other2Value; } set { EVTELIO_UTM_Other2Value = value; } }
        public string EVTELIO_UTM_Other3 { get { return EVTELIO_UTM_Other3Value; } set { EVTELIO_UTM_Other3Value = value; } }
        public string EVTELIO_Lead_Type { get { return EVTELIO_Lead_TypeValue; } set { EVTELIO_Lead_TypeValue = value; } }
        public string EVTELIO_Remark { get { return EVTELIO_RemarkValue; } set { EVTELIO_RemarkValue = value; } }
        public string EVTELIO_Campaign_Id { get { return EVTELIO_Campaign_IdValue; } set { EVTELIO_Campaign_IdValue = value; } }
        public string ClassCrsCode { get { return ClassCrsCodeValue; } set { ClassCrsCodeValue = value; } }
        /// <summary>
        /// Typed form of the close date, independent of the CloseDate text; null means no value was
        /// assigned.
        /// </summary>
        public Nullable<DateTime> CloseDate_dt { get { return CloseDate_dtValue; }set{CloseDate_dtValue=value; } }
        /// <summary>
        /// Separate from the EVTELIO_FollowUpdate text and not derived from it; both must be set to
        /// stay consistent.
        /// </summary>
        public Nullable<DateTime> EVTELIO_FollowUpdate_dt {  get { return EVTELIO_FollowUpdate_dtValue; }set { EVTELIO_FollowUpdate_dtValue=value; } }

        /// <summary>
        /// Returns 0 when unset; a caller that set only Total_Installments to "6" still reads 0
        /// here.
        /// </summary>
        public int Total_Installments_int {  get { return Total_Installments_intValue; } set { Total_Installments_intValue=value; } }

        /// <summary>
        /// No check ties this to Total_Installments_int, so a completed count of 5 against a total
        /// of 3 is accepted and stored.
        /// </summary>
        public int Installments_completed_int {  get { return Installments_completed_intValue; }set { Installments_completed_intValue = value; } }

        /// <summary>
        /// The typed tenure is independent of the EVTELIO_Instalment_Tenure text and defaults to 0.
        /// </summary>
        public int EVTELIO_Instalment_Tenure_int {  get { return EVTELIO_Instalment_Tenure_intValue; } set { EVTELIO_Instalment_Tenure_intValue = value; } }

        /// <summary>
        /// No range check: 0, negative values or a number above the total installments are all
        /// stored as given.
        /// </summary>
        public int EVTELIO_Installment_Number_int {  get { return EVTELIO_Installment_Number_intValue; }set { EVTELIO_Installment_Number_intValue = value; } }

        /// <summary>
        /// Created and modified dates are not compared, so a modified date earlier than the created
        /// date is accepted.
        /// </summary>
        public Nullable<DateTime> EVTELIO_PS_Created_Date_dt {  get { return EVTELIO_PS_Created_Date_dtValue; } set { EVTELIO_PS_Created_Date_dtValue=value; } }

        /// <summary>
        /// Null unless assigned; it is not taken from the EVTELIO_PS_Modified_Date text.
        /// </summary>
        public Nullable<DateTime> EVTELIO_PS_Modified_Date_dt {  get { return EVTELIO_PS_Modified_Date_dtValue; } set { EVTELIO_PS_Modified_Date_dtValue = value; } }

        /// <summary>
        /// This is Int64 rather than int, so an SDID above 2,147,483,647 still fits. The text form
        /// EVTELIO_SDID has no such limit, and a value beyond the Int64 range cannot be held here.
        /// </summary>
        public Int64 EVTELIO_SDID_int {  get { return EVTELIO_SDID_intValue; }set { EVTELIO_SDID_intValue = value; } }

        /// <summary>
        /// A plain flag with no effect inside this class; any action on it happens in code that
        /// reads the object.
        /// </summary>
        public bool CreatePSID {  get { return CreatePSIDValue; } set { CreatePSIDValue = value; } }

        /// <summary>
        /// Like CreatePSID, this is only stored here and defaults to false.
        /// </summary>
        public bool CreateApplicationNo {  get { return CreateApplicationNoValue; } set { CreateApplicationNoValue = value; } }

        public string Acad_Prgm {  get { return Acad_PrgmValue; }set { Acad_PrgmValue=value; }  }

        public string Acad_Plan { get { return Acad_PlanValue; } set { Acad_PlanValue = value; } }

        /// <summary>
        /// Nothing links this value to the CreateApplicationNo flag; either can be set without the
        /// other.
        /// </summary>
        public string ApplicationNo { get { return ApplicationNoValue; } set { ApplicationNoValue = value; } }

        public string SaleBranch {  get { return SaleBranchValue; }set { SaleBranchValue = value; } }

        /// <summary>
        /// Batch date and the start and end times that follow are text with no parsing, so an end
        /// time before the start time is not caught here.
        /// </summary>
        public string BatchDate { get { return BatchDateValue; } set { BatchDateValue = value; } }

        public string BatchStartTime { get { return BatchStartTimeValue; } set { BatchStartTimeValue = value; } }

        public string BatchEndTime { get { return BatchEndTimeValue; } set { BatchEndTimeValue = value; } }

        /// <summary>
        /// Stored as text only; no typed date form of this value exists in the class.
        /// </summary>
        public string DOE { get { return DOEValue; } set { DOEValue = value; } }

        public string ExamCode { get { return ExamCodeValue; } set { ExamCodeValue = value; } }

        /// <summary>
        /// Returns the stored list reference itself, so items added through it change this object's
        /// list; assigning null clears it.
        /// </summary>
        public List<LMSQuote> EVTELIO_Quote { get { return EVTELIO_QuoteValue; } set { EVTELIO_QuoteValue = value; } }
        }
}
