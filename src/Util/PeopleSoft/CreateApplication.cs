/*
 * Builds and submits an admission application to a PeopleSoft component-interface service, then
 * saves the application number it gets on a local record through LorrinexInteraUtilDR.
 * GenerateApplication fills the request from its arguments, logs it as JSON, and calls the
 * service. On a SOAP fault it reads the fault detail, where a specific message code yields an
 * already existing application number. UpdateStudentERP maps a course head code to a numeric
 * program stream. It asks the repository whether an old record matches, and only then sends a
 * personal-data update to a second PeopleSoft service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using IxriDor.DataRepository.LorrinexInteraUtil;
using System.Xml.Linq;
using Microsoft.SqlServer.Server;
using System.Security.Cryptography;
using System.Web.UI;
using IxriDor.UpdateDataOnPSIDErp;

namespace IxriDor.Util.PeopleSoft
{
    public class CreateApplication
    {
        /// <summary>
        /// Returns the application number, or "" when none was obtained, and sets refMeassge to a
        /// message for the caller. The value sent as ADM_APPL_NBR is Nbr, but the returned number
        /// comes from the response. sdid must parse as a long, or the repository calls fail.
        /// </summary>
        public string GenerateApplication(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, string AccadProg, string ADMIT_TERM, string AcadCarrer, string ctr, string Nbr, string type, string Emplid, string campus, string institution, string ACAD_PLAN, string sdid, string CreatedBy, string Stream, string USID, string CourseTypeID, string Center, ref string refMeassge,string ACSTExamMode="",string ACSTCenter="")
        {
            string AppID = "";
            string RequestXML = "";
            IxriDor.DataRepository.LorrinexInteraUtil.LorrinexInteraUtilDR objLorrinexInteraUtilDR = new IxriDor.DataRepository.LorrinexInteraUtil.LorrinexInteraUtilDR();
            try
            {
                PeopleSoftApplication.Create__CompIntfc__AES_CREATE_APPL_CITypeShape iv = new PeopleSoftApplication.Create__CompIntfc__AES_CREATE_APPL_CITypeShape();
                iv.ACAD_CAREER = new PeopleSoftApplication.ACAD_CAREERTypeShape { Value = AcadCarrer };
                iv.ADM_APPL_NBR = new PeopleSoftApplication.ADM_APPL_NBRTypeShape { Value = Nbr };

                // The application carries exactly one program entry with one plan, and further
                // down exactly one recruitment category with one recruiter.
                iv.ADM_APPL_PROG = new PeopleSoftApplication.ADM_APPL_PROGComplexTypeShape[1] { 
                    new PeopleSoftApplication.ADM_APPL_PROGComplexTypeShape 
                    {                        
                        CAMPUS = new PeopleSoftApplication.CAMPUSTypeShape {Value =campus},
                        ADMIT_TERM = new PeopleSoftApplication.ADMIT_TERMTypeShape {Value=ADMIT_TERM},
                        ACAD_PROG = new PeopleSoftApplication.ACAD_PROGTypeShape { Value = AccadProg },                 
                        ADM_APPL_PLAN = new PeopleSoftApplication.ADM_APPL_PLANComplexTypeShape[1] 
                        {
                            new PeopleSoftApplication.ADM_APPL_PLANComplexTypeShape{ACAD_PLAN= new PeopleSoftApplication.ACAD_PLANTypeShape{Value=ACAD_PLAN}}
                        }
                     }                
                };
                // For the HYB career, ctr is not used: center and admit type both become type plus
                // "H", so type "N" sends "NH" twice.
                if (AcadCarrer == "HYB")
                {
                    iv.ADM_APPL_CTR = new PeopleSoftApplication.ADM_APPL_CTRTypeShape { Value = type+"H" };
                    iv.ADMIT_TYPE = new PeopleSoftApplication.ADMIT_TYPETypeShape { Value = type+"H" };
                }
                else
                {
                    iv.ADM_APPL_CTR = new PeopleSoftApplication.ADM_APPL_CTRTypeShape { Value = ctr };
                    iv.ADMIT_TYPE = new PeopleSoftApplication.ADMIT_TYPETypeShape { Value = type};
                }

                
                iv.EMPLID = new PeopleSoftApplication.EMPLIDTypeShape { Value = Emplid };
                iv.INSTITUTION = new PeopleSoftApplication.INSTITUTIONTypeShape { Value = institution };
                // LAST_SCH_ATTEND carries ACSTCenter, which defaults to "" when the caller omits
                // it.
                iv.LAST_SCH_ATTEND = new PeopleSoftApplication.LAST_SCH_ATTENDTypeShape { Value = ACSTCenter };
                iv.ADM_APPL_RCR_CA = new PeopleSoftApplication.ADM_APPL_RCR_CAComplexTypeShape[1] 
                {
                    new PeopleSoftApplication.ADM_APPL_RCR_CAComplexTypeShape 
                    {                        
                        RECRUITMENT_CAT=new PeopleSoftApplication.RECRUITMENT_CATTypeShape {Value=RECRUITMENT_CAT},
                        RECRUIT_SUB_CAT=new PeopleSoftApplication.RECRUIT_SUB_CATTypeShape {Value=RECRUIT_SUB_CAT},
                        DESCRLONG = new PeopleSoftApplication.DESCRLONGTypeShape {Value=DESCRLONG},
                        ADM_APPL_RCTER=new PeopleSoftApplication.ADM_APPL_RCTERComplexTypeShape[1] 
                        {
                            new PeopleSoftApplication.ADM_APPL_RCTERComplexTypeShape
                            {                                
                                RECRUITER_ID = new PeopleSoftApplication.RECRUITER_IDTypeShape {Value=RECRUITER_ID}
                            }
                        }       
                   }
                };
                PeopleSoftApplication.CI_AES_CREATE_APPL_CI po = new PeopleSoftApplication.CI_AES_CREATE_APPL_CI();
                
                // Despite its name, RequestXML holds JSON text. It is set before the service call
                // so the catch block can store the same request when the call fails.
                RequestXML = Newtonsoft.Json.JsonConvert.SerializeObject(iv).ToString();
                ExLog.InsertACSTLog("CI_AES_CREATE_APPL_CI_C-CreateAppID", "SF-" + Emplid, RequestXML, "","");
                
                PeopleSoftApplication.Create__CompIntfc__AES_CREATE_APPL_CIResponseTypeShape result = po.CI_AES_CREATE_APPL_CI_C(iv);

                // A null part anywhere in this response chain throws and goes to the catch block,
                // which then treats it as a non-SOAP failure.
                AppID = result.detail.AES_CREATE_APPL_CI.ADM_APPL_NBR.Value.ToString();
                try
                {
                    // A failure to save the number locally is swallowed, so the caller still gets
                    // the number the service created.
                    objLorrinexInteraUtilDR.UpdateApplicationNumber(Convert.ToInt64(sdid), AppID.ToString(), ADMIT_TERM, ACAD_PLAN, AccadProg, CreatedBy);
                }
                catch (Exception ex) {}
                
            }
            catch (Exception ex)
            {
                // The result is cleared first so that every failure path returns "" unless a fault
                // yields an existing number below.
                AppID = "";
                // Any exception lands here. A non-SOAP failure (network, null result) is logged
                // and reported with a general message; a SOAP fault's detail is parsed below.
                System.Web.Services.Protocols.SoapException soapEx = ex as System.Web.Services.Protocols.SoapException;
                if (soapEx == null || soapEx.Detail == null)
                {
                    ExLog.InsertACSTLog("CI_AES_CREATE_APPL_CI_C-CreateAppIDException", "SF-" + Emplid, "", ex.ToString(), "");
                    refMeassge = "Application Error : Application not generated,Please try Again";
                    // A failure with no fault detail is recorded as an unsuccessful hit along with
                    // the request, before the early return.
                    objLorrinexInteraUtilDR.insertPeopleSoftWithSDFCHit(Convert.ToInt64(sdid), Emplid, "ApplicationError", RequestXML, false, CreatedBy);
                    return AppID;
                }
                string strexme = soapEx.Detail.InnerXml.ToString();
                ExLog.InsertACSTLog("CI_AES_CREATE_APPL_CI_C-CreateAppIDException", "SF-" + Emplid, "", strexme, "");
                // The fault detail must be well-formed XML with a root element; otherwise Parse
                // throws from inside this catch block, and the exception leaves the method.
                XDocument xdv = XDocument.Parse(strexme);
                List<XElement> elementList = xdv.Root.Elements().ToList();

                // Starts at index 1, so the root's first child element is never inspected. Each
                // later element can overwrite refMeassge, so the last element that sets it wins.
                for (int i = 1; i < elementList.Count; i++)
                {
                    // The first attribute's value decides the element kind. Its children are then
                    // read by position: index 2 and 3 hold codes and index 4 the text.
                    if (elementList[i].FirstAttribute.Value == "Message")
                    {
                        List<XElement> elementChildList = elementList[i].Elements().ToList();
                        string getappnbr = "";
                        // Codes 14200 with 609 or 610 make the method treat the fault as carrying
                        // an application number in the text, and recover that number instead of
                        // failing.
                        if (elementChildList[2].Value == "14200"
                            &&(elementChildList[3].Value == "609" || elementChildList[3].Value == "610"))
                        {
                            getappnbr = elementChildList[4].Value.ToString();
                            getappnbr = getappnbr.Replace("Application No (", "");
                            // Keeps the eight characters after the removed prefix. For example,
                            // "Application No (12345678) exists" becomes "12345678) exists" and
                            // then "12345678". Fewer than eight remaining characters make
                            // Substring throw.
                            getappnbr = getappnbr.Substring(0, 8);
                            AppID = getappnbr;
                                                        
                            // Clearing the message tells the caller the number was recovered. A
                            // later element in the loop can still set it again.
                            refMeassge = "";
                            try
                            {
                                objLorrinexInteraUtilDR.UpdateApplicationNumber(Convert.ToInt64(sdid), AppID.ToString(), ADMIT_TERM, ACAD_PLAN, AccadProg, CreatedBy);
                            }
                            catch (Exception exExp) { }                            
                        }
                        else
                        {
                            // For any other message codes, the raw message text is passed through
                            // without a prefix.
                            refMeassge = elementChildList[4].Value.ToString();
                        }

                    }
                   else if (elementList[i].FirstAttribute.Value == "Error")
                    {
                        List<XElement> elementChildList = elementList[i].Elements().ToList();
                        string getappnbr = "";
                        // Only codes 91 with 68 set a message. Other Error elements leave
                        // refMeassge as a previous element left it.
                        if (elementChildList[2].Value == "91"
                            && (elementChildList[3].Value == "68" || elementChildList[3].Value == "68"))
                        {
                            refMeassge = "Application Error : " + elementChildList[4].Value.ToString();
                        }

                    }
                    else
                    {
                        // Elements that are neither Message nor Error overwrite the message with
                        // the general retry text.
                        refMeassge = "Application Error : Application not generated,Please try Again";
                    }
                }
                // Reached after every parsed fault, so the hit is stored as "ApplicationError"
                // with false even when a number was recovered.
                objLorrinexInteraUtilDR.insertPeopleSoftWithSDFCHit(Convert.ToInt64(sdid), Emplid, "ApplicationError", RequestXML, false, CreatedBy);
            }
           return AppID;
        }
        /// <summary>
        /// Returns nothing and reports no outcome. Non-numeric SDID, Stream or CourseTypeID make
        /// the Convert calls before the try throw to the caller.
        /// </summary>
        public void UpdateStudentERP(string PSID, string USID, string SDID, string CourseHeadTypeID, string Stream, string CourseTypeID, string Center, string strcampusid)
        {
            IxriDor.DataRepository.LorrinexInteraUtil.LorrinexInteraUtilDR objLorrinexInteraUtilDR = new DataRepository.LorrinexInteraUtil.LorrinexInteraUtilDR();
            string AASPrgstrm = "";
            // Maps the course head code to the stream number given to the record check, for
            // example RCC to 3, ATG to 8, and any unlisted code to 1.
            if (CourseHeadTypeID == "DLP")
            {
                AASPrgstrm = "1";
            }
            else if (CourseHeadTypeID == "DLP")
            {
                AASPrgstrm = "2";
            }
            else if (CourseHeadTypeID == "RCC")
            {
                AASPrgstrm = "3";
            }
            else if (CourseHeadTypeID == "ITUT")
            {
                AASPrgstrm = "5";
            }
            else if (CourseHeadTypeID == "VCC")
            {
                AASPrgstrm = "6";
            }
            else if (CourseHeadTypeID == "ICON" || CourseHeadTypeID == "ICON")
            {
                AASPrgstrm = "9";
            }
            else if (CourseHeadTypeID == "ATG")
            {
                AASPrgstrm = "8";
            }
            else
            {
                AASPrgstrm = "1";
            }
            // The ERP update runs only when this check returns true. Otherwise the method does
            // nothing further.
            bool chk = objLorrinexInteraUtilDR.CheckForOldRecord(PSID, USID, Convert.ToInt32(SDID), Convert.ToInt32(AASPrgstrm.ToString()), Convert.ToInt32(Stream), Convert.ToInt32(CourseTypeID), Center);

            if (chk)
            {
                try
                {
                    UpdateDataOnPSIDErp.CI_AES_PERS_DT_UPDT_CI poUpdt = new CI_AES_PERS_DT_UPDT_CI();
                    UpdateDataOnPSIDErp.Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape ivupdt = new UpdateDataOnPSIDErp.Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape();

                    ivupdt.AES_PERSON_TBL = new UpdateDataOnPSIDErp.AES_PERSON_TBLComplexTypeShape[1] 
                    {
                        new UpdateDataOnPSIDErp.AES_PERSON_TBLComplexTypeShape 
                        {  
                            // ACAD_CAREER is sent the course head code itself, not the mapped
                            // stream number.
                            ACAD_CAREER = new UpdateDataOnPSIDErp.ACAD_CAREERTypeShape {Value=CourseHeadTypeID},
                            ACAD_GROUP = new UpdateDataOnPSIDErp.ACAD_GROUPTypeShape {Value=Stream.Contains("1")?"SOM":Stream.Contains("2")?"SOE":"SOF"},
                            AES_LMS_ID = new UpdateDataOnPSIDErp.AES_LMS_IDTypeShape {Value=USID},
                            CAMPUS=new UpdateDataOnPSIDErp.CAMPUSTypeShape {Value=strcampusid}
                        }                
                    };
                    ivupdt.EMPLID = new UpdateDataOnPSIDErp.EMPLIDTypeShape { Value = PSID };
                    // Any exception from building or sending the update is swallowed, so a failed
                    // update is indistinguishable from success to the caller.
                    poUpdt.CI_AES_PERS_DT_UPDT_CI_UD(ivupdt);                    
                }
                catch(Exception ex)
                { }
            }
        
        
        }
    }
}
