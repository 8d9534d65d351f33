/*
 * A lead record held in public fields rather than properties; contact, location, date and time
 * values are plain strings, unparsed here.
 */
namespace IxriDor.ViewModel1
{
    public class JustDialViewModel
    {
        public string leadid;
        public string leadtype;
        public string prefix;
        public string name;
        public string mobile;
        public string phone;
        public string email;
        public string date;
        public string category;
        public string city;
        public string Area;
        public string brancharea;
        /// <summary>
        /// These two dnc values are the only integer fields in the record.
        /// </summary>
        public int dncmobile;
        public int dncphone;
        public string company;
        public string pincode;
        public string time;
        public string branchpin;
        public string parentid;
    }
}
