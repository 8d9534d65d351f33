/*
 * Holds a smaller remark record than Remarks: SDID, remark text, creator, creation date and SFID.
 * There is no follow-up date, previous inquiry type, response type or remark id.
 */
namespace IxriDor.ViewModel
{
    public class RemarksSF
    {
        private int sdid;
        public int SDID
        {
            get { return sdid; }
            set { sdid = value; }
        }

        private string remark;
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        private string createdby;
        public string Createdby
        {
            get { return createdby; }
            set { createdby = value; }
        }

        /// <summary>
        /// The creation date is stored as an unparsed string, so ordering or comparing dates is
        /// left to callers.
        /// </summary>
        private string createdDate;
        public string CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }

        private string sfid;
        public string SFID
        {
            get { return sfid; }
            set { sfid = value; }
        }
    }
}
