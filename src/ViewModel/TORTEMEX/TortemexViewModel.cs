/*
 * Data shapes with no logic apart from constructor defaults. The two classes ending in Main stamp
 * the current local time and a fixed note when built. They then carry a list of
 * UpdateScholarshipLSModel name/value pairs, the related prospect id and an event number.
 * CRPOrderActivityParamRequestModel gathers order details, while SSAONameRespModel and
 * LeadByPhoneResponseModel hold replies.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;

namespace IxriDor.ViewModel.TORTEMEX
{
    public class TortemexViewModel
    {

        public class LeadByPhoneResponseModel
        {
            public string ProspectID { get; set; }
        }

        public class UpdateScholarshipLSModelMain
        {
            /// <summary>
            /// ActivityDateTime records when the object was built, not when it is sent. An
            /// initializer or deserializer that assigns either property afterwards replaces the
            /// default. The format gives a four-digit year and a 24-hour clock, so 3 pm prints as
            /// hour 15, and DateTime.Now is local time, not UTC.
            /// </summary>
            public UpdateScholarshipLSModelMain()
            {
                ActivityDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ActivityNote = "Update Scholarship Result";
            }

            public List<UpdateScholarshipLSModel> Fields { get; set; }    
            public string RelatedProspectId { get; set; }
            /// <summary>
            /// Stays 0 unless the caller sets it.
            /// </summary>
            public int ActivityEvent { get; set; }
            public string ActivityNote { get; set; }
            public string ActivityDateTime { get; set; }
        }

        public class UpdateScholarshipLSModel
        {
            public string SchemaName { get; set; }
            public string Value { get; set; }      
        }

        public class CRPOrderActivityParamRequestModel
        {
            /// <summary>
            /// Only SSAOName and EmpID start as empty strings; every other property stays null
            /// until assigned.
            /// </summary>
            public CRPOrderActivityParamRequestModel()
            {
                SSAOName = "";
                EmpID = "";
            }
            public string StudentName { get; set; }
            public string InitialClass { get; set; }
            public string OrderID { get; set; }
            public string OrderPunchDate { get; set; }
            public string PSID { get; set; }
            public string BranchCode { get; set; }
            public string PaymentMode { get; set; }
            public string CourseId { get; set; }
            public string EmpID { get; set; }
            public string TransactionIDs { get; set; }
            public string FinalAmount { get; set; }
            public string SSAOName { get; set; }
            public string PhoneNumber { get; set; }
        }

        public class CRPOrderActivityLSModelMain
        {
            /// <summary>
            /// This constructor sets the same defaults with a different fixed note, and the time is
            /// again taken when the object is built.
            /// </summary>
            public CRPOrderActivityLSModelMain()
            {
                ActivityDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ActivityNote = "Create CRP Order Activity";
            }

            /// <summary>
            /// Reuses UpdateScholarshipLSModel as its name/value pair type.
            /// </summary>
            public List<UpdateScholarshipLSModel> Fields { get; set; }
            public string RelatedProspectId { get; set; }
            public int ActivityEvent { get; set; }
            public string ActivityNote { get; set; }
            public string ActivityDateTime { get; set; }
        }

        public class SSAONameRespModel
        {
            public bool status { get; set; }
            public string MKPersonEmplID { get; set; }
            public string message { get; set; }
        }
    }
}
