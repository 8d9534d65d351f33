/*
 * Carries the fields of a payment status update as eight string properties over private fields;
 * nothing is validated or converted, so dates, statuses and identifiers go in and come out as raw
 * text.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateTransStatus
    {
        private string _usID;
        private string _sdID;
        private string _voucherID;
        private string _paymentID;
        private string _paymentStatus;
        private string _paymentSource;
        private string _pSID;
        private string _transactiondate;

        /// <summary>
        /// Only PaymentSource, PSID and Transactiondate start as empty strings; USID, SDID,
        /// VoucherID, PaymentID and PaymentStatus stay null until assigned, so readers must handle
        /// null for those five but get "" for the other three.
        /// </summary>
        public UpdateTransStatus()
        {
            PaymentSource = "";
            PSID = "";
            Transactiondate = "";
        }

        public string USID
        {
            get { return _usID; }
            set { _usID = value; }
        }

        public string SDID
        {
            get { return _sdID; }
            set { _sdID = value; }
        }
        public string VoucherID
        {
            get { return _voucherID; }
            set { _voucherID = value; }
        }

        public string PaymentID
        {
            get { return _paymentID; }
            set { _paymentID = value; }
        }
        public string PaymentStatus
        {
            get { return _paymentStatus; }
            set { _paymentStatus = value; }
        }
        public string PaymentSource
        {
            get { return _paymentSource; }
            set { _paymentSource = value; }
        }

        public string PSID
        {
            get { return _pSID; }
            set { _pSID = value; }
        }

        public string Transactiondate
        {
            get { return _transactiondate; }
            set { _transactiondate = value; }
        }
    }
}
