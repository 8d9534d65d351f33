/*
 * Holds a set of text values together as one plain object. Each public property reads and writes
 * its own private backing field with no checks and no conversion. The properties share no state,
 * so they can be set in any order, and any of them stays null until assigned.
 */
namespace IxriDor.ViewModel
{
    public class JodoResponseModel
    {
        private string _ApplicationNumber;
        public string ApplicationNumber
        {
            get { return _ApplicationNumber; }
            set { _ApplicationNumber = value; }
        }

        private string _PSID;
        public string PSID
        {
            get { return _PSID; }
            set { _PSID = value; }
        }

        /// <summary>
        /// The date of birth is kept as text, so its format is whatever the caller supplied;
        /// nothing here parses or checks it.
        /// </summary>
        private string _DOB;
        public string DOB
        {
            get { return _DOB; }
            set { _DOB = value; }
        }

        private string _BUCODE;
        public string BUCODE
        {
            get { return _BUCODE; }
            set { _BUCODE = value; }
        }

        private string _CourseCode;
        public string CourseCode
        {
            get { return _CourseCode; }
            set { _CourseCode = value; }
        }

        private string _StudentName;
        public string StudentName
        {
            get { return _StudentName; }
            set { _StudentName = value; }
        }

        private string _FullFeeScheduleInstallmentWise;
        public string FullFeeScheduleInstallmentWise
        {
            get { return _FullFeeScheduleInstallmentWise; }
            set { _FullFeeScheduleInstallmentWise = value; }
        }

        /// <summary>
        /// Amounts is a single string rather than a number or a list, so this class does no
        /// summing, parsing or splitting of it.
        /// </summary>
        private string _Amounts;
        public string Amounts
        {
            get { return _Amounts; }
            set { _Amounts = value; }
        }

        private string _StudentStatus;
        public string StudentStatus
        {
            get { return _StudentStatus; }
            set { _StudentStatus = value; }
        }

        private string _AcademicYear;
        public string AcademicYear
        {
            get { return _AcademicYear; }
            set { _AcademicYear = value; }
        }

        private string _response;
        public string response
        {
            get { return _response; }
            set { _response = value; }
        }
    }
}
