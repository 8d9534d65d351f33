/*
 * Pairs an access token with a list of Remarks. The getter returns the stored list itself, so
 * changes made through it show on this object.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class RemarksWithAccessCode
    {
        private string accessToken;
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        private List<Remarks> recordList;
        public List<Remarks> records
        {
            get { return recordList; }
            set { recordList = value; }
        }
    }
}
