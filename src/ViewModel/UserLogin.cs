/*
 * Holds login details in lowercase-named properties over private backing fields, including a list
 * of group names, with no validation.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class UserLogin
    {
        private string _username;
        private string _password;
        private string _email;
        private string _status;
        private string _uid;
        private List<string> _groups;
        public string username
        {
            get { return _username; }
            set { _username = value; }
        }
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        public string email
        {
            get { return _email; }
            set { _email = value; }
        }
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// The getter hands back the stored list itself, so callers adding or removing entries
        /// change this object's groups; it stays null until a list is assigned.
        /// </summary>
        public List<string> groups
        {
            get { return _groups; }
            set { _groups = value; }
        }
    }
}
