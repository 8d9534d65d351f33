/*
 * Carries AccessToken, TestRecid and Rollno as plain strings. Each property only stores and
 * returns its backing field, so any value, null or empty included, passes through unchanged.
 */
namespace IxriDor.ViewModel
{
    public class GetExamResult
    {
        private string accessToken;
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }
        private string testRecid;
        public string TestRecid
        {
            get { return testRecid; }
            set { testRecid = value; }
        }

        private string rollno;
        public string Rollno
        {
            get { return rollno; }
            set { rollno = value; }
        }
    }
}
