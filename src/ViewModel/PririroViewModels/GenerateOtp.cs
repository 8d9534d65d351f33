/*
 * Holds the values of one OTP exchange as plain strings: a flag, the code, mobile, email and a
 * message.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class GenerateOtp
    {
        public string IsGenrateOtp { get; set; }
        public string Otp { get; set; }
        public string Mobile { get; set; }
        public string Msg { get; set; }
        public string Email { get; set; }
    }
}
