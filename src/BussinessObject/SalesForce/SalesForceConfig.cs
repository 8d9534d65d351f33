using System;

namespace IxriDor.BussinessObject.SalesForce
{
    /// <summary>
    /// All the configration to call APi is comes here Mapping URL and One of 3 QS.XML file
    /// 
    /// 1. URL
    /// 2. APIID
    /// 3. UserID
    /// 4. API Password
    /// 5. Security Key
    /// 6. DateTime.Now.ToString()
    /// </summary>
    public class SalesForceConfig
    {
        /// <summary>
        /// Add the respective enum reference if not exist
        /// </summary>
        ///      
        public static class ResponseMapping
        {
            /// <summary>
            /// Values count up from 0 in declared order, so Login is 0 and GenricHit is 12.
            /// Inserting a name in the middle shifts every later number, so add new names at the
            /// end.
            /// </summary>
            public enum Get
            {
                Login = 0,
                Lead,
                Account,
                Opportunity,
                Quote,
                QuoteLine,
                Scholarship,
                UpdateStudentDetails,
                GetStudentDetails,
                LMSByPass, // New feature
                GetSSAOName,
                SFPSIDCallBack,
                GenricHit
            }
        }
    }


}
