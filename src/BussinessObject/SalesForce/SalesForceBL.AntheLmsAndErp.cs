/*
 * Handles the ANTHE admission flow between the LMS, Salesforce and the PeopleSoft ERP. Student
 * records move from SaveStudentLMSAdmissionANTHE to CreatePSIDAutoANTHE, which builds a
 * StudentViewModel and asks the PeopleSoft generator for a PSID. When that succeeds, an
 * application is generated. Opportunities are pushed or updated per product, transactions are
 * logged and saved, and USID/SDID/PSID are looked up through a Salesforce Apex REST call that
 * refreshes its token and retries. Three stream-based endpoints (exam update and two
 * concession-category queries) check a caller access token before doing any work. Most results are
 * '@'-joined strings, and the class-level _dR repository and recurGetSDIDUSID counter are shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Configuration;
using System.Web.Script.Serialization;
using static IxriDor.ViewModel.SalesForce;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.ViewModel;
using IxriDor.Util;
using System.Security.Cryptography;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        #region ANTHE

        /// <summary>
        /// For each product that has an SDID, and only when PSID is non-empty, checks whether an
        /// opportunity already exists for the account, USID and PSID. If none exists it creates one
        /// through PeopleSoftWithSDFC. Otherwise it updates through PeopleSoftWithSDFCUpdate unless
        /// CheckOpportuinityERP reports the item's opportunity already there. Exceptions from the
        /// create and update calls are caught per item, so the loop continues. The method returns
        /// false only when something outside those inner blocks throws, and true otherwise,
        /// including when SFDC_Account_Id is empty and nothing is done.
        /// </summary>
        public bool PushOpprToERP(List<ViewModel.AdmissionProducdetailsANTHE> PDetail, string PSID, string USID, string SFDC_Account_Id, string TermId, string Class)
        {
            try
            {
                SalesForceBL espObjectBL = new SalesForceBL();
                var PririroDR = new IxriDor.BussinessObject.Pririro.PririroBL();
                if (!string.IsNullOrEmpty(SFDC_Account_Id))
                {
                    var SalesForceDR = new DataRepository.SalesForce.SalesForceDR();
                    // These four lists are created once and the same instances are passed to every
                    // create or update call in the loop.
                    List<ViewModel.Scholarship> ScholarDetail = new List<ViewModel.Scholarship>();
                    List<ViewModel.QuoteLine> QuoteLineObject = new List<ViewModel.QuoteLine>();
                    List<ViewModel.LMSQuote> QuoteObject = new List<ViewModel.LMSQuote>();
                    List<ViewModel.LMSOpprtunity> OppObject = new List<ViewModel.LMSOpprtunity>();

                    for (int i = 0; i < PDetail.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(PDetail[i].SDID))
                        {
                            if (!string.IsNullOrEmpty(PSID))
                            {
                                // This check depends only on the account, trimmed USID and PSID,
                                // not on the current product. USID must be non-null here, or Trim
                                // throws into the outer catch and the method returns false.
                                bool test = SalesForceDR.CheckOpportuinity(SFDC_Account_Id, USID.Trim(), PSID);
                                if (!test)
                                {
                                    try
                                    {
                                        // Created_By and the ERP centre always come from the first
                                        // product, PDetail[0], while the opportunity id, ERP
                                        // course and SDID come from the current product. The
                                        // request type is fixed to "Normal".
                                        string erpupdated = espObjectBL.PeopleSoftWithSDFC(PDetail[0].Created_By, USID.Trim(), PSID, SFDC_Account_Id, PDetail[i].EVTELIO_OpportunityId, SalesForceDR.GetErpCenter(PDetail[0].CenterId), PDetail[i].ERPCourseId, TermId, "", "Normal", "", "",
                                          PDetail[i].SDID, "", OppObject, QuoteObject, QuoteLineObject, ScholarDetail, Class);
                                        if (erpupdated == "error")
                                        {
                                        }
                                    }
                                    catch (Exception DEx1)
                                    {
                                    }
                                }
                                else
                                {
                                    // Adds the current product's opportunity id to the lookup. A
                                    // true result means this product needs no update and is
                                    // skipped.
                                    bool QuotesOpp = SalesForceDR.CheckOpportuinityERP(SFDC_Account_Id, PDetail[i].EVTELIO_OpportunityId, USID.Trim(), PSID);
                                    if (!QuotesOpp)
                                    {
                                        try
                                        {
                                            string erpupdated = espObjectBL.PeopleSoftWithSDFCUpdate(PDetail[0].Created_By, USID.Trim(), PSID, SFDC_Account_Id, PDetail[i].EVTELIO_OpportunityId, SalesForceDR.GetErpCenter(PDetail[0].CenterId), PDetail[i].ERPCourseId, TermId, "", "Normal", "", "", PDetail[i].SDID, "", OppObject, QuoteObject, QuoteLineObject, ScholarDetail, Class);
                                            if (erpupdated == "error")
                                            {
                                            }
                                        }
                                        catch (Exception DEx1)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs under a fixed "AdmissionANTHE-Main-Error_" prefix plus the method name,
                // then reports failure to the caller.
                IxriDor.Util.ExLog.SaveExLog("AdmissionANTHE-Main-Error_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, string.Empty);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Thin wrapper that forwards to SaveStudentLMSAdmissionANTHE, mostly by position.
        /// Reordering either parameter list silently shifts values into the wrong slots. Mobile
        /// must be non-null because ToString is called on it outside any try.
        /// </summary>
        private string CallSaveStudentLMSAdmissionANTHE(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, string USIDs, string SDIDs,
 string FirstName, string LastName, string Mobile, string Email, string ClassStudying, string examCode, string Stream, string CenterId, bool CreateApplicationNo, string ApplicationType, string ProductID, string ExamDate, string RollNo, string Term = "", string CourseClass = "", string SaleBranch = "", string FatherEmail = "", List<IxriDor.ViewModel.StudentAddressBySdidANTHE> Address = null, string RequestType = "", string PSID = "", string FatherName = "", string DOB = "", string Gender = "", string voucherId = "", string Transaction_Id = "", string TransactionStatus = "", string Payment_Vendor = "", string CAMPUS = "", string EXAM_TIME_CODE = "", string acad = "", string AcadPlan = "", string AcadPrgm = "", string SchoolName = "", string MotherMobile = "", string StudentMobile = "", string ACSTExamMode = "", string ACSTCenter = "", string WhatsAppPhone = "", string WhatsAppFlag = "", string MotherName = "", ViewModel.AdmissionRequestANTHE lms = null)
        {
            string CustomerType = "UN";
            string Type = "UN";

            // Argument mapping: CustomerType and Type ("UN") land in the City and State slots.
            // ProductID fills both ErpCourse and CourseId, CenterId fills both CentreID and
            // CenterCode, and CourseClass fills strClass. returnApplication and
            // returnAppilcationError keep their empty defaults.
            string UpdateResult = SaveStudentLMSAdmissionANTHE(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, USIDs, SDIDs, FirstName, LastName, Mobile.ToString(), Email, CustomerType, Type,
                CreateApplicationNo, examCode, CenterId, ExamDate, RollNo, ProductID, Term, DOB, CourseClass, ProductID, CenterId, voucherId, Transaction_Id, TransactionStatus, Payment_Vendor, SaleBranch, FatherEmail, Address, RequestType, PSID, FatherName, Stream, Gender, CAMPUS, EXAM_TIME_CODE, acad, AcadPlan, AcadPrgm, SchoolName, MotherMobile, StudentMobile, ACSTExamMode, ACSTCenter, WhatsAppPhone, WhatsAppFlag, MotherName: MotherName, lms: lms);

            return UpdateResult;
        }

        /// <summary>
        /// Creates a PSID, and optionally a PeopleSoft application, for an already known USID/SDID
        /// pair. The result always has the form USID@SDID@CourseId@PSID@application@rollno, whether
        /// or not work was done or an exception occurred. Callers split it on '@'.
        /// </summary>
        public string SaveStudentLMSAdmissionANTHE(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID,
        string USIDs, string SDIDs, string FirstName, string LastName, string Mobile, string Email, string City,
        string State, Boolean CreateApplicationNo, string examCode, string CentreID, string ExamDate, string RollNo, string ErpCourse = "", string TermId = "", string DOB = "", string strClass = "", string CourseId = "",
            string CenterCode = "", string Voucherid = "", string Transaction_Id = "", string TransactionStatus = "", string Payment_Vendor = "", string SaleBranch = "", string FatherEmail = "",
            List<IxriDor.ViewModel.StudentAddressBySdidANTHE> Address = null, string requestType = "", string PSID = "", string FatherName = "", string Stream = "", string Gender = "", string CAMPUS = "", string EXAM_TIME_CODE = "", string acad = "", string AcadPlan = "", string AcadPrgm = "",
            string SchoolName = "", string MotherMobile = "", string StudentMobile = "", string ACSTExamMode = "", string ACSTCenter = "", string WhatsAppPhone = "", string WhatsAppFlag = "", string returnApplication = "", string returnAppilcationError = "", string MotherName = "", IxriDor.ViewModel.AdmissionRequestANTHE lms = null)
        {
            IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR espObjectDR = new IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR();
            DataRepository.DorveFen.DorveFenDR DorveFenDR = new IxriDor.DataRepository.DorveFen.DorveFenDR();
            string errorlog = "Error occured First Name and Mobile No  Mandatory";
            string PSRollno = "";

            string CustomerType;
            CustomerType = "Website";
            try
            {
                // The PSID path runs only for a request type of "post" (any case) with both USIDs
                // and SDIDs non-empty. Otherwise the passed PSID is echoed back. A null
                // requestType throws here, and the catch returns the same six-part string with
                // empty application fields.
                if ((requestType.ToLower() == "post") && USIDs != "" && SDIDs != "")
                {
                    // Requires Address to hold at least one entry, since only Address[0] is read.
                    // Address1 and Address2 are concatenated with no separator. The salutation is
                    // fixed to "Mr.", and CentreID is passed both as the centre and as the campus.
                    PSID = CreatePSIDAutoANTHE(FirstName, LastName, Address[0].Address1 + Address[0].Address2, Mobile, "Mr.", FatherName, "", Email, SchoolName, Address[0].State, Address[0].City, Stream, CourseId, CentreID, "", "", "", "", "", "", USID: USIDs.ToString(), gender: Gender, dob: DOB, Campus: CentreID, Pincode: Address[0].Pincode, Classstudying: strClass, Term: TermId, SDID: SDIDs, ExamDate: ExamDate, RollNo: RollNo, examCode: examCode, CAMPUS: CAMPUS, EXAM_TIME_CODE: EXAM_TIME_CODE, acad: acad, MotherMobile: MotherMobile, StudentMobile: StudentMobile, WhatsAppPhone: WhatsAppPhone, WhatsAppFlag: WhatsAppFlag, MotherName: MotherName, lms: lms);
                    // CreatePSIDAutoANTHE returns either "" or customer@application. For example,
                    // "12345678901@A7" gives PSID "12345678901" and PSRollno "A7", so the
                    // application number ends up in the last field of the result.
                    if (PSID.Contains("@"))
                    {
                        string[] splitdata = PSID.Split('@');
                        PSID = splitdata[0];
                        PSRollno = splitdata[1];
                    }
                    else PSID = PSID;

                    // An empty PSID means generation failed, so no application is attempted and
                    // returnApplication stays empty.
                    if (!string.IsNullOrEmpty(PSID) && CreateApplicationNo == true)
                    {
                        var PS = new IxriDor.Util.PeopleSoft.CreateApplication();
                        PSID = PSID;
                        string AppErrorMsg = "";
                        string B_Unit = "";
                        string Unit = "";
                        string BatchNo;

                        BatchNo = "00000000";
                        // For "icon" (any case) the business unit codes are fixed. Otherwise they
                        // are the first four and first three characters of CAMPUS, so "ABCD1"
                        // gives B_Unit "ABCD" and Unit "ABC". A CAMPUS shorter than four
                        // characters, or a null acad, throws, and the catch returns the PSID with
                        // an empty application.
                        if (acad.ToLower() == "icon")
                        {
                            B_Unit = "ICON";
                            Unit = "ICO";
                        }
                        else
                        {
                            B_Unit = CAMPUS.Substring(0, 4).ToString();
                            Unit = CAMPUS.Substring(0, 3).ToString();
                        }
                        // AppErrorMsg is filled by reference. acad is passed in two argument
                        // slots, and the source is fixed to "Website".
                        var contact = PS.GenerateApplication(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, AcadPrgm, TermId, acad, B_Unit, BatchNo, Unit, PSID, CAMPUS, "EVTELIO1", AcadPlan, SDIDs, "Website", acad, USIDs, "", CentreID, ref AppErrorMsg, ACSTExamMode, ACSTCenter);
                        returnApplication = contact;
                        returnAppilcationError = AppErrorMsg;
                    }
                }

                return USIDs + '@' + SDIDs + "@" + CourseId + "@" + PSID + "@" + returnApplication + "@" + PSRollno;
            }
            catch (Exception ex)
            {
                // Returns the same six-part layout with whatever values were set before the
                // failure, so callers cannot tell from the shape alone that an exception happened.
                return USIDs + '@' + SDIDs + "@" + CourseId + "@" + PSID + "@" + returnApplication + "@" + PSRollno;
            }
        }

        /// <summary>
        /// Maps the admission fields onto a StudentViewModel, calls GeneratePSIDANTHE, and accepts
        /// the outcome only when the customer number returned has exactly 11 characters. It then
        /// returns customer@application, otherwise "". Conversions of Coursetypeid and dob happen
        /// outside the try, so their format errors propagate to the caller.
        /// </summary>
        public string CreatePSIDAutoANTHE(string FirstName, string LastName, string Address, string Mobile, string ParentSalutation, string FatherName, string LastGrade, string Email,
            string SchoolName, string State, string City, string Stream, string Coursetypeid, string Center, string Inquirytype, string InquiryDate, string inquiryStatus, string mKTPerson, string Remarks, string ALMSCreated, string USID, string gender, string dob, string Campus, string Pincode, string Classstudying, string Term, string SDID, string ExamDate, string RollNo, string examCode,
            string CAMPUS = "", string EXAM_TIME_CODE = "", string acad = "", string MotherMobile = "", string StudentMobile = "", string WhatsAppPhone = "", string WhatsAppFlag = "", string MotherName = "", IxriDor.ViewModel.AdmissionRequestANTHE lms = null)
        {
            string PSID = "";
            string RollNo1 = "";
            IxriDor.Util.PeopleSoft.CreatePSID PSIDGenerator = new IxriDor.Util.PeopleSoft.CreatePSID();
            string AppNumber = "";
            string customernumber = "";
            IxriDor.ViewModel.StudentViewModel PeopleSoftDetails = new IxriDor.ViewModel.StudentViewModel();
            IxriDor.ViewModel.StudentViewModel Student = new IxriDor.ViewModel.StudentViewModel { Firstname = FirstName, Lastname = LastName };
            string Address1;
            Address1 = Address;
            // An empty City falls back to the State value before defaults are applied.
            if (string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(State))
            {
                City = State;
            }
            string FatherName1 = string.IsNullOrWhiteSpace(FatherName) ? "" : FatherName;
            Student.PHONE = MotherMobile;
            Student.NATIONAL_ID = Mobile;
            // Blank salutation or father name parts become a single space. For example, "Mr." with
            // an empty father name gives "Mr." followed by two spaces.
            Student.AES_FATHER_NAME = (!string.IsNullOrWhiteSpace(ParentSalutation) ? ParentSalutation : " ") + " " + (!string.IsNullOrWhiteSpace(FatherName) ? FatherName : " ");
            Student.AES_MOTHER_NAME = MotherName;
            Student.Grade = LastGrade;
            Student.EmailID = Email;
            Student.SchoolName = SchoolName;
            string Session = "";
            // The "DL" and "delhi" defaults apply only to null. Empty strings pass through
            // unchanged.
            Student.PROP_STATE = State ?? "DL";
            Student.CITY = City ?? "delhi";
            Student.Stream = 0;
            Student.ACAD_GROUP = Convert.ToString(Stream);
            Student.CourseType = Coursetypeid;
            // Convert.ToInt32 turns a null Coursetypeid into 0 but throws FormatException for
            // non-numeric text.
            Student.CourseTypeID = Convert.ToInt32(Coursetypeid);
            // With no address, "State-City" is used instead, so Address1 is never empty after this
            // point.
            if (string.IsNullOrEmpty(Address1))
            {
                Address1 = State + "-" + City;
            }

            // Anything longer than 55 characters is cut to its first 54. A 60-character address
            // becomes 54 characters, while one of exactly 55 is kept.
            if (Address1.Length > 55)
                Address1 = Address1.Substring(0, 54);
            if (!string.IsNullOrEmpty(Address1))
            {
                Student.ADDRESS1 = Address1;
            }
            string ACAD_CAREER = acad;
            Student.ACAD_CAREER = ACAD_CAREER;
            Student.Center = Center;
            Student.InquiryType = Inquirytype;
            Student.InquiryDate = DateTime.Now;
            Student.InquiryStatus = inquiryStatus;
            Student.MKTPerson = mKTPerson;
            Student.Remarks = Remarks;
            Student.UserName = ALMSCreated;
            Student.CreatedBy = ALMSCreated;
            Student.USID = USID;
            Student.AES_LMS_ID = USID;
            Student.CenterId = Center;
            // Matching is exact and case-sensitive: null gives "M", "Male" gives "M", and every
            // other value, including "male" or "", gives "F".
            Student.PROP_SEX = gender != null ? gender == "Male" ? "M" : "F" : "M";
            // A null dob becomes DateTime.MinValue, while unparsable text throws FormatException
            // here, outside the try.
            Student.BirthDate = Convert.ToDateTime(dob);
            IxriDor.DataRepository.SalesForce.SalesForceDR SalesForceDR = new IxriDor.DataRepository.SalesForce.SalesForceDR();
            Student.CAMPUS = CAMPUS;
            // Normalises the many spellings of a class to a two-digit code with exact,
            // case-sensitive matches. For example, "XI Studying" and "Xth Passout" both give "11",
            // and "9" gives "09". Unmatched values leave AES_CLASS_CD unset, and a null
            // Classstudying throws.
            if (Classstudying.Equals("Xth Studying") || Classstudying.Equals("10") || Classstudying.Equals("Xth"))
                Student.AES_CLASS_CD = "10";
            else if (Classstudying.Equals("Xth Passout") || Classstudying.Equals("11") || Classstudying.Equals("XI") || Classstudying.Equals("XIth") || Classstudying.Equals("XI Studying"))
                Student.AES_CLASS_CD = "11";
            else if (Classstudying.Equals("XII") || Classstudying.Equals("12") || Classstudying.Equals("XIIth"))
                Student.AES_CLASS_CD = "12";
            else if (Classstudying.Equals("XIIth Passout") || Classstudying.Equals("13"))
                Student.AES_CLASS_CD = "13";
            else if (Classstudying.Equals("IXth") || Classstudying.Equals("9") || Classstudying.Equals("09") || Classstudying.Equals("IX"))
                Student.AES_CLASS_CD = "09";
            else if (Classstudying.Equals("VIIIth") || Classstudying.Equals("8") || Classstudying.Equals("08") || Classstudying.Equals("VIII"))
                Student.AES_CLASS_CD = "08";
            else if (Classstudying.Equals("VIIth") || Classstudying.Equals("7") || Classstudying.Equals("07") || Classstudying.Equals("VII"))
                Student.AES_CLASS_CD = "07";

            Student.Postal = Pincode;
            Student.Rollno = RollNo;
            Student.StudentMobile = StudentMobile;
            Student.AES_STUD_TYPE = "5";

            try
            {
                // CreatedBy is fixed to "AutoMation". SDID.ToString() throws on a null SDID inside
                // this try. If the call throws, the result below is decided by whatever
                // customernumber holds at that point.
                PSIDGenerator.GeneratePSIDANTHE(Student, out AppNumber, out customernumber, examDate: ExamDate, rollNO: RollNo, CreatedBy: "AutoMation", SDID: SDID.ToString(), strTerm: Term, 
                    strCoursetypeid: Coursetypeid,
                    EXAM_TIME_CODE: EXAM_TIME_CODE, WhatsAppPhone: WhatsAppPhone, WhatsAppFlag: WhatsAppFlag,
                    FatherName: FatherName1, lms: lms);
            }
            catch (Exception DEx)
            {
            }
            //To check valid
            if (customernumber.Length == 11)
            {
                // Only an 11-character customer number counts as a valid PSID. For example,
                // "12345678901" with application "A7" returns "12345678901@A7".
                return customernumber + '@' + AppNumber;
            }
            else
            {
                // An empty return tells SaveStudentLMSAdmissionANTHE that no PSID exists, so it
                // skips application creation.
                return "";
            }
        }

        /// <summary>
        /// Writes a flat key:value log of the payment, then stores it through
        /// SaveOnlinetransactionERPAnthe. Returns Status@ErrorCode: a store result of 2 gives
        /// "Success@", any other number n gives "Success@n", and an exception gives "Failed" plus
        /// the exception text followed by "@".
        /// </summary>
        private string SaveTransactionANTHE(string UserID, string FirstName, string LastName, string Email, string VoucherID,
            string TransactionAmount, string TransactionId, string CenterName, string CourseName, string PaymentSource, string USID,
            string InquiryStatus, string SDID, string CenterCode, string Class, string CourseID, string Term, string Installmentdetail,
            string ItemType, string CashierOfficer, string Transactiondate, string PSID, string ExamDate)
        {
            string Status = "Success";
            string ErrorCode = "";
            try
            {
                try
                {
                    string transactionid = "UserID:" + UserID + ",FirstName:" + FirstName + ",LastName:" + LastName + ",Email:" + Email + ",VoucherID:" + VoucherID + ",TransactionAmount:" + TransactionAmount + ",TransactionId" + TransactionId + ",CenterCode:" + CenterCode + ",PaymentSource" + PaymentSource + ",USID:"
                           + USID + ",SDID:" + SDID + ",InquiryStatus:" + InquiryStatus + ",Class:" + Class + ",CourseID:" + CourseID + ",Term:" + Term + ",Installmentdetail:" + Installmentdetail + ",ItemType:" + ItemType + ",CashierOfficer:" + CashierOfficer;
                    // Logging goes through the class's _dR repository. Its own try means a logging
                    // failure does not stop the transaction from being saved.
                    _dR.Insert_ANTHE_Log(transactionid, "", "", "", USID, "", "SaveTransactionANTHE");

                }
                catch (Exception ex) { }
                IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR SaveOnlinetransaction = new DataRepository.LorrinexDigital.LorrinexDigitalDR();
                int LeadID = SaveOnlinetransaction.SaveOnlinetransactionERPAnthe(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount,
                    TransactionId, CenterCode, CourseName, PaymentSource, USID, SDID, InquiryStatus, Class, CourseID, Term, Installmentdetail, ItemType,
                    CashierOfficer, PSID, ExamDate);
                if (LeadID == 2)
                {
                    ErrorCode = "";
                }
                else
                    ErrorCode = LeadID.ToString();
            }
            catch (Exception ex)
            {
                IxriDor.Util.ExLog.SaveExLog("SaveTransctionAnthe_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, VoucherID);
                // The full exception text is appended to "Failed", while ErrorCode stays empty.
                Status = "Failed" + ex.ToString();
            }
            return Status + '@' + ErrorCode;
        }

        /// <summary>
        /// Builds exactly two address records, Billing first and Shipping second, both copied from
        /// Address[0]. City, state and country are translated to Salesforce values through
        /// DorveFenDR. Address must be non-null with at least one entry.
        /// </summary>
        private List<ViewModel.StudentAddressBySdidANTHE> CreateAddressObject(List<IxriDor.ViewModel.StudentAddressBySdidANTHE> Address)
        {
            IxriDor.ViewModel.StudentAddressBySdidANTHE EDUCampaginBillingAddr = new ViewModel.StudentAddressBySdidANTHE();
            List<IxriDor.ViewModel.StudentAddressBySdidANTHE> Address1 = new List<ViewModel.StudentAddressBySdidANTHE>();
            IxriDor.DataRepository.DorveFen.DorveFenDR DorveFenDR = new IxriDor.DataRepository.DorveFen.DorveFenDR();
            for (int i = 0; i < 2; i++)
            {
                // A fresh object per iteration keeps the Billing and Shipping entries independent,
                // so changing one does not alter the other.
                EDUCampaginBillingAddr = new ViewModel.StudentAddressBySdidANTHE();
                if (i == 0)
                {
                    EDUCampaginBillingAddr.Address_Type = "Billing";
                }
                else
                {
                    EDUCampaginBillingAddr.Address_Type = "Shipping";
                }
                EDUCampaginBillingAddr.Address1 = Address[0].Address1;
                EDUCampaginBillingAddr.Address2 = Address[0].Address2;
                EDUCampaginBillingAddr.City = DorveFenDR.GetCitySFDC(Address[0].City, Address[0].State);
                EDUCampaginBillingAddr.State = DorveFenDR.getSDFCState(Address[0].State);
                // Country is always looked up as "IND" regardless of the input. A null lookup
                // result throws when SaleForceId is read.
                EDUCampaginBillingAddr.Country = DorveFenDR.getSDFCCountry("IND").SaleForceId;
                EDUCampaginBillingAddr.Pincode = Address[0].Pincode;
                Address1.Add(EDUCampaginBillingAddr);
            }
            return Address1;
        }

        /// <summary>
        /// Turns "&lt;date&gt; &lt;time&gt;" into "&lt;date&gt;T&lt;time&gt;+05:30", an ISO-style
        /// timestamp with a fixed offset. Input without a space throws IndexOutOfRangeException,
        /// and anything after a second space is dropped.
        /// </summary>
        public string ConvertTimetoTimeZone(string TimeData)
        {
            string ConvertedTime = "";
            string[] I = TimeData.Split(' ');
            ConvertedTime = I[0] + "T" + I[1] + "+05:30";
            return ConvertedTime;
        }

        /// <summary>
        /// Posts the student's identifying details to the GetUSIDSDIDFromSF Apex REST endpoint
        /// using a stored Salesforce token. It logs in again when the token is missing or the call
        /// answers "Unauthorised". It parses the reply and returns USID@SDID@PSID, repeating the
        /// whole lookup while no SDID comes back and the shared counter allows it.
        /// </summary>
        public string GetUSIDSDIDFromSF(string FName, string LName, string Mobile, string DOB, string FatherName, string Term, string BUnit, string CourseId, string PSID)
        {
            string USIDSDID = "";
            string url = "";
            string method = "";
            string contentType = "";
            string auth = "";
            string PostData = string.Empty;
            bool status = true;
            var th = new IxriDor.DataRepository.SalesForce.SalesForceDR();
            string access_token = string.Empty;
            string instance_url = string.Empty;
            string AccessKey = string.Empty;
            // The incoming PSID is discarded, so the request always carries an empty PSID,
            // including in repeated calls.
            PSID = string.Empty;
            IxriDor.ViewModel.stdDetails data = new ViewModel.stdDetails();
            List<ViewModel.stdDetails> lstdata = new List<ViewModel.stdDetails>();
            try
            {
                data.FName = FName;
                data.LName = LName;
                data.Mobile = Mobile;
                data.DOB = DOB;
                data.FatherName = FatherName;
                data.Term = Term;
                data.BUnit = BUnit;
                data.CourseId = CourseId;
                data.PSID = PSID;
            }
            catch
            {

            }
            lstdata.Add(data);
            JavaScriptSerializer js = new JavaScriptSerializer();
            string serializedData = js.Serialize(lstdata).ToString();
            // Serialising a one-element list and stripping the brackets yields a single JSON
            // object. This removes every '[' and ']' in the text, including any inside field
            // values.
            PostData = serializedData.Replace("[", "").Replace("]", "").ToString();
            IxriDor.Util.SalesForce.SalesForceAuthentication LoginObj = new IxriDor.Util.SalesForce.SalesForceAuthentication();
            IxriDor.ViewModel.LoginResponseObject LoginRes = new ViewModel.LoginResponseObject();
            // A missing "username" app setting makes ToString throw here, outside any try, so the
            // exception reaches the caller.
            string username = System.Configuration.ConfigurationManager.AppSettings["username"].ToString();
            LoginRes = th.GetAuthorisedData(username);
            // A null or empty stored token triggers one login, after which the token is read back
            // from the data repository.
            if (LoginRes.access_token == "" || LoginRes.access_token == null)
            {
                LoginObj.login();
                LoginRes = th.GetAuthorisedData(username);
            }
            url = LoginRes.instance_url + @"/services/apexrest/GetUSIDSDIDFromSF/";
            method = "POST";
            contentType = "application/json";
            auth = "Bearer " + LoginRes.access_token;
            // If the token is still empty after the first login, the else branch logs in once
            // more. If that also yields no token, USIDSDID stays "" and the parse below fails, so
            // "" is returned.
            if (LoginRes.access_token != "")
            {
                USIDSDID = LoginObj.CallMethod(url, method, contentType, auth, PostData, SalesForceConfig.ResponseMapping.Get.GetStudentDetails);
                // Only the exact text "Unauthorised" causes a refresh, and the call is retried
                // just once.
                if (USIDSDID == "Unauthorised")
                {
                    LoginObj.login();
                    LoginRes = th.GetAuthorisedData(username);
                    auth = "Bearer " + LoginRes.access_token;
                    USIDSDID = LoginObj.CallMethod(url, method, contentType, auth, PostData, SalesForceConfig.ResponseMapping.Get.GetStudentDetails);
                }
            }
            else
            {
                LoginObj.login();
                LoginRes = th.GetAuthorisedData(username);
                auth = "Bearer " + LoginRes.access_token;
                if (LoginRes.access_token != "")
                {
                    USIDSDID = LoginObj.CallMethod(url, method, contentType, auth, PostData, SalesForceConfig.ResponseMapping.Get.GetStudentDetails);
                }
            }

            try
            {
                string USID = "";
                string SDID = "";
                string PSIDData = "";
                IxriDor.ViewModel.GetstdDetailsResponse Response = new ViewModel.GetstdDetailsResponse();
                // An empty reply deserialises to null, so reading Response.USID throws and the
                // catch returns the raw reply instead.
                Response = JsonConvert.DeserializeObject<ViewModel.GetstdDetailsResponse>(USIDSDID);
                // The literal text "null" is treated as absent. When USID is empty, all three
                // values stay empty even if SDID or PSID were sent back.
                if (!string.IsNullOrEmpty(Response.USID))
                {
                    if (Response.USID != "null")
                        USID = Response.USID;
                    if (Response.SDID != "null")
                        SDID = Response.SDID;
                    if (Response.PSID != "null")
                        PSIDData = Response.PSID;
                }
                //recurrsion added
                Util.ExLog.InsertAPILog("GetUSIDSDIDFromSF", "SF", PostData, USIDSDID);
                // When no SDID comes back, the lookup runs again while the counter is 2 or less.
                // Nothing shown here resets the counter. When the lookup runs again, the value
                // returned is the one from that repeated lookup.
                if (Response.SDID == "null" || string.IsNullOrEmpty(Response.SDID))
                {
                    // Starting from 0, the checks at 0, 1 and 2 allow at most three repeated
                    // lookups before the empty SDID is accepted.
                    if (recurGetSDIDUSID <= 2)
                    {
                        recurGetSDIDUSID++;
                        return GetUSIDSDIDFromSF(FName, LName, Mobile, DOB, FatherName, Term, BUnit, CourseId, PSID);
                    }
                }
                // Reached once an SDID is present or the repeat limit is used up. In the latter
                // case the SDID part is empty, as in "U1@@".
                return USID + '@' + SDID + '@' + PSIDData;
            }
            catch (Exception ex)
            {
                Util.ExLog.InsertAPILog("GetUSIDSDIDFromSF", "SF", PostData, USIDSDID);
                // On a parse failure the raw Salesforce reply is returned, not the three-part '@'
                // format, so callers splitting on '@' receive a different shape.
                return USIDSDID;
            }
        }


        /// <summary>
        /// Endpoint that reads a JSON body of at most 1,000,000 bytes and validates the AccessToken
        /// it carries. It passes the request to PeopleSoft UpdateExam and answers with the PSID,
        /// RollNo and a Success or Failed status. An oversized body returns an empty string, and
        /// every other path writes an API log entry.
        /// </summary>
        public string UpdateExamDetails(System.IO.Stream data)
        {
            bool status = true;
            string AccessKey = "";
            string PostData = "";
            string jsonData = "";
            string RequestData = string.Empty;
            IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR objdigital = new IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR();
            const int MAXREQUESTSIZING = 1000000;
            byte[] inBytes = new IxriDor.App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
            if (inBytes.Length > MAXREQUESTSIZING)
            {
                status = false;
                return string.Empty;
            }
            else
            {
                string jsonString = Encoding.UTF8.GetString(inBytes);
                RequestData = jsonString;
                JavaScriptSerializer js = new JavaScriptSerializer();
                ViewModel.ExamUpdaterequest response = new ViewModel.ExamUpdaterequest();
                ViewModel.ExamUpdateResponse data1 = new ViewModel.ExamUpdateResponse();
                ViewModel.LorrinexDigitalModel.LeadResponse handshaking_rp = new ViewModel.LorrinexDigitalModel.LeadResponse();
                IxriDor.DataRepository.SalesForce.SalesForceDR th = new DataRepository.SalesForce.SalesForceDR();

                try
                {
                    // Malformed JSON returns the status response for code 4 with a fixed message.
                    // An empty body deserialises to null without throwing, and reading AccessToken
                    // from it throws outside the try below.
                    response = JsonConvert.DeserializeObject<ViewModel.ExamUpdaterequest>(jsonString);
                }
                catch (Exception ex)
                {
                    //Code 4 Invalid data or datatype in JSON
                    string ss = Util.HttpCodeResponse.GetStatusbyComStatus(4);
                    IxriDor.AutehnticationViewModel.Response Responseerror = new AutehnticationViewModel.Response();
                    // Only ResponseCode is taken from the code-4 status JSON, and the message is
                    // replaced with local text.
                    Responseerror = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(ss);
                    handshaking_rp.StatusCode = Responseerror.ResponseCode.ToString();
                    handshaking_rp.Message = "Invalid data or datatype in JSON";
                    IxriDor.Util.ExLog.InsertAPILog("ExamUpdateDeatils", "SF", jsonString, JsonConvert.SerializeObject(handshaking_rp));
                    return JsonConvert.SerializeObject(handshaking_rp);
                }

                AccessKey = response.AccessToken;
                try
                {
                    if (th.getStatusOfAccessTokenOrAccessIp(AccessKey, "") == true)
                    {

                        data1 = new IxriDor.ViewModel.ExamUpdateResponse();
                        IxriDor.Util.PeopleSoft.UpdateExam obj = new Util.PeopleSoft.UpdateExam();
                        string msg = obj.UpdateExamDetails(response);
                        // Exact, case-sensitive comparison: any other text from UpdateExam,
                        // including error details, becomes "Failed", and that text is not
                        // returned.
                        if (msg == "Success")
                        {
                            data1.PSID = response.PSID;
                            data1.RollNo = response.RollNo;
                            data1.Status = "Success";
                        }
                        else
                        {
                            data1.PSID = response.PSID;
                            data1.RollNo = response.RollNo;
                            data1.Status = "Failed";
                        }

                        IxriDor.Util.ExLog.InsertAPILog("ExamUpdateDeatils", "SF", RequestData, JsonConvert.SerializeObject(data1));
                        return JsonConvert.SerializeObject(data1);
                    }
                    else
                    {
                        // An access token that fails validation returns the status JSON for code
                        // -1.
                        string ss = Util.HttpCodeResponse.GetStatusbyComStatus(-1);
                        IxriDor.Util.ExLog.InsertAPILog("ExamUpdateDeatils", "SF", jsonString, ss);
                        return ss;
                    }

                }
                catch (Exception ex)
                {
                    IxriDor.Util.ExLog.InsertAPILog("ExamUpdateDeatils", "SF", jsonString, ex.Message.ToString());
                    // Exceptions from token validation or the PeopleSoft update are answered with
                    // the code-2 status carrying the exception message.
                    return Util.HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
                }
            }
        }


        /// <summary>
        /// Endpoint that returns concession category data for the PSID, business unit, career,
        /// group, term and category in the request once the AccessToken is valid. Deserialisation
        /// happens outside any try, so malformed JSON throws to the caller, and a null result fails
        /// when AccessToken is read.
        /// </summary>
        public string ConcessionCategory(System.IO.Stream data)
        {
            bool status = true;
            var th = new IxriDor.DataRepository.SalesForce.SalesForceDR();
            string returnresult = string.Empty;
            string AccessKey = string.Empty;
            string RequestData = string.Empty;
            const int MAXREQUESTSIZING = 1000000;
            byte[] inBytes = new IxriDor.App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
            if (inBytes.Length > MAXREQUESTSIZING)
            {
                status = false;
                return string.Empty;
            }
            else
            {
                string jsonString = Encoding.UTF8.GetString(inBytes);
                JavaScriptSerializer js = new JavaScriptSerializer();
                IxriDor.ViewModel.ConcessionCategoryModel rresponse = JsonConvert.DeserializeObject<IxriDor.ViewModel.ConcessionCategoryModel>(jsonString);
                // The request is logged with an empty response before validation, and logged again
                // with the answer once the query has run.
                IxriDor.Util.ExLog.InsertAPILog("ConcessionCategory", "SF", jsonString, "");
                AccessKey = rresponse.AccessToken;
                try
                {
                    if (th.getStatusOfAccessTokenOrAccessIp(AccessKey, "") == true)
                    {
                        string OutputToFTP = "0";
                        try
                        {
                            // If the query throws, the error is logged and OutputToFTP keeps "0",
                            // so the caller receives a quoted "0" and not an error response.
                            OutputToFTP = JsonConvert.SerializeObject(th.ConcessionCategory(rresponse.PSID, rresponse.BU, rresponse.AcadCareer, rresponse.AcadGroup, rresponse.Term, rresponse.Category, rresponse.Category_cd));
                        }
                        catch (Exception DEx)
                        {
                            IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, DEx, string.Empty);
                        }
                        JavaScriptSerializer js1 = new JavaScriptSerializer();
                        // The JSON text is serialised again as a JSON string, then every backslash
                        // is removed. For example, {"a":"b"} becomes "{\"a\":\"b\"}" and then
                        // "{"a":"b"}", keeping the outer quotes. Backslashes inside the data
                        // values are removed too.
                        string str = js1.Serialize(OutputToFTP).ToString();
                        IxriDor.Util.ExLog.InsertAPILog("ConcessionCategory", "SF", jsonString, str);

                        return str.Replace(@"\", "");
                    }
                    else
                    {
                        returnresult = Util.HttpCodeResponse.GetStatusbyComStatus(-1);
                        return returnresult;
                    }
                }
                catch (Exception ex)
                {
                    // Failures in token validation or in serialising the result are returned
                    // through HttpCodeResponse.Failed with the exception message.
                    return Util.HttpCodeResponse.Failed(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as ConcessionCategory, but it queries ConcessionCategoryERP and logs under
        /// "ConcessionCategoryFromERPNew". The same quoting and backslash-stripping rules shape its
        /// output.
        /// </summary>
        public string ConcessionCategoryNew(System.IO.Stream data)
        {
            bool status = true;
            var th = new IxriDor.DataRepository.SalesForce.SalesForceDR();
            string returnresult = string.Empty;
            string AccessKey = string.Empty;
            string RequestData = string.Empty;
            const int MAXREQUESTSIZING = 1000000;
            byte[] inBytes = new IxriDor.App_Code.ApiUtil.ApiComUtil().get1MbBytes(data);
            if (inBytes.Length > MAXREQUESTSIZING)
            {
                status = false;
                return string.Empty;
            }
            else
            {
                string jsonString = Encoding.UTF8.GetString(inBytes);
                JavaScriptSerializer js = new JavaScriptSerializer();
                IxriDor.ViewModel.ConcessionCategoryModel rresponse = JsonConvert.DeserializeObject<IxriDor.ViewModel.ConcessionCategoryModel>(jsonString);
                IxriDor.Util.ExLog.InsertAPILog("ConcessionCategoryFromERPNew", "SF", jsonString, "");
                AccessKey = rresponse.AccessToken;
                try
                {
                    if (th.getStatusOfAccessTokenOrAccessIp(AccessKey, "") == true)
                    {
                        string OutputToFTP = "0";
                        try
                        {
                            // A failing ERP query leaves OutputToFTP at "0", so the response is a
                            // quoted "0".
                            OutputToFTP = JsonConvert.SerializeObject(th.ConcessionCategoryERP(rresponse.PSID, rresponse.BU, rresponse.AcadCareer, rresponse.AcadGroup, rresponse.Term, rresponse.Category, rresponse.Category_cd));
                        }
                        catch (Exception DEx)
                        {
                            IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, DEx, string.Empty);
                        }
                        JavaScriptSerializer js1 = new JavaScriptSerializer();
                        string str = js1.Serialize(OutputToFTP).ToString();
                        IxriDor.Util.ExLog.InsertAPILog("ConcessionCategoryFromERPNew", "SF", jsonString, str);

                        return str.Replace(@"\", "");
                    }
                    else
                    {
                        returnresult = Util.HttpCodeResponse.GetStatusbyComStatus(-1);
                        return returnresult;
                    }
                }
                catch (Exception ex)
                {
                    return Util.HttpCodeResponse.Failed(ex.Message);
                }
            }
        }

        #endregion
    }
}
