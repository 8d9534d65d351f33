/*
 * Sends an existing student's details to the ERP through SOAP component-interface proxies, and
 * logs each request as JSON before the call and each failure after it. UpdateStudentERPUD maps the
 * class label and course head type to ERP codes. It then makes a student-type create call,
 * followed by a person-data update. If that update faults with a missing AES_PERSON_TBL key, it
 * tries again with a student type read from the repository. UpdateStudentERPUP applies the same
 * class mapping and sends a separate update that carries exam details only when an exam code is
 * given. ERP call failures are caught and logged rather than returned.
 */
using System;
using System.Linq;
using IxriDor.DataRepository.LorrinexInteraUtil;
using Newtonsoft.Json;
using IxriDor.UpdateDataOnPSIDErp;
using System.Xml.Linq;
using IxriDor.DataRepository.LorrinexDigital;


namespace IxriDor.Util.PeopleSoft
{
    public class UpdatePSID
    {
        /// <summary>
        /// Repository shared by both methods. They use it to write request JSON under the tags "UD"
        /// and "UP".
        /// </summary>
        LorrinexInteraUtilDR _dR = new LorrinexInteraUtilDR();
        /// <summary>
        /// Class and Stream must not be null, because Equals and Contains are called on them
        /// directly. The empty default for Class passes through the mapping unchanged. SDID,
        /// Center, ExamDate, RollNo and ExamCode are not read by this method.
        /// </summary>
        public void UpdateStudentERPUD(string PSID, string USID, string SDID, string CourseHeadTypeID, string Stream, string CourseTypeID, string Center, string strcampusid, string Term = "", string ExamDate = "", string Class = "", string ExamCode = "", string RollNo = "", string MotherName="")
        {
            LorrinexInteraUtilDR DR = new LorrinexInteraUtilDR();
            // Starts as "I" and becomes "A" once the student-type call returns a response. It is
            // sent as STATUS in that call.
            string StudType = "I";
            // The default student type sent in both requests. It is replaced only on the
            // key-mismatch retry path.
            string AES_STUD_TYPE = "7";
            string Stud_Class = Class;
            string Class1 = Stud_Class;
            // Maps the many spellings of a class to a two-digit code, for example "IX Studying"
            // gives "09" and "XIIth Pass" gives "13". A value that matches no branch is sent as
            // given. The comparisons are exact and case-sensitive.
            if (Class1.Equals("Xth Studying") || Class1.Equals("10") || Class1.Equals("Xth"))
                Class1 = "10";
            else if (Class1.Equals("Xth Passout") || Class1.Equals("11") || Class1.Equals("XI") || Class1.Equals("XIth"))
                Class1 = "11";
            else if (Class1.Equals("XII") || Class1.Equals("XIIth Studying") || Class1.Equals("12") || Class1.Equals("XIIth"))
                Class1 = "12";
            else if (Class1.Equals("XIIth Passout") || Class1.Equals("XIIth Passed") || Class1.Equals("XIIth Pass") || Class1.Equals("13"))
                Class1 = "13";
            else if (Class1.Equals("IXth") || Class1.Equals("IXth Studying") || Class1.Equals("IX Studying") || Class1.Equals("9th Studying") || Class1.Equals("9") || Class1.Equals("IX"))
                Class1 = "09";
            else if (Class1.Equals("VIIIth") || Class1.Equals("VIIIth Studying") || Class1.Equals("VIII Studying") || Class1.Equals("8th Studying") || Class1.Equals("8") || Class1.Equals("VIII"))
                Class1 = "08";
            else if (Class1.Equals("VIIth") || Class1.Equals("7") || Class1.Equals("VII"))
                Class1 = "07";

            string Career_prog = "";
            // Course head types 1 and 2 map to "DLP", 3 to "RCC", 5 to "ITUT", 6 to "VCC", 7 and 9
            // to "ICON", and 8 to "ATG". Any other value, including "4" or an empty string, falls
            // to the else branch.
            if (CourseHeadTypeID == "1")
            {
                Career_prog = "DLP";
  
            }
            else if (CourseHeadTypeID == "2")
            {
                Career_prog = "DLP";
               
            }
            else if (CourseHeadTypeID == "3")
            {
                Career_prog = "RCC";
               
            }
            else if (CourseHeadTypeID == "5")
            {
                Career_prog = "ITUT";
               
            }
            else if (CourseHeadTypeID == "6")
            {
                Career_prog = "VCC";
                
            }
            else if (CourseHeadTypeID == "9" || CourseHeadTypeID == "7")
            {
                Career_prog = "ICON";
                
            }
            else if (CourseHeadTypeID == "8")
            {
                Career_prog = "ATG";

            }
            else
            {
                Career_prog = "RCC";
          
            }

            string Mother_Name = String.IsNullOrEmpty(MotherName) ? "" : MotherName;
            //insert in ERP
            try
            {
                string expdate_str = "1900-01-01";
                DateTime expDate = Convert.ToDateTime(expdate_str);


                // The first ERP step registers the student type, status, course and term for the
                // PSID.
                UpdateStudentTypeErp.CI_AES_STU_UPD_CI studtype_api = new UpdateStudentTypeErp.CI_AES_STU_UPD_CI();
                UpdateStudentTypeErp.Create__CompIntfc__AES_STU_UPD_CITypeShape studtype_request = new UpdateStudentTypeErp.Create__CompIntfc__AES_STU_UPD_CITypeShape();
                studtype_request.EMPLID = new UpdateStudentTypeErp.EMPLIDTypeShape() { Value = PSID };
                studtype_request.AES_STUD_TYPE = new UpdateStudentTypeErp.AES_STUD_TYPETypeShape() { Value = AES_STUD_TYPE };

                studtype_request.STATUS = new UpdateStudentTypeErp.STATUSTypeShape() { Value = StudType };

                studtype_request.CRSE_ID = new UpdateStudentTypeErp.CRSE_IDTypeShape() { Value = CourseTypeID };
                studtype_request.STRM = new UpdateStudentTypeErp.STRMTypeShape() { Value = Term };
                string studtypejson = JsonConvert.SerializeObject(studtype_request);

                // The request JSON is logged before the call, so a record exists even when the
                // call throws.
                ExLog.InsertACSTLog("CI_AES_STUD_TP_CI", "ExistingStudent-SF-" + PSID, studtypejson, "", "");

                // LORRINEX ERP CALL  
                UpdateStudentTypeErp.Get__CompIntfc__TL_RPTD_TIME_CITypeShape studtype_response = new UpdateStudentTypeErp.Get__CompIntfc__TL_RPTD_TIME_CITypeShape();


                studtype_response = studtype_api.CI_AES_STU_UPD_CI_C(studtype_request);
                // A null response leaves StudType as "I". A thrown exception does the same, and
                // the catch below only logs it.
                if (studtype_response != null)
                {
                    StudType = "A";

                }

            }

            catch (Exception ex)
            {
                // A SoapException is logged with its fault detail; any other exception type is
                // logged with its message.
                string errormsg = ex is System.Web.Services.Protocols.SoapException ? ((System.Web.Services.Protocols.SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                // Execution continues to the person-data update whether or not this step failed.
                ExLog.InsertACSTLog("CI_AES_STUD_TP_CI-Exception", "ExistingStudent-SF-" + PSID, "", errormsg, "");
            }

            // By this point StudType is either "I" or "A", so the person-data update runs after
            // both outcomes of the first call.
            if (!String.IsNullOrEmpty(StudType))
            {
                try
                {
                    string expdate_str = "1900-01-01";
                    DateTime expDate = Convert.ToDateTime(expdate_str);


                    CI_AES_PERS_DT_UPDT_CI updatedata_api = new CI_AES_PERS_DT_UPDT_CI();
                    Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape updatedata_request = new Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape();
                    // One AES_PERSON_TBL row holds the career, group, LMS id, campus, class code
                    // and student type. ACAD_GROUP is chosen by substring: a Stream containing "1"
                    // gives "SOM", otherwise one containing "2" gives "SOE", and anything else
                    // gives "SOF". For example, "12" yields "SOM".
                    updatedata_request.AES_PERSON_TBL = new AES_PERSON_TBLComplexTypeShape[]
  {
      new AES_PERSON_TBLComplexTypeShape{

                //Program
                ACAD_CAREER=new ACAD_CAREERTypeShape(){Value=Career_prog},
                //Stream
                ACAD_GROUP=new ACAD_GROUPTypeShape(){Value=Stream.Contains("1")?"SOM":Stream.Contains("2")?"SOE":"SOF" },
                //usid
                AES_LMS_ID=new AES_LMS_IDTypeShape(){Value=USID },
                CAMPUS = new CAMPUSTypeShape() { Value = strcampusid },
                //stsnd class
                AES_CLASS_CD=new AES_CLASS_CDTypeShape{Value=Class1 },
                //Staus
                AES_STUD_TYPE=new AES_STUD_TYPETypeShape(){Value=AES_STUD_TYPE }
        }};

                    updatedata_request.EMPLID = new EMPLIDTypeShape() { Value = PSID };

                    string updatedatajson = JsonConvert.SerializeObject(updatedata_request);
                    // The same JSON goes to two logs: the repository log tagged "UD", and the
                    // activity log keyed by USID.
                    _dR.Insert_CheckByPassLMSAPICall_Log("UD", updatedatajson);
                    ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UD", "ExistingStudent-SF-" + USID, updatedatajson, "", "");

                    // LORRINEX ERP CALL    
                    updatedata_api.CI_AES_PERS_DT_UPDT_CI_UD(updatedata_request);

                }

                catch (Exception ex)
                {
                    // A SoapException contributes its fault detail XML and any other exception
                    // contributes its message. The XML form is what the parsing below reads.
                    string errormsg = ex is System.Web.Services.Protocols.SoapException ? ((System.Web.Services.Protocols.SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                    ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UD-Exception", "ExistingStudent-SF-" + USID, "", errormsg, "");
                    // Each child of the fault detail's root is scanned. Elements whose first
                    // attribute value is "Error" carry error fields, and the fifth field (index 4)
                    // holds the message text that is checked.
                    XDocument doc = XDocument.Parse(errormsg);
                    var faultElements = doc.Root.Elements().ToList();

                    for (int j = 0; j < faultElements.Count; j++)
                    {
                        if (faultElements[j].FirstAttribute.Value == "Error")
                        {
                            var errorFields = faultElements[j].Elements().ToList();

                            // This message means the ERP holds no AES_PERSON_TBL row matching the
                            // sent key. The request is rebuilt with the stored student type in
                            // place of "7". A retry happens for each matching error element.
                            if (errorFields[4].Value.Contains("No key match was found for collection AES_PERSON_TBL."))
                            {
                                string expdate_str = "1900-01-01";
                                DateTime expDate = Convert.ToDateTime(expdate_str);
                                // Overwrites the method-level AES_STUD_TYPE. All other row values
                                // are unchanged from the first attempt.
                                AES_STUD_TYPE = DR.GetAESSTUDTYPE(PSID);
                                CI_AES_PERS_DT_UPDT_CI updatedata_api = new CI_AES_PERS_DT_UPDT_CI();
                                Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape updatedata_request = new Updatedata__CompIntfc__AES_PERS_DT_UPDT_CITypeShape();
                                updatedata_request.AES_PERSON_TBL = new AES_PERSON_TBLComplexTypeShape[]
        {
      new AES_PERSON_TBLComplexTypeShape{

                //Program
                ACAD_CAREER=new ACAD_CAREERTypeShape(){Value=Career_prog},
                //Stream
                ACAD_GROUP=new ACAD_GROUPTypeShape(){Value=Stream.Contains("1")?"SOM":Stream.Contains("2")?"SOE":"SOF" },
                //usid
                AES_LMS_ID=new AES_LMS_IDTypeShape(){Value=USID },
                CAMPUS = new CAMPUSTypeShape() { Value = strcampusid },
                //stsnd class
                AES_CLASS_CD=new AES_CLASS_CDTypeShape{Value=Class1 },
                //Staus
                AES_STUD_TYPE=new AES_STUD_TYPETypeShape(){Value=AES_STUD_TYPE }
        }};

                                updatedata_request.EMPLID = new EMPLIDTypeShape() { Value = PSID };


                                string updatedatajson = JsonConvert.SerializeObject(updatedata_request);

                                try
                                {
                                    // Logs the original fault text again, not the retry request,
                                    // before the retry is sent.
                                    ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UD-Exception", "ExistingStudent-SF-" + USID, "", errormsg, "");
                                    // LORRINEX ERP CALL    
                                    updatedata_api.CI_AES_PERS_DT_UPDT_CI_UD(updatedata_request);
                                }
                                catch (Exception ex1)
                                {
                                    // A failed retry is logged under the same tag and not
                                    // rethrown, so the caller sees no difference between success
                                    // and failure.
                                    string errormsg1 = ex1 is System.Web.Services.Protocols.SoapException ? ((System.Web.Services.Protocols.SoapException)ex1).Detail.InnerXml.ToString() : ex1.Message;
                                    ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UD-Exception", "ExistingStudent-SF-" + USID, "", errormsg1, "");
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Uses the same class-code and career mappings as UpdateStudentERPUD, though the computed
        /// career code is not placed in this request. Class must not be null. ExamDate must parse
        /// as a date when it is non-empty.
        /// </summary>
        public void UpdateStudentERPUP(string PSID, string USID, string SDID, string CourseHeadTypeID, string Stream, string CourseTypeID, string Center, string strcampusid, string Term = "", string ExamDate = "", string Class = "", string ExamCode = "")
        {
            string AES_STUD_TYPE = "7";

            string Stud_Class = Class;
            string Class1 = Stud_Class;
            if (Class1.Equals("Xth Studying") || Class1.Equals("10") || Class1.Equals("Xth"))
                Class1 = "10";
            else if (Class1.Equals("Xth Passout") || Class1.Equals("11") || Class1.Equals("XI") || Class1.Equals("XIth"))
                Class1 = "11";
            else if (Class1.Equals("XII") || Class1.Equals("XIIth Studying") || Class1.Equals("12") || Class1.Equals("XIIth"))
                Class1 = "12";
            else if (Class1.Equals("XIIth Passout") || Class1.Equals("XIIth Passed") || Class1.Equals("XIIth Pass") || Class1.Equals("13"))
                Class1 = "13";
            else if (Class1.Equals("IXth") || Class1.Equals("IXth Studying") || Class1.Equals("IX Studying") || Class1.Equals("9th Studying") || Class1.Equals("9") || Class1.Equals("IX"))
                Class1 = "09";
            else if (Class1.Equals("VIIIth") || Class1.Equals("VIIIth Studying") || Class1.Equals("VIII Studying") || Class1.Equals("8th Studying") || Class1.Equals("8") || Class1.Equals("VIII"))
                Class1 = "08";
            else if (Class1.Equals("VIIth") || Class1.Equals("7") || Class1.Equals("VII"))
                Class1 = "07";

            string Career_prog = "";
            if (CourseHeadTypeID == "1")
            {
                Career_prog = "DLP";

            }
            else if (CourseHeadTypeID == "2")
            {
                Career_prog = "DLP";

            }
            else if (CourseHeadTypeID == "3")
            {
                Career_prog = "RCC";

            }
            else if (CourseHeadTypeID == "5")
            {
                Career_prog = "ITUT";

            }
            else if (CourseHeadTypeID == "6")
            {
                Career_prog = "VCC";

            }
            else if (CourseHeadTypeID == "9" || CourseHeadTypeID == "7")
            {
                Career_prog = "ICON";

            }
            else if (CourseHeadTypeID == "8")
            {
                Career_prog = "ATG";

            }
            else
            {
                Career_prog = "RCC";

            }



            //insert in ERP
            try
            {
                string expdate_str = "1900-01-01";
                DateTime expDate = Convert.ToDateTime(expdate_str);


                CI_AES_PERS_DT_UPDT_CI updatedata_api = new CI_AES_PERS_DT_UPDT_CI();
                // This uses the Update request shape and its TypeShape1 field types, which differ
                // from the Updatedata shape used by UpdateStudentERPUD. It is sent through the _UP
                // operation.
                Update__CompIntfc__AES_PERS_DT_UPDT_CITypeShape updatedata_request = new Update__CompIntfc__AES_PERS_DT_UPDT_CITypeShape();

                updatedata_request.EMPLID = new EMPLIDTypeShape1() { Value = PSID };


                // With an empty ExamCode, the request carries only the top-level EMPLID. A null
                // ExamCode is not equal to "", so it still produces an exam row.
                if (ExamCode != "")
                {
                    // Holds a single exam row whose own EMPLID is blank. An empty ExamDate leaves
                    // EXAM_DT null. A non-empty ExamDate that cannot be parsed throws a
                    // FormatException here, which the catch logs.
                    updatedata_request.AES_PER_ACS_ANT = new AES_PER_ACS_ANTComplexTypeShape1[]
                     {
                                          new AES_PER_ACS_ANTComplexTypeShape1{
                                                //emplid
                                                      EMPLID=new EMPLIDTypeShape1(){Value=""},
                                                  //ExamCode
                                                      EXAM_TIME_CODE=new EXAM_TIME_CODETypeShape1(){Value=ExamCode },
                                                      //Term
                                                      STRM=new STRMTypeShape1(){Value=Term},
                                                      //exam class
                                                  AES_CLASS_CD = new AES_CLASS_CDTypeShape1() { Value = Class1 },
                                                      EXAM_DT=String.IsNullOrEmpty(ExamDate) ? null : new EXAM_DTTypeShape1(){Value=Convert.ToDateTime(ExamDate)},
                                                      //campus
                                                      CAMPUS = new CAMPUSTypeShape1() { Value = strcampusid }
                                          }
                                      };
                }




                // Logged under the "UP" tag and to the activity log keyed by USID before the ERP
                // call.
                string json12 = JsonConvert.SerializeObject(updatedata_request);
                _dR.Insert_CheckByPassLMSAPICall_Log("UP", json12);
                ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UP", "ExistingStudent-SF-" + USID, json12, "", "");

                // LORRINEX ERP CALL    
                updatedata_api.CI_AES_PERS_DT_UPDT_CI_UP(updatedata_request);

            }

            catch (Exception ex)
            {
                // Failures are logged with the SOAP fault detail when available. Nothing is
                // returned or rethrown.
                string errormsg = ex is System.Web.Services.Protocols.SoapException ? ((System.Web.Services.Protocols.SoapException)ex).Detail.InnerXml.ToString() : ex.Message;
                ExLog.InsertACSTLog("CI_AES_PERS_DT_UPDT_CI_UP-Exception", "ExistingStudent-SF-" + USID, "", errormsg, "");
            }

        }
    }
}
