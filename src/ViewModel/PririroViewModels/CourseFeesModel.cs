/*
 * Plain data shape for course fee records. Every scalar, amounts and dates included, is a string,
 * and there are no validation attributes, so any parsing or arithmetic falls to the code that
 * reads it.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class CourseFeesModel
    {
        public string acad_career { get; set; }
        public string acad_group { get; set; }
        public string crse_attr_value { get; set; }
        public string Class { get; set; }
        public string year { get; set; }
        public string crse_id { get; set; }
        public string descr_1 { get; set; }
        public string campus { get; set; }
        public string CenterName { get; set; }
        public string CenterType { get; set; }
        public string business_unit { get; set; }
        public string crse_offer_nbr { get; set; }
        public string Eff_status { get; set; }
        public string Amount { get; set; }
        public string Amount_Total { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
        public string aes_course_tenure { get; set; }
        public string lastupddttm { get; set; }
        /// <summary>
        /// Both lists have no initializer and stay null until assigned, so readers must check
        /// before iterating.
        /// </summary>
        public List<CourseFeesChildModel> priceBreakup { get; set; }
        public List<CourseFeesSecurityModelWithoutConcession> securityDetail { get; set; }
    }
}
