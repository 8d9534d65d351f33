/*
 * Gathers the text values for a pickup confirmation in one object. Each property passes straight
 * through to its backing field. The constructor seeds only the two time fields, so they read as
 * empty strings instead of null.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class PickupConfirmationRequest
    {
        private string _PMRNO;
        public string PMRNO
        {
            get { return _PMRNO; }
            set { _PMRNO = value; }
        }

        private string _Remarks;
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }

        private string _Status;
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _CreatedBy;
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }

        /// <summary>
        /// CallDuration, StartTime and EndTime are separate strings, so nothing here works out the
        /// duration from the two times or checks that the three values agree.
        /// </summary>
        private string _CallDuration;
        public string CallDuration
        {
            get { return _CallDuration; }
            set { _CallDuration = value; }
        }

        private string _StartTime;
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        private string _EndTime;
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }

        private string _ApprovalDateTime;
        public string ApprovalDateTime
        {
            get { return _ApprovalDateTime; }
            set { _ApprovalDateTime = value; }
        }

        /// <summary>
        /// After construction, StartTime and EndTime are "", while PMRNO, Remarks, Status,
        /// CreatedBy, CallDuration and ApprovalDateTime stay null until assigned.
        /// </summary>
        public PickupConfirmationRequest()
        {
            StartTime = string.Empty;
            EndTime = string.Empty;
        }
    }
}
