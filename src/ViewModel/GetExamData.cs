/*
 * Carries three strings, AccessToken, ExamType and PSID, as plain get/set properties over private
 * fields. Nothing is checked or converted, and each value stays null until set.
 */
namespace IxriDor.ViewModel
{
    public class GetExamData
    {
        private string accessToken;
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        private string examType;
        public string ExamType
        {
            get { return examType; }
            set { examType = value; }
        }

        private string psid;
        public string PSID
        {
            get { return psid; }
            set { psid = value; }
        }
    }
}
