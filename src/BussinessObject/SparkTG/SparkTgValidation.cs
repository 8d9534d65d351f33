/*
 * Holds one call record's token, identifiers, timing fields and raw IVR JSON, all copied in by the
 * constructor. It exposes getStatus, which SparkTgBL calls right after construction. getStatus
 * consults the private isValidAccessToken check and returns the string held in ret.
 */
using IxriDor.DataRepository.SparkTG;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System.Web;

namespace IxriDor.BussinessObject.SparkTG
{
    public class SparkTgValidation
    {
        private string accessToken ;
        private string sdid;
        private string callId;
        private string callDuration;
        private string customerNumber;
        private string startTime;
        private string endTime;
        private string callType;
        private string ivr;
        /// <summary>
        /// Stores each argument unchanged, with no null checks or parsing, so ivr stays as raw JSON
        /// text.
        /// </summary>
        public SparkTgValidation(string accessToken,
           string sdid,
           string callId,
           string callDuration,
           string customerNumber,
           string startTime,
           string endTime,
           string callType,
           string ivr) {

            this.accessToken = accessToken;
            this.sdid = sdid;
            this.callId = callId;
            this.callDuration = callDuration;
            this.customerNumber = customerNumber;
            this.startTime = startTime;
            this.endTime = endTime;
            this.callType = callType;
            this.ivr = ivr;


        }
        public string getStatus()
        {
            string ret = string.Empty;
            if (isValidAccessToken())
            {

            }
            return ret;
        }
        private bool isValidAccessToken()
        {
            bool success = false;
           return success;
        }
    }
}
