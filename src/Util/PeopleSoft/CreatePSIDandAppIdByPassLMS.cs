/*
 * Creates a student's ERP record through the AES_BYPASS_LMS_CI create call and passes the
 * ERP-issued ID and application number back through ref parameters. A duplicate check on
 * AES_LMS_ID runs first and writes a Pending log row. Only then are the view-model fields trimmed,
 * defaulted and code-mapped into the request shape. The request JSON is kept so the general catch
 * can log it. The success path stages the IDs against USID; a WCF fault is logged as a duplicate;
 * a SOAP fault's detail XML is searched for an ID the ERP says already exists. The message
 * parameter is only appended to, never reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services.Protocols;
using System.ServiceModel;
using IxriDor.LMSByPassPSIDAPP;
using IxriDor.ViewModel;
using IxriDor.DataRepository.LorrinexInteraUtil;
using Newtonsoft.Json;
using IxriDor.DataRepository.LorrinexDigital;
using System.Xml.Linq;


namespace IxriDor.Util.PeopleSoft
{
    /// <summary>
    /// Has no fields. Each call creates its own repository objects, so no state carries over
    /// between calls.
    /// </summary>
    public class CreatePSIDandAppIdByPassLMS
    {
        /// <summary>
        /// Returns "1" when the request was already logged, when the ERP created the record, or
        /// when a SOAP fault was read; returns "2" for a null response or any other failure. The ERP
        /// ID reaches psid only on a successful create, or when a fault reports an existing record.
        /// </summary>
        public string GeneratePSIDandApp(StudentViewModelByPassLMS ob, ref string message, ref string psid, ref string AppId, string Type = "")
        {
            LorrinexInteraUtilDR ObjLorrinexInteraUtilDR = new LorrinexInteraUtilDR();
            LorrinexDigitalDR ObjLorrinexDigitalDR = new LorrinexDigitalDR();
            // _PrintStr stays empty until the request is serialized, so a failure before that
            // point logs an empty request body.
            string _PrintStr = "";
            // When this returns true, the method ends with "1" before any ERP call, leaving psid,
            // AppId and message as the caller passed them.
            bool IsInsert = ObjLorrinexInteraUtilDR.Check_PSID_Request_Duplication(ob.AES_LMS_ID); //LMSID

            if (IsInsert == false)
            {
                // Written before the ERP call so the attempt is recorded even if the call throws.
                // Each later outcome calls the same method again with its own status text and the
                // same identifying fields.
                ObjLorrinexInteraUtilDR.Insert_PSID_creation_Log(ob.AES_LMS_ID, ob.Firstname, ob.Lastname, ob.AES_FATHER_NAME, ob.NATIONAL_ID, ob.BirthDate, "Pending", "", ob.CreatedBy);
            }
            else
            {
                return "1";
            }

            ///code for pushing peoplesoft web services
            try
            {
                #region Creating 1st IntegrationGateway


                string EMPLID = "";

                // An existing ID is reused only when its trimmed length is at least 11. For
                // example, " 12345678901 " is sent as "12345678901", while null, "" or "1234" send
                // "NEW".
                if ((ob.PsEmpId != null) && (ob.PsEmpId.Trim().Length >= 11))
                {
                    EMPLID = ob.PsEmpId.Trim();
                }
                else
                {
                    EMPLID = "NEW";//EMPLID  11
                }

                string ADM_APPL_NBR = "00000000"; //ADM_APPL_NBR  8

                string AES_LMS_ID ="";
                // A blank AES_LMS_ID falls back to USID for the request only; the duplicate check
                // and every log call still pass ob.AES_LMS_ID as it stands.
                if (!string.IsNullOrWhiteSpace(ob.AES_LMS_ID))
                {
                    AES_LMS_ID = ob.AES_LMS_ID;
                }
                else {
                    AES_LMS_ID = ob.USID;
                }


                // Firstname is trimmed with no null test, so a null first name throws here; the
                // general catch logs it with an empty request body and returns "2".
                string FIRST_NAME = ob.Firstname.Trim();
                // A missing or whitespace-only last or middle name is sent as a single dot instead
                // of an empty value.
                string LAST_NAME = !string.IsNullOrWhiteSpace(ob.Lastname) ? ob.Lastname.Trim() : ".";//LAST_NAME  50
                string MIDDLE_NAME = !string.IsNullOrWhiteSpace(ob.Middlename) ? ob.Middlename.Trim() : ".";//MIDDLE_NAME  50

                // Formatting to yyyy/MM/dd and parsing back drops the time of day, so the ERP
                // receives the birth date at midnight; the parse uses the current culture.
                string birthdate = ob.BirthDate.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                DateTime BIRTHDATE = Convert.ToDateTime(birthdate);

                // Null or whitespace-only values in these fields are replaced by fixed defaults.
                // Only some are trimmed: GENDER_LBL and COUNTRY keep any surrounding spaces.
                string MARITAL_STATUS = !string.IsNullOrWhiteSpace(ob.MAR_STATUS) ? ob.MAR_STATUS.Trim() : "S"; //MARITAL_STATUS
                string GENDER_LBL = !string.IsNullOrWhiteSpace(ob.PROP_SEX) ? ob.PROP_SEX : "M"; //GENDER_LBL
                string NATIONAL_ID = !string.IsNullOrWhiteSpace(ob.NATIONAL_ID) ? ob.NATIONAL_ID.Trim() : "9999999999"; //NATIONAL_ID  50 since website is currently not collecting student's personal detail therefore we are default passing this values

                string EMAILID = ob.EmailID;
                string ADDRESS1 = !string.IsNullOrWhiteSpace(ob.ADDRESS1) ? ob.ADDRESS1.Trim() : "";
                string ADDRESS2 = !string.IsNullOrWhiteSpace(ob.ADDRESS2) ? ob.ADDRESS2.Trim() : "";
                string ADDRESS3 = !string.IsNullOrWhiteSpace(ob.ADDRESS3) ? ob.ADDRESS3.Trim() : "";
                string ADDRESS4 = !string.IsNullOrWhiteSpace(ob.ADDRESS4) ? ob.ADDRESS4.Trim() : "";
                string COUNTRY = !string.IsNullOrWhiteSpace(ob.PROP_COUNTRY) ? ob.PROP_COUNTRY : "IND";  //COUNTRY
                string STATE = !string.IsNullOrWhiteSpace(ob.PROP_STATE) ? ob.PROP_STATE.Trim() : "DL"; //STATE
                // Unlike the fields above, CITY and PIN test only for null, so an empty or
                // all-space city is trimmed to "" and does not fall back to "Delhi".
                string CITY = ob.CITY != null ? ob.CITY.Trim() : "Delhi";
                string PIN = ob.Postal != null ? ob.Postal.Trim() : ""; //PIN

                string FATHER_NAME = !string.IsNullOrWhiteSpace(ob.AES_FATHER_NAME) ? ob.AES_FATHER_NAME.Trim() : ""; //FATHER_NAME
                string MOTHER_NAME = !string.IsNullOrWhiteSpace(ob.AES_MOTHER_NAME) ? ob.AES_MOTHER_NAME.Trim() : "";//MOTHER_NAME

                // A missing occupation is sent as one space, not an empty string.
                string PARENTJOBNAME = !string.IsNullOrWhiteSpace(ob.GOccupation) ? ob.GOccupation : " "; //PARENTJOBNAME

                // A null career becomes "" and so falls through to the final else below.
                string ACAD_CAREER = ob.ACAD_CAREER == null ? "" : ob.ACAD_CAREER.ToString();//ACAD_CAREER//RCC for School and VCC for VSAT

                // Numeric career codes map to ERP career codes: "1" and "2" give DLP, "3" RCC, "5"
                // ITUT, "6" VCC, "7" and "9" ICON, and "8" ATG. Any other value, such as "4" or
                // "", defaults to RCC.
                if (ACAD_CAREER == "1")
                {
                    ACAD_CAREER = "DLP";
                }
                else if (ACAD_CAREER == "2")
                {
                    ACAD_CAREER = "DLP";
                }
                else if (ACAD_CAREER == "3")
                {
                    ACAD_CAREER = "RCC";
                }
                else if (ACAD_CAREER == "5")
                {
                    ACAD_CAREER = "ITUT";
                }
                else if (ACAD_CAREER == "6")
                {
                    ACAD_CAREER = "VCC";
                }
                else if (ACAD_CAREER == "9" || ACAD_CAREER == "7")
                {
                    ACAD_CAREER = "ICON";
                }
                else if (ACAD_CAREER == "8")
                {
                    ACAD_CAREER = "ATG";
                }
                else {
                    ACAD_CAREER = "RCC";
                }



                // The group is lower-cased before the switch, so "SOE" becomes "soe" and maps to
                // SOE, while "1", "medical" or "som" map to SOM. Null, "" or any unmatched value
                // such as "foundation" map to SOF.
                string ACAD_GROUP = (ob.ACAD_GROUP??"").ToLower();//ACAD_GROUP SOM
                string ACAD_GROUPt = "";


                switch (ACAD_GROUP)
                {
                    case "1":
                        ACAD_GROUPt = "SOM"; break;
                    case "medical":
                        ACAD_GROUPt = "SOM"; break;
                    case "Medical":
                        ACAD_GROUPt = "SOM"; break;
                    case "som":
                        ACAD_GROUPt = "SOM"; break;
                    case "2":
                        ACAD_GROUPt = "SOE"; break;
                    case "engineering":
                        ACAD_GROUPt = "SOE"; break;
                    case "Engineering":
                        ACAD_GROUPt = "SOE"; break;
                    case "soe":
                        ACAD_GROUPt = "SOE"; break;
                    default:
                        ACAD_GROUPt = "SOF"; break;
                }


                string CAMPUS = !string.IsNullOrWhiteSpace(ob.CAMPUS) ? ob.CAMPUS : "005DW"; //005DW CAMPUS



                string CENTERNAME = ""; //CENTERNAME

                string AES_AADHAAR_NUM = !string.IsNullOrWhiteSpace(ob.AadharNo) ? ob.AadharNo : " "; //AES_AADHAAR_NUM

                string EXT_ORG_ID = "";//EXT_ORG_ID//Parent Contact Number

                // These four fields pass through untrimmed when present and take the defaults
                // shown when blank.
                string AES_STUD_TYPE = !string.IsNullOrWhiteSpace(ob.AES_STUD_TYPE) ? ob.AES_STUD_TYPE : "0"; //AES_STUD_TYPE //2 for VSAT
                string AES_SCHOLAR_CAT = !string.IsNullOrWhiteSpace(ob.AES_SCHOLAR_CAT) ? ob.AES_SCHOLAR_CAT : "GEN"; //AES_SCHOLAR_CAT

                string BLOOD_TYPE = ""; //BLOOD_TYPE

                string AES_EXT_ROLL_NO = !string.IsNullOrWhiteSpace(ob.Rollno) ? ob.Rollno : ""; //AES_EXT_ROLL_NO//B2C student if VSAT Registration


                string AES_CLASS_CD = !string.IsNullOrWhiteSpace(ob.AES_CLASS_CD) ? ob.AES_CLASS_CD : "10"; //AES_CLASS_CD

                string EXT_ORG_ID_OLD = ""; //EXT_ORG_ID_OLD

                string PERCENTAGE = !string.IsNullOrWhiteSpace(ob.LAST_PERCENTAGE) ? ob.LAST_PERCENTAGE.Trim() : ""; //PERCENTAGE

                string AES_GRADE_CGPA = ""; //AES_GRADE_CGPA

                string ACAD_PROG = !string.IsNullOrWhiteSpace(ob.Acad_Prgm) ? ob.Acad_Prgm.Trim() : ""; //ACAD_PROG 
                string ACAD_PLAN = !string.IsNullOrWhiteSpace(ob.Acad_Plan) ? ob.Acad_Plan.Trim() : ""; //ACAD_PLAN
                string ADMIT_TERM = !string.IsNullOrWhiteSpace(ob.Term) ? ob.Term.Trim() : ""; //                
                // Center and CenterId are copied without trimming or defaults, so a null reaches
                // the request shape as null.
                string AES_CENTERID = ob.Center;
                string ADMIT_TYPE = ob.CenterId;
                // Each request field is wrapped in its own generated shape object that holds a
                // Value.
                Create__CompIntfc__AES_BYPASS_LMS_CITypeShape Relay = new Create__CompIntfc__AES_BYPASS_LMS_CITypeShape();

                Relay.EMPLID = new EMPLIDTypeShape() { Value = EMPLID };
                Relay.ADM_APPL_NBR = new ADM_APPL_NBRTypeShape() { Value = ADM_APPL_NBR };
                Relay.AES_LMS_ID = new AES_LMS_IDTypeShape() { Value = AES_LMS_ID };
                Relay.FIRST_NAME = new FIRST_NAMETypeShape() { Value = FIRST_NAME };
                Relay.MIDDLE_NAME = new MIDDLE_NAMETypeShape() { Value = MIDDLE_NAME };
                Relay.LAST_NAME = new LAST_NAMETypeShape() { Value = LAST_NAME };
                Relay.BIRTHDATE = new BIRTHDATETypeShape() { Value = BIRTHDATE };
                Relay.MARITAL_STATUS = new MARITAL_STATUSTypeShape() { Value = MARITAL_STATUS };
                Relay.GENDER_LBL = new GENDER_LBLTypeShape() { Value = GENDER_LBL };
                Relay.NATIONAL_ID = new NATIONAL_IDTypeShape() { Value = NATIONAL_ID };
                Relay.EMAILID = new EMAILIDTypeShape() { Value = EMAILID };
                Relay.ADDRESS1 = new ADDRESS1TypeShape() { Value = ADDRESS1 };
                Relay.ADDRESS2 = new ADDRESS2TypeShape() { Value = ADDRESS2 };
                Relay.ADDRESS3 = new ADDRESS3TypeShape() { Value = ADDRESS3 };
                Relay.ADDRESS4 = new ADDRESS4TypeShape() { Value = ADDRESS4 };
                Relay.COUNTRY = new COUNTRYTypeShape() { Value = COUNTRY };
                Relay.STATE = new STATETypeShape() { Value = STATE };
                Relay.CITY = new CITYTypeShape() { Value = CITY };
                Relay.PIN = new PINTypeShape() { Value = PIN };
                Relay.FATHER_NAME = new FATHER_NAMETypeShape() { Value = FATHER_NAME };
                Relay.MOTHER_NAME = new MOTHER_NAMETypeShape() { Value = MOTHER_NAME };
                Relay.PARENTJOBNAME = new PARENTJOBNAMETypeShape() { Value = PARENTJOBNAME };
                Relay.ACAD_CAREER = new ACAD_CAREERTypeShape() { Value = ACAD_CAREER };
                Relay.ACAD_GROUP = new ACAD_GROUPTypeShape() { Value = ACAD_GROUPt };
                Relay.CAMPUS = new CAMPUSTypeShape() { Value = CAMPUS };
                Relay.CENTERNAME = new CENTERNAMETypeShape() { Value = CENTERNAME };
                Relay.AES_AADHAAR_NUM = new AES_AADHAAR_NUMTypeShape() { Value = 0 };
                Relay.EXT_ORG_ID = new EXT_ORG_IDTypeShape() { Value = EXT_ORG_ID };
                Relay.AES_STUD_TYPE = new AES_STUD_TYPETypeShape() { Value = AES_STUD_TYPE };
                Relay.AES_SCHOLAR_CAT = new AES_SCHOLAR_CATTypeShape() { Value = AES_SCHOLAR_CAT };
                Relay.BLOOD_TYPE = new BLOOD_TYPETypeShape() { Value = BLOOD_TYPE };
                Relay.AES_EXT_ROLL_NO = new AES_EXT_ROLL_NOTypeShape() { Value = AES_EXT_ROLL_NO };
                Relay.AES_CLASS_CD = new AES_CLASS_CDTypeShape() { Value = AES_CLASS_CD };
                Relay.EXT_ORG_ID_OLD = new EXT_ORG_ID_OLDTypeShape() { Value = EXT_ORG_ID_OLD };
                Relay.PERCENTAGE = new PERCENTAGETypeShape() { Value = 0 };
                Relay.AES_GRADE_CGPA = new AES_GRADE_CGPATypeShape() { Value = AES_GRADE_CGPA };
                Relay.ACAD_PROG = new ACAD_PROGTypeShape() { Value = ACAD_PROG };
                Relay.ACAD_PLAN = new ACAD_PLANTypeShape() { Value = ACAD_PLAN };
                Relay.ADMIT_TERM = new ADMIT_TERMTypeShape() { Value = ADMIT_TERM };
                Relay.AES_CENTERID = new AES_CENTERIDTypeShape() { Value = AES_CENTERID };
                Relay.ADMIT_TYPE = new ADMIT_TYPETypeShape() { Value = ADMIT_TYPE };

                // Serialized before the call so the general catch can log the exact request even
                // when the call throws.
                var myJsonString = JsonConvert.SerializeObject(Relay);
                _PrintStr = myJsonString.ToString();
                CI_AES_BYPASS_LMS_CI obj = new CI_AES_BYPASS_LMS_CI();
                // The create call may return a response, return null or throw, and each of these
                // outcomes is handled separately below.
                Create__CompIntfc__AES_BYPASS_LMS_CIResponseTypeShape ret = obj.CI_AES_BYPASS_LMS_CI_C(Relay);


                if (ret != null)
                {
                    // The response's detail chain is read without null tests; if any link is null,
                    // the general catch logs the error and returns "2" with no IDs set. The IDs
                    // are staged against ob.USID, not the LMS ID.
                    ObjLorrinexInteraUtilDR.PSIDAppIdStaging(ret.detail.AES_BYPASS_LMS_CI.EMPLID.Value, ret.detail.AES_BYPASS_LMS_CI.ADM_APPL_NBR.Value, ob.USID);
                    // Appended to whatever text the caller passed in message.
                    message += " PSID is " + ret.detail.AES_BYPASS_LMS_CI.EMPLID.Value;
                    psid = ret.detail.AES_BYPASS_LMS_CI.EMPLID.Value;
                    AppId = ret.detail.AES_BYPASS_LMS_CI.ADM_APPL_NBR.Value;

                    // The success log records the new ID, using the same arguments as the Pending
                    // row.
                    ObjLorrinexInteraUtilDR.Insert_PSID_creation_Log(ob.AES_LMS_ID, ob.Firstname, ob.Lastname, ob.AES_FATHER_NAME, ob.NATIONAL_ID, ob.BirthDate, "Successfully Created", psid, ob.CreatedBy);

                    return "1";
                }
                else
                {
                    // A null response returns "2" with no further log call.
                    return "2";
                }

                #endregion Creating 1st IntegrationGateway
            }
            
            catch (FaultException ex)
            {
                // A WCF FaultException is logged as "Duplicate Error" and returns "2" without its
                // content being read. This clause must precede the general catch. A SoapException
                // does not derive from FaultException, so SOAP faults fall through to the next
                // clause.
                ObjLorrinexInteraUtilDR.Insert_PSID_creation_Log(ob.AES_LMS_ID, ob.Firstname, ob.Lastname, ob.AES_FATHER_NAME, ob.NATIONAL_ID, ob.BirthDate, "Duplicate Error", "", ob.CreatedBy);
                return "2";
            }
            catch (Exception ex)
            {
                // Every exception reaching this clause is logged with the request JSON and its
                // message before the type test, non-SOAP ones included.
                ObjLorrinexDigitalDR.PSIDGenerationLog(ob.AES_LMS_ID, _PrintStr, ex.Message.ToString(), "Error");
                // Only a SoapException carries fault detail to read; any other exception type is
                // reported as a failure after the error has been logged.
                if (!(ex is SoapException))
                {
                    return "2";
                }
                // The inner XML of the fault's Detail node must parse as a single-rooted document,
                // or XDocument.Parse throws out of this catch to the caller.
                string getdetail = ((SoapException)ex).Detail.InnerXml.ToString();

                XDocument doc = XDocument.Parse(getdetail);
                List<XElement> lstel = doc.Root.Elements().ToList();
                string MailMessage = "";
                // Each direct child of the root is inspected. A child whose first attribute value
                // is not "Message" appends the generic ERP-search hint, so three such children
                // append it three times.
                for (int i = 0; i < lstel.Count; i++)
                {
                    if (lstel[i].FirstAttribute.Value == "Message")
                    {
                        List<XElement> lstelelr = lstel[i].Elements().ToList();

                        string sttr = "";
                        // Index 4 is the fifth child element of the "Message" element, and the
                        // existing-record text is looked for only there.
                        if (lstelelr[4].Value.Contains("Campus ID already exists for EmpID"))
                        {
                            // The prefix is removed and the next 11 characters are taken as the
                            // ID. For example, "Campus ID already exists for EmpID: 12345678901."
                            // yields "12345678901"; fewer than 11 remaining characters make
                            // Substring throw out of this catch.
                            sttr = lstelelr[4].Value.Replace("Campus ID already exists for EmpID: ", "");
                            sttr = sttr.Substring(0, 11);
                            // The recovered ID is saved against USID and returned through psid;
                            // AppId is not set on this path.
                            ObjLorrinexInteraUtilDR.UpdateStsMaster(sttr, ob.USID);
                            psid = sttr; MailMessage = "Successfully Created";
                            // Only the "AutoMation" caller type gets this extra generation-log
                            // row.
                            if (Type == "AutoMation")
                            {
                                ObjLorrinexDigitalDR.PSIDGenerationLog(ob.AES_LMS_ID, _PrintStr, "Alreday Exit", psid);
                            }

                        }
                        else
                        {
                            // Any other fault text is appended to message with a PSID Error
                            // prefix.
                            MailMessage = lstelelr[4].Value;
                            message += "PSID Error : " + lstelelr[4].Value;
                            if (Type == "AutoMation")
                            {
                                ObjLorrinexDigitalDR.PSIDGenerationLog(ob.AES_LMS_ID, _PrintStr, message, "");
                            }
                        }
                    }
                    else {
                        message += "PSID Error : Check whether this student is already in PeopleSoftERP..Search in ERP by USID(LMS Id)";
                    }
                }
                // The raw detail XML goes in the status argument, in place of the status words
                // used on the other paths.
                ObjLorrinexInteraUtilDR.Insert_PSID_creation_Log(ob.AES_LMS_ID, ob.Firstname, ob.Lastname, ob.AES_FATHER_NAME, ob.NATIONAL_ID, ob.BirthDate, getdetail, "", ob.CreatedBy);

                return "1";
            }
            ///////END CODE FOR PUSHING   
        }
    }
}
