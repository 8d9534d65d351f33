/*
 * Carries the details of an online payment transaction; identifiers, amount and term are checked
 * by DataAnnotations while name, email, course name, source and several other fields are taken as
 * given. A null or empty value satisfies every RegularExpression and StringLength rule here.
 */
using System.ComponentModel.DataAnnotations;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class SaveTransactionOnlineNew
    {
        [Display(Name = "User ID")]
        public string UserID { get; set; }
        [Display(Name = "First Name")]
        public string FirstName { get; set; }
        [Display(Name = "Last Name")]
        public string LastName { get; set; }
        [Display(Name = "Email ID")]
        public string Email { get; set; }
        [Display(Name = "Voucher ID")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(10)]
        public string VoucherID { get; set; }
        [Display(Name = "Transaction Amount")]
        [StringLength(7)]
        [RegularExpression(@"^(0*[1-9][0-9]*(\.[0-9]+)?|0+\.[0-9]*[1-9][0-9]*)$", ErrorMessage = "Please enter valid {0}")]
        public string TransactionAmount { get; set; }
        [Display(Name = "Center ID")]
        [StringLength(5)]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter a valid Center ID")]
        public string centerid { get; set; }
        [Display(Name = "Course Name")]
        public string CourseName { get; set; }
        [Display(Name = "Source")]
        public string Source { get; set; }
        [Display(Name = "Reg ID")]
        public string regno { get; set; }
        /// <summary>
        /// Labeled PSID for display, so validation messages say PSID rather than the property name.
        /// </summary>
        [Display(Name = "PSID")]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter valid {0}")]
        [StringLength(8)]
        public string usid { get; set; }
        [Display(Name = "Installment Detail")]
        public string Installment_Detail { get; set; }
        [Display(Name = "PSEMPID")]
        [StringLength(8)]
        [RegularExpression(@"^[a-zA-Z0-9]+([a-zA-Z0-9.\-]*)[a-zA-Z0-9]+$", ErrorMessage = "Please enter valid {0}")]
        public string PSEMPID { get; set; }
        [Display(Name = "STRM")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(4)]
        public string STRM { get; set; }
        [Display(Name = "Courseid")]
        [RegularExpression(@"^[0-9]+([0-9.\-]*)[0-9]+$", ErrorMessage = "Please enter a valid {0}")]
        [StringLength(10)]
        public string Courseid { get; set; }
        [Display(Name = "Cashier Officer")]
        public string Cashierofficer { get; set; }
        [Display(Name = "Item Types")]
        public string itemTypes { get; set; }
    }
}
