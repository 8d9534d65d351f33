/*
 * Groups a student's account details as sixteen property pairs, each reading and writing its own
 * private backing field with no validation, trimming or cross-field checks. No member derives one
 * value from another, so callers must fill in every related field they rely on themselves.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class StudentInfo
    {
        /// <summary>
        /// Every string field starts as null, so a property read before its setter runs returns
        /// null rather than an empty string.
        /// </summary>
        private string _Name;
        private string _EmailID;
        private string _Password;
        private string _UID;
        private string _Class;
        private string _Stream;
        private string _Mobile;
        private string _LoginVia;
        private string _UserName;
        private string _SiteClass;
        private string _SiteStream;
        private string _SiteUserLoginId;
        private string _USID;
        private string _PSID;
        private string _SDID;
        /// <summary>
        /// The only non-string field; as a bool it defaults to false until IsEmailVerified is
        /// assigned.
        /// </summary>
        private bool _IsEmailVerified;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string EmailID
        {
            get { return _EmailID; }
            set { _EmailID = value; }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        public string UID
        {
            get { return _UID; }
            set { _UID = value; }
        }
        /// <summary>
        /// Class and SiteClass are separate fields, so setting one leaves the other unchanged; the
        /// same holds for Stream and SiteStream.
        /// </summary>
        public string Class
        {
            get { return _Class; }
            set { _Class = value; }
        }
        public string Stream
        {
            get { return _Stream; }
            set { _Stream = value; }
        }
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }
        public string LoginVia
        {
            get { return _LoginVia; }
            set { _LoginVia = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public string SiteClass
        {
            get { return _SiteClass; }
            set { _SiteClass = value; }
        }
        public string SiteStream
        {
            get { return _SiteStream; }
            set { _SiteStream = value; }
        }
        public string SiteUserLoginId
        {
            get { return _SiteUserLoginId; }
            set { _SiteUserLoginId = value; }
        }
        /// <summary>
        /// USID, PSID and SDID are stored independently, and nothing here checks that they agree
        /// with UID.
        /// </summary>
        public string USID
        {
            get { return _USID; }
            set { _USID = value; }
        }
        public string PSID
        {
            get { return _PSID; }
            set { _PSID = value; }
        }
        public string SDID
        {
            get { return _SDID; }
            set { _SDID = value; }
        }
        public bool IsEmailVerified
        {
            get { return _IsEmailVerified; }
            set { _IsEmailVerified = value; }
        }
    }
}
