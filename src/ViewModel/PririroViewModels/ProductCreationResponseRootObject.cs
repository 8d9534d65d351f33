/*
 * Plain data classes shaped for JSON serialization with Newtonsoft.Json: a product-creation
 * response, a profile-update payload that groups profile, education and contact lists, and a
 * wrapper around a list of records. They hold no logic, only auto-properties, so any conversion or
 * checking happens in the code that uses them. No property has an initializer, so a list absent
 * from the payload stays null, not empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using IxriDor;
using System.Net.Http;
using System;
// ReSharper disable InconsistentNaming
namespace IxriDor.ViewModel.PririroViewModels
{
    /// <summary>
    /// Property names stay in snake_case so they match the response keys without mapping
    /// attributes. Renaming one breaks binding for that key unless a JsonProperty attribute is
    /// added.
    /// </summary>
    public class ProductCreationResponseRootObject
    {
        /// <summary>
        /// Unlike most members, actual_price, fee_tax and metatag bind a single JSON object, not an
        /// array. A payload sending an array for one of them would fail to deserialize.
        /// </summary>
        public ActualPrice actual_price { get; set; }
        public FeeTax fee_tax { get; set; }
        public List<ProductId> product_id { get; set; }
        public List<Uuid> uuid { get; set; }
        public List<Langcode> langcode { get; set; }
        public List<Type> type { get; set; }
        public List<Status> status { get; set; }
        public List<Uid> uid { get; set; }
        public List<Title> title { get; set; }
        public List<Path> path { get; set; }
        public List<Created> created { get; set; }
        public List<Changed> changed { get; set; }
        public List<DefaultLangcode> default_langcode { get; set; }
        public Metatag metatag { get; set; }
        /// <summary>
        /// Members typed as List&lt;object&gt; accept any JSON array, but their elements are not
        /// bound to a model type, so callers must inspect or cast each element before using it.
        /// </summary>
        public List<object> body { get; set; }
        public List<object> field_product_add_on_products { get; set; }
        public List<object> field_product_banner_image { get; set; }
        public List<object> field_product_banner_logo { get; set; }
        public List<FieldProductClass> field_product_classes { get; set; }
        public List<FieldProductCourseCategory> field_product_course_category { get; set; }
        public List<object> field_product_course_content { get; set; }
        public List<object> field_product_course_impact { get; set; }
        public List<object> field_product_course_term { get; set; }
        public List<FieldProductCourseType> field_product_course_type { get; set; }
        public List<object> field_product_cros_sell_title { get; set; }
        public List<object> field_product_cross_sell_up_sell { get; set; }
        public List<FieldProductErpStatu> field_product_erp_status { get; set; }
        public List<object> field_product_keywords { get; set; }
        public List<object> field_product_listing_image { get; set; }
        public List<object> field_product_meta_tags { get; set; }
        public List<object> field_product_package_contains { get; set; }
        public List<object> field_product_pkg_contains_title { get; set; }
        public List<object> field_product_short_desc { get; set; }
        public List<object> field_product_slider { get; set; }
        public List<FieldProductStream> field_product_stream { get; set; }
        public List<FieldProductSubjectCovered> field_product_subject_covered { get; set; }
        public List<object> field_product_system_req_doc { get; set; }
        public List<object> field_product_system_requirement { get; set; }
        public List<FieldProductType> field_product_type { get; set; }
        public List<object> field_product_upload_schedule { get; set; }
        public List<object> field_product_weight { get; set; }
        public List<object> field_product_what_learn_heading { get; set; }
        public List<object> field_product_what_learn_points { get; set; }
        public List<object> field_product_what_learn_title { get; set; }
        public List<object> field_subjects_reference { get; set; }
        public List<Store> stores { get; set; }
        public List<Variation> variations { get; set; }
    }
    public class MockTest
    {
        public string MockType { get; set; }
        public string RollNo { get; set; }
    }

    /// <summary>
    /// MarksGradeObtained and MockTest are lists, so one education entry can carry several grades
    /// and several mock-test rows.
    /// </summary>
    public class Education
    {
        public string SchoolCollegeNameAddress { get; set; }
        public List<MarksGradeObtained> MarksGradeObtained { get; set; }
        public string EligibilityScholarship { get; set; }
        public string IfAakashianPSID { get; set; }
        public string Promo { get; set; }
        public string Medium { get; set; }
        public List<MockTest> MockTest { get; set; }
    }
    /// <summary>
    /// Each section is a list, so a single update can carry several profiles, education entries and
    /// contacts. Any section left unset is null.
    /// </summary>
    public class ProfileUpdationRootObject
    {
        public List<Profile> Profile { get; set; }
        public List<Education> Education { get; set; }
        public List<Contact> Contacts { get; set; }
    }
    public class SFRootObject
    {
        /// <summary>
        /// The lowercase name matches a "records" key in the payload.
        /// </summary>
        public List<Record> records { get; set; }
    }
}
