/*
 * Defines plain data-holder types for a profile update payload: a root object carrying a list of
 * records, plus small wrappers that each hold one value, a target_id, a date pair or a list of
 * ids. Each wrapper puts a single field one level down, so a title is an object with a value
 * property rather than a bare string. PriceBreakup combines ten of these wrappers into one pricing
 * entry. No type validates or initialises its members, so reference properties start null.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateAntheProfileObj
    {
        /// <summary>
        /// Has no initializer, so the list is null until assigned; check it before iterating.
        /// </summary>
        public List<UpdateAntheProfile> records { get; set; }
    }
    public class DisplayTitle
    {
        public string value { get; set; }
    }

    public class Productid
    {
        public string value { get; set; }
    }

    public class ErpSku
    {
        public string value { get; set; }
    }

    public class Price
    {
        /// <summary>
        /// Amount and currency are held separately; number is a double, so arithmetic on it carries
        /// binary floating-point rounding.
        /// </summary>
        public double number { get; set; }
        public string currency_code { get; set; }
    }

    public class AttributeModeOfLearning
    {
        public string target_id { get; set; }
    }

    public class CourseId
    {
        /// <summary>
        /// Unlike the other single-value wrappers here, which hold strings or doubles, this one
        /// holds an int.
        /// </summary>
        public int value { get; set; }
    }

    public class ProductType
    {
        public string target_id { get; set; }
    }

    public class StreamManagement
    {
        public string target_id { get; set; }
    }

    public class CourseType
    {
        public string target_id { get; set; }
    }

    public class Id
    {
        public string target_id { get; set; }
    }

    public class ClassManagement
    {
        /// <summary>
        /// A list of target_id wrappers, so several references can be held at once.
        /// </summary>
        public List<Id> id { get; set; }
    }

    /// <summary>
    /// Same as Id but with an extra id string next to target_id; SubjectsList uses this shape.
    /// </summary>
    public class Id2
    {
        public string target_id { get; set; }
        public string id { get; set; }
    }

    public class SubjectsList
    {
        public List<Id2> id { get; set; }
    }

    public class BusinessUnit
    {
        public string value { get; set; }
    }

    public class ErpTitle
    {
        public string value { get; set; }
    }

    public class ProspectusCode
    {
        public string value { get; set; }
    }

    public class PriceComponentTitle
    {
        public string value { get; set; }
    }

    public class FieldCourseValidity
    {
        /// <summary>
        /// Both dates are kept as raw strings; no parsing or ordering check happens here.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }
    }

    public class FieldItemType
    {
        public string value { get; set; }
    }

    public class FieldItemDescription
    {
        public string value { get; set; }
    }

    public class FieldConcessionApplicable
    {
        public double value { get; set; }
    }

    public class FieldInstalmentNumber
    {
        public double value { get; set; }
    }

    public class FieldCourseFeeYear
    {
        public double value { get; set; }
    }

    public class FieldAmount
    {
        public double value { get; set; }
    }

    public class FieldTaxAmount
    {
        public double value { get; set; }
    }

    public class FieldTotalAmountWithTaxes
    {
        public double value { get; set; }
    }

    public class FieldInstalmentDueDate
    {
        public string value { get; set; }
    }

    public class FieldEffectiveStatus
    {
        public double value { get; set; }
    }

    /// <summary>
    /// Numeric fields, including the instalment number and effective status, are all doubles, so
    /// whole counts arrive as values like 2.0.
    /// </summary>
    public class PriceBreakup
    {
        public FieldItemType field_item_type { get; set; }
        public FieldItemDescription field_item_description { get; set; }
        public FieldConcessionApplicable field_concession_applicable { get; set; }
        public FieldInstalmentNumber field_instalment_number { get; set; }
        public FieldCourseFeeYear field_course_fee_year { get; set; }
        public FieldAmount field_amount { get; set; }
        public FieldTaxAmount field_tax_amount { get; set; }
        public FieldTotalAmountWithTaxes field_total_amount_with_taxes { get; set; }
        public FieldInstalmentDueDate field_instalment_due_date { get; set; }
        public FieldEffectiveStatus field_effective_status { get; set; }
    }
    /// <summary>
    /// Same shape as FieldEffectiveStatus but a distinct type, so the two cannot be assigned to
    /// each other.
    /// </summary>
    public class FieldEffectiveStatus2
    {
        public double value { get; set; }
    }

    public class delivery_platform
    {
        public string value { get; set; }
    }

    public class mnSku
    {
        public string value { get; set; }
    }

    /// <summary>
    /// The @ prefix lets the C# keyword serve as the type name; the type is named class.
    /// </summary>
    public class @class
    {
        public string value { get; set; }
    }

    public class stream
    {
        public string value { get; set; }
    }

    public class status
    {
        public string value { get; set; }
    }

    public class CourseCategory
    {
        public string target_id { get; set; }
    }
}
