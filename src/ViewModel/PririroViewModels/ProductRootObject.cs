/*
 * Declares plain data classes whose snake_case property names match the keys of a JSON product
 * payload, so a serializer such as Newtonsoft.Json, which is imported here, can fill them by name
 * without attributes. ProductRootObject is the top-level record, and most of its properties hold
 * small nested objects. The smaller classes come in three shapes: ones that wrap a single value,
 * ones that refer to another entity through target_id, target_type, target_uuid and sometimes url,
 * and ones that hold an amount. There is no logic or shared state here.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// Top-level record. Every key in the payload is its own nested object, so a caller reads two
    /// levels deep, for example the inner value of a wrapper rather than a bare string.
    /// </summary>
    public class ProductRootObject
    {
        public CourseCategory course_category { get; set; }
        public Productid product_id { get; set; }
        public DisplayTitle display_title { get; set; }
        public ErpSku erp_sku { get; set; }
        public Price price { get; set; }
        public AttributeModeOfLearning attribute_mode_of_learning { get; set; }
        public CourseId course_id { get; set; }
        public ProductType product_type { get; set; }
        public StreamManagement stream_management { get; set; }
        public CourseType course_type { get; set; }
        public ClassManagement class_management { get; set; }
        public SubjectsList subjects_list { get; set; }
        public BusinessUnit business_unit { get; set; }
        public ErpTitle erp_title { get; set; }
        public ProspectusCode prospectus_code { get; set; }
        public PriceComponentTitle price_component_title { get; set; }
        public FieldCourseValidity field_course_validity { get; set; }
        /// <summary>
        /// The only collection here. It stays null when the key is absent and is an empty list when
        /// the JSON holds an empty array, so callers should handle both cases before iterating.
        /// </summary>
        public List<PriceBreakup> price_breakup { get; set; }
        public FieldEffectiveStatus2 field_effective_status { get; set; }
        public delivery_platform delivery_platform { get; set; }
        public mnSku mnSku { get; set; }
        /// <summary>
        /// The @ prefix lets the keyword class serve as a property name. The @ is not part of the
        /// name, so the member reads and writes the JSON key class.
        /// </summary>
        public @class @class { get; set; }
        public stream stream { get; set; }
        public status status { get; set; }
    }

    /// <summary>
    /// The value is an int, so an id outside the Int32 range cannot be stored.
    /// </summary>
    public class ProductId
    {
        public int value { get; set; }
    }

    public class Uuid
    {
        public string value { get; set; }
    }

    public class Langcode
    {
        public string value { get; set; }
    }

    /// <summary>
    /// Inside this namespace, this class takes precedence over System.Type, even though System is
    /// imported, so using reflection here needs the full System.Type name.
    /// </summary>
    public class Type
    {
        public string target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
    }

    public class Status
    {
        public bool value { get; set; }
    }

    public class Uid
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class Title
    {
        public string value { get; set; }
    }

    /// <summary>
    /// alias and pid are typed object, so they can hold whatever token the JSON carried, including
    /// null, and must be type-checked before use.
    /// </summary>
    public class Path
    {
        public object alias { get; set; }
        public object pid { get; set; }
        public string langcode { get; set; }
    }

    /// <summary>
    /// The value is parsed into a DateTime, while format keeps the format text that came with it,
    /// unchanged.
    /// </summary>
    public class Created
    {
        public DateTime value { get; set; }
        public string format { get; set; }
    }

    public class Changed
    {
        public DateTime value { get; set; }
        public string format { get; set; }
    }

    public class DefaultLangcode
    {
        public bool value { get; set; }
    }

    public class Value
    {
        public string title { get; set; }
        public string canonical_url { get; set; }
    }

    /// <summary>
    /// Metatag wraps Value under the key value, so the title and canonical URL sit one level below
    /// it.
    /// </summary>
    public class Metatag
    {
        public Value value { get; set; }
    }

    /// <summary>
    /// The Field* reference classes have the same four members but are separate types, so changing
    /// one does not change the others.
    /// </summary>
    public class FieldProductClass
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class FieldProductCourseCategory
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class FieldProductCourseType
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class FieldProductErpStatu
    {
        public bool value { get; set; }
    }

    public class FieldProductStream
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class FieldProductSubjectCovered
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class FieldProductType
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    public class Store
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// Unlike the other references, this one has no url.
    /// </summary>
    public class Variation
    {
        public int target_id { get; set; }
        public string target_type { get; set; }
        public string target_uuid { get; set; }
    }

    /// <summary>
    /// number is an int, so it holds whole amounts only. currency_code travels alongside it and is
    /// needed to read the amount.
    /// </summary>
    public class ActualPrice
    {
        public int number { get; set; }
        public string currency_code { get; set; }
    }

    /// <summary>
    /// Has the same shape as ActualPrice but is a separate type.
    /// </summary>
    public class FeeTax
    {
        public int number { get; set; }
        public string currency_code { get; set; }
    }


}
