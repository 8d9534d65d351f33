/*
 * Sends a student's exam change to the exam-info update component interface and reduces the reply
 * to "Success", "Failed", or "Failed : " plus the error. The request pairs the previous campus,
 * date and time code with the new campus, class, date, time code, course, stream and opportunity.
 * Both the request JSON and the reply or fault text are written to the API log.
 */
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.ExamDetailUpdate;
using IxriDor.ViewModel;
using System;
using System.Web.Services.Protocols;
using Newtonsoft.Json;

namespace IxriDor.Util.PeopleSoft
{
    public class UpdateExam
    {
        /// <summary>
        /// Mutates exam.ClassCourse in place, so the caller sees the padded value afterwards.
        /// </summary>
        public string UpdateExamDetails(ExamUpdaterequest exam)
        {
            LorrinexInteraUtilDR anDR = new LorrinexInteraUtilDR();
            LorrinexDigitalDR aad = new LorrinexDigitalDR();
            string sJsonstr = "";
            // Only "7", "8" and "9" are padded to two digits; any other value, such as "6" or
            // "10", is sent as given.
            if(exam.ClassCourse =="7")
            {
                exam.ClassCourse = "07";
            }
            if (exam.ClassCourse == "8")
            {
                exam.ClassCourse = "08";
            }
            if (exam.ClassCourse == "9")
            {
                exam.ClassCourse = "09";
            }
            try
            {
                Updatedata__CompIntfc__AES_EXMINFO_UPD_CITypeShape objExam = new Updatedata__CompIntfc__AES_EXMINFO_UPD_CITypeShape();
                // Unparseable dates throw here, before sJsonstr is set, so the catch logs an empty
                // request.
                DateTime dPre_ExamDate = Convert.ToDateTime(exam.Pre_ExamDate);
                DateTime dExamDate = Convert.ToDateTime(exam.ExamDate);
                // The Pre_ values fill the unsuffixed fields and the current values fill the _0
                // and _1 fields.
                objExam.CAMPUS = new CAMPUSTypeShape4() { Value = exam.Pre_Campus };
                objExam.EMPLID = new EMPLIDTypeShape4() { Value = exam.PSID };
                objExam.EXAM_DT = new EXAM_DTTypeShape4() { Value = dPre_ExamDate };
                objExam.EXAM_TIME_CODE = new EXAM_TIME_CODETypeShape4() { Value = exam.Pre_EXAM_TIME_CODE };
                // The same term is sent in both STRM and STRM_0.
                objExam.STRM = new STRMTypeShape4() { Value = exam.Term };
                objExam.CAMPUS_0 = new CAMPUS_0TypeShape1() { Value = exam.Campus };
                objExam.AES_CLASS_CD_0 = new AES_CLASS_CD_0TypeShape1() { Value = exam.ClassCourse };
                objExam.EXAM_DATE_1 = new EXAM_DATE_1TypeShape1() { Value = dExamDate };
                objExam.EXAM_TIME_CODE_0 = new EXAM_TIME_CODE_0TypeShape1() { Value = exam.EXAM_TIME_CODE };
                objExam.STRM_0 = new STRM_0TypeShape1() { Value = exam.Term };
                objExam.AES_SFDC_OPPR_ID_0 = new AES_SFDC_OPPR_ID_0TypeShape1() { Value = exam.OpportunityId };
                objExam.CRSE_ID_0 = new CRSE_ID_0TypeShape1() { Value = exam.CourseId };
                objExam.ACAD_GROUP_0 = new ACAD_GROUP_0TypeShape1() { Value = exam.Stream };

                var sjson = JsonConvert.SerializeObject(objExam);
                sJsonstr = sjson;
               
                CI_AES_EXMINFO_UPD_CI objws = new CI_AES_EXMINFO_UPD_CI();
                var objResp = objws.CI_AES_EXMINFO_UPD_CI_UD(objExam);
                // The raw notification value is logged before it is judged.
                ExLog.InsertAPILog("ExamUpdateDeatilsERP", "ERP", sJsonstr, objResp.notification.Value.ToString(), "");
                // Only a notification of "1" counts as success; any other value returns "Failed".
                if (objResp.notification.Value.ToString() == "1")
                {
                    return "Success";
                }
                return "Failed";
            }
            catch (Exception ex)
            {
                // SOAP faults with a detail element report its inner XML; otherwise the exception
                // message is used.
                var soapEx = ex as SoapException;
                var result = (soapEx != null && soapEx.Detail != null) ? soapEx.Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertAPILog("ExamUpdateDeatilsERP", "ERP", sJsonstr, result, "");
                // The prefix lets callers tell a thrown error from a plain "Failed" reply.
                return "Failed : "+result;
              
            }

        }
    }
}
