/*
 * Nested data shapes with no logic. RootObject wraps an access token and a list of stdAttFCMTokens
 * entries. FaceRecoAttModel holds one captured event, and the remaining classes mirror a response,
 * an image record and an error payload. Only RootObject's list links one type to another.
 */
using System.Collections.Generic;
using System.Web;

namespace IxriDor.ViewModel
{
    public class LorrinexStdAttModel
    {
        public class stdAttFCMTokens
        {
            public string extReferenceId { get; set; }
            public string Source { get; set; }
            public string PSID { get; set; }
            public string FCMTOKEN { get; set; }
        }
        public class RootObject
        {
            public string accessToken { get; set; }
            /// <summary>
            /// Stays null until assigned, so callers should expect null as well as an empty list.
            /// </summary>
            public List<stdAttFCMTokens> stdAttFCMTokens { get; set; }
        }
        public class FaceRecoAttModel
        {
            public string PSID { get; set; }
            public string FaceRecoSysId { get; set; }
            /// <summary>
            /// The capture time is kept as text, so its format is whatever the sender supplied.
            /// </summary>
            public string CapturedDateTime { get; set; }
            public string CenterId { get; set; }
            public string DeviceId { get; set; }
        }

        
       public class PushStdDataToFaceRecoResponseModel
        {
            public string company { get; set; }
            public string name { get; set; }
            public string status { get; set; }
            public string status_detail { get; set; }
            public string employee_id { get; set; }
            public string image_url { get; set; }
            public string id { get; set; }
            public string last_update_time { get; set; }
            public string facility { get; set; }
        }

        public class ImageData
        {
            public string id { get; set; }
            public string image { get; set; }
            public string student { get; set; }
        }

        public class PushStdDataToFaceRecoErrorModel
        {
            /// <summary>
            /// This is a public field, not a property, mapping integer keys to lists of strings. It
            /// is null until set, and each key holds its own list.
            /// </summary>
            public Dictionary<int, List<string>> images;
        }
    }
}
