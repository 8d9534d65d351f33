/*
 * Models a nested request body for a course product: display fields, category, validity dates,
 * subject ids, priced variations and live batch details. Most scalars are wrapped in a
 * one-property class with a value or target_id member, so a standard JSON serializer writes each
 * as an object such as {"value": "..."} rather than a bare string. BatchUpdateVendorRequest at the
 * end is the root that composes the other types. The lowercase classes delivery_platform, mnSku,
 * @class, stream and status also serve as property names on that root.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel.LearnTronViewModels
{
    public class ProductId
    {
        public string value { get; set; }
    }

    public class DisplayName
    {
        public string value { get; set; }
    }

    public class Description
    {
        public string value { get; set; }
    }

    public class CourseCategory
    {
        public string target_id { get; set; }
    }

    /// <summary>
    /// Unlike its neighbours, this class holds two bare strings rather than wrappers.
    /// </summary>
    public class CourseValidity
    {
        public string start_date { get; set; }
        public string end_date { get; set; }
    }

    /// <summary>
    /// Carries both a target_id and an id; SubjectsList groups a list of these.
    /// </summary>
    public class Id
    {
        public string target_id { get; set; }
        public string id { get; set; }
    }

    public class SubjectsList
    {
        /// <summary>
        /// The property named id is a list, so several subject entries sit under one key.
        /// </summary>
        public List<Id> id { get; set; }
    }

    public class VariationId
    {
        public string value { get; set; }
    }

    public class Price
    {
        public string value { get; set; }
    }

    public class ListPrice
    {
        public string value { get; set; }
    }

    public class ErpId
    {
        public string value { get; set; }
    }

    public class BusinessUnit
    {
        public string value { get; set; }
    }

    public class ModeOfLearning
    {
        public string value { get; set; }
    }

    public class DorvefenId
    {
        public string value { get; set; }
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
    /// The @ prefix lets the C# keyword class be used as a type name; its actual name is class.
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

    /// <summary>
    /// Each of the seven variation fields is a separate wrapper, so any one can be left null on its
    /// own.
    /// </summary>
    public class Variation
    {
        public VariationId variation_id { get; set; }
        public Price price { get; set; }
        public ListPrice list_price { get; set; }
        public ErpId erp_id { get; set; }
        public BusinessUnit business_unit { get; set; }
        public ModeOfLearning mode_of_learning { get; set; }
        public DorvefenId dorvefen_id { get; set; }
    }

    public class GalbelixBatchId
    {
        public string value { get; set; }
    }

    public class BatchTime
    {
        public string value { get; set; }
    }

    public class BatchName
    {
        public string value { get; set; }
    }

    public class BatchId
    {
        public string value { get; set; }
    }

    /// <summary>
    /// The four batch fields are wrapped separately, in the same way as the variation fields.
    /// </summary>
    public class BatchDetail
    {
        public GalbelixBatchId galbelix_batch_id { get; set; }
        public BatchTime batch_time { get; set; }
        public BatchName batch_name { get; set; }
        public BatchId batch_id { get; set; }
    }

    /// <summary>
    /// batch_date and same_batch_id are bare strings, while each batch detail stays a wrapped
    /// object.
    /// </summary>
    public class LiveCourseDetail
    {
        public string batch_date { get; set; }
        public List<BatchDetail> batch_details { get; set; }

        public string same_batch_id { get; set; }
    }

    public class BatchUpdateVendorRequest
    {
        public ProductId product_id { get; set; }
        public DisplayName display_name { get; set; }
        public Description description { get; set; }
        public CourseCategory course_category { get; set; }
        public CourseValidity course_validity { get; set; }
        public SubjectsList subjects_list { get; set; }
        public List<Variation> variations { get; set; }
        public List<LiveCourseDetail> live_course_details { get; set; }

        /// <summary>
        /// The property name equals its type name, which C# allows; mnSku, stream and status follow
        /// the same pattern.
        /// </summary>
        public delivery_platform delivery_platform { get; set; }


        public mnSku mnSku { get; set; }



        /// <summary>
        /// Both the type and the property use the escaped keyword, so the member's name is class.
        /// </summary>
        public @class @class { get; set; }

        public stream stream { get; set; }


        public status status { get; set; }
    }
}
