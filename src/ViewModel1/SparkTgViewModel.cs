/*
 * Declares an empty SparkTgViewModel and an ivrViewModel holding dtmf, name and value strings.
 */
namespace IxriDor.ViewModel1
{
    public class SparkTgViewModel
    {
    }
    public class ivrViewModel
    {
        public string dtmf { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
