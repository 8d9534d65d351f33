/*
 * Holds the inputs for looking up a student score, validating names, phone, date of birth and roll
 * number by shape only.
 */
using System.ComponentModel.DataAnnotations;
namespace IxriDor.ViewModel.PririroViewModels
{
    public class StdACSTScoreModel
    {
        [Display(Name = "Access Token")]
        public string AccessToken { get; set; }
        [Display(Name = "Student Name")]
        [RegularExpression(@"^([a-zA-Z]+[\s.\']?){2,3}$", ErrorMessage = "Please enter a valid {0}")]
        public string StudentName { get; set; }
        [Display(Name = "Mobile No")]
        [StringLength(10)]
        [RegularExpression(@"^[0-9]{10}$", ErrorMessage = "Not a valid Phone number")]
        public string MobileNo { get; set; }
        [Display(Name = "Gaurdian Name")]
        [RegularExpression(@"^([a-zA-Z]+[\s.\']?){2,3}$", ErrorMessage = "Please enter a valid {0}")]
        public string GaurdianName { get; set; }
        [Display(Name = "DOB")]
        [RegularExpression(@"^\d{2}[.\/-]\d{2}[.\/-]\d{4}$", ErrorMessage = "DOB is not valid")]
        public string DOB { get; set; }
        [Display(Name = "Roll no")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "No is not valid")]
        public string Rollno { get; set; }
    }
}
