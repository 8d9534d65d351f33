/*
 * Pushes admission form data and exam changes to a PeopleSoft-style component interface over SOAP.
 * AdmissionData first reads the records already held for the student (GetERP_OPPID), then picks
 * one of three writes: create, update-data, or update-existing. Each write maps the same form
 * fields into that operation's generated shape types and calls the service. It logs the request
 * JSON, except in the update-existing path also the reply, and returns either the serialized reply
 * or the fault text. Failures never throw to the caller; they come back as a string.
 */
using IxriDor.AdmissionForm;
using IxriDor.ViewModel;
using System;
using System.Web.Services.Protocols;
using Newtonsoft.Json;
using System.Linq;

namespace IxriDor.Util.PeopleSoft
{
    public class Admission
    {
        /// <summary>
        /// Returns whatever the chosen write returns, so callers get either response JSON or an
        /// error string and must tell them apart by content.
        /// </summary>
        public string AdmissionData(AdmissionFormModel ad)
        {
            string strresponse = "";
            string erp_opp = "";
            string[] arr = null;
            // GetERP_OPPID never returns null, so the Split below is safe to run before the
            // emptiness test.
            erp_opp = GetERP_OPPID(ad);
            // For two stored rows (A1,O1) and (A2,O2) the list is "A1,O1,A2,O2,", which splits to
            // A1, O1, A2, O2 and a trailing empty entry.
            arr = erp_opp.Split(',');
            // No stored rows for this student: the branch depends on whether a PDF path has been
            // set yet.
            if (string.IsNullOrEmpty(erp_opp))
            {
                if (string.IsNullOrEmpty(Convert.ToString(ad.AES_S3_PDF_PATH)))
                {
                    strresponse = AppplicationFormEntry(ad);
                }
                else
                {
                    // With a PDF path present an update is tried first; if the service reports no
                    // rows, the form is created instead.
                    strresponse = AppplicationFormUpdate(ad);
                    if (strresponse.Contains("No rows exist"))
                    {
                        strresponse = AppplicationFormEntry(ad);
                    }
                }
            }
            else if (arr.Contains(ad.AES_SFDC_OPPR_ID))
            {
                // The opportunity ID is already among the stored values, so the data-update
                // operation is used for it.
                strresponse = AppplicationFormUpdate(ad);
            }
            else
            {
                // Rows exist but none match this opportunity ID, so the update operation is used
                // instead.
                strresponse = ApplicationFormUpdateExisting(ad);
            }
            return strresponse;
        }
        /// <summary>
        /// Creates a new form row through the create operation; on success returns the serialized
        /// reply, on any exception returns the fault detail XML or the exception message.
        /// </summary>
        public string AppplicationFormEntry(AdmissionFormModel ad)
        {
            try
            {
                int iOTP = 0;
                CI_AES_ONLINE_PG_CI objws = new CI_AES_ONLINE_PG_CI();
                Create__CompIntfc__AES_ONLINE_PG_CITypeShape objpsshape = new Create__CompIntfc__AES_ONLINE_PG_CITypeShape();
                if (!string.IsNullOrEmpty(ad.AES_OTP))
                {
                    // A non-numeric AES_OTP throws FormatException here, which the catch turns
                    // into the returned message.
                    iOTP = Convert.ToInt32(ad.AES_OTP);
                }
                AES_ADMFORM_TBLComplexTypeShape[] arrAdmissionForm = {
                    new AES_ADMFORM_TBLComplexTypeShape()
                    {
                        AES_FORM_STATUS=new AES_FORM_STATUSTypeShape(){Value=ad.AES_FORM_STATUS}, 
                        AES_IP_ADDRESS=new AES_IP_ADDRESSTypeShape(){Value=ad.AES_IP_ADDRESS}, 
                        AES_LATITUDE=new AES_LATITUDETypeShape(){Value=ad.AES_LATITUDE}, 
                        AES_LONGITUDE=new AES_LONGITUDETypeShape(){Value=ad.AES_LONGITUDE}, 
                        AES_PDF_LINK_ID=new AES_PDF_LINK_IDTypeShape(){Value=ad.AES_PDF_LINK_ID}, 
                        AES_S3_PDF_PATH=new AES_S3_PDF_PATHTypeShape(){Value=ad.AES_S3_PDF_PATH}, 
                        AES_SESSION=new AES_SESSIONTypeShape(){Value=ad.AES_SESSION}, 
                        AES_STUDENT_PHOTO=new AES_STUDENT_PHOTOTypeShape(){Value=ad.AES_STUDENT_PHOTO}, 
                        ADM_APPL_NBR=new ADM_APPL_NBRTypeShape(){Value=ad.ADM_APPL_NBR},
                        AES_SFDC_OPPR_ID=new AES_SFDC_OPPR_IDTypeShape(){Value=ad.AES_SFDC_OPPR_ID}
                    }
                };
                objpsshape.EMPLID = new EMPLIDTypeShape() { Value = ad.EMPLID };
                // A blank or whitespace LMS ID is sent as an empty string rather than as null.
                objpsshape.AES_LMS_ID = new AES_LMS_IDTypeShape() { Value = (!string.IsNullOrWhiteSpace(ad.AES_LMS_ID)) ? ad.AES_LMS_ID : "" };
                objpsshape.AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape() { Value = ad.AES_SFDC_EMPL_ID };
                // The row sent with the create call carries the form fields and opportunity ID but
                // no OTP value.
                objpsshape.AES_ADMFORM_TBL = new AES_ADMFORM_TBLComplexTypeShape[]
                {
                    new AES_ADMFORM_TBLComplexTypeShape()
                    {
                        AES_FORM_STATUS=new AES_FORM_STATUSTypeShape(){Value=ad.AES_FORM_STATUS}, 
                        AES_IP_ADDRESS=new AES_IP_ADDRESSTypeShape(){Value=ad.AES_IP_ADDRESS}, 
                        AES_LATITUDE=new AES_LATITUDETypeShape(){Value=ad.AES_LATITUDE}, 
                        AES_LONGITUDE=new AES_LONGITUDETypeShape(){Value=ad.AES_LONGITUDE}, 
                        AES_PDF_LINK_ID=new AES_PDF_LINK_IDTypeShape(){Value=ad.AES_PDF_LINK_ID}, 
                        AES_S3_PDF_PATH=new AES_S3_PDF_PATHTypeShape(){Value=ad.AES_S3_PDF_PATH}, 
                        AES_SESSION=new AES_SESSIONTypeShape(){Value=ad.AES_SESSION}, 
                        AES_STUDENT_PHOTO=new AES_STUDENT_PHOTOTypeShape(){Value=ad.AES_STUDENT_PHOTO}, 
                        ADM_APPL_NBR=new ADM_APPL_NBRTypeShape(){Value=ad.ADM_APPL_NBR},
                        AES_SFDC_OPPR_ID=new AES_SFDC_OPPR_IDTypeShape(){Value=ad.AES_SFDC_OPPR_ID}
                    }
                };
                // Serialized once so the same JSON is logged before the call and again with its
                // reply.
                var sjson = JsonConvert.SerializeObject(objpsshape);
                var logrequest = sjson;
                // The request is logged before the call so a record exists even if the call
                // throws.
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_CI", "Admission-Form-" + ad.AES_PDF_LINK_ID, sjson, "", "");
                var objResp = objws.CI_AES_ONLINE_PG_CI_C(objpsshape);
                // The reply is logged with ToString while the caller gets its JSON serialization.
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_CI", "Admission-Form-" + ad.AES_PDF_LINK_ID, sjson, objResp.ToString(), "");
                return JsonConvert.SerializeObject(objResp);
            }
            catch (Exception ex)
            {
                // SOAP faults yield the inner XML of their detail element; other exceptions yield
                // their message.
                var result = (ex is SoapException) ? ((SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_CI", "Admission-Form-" + ad.AES_PDF_LINK_ID, "", result, "");
                return result;
            }
        }
        /// <summary>
        /// Sends the form through the data-update operation, including the parsed OTP;
        /// AdmissionData looks for "No rows exist" in its result to fall back to create.
        /// </summary>
        public string AppplicationFormUpdate(AdmissionFormModel ad)
        {
            try
            {
                int iOTP = 0;
                CI_AES_ONLINE_PG_CI objws = new CI_AES_ONLINE_PG_CI();
                Updatedata__CompIntfc__AES_ONLINE_PG_CITypeShape objpsshape = new Updatedata__CompIntfc__AES_ONLINE_PG_CITypeShape();
                if (!string.IsNullOrEmpty(ad.AES_OTP))
                {
                    iOTP = Convert.ToInt32(ad.AES_OTP);
                }
                AES_ADMFORM_TBLComplexTypeShape1[] arrAdmissionForm = {
                    new AES_ADMFORM_TBLComplexTypeShape1()
                    {
                        AES_FORM_STATUS=new AES_FORM_STATUSTypeShape1(){Value=ad.AES_FORM_STATUS},
                        AES_IP_ADDRESS=new AES_IP_ADDRESSTypeShape1(){Value=ad.AES_IP_ADDRESS},
                        AES_LATITUDE=new AES_LATITUDETypeShape1(){Value=ad.AES_LATITUDE},
                        AES_LONGITUDE=new AES_LONGITUDETypeShape1(){Value=ad.AES_LONGITUDE},
                        AES_OTP=new AES_OTPTypeShape1(){Value=iOTP},
                        AES_PDF_LINK_ID=new AES_PDF_LINK_IDTypeShape1(){Value=ad.AES_PDF_LINK_ID},
                        AES_S3_PDF_PATH=new AES_S3_PDF_PATHTypeShape1(){Value=ad.AES_S3_PDF_PATH},
                        AES_SESSION=new AES_SESSIONTypeShape1(){Value=ad.AES_SESSION},
                        AES_STUDENT_PHOTO=new AES_STUDENT_PHOTOTypeShape1(){Value=ad.AES_STUDENT_PHOTO},
                        ADM_APPL_NBR=new ADM_APPL_NBRTypeShape1(){Value=ad.ADM_APPL_NBR},
                        AES_SFDC_OPPR_ID=new AES_SFDC_OPPR_IDTypeShape1(){Value=ad.AES_SFDC_OPPR_ID}
                    }
                };
                objpsshape.EMPLID = new EMPLIDTypeShape6() { Value = ad.EMPLID };
                // Unlike the create and update-existing paths, the LMS ID is passed through
                // unchanged, so null stays null.
                objpsshape.AES_LMS_ID = new AES_LMS_IDTypeShape6() { Value = ad.AES_LMS_ID };
                objpsshape.AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape6() { Value = ad.AES_SFDC_EMPL_ID };
                objpsshape.AES_ADMFORM_TBL = new AES_ADMFORM_TBLComplexTypeShape2[]
                {
                    new AES_ADMFORM_TBLComplexTypeShape2()
                    {
                        AES_FORM_STATUS=new AES_FORM_STATUSTypeShape2(){Value=ad.AES_FORM_STATUS},
                        AES_IP_ADDRESS=new AES_IP_ADDRESSTypeShape2(){Value=ad.AES_IP_ADDRESS},
                        AES_LATITUDE=new AES_LATITUDETypeShape2(){Value=ad.AES_LATITUDE},
                        AES_LONGITUDE=new AES_LONGITUDETypeShape2(){Value=ad.AES_LONGITUDE},
                        AES_PDF_LINK_ID=new AES_PDF_LINK_IDTypeShape2(){Value=ad.AES_PDF_LINK_ID},
                        AES_S3_PDF_PATH=new AES_S3_PDF_PATHTypeShape2(){Value=ad.AES_S3_PDF_PATH},
                        AES_SESSION=new AES_SESSIONTypeShape2(){Value=ad.AES_SESSION},
                        AES_STUDENT_PHOTO=new AES_STUDENT_PHOTOTypeShape2(){Value=ad.AES_STUDENT_PHOTO},
                        ADM_APPL_NBR=new ADM_APPL_NBRTypeShape2(){Value=ad.ADM_APPL_NBR},
                        AES_SFDC_OPPR_ID=new AES_SFDC_OPPR_IDTypeShape2(){Value=ad.AES_SFDC_OPPR_ID}
                    }
                };
                var sjson = JsonConvert.SerializeObject(objpsshape);
                var logrequest = sjson;
                // Logged under a separate operation name and key prefix from the create path so
                // the two can be told apart in the log.
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_UD", "Admission-Form-U-" + ad.AES_PDF_LINK_ID, sjson, "", "");
                var objResp = objws.CI_AES_ONLINE_PG_CI_UD(objpsshape);
                var sresponse = JsonConvert.SerializeObject(objResp);
                // Here the logged reply and the returned reply are the same serialized JSON.
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_UD", "Admission-Form-U-" + ad.AES_PDF_LINK_ID, sjson, sresponse.ToString(), "");

                return sresponse;
            }
            catch (Exception ex)
            {
                var result = (ex is SoapException) ? ((SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_UD", "Admission-Form-U-" + ad.AES_PDF_LINK_ID, "", result, "");
                return result;
            }
        }
        /// <summary>
        /// Sends the form through the update operation for a student who has rows but none with
        /// this opportunity ID.
        /// </summary>
        public string ApplicationFormUpdateExisting(AdmissionFormModel ad)
        {
            try
            {
                int iOTP = 0;
                CI_AES_ONLINE_PG_CI objws = new CI_AES_ONLINE_PG_CI();
                Update__CompIntfc__AES_ONLINE_PG_CITypeShape objpsshape = new Update__CompIntfc__AES_ONLINE_PG_CITypeShape();
                if (!string.IsNullOrEmpty(ad.AES_OTP))
                {
                    iOTP = Convert.ToInt32(ad.AES_OTP);
                }
                objpsshape.EMPLID = new EMPLIDTypeShape7() { Value = ad.EMPLID };
                // Blank LMS IDs become an empty string, as in the create path.
                objpsshape.AES_LMS_ID = new AES_LMS_IDTypeShape7() { Value = (!string.IsNullOrWhiteSpace(ad.AES_LMS_ID)) ? ad.AES_LMS_ID : "" };
                objpsshape.AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape7() { Value = ad.AES_SFDC_EMPL_ID };
                objpsshape.AES_ADMFORM_TBL = new AES_ADMFORM_TBLComplexTypeShape3[]
                {

                    new AES_ADMFORM_TBLComplexTypeShape3()
                    {
                        AES_FORM_STATUS=new AES_FORM_STATUSTypeShape3(){Value=ad.AES_FORM_STATUS},
                        AES_IP_ADDRESS=new AES_IP_ADDRESSTypeShape3(){Value=ad.AES_IP_ADDRESS},
                        AES_LATITUDE=new AES_LATITUDETypeShape3(){Value=ad.AES_LATITUDE},
                        AES_LONGITUDE=new AES_LONGITUDETypeShape3(){Value=ad.AES_LONGITUDE},
                        AES_OTP=new AES_OTPTypeShape3(){Value=iOTP},
                        AES_PDF_LINK_ID=new AES_PDF_LINK_IDTypeShape3(){Value=ad.AES_PDF_LINK_ID},
                        AES_S3_PDF_PATH=new AES_S3_PDF_PATHTypeShape3(){Value=ad.AES_S3_PDF_PATH},
                        AES_SESSION=new AES_SESSIONTypeShape3(){Value=ad.AES_SESSION},
                        AES_STUDENT_PHOTO=new AES_STUDENT_PHOTOTypeShape3(){Value=ad.AES_STUDENT_PHOTO},
                        ADM_APPL_NBR=new ADM_APPL_NBRTypeShape3(){Value=ad.ADM_APPL_NBR},
                        AES_SFDC_OPPR_ID=new AES_SFDC_OPPR_IDTypeShape3(){Value=ad.AES_SFDC_OPPR_ID}
                    }
                };
                var sjson = JsonConvert.SerializeObject(objpsshape);
                var logrequest = sjson;
                // Only the request is logged here; neither the reply nor a failure is written to
                // the log.
                ExLog.InsertACSTLog("CI_AES_ONLINE_PG_UP", "Admission-Form-U-" + ad.AES_PDF_LINK_ID, sjson, "", "");
                var objResp = objws.CI_AES_ONLINE_PG_CI_UP(objpsshape);
                return JsonConvert.SerializeObject(objResp);
            }
            catch (Exception ex)
            {
                // The fault text is returned to the caller without being logged.
                var result = (ex is SoapException) ? ((SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                return result;
            }
        }
        /// <summary>
        /// Reads the student's stored rows by EMPLID, LMS ID and SFDC employee ID, and flattens
        /// them into one comma-joined string of application number and opportunity ID pairs.
        /// </summary>
        public string GetERP_OPPID(AdmissionFormModel ad)
        {
            string strAppNbr = string.Empty;
            string strOPPnbr = string.Empty;
            string Query = string.Empty;
            string final = string.Empty;
            try
            {

                CI_AES_ONLINE_PG_CI objws = new CI_AES_ONLINE_PG_CI();
                Get__CompIntfc__AES_ONLINE_PG_CITypeShape objpsshape = new Get__CompIntfc__AES_ONLINE_PG_CITypeShape();
                objpsshape.EMPLID = new EMPLIDTypeShape4() { Value = ad.EMPLID };
                objpsshape.AES_LMS_ID = new AES_LMS_IDTypeShape4() { Value = ad.AES_LMS_ID };
                objpsshape.AES_SFDC_EMPL_ID = new AES_SFDC_EMPL_IDTypeShape4() { Value = ad.AES_SFDC_EMPL_ID };
                Get__CompIntfc__AES_ONLINE_PG_CIResponseTypeShape AppNbrlist = objws.CI_AES_ONLINE_PG_CI_G(objpsshape);
                // Each row adds two values and a trailing comma, so one row (A1,O1) gives
                // "A1,O1,".
                foreach (var _list in AppNbrlist.AES_ADMFORM_TBL)
                {
                    strAppNbr = _list.ADM_APPL_NBR.Value.ToString();
                    strOPPnbr = _list.AES_SFDC_OPPR_ID.Value.ToString();
                    final = final + strAppNbr + "," + strOPPnbr + ",";
                }
            }
            catch (Exception)
            {
                // On any failure the pairs gathered so far are returned, which is an empty string
                // if the read itself failed, sending AdmissionData down its no-rows path.
                return final;
            }
            return final;

        }
    }
}
