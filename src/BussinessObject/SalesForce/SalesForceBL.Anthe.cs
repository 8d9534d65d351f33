/*
 * Records a student admission for each product in the list and, when the payment succeeded, builds
 * the fee and payment data that goes with it. For each product it calls
 * CallSaveStudentLMSAdmissionANTHE and reads back the USID, SDID, PSID and application number. On
 * a successful "Post" it builds charge and payment tables, calls SaveTransactionANTHE, and then
 * after the loop calls FeeReceiptANTHE and callDorvefenUserforAnthe and creates or updates
 * opportunity records. USID, PSID, SDID, ClassValue, Term, category_career and tb_skuid carry over
 * from one product to the next and into the steps after the loop. Errors are logged rather than
 * thrown, and the method still returns an '@'-joined summary of whatever was collected.
 */
using IxriDor.BussinessObject.Pririro;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.SalesForce;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.Configuration;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
		#region//SaveAdmissionInLMSandSFANTHE

        /// <summary>
        /// Returns
        /// "USID@SDID@PSID@ApplicationNo@SFDC_Account_Id@OpportunityId@ret_opportunityId@ERPResponse".
        /// ReturnPSID receives the PSID reached after the product loop, unless an exception is
        /// thrown before that point. When lms is passed, its Payment_Vendor may be overwritten, and
        /// the caller's ProductDetails items are changed in place.
        /// </summary>
        public string SaveAdmissionInLMSandSFANTHE(string RECRUITMENT_CAT, string RECRUIT_SUB_CAT, string DESCRLONG, string RECRUITER_ID, string USID, string FirstName, string LastName, string Mobile, string Email, string DOB, string Gender, string FatherName, string MotherName, string FatherNumber, string SchoolName, string examCode, string FatherOccupation,
            string Payment_Mode, string Payment_Url, string Instalment_Tenure, string Transaction_Id, string Payment_Date, string Payment_Type, string Transaction_Amount,
            string Payment_Vendor, string VoucherId, string Paymnent_Link_Id, List<AdmissionProducdetailsANTHE> ProductDetails, List<StudentAddressBySdidANTHE> Address, string FatherEmail, string RequestType, string PSID, string ClassStudyingIn, string TransactionStatus,
            string RegisteredEmail, string RegisteredMobile, string ExamDate,string RollNo, string CAMPUS, string EXAM_TIME_CODE, string SFDC_Account_Id, bool CreateApplicationNo, ref string ReturnPSID, string WhatsAppPhone = "", string WhatsAppFlag = "", AdmissionRequestANTHE lms = null)
        {
            var objLorrinex = new DorveFenDR();
            var objsfdc = new SalesForceDR();
            var productDetails = new List<AdmissionProducdetailsANTHE>();
            var objLMSStudentAddressModels = new SFAdmissionRequestANTHE();
            var lsproductDetails = new List<SFAdmissionProducdetailsANTHE>();
            var objStudentAddressList = new List<SFStudentAddressBySdidANTHE>();
            var objStudentAddress = new SFStudentAddressBySdidANTHE();
            var discountResponse = new List<DiscountANTHE>();
            var discount = new DiscountANTHE();
            var installmentDetails = new List<InstallmentANTHE>();
            var installment = new InstallmentANTHE();
            // admissionResponse collects every parsed admission reply. admission keeps only the
            // most recent one, and that one supplies ApplicationNo and ERPResponse to the returned
            // string.
            var admissionResponse = new List<AdmissionResponseANTHE>();
            var admission = new AdmissionResponseANTHE();
            // objchargemodel gathers one ApplicationModelANTHE per product that reaches the paid
            // branch. The whole list is handed to FeeReceiptANTHE after the loop.
            var objchargemodel = new List<ApplicationModelANTHE>();
            var objapplicationmodel = new ApplicationModelANTHE();
            // objlstChargeModel and objlstpaymentModel hold the rows for the product being
            // processed. They are attached to that product's application model and then replaced
            // with fresh lists, so rows never carry over to the next product.
            var objlstChargeModel = new List<ChargeAutoModelANTHE>();
            var objChargeModel = new ChargeAutoModelANTHE();
            var objlstpaymentModel = new List<PaymentAutoModelANTHE>();
            var objpaymentModel = new PaymentAutoModelANTHE();
            var objLMSLeadresponse = new LMSLeadObjectRespone();
            LorrinexDigitalDR objLorrinexDigitalDR = new LorrinexDigitalDR();

            #region// Get Focus Stream
            // Only the list reference is copied. Writes to SDID, ERPCourseId and
            // Concession_on_exam_fees below therefore change the caller's product objects.
            productDetails = ProductDetails;
            string BatchStartTime = "";
            string BatchEndTime = "";
            char category_career = 'T';
            string Term = "";
            string ClassValue = "";
            string txtInstallTenure = "";
            string Program = "";
            string SDID = "";
            string tb_skuid = "";
            string cls = "";
            string sVoucherId = VoucherId;
            // Program comes from the first product only. A null ProductDetails throws here, before
            // the try block, so the exception reaches the caller.
            if (productDetails.Count >= 1)
                Program = productDetails[0].Stream;
            #endregion
            List<string> branchitems = new List<string>();
            string voucher_id = "";

            string ret_opportunityId = "";

            string OpportunityId = "";

            // The same counter is reused by the opportunity loop after the main product loop.
            int i;

            // A missing vendor becomes "NA" unless lms carries AES_PAYMENT_METHOD. In the lms
            // cases the chosen value is also written back to lms.Payment_Vendor, so later code
            // reading lms sees the same vendor.
            if (string.IsNullOrEmpty(Payment_Vendor))
            {
                if (lms == null)
                {
                    Payment_Vendor = "NA";
                }
                else if (string.IsNullOrEmpty(lms.AES_PAYMENT_METHOD))
                {
                    Payment_Vendor = lms.Payment_Vendor = "NA";
                }
                else
                {
                    Payment_Vendor = lms.Payment_Vendor = lms.AES_PAYMENT_METHOD;
                }
            }

            try
            {
                for (i = 0; i < productDetails.Count; i++)
                {
                    // Itutor products leave the batch times at the values taken from the last
                    // product that was not Itutor.
                    if (productDetails[i].ApplicationType != "Itutor")
                    {
                        BatchStartTime = productDetails[i].ProductBatchStartTime;
                        BatchEndTime = productDetails[i].ProductBatchEndTime;
                    }
                    string ProductId = productDetails[i].ProductId;
                    string SubscriptionType = productDetails[i].SubscriptionType;
                    string SubscriptionId = productDetails[i].SubscriptionId;
                    Term = productDetails[i].Term;
                    string AcadPlan = productDetails[i].AcadPlan;
                    string AcadPrgm = productDetails[i].AcadPrgm;
                    string classCourse = productDetails[i].ClassCourse;
                    // The parameter is overwritten with each product's class. After the loop it
                    // holds the last product's class, which is passed on to
                    // callDorvefenUserforAnthe.
                    ClassStudyingIn = classCourse;
                    string centerID = productDetails[i].CenterId;

                    var centerid = WebConfigurationManager.AppSettings["LMS_Source_LorrinexLive"].ToString();
                    // SDIDs of 20 characters or more are replaced in place by whatever
                    // MapLSQSDIDToLMS returns. The admission call and every later use of
                    // productDetails[i].SDID see the replaced value.
                    if (productDetails[i].SDID.Length >= 20)
                        productDetails[i].SDID = MapLSQSDIDToLMS(USID, productDetails[i].SDID, productDetails[i].ProductVoucherId, Mobile, RollNo);
                    string Course_ID = productDetails[i].ProductId;
                    ProductId = productDetails[i].ProductId;
                    string voucher = "";
                    string SurCharge = "";
                    string SourceSystem = centerID;
                    string MediaSource = "";
                    string OriginalCURR = centerid;
                    string Religion = "UN";
                    string Physically_Handicaped = "UN";
                    string IsLateral = "";
                    string Career = productDetails[i].Career;
                    string QuestionID1 = "";
                    string QuestionResponse1 = "";
                    txtInstallTenure = Term;
                    OpportunityId = productDetails[i].EVTELIO_OpportunityId;
                    productDetails[i].ERPCourseId = ProductId;
                    // Normalises the flag to "Y" or "N" from the numeric and boolean spellings.
                    // Any other value, including an empty one, is sent as an empty string.
                    if (WhatsAppFlag == "1" || WhatsAppFlag == "true" || WhatsAppFlag == "True")
                    {
                        WhatsAppFlag = "Y";
                    }
                    else if (WhatsAppFlag == "2" || WhatsAppFlag == "false" || WhatsAppFlag == "False")
                    {
                        WhatsAppFlag = "N";
                    }
                    else
                    {
                        WhatsAppFlag = "";
                    }
                    string AdmissionResult = CallSaveStudentLMSAdmissionANTHE(RECRUITMENT_CAT, RECRUIT_SUB_CAT, DESCRLONG, RECRUITER_ID, USID, productDetails[i].SDID, FirstName,
                    LastName, Mobile, Email, ClassStudyingIn, examCode, productDetails[i].Stream, centerID, CreateApplicationNo, productDetails[i].ApplicationType, ProductId, ExamDate,  RollNo, txtInstallTenure, classCourse, SourceSystem,
                    FatherEmail, Address, RequestType, PSID, FatherName, DOB, Gender, productDetails[i].ProductVoucherId, Transaction_Id, TransactionStatus,
                    Payment_Vendor, CAMPUS, EXAM_TIME_CODE, Career, AcadPlan, AcadPrgm, SchoolName, FatherNumber, RegisteredMobile, productDetails[i].ACSTExamMode, productDetails[i].ACSTCenter, WhatsAppPhone, WhatsAppFlag, MotherName, lms);

                    string new_ProductId = productDetails[i].ProductId;
                    // A usable reply has at least six '@'-separated parts: 0 USID, 1 SDID, 3 PSID,
                    // 4 application number, 5 ERP response. Part 2 is not read. Replies without
                    // '@', or with fewer parts, leave USID, SDID and PSID at their earlier values.
                    if (AdmissionResult.Contains("@"))
                    {
                        string[] Result = AdmissionResult.Split('@');
                        if (Result.Count() > 5)
                        {
                            SDID = Result[1].ToString();
                            new_ProductId = productDetails[i].ProductId;
                            admission = new AdmissionResponseANTHE();
                            admission.ProductNID = productDetails[i].ProductId;
                            admission.USID = Result[0].ToString();
                            USID = Result[0].ToString();
                            admission.SDID = Result[1].ToString();
                            admission.PSID = Result[3].ToString();
                            admission.ApplicationNo = Result[4].ToString();
                            admission.ERPResponse = Result[5].ToString();
                            // An empty PSID in the reply does not overwrite a PSID already known
                            // from the arguments or from an earlier product.
                            if (Result[3].ToString() != "")
                            {
                                PSID = Result[3].ToString();
                            }
                            admissionResponse.Add(admission);
                        }
                    }
                    if (i == productDetails.Count - 1)
                    {
                        var jsnAdmissionResponse = JsonConvert.SerializeObject(admissionResponse);
                    }
                    string focusStream = productDetails[i].Stream;
                    string ContainYear = "";
                    string FocusStream = "";
                    FocusStream = focusStream;

                    #region//switch case
                    // Maps the many spellings of the class to a number stored in ClassValue, which
                    // is used for the SKU lookup and the opportunity calls. For example "XI Pass"
                    // maps to "12" and "X Pass" maps to "11". A class not listed leaves ClassValue
                    // at the previous product's value, or empty for the first product.
                    switch (classCourse)
                    {
                        

                        case "XIIth Pass":
                        case "XII Pass":
                        case "X11 Pass":
                        case "12th Pass":
                        case "13":
                            ContainYear = "XIIth Passout";
                            ClassValue = "13";
                            break;

                        case "XIIth":
                        case "X11th":
                        case "XII Studying":
                        case "XIIth Studying":
                        case "XI Pass":
                        case "12th":
                        case "12":
                            ContainYear = "XII";
                            ClassValue = "12";
                            break;
                        case "XIth":
                        case "X1th":
                        case "XI Studying":
                        case "X Pass":
                        case "11th":
                        case "11":
                            ContainYear = "XI";
                            ClassValue = "11";
                            break;
                        case "Xth Studying":
                        case "Xth":
                        case "X":
                        case "10th":
                        case "10":
                            ContainYear = "X";
                            ClassValue = "10";
                            break;
                        case "IXth":
                        case "1Xth":
                        case "IXth Studying":
                        case "9th":
                        case "9":
                            ContainYear = "IX";
                            ClassValue = "9";
                            break;
                        case "VIIIth":
                        case "V111th":
                        case "VIIIth Studying":
                        case "8th":
                        case "8":
                            ContainYear = "VIII";
                            ClassValue = "8";
                            break;
                        case "VIIth":
                        case "V11th":
                        case "VIIth Studying":
                        case "7th":
                        case "7":
                            ContainYear = "VII";
                            ClassValue = "7";
                            break;
                    }
                    #endregion

                    string QuestionID = "007D";
                    // A center ID containing "006" forces Career to "ICON". The charge model, the
                    // payment item-type choice and the admission call below all use this Career.
                    if (productDetails[i].CenterId.Contains("006"))
                    {
                        Career = "ICON";
                        QuestionID = "ICON";
                    }
                    #region//discountDetails
                    discountResponse = productDetails[i].DiscountDetails;
                    installmentDetails = productDetails[i].InstallmentDetails;
                    // Once any product supplies installments, category_career stays 'F' for the
                    // rest of the call. It is never reset to 'T', and its final value is passed to
                    // FeeReceiptANTHE.
                    if (installmentDetails != null)
                    {
                        category_career = 'F';
                    }
                    #endregion

                    cls = productDetails[i].ClassCourse;
                    // If the lookup fails, tb_skuid keeps the value from an earlier product. A
                    // non-empty final value is what enables the user creation after the loop.
                    try
                    {
                        tb_skuid = objsfdc.GetTBSku(productDetails[i].Stream, ClassValue, productDetails[i].ERPCourseId);
                    }
                    catch (Exception ex)
                    {
                    }
                    // Charge and payment tables are built only for a post request whose
                    // transaction status is "success", with both checks ignoring case. Products
                    // that fail this check add nothing to objchargemodel.
                    if (RequestType.ToLower() == "post" && TransactionStatus.ToLower() == "success")
                    {
                        string erp_res = "";
                        if (string.IsNullOrEmpty(erp_res))
                        {
                            // The payment source is looked up from the lower-cased vendor and
                            // copied into every payment row built for this product.
                            erp_res = objsfdc.GetERPPaymentSource(Payment_Vendor.ToLower());
                        }
                        SalesForceDR objSfdc = new SalesForceDR();
                        objapplicationmodel = new ApplicationModelANTHE();
                        objapplicationmodel.SDID = SDID;
                        objapplicationmodel.Institution = "EVTELIO1";
                        objapplicationmodel.Career = Career;
                        objapplicationmodel.Term = Term;
                        objapplicationmodel.Campus = CAMPUS;
                        objapplicationmodel.Course_Id = Course_ID;
                        objapplicationmodel.Concession_on_tuition_fees = productDetails[i].Concession_on_tuition_fees;
                        objapplicationmodel.Concession_on_technology = productDetails[i].Concession_on_technology;
                        objapplicationmodel.Concession_on_admission = productDetails[i].Concession_on_admission;
                        // An exam-fee concession of "N" is turned into "Y" before it is copied.
                        // Because the product object is shared with the caller, the caller sees
                        // "Y" too.
                        if (productDetails[i].Concession_on_exam_fees == "N")
                        {
                            productDetails[i].Concession_on_exam_fees = "Y";
                        }
                        objapplicationmodel.Concession_on_exam_fees = productDetails[i].Concession_on_exam_fees;
                        objapplicationmodel.Concession_on_registration = productDetails[i].Concession_on_registration;
                        objapplicationmodel.APPROVAL_LEVEL1 = productDetails[i].APPROVAL_LEVEL1;
                        objapplicationmodel.APPROVAL_LEVEL2 = productDetails[i].APPROVAL_LEVEL2;
                        objapplicationmodel.APPROVAL_LEVEL3 = productDetails[i].APPROVAL_LEVEL3;
                        objapplicationmodel.ClassCourse = productDetails[i].ClassCourse;
                        objapplicationmodel.Stream = productDetails[i].Stream;
                        decimal Total_discount = 0;
                        string isInstalment = "false";
                        // With no discount rows and installments in play, a single fixed charge
                        // row is added. isInstalment is then set so the discount loop below is
                        // skipped.
                        if ((discountResponse == null || discountResponse.Count == 0) && category_career == 'F')
                        {
                            isInstalment = "true";
                            objChargeModel = new ChargeAutoModelANTHE();
                            objChargeModel.Item_Type = "";
                            objChargeModel.Category = "CIC";
                            objChargeModel.Sub_Category = "14";
                            objChargeModel.Sub_Sub_Category = "74";
                            objChargeModel.Discount_Percentage = "0.01";
                            objlstChargeModel.Add(objChargeModel);
                        }
                        if (discountResponse != null || isInstalment == "true")
                        {
                            if (isInstalment == "false")
                            {
                                // Adds one charge row per discount. Discount_Percentage carries
                                // the discount amount only when the sub-sub-category parses to 74
                                // or 614, and is "0" otherwise. A non-numeric sub-sub-category
                                // makes Convert.ToInt32 throw, which ends the whole call in the
                                // outer catch.
                                for (int j = 0; j < discountResponse.Count; j++)
                                {
                                    objChargeModel = new ChargeAutoModelANTHE();
                                    objChargeModel.Item_Type = "";
                                    objChargeModel.Category = discountResponse[j].ConcesssionCategory;
                                    objChargeModel.Sub_Category = discountResponse[j].ConcesssionSubCategory;
                                    objChargeModel.Sub_Sub_Category = discountResponse[j].ConcesssionSubSubCategory;
                                    objChargeModel.Discount_Percentage = (Convert.ToInt32(discountResponse[j].ConcesssionSubSubCategory) == 74 || Convert.ToInt32(discountResponse[j].ConcesssionSubSubCategory) == 614) ? discountResponse[j].DiscountAmount : "0";
                                    objlstChargeModel.Add(objChargeModel);

                                    //To calculate total concession amount
                                    decimal discountAmount = 0;
                                    // Total_discount is the sum of every parseable DiscountAmount,
                                    // and amounts that do not parse are skipped. The installment
                                    // code below applies this sum as a percentage.
                                    if (decimal.TryParse(discountResponse[j].DiscountAmount, out discountAmount))
                                    {
                                        Total_discount = Total_discount + discountAmount;
                                    }
                                }
                            }
                            // Fee lines are fetched only when the product supplied no
                            // installments. The DataTable is round-tripped through JSON so
                            // Newtonsoft can map its rows onto InstallTblANTHE objects.
                            if (installmentDetails == null)
                            {
                                SalesForceDR objInstallCAll = new SalesForceDR();
                                DataTable objInstallmentDataUsingDR = objInstallCAll.GetInstallmentDataANTHE(Course_ID, Term, centerID);
                                string convertInstallData = JsonConvert.SerializeObject(objInstallmentDataUsingDR);
                                List<InstallTblANTHE> result = JsonConvert.DeserializeObject<List<InstallTblANTHE>>(convertInstallData);
                                decimal taxvalue = Convert.ToDecimal(WebConfigurationManager.AppSettings["TaxValue"].ToString());
                                List<InstallmentANTHE> installmentDetail = new List<InstallmentANTHE>();
                                foreach (InstallTblANTHE installTbl in result)
                                {
                                    try
                                    {
                                        var installmentresult = new InstallmentANTHE();
                                        // For center IDs containing "006" or "007", both tuition
                                        // and exam fee lines are discounted; for other centers
                                        // only tuition lines are. Worked example with AMOUNT
                                        // 10000, Total_discount 10 and TaxValue 18: 10000 − 1000
                                        // gives 9000, tax is 1620, and AmountAfterDiscount is
                                        // 10620. Math.Round rounds halves to the even neighbour.
                                        if (centerID.Contains("006") || centerID.Contains("007"))
                                        {
                                            if (installTbl.DESCR.Contains("Tuition Fee") || installTbl.DESCR.Contains("Exam Fee"))
                                            {
                                                decimal data = decimal.Parse(installTbl.AMOUNT);
                                                decimal data1 = ((data * Total_discount) / 100);
                                                decimal amt = data - data1;
                                                decimal basic_rate_gst = Math.Round((amt * taxvalue) / 100);
                                                decimal amountWithTax = Math.Round(amt + basic_rate_gst);
                                                installmentresult.InstallmentAmount = data.ToString();
                                                installmentresult.Discount = Total_discount.ToString();
                                                installmentresult.AmountAfterDiscount = amountWithTax.ToString();
                                                installmentresult.Itemtype = installTbl.ITEM_TYPE;
                                                installmentresult.ItemTypeName = installTbl.DESCR;
                                                installmentresult.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                // Lines that are not discounted pass AMOUNT_TOTAL
                                                // through unchanged as both the original and the
                                                // final amount, with the discount reported as "0.0".
                                                installmentresult.InstallmentAmount = installTbl.AMOUNT_TOTAL;
                                                installmentresult.Discount = "0.0";
                                                installmentresult.AmountAfterDiscount = installTbl.AMOUNT_TOTAL;
                                                installmentresult.Itemtype = installTbl.ITEM_TYPE;
                                                installmentresult.ItemTypeName = installTbl.DESCR;
                                                installmentresult.IsDiscount = false.ToString();
                                            }
                                        }
                                        else
                                        {
                                            if (installTbl.DESCR.Contains("Tuition Fee"))
                                            {
                                                decimal data = decimal.Parse(installTbl.AMOUNT);
                                                decimal data1 = ((data * Total_discount) / 100);
                                                decimal amt = data - data1;
                                                decimal basic_rate_gst = Math.Round((amt * taxvalue) / 100);
                                                decimal amountWithTax = Math.Round(amt + basic_rate_gst);
                                                installmentresult.InstallmentAmount = data.ToString();
                                                installmentresult.Discount = Total_discount.ToString();
                                                installmentresult.AmountAfterDiscount = amountWithTax.ToString();
                                                installmentresult.Itemtype = installTbl.ITEM_TYPE;
                                                installmentresult.ItemTypeName = installTbl.DESCR;
                                                installmentresult.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                installmentresult.InstallmentAmount = installTbl.AMOUNT_TOTAL;
                                                installmentresult.Discount = "0.0";
                                                installmentresult.AmountAfterDiscount = installTbl.AMOUNT_TOTAL;
                                                installmentresult.Itemtype = installTbl.ITEM_TYPE;
                                                installmentresult.ItemTypeName = installTbl.DESCR;
                                                installmentresult.IsDiscount = false.ToString();
                                            }
                                        }
                                        installmentDetail.Add(installmentresult);
                                        // installmentDetails is set after each added row, so it
                                        // stays null only when no row could be built. A row that
                                        // throws, for example when AMOUNT does not parse, is
                                        // logged and skipped.
                                        installmentDetails = installmentDetail;
                                    }

                                    catch (Exception ex)
                                    {
                                        ExLog.SaveExLog("AdmissionANTHE-Installment-Error_" + MethodBase.GetCurrentMethod().Name, ex, sVoucherId);
                                    }
                                }
                            }
                        }

                        // Each installment becomes one payment row whose total is the discounted,
                        // taxed amount. Without installments, a single row with an empty total is
                        // sent instead.
                        if (installmentDetails != null)
                        {
                            category_career = 'F';
                            for (int j = 0; j < installmentDetails.Count; j++)
                            {
                                objpaymentModel = new PaymentAutoModelANTHE();
                                objpaymentModel.Payment_Item_Type = installmentDetails[j].Itemtype;
                                objpaymentModel.Transaction_Id = Transaction_Id;
                                objpaymentModel.Transaction_Date = Payment_Date;
                                objpaymentModel.Payment_Source = erp_res;
                                objpaymentModel.Total_Amount = installmentDetails[j].AmountAfterDiscount;
                                objlstpaymentModel.Add(objpaymentModel);
                            }
                        }
                        else
                        {
                            objpaymentModel = new PaymentAutoModelANTHE();
                            // For ICON career with academic program "aklie", the payment item type
                            // is the first item type in the fee data. If that lookup returns
                            // nothing, the fixed literal below is used. All other cases send an
                            // empty item type.
                            if (Career.ToLower() == "icon" && AcadPrgm.ToLower() == "aklie")
                            {
                                DataTable dt = new SalesForceDR().GetInstallmentDataANTHE(Course_ID, Term, centerID);
                                string firstItemType = new SalesForceDR().GetFirstItemType(dt);
                                if (firstItemType == null || firstItemType == "")
                                {
                                    firstItemType = "100000000029";
                                }
                                objpaymentModel.Payment_Item_Type = firstItemType;
                            }
                            else
                            {
                                objpaymentModel.Payment_Item_Type = "";
                            }
                            objpaymentModel.Transaction_Id = Transaction_Id;
                            objpaymentModel.Transaction_Date = Payment_Date;
                            objpaymentModel.Payment_Source = erp_res;
                            objpaymentModel.Total_Amount = "";
                            objlstpaymentModel.Add(objpaymentModel);
                            objpaymentModel = null;
                        }
                        // The filled lists are attached to this product's model before the fresh
                        // lists replace them. The order matters: reversing it would attach empty
                        // tables.
                        objapplicationmodel.Charge_Table = objlstChargeModel;
                        objapplicationmodel.Payment_Table = objlstpaymentModel;
                        objlstpaymentModel = new List<PaymentAutoModelANTHE>();
                        objlstChargeModel = new List<ChargeAutoModelANTHE>();
                        objapplicationmodel.ACSTExamMode = productDetails[i].ACSTExamMode;
                        objapplicationmodel.ACSTCenter = productDetails[i].ACSTCenter;
                        objchargemodel.Add(objapplicationmodel);
                    }
                    SFAdmissionProducdetailsANTHE objAdmissionProducdetails = new SFAdmissionProducdetailsANTHE();

                    #region First set
                    objAdmissionProducdetails.SDID = SDID;
                    string LeadPriority = ConfigurationManager.AppSettings["LeadPrioritySF"];
                    lsproductDetails.Add(objAdmissionProducdetails);
                    voucher_id = productDetails[i].AfterDiscountPrice;
                    #endregion
                    #region// With Payment
                    if (TransactionStatus.ToLower() == "success")
                    {
                        // The transaction is saved only for payments that are not offline, and
                        // this inner check requires RequestType to be exactly "Post". The outer
                        // checks ignore case, so "post" passes them but does not save the
                        // transaction.
                        if ((Payment_Mode == null || Payment_Mode.ToLower() != "offline") && RequestType == "Post" && TransactionStatus.ToLower() == "success")
                        {
                            string Result = SaveTransactionANTHE("1", FirstName, LastName, Email, productDetails[i].ProductVoucherId, productDetails[i].AfterDiscountPrice, Transaction_Id,
                                   "", "", Payment_Vendor, USID, "", SDID, centerID, classCourse, ProductId, Term, "", "", "", Payment_Date, PSID, ExamDate);
                            if (Result.Contains("@"))
                            {
                                string[] res = Result.Split('@');

                                // The second '@' part of the reply is stored as ret_opportunityId,
                                // or cleared when that part is empty. It fills the seventh field
                                // of the returned string.
                                if (!string.IsNullOrEmpty(res[1]))
                                {
                                    ret_opportunityId = res[1];
                                }
                                else
                                {
                                    ret_opportunityId = "";
                                }
                            }
                        }
                    }
                    #endregion
                }

                #region main add functionality block
                SalesForceBL obj = new SalesForceBL();
                PririroBL klaobj = new PririroBL();

                // ReturnPSID is set before the receipt and user steps, so the caller receives it
                // even if those steps throw.
                ReturnPSID = PSID;
                // The fee receipt is issued once for all products, only when the PSID has exactly
                // 11 characters, the request is exactly "Post" and the status is success. It
                // receives every application model collected in the loop.
                if (PSID != "" && RequestType == "Post" && PSID.Length == 11 && TransactionStatus.ToLower() == "success")
                {
                    BulkApplication objBulkApplication = new BulkApplication();
                    string res = objBulkApplication.FeeReceiptANTHE(PSID, USID, objchargemodel, category_career);

                }
                if (!string.IsNullOrEmpty(tb_skuid))
                {
                    if (PSID != "" && RequestType == "Post" && PSID.Length == 11)
                    {
                        // The password is the first letter of the first name in upper case, the
                        // second letter in lower case when there is one, "@", and the birth date
                        // as ddMMyyyy without hyphens. For example the first name "ab" gives "Ab@"
                        // followed by those eight digits. An unparseable DOB or an empty first
                        // name throws and ends in the outer catch.
                        DateTime date = DateTime.Parse(DOB);
                        string date1 = date.ToString("dd-MM-yyyy");
                        string dateWithoutHypen = date1.Replace("-", "");
                        string pwd = FirstName[0].ToString().ToUpper() + (FirstName.Length > 1 ? FirstName[1].ToString().ToLower() : "") + "@" + dateWithoutHypen;
                        klaobj.callDorvefenUserforAnthe(FirstName, ClassStudyingIn, Email, Mobile, "", pwd, "", Program, FirstName, LastName, 5, "Student", PSID, "", cls, tb_skuid);
                    }
                }

                #endregion

                var finalResult = new List<SFAdmissionResponseANTHE>();

                SFAdmissionResponseANTHE objAdmissionResponse = new SFAdmissionResponseANTHE();

                var productRes = new List<SFAdmissionResponseProductDetailANTHE>();
                try
                {

                    #region Update opportunity
                    // Opportunity handling runs only when an account ID is given. Every call
                    // passes the first product's Created_By and center, together with empty
                    // scholarship, quote and line lists.
                    if (!string.IsNullOrEmpty(SFDC_Account_Id))
                    {
                        SalesForceDR objOpp = new SalesForceDR();

                        List<Scholarship> objLstScholarship = new List<Scholarship>();
                        List<QuoteLine> objlstOpplineItem = new List<QuoteLine>();
                        List<LMSQuote> objlstLmsQuote = new List<LMSQuote>();
                        List<LMSOpprtunity> objlstLmsOpportunity = new List<LMSOpprtunity>();
                        for (i = 0; i < productDetails.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(productDetails[i].SDID))
                            {
                                if (!string.IsNullOrEmpty(PSID))
                                {
                                    // If no opportunity exists yet, PeopleSoftWithSDFC creates
                                    // one. If one exists, CheckOpportuinityERP chooses between
                                    // PeopleSoftWithSDFCUpdate and PeopleSoftWithSDFCUpdatedata.
                                    // Only the last call has no local try, so its exceptions reach
                                    // the handler below.
                                    bool status = objOpp.CheckOpportuinity(SFDC_Account_Id, USID.Trim(), PSID);
                                    if (!status)
                                    {
                                        try
                                        {
                                            string opp_result = obj.PeopleSoftWithSDFC(productDetails[0].Created_By, USID.Trim(), PSID, SFDC_Account_Id, productDetails[i].EVTELIO_OpportunityId, objOpp.GetErpCenter(productDetails[0].CenterId), productDetails[i].ERPCourseId, Term, "", "Normal", "", "", productDetails[i].SDID, "", objlstLmsOpportunity, objlstLmsQuote, objlstOpplineItem, objLstScholarship, ClassValue);
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                    }
                                    else if (status)
                                    {
                                        OpportunityId = productDetails[i].EVTELIO_OpportunityId;
                                        bool stat = objOpp.CheckOpportuinityERP(SFDC_Account_Id, productDetails[i].EVTELIO_OpportunityId, USID.Trim(), PSID);
                                        if (!stat)
                                        {
                                            try
                                            {
                                                string opp_result = obj.PeopleSoftWithSDFCUpdate(productDetails[0].Created_By, USID.Trim(), PSID, SFDC_Account_Id, productDetails[i].EVTELIO_OpportunityId, objOpp.GetErpCenter(productDetails[0].CenterId), productDetails[i].ERPCourseId, Term, "", "Normal", "", "", productDetails[i].SDID, "", objlstLmsOpportunity, objlstLmsQuote, objlstOpplineItem, objLstScholarship, ClassValue);
                                            }

                                            catch (Exception ex)
                                            {
                                            }
                                        }

                                        else
                                        {
                                            string opp_result = obj.PeopleSoftWithSDFCUpdatedata(productDetails[0].Created_By, USID.Trim(), PSID, SFDC_Account_Id, productDetails[i].EVTELIO_OpportunityId, objOpp.GetErpCenter(productDetails[0].CenterId), productDetails[i].ERPCourseId, Term, "", "Normal", "", "", productDetails[i].SDID, "", objlstLmsOpportunity, objlstLmsQuote, objlstOpplineItem, objLstScholarship, ClassValue);
                                        }
                                    }
                                }
                            }
                        }


                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Logs under the main-error label and rethrows. The outer handler then records
                    // the error too, so such a failure is written twice.
                    ExLog.SaveExLog("AdmissionANTHE-Main-Error_" + MethodBase.GetCurrentMethod().Name, ex, sVoucherId);
                    throw ex;
                }

            }

            catch (Exception ee)
            {
                SalesForceDR objRecords = new SalesForceDR();
                // Records the inner exception, message and stack trace under the USID, with
                // "Error_" plus the voucher ID. No exception leaves the method from here, so the
                // summary below is built from whatever values had been reached.
                objRecords.InsertBulkrecords(USID, ee.InnerException + "-" + ee.Message.ToString() + ee.StackTrace, USID, "Error_" + sVoucherId);
            }

            // Double quotes in the ERP response are escaped with a backslash so the string can be
            // embedded in JSON text. A null ERPResponse becomes an empty string.
            objLMSLeadresponse.message = USID + '@' + SDID + '@' + PSID + '@' + admission.ApplicationNo + '@' + SFDC_Account_Id + '@' + OpportunityId + '@' + ret_opportunityId + '@' + (admission.ERPResponse ?? "").Replace("\"", "\\\"");
            return objLMSLeadresponse.message;
        }

		#endregion
	}
}
