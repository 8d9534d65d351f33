/*
 * Turns a student view model into a new ERP student record and, when it can, adds enrolment
 * details to that record. Four public entry points differ only in parameter order and in which ref
 * or out argument receives the ERP message and the application number; all four go through
 * Generate. Generate copies the model by a JSON round trip and creates the person. It calls the
 * update only when an 11-character PSID came back and an SDID was given. No state is kept between
 * calls, because each call builds fresh service helpers.
 */
using System;
using IxriDor.ViewModel;
using Newtonsoft.Json;

namespace IxriDor.Util.PeopleSoft
{
    /// <summary>
    /// Issues a PSID (the ERP student id) for a student: the ERP's bypass-LMS component interface
    /// creates the person (CreatePSIDandAppIdByPassLMS), then the SDID, term, course and exam slot
    /// are written onto the new record (UpdatePSID). The PSID comes back in the third argument,
    /// the ERP's message (or, for GeneratePSIDANTHE, the application number) in the second.
    /// </summary>
    public class CreatePSID
    {
        /// <summary>
        /// appId is collected into a local and then dropped, so callers of this overload get only
        /// the message and the PSID.
        /// </summary>
        public string GeneratePSID(StudentViewModel sv, ref string message, ref string psid, string CreatedBy = "", string SDID = "", string Term = "",
            string Coursetypeid = "", string ExamCode = "", string ExamDate = "", string RollNo = "", string MotherName = "")
        {
            string appId = "";
            return Generate(sv, ref message, ref psid, ref appId, CreatedBy, SDID, Term, Coursetypeid, ExamCode, ExamDate, RollNo, MotherName);
        }

        /// <summary>
        /// Reorders its arguments into GeneratePSID's order. MotherName is left at its default "",
        /// which Generate's ?? does not replace, so sv.AES_MOTHER_NAME is not consulted on this
        /// path.
        /// </summary>
        public string GeneratePSIDACST(StudentViewModel sv, ref string message, ref string psid, string ExamDate = "", string RollNo = "", string CreatedBy = "",
            string SDID = "", string Term = "", string Coursetypeid = "", string ExamCode = "")
        {
            return GeneratePSID(sv, ref message, ref psid, CreatedBy, SDID, Term, Coursetypeid, ExamCode, ExamDate, RollNo);
        }

        public string GeneratePSIDANTHE(StudentViewModel sv, out string AppNumber, out string psid, string examDate = "", string rollNO = "", string CreatedBy = "",
            string SDID = "", string strTerm = "", string strCoursetypeid = "", string EXAM_TIME_CODE = "", string WhatsAppPhone = "", string WhatsAppFlag = "",
            string FatherName = "", AdmissionRequestANTHE lms = null)
        {
            // Out arguments must be assigned before the method returns. The local message receives
            // the ERP text and is discarded, while AppNumber takes the application number through
            // Generate's appId.
            string message = ""; AppNumber = ""; psid = "";
            // When lms is null, lms?.MotherName is null, so Generate falls back to
            // sv.AES_MOTHER_NAME.
            return Generate(sv, ref message, ref psid, ref AppNumber, CreatedBy, SDID, strTerm, strCoursetypeid, EXAM_TIME_CODE, examDate, rollNO, lms?.MotherName);
        }

        /// <summary>
        /// Behaves like GeneratePSIDANTHE, except that status receives the ERP message and the
        /// application number is dropped.
        /// </summary>
        public string GeneratePSIDANTHE_Callback(StudentViewModel sv, ref string status, ref string psid, string examDate = "", string rollNO = "", string CreatedBy = "",
            string SDID = "", string strTerm = "", string strCoursetypeid = "", string EXAM_TIME_CODE = "", string WhatsAppPhone = "", string WhatsAppFlag = "",
            string FatherName = "", AdmissionRequestANTHE lms = null)
        {
            string appId = "";
            return Generate(sv, ref status, ref psid, ref appId, CreatedBy, SDID, strTerm, strCoursetypeid, EXAM_TIME_CODE, examDate, rollNO, lms?.MotherName);
        }

        private string Generate(StudentViewModel sv, ref string message, ref string psid, ref string appId, string CreatedBy, string SDID, string Term,
            string Coursetypeid, string ExamCode, string ExamDate, string RollNo, string MotherName)
        {
            // StudentViewModelByPassLMS carries every member of StudentViewModel under the same name.
            var ob = JsonConvert.DeserializeObject<StudentViewModelByPassLMS>(JsonConvert.SerializeObject(sv));
            // SDID and Term always overwrite whatever the copied model held, even when they are
            // "".
            ob.SDID = SDID; ob.Term = Term;
            // A roll number already in the model wins. RollNo is used only when the model's value
            // is null, empty or whitespace.
            if (string.IsNullOrWhiteSpace(ob.Rollno)) ob.Rollno = RollNo;
            string result = new CreatePSIDandAppIdByPassLMS().GeneratePSIDandApp(ob, ref message, ref psid, ref appId, CreatedBy);
            // A null psid is treated as "" (length 0), so no update is made. A PSID of exactly 11
            // characters together with a non-empty SDID triggers the second call.
            if ((psid ?? "").Length == 11 && !string.IsNullOrEmpty(SDID))
                new UpdatePSID().UpdateStudentERPUD(psid, sv.USID, SDID, sv.ACAD_CAREER, sv.ACAD_GROUP, Coursetypeid, sv.Center, sv.CAMPUS, Term, ExamDate,
                    sv.AES_CLASS_CD ?? "", ExamCode, RollNo, MotherName ?? sv.AES_MOTHER_NAME);
            // The creation result is returned whatever the update did, since the update's return
            // value is not read.
            return result;
        }
    }
}
