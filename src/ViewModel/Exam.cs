/*
 * Carries an exam's code, name and status as three independent string properties over plain
 * backing fields, with no validation.
 */
using System.Web;

namespace IxriDor.ViewModel
{
    public class Exam
    {
        string _examcode;
        public string ExamCode
        {
            set { _examcode = value; }
            get { return _examcode; }
        }
        string _name;
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// Status is free text; no set of allowed values is enforced here.
        /// </summary>
        string _status;
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
    }
}
