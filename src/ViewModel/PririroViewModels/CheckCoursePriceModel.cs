/*
 * Holds the inputs of a course price check and declares DataAnnotations rules so model validation
 * can reject badly shaped values; a null or empty string passes both RegularExpression and
 * StringLength.
 */
using System.ComponentModel.DataAnnotations;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class CheckCoursePriceModel
    {
        [Display(Name = "Access Token")]
        public string AccessToken { get; set; }
        [Display(Name = "BUUnitId")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(8)]
        public string BUUnitId { get; set; }
        [Display(Name = "CrseID")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(10)]
        public string CrseID { get; set; }
        [Display(Name = "AcadCarrier")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        public string AcadCarrier { get; set; }
        [Display(Name = "Term")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(4)]
        public string Term { get; set; }
    }
}
