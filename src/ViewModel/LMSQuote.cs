/*
 * Three plain data classes hold a quote as nested records. An LMSQuote owns a list of QuoteLine
 * objects, and each QuoteLine owns a list of Scholarship objects. Most values are kept as raw
 * strings. A few also have a typed copy (int, long, decimal or nullable DateTime) held in a
 * separate field that the string setters never touch, so whatever fills these objects must set
 * both forms itself. None of the classes has a constructor or does any parsing, checking or
 * computing, so every value is exactly what the last caller assigned.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    /// <summary>
    /// LMSQuote is one quote with its payment, enquiry and course details and its lines. A new
    /// instance starts with every string null, every int and long 0, both dates null and
    /// EVTELIO_QuoteLine null.
    /// </summary>
    public class LMSQuote
    {
        /// <summary>
        /// The string fields hold text as given. No format is enforced, so a date, amount or mobile
        /// number here may be empty, null or in any shape the source supplied.
        /// </summary>
        private string _SFDC_Quote_Id;
        private string _Opportunity;
        private string _Owner;
        private string _StageName;
        private string _EVTELIO_Subdisposition;
        /// <summary>
        /// _Total_Installments has a numeric twin, _Total_Installments_int. The two are not linked:
        /// setting "12" here leaves the int at 0 until it is set on its own.
        /// </summary>
        private string _Total_Installments;
        private string _Installments_completed;
        private string _Name;
        private string _Account;
        private string _Contact;
        private string _EVTELIO_Payment_Mode;
        private string _EVTELIO_Instalment_Tenure;
        private string _EVTELIO_Transaction_ID;
        private string _EVTELIO_Receipt_Number;
        private string _EVTELIO_PS_ID_PymtDtl;
        /// <summary>
        /// _EVTELIO_Payment_Date has no DateTime copy, unlike the PS created and modified dates, so
        /// sorting or comparing payment dates needs a parse first.
        /// </summary>
        private string _EVTELIO_Payment_Date;
        private string _EVTELIO_Payment_Type;
        private string _EVTELIO_Installment_Number;
        /// <summary>
        /// _EVTELIO_Transaction_Amount is text only, with no decimal twin in this class, so totals
        /// built from it must parse each value and handle a null or non-numeric string.
        /// </summary>
        private string _EVTELIO_Transaction_Amount;
        private string _EVTELIO_Payment_Vendor;
        private string _EVTELIO_Transaction_Status;
        private string _EVTELIO_PS_Created_By;
        private string _EVTELIO_PS_Modified_By;
        /// <summary>
        /// The PS created and modified dates are each stored twice: as text here and as nullable
        /// DateTime in the _dt fields below.
        /// </summary>
        private string _EVTELIO_PS_Created_Date;
        private string _EVTELIO_PS_Modified_Date;
        private string _EVTELIO_PS_ID;
        /// <summary>
        /// _EVTELIO_SDID is the text form, and _EVTELIO_SDID_int is its long counterpart. Each is
        /// set on its own.
        /// </summary>
        private string _EVTELIO_SDID;
        private string _EVTELIO_USID;
        private string _EVTELIO_Payment_URL;
        private string _CourseCode;
        private string _Branch;
        private string _Term;
        private string _Stream;
        private string _EVTELIO_Inquiry_Date;
        /// <summary>
        /// _EVTELIO_Last_Percentage stays a string, so a value such as "85.5" must be parsed before
        /// any numeric comparison.
        /// </summary>
        private string _EVTELIO_Last_Percentage;
        private string _EVTELIO_Next_Follow_up_date;
        private string _EVTELIO_Pincode;
        private string _EVTELIO_Primary_Mobile_Number;
        private string _EVTELIO_Quote_Type;
        private string _EVTELIO_School_Name;
        private string _EVTELIO_Stage;
        private string _EVTELIO_Student_Mobile_Number;
        /// <summary>
        /// These int fields default to 0. An unset count and a real zero therefore look the same: a
        /// quote whose installment count was never converted reads Total_Installments_int == 0.
        /// </summary>
        private int _Total_Installments_int;
        private int _Installments_completed_int;
        private int _EVTELIO_Instalment_Tenure_int;
        private int _EVTELIO_Installment_Number_int;
        /// <summary>
        /// The nullable DateTime fields default to null, which separates "not set" from any real
        /// date. This is unlike the int twins, where unset reads as 0.
        /// </summary>
        private System.Nullable<DateTime> _EVTELIO_PS_Created_Date_dt;
        private System.Nullable<DateTime> _EVTELIO_PS_Modified_Date_dt;
        /// <summary>
        /// EVTELIO_SDID_int is a long, not an int, so an identifier above 2,147,483,647
        /// (int.MaxValue) still fits here.
        /// </summary>
        private long _EVTELIO_SDID_int;

        /// <summary>
        /// The line list is null until a caller assigns one. Code that loops over EVTELIO_QuoteLine
        /// must either check for null or assign a new list first.
        /// </summary>
        private List<QuoteLine> _EVTELIO_QuoteLine;
        /// <summary>
        /// Each property reads and writes its backing field directly, with no validation, trimming
        /// or conversion. A setter changes only its own field.
        /// </summary>
        public string SFDC_Quote_Id { get => _SFDC_Quote_Id; set => _SFDC_Quote_Id = value; }
        public string Opportunity { get => _Opportunity; set => _Opportunity = value; }
        public string Owner { get => _Owner; set => _Owner = value; }
        public string StageName { get => _StageName; set => _StageName = value; }
        public string EVTELIO_Subdisposition { get => _EVTELIO_Subdisposition; set => _EVTELIO_Subdisposition = value; }
        public string Total_Installments { get => _Total_Installments; set => _Total_Installments = value; }
        public string Installments_completed { get => _Installments_completed; set => _Installments_completed = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string Account { get => _Account; set => _Account = value; }
        public string Contact { get => _Contact; set => _Contact = value; }
        public string EVTELIO_Payment_Mode { get => _EVTELIO_Payment_Mode; set => _EVTELIO_Payment_Mode = value; }
        public string EVTELIO_Instalment_Tenure { get => _EVTELIO_Instalment_Tenure; set => _EVTELIO_Instalment_Tenure = value; }
        public string EVTELIO_Transaction_ID { get => _EVTELIO_Transaction_ID; set => _EVTELIO_Transaction_ID = value; }
        public string EVTELIO_Receipt_Number { get => _EVTELIO_Receipt_Number; set => _EVTELIO_Receipt_Number = value; }
        public string EVTELIO_PS_ID_PymtDtl { get => _EVTELIO_PS_ID_PymtDtl; set => _EVTELIO_PS_ID_PymtDtl = value; }
        public string EVTELIO_Payment_Date { get => _EVTELIO_Payment_Date; set => _EVTELIO_Payment_Date = value; }
        public string EVTELIO_Payment_Type { get => _EVTELIO_Payment_Type; set => _EVTELIO_Payment_Type = value; }
        public string EVTELIO_Installment_Number { get => _EVTELIO_Installment_Number; set => _EVTELIO_Installment_Number = value; }
        public string EVTELIO_Transaction_Amount { get => _EVTELIO_Transaction_Amount; set => _EVTELIO_Transaction_Amount = value; }
        public string EVTELIO_Payment_Vendor { get => _EVTELIO_Payment_Vendor; set => _EVTELIO_Payment_Vendor = value; }
        public string EVTELIO_Transaction_Status { get => _EVTELIO_Transaction_Status; set => _EVTELIO_Transaction_Status = value; }
        public string EVTELIO_PS_Created_By { get => _EVTELIO_PS_Created_By; set => _EVTELIO_PS_Created_By = value; }
        public string EVTELIO_PS_Modified_By { get => _EVTELIO_PS_Modified_By; set => _EVTELIO_PS_Modified_By = value; }
        public string EVTELIO_PS_Created_Date { get => _EVTELIO_PS_Created_Date; set => _EVTELIO_PS_Created_Date = value; }
        public string EVTELIO_PS_Modified_Date { get => _EVTELIO_PS_Modified_Date; set => _EVTELIO_PS_Modified_Date = value; }
        public string EVTELIO_PS_ID { get => _EVTELIO_PS_ID; set => _EVTELIO_PS_ID = value; }
        public string EVTELIO_SDID { get => _EVTELIO_SDID; set => _EVTELIO_SDID = value; }
        public string EVTELIO_USID { get => _EVTELIO_USID; set => _EVTELIO_USID = value; }
        public string EVTELIO_Payment_URL { get => _EVTELIO_Payment_URL; set => _EVTELIO_Payment_URL = value; }
        public string CourseCode { get => _CourseCode; set => _CourseCode = value; }
        public string Branch { get => _Branch; set => _Branch = value; }
        public string Term { get => _Term; set => _Term = value; }
        public string Stream { get => _Stream; set => _Stream = value; }
        public string EVTELIO_Inquiry_Date { get => _EVTELIO_Inquiry_Date; set => _EVTELIO_Inquiry_Date = value; }
        public string EVTELIO_Last_Percentage { get => _EVTELIO_Last_Percentage; set => _EVTELIO_Last_Percentage = value; }
        public string EVTELIO_Next_Follow_up_date { get => _EVTELIO_Next_Follow_up_date; set => _EVTELIO_Next_Follow_up_date = value; }
        public string EVTELIO_Pincode { get => _EVTELIO_Pincode; set => _EVTELIO_Pincode = value; }
        public string EVTELIO_Primary_Mobile_Number { get => _EVTELIO_Primary_Mobile_Number; set => _EVTELIO_Primary_Mobile_Number = value; }
        public string EVTELIO_Quote_Type { get => _EVTELIO_Quote_Type; set => _EVTELIO_Quote_Type = value; }
        public string EVTELIO_School_Name { get => _EVTELIO_School_Name; set => _EVTELIO_School_Name = value; }
        public string EVTELIO_Stage { get => _EVTELIO_Stage; set => _EVTELIO_Stage = value; }
        public string EVTELIO_Student_Mobile_Number { get => _EVTELIO_Student_Mobile_Number; set => _EVTELIO_Student_Mobile_Number = value; }
        /// <summary>
        /// The int properties are the typed twins of the matching string properties above. Callers
        /// that parse the strings are expected to write the results here.
        /// </summary>
        public int Total_Installments_int { get => _Total_Installments_int; set => _Total_Installments_int = value; }
        public int Installments_completed_int { get => _Installments_completed_int; set => _Installments_completed_int = value; }
        public int EVTELIO_Instalment_Tenure_int { get => _EVTELIO_Instalment_Tenure_int; set => _EVTELIO_Instalment_Tenure_int = value; }
        public int EVTELIO_Installment_Number_int { get => _EVTELIO_Installment_Number_int; set => _EVTELIO_Installment_Number_int = value; }
        /// <summary>
        /// A null value here means the date was not supplied or not converted, and the string
        /// property may still hold text.
        /// </summary>
        public Nullable<DateTime> EVTELIO_PS_Created_Date_dt { get => _EVTELIO_PS_Created_Date_dt; set => _EVTELIO_PS_Created_Date_dt = value; }
        public Nullable<DateTime> EVTELIO_PS_Modified_Date_dt { get => _EVTELIO_PS_Modified_Date_dt; set => _EVTELIO_PS_Modified_Date_dt = value; }
        public long EVTELIO_SDID_int { get => _EVTELIO_SDID_int; set => _EVTELIO_SDID_int = value; }
        /// <summary>
        /// The getter returns the stored list reference itself. Adding or removing through it
        /// changes this quote's lines, and assigning one list to two quotes makes them share it.
        /// </summary>
        public List<QuoteLine> EVTELIO_QuoteLine { get => _EVTELIO_QuoteLine; set => _EVTELIO_QuoteLine = value; }
    }

    /// <summary>
    /// QuoteLine is one priced product row of a quote. Its fields follow the same pattern as
    /// LMSQuote: text values, a few typed twins, and a nested list, here of scholarships.
    /// </summary>
    public class QuoteLine
    {
        private string _QuoteLineItem_SFDC_Id;
        private string _ServiceDate;
        /// <summary>
        /// _Discount is paired with the decimal _Discount_dc. Decimal keeps base-10 fractions
        /// exact, so 0.1 + 0.2 gives exactly 0.3. The twin defaults to 0m until it is set.
        /// </summary>
        private string _Discount;
        private string _Description;
        /// <summary>
        /// _LineNumber is paired with the long _LineNumber_int, which defaults to 0 until it is
        /// assigned.
        /// </summary>
        private string _LineNumber;
        private string _ListPrice;
        private string _Product2;
        private string _ProductCode;
        /// <summary>
        /// _Quantity is paired with the int _Quantity_int, so a quantity text such as "2.5" cannot
        /// be stored in the twin without rounding or rejecting it.
        /// </summary>
        private string _Quantity;
        /// <summary>
        /// _Quote holds the parent quote only as text. There is no object reference back to an
        /// LMSQuote, so moving up from a line means matching identifiers.
        /// </summary>
        private string _Quote;
        private string _UnitPrice;
        private string _Subtotal;
        private string _TotalPrice;
        /// <summary>
        /// The include-in-discount flags are strings, not bools, so tests must compare text, and
        /// null, empty or differently cased values all need handling.
        /// </summary>
        private string _EVTELIO_Include_Admission_Fee_In_Discount;
        private string _EVTELIO_Include_Exam_Fee_In_Discount;
        /// <summary>
        /// This field and its property are spelled EVTELIOInclude_..., without the underscore the
        /// other flags use. Any lookup by name must use exactly this spelling.
        /// </summary>
        private string _EVTELIOInclude_Registration_Fee_In_Discount;
        private string _EVTELIO_Include_Technology_Fee_In_Discount;
        private string _EVTELIO_Include_Tuition_Fee_In_Discount;
        private string _EVTELIO_OpportunityId;
        /// <summary>
        /// The before and after discount prices and the scholarship discount are text only, with no
        /// numeric copies in this class.
        /// </summary>
        private string _EVTELIO_After_Discounted_Price;
        private string _EVTELIO_Before_Discounted_Price;
        private string _EVTELIO_Before_Discount_Tuition_Fees;
        private string _EVTELIO_Scholarship_Discount;
        /// <summary>
        /// _ServiceDate_dt is the nullable DateTime twin of _ServiceDate. It is null until set.
        /// </summary>
        private System.Nullable<DateTime> _ServiceDate_dt;
        private decimal _Discount_dc;
        private long _LineNumber_int;
        private int _Quantity_int;

        /// <summary>
        /// The scholarship list is null until assigned, just like the quote's line list.
        /// </summary>
        private List<Scholarship> _EVTELIO_Scholarship;
        public string QuoteLineItem_SFDC_Id { get => _QuoteLineItem_SFDC_Id; set => _QuoteLineItem_SFDC_Id = value; }
        public string ServiceDate { get => _ServiceDate; set => _ServiceDate = value; }
        public string Discount { get => _Discount; set => _Discount = value; }
        public string Description { get => _Description; set => _Description = value; }
        public string LineNumber { get => _LineNumber; set => _LineNumber = value; }
        public string ListPrice { get => _ListPrice; set => _ListPrice = value; }
        public string Product2 { get => _Product2; set => _Product2 = value; }
        public string ProductCode { get => _ProductCode; set => _ProductCode = value; }
        public string Quantity { get => _Quantity; set => _Quantity = value; }
        public string Quote { get => _Quote; set => _Quote = value; }
        public string UnitPrice { get => _UnitPrice; set => _UnitPrice = value; }
        public string Subtotal { get => _Subtotal; set => _Subtotal = value; }
        public string TotalPrice { get => _TotalPrice; set => _TotalPrice = value; }
        public string EVTELIO_Include_Admission_Fee_In_Discount { get => _EVTELIO_Include_Admission_Fee_In_Discount; set => _EVTELIO_Include_Admission_Fee_In_Discount = value; }
        public string EVTELIO_Include_Exam_Fee_In_Discount { get => _EVTELIO_Include_Exam_Fee_In_Discount; set => _EVTELIO_Include_Exam_Fee_In_Discount = value; }
        public string EVTELIOInclude_Registration_Fee_In_Discount { get => _EVTELIOInclude_Registration_Fee_In_Discount; set => _EVTELIOInclude_Registration_Fee_In_Discount = value; }
        public string EVTELIO_Include_Technology_Fee_In_Discount { get => _EVTELIO_Include_Technology_Fee_In_Discount; set => _EVTELIO_Include_Technology_Fee_In_Discount = value; }
        public string EVTELIO_Include_Tuition_Fee_In_Discount { get => _EVTELIO_Include_Tuition_Fee_In_Discount; set => _EVTELIO_Include_Tuition_Fee_In_Discount = value; }
        public string EVTELIO_OpportunityId { get => _EVTELIO_OpportunityId; set => _EVTELIO_OpportunityId = value; }
        public string EVTELIO_After_Discounted_Price { get => _EVTELIO_After_Discounted_Price; set => _EVTELIO_After_Discounted_Price = value; }
        public string EVTELIO_Before_Discounted_Price { get => _EVTELIO_Before_Discounted_Price; set => _EVTELIO_Before_Discounted_Price = value; }
        public string EVTELIO_Before_Discount_Tuition_Fees { get => _EVTELIO_Before_Discount_Tuition_Fees; set => _EVTELIO_Before_Discount_Tuition_Fees = value; }
        public string EVTELIO_Scholarship_Discount { get => _EVTELIO_Scholarship_Discount; set => _EVTELIO_Scholarship_Discount = value; }
        public Nullable<DateTime> ServiceDate_dt { get => _ServiceDate_dt; set => _ServiceDate_dt = value; }
        /// <summary>
        /// Discount_dc is the only decimal value across the three classes. Every other amount or
        /// price is held only as a string.
        /// </summary>
        public decimal Discount_dc { get => _Discount_dc; set => _Discount_dc = value; }
        public long LineNumber_int { get => _LineNumber_int; set => _LineNumber_int = value; }
        public int Quantity_int { get => _Quantity_int; set => _Quantity_int = value; }
        /// <summary>
        /// Returns the stored list reference, so changes made through it affect this line directly.
        /// </summary>
        public List<Scholarship> EVTELIO_Scholarship { get => _EVTELIO_Scholarship; set => _EVTELIO_Scholarship = value; }
    }

    /// <summary>
    /// A Scholarship is one scholarship applied to a quote line. EVTELIO_Percentage stays a string
    /// with no numeric copy, so any arithmetic must parse it first.
    /// </summary>
    public class Scholarship
    {
        /// <summary>
        /// _Name here belongs to the scholarship and is separate from LMSQuote.Name.
        /// </summary>
        private string _Scholarship_SFDC_Id;
        private string _Name;
        private string _EVTELIO_Year;
        private string _EVTELIO_Academic_Career;
        private string _EVTELIO_Effective_Date;
        private string _EVTELIO_Effective_Status;
        private string _EVTELIO_Percentage;
        /// <summary>
        /// The three category fields differ in name and casing (EVTELIO_CATEGORY,
        /// EVTELIO_CATEGORY_CD, EVTELIO_Category_CD2). C# names are case-sensitive, so each must be
        /// referenced exactly as written.
        /// </summary>
        private string _EVTELIO_CATEGORY;
        private string _EVTELIO_CATEGORY_CD;
        private string _EVTELIO_Category_CD2;
        private string _EVTELIO_Scholarships;
        /// <summary>
        /// _EVTELIO_Quote_Line_Item holds the owning line only as text, the same way
        /// QuoteLine.Quote refers to its quote.
        /// </summary>
        private string _EVTELIO_Quote_Line_Item;
        /// <summary>
        /// Null means the effective date was not parsed. It is kept separately from the
        /// EVTELIO_Effective_Date string and is not updated when that string is set.
        /// </summary>
        private System.Nullable<DateTime> _EVTELIO_Effective_Date_dt;
        /// <summary>
        /// As in the other classes, these accessors pass values straight through to the fields with
        /// no checks.
        /// </summary>
        public string Scholarship_SFDC_Id { get => _Scholarship_SFDC_Id; set => _Scholarship_SFDC_Id = value; }
        public string Name { get => _Name; set => _Name = value; }
        public string EVTELIO_Year { get => _EVTELIO_Year; set => _EVTELIO_Year = value; }
        public string EVTELIO_Academic_Career { get => _EVTELIO_Academic_Career; set => _EVTELIO_Academic_Career = value; }
        public string EVTELIO_Effective_Date { get => _EVTELIO_Effective_Date; set => _EVTELIO_Effective_Date = value; }
        public string EVTELIO_Effective_Status { get => _EVTELIO_Effective_Status; set => _EVTELIO_Effective_Status = value; }
        public string EVTELIO_Percentage { get => _EVTELIO_Percentage; set => _EVTELIO_Percentage = value; }
        public string EVTELIO_CATEGORY { get => _EVTELIO_CATEGORY; set => _EVTELIO_CATEGORY = value; }
        public string EVTELIO_CATEGORY_CD { get => _EVTELIO_CATEGORY_CD; set => _EVTELIO_CATEGORY_CD = value; }
        public string EVTELIO_Category_CD2 { get => _EVTELIO_Category_CD2; set => _EVTELIO_Category_CD2 = value; }
        public string EVTELIO_Scholarships { get => _EVTELIO_Scholarships; set => _EVTELIO_Scholarships = value; }
        public string EVTELIO_Quote_Line_Item { get => _EVTELIO_Quote_Line_Item; set => _EVTELIO_Quote_Line_Item = value; }
        /// <summary>
        /// Setting this does not change EVTELIO_Effective_Date, and setting that string does not
        /// change this value.
        /// </summary>
        public Nullable<DateTime> EVTELIO_Effective_Date_dt { get => _EVTELIO_Effective_Date_dt; set => _EVTELIO_Effective_Date_dt = value; }
    }
}
