/*
 * Holds a web concession category query; PSID, BU, AcadCareer and Term are pattern checked, while
 * AcadGroup, Category and Category_cd accept any string.
 */
using System.ComponentModel.DataAnnotations;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class WebConcessionCategoryModel
    {
        [Display(Name = "PSID")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter valid {0}")]
        [StringLength(8)]
        public string PSID { get; set; }
        [Display(Name = "BU")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        public string BU { get; set; }
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [Display(Name = "AcadCareer")]
        public string AcadCareer { get; set; }

        [Display(Name = "AcadGroup")]
        public string AcadGroup { get; set; }
        [Display(Name = "Term")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(4)]
        public string Term { get; set; }
        [Display(Name = "Category")]
        public string Category { get; set; }
        [Display(Name = "Category_cd")]
        public string Category_cd { get; set; }
    }
}
