/*
 * Collects the values for a provisional request as one object: many text properties plus a list of
 * PaymentDetail entries, each property reading and writing its own backing field with no
 * validation or conversion. There is no constructor, so every string starts as null, and the
 * PaymentDetail list is also null until a caller assigns one. The properties share no state and
 * can be set in any order. The generic list is the only thing here that needs
 * System.Collections.Generic.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel.PririroViewModels
{
    public class ProvisionalRequest
    {
        private string _SfId;
        public string SfId
        {
            get { return _SfId; }
            set { _SfId = value; }
        }

        private string _CenterId;
        public string CenterId
        {
            get { return _CenterId; }
            set { _CenterId = value; }
        }

        private string _Term;
        public string Term
        {
            get { return _Term; }
            set { _Term = value; }
        }

        private string _CrsCode;
        public string CrsCode
        {
            get { return _CrsCode; }
            set { _CrsCode = value; }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _State;
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        private string _City;
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }

        private string _Address;
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _Stream;
        public string Stream
        {
            get { return _Stream; }
            set { _Stream = value; }
        }

        /// <summary>
        /// Email and MobileNo are stored exactly as given; no format or length check happens here.
        /// </summary>
        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        private string _PMRNo;
        public string PMRNo
        {
            get { return _PMRNo; }
            set { _PMRNo = value; }
        }

        private string _RefBookNo;
        public string RefBookNo
        {
            get { return _RefBookNo; }
            set { _RefBookNo = value; }
        }

        private string _RefReceiptNo;
        public string RefReceiptNo
        {
            get { return _RefReceiptNo; }
            set { _RefReceiptNo = value; }
        }

        /// <summary>
        /// Paymode is spelled with a lowercase m, unlike PayMode on PaymentDetail; they are
        /// separate properties, and nothing copies one into the other.
        /// </summary>
        private string _Paymode;
        public string Paymode
        {
            get { return _Paymode; }
            set { _Paymode = value; }
        }

        private string _PayModeNo;
        public string PayModeNo
        {
            get { return _PayModeNo; }
            set { _PayModeNo = value; }
        }

        /// <summary>
        /// PayDate, CreatedDate and DepositeDate are strings, so their date format is left to
        /// whoever fills them, and this class does no parsing or comparison of them.
        /// </summary>
        private string _PayDate;
        public string PayDate
        {
            get { return _PayDate; }
            set { _PayDate = value; }
        }

        private string _BankName;
        public string BankName
        {
            get { return _BankName; }
            set { _BankName = value; }
        }

        /// <summary>
        /// Amount is text; a value like "2500" is neither parsed nor checked against the Amount
        /// values in the PaymentDetail list, which this class never sums.
        /// </summary>
        private string _Amount;
        public string Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        private string _Foc;
        public string Foc
        {
            get { return _Foc; }
            set { _Foc = value; }
        }

        private string _Psid;
        public string Psid
        {
            get { return _Psid; }
            set { _Psid = value; }
        }

        private string _Usid;
        public string Usid
        {
            get { return _Usid; }
            set { _Usid = value; }
        }

        private string _RegNo;
        public string RegNo
        {
            get { return _RegNo; }
            set { _RegNo = value; }
        }

        private string _CreatedDate;
        public string CreatedDate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; }
        }

        private string _CreatedBy;
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }

        private string _DepositeDate;
        public string DepositeDate
        {
            get { return _DepositeDate; }
            set { _DepositeDate = value; }
        }

        private string _DepositeNo;
        public string DepositeNo
        {
            get { return _DepositeNo; }
            set { _DepositeNo = value; }
        }

        private string _ReceiptKey;
        public string ReceiptKey
        {
            get { return _ReceiptKey; }
            set { _ReceiptKey = value; }
        }

        private string _PMRType;
        public string PMRType
        {
            get { return _PMRType; }
            set { _PMRType = value; }
        }

        /// <summary>
        /// PaidStudentNo and FreeStudentNo are strings, so counts such as "3" and "1" are not added
        /// up or checked against each other here.
        /// </summary>
        private string _PaidStudentNo;
        public string PaidStudentNo
        {
            get { return _PaidStudentNo; }
            set { _PaidStudentNo = value; }
        }

        private string _FreeStudentNo;
        public string FreeStudentNo
        {
            get { return _FreeStudentNo; }
            set { _FreeStudentNo = value; }
        }

        private string _Depositto;
        public string Depositto
        {
            get { return _Depositto; }
            set { _Depositto = value; }
        }

        private string _SDID;
        public string SDID
        {
            get { return _SDID; }
            set { _SDID = value; }
        }

        /// <summary>
        /// DepositSlip is a string like every other field; this class does no encoding, size check
        /// or file handling on it or on AttachmentName.
        /// </summary>
        private string _DepositSlip;
        public string DepositSlip
        {
            get { return _DepositSlip; }
            set { _DepositSlip = value; }
        }

        private string _MobileNo;
        public string MobileNo
        {
            get { return _MobileNo; }
            set { _MobileNo = value; }
        }

        private string _AttachmentName;
        public string AttachmentName
        {
            get { return _AttachmentName; }
            set { _AttachmentName = value; }
        }

        private string _DepositBranch;
        public string DepositBranch
        {
            get { return _DepositBranch; }
            set { _DepositBranch = value; }
        }

        /// <summary>
        /// SecurityDeposit is separate text from Amount; nothing here adds the two together.
        /// </summary>
        private string _SecurityDeposit;
        public string SecurityDeposit
        {
            get { return _SecurityDeposit; }
            set { _SecurityDeposit = value; }
        }

        /// <summary>
        /// The list starts null, so calling Add on PaymentDetail throws a NullReferenceException
        /// until a List&lt;PaymentDetail&gt; is assigned. Each entry carries its own amount, bank
        /// and pay mode fields alongside the top-level ones.
        /// </summary>
        private List<PaymentDetail> _PaymentDetail;
        public List<PaymentDetail> PaymentDetail
        {
            get { return _PaymentDetail; }
            set { _PaymentDetail = value; }
        }

        /// <summary>
        /// CashierOffice, like the rest, is a plain pass-through string with no default value.
        /// </summary>
        private string _CashierOffice;
        public string CashierOffice
        {
            get { return _CashierOffice; }
            set { _CashierOffice = value; }
        }
    }
}
