/*
 * Holds one remark record: an int SDID, the remark text, and string fields for dates, creator, ids
 * and types. Every property is a bare wrapper over its field, with no validation or conversion.
 */
namespace IxriDor.ViewModel
{
    public class Remarks
    {
        /// <summary>
        /// Being an int, SDID reads as 0 when never set, so an unset id and an id of 0 look the
        /// same.
        /// </summary>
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

        /// <summary>
        /// The follow-up date is kept as text and never parsed, so its format is whatever the
        /// caller supplies.
        /// </summary>
        private string followupDate;
        public string FollowupDate
        {
            get { return followupDate; }
            set { followupDate = value; }
        }

        private string createdby;
        public string Createdby
        {
            get { return createdby; }
            set { createdby = value; }
        }

        /// <summary>
        /// SFDID is a string while SDID is an int, so the two ids are never compared or converted
        /// here.
        /// </summary>
        private string sfdid;
        public string SFDID
        {
            get { return sfdid; }
            set { sfdid = value; }
        }

        private string prevInquirytype;
        public string PrevInquirytype
        {
            get { return prevInquirytype; }
            set { prevInquirytype = value; }
        }

        /// <summary>
        /// Like FollowupDate, CreatedDate is plain text with no format check.
        /// </summary>
        private string createdDate;
        public string CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }

        private string responsetype;
        public string Responsetype
        {
            get { return responsetype; }
            set { responsetype = value; }
        }

        private string sfRmkId;
        public string SFRmkId
        {
            get { return sfRmkId; }
            set { sfRmkId = value; }
        }
    }
}
