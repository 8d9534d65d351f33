/*
 * Records one student's admission for a list of products in the LMS, the ERP and SalesForce, then
 * raises the fee receipt and links the resulting opportunities to PeopleSoft.
 * SaveAdmissionInLMSandSFACST loops over the products. For each one it resolves the ERP course and
 * stream mappings, saves the LMS admission and parses back the USID, SDID and PSID, and on a
 * successful post builds an ERP application with charge and payment rows. The SalesForce product
 * rows go into sfobjproduct and the applications into _lstapplication, and both are sent only
 * after the loop. USID, PSID, Transaction_Id, ptrm and ChargeGenerate carry over from one product
 * to the next, so product order changes the outcome. Any exception that reaches the outer catch is
 * written to bulk records and is not rethrown.
 */
using IxriDor.BussinessObject.LorrinexDigital;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.SalesForce;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using StudentAddressBySdid = IxriDor.ViewModel.LorrinexDigitalModel.StudentAddressBySdid;
using IxriDor.ViewModel.PririroViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Resources;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {

        /// <summary>
        /// Runs the whole admission for one student. Request-level values come in as parameters and
        /// product-level values come from ProductDetails. ReturnPSID receives the PSID as it stands
        /// once the SalesForce request has been sent; if an exception happens before that point,
        /// ReturnPSID keeps its incoming value. Failures are recorded in the outer catch, so
        /// callers get no exception back and must check ReturnPSID instead.
        /// </summary>
        private void SaveAdmissionInLMSandSFACST(string USID, string FirstName, string LastName, string Mobile, string Email,
            string DOB, string Gender, string FatherName, string MotherName, string FatherNumber, string SchoolName,
            string examCode, string FatherOccupation, string Payment_Mode, string Payment_Url, string Instalment_Tenure,
            string Transaction_Id, string Payment_Date, string Payment_Type, string Transaction_Amount, string Payment_Vendor,
            string VoucherId, string Paymnent_Link_Id, string RequestCallBackUrl, string Website_Order_Id,
            List<AdmissionProducdetails> ProductDetails, List<StudentAddressBySdid> Address, string FatherEmail, string RequestType,
            string PSID, string ClassStudyingIn, string TransactionStatus, string RegisteredEmail, string RegisteredMobile, string RegisteredPwd, string ExamDate,string RollNo,
            ref string ReturnPSID)
        {
            DorveFenDR dr = new DorveFenDR();

            // This list is replaced by ProductDetails itself on the assignment below, so writes
            // such as ERPCourseId and the exam-fee concession flag change the caller's objects.
            List<AdmissionProducdetails> objproduct = new List<AdmissionProducdetails>();
            SFAdmissionRequest objsfrequest = new SFAdmissionRequest();
            List<SFAdmissionProducdetails> sfobjproduct = new List<SFAdmissionProducdetails>();
            List<SFStudentAddressBySdid> sfobjadd = new List<SFStudentAddressBySdid>();
            SFStudentAddressBySdid sfobj = new SFStudentAddressBySdid();
            List<Discount> disobj = new List<Discount>();
            Discount objdis = new Discount();
            List<Installment> instlist = new List<Installment>();
            Installment InstObj = new Installment();
            List<AdmissionResponse> _lstAdmissionResponse = new List<AdmissionResponse>();
            AdmissionResponse _objAdmissionResponse = new AdmissionResponse();
            List<ApplicationModel> _lstapplication = new List<ApplicationModel>();
            ApplicationModel objapplication = new ApplicationModel();
            List<ChargeAutoModel> _lstcharge = new List<ChargeAutoModel>();
            ChargeAutoModel objcharge = new ChargeAutoModel();
            List<PaymentAutoModel> _lstpayment = new List<PaymentAutoModel>();
            PaymentAutoModel objpayment = new PaymentAutoModel();
            LorrinexDigitalDR _aakashdigitaldatarepository = new LorrinexDigitalDR();
            objproduct = ProductDetails;
            string ClassCourse = "";
            string batchStartTime = "";
            string batchEndTime = "";
            // Starts as 'T' and becomes 'F' once any product has installment rows. Nothing resets
            // it inside the loop, so an 'F' set by an earlier product still holds for later
            // products and is passed to FeeReceipt at the end.
            char ChargeGenerate = 'T';
            string stream = "";
            string ptrm = "";
            string ClassCourseCategory = "";
            string productName = "";
            if (objproduct.Count > 0)
            stream = objproduct[0].Stream;
            string BranchCode = "";
            // Collects one tag per product whose center ID contains "007" or "006". The tags are
            // de-duplicated and joined into the mail key after the loop.
            List<string> mailId = new List<string>();
            string discountAmt = "";
            try
            {
                for (int i = 0; i < objproduct.Count; i++)
                {
                    // Only non-"Itutor" products set the batch times. An "Itutor" product keeps
                    // the times left by the product before it, or empty strings if it comes first.
                    if (objproduct[i].ApplicationType != "Itutor")
                    {
                        batchStartTime = objproduct[i].ProductBatchStartTime;
                        batchEndTime = objproduct[i].ProductBatchEndTime;
                    }
                    String ProductId = objproduct[i].ProductId;
                    String SubscriptionType = objproduct[i].SubscriptionType;
                    String SubscriptionId = objproduct[i].SubscriptionId;
                    string sterm = objproduct[i].Term;
                    string classcourse = objproduct[i].ClassCourse;
                    // Overwrites the parameter on every pass, so the SalesForce request built
                    // after the loop carries the last product's class.
                    ClassStudyingIn = classcourse;


                    string CenterId = objproduct[i].CenterId;
                    // A missing app setting makes ToString throw a NullReferenceException, which
                    // the outer catch records, ending the whole admission.
                    String LmsSource = WebConfigurationManager.AppSettings["LMS_Source_LorrinexLive"].ToString();

                    // Contains checks for a substring, not equality, so any center ID with "007"
                    // anywhere in it picks the alternate LMS source. A "007" match is tested first
                    // and wins over "006".
                    if (CenterId.Contains("007"))
                    {
                        LmsSource = WebConfigurationManager.AppSettings["LMS_Source_ItutWeb"].ToString();
                        mailId.Add("ITUT");
                    }
                    else if (CenterId.Contains("006"))
                    {
                        mailId.Add("ICON");

                    }

                    String LOB_SF = objproduct[i].ProductId;
                    string ErpProductId = ProductId;
                    string Career = "";
                    string stream_id = "";
                    string ConcessionCategory = "";
                    string ConcessionSubcategory = "";
                    string ConcessionSubSubCategory = "";
                    string Campus = CenterId;
                    string ERPClassCourse = "";
                    string ERPSource = "";
                    string Center_Id = objproduct[i].CenterId;
                    string ERPFlavour = "UN";
                    string ERPUpgrade = "UN";
                    string ApplicationNo = "";


                    // The lookup must return at least three entries, in the order stream, course
                    // and scholarship type. With fewer entries or null, all three stay empty and
                    // GetStreamMapping is called with blanks.
                    List<string> listCourseType = _kltdr.GetErpCourseType(ErpProductId, sterm, classcourse, Center_Id);
                    string streamId = "";                    
                    string courseID = "";
                    string scholarship_type = "";
                    if (listCourseType != null && listCourseType.Count > 2)
                    {
                        streamId = listCourseType[0];
                        courseID = listCourseType[1];
                        scholarship_type = listCourseType[2];
                    }
                    // ptrm stays in scope after the loop, so the PeopleSoft calls at the end use
                    // the last product's term for every opportunity.
                    ptrm = sterm;
                    string StrmCsrsMasterID = _kltdr.GetStreamMapping(streamId, sterm, scholarship_type, courseID);

                    Career = StrmCsrsMasterID;

                    // Writes the resolved mapping ID, together with the four inputs joined without
                    // separators, to the ACST log so a mapping can be traced.
                    ExLog.InsertACSTLog("StrmCsrsMasterId", ("IxriDor-ACST-" + Career), "GeneratePSIDACST", (streamId + sterm + scholarship_type + courseID), "");

                    objproduct[i].ERPCourseId = ErpProductId;
                    // Saves the admission in the LMS. On success the returned string holds
                    // '@'-separated parts that are parsed below; a string without '@' leaves SD_ID
                    // empty for this product.
                    string psid = CallSaveStudentLMSAdmissionACST(USID, objproduct[i].SDID, FirstName, LastName, Mobile, Email, ClassStudyingIn,
                                                      examCode, objproduct[i].Stream, Center_Id, objproduct[i].ApplicationType, ErpProductId, ExamDate, RollNo, objproduct[i].SubscriptionId,
                                                      objproduct[i].SubscriptionType, objproduct[i].ProductBatchStartTime,
                                                      objproduct[i].ProductBatchDate, objproduct[i].UtmSource, objproduct[i].UtmId,
                                                      objproduct[i].UtmMedium, objproduct[i].UtmCampaign,
                                                      objproduct[i].GCLID, objproduct[i].UtmOther1, objproduct[i].UtmOther2,
                                                      objproduct[i].UtmOther3, objproduct[i].CampaignId,
                                                      ptrm, RequestCallBackUrl, classcourse, Campus, objproduct[i].ProductBatchDate, batchStartTime,
                                                      batchEndTime, FatherEmail, Address, RequestType, PSID, ApplicationNo, Career, LmsSource, FatherName,
                                                      DOB, Gender, objproduct[i].ProductVoucherId, Transaction_Id, TransactionStatus, Payment_Vendor);

                    string SD_ID = "";
                    string LOB = objproduct[i].ProductId;
                    // Example: "U1@S1@X@P1" splits into four parts, giving USID "U1", SDID "S1"
                    // and PSID "P1". The third part is not read. With only two parts the PSID is
                    // empty and the incoming PSID is kept.
                    if (psid.Contains("@"))
                    {
                        string[] partpsid = psid.Split('@');
                        if (partpsid.Count() > 1)
                        {
                            SD_ID = partpsid[1].ToString();
                            LOB = objproduct[i].ProductId;
                            _objAdmissionResponse = new AdmissionResponse();
                            _objAdmissionResponse.ProductNID = objproduct[i].ProductId;
                            _objAdmissionResponse.USID = partpsid[0].ToString();
                            // Replaces the caller's USID, so later products, the transaction and
                            // ERP updates, and the SalesForce request all use the USID the LMS
                            // returned.
                            USID = partpsid[0].ToString();
                            _objAdmissionResponse.SDID = partpsid[1].ToString();
                            _objAdmissionResponse.PSID = partpsid.Count() > 3 ? partpsid[3].ToString() : "";
                            if (partpsid.Count() > 3 && partpsid[3].ToString() != "")
                            {
                                // The PSID is updated only when the LMS returns a non-empty fourth
                                // part. The first such PSID then drives the ERP and LMS status
                                // updates for this and every later product.
                                PSID = partpsid[3].ToString();
                            }
                            _lstAdmissionResponse.Add(_objAdmissionResponse);
                        }
                    }
                    if (i == objproduct.Count - 1)
                    {
                        string _admissionResponseJson = JsonConvert.SerializeObject(_lstAdmissionResponse);
                    }
                    stream_id = dr.GetStream(Career);
                    string scoreGrade = "";
                    string stream_id3 = "";
                    // Folds the numeric and spelled-out stream values into three codes. Anything
                    // unmatched, including a different letter case such as "MEDICAL", falls to the
                    // default.
                    switch (objproduct[i].Stream)
                    {

                        case "1":
                        case "Medical":
                        case "medical":
                            stream_id3 = "SOM";
                            break;
                        case "2":
                        case "Engineering":
                        case "engineering":
                            stream_id3 = "SOE";
                            break;

                        default:
                            stream_id3 = "SOF";
                            break;

                    }
                    // Normalises the many spellings of the class into a grade label and a category
                    // number. A "pass" of one class maps to the next class up, for example "X
                    // Pass" maps to XI and category "11". An unmatched value leaves
                    // ClassCourseCategory at the previous product's value, because it is declared
                    // outside the loop.
                    switch (classcourse)
                    {
                        case "XIIth Pass":
                        case "XII Pass":
                        case "X11 Pass":
                        case "12th Pass":
                        case "13":
                            scoreGrade = "XIIth Passout";
                            ClassCourseCategory = "13";
                            break;
                        case "XIIth":
                        case "X11th":
                        case "XII Studying":
                        case "XIIth Studying":
                        case "XI Pass":
                        case "12th":
                        case "12":
                            scoreGrade = "XII";
                            ClassCourseCategory = "12";
                            break;
                        case "XIth":
                        case "X1th":
                        case "XI Studying":
                        case "X Pass":
                        case "11th":
                        case "11":
                            scoreGrade = "XI";
                            ClassCourseCategory = "11";
                            break;
                        case "Xth Studying":
                        case "Xth":
                        case "X":
                        case "10th":
                        case "10":
                            scoreGrade = "X";
                            ClassCourseCategory = "10";
                            break;
                        case "IXth":
                        case "1Xth":
                        case "IXth Studying":
                        case "9th":
                        case "9":
                            scoreGrade = "IX";
                            ClassCourseCategory = "9";
                            break;
                        case "VIIIth":
                        case "V111th":
                        case "VIIIth Studying":
                        case "8th":
                        case "8":
                            scoreGrade = "VIII";
                            ClassCourseCategory = "8";
                            break;
                        case "VIIth":
                        case "V11th":
                        case "VIIth Studying":
                        case "7th":
                        case "7":
                            {
                                scoreGrade = "VII";
                                ClassCourseCategory = "7";
                                break;
                            }

                    }

                    string BranchCd = "007D";
                    // For "006" centers, streamId is replaced only after the stream mapping lookup
                    // above. The replacement therefore changes the application Career and the
                    // SalesForce Career but not StrmCsrsMasterID.
                    if (objproduct[i].CenterId.Contains("006"))
                    {
                        streamId = "ICON";
                        BranchCd = "ICON";
                    }
                    disobj = objproduct[i].DiscountDetails;
                    instlist = objproduct[i].InstallmentDetails;
                    if (instlist != null)
                    {
                        ChargeGenerate = 'F';
                    }
                    List<ChargeAutoModel> lstcharge = new List<ChargeAutoModel>();
                    // The ERP application is built only when both values match "post" and
                    // "success" ignoring case. A null RequestType or TransactionStatus throws here
                    // and is recorded by the outer catch.
                    if ((RequestType.ToLower() == "post") && (TransactionStatus.ToLower() == "success"))
                    {
                        string paymentsource = "";
                        // The stored transaction is looked up only when no transaction ID was
                        // supplied. The ID found is kept for all later products, so their lookup
                        // is skipped and their payment source stays empty.
                        if (string.IsNullOrEmpty(Transaction_Id))
                        {
                            DataTable tblTrandetails = _kltdr.GetTransactionId(USID, objproduct[i].ProductVoucherId);
                            if (tblTrandetails != null && tblTrandetails.Rows.Count >= 1)
                            {
                                Transaction_Id = tblTrandetails.Rows[0]["TransactionId"].ToString();
                                paymentsource = tblTrandetails.Rows[0]["ERPSource"].ToString();
                            }
                            // Falls back to "PU" when the stored row has no source or no row is
                            // found.
                            if (string.IsNullOrEmpty(paymentsource))
                            {
                                paymentsource = "PU";
                            }
                        }

                        SalesForceDR _dr = new SalesForceDR();                        
                        objapplication = new ApplicationModel();
                        objapplication.SDID = SD_ID;
                        objapplication.Institution = "EVTELIO1";
                        objapplication.Career = streamId;
                        objapplication.Term = ptrm;
                        objapplication.Campus = _dr.GetERPCampus(Center_Id);
                        objapplication.Course_Id = LOB;
                        objapplication.Concession_on_tuition_fees = objproduct[i].Concession_on_tuition_fees;
                        objapplication.Concession_on_technology = objproduct[i].Concession_on_technology;
                        objapplication.Concession_on_admission = objproduct[i].Concession_on_admission;
                        // An "N" exam-fee concession is turned into "Y" on the shared product
                        // object, so the SalesForce row built later also carries "Y".
                        if (objproduct[i].Concession_on_exam_fees == "N")
                            objproduct[i].Concession_on_exam_fees = "Y";
                        objapplication.Concession_on_exam_fees = objproduct[i].Concession_on_exam_fees;
                        objapplication.Concession_on_registration = objproduct[i].Concession_on_registration;
                        objapplication.APPROVAL_LEVEL1 = objproduct[i].APPROVAL_LEVEL1;
                        objapplication.APPROVAL_LEVEL2 = objproduct[i].APPROVAL_LEVEL2;
                        objapplication.APPROVAL_LEVEL3 = objproduct[i].APPROVAL_LEVEL3;
                        objapplication.LearntronBatchId = objproduct[i].LearntronBatchId;
                        objapplication.LearntronSKU = objproduct[i].LearntronSKU;
                        objapplication.TBSKU = objproduct[i].TBSKU;
                        objapplication.WizIqSku = objproduct[i].WizIqSku;
                        objapplication.ClassCourse = objproduct[i].ClassCourse;
                        objapplication.Stream = objproduct[i].Stream;
                        decimal totaldiscount = 0;
                        string IsDiscountZero = "false";

                        // When the product has no discount rows but ChargeGenerate is 'F', one
                        // fixed charge row with the listed codes and a 0.01 percentage is added
                        // instead.
                        if ((disobj == null || disobj.Count == 0) && ChargeGenerate == 'F')
                        {
                            IsDiscountZero = "true";

                            objcharge = new ChargeAutoModel();
                            objcharge.Item_Type = "";
                            objcharge.Category = "CIC";
                            objcharge.Sub_Category = "14";
                            objcharge.Sub_Sub_Category = "74";
                            objcharge.Discount_Percentage = "0.01";
                            lstcharge.Add(objcharge);
                        }

                        // This block is skipped only when the discount list is null and no fixed
                        // row was added. In that case the installment lookup below is skipped too.
                        if (disobj != null || IsDiscountZero == "true")
                        {
                            if (IsDiscountZero == "false")
                            {
                                for (int j = 0; j < disobj.Count; j++)
                                {
                                    objcharge = new ChargeAutoModel();
                                    objcharge.Item_Type = "";
                                    objcharge.Category = disobj[j].ConcesssionCategory;
                                    objcharge.Sub_Category = disobj[j].ConcesssionSubCategory;
                                    objcharge.Sub_Sub_Category = disobj[j].ConcesssionSubSubCategory;
                                    // Only the four listed sub-sub-category codes carry the
                                    // discount amount into Discount_Percentage; every other code
                                    // gets "0". A non-numeric code makes Convert.ToInt32 throw,
                                    // which ends the admission in the outer catch.
                                    objcharge.Discount_Percentage = (Convert.ToInt32(disobj[j].ConcesssionSubSubCategory) == 74 || Convert.ToInt32(disobj[j].ConcesssionSubSubCategory) == 614 || Convert.ToInt32(disobj[j].ConcesssionSubSubCategory) == 588 || Convert.ToInt32(disobj[j].ConcesssionSubSubCategory) == 75) ? disobj[j].DiscountAmount : "0";
                                    lstcharge.Add(objcharge);

                                    decimal discount = 0;
                                    // Amounts that do not parse are left out of the total, so
                                    // totaldiscount is the sum of the parseable amounts and is
                                    // then used as a percentage.
                                    if (decimal.TryParse(disobj[j].DiscountAmount, out discount))
                                    {
                                        totaldiscount += discount;
                                    }
                                }
                            }

                            // With no installment details sent in, the installments are rebuilt
                            // from the stored fee table for this course, term and center. The
                            // DataTable is round-tripped through JSON to map its columns onto
                            // InstallTbl.
                            if (instlist == null)
                            {
                                DataTable dtIns = _kltdr.GetInstallmentData(LOB, sterm, CenterId);
                                string sIns = JsonConvert.SerializeObject(dtIns);
                                List<InstallTbl> listIns = JsonConvert.DeserializeObject<List<InstallTbl>>(sIns);
                                // TaxValue is read as a percentage. A missing key throws before
                                // any installment is built.
                                decimal taxValue = Convert.ToDecimal(WebConfigurationManager.AppSettings["TaxValue"].ToString());
                                List<Installment> list_installment = new List<Installment>();
                                foreach (InstallTbl _objIns in listIns)
                                {
                                    try
                                    {
                                        Installment _installment = new Installment();
                                        // For "006" and "007" centers both tuition and exam fee
                                        // items get the discount and tax. For other centers only
                                        // tuition items do.
                                        if (CenterId.Contains("006") || CenterId.Contains("007"))
                                        {
                                            if (_objIns.DESCR.Contains("Tuition Fee") || _objIns.DESCR.Contains("Exam Fee"))
                                            {
                                                decimal amt = decimal.Parse(_objIns.AMOUNT);
                                                decimal disountAmount = (amt * totaldiscount) / 100;
                                                decimal amountAfterDiscount = amt - disountAmount;
                                                // Example with AMOUNT 10000, a total discount of 10
                                                // and a TaxValue of 18: the discount is 1000, the
                                                // amount after discount is 9000, the tax is 1620,
                                                // and the stored AmountAfterDiscount is "10620".
                                                // Math.Round rounds halves to even, so a tax of 2.5
                                                // becomes 2.
                                                decimal tax = Math.Round((amountAfterDiscount * taxValue) / 100);
                                                decimal totalAfterAddingtax = Math.Round(amountAfterDiscount + tax);
                                                _installment.InstallmentAmount = amt.ToString();
                                                _installment.Discount = totaldiscount.ToString();
                                                _installment.AmountAfterDiscount = totalAfterAddingtax.ToString();
                                                _installment.Itemtype = _objIns.ITEM_TYPE;
                                                _installment.ItemTypeName = _objIns.DESCR;
                                                _installment.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                // Items that are not discounted pass AMOUNT_TOTAL
                                                // through unchanged in both amount fields.
                                                _installment.InstallmentAmount = _objIns.AMOUNT_TOTAL;
                                                _installment.Discount = "0.0";
                                                _installment.AmountAfterDiscount = _objIns.AMOUNT_TOTAL;
                                                _installment.Itemtype = _objIns.ITEM_TYPE;
                                                _installment.ItemTypeName = _objIns.DESCR;
                                                _installment.IsDiscount = false.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Same arithmetic as the branch above, applied only to
                                            // "Tuition Fee" items.
                                            if (_objIns.DESCR.Contains("Tuition Fee"))
                                            {
                                                decimal amt = decimal.Parse(_objIns.AMOUNT);
                                                decimal disountAmount = (amt * totaldiscount) / 100;
                                                decimal amountAfterDiscount = amt - disountAmount;
                                                decimal tax = Math.Round((amountAfterDiscount * taxValue) / 100);
                                                decimal totalAfterAddingtax = Math.Round(amountAfterDiscount + tax);
                                                _installment.InstallmentAmount = amt.ToString();
                                                _installment.Discount = taxValue.ToString();
                                                _installment.AmountAfterDiscount = totalAfterAddingtax.ToString();
                                                _installment.Itemtype = _objIns.ITEM_TYPE;
                                                _installment.ItemTypeName = _objIns.DESCR;
                                                _installment.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                _installment.InstallmentAmount = _objIns.AMOUNT_TOTAL;
                                                _installment.Discount = "0.0";
                                                _installment.AmountAfterDiscount = _objIns.AMOUNT_TOTAL;
                                                _installment.Itemtype = _objIns.ITEM_TYPE;
                                                _installment.ItemTypeName = _objIns.DESCR;
                                                _installment.IsDiscount = false.ToString();
                                            }
                                        }
                                        list_installment.Add(_installment);
                                        // instlist is set only after at least one installment has
                                        // been added. An empty fee table therefore leaves it null,
                                        // and a single blank payment row is produced below.
                                        instlist = list_installment;
                                    }
                                    catch (Exception ex)
                                    {
                                        // An item that fails to parse is logged and left out. The
                                        // remaining items are still processed.
                                        ExLog.SaveExLog("//Calculate discount in PostOrder_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                                    }
                                }
                            }
                        }
                        // Builds one payment row per installment, each carrying the same
                        // transaction ID, date and source, with AmountAfterDiscount as the total.
                        if (instlist != null)
                        {
                            ChargeGenerate = 'F';
                            for (int j = 0; j < instlist.Count; j++)
                            {
                                objpayment = new PaymentAutoModel();
                                objpayment.Payment_Item_Type = instlist[j].Itemtype;
                                objpayment.Transaction_Id = Transaction_Id;
                                objpayment.Transaction_Date = Payment_Date;
                                objpayment.Payment_Source = paymentsource;
                                objpayment.Total_Amount = instlist[j].AmountAfterDiscount;
                                _lstpayment.Add(objpayment);
                            }

                        }
                        else
                        {
                            // Without installments a single payment row goes in, with no item type
                            // and an empty total.
                            objpayment = new PaymentAutoModel();
                            objpayment.Payment_Item_Type = "";
                            objpayment.Transaction_Id = Transaction_Id;
                            objpayment.Transaction_Date = Payment_Date;
                            objpayment.Payment_Source = paymentsource;
                            objpayment.Total_Amount = "";
                            _lstpayment.Add(objpayment);
                            objpayment = null;
                        }

                        objapplication.Charge_Table = lstcharge;
                        objapplication.Payment_Table = _lstpayment;
                        // Both lists are replaced with new instances after being attached, so the
                        // next product's application does not share or reuse this product's rows.
                        _lstpayment = new List<PaymentAutoModel>();
                        lstcharge = new List<ChargeAutoModel>();
                        _lstapplication.Add(objapplication);
                    }
                    // A SalesForce product row is built for every product, whatever the request
                    // type or transaction status. Its fields are translated through the DorveFen
                    // lookups.
                    SFAdmissionProducdetails _objsfAdmissionProducdetails = new SFAdmissionProducdetails();

                    _objsfAdmissionProducdetails.SDID = SD_ID;
                    _objsfAdmissionProducdetails.Stream = dr.getSDFCStream(stream_id3);
                    _objsfAdmissionProducdetails.CenterId = dr.getBranch(Center_Id);
                    // Uses ClassCourseCategory, which can still hold the previous product's value
                    // if this product's class was not matched above.
                    _objsfAdmissionProducdetails.ProductId = dr.getErpCourse(LOB, ptrm, ClassCourseCategory, Center_Id);
                    _objsfAdmissionProducdetails.ProductBatchDate = objproduct[i].ProductBatchDate;
                    _objsfAdmissionProducdetails.ProductBatchStartTime = batchStartTime;
                    _objsfAdmissionProducdetails.ProductBatchEndTime = batchEndTime;
                    _objsfAdmissionProducdetails.Term = dr.getTermsfromid(ptrm);
                    _objsfAdmissionProducdetails.ClassCourse = dr.GetClassSalesForce(classcourse);
                    String LeadPrioritySF = ConfigurationManager.AppSettings["LeadPrioritySF"];
                    _objsfAdmissionProducdetails.Lead_Priority = LeadPrioritySF;
                    _objsfAdmissionProducdetails.GCLID = objproduct[i].GCLID;
                    _objsfAdmissionProducdetails.UtmSource = objproduct[i].UtmSource;
                    _objsfAdmissionProducdetails.UtmMedium = objproduct[i].UtmMedium;
                    _objsfAdmissionProducdetails.UtmCampaign =objproduct[i].UtmCampaign;
                    _objsfAdmissionProducdetails.UtmOther1 = objproduct[i].UtmOther1;
                    _objsfAdmissionProducdetails.UtmOther2 = objproduct[i].UtmOther2;
                    _objsfAdmissionProducdetails.UtmOther3 = objproduct[i].UtmOther3;
                    _objsfAdmissionProducdetails.CampaignId = objproduct[i].CampaignId;
                    _objsfAdmissionProducdetails.ProductPrice = objproduct[i].ProductPrice;
                    _objsfAdmissionProducdetails.TotalDiscountAmount = objproduct[i].TotalDiscountAmount;
                    _objsfAdmissionProducdetails.AfterDiscountPrice = objproduct[i].AfterDiscountPrice;
                    _objsfAdmissionProducdetails.AcadPlan = objproduct[i].AcadPlan;
                    _objsfAdmissionProducdetails.AcadPrgm = objproduct[i].AcadPrgm;
                    _objsfAdmissionProducdetails.IsApplication = objproduct[i].IsApplication;
                    _objsfAdmissionProducdetails.ApplicationNumber = objproduct[i].ApplicationNumber;
                    _objsfAdmissionProducdetails.Created_By = objproduct[i].Created_By;
                    // The created and follow-up times are sent through ConvertTimetoTimeZone, with
                    // the follow-up set one day after now. The inquiry date is plain local date
                    // text.
                    _objsfAdmissionProducdetails.Created_date = ConvertTimetoTimeZone(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    _objsfAdmissionProducdetails.Inquiry_Date = System.DateTime.Now.ToString("yyyy-MM-dd");
                    _objsfAdmissionProducdetails.Follow_up_date = ConvertTimetoTimeZone(System.DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));
                    _objsfAdmissionProducdetails.InquiryType = "Integrated-Digital Website";
                    _objsfAdmissionProducdetails.Source = objproduct[i].Source;
                    // Uses streamId after the "006" override, so those centers send "ICON" through
                    // GetSDFCAcadCarrer.
                    _objsfAdmissionProducdetails.Career = dr.GetSDFCAcadCarrer(streamId);
                    _objsfAdmissionProducdetails.Lead_Type = "Normal";
                    _objsfAdmissionProducdetails.Selling_Branch = dr.getBranch(objproduct[i].CenterId);
                    _objsfAdmissionProducdetails.Concession_on_tuition_fees = objproduct[i].Concession_on_tuition_fees;
                    _objsfAdmissionProducdetails.Concession_on_technology = objproduct[i].Concession_on_technology;
                    _objsfAdmissionProducdetails.Concession_on_admission = objproduct[i].Concession_on_admission;
                    _objsfAdmissionProducdetails.Concession_on_exam_fees = objproduct[i].Concession_on_exam_fees;
                    _objsfAdmissionProducdetails.Concession_on_registration = objproduct[i].Concession_on_registration;
                    _objsfAdmissionProducdetails.DiscountDetails = objproduct[i].DiscountDetails;
                    _objsfAdmissionProducdetails.InstallmentDetails = objproduct[i].InstallmentDetails;
                    _objsfAdmissionProducdetails.APPROVAL_LEVEL1 = objproduct[i].APPROVAL_LEVEL1;
                    _objsfAdmissionProducdetails.APPROVAL_LEVEL2 = objproduct[i].APPROVAL_LEVEL2;
                    _objsfAdmissionProducdetails.APPROVAL_LEVEL3 = objproduct[i].APPROVAL_LEVEL3;
                    _objsfAdmissionProducdetails.TotalProductPrice = objproduct[i].TotalProductPrice;
                    _objsfAdmissionProducdetails.OriginalInstallmentAmount = objproduct[i].OriginalInstallmentAmount;
                    _objsfAdmissionProducdetails.ProductVoucherId = objproduct[i].ProductVoucherId;

                    sfobjproduct.Add(_objsfAdmissionProducdetails);

                    // Only the last product's after-discount price survives.
                    discountAmt = objproduct[i].AfterDiscountPrice;


                    // Only a non-offline "Pre" request records a transaction per product. "Pre"
                    // must match exactly, while the offline check ignores case.
                    if (((Payment_Mode.ToLower() != "offline") && (RequestType == "Pre")))
                    {
                        // Calling Transactions 
                        String TransactionResponse = SaveTransactionWithLMSByPass("1", FirstName, LastName, Email, objproduct[i].ProductVoucherId, objproduct[i].AfterDiscountPrice,
                            Transaction_Id, "", "", Payment_Vendor, USID, "", SD_ID, Center_Id, classcourse, ProductId, sterm, "", "", "", Payment_Date);
                    }

                    // Runs whenever a PSID is known, either passed in or returned by an earlier
                    // product, and updates the ERP transaction status first.
                    if (!String.IsNullOrEmpty(PSID))
                    {
                        string _list = "Failed";
                        try
                        {
                            // Any exception leaves _list as "Failed", which skips the LMS update
                            // below.
                            _list = _aakashdigitaldatarepository.UpdateTranstatusERP(USID, objproduct[i].ProductVoucherId, Transaction_Id,
                            TransactionStatus, Payment_Vendor, PSID);
                        }
                        catch (Exception)
                        {
                        }
                        //******** Update LMS Table **********
                        if (_list == "Success")
                        {
                            try
                            {
                                // The LMS table is updated only after the ERP update reports
                                // "Success".
                                psid = _aakashdigitaldatarepository.UpdateTranstatusLMS(USID, VoucherId, Transaction_Id, TransactionStatus, Payment_Vendor, PSID);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }


                }
                // The request-level SalesForce payload is built once after the loop, from the
                // possibly updated USID, PSID and Transaction_Id.
                objsfrequest.USID = USID;
                objsfrequest.FirstName = FirstName;
                objsfrequest.LastName = LastName;
                objsfrequest.Mobile = Mobile;
                objsfrequest.FatherEmail = FatherEmail;
                objsfrequest.Email = Email;
                // A non-empty DOB is parsed with the current culture and reformatted; an
                // unparsable value throws to the outer catch. A null DOB takes this branch too,
                // and Convert.ToDateTime gives DateTime.MinValue for it.
                if (DOB != "")
                {
                    objsfrequest.DOB = Convert.ToDateTime(DOB).ToString("yyyy-MM-dd");
                }
                else
                {
                    objsfrequest.DOB = (DOB == "") ? "1990-01-01" : DOB;
                }
                // Maps the single letters M and F to full words and passes any other value through
                // unchanged.
                objsfrequest.Gender = Gender == "M" ? "Male" : (Gender == "F" ? "Female" : Gender);
                objsfrequest.FatherName = FatherName;
                objsfrequest.MotherName = MotherName;
                objsfrequest.FatherNumber = FatherNumber;
                objsfrequest.SchoolName = SchoolName;
                objsfrequest.FatherOccupation = FatherOccupation;
                objsfrequest.Payment_Mode = Payment_Mode;
                objsfrequest.Payment_Url = Payment_Url;
                objsfrequest.Instalment_Tenure = Instalment_Tenure;
                objsfrequest.Transaction_Id = Transaction_Id;
                // Payment_Date is parsed here for every request. An empty value throws a
                // FormatException, so the SalesForce request is never sent.
                objsfrequest.Payment_Date = ConvertTimetoTimeZone(Convert.ToDateTime(Payment_Date).ToString("yyyy-MM-dd HH:mm:ss"));
                objsfrequest.Payment_Type = "Full Fee";
                objsfrequest.Transaction_Amount = Transaction_Amount;
                objsfrequest.Payment_Vendor = Payment_Vendor;
                objsfrequest.TransactionStatus = TransactionStatus;
                objsfrequest.VoucherId = VoucherId;
                objsfrequest.Paymnent_Link_Id = Paymnent_Link_Id;
                // Falls back to the voucher ID when no website order ID was supplied.
                if (string.IsNullOrEmpty(Website_Order_Id))
                    Website_Order_Id = VoucherId;
                objsfrequest.Website_Order_Id = Website_Order_Id;
                objsfrequest.ProductDetails = sfobjproduct;
                objsfrequest.RequestType = RequestType;
                objsfrequest.PSID = PSID;
                objsfrequest.ClassStudyingIn = ClassStudyingIn;
                objsfrequest.Address = CreateAddressObject(Address);
                string _admissionRequest = JsonConvert.SerializeObject(objsfrequest);
                SalesForceBL _bl = new SalesForceBL();
                // Sends the serialised admission to SalesForce. The JSON reply is parsed further
                // down to create the mapping and PeopleSoft records.
                string _adResponse = _bl.AdmissionFormIW(_admissionRequest, USID, RequestType);
                // Set before the fee receipt and PeopleSoft steps, so a failure in those steps
                // still returns the PSID.
                ReturnPSID = PSID;

                // The fee receipt is raised only for an exact "Post" request whose PSID is exactly
                // 11 characters. It receives every application built in the loop together with the
                // final ChargeGenerate flag.
                if (PSID != "" && RequestType == "Post" && PSID.Length == 11)
                {
                    BulkApplication _bu = new BulkApplication();
                    string _feeReceipt = _bu.FeeReceipt(PSID, USID, _lstapplication, ChargeGenerate);
                    try
                    {
                        string mail = "";
                        try
                        {
                            if (mailId != null && mailId.Count >= 1)
                            {
                                // Example: tags ITUT, ITUT, ICON become "ITUT,ICON".
                                string[] mailIds = mailId.Distinct().ToArray();                                
                                mail = string.Join(",", mailIds);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        MitevikPostOrderRequest _mitevikPostOrderRequest = new MitevikPostOrderRequest();
                        _mitevikPostOrderRequest.registered_email = RegisteredEmail;
                        _mitevikPostOrderRequest.registered_mobile = RegisteredMobile;
                        _mitevikPostOrderRequest.psid = PSID;
                        _mitevikPostOrderRequest.mail_key = mail;
                        // The generated password is built from the first two letters of the first
                        // name, "@", and the DOB as ddMMyyyy. A one-letter first name gives its
                        // one letter; an unparsable DOB throws here and is only logged below.
                        DateTime dob = DateTime.Parse(!string.IsNullOrEmpty(DOB) ? DOB : "1990-01-01");
                        string password = dob.ToString("dd-MM-yyyy");
                        // Removing the dashes leaves the eight date digits used after the "@".
                        string pass = password.Replace("-", "");
                        // Upper-cases the first letter and lower-cases the second. An empty
                        // FirstName throws IndexOutOfRangeException, which the catch below logs.
                        _mitevikPostOrderRequest.pass = FirstName[0].ToString().ToUpper() + (FirstName.Length > 1 ? FirstName[1].ToString().ToLower() : "") + "@" + pass;
                        string keltonrequest = JsonConvert.SerializeObject(_mitevikPostOrderRequest);
                        // RegisteredPwd is filled with the generated password only when none was
                        // supplied.
                        if (string.IsNullOrEmpty(RegisteredPwd))
                        {
                            RegisteredPwd = _mitevikPostOrderRequest.pass;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog("Mitevik_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                    }
                    
                }
                List<SFAdmissionResponse> _lstsfAdmissionResponse = new List<SFAdmissionResponse>();
                SFAdmissionResponse _sfobjAdmissionResponse = new SFAdmissionResponse();
                List<SFAdmissionResponseProductDetail> _lstsfobjAdmissionResponse = new List<SFAdmissionResponseProductDetail>();
                try
                {
                    string result = (_adResponse).ToString();
                    _lstsfAdmissionResponse = JsonConvert.DeserializeObject<List<SFAdmissionResponse>>(result);
                    // Reads only the first response element. An empty or null list throws, and the
                    // exception is rethrown to the outer catch.
                    if (_lstsfAdmissionResponse[0].success)
                    {
                        _lstsfobjAdmissionResponse = _lstsfAdmissionResponse[0].product_details;
                        SalesForceDR _dr = new SalesForceDR();
                        List<Scholarship> lstscholarship = new List<Scholarship>();
                        List<QuoteLine> lstquoteline = new List<QuoteLine>();
                        List<LMSQuote> lstquote = new List<LMSQuote>();
                        List<LMSOpprtunity> lstopportunity = new List<LMSOpprtunity>();
                        for (int i = 0; i < _lstsfobjAdmissionResponse.Count; i++)
                        {
                            // Each SalesForce product reply marked "Success" is stored in the
                            // student mapping master with the account and opportunity IDs, even
                            // when no PSID is known.
                            if (_lstsfobjAdmissionResponse[i].message == "Success")
                            {
                                _dr.InsertSFStudentmappingMaster(USID, _lstsfobjAdmissionResponse[i].sd_id, PSID, null, _lstsfAdmissionResponse[0].account_id, _lstsfobjAdmissionResponse[i].opportunity_id);
                                if (!String.IsNullOrEmpty(PSID))
                                {
                                    // When no opportunity is on record for this account, USID and
                                    // PSID, a new PeopleSoft record is created. Otherwise the
                                    // ERP-side check decides whether an update is needed.
                                    bool flag = _dr.CheckOpportuinity(_lstsfAdmissionResponse[0].account_id, USID.Trim(), PSID);
                                    if (!flag)
                                    {
                                        try
                                        {
                                            // Takes the creator and ERP center from the first
                                            // product and the ERP course from the product at the
                                            // same index as the reply entry. Any exception is
                                            // dropped so the remaining replies are still handled.
                                            var jsonresult = _bl.PeopleSoftWithSDFC(objproduct[0].Created_By, USID.Trim(), PSID, _lstsfAdmissionResponse[0].account_id, _lstsfobjAdmissionResponse[i].opportunity_id, _dr.GetErpCenter(objproduct[0].CenterId), objproduct[i].ERPCourseId, ptrm, "", "Normal", "", "", _lstsfobjAdmissionResponse[i].sd_id, "", lstopportunity, lstquote,
                                                        lstquoteline, lstscholarship, ClassCourseCategory);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // An update is sent only when the opportunity is not yet
                                        // present on the ERP side for this account and PSID.
                                        bool flagforPS = _dr.CheckOpportuinityERP(_lstsfAdmissionResponse[0].account_id, _lstsfobjAdmissionResponse[i].opportunity_id, USID.Trim(), PSID);
                                        if (!flagforPS)
                                        {
                                            try
                                            {
                                                // Uses the same arguments as the create call, and
                                                // its exceptions are also dropped per reply.
                                                var jsonresult = _bl.PeopleSoftWithSDFCUpdate(objproduct[0].Created_By, USID.Trim(), PSID, _lstsfAdmissionResponse[0].account_id, _lstsfobjAdmissionResponse[i].opportunity_id, _dr.GetErpCenter(objproduct[0].CenterId), objproduct[i].ERPCourseId, ptrm, "", "Normal", "", "", _lstsfobjAdmissionResponse[i].sd_id, "", lstopportunity, lstquote,
                                                          lstquoteline, lstscholarship, ClassCourseCategory);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Rethrowing hands parse and SalesForce reply errors to the outer catch below.
                    throw ex;
                }

            }
            catch (Exception ex)
            {
                // Stores the inner exception, message and stack trace against the USID as an
                // "Error" bulk record, so the method returns normally after any failure.
                SalesForceDR _dr = new SalesForceDR();
                _dr.InsertBulkrecords(USID, ex.InnerException + "-" + ex.Message.ToString() + ex.StackTrace, USID, "Error");
            }
        }
    }
}
