/*
 * Pairs an access token string with a list of LMSAccountObject records; both are plain properties
 * with no checks, both start as null, and the list setter keeps the caller's list reference.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class LMSLeadWonwithAccesstoken
    {
        private string _AccessToken;
        public string AccessToken
        {
            get { return _AccessToken; }
            set { _AccessToken = value; }
        }
        private List<LMSAccountObject> _Data;
        public List<LMSAccountObject> Data
        {
            get
            {
                return _Data;
            }

            set
            {
                _Data = value;
            }
        }

    }
}
