/*
 * Plain data holders with no behaviour: StudentSummary carries one student's details, and
 * SearchByPSID pairs a PSID with an access token. Nothing here validates, parses or links the two
 * types.
 */
namespace IxriDor.ViewModel
{
    public class EducatorcomModel
    {
        /// <summary>
        /// Every member is a string, including dates, fee amounts and ids, so no conversion or
        /// format check happens here and callers must parse values themselves.
        /// </summary>
        public class StudentSummary
        {
            public string Address { get; set; }

            public string Centerid { get; set; }

            public string City { get; set; }

            public string CourseName { get; set; }

            public string Email { get; set; }

            public string LRTStaus { get; set; }

            public string Mobile { get; set; }

            public string PSID { get; set; }

            public string RecievableFeesWithStax { get; set; }

            public string RegDate { get; set; }

            public string RegNo { get; set; }

            public string State { get; set; }

            public string stdClass { get; set; }

            public string stdDob { get; set; }

            public string stdFatherName { get; set; }

            public string stdStream { get; set; }

            public string StreamId { get; set; }

            public string StreamName { get; set; }

            public string StudentName { get; set; }

            public string Term { get; set; }

            public string TotalFeeWStax { get; set; }

            public string USID { get; set; }

        }

        public class SearchByPSID
        {
            /// <summary>
            /// These are public fields rather than properties, so code that reflects over
            /// properties alone will not see them.
            /// </summary>
            public string PSID;
            public string AccessToken;
        }
    }
}
