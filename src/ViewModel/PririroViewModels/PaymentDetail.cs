/*
 * Describes one payment as text fields, each stored in its own backing field with no validation.
 * The constructor gives the three transaction fields an empty-string starting value, while the
 * other fields start out null.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class PaymentDetail
    {
        /// <summary>
        /// Amount is text, so a value such as "1500.00" is kept exactly as given; no rounding or
        /// numeric check happens here.
        /// </summary>
        private string _Amount;
        public string Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        private string _BankName;
        public string BankName
        {
            get { return _BankName; }
            set { _BankName = value; }
        }

        private string _PayMode;
        public string PayMode
        {
            get { return _PayMode; }
            set { _PayMode = value; }
        }

        private string _PayModeDate;
        public string PayModeDate
        {
            get { return _PayModeDate; }
            set { _PayModeDate = value; }
        }

        private string _PayModeNo;
        public string PayModeNo
        {
            get { return _PayModeNo; }
            set { _PayModeNo = value; }
        }

        private string _TransStatus;
        public string TransStatus
        {
            get { return _TransStatus; }
            set { _TransStatus = value; }
        }

        private string _TransId;
        public string TransId
        {
            get { return _TransId; }
            set { _TransId = value; }
        }

        private string _VoucherID;
        public string VoucherID
        {
            get { return _VoucherID; }
            set { _VoucherID = value; }
        }

        /// <summary>
        /// Only TransStatus, TransId and VoucherID start as "", so readers of those three never see
        /// null unless null is assigned later; Amount, BankName and the PayMode fields stay null
        /// until set.
        /// </summary>
        public PaymentDetail()
        {
            TransStatus = string.Empty;
            TransId = string.Empty;
            VoucherID = string.Empty;
        }
    }
}
