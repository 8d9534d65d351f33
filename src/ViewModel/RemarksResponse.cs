/*
 * Holds an integer SDID plus four string values (SFDID, Message, SFRmkId, LMSRmkid), each a plain
 * get/set over a private field, with no checks or links between them.
 */
using System;

namespace IxriDor.ViewModel
{
    public class RemarksResponse
    {
        /// <summary>
        /// Int32 is a value type, so an SDID that was never assigned reads as 0 rather than null
        /// and cannot be told apart from an assigned 0.
        /// </summary>
        private Int32 _SDID;
        public Int32 SDID
        {
            get { return _SDID; }
            set { _SDID = value; }
        }
        private string _SFDID;
        public string SFDID
        {
            get { return _SFDID; }
            set { _SFDID = value; }
        }
        private string _Message;
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        private string _SFRmkId;
        public string SFRmkId
        {
            get { return _SFRmkId; }
            set { _SFRmkId = value; }
        }
        private string _LMSRmkid;
        public string LMSRmkid
        {
            get { return _LMSRmkid; }
            set { _LMSRmkid = value; }
        }
    }
}
