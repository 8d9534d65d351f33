/*
 * Holds the three identifiers of a website receipt request: a PSID plus numeric course and term
 * codes, each checked by pattern and maximum length.
 */
using System.ComponentModel.DataAnnotations;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class WebsiteReceipt
    {
        [Display(Name = "PSID")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter valid {0}")]
        [StringLength(8)]
        public string PSID { get; set; }
        [Display(Name = "Course id")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(10)]
        public string Courseid { get; set; }
        [Display(Name = "Term")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(4)]
        public string Term { get; set; }
    }
}
