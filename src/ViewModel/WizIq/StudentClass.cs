/*
 * Adds the student's contact, school, stream and mail subject and body fields as plain properties
 * on DateTimeModel. PurchaseModel extends this class.
 */
using System.Web;

namespace IxriDor.ViewModel.WizIq
{
    public class StudentClass: DateTimeModel
    {
        public string first_name { get; set; }
        public string lastname { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string ClassName { get; set; }
        public int id { get; set; }
        public int stream_id { get; set; }
        public string occupationfather { get; set; }
        public string schoolname { get; set; }
        public string schooladdress { get; set; }
        public string studentclasscategory { get; set; }
        public string schoolcity { get; set; }
        /// <summary>
        /// Nullable here, so an unset flag reads as null. PurchaseModel declares its own
        /// non-nullable flag that hides this one.
        /// </summary>
        public bool? flag { get; set; }
        public string stream { get; set; }
        public int class_stream_id { get; set; }
        public string MailBody { get; set; }
        public string MailSubject { get; set; }

    }
}
