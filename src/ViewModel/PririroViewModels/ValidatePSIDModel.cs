/*
 * Holds student identity details plus an access token, with a format pattern on each detail field.
 */
using System.ComponentModel.DataAnnotations;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class ValidatePSIDModel
    {
       [Display(Name ="Access Token")]
        public string AccessToken { get; set; }
        [Display(Name = "Student Name")]
        [RegularExpression(@"^([a-zA-Z]+[\s.\']?){2,3}$", ErrorMessage = "Please enter a valid {0}")]
        public string StudentName { get; set; }
        [Display(Name ="Mobile Number")]
        [StringLength(10)]
        [RegularExpression(@"^[0-9]{10}$", ErrorMessage = "Not a valid Phone number")]
        public string MobileNumber { get; set; }
        /// <summary>
        /// Unlike StudentName, this allows any number of letters, apostrophes, dots or hyphens,
        /// each followed by at most one whitespace, so a single letter passes but a leading space
        /// fails.
        /// </summary>
        [RegularExpression(@"^[a-zA-Z'.-]\s?([a-zA-Z'.-]\s?)*$", ErrorMessage = "Please enter a valid {0}")]
        [Display(Name = "Guardian Name")]
        public string GuardianName { get; set; }
        [Display(Name = "DOB")]
        [RegularExpression(@"^\d{2}[.\/-]\d{2}[.\/-]\d{4}$", ErrorMessage = "DOB is not valid")]
        public string DOB { get; set; }
    }
}
