/*
 * Holds a purchase or order record as plain auto-properties, added on top of the student fields
 * inherited from StudentClass, which itself extends DateTimeModel. Nothing here validates or
 * derives values, so any link between amounts, dates or status must be kept by the code that fills
 * the object.
 */
using System;
using System.Web;

namespace IxriDor.ViewModel.WizIq
{
    public class PurchaseModel : StudentClass
    {
        public string passportsizephoto { get; set; }
        public string rolename { get; set; }
        public string id_proof { get; set; }
        public string plainpassword { get; set; }
        public string otherdocument { get; set; }
        public string marksheet { get; set; }
        public string country { get; set; }
        public string addressline1 { get; set; }
        public string addressline2 { get; set; }
        public string city { get; set; }
        /// <summary>
        /// The DateTime? properties stay null when no date is set, where a plain DateTime would
        /// read as DateTime.MinValue.
        /// </summary>
        public DateTime? dob { get; set; }
        public string state { get; set; }
        public string pincode { get; set; }
        public string parentsmobile { get; set; }
        public string fathersname { get; set; }
        public string mothersname { get; set; }
        public string gender { get; set; }
        public string sourcereference { get; set; }
        public string purchase_model_id { get; set; }
        /// <summary>
        /// user_id, tuitionfee, IsActive and course_schedule_id are non-nullable ints, so an unset
        /// value reads as 0 and cannot be told apart from a real 0.
        /// </summary>
        public int user_id { get; set; }
        public string order_status { get; set; }
        /// <summary>
        /// The amounts are nullable decimals, so null differs from 0, and lifted arithmetic with a
        /// null operand yields null rather than a number.
        /// </summary>
        public Nullable<decimal> total_amount_wtax { get; set; }
        public Nullable<decimal> paid_amount_wtax { get; set; }
        public Nullable<decimal> balance_amount_wtax { get; set; }
        public string coupon_id { get; set; }
        public string coupon_name { get; set; }
        public Nullable<decimal> final_amount_wtax { get; set; }
        public string product_id { get; set; }
        public string campus { get; set; }
        public int tuitionfee { get; set; }
        public string wiziqmainlogin { get; set; }
        public string payment_method { get; set; }
        public string payment_info { get; set; }
        public string created_by { get; set; }
        public string modified { get; set; }
        public DateTime? order_date { get; set; }
        public string currency { get; set; }
        public Nullable<DateTime> expire_date { get; set; }
        public string payu_email { get; set; }
        public string alternate_email { get; set; }
        public int IsActive { get; set; }
        public Nullable<int> role { get; set; }
        public string welcomEmailFlag { get; set; }
        public int course_schedule_id { get; set; }
        public string transaction_id { get; set; }
        public string payment_mode { get; set; }
        public string password { get; set; }
        public string wiziq_batch_id { get; set; }
        /// <summary>
        /// This bool hides the bool? flag inherited from StudentClass. Code holding the object as
        /// StudentClass uses the base property, while code holding it as PurchaseModel uses this
        /// one, so the two can differ.
        /// </summary>
        public bool flag { get; set; }
        public string lead_type { get; set; }
        public string wiziqid { get; set; }
        public string baseurl { get; set; }
        public Nullable<DateTime> batchdate { get; set; }
        public string paymentVia { get; set; }
        public string usid { get; set; }
        public string psid { get; set; }
        public string sdid { get; set; }

    }

}
