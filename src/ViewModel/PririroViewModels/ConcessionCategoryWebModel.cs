/*
 * Holds a concession category request; only PSID and Term carry validation, so BU, AcadCareer,
 * Course_ID and both category fields accept any string.
 */
using System.ComponentModel.DataAnnotations;
namespace IxriDor.ViewModel.PririroViewModels
{
    public class ConcessionCategoryWebModel
    {
        [Display(Name = "Access Token")]
        public string AccessToken { get; set; }

        [Display(Name = "PSID")]
        [StringLength(8)]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter valid {0}")]
        public string PSID { get; set; }
        [Display(Name = "BU")]
        public string BU { get; set; }
        [Display(Name = "Acad Career")]
        public string AcadCareer { get; set; }
        [Display(Name = "Term")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(4)]
        public string Term { get; set; }
        [Display(Name = "Course_ID")]
        public string Course_ID { get; set; }
        [Display(Name = "Sub Category")]
        public string SubCategory { get; set; }
        [Display(Name = "Sub Sub Category")]
        public string SubSubCategory { get; set; }
    }
}
