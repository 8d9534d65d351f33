/*
 * Holds six string values for one student mapping, each behind a plain get/set property with no
 * checks, so any value, null or empty included, is stored as given.
 */
namespace IxriDor.ViewModel.PririroViewModels
{
    public class StudentMappingNew
    {
        private string _usID;
        private string _sdID;
        private string _sfLeadID;
        private string _sfAccountID;
        private string _sfOpprotunityID;
        private string _amount;

        public string USID
        {
            get { return _usID; }
            set { _usID = value; }
        }
        public string SDID
        {
            get { return _sdID; }
            set { _sdID = value; }
        }

        public string SFLeadID
        {
            get { return _sfLeadID; }
            set { _sfLeadID = value; }
        }

        public string SFAccountID
        {
            get { return _sfAccountID; }
            set { _sfAccountID = value; }
        }
        public string SFOpprotunityID
        {
            get { return _sfOpprotunityID; }
            set { _sfOpprotunityID = value; }
        }
        /// <summary>
        /// Amount is kept as text and never parsed, so a caller must convert it and cope with null
        /// or non-numeric values itself.
        /// </summary>
        public string Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

    }
}
