/*
 * Holds the values for one profile update as plain text, each in a private backing field behind a
 * public property whose getter and setter only read or write that field. No property validates,
 * trims or converts its input, so dates, percentages, phone numbers and the pincode are all stored
 * exactly as given. Every value starts as null until assigned, and nothing links one property to
 * another or needs them set in any order.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class UpdateAntheProfile
    {
        /// <summary>
        /// Each backing field is used only by its matching property, so the property names, not
        /// these field names, are what outside code depends on.
        /// </summary>
        private string _student_id;
        private string _opportunity_id;
        private string _exam_mode;
        private string _exam_location;
        private string _first_name;
        private string _last_name;
        private string _father_name;
        private string _mother_name;
        /// <summary>
        /// Because birth_date is a string, no date format is enforced, and comparing two values
        /// compares text, where "9" sorts after "10".
        /// </summary>
        private string _birth_date;
        private string _gender;
        private string _address;
        private string _state;
        private string _city;
        /// <summary>
        /// Keeping pincode and phone as strings preserves leading zeros that a numeric type would
        /// drop, so "012345" stays six characters.
        /// </summary>
        private string _pincode;
        private string _phone;
        private string _school_name;
        private string _class_studying;
        /// <summary>
        /// percentage is text as well: "87.5" and "87.5%" are both kept unchanged, and any
        /// arithmetic needs a parse by the caller.
        /// </summary>
        private string _percentage;
        private string _class_course;
        private string _stream;
        private string _course;
        private string _branch;
        private string _career;
        /// <summary>
        /// ExamSlot and RollNo are cased differently from the other members, and code that refers
        /// to them must use this exact casing.
        /// </summary>
        private string _ExamSlot;
        private string _RollNo;


        /// <summary>
        /// A setter accepts null or an empty string and overwrites the previous value with no
        /// check, the same for every property below.
        /// </summary>
        public string student_id
        {
            get { return _student_id; }
            set { _student_id = value; }
        }
        public string opportunity_id
        {
            get { return _opportunity_id; }
            set { _opportunity_id = value; }
        }
        public string exam_mode
        {
            get { return _exam_mode; }
            set { _exam_mode = value; }
        }
        public string exam_location
        {
            get { return _exam_location; }
            set { _exam_location = value; }
        }
        public string first_name
        {
            get { return _first_name; }
            set { _first_name = value; }
        }
        public string last_name
        {
            get { return _last_name; }
            set { _last_name = value; }
        }
        public string father_name
        {
            get { return _father_name; }
            set { _father_name = value; }
        }
        public string mother_name
        {
            get { return _mother_name; }
            set { _mother_name = value; }
        }
        public string birth_date
        {
            get { return _birth_date; }
            set { _birth_date = value; }
        }
        public string gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }
        public string city
        {
            get { return _city; }
            set { _city = value; }
        }
        public string pincode
        {
            get { return _pincode; }
            set { _pincode = value; }
        }
        public string phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        public string school_name
        {
            get { return _school_name; }
            set { _school_name = value; }
        }
        public string class_studying
        {
            get { return _class_studying; }
            set { _class_studying = value; }
        }
        public string percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }
        public string class_course
        {
            get { return _class_course; }
            set { _class_course = value; }
        }
        public string stream
        {
            get { return _stream; }
            set { _stream = value; }
        }
        public string course
        {
            get { return _course; }
            set { _course = value; }
        }
        public string branch
        {
            get { return _branch; }
            set { _branch = value; }
        }
        public string career
        {
            get { return _career; }
            set { _career = value; }
        }
        public string ExamSlot
        {
            get { return _ExamSlot; }
            set { _ExamSlot = value; }
        }
        public string RollNo
        {
            get { return _RollNo; }
            set { _RollNo = value; }
        }
    }
}
