/*
 * Records a student admission in the LMS and in a CRM, then optionally issues a fee receipt and
 * sets up the student's vendor and login accounts. Each product in ProductDetails goes through the
 * same steps: name normalisation, an LMS save through CallSaveStudentLMSAdmission, parsing of the
 * '@'-separated reply, mapping of stream, class and centre to codes, and, for successful "post"
 * requests, an ApplicationModel with charge and payment rows. After the loop a single
 * SFAdmissionRequest carrying every product is serialised and sent through
 * SalesForceBL.AdmissionFormIW, and its JSON reply drives the student mapping inserts and the
 * PeopleSoftWithSDFC calls. USID, PSID, FirstName, LastName and ClassStudyingIn are reassigned
 * inside the loop, so later steps see the values left by the last product. Any exception is
 * written through InsertBulkrecords and is not rethrown.
 */
#region USING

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
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Xml.Linq;

#endregion USING

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {       
        /// <summary>
        /// Most arguments are forwarded unchanged to the LMS call or copied onto the CRM request.
        /// RequestType is compared three ways: case-insensitively against "post" for building
        /// applications, exactly against "Pre" for the transaction bypass, and exactly against
        /// "Post" for the receipt flow. A value of "POST", for example, builds applications but
        /// skips the receipt flow. When lmsArgs is null, no exam location is written onto the
        /// products.
        /// </summary>
        private void SaveAdmissionInLMSandSF(string USID, string FirstName, string LastName, string Mobile, string Email, string DOB, string Gender, string FatherName,
            string MotherName, string FatherNumber, string SchoolName, string FatherOccupation, string Payment_Mode, string Payment_Url, string Instalment_Tenure,
            string Transaction_Id, string Payment_Date, string Payment_Type, string Transaction_Amount, string Payment_Vendor, string VoucherId, string Paymnent_Link_Id,
            string RequestCallBackUrl, string Website_Order_Id, List<AdmissionProducdetails> ProductDetails, List<StudentAddressBySdid> Address, string FatherEmail,
            string RequestType, string PSID, string ClassStudyingIn, string TransactionStatus, string RegisteredEmail, string RegisteredMobile, string RegisteredPwd,  string SsoUsername = null
, string mnUid = "", string status = "", string WebUid = "", string WebEngageId = "", string WhatsAppPhone = "", string WhatsAppFlag = "", LMSExtraArgs lmsArgs = null)
        {

            // Lookup helper used after the LMS call to turn stream, centre, course, term and class
            // values into the codes the CRM product expects.
            DorveFenDR _tbyte;
            _tbyte = new DorveFenDR();
            List<AdmissionProducdetails> lstProduct = new List<AdmissionProducdetails>();
            // Filled only after the loop, once every product has been added to SFProductlist.
            SFAdmissionRequest SFRequest = new SFAdmissionRequest();
            List<SFAdmissionProducdetails> SFProductlist = new List<SFAdmissionProducdetails>();
            List<SFStudentAddressBySdid> lstAddress = new List<SFStudentAddressBySdid>();
            SFStudentAddressBySdid SFAddress = new SFStudentAddressBySdid();
            // These holders are reassigned per product. lstCharges and lstPayment accumulate rows
            // for the current product and are replaced with fresh lists once they are attached to
            // its ApplicationModel.
            List<Discount> ListDiscount = new List<Discount>();
            Discount discount = new Discount();
            List<Installment> ListInstallment = new List<Installment>();
            Installment Installment = new Installment();
            List<AdmissionResponse> admissionResponseList = new List<AdmissionResponse>();
            AdmissionResponse admissionResponse = new AdmissionResponse();
            List<ApplicationModel> lstApplication = new List<ApplicationModel>();
            ApplicationModel objApplication = new ApplicationModel();
            List<ChargeAutoModel> lstCharges = new List<ChargeAutoModel>();
            ChargeAutoModel objCharges = new ChargeAutoModel();
            List<PaymentAutoModel> lstPayment = new List<PaymentAutoModel>();
            PaymentAutoModel objPayment = new PaymentAutoModel();
            LorrinexDigitalDR _data;
            _data = new LorrinexDigitalDR();
            // List is a reference type, so lstProduct and ProductDetails are the same list object.
            // The edits below to ExamLocationInfo, ERPCourseId and Concession_on_exam_fees are
            // therefore visible through ProductDetails, and the list allocated a few lines above
            // is discarded.
            lstProduct = ProductDetails;
            string BatchStartTime_Selected = "";
            string BatchEndTime_Selected = "";
            // 'T' until some product supplies InstallmentDetails or has its installments computed,
            // then 'F'. It is never reset between products, so one product with installments
            // leaves 'F' for all later ones. A voucher containing "EPMR" forces 'E' before
            // FeeReceipt.
            char isInstallment = 'T';
            string classselected = "";
            string TermId = "";
            // The voucher id doubles as the tag passed to every ExLog.SaveExLog call and to the
            // final error record.
            string AppType = VoucherId;
            string stream = "";
            // Only the first product's stream is kept here, and it is passed to
            // callVendorCreateUpdateAPI. An empty product list leaves it "".
            if (lstProduct.Count >= 1)
                stream = lstProduct[0].Stream;

            // Gets one centre code per product, duplicates included. The receipt flow later
            // reduces it to a distinct comma-separated mail key.
            List<string> SavedCareerList = new List<string>();
            string Source = "";
            // Overwritten on every pass, so it ends with the last product's centre code. The mail
            // calls use it in lower case.
            string RCCModiContribution = "";

            try
            {
                // Every step from the LMS save to the CRM product row runs once per product, in
                // list order.
                for (int j = 0; j < lstProduct.Count; j++)
                {
                    // Itutor products keep the batch times of the previous non-Itutor product, or
                    // "" when none came before them.
                    if (lstProduct[j].ApplicationType != "Itutor")
                    {
                        BatchStartTime_Selected = lstProduct[j].ProductBatchStartTime;
                        BatchEndTime_Selected = lstProduct[j].ProductBatchEndTime;
                    }

                    // Builds "city, state, centre" from lmsArgs and stores it on the product. The
                    // CRM product row later copies it.
                    if (lmsArgs != null) lstProduct[j].ExamLocationInfo = lmsArgs.Exam_City
                                                + ", " + lmsArgs.Exam_State
                                                + ", " + lmsArgs.Exam_Center;

                    string Term = lstProduct[j].Term;
                    string ClassCourse = lstProduct[j].ClassCourse;
                    // Overwrites the parameter on each pass, so the CRM request and the vendor
                    // call get the last product's class.
                    ClassStudyingIn = ClassCourse;
                    string CenterId = lstProduct[j].CenterId;
                    // Defaults for a centre matching no code below: the live LMS source and centre
                    // code "RCC".
                    string applicationSource = WebConfigurationManager.AppSettings["LMS_Source_LorrinexLive"].ToString();
                    string center = "RCC";
                    // flag becomes true for ITUT/ICON products whose discount categories appear in
                    // DigitalConcessionCategory. It then decides the exam-fee concession and
                    // whether exam-fee installments are discounted. AavailDis is a per-product
                    // string switch that flips to "true" when the default charge row is added.
                    bool flag = false;
                    string AavailDis = "false";
                    // "007" is tested first and excludes the others. The later tests are
                    // independent, so the last match wins: a CenterId containing both "006" and
                    // "521" ends as "PRIM".
                    if (CenterId.Contains("007"))
                    {
                        applicationSource = WebConfigurationManager.AppSettings["LMS_Source_ItutWeb"].ToString();
                        center = "ITUT";
                    }
                    else
                    {
                        if (CenterId.Contains("006"))
                        {
                            center = "ICON";
                        }
                        if (CenterId.Contains("005"))
                        {
                            center = "DLP";
                        }
                        if (CenterId.Contains("521"))
                        {
                            center = "PRIM";
                        }
                    }

                    RCCModiContribution = center;
                    SavedCareerList.Add(center);

                    //ERP Course Mapping
                    string professionalCourse = lstProduct[j].ProductId;
                    string ERP_ProductId = lstProduct[j].ProductId;
                    string _streamValue = "";
                    string _streamData = "";
                    string _productValue = "";
                    string _centerData = CenterId;
                    // The returned list is read by position: stream, product and term fields.
                    // Fewer than three entries leaves all three blank before the stream mapping
                    // lookup.
                    List<string> lstErpCourseType = _kltdr.GetErpCourseType(professionalCourse, Term, ClassCourse, _centerData);
                    string _streamFieldother = "";
                    string _productFieldother = "";
                    string _termFieldother = "";

                    TermId = Term;
                    if (lstErpCourseType != null && lstErpCourseType.Count > 2)
                    {
                        _streamFieldother = lstErpCourseType[0];
                        _productFieldother = lstErpCourseType[1];
                        _termFieldother = lstErpCourseType[2];
                    }
                    // The same mapped value serves as the stream and the product value. The CRM
                    // stream below falls back to the product's own stream when this mapping
                    // returns "0".
                    _streamValue = _kltdr.GetStreamMapping(_streamFieldother, Term, _termFieldother, _productFieldother);
                    _productValue = _streamValue;
                    // The original ProductId is kept as the ERP course id. The response handling
                    // reads it back by index.
                    lstProduct[j].ERPCourseId = ERP_ProductId;
                    // Splits on single spaces and keeps only the first two words: "Ab Cd Ef"
                    // becomes first "Ab", last "Cd". A one-word name gets "." when LastName is
                    // blank. A one-character first name absorbs LastName: "A" with "Kumar" becomes
                    // "AKumar" and ".". FirstName is reassigned, so later products split the
                    // already-normalised value.
                    var arrName = FirstName.Split(' ');

                    if (arrName.Count() > 1)
                    {
                        FirstName = arrName[0].ToString();
                        LastName = arrName[1].ToString();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(LastName) || string.IsNullOrWhiteSpace(LastName))
                        {
                            LastName = ".";
                        }
                        else
                        {
                            // The character count of the single word decides the merge, so only
                            // one-letter first names are joined with the last name.
                            if (arrName[0].Count() == 1)
                            {
                                FirstName = FirstName + LastName;
                                LastName = ".";
                            }
                        }
                    }
                    
                    // Returns a string that the code below reads as '@'-separated parts: USID,
                    // SDID, an unread third part, and optionally PSID.
                    string UID_DATA = CallSaveStudentLMSAdmission(USID, lstProduct[j].SDID, FirstName, LastName, Mobile, Email,
                       ClassStudyingIn, lstProduct[j].Stream, CenterId, lstProduct[j].ApplicationType,
                       ERP_ProductId, lstProduct[j].SubscriptionId, lstProduct[j].SubscriptionType, lstProduct[j].ProductBatchStartTime,
                        lstProduct[j].ProductBatchDate,
                        lstProduct[j].UtmSource, lstProduct[j].UtmId, lstProduct[j].UtmMedium, lstProduct[j].UtmCampaign, lstProduct[j].GCLID,
                        lstProduct[j].UtmOther1, lstProduct[j].UtmOther2, lstProduct[j].UtmOther3, lstProduct[j].CampaignId, TermId, RequestCallBackUrl, ClassCourse,
                        _centerData, lstProduct[j].ProductBatchDate, BatchStartTime_Selected, BatchEndTime_Selected, FatherEmail, Address, RequestType,
                    PSID, _streamData, _productValue, applicationSource, FatherName, DOB, Gender, lstProduct[j].ProductVoucherId, FatherNumber, WhatsAppPhone, WhatsAppFlag,
                        MotherName);
                    string sdid = "";
                    string erpproduct_id = lstProduct[j].ProductId;

                    // Without an '@' the reply yields no SDID. sdid stays "", no AdmissionResponse
                    // is added, and the CRM product and application are still built with an empty
                    // SDID.
                    if (UID_DATA.Contains("@"))
                    {

                        String[] resultKeys = UID_DATA.Split('@');

                        if (resultKeys.Count() > 1)
                        {
                            sdid = resultKeys[1].ToString();
                            erpproduct_id = lstProduct[j].ProductId;

                            admissionResponse = new AdmissionResponse();
                            admissionResponse.ProductNID = lstProduct[j].ProductId;
                            admissionResponse.USID = resultKeys[0].ToString();
                            // The returned USID replaces the caller's value. It is the one used by
                            // later products, the CRM request, the mapping inserts and the error
                            // record.
                            USID = resultKeys[0].ToString();
                            admissionResponse.SDID = resultKeys[1].ToString();
                            admissionResponse.PSID = resultKeys.Length > 3 ? resultKeys[3].ToString() : "";

                            // PSID changes only when a non-empty fourth part comes back, so a
                            // later product's shorter reply keeps the earlier PSID.
                            if (resultKeys.Length > 3 && resultKeys[3].ToString() != "") PSID = resultKeys[3].ToString();

                            admissionResponseList.Add(admissionResponse);
                        }
                    }

                    // The stream returned by the lookup is replaced by the product's own Stream
                    // when the mapping returned "0".
                    string streamFinal = _tbyte.GetStream(_productValue);
                    if (_streamValue == "0")
                        streamFinal = lstProduct[j].Stream;
                    string _streamSDFC = "";
                    string _carrierSDFC = "";

                    // Only Medical, Engineering and Foundation(s) get a carrier code. Any other
                    // stream passes "" to getSDFCStream.
                    if (streamFinal == "Medical")
                    {
                        _carrierSDFC = "SOM";
                    }
                    else if (streamFinal == "Engineering")
                    {
                        _carrierSDFC = "SOE";
                    }
                    else if (streamFinal == "Foundations" || streamFinal == "Foundation")
                    {
                        _carrierSDFC = "SOF";
                    }


                    // Folds the many spellings of a class into a CRM label and a numeric class.
                    // "XI Pass" maps to 12, just as "X Pass" maps to 11. An unmatched value leaves
                    // classselected at the previous product's number, because it is declared
                    // outside the loop, and "" on the first product.
                    switch (ClassCourse)
                    {
                        case "XIIth Pass":
                        case "XII Pass":
                        case "X11 Pass":
                        case "12th Pass":
                        case "13":
                            _streamSDFC = "XIIth Passout";
                            classselected = "13";
                            break;

                        case "XIIth":
                        case "X11th":
                        case "XII Studying":
                        case "XIIth Studying":
                        case "XI Pass":
                        case "12th":
                        case "12":
                            _streamSDFC = "XII";
                            classselected = "12";
                            break;

                        case "XIth":
                        case "X1th":
                        case "XI Studying":
                        case "X Pass":
                        case "11th":
                        case "11":
                            _streamSDFC = "XI";
                            classselected = "11";
                            break;

                        case "Xth Studying":
                        case "Xth":
                        case "X":
                        case "10th":
                        case "10":
                            _streamSDFC = "X";
                            classselected = "10";
                            break;

                        case "IXth":
                        case "1Xth":
                        case "IXth Studying":
                        case "9th":
                        case "9":
                            _streamSDFC = "IX";
                            classselected = "9";
                            break;


                        case "VIIIth":
                        case "V111th":
                        case "VIIIth Studying":
                        case "8th":
                        case "8":
                            _streamSDFC = "VIII";
                            classselected = "8";
                            break;

                        case "VIIth":
                        case "V11th":
                        case "VIIth Studying":
                        case "7th":
                        case "7":
                            _streamSDFC = "VII";
                            classselected = "7";
                            break;
                    }

                    // Centres containing "006" always use career "ICON", overriding the value from
                    // the ERP course lookup. The ITUT/ICON concession logic and the lead priority
                    // depend on this career.
                    if (lstProduct[j].CenterId.Contains("006"))
                    {
                        _streamFieldother = "ICON";
                    }

                    // A null InstallmentDetails here means installments may be computed from the
                    // fee table further down.
                    ListDiscount = lstProduct[j].DiscountDetails;
                    ListInstallment = lstProduct[j].InstallmentDetails;
                    if (ListInstallment != null)
                    {
                        isInstallment = 'F';
                    }

                    // Applications, and with them fee receipts, are built only for a successful
                    // post request; both checks ignore case.
                    if (RequestType.ToLower() == "post" && TransactionStatus.ToLower() == "success")
                    {
                        // An empty transaction id is looked up by USID and voucher, and Source
                        // defaults to "PU" only here. When the caller supplies an id, Source keeps
                        // its earlier value, "" at first.
                        if (string.IsNullOrEmpty(Transaction_Id))
                        {
                            DataTable dtTransaction = _kltdr.GetTransactionId(USID, lstProduct[j].ProductVoucherId);
                            if (dtTransaction != null && dtTransaction.Rows.Count >= 1)
                            {
                                Transaction_Id = dtTransaction.Rows[0]["TransactionId"].ToString();
                                Source = dtTransaction.Rows[0]["ERPSource"].ToString();
                            }
                            if (string.IsNullOrEmpty(Source))
                            {
                                Source = "PU";
                            }
                        }

                        // One ApplicationModel per product, carrying the SDID, ERP course, campus
                        // from GetERPCampus, and concession and approval fields copied from the
                        // product.
                        SalesForceDR _salesForceDR = new SalesForceDR();
                        objApplication = new ApplicationModel();
                        objApplication.SDID = sdid;
                        objApplication.Institution = "EVTELIO1";
                        objApplication.Career = _streamFieldother;
                        objApplication.Term = TermId;
                        objApplication.Campus = _salesForceDR.GetERPCampus(CenterId);
                        objApplication.Course_Id = erpproduct_id;
                        objApplication.Concession_on_tuition_fees = lstProduct[j].Concession_on_tuition_fees;
                        objApplication.Concession_on_technology = lstProduct[j].Concession_on_technology;
                        objApplication.Concession_on_admission = lstProduct[j].Concession_on_admission;

                        // For ITUT or ICON careers the exam-fee concession follows the discount
                        // categories. With no category in DigitalConcessionCategory, "N" becomes
                        // "Y". With a matching category it is forced to "N". Other careers keep
                        // the product's value.
                        if (_streamFieldother.ToUpper() == "ITUT" || _streamFieldother.ToUpper() == "ICON")
                        {
                            if (ListDiscount != null || AavailDis == "true")
                            {
                                if (AavailDis == "false")
                                {
                                    for (int x = 0; x < ListDiscount.Count; x++)
                                    {
                                        // This is a substring test of the category against the
                                        // whole configured string, not a match against a list.
                                        if (ConfigurationManager.AppSettings["DigitalConcessionCategory"].ToString().Contains(ListDiscount[x].ConcesssionCategory))
                                        {
                                            flag = true;
                                        }
                                    }
                                }
                            }
                            if (!flag)
                            {
                                if (lstProduct[j].Concession_on_exam_fees == "N")
                                {
                                    lstProduct[j].Concession_on_exam_fees = "Y";
                                }
                            }
                            else
                            {
                                lstProduct[j].Concession_on_exam_fees = "N";
                            }
                        }

                        objApplication.Concession_on_exam_fees = lstProduct[j].Concession_on_exam_fees;
                        objApplication.Concession_on_registration = lstProduct[j].Concession_on_registration;
                        objApplication.APPROVAL_LEVEL1 = lstProduct[j].APPROVAL_LEVEL1;
                        objApplication.APPROVAL_LEVEL2 = lstProduct[j].APPROVAL_LEVEL2;
                        objApplication.APPROVAL_LEVEL3 = lstProduct[j].APPROVAL_LEVEL3;
                        objApplication.LearntronBatchId = lstProduct[j].LearntronBatchId;
                        objApplication.LearntronSKU = lstProduct[j].LearntronSKU;
                        objApplication.TBSKU = lstProduct[j].TBSKU;
                        objApplication.WizIqSku = lstProduct[j].WizIqSku;
                        objApplication.ClassCourse = lstProduct[j].ClassCourse;
                        objApplication.Stream = lstProduct[j].Stream;
                        objApplication.mnSku = lstProduct[j].mnSku;
                        objApplication.BatchDate = lstProduct[j].ProductBatchDate;
                        objApplication.BatchTiming = lstProduct[j].ProductBatchTime;

                        // The sum of every DiscountAmount that parses as a decimal. Unparseable
                        // amounts add nothing. It is used as a percentage on discounted
                        // installment items.
                        decimal TotalDiscount = 0;
                        // With no discounts but an installment marker of 'F', one fixed default
                        // charge row is added and AavailDis is set to "true". The per-discount
                        // loop below is then skipped, while installment computation can still run.
                        if ((ListDiscount == null || ListDiscount.Count == 0) && isInstallment == 'F')
                        {
                            AavailDis = "true";
                            objCharges = new ChargeAutoModel();
                            objCharges.Item_Type = "";
                            objCharges.Category = "CIC";
                            objCharges.Sub_Category = "14";
                            objCharges.Sub_Sub_Category = "74";
                            objCharges.Discount_Percentage = "0.01";
                            lstCharges.Add(objCharges);
                        }

                        if (ListDiscount != null || AavailDis == "true")
                        {
                            if (AavailDis == "false")
                            {
                                for (int x = 0; x < ListDiscount.Count; x++)
                                {
                                    objCharges = new ChargeAutoModel();
                                    objCharges.Item_Type = "";
                                    objCharges.Category = ListDiscount[x].ConcesssionCategory;
                                    objCharges.Sub_Category = ListDiscount[x].ConcesssionSubCategory;
                                    objCharges.Sub_Sub_Category = ListDiscount[x].ConcesssionSubSubCategory;
                                    // A non-numeric sub-sub-category throws here, and the outer
                                    // catch ends the whole admission.
                                    int subSubCategory = Convert.ToInt32(ListDiscount[x].ConcesssionSubSubCategory);
                                    // Only the four listed sub-sub-category codes carry the
                                    // discount amount into Discount_Percentage. Every other code
                                    // sends "0", although TotalDiscount still includes its amount.
                                    objCharges.Discount_Percentage = (subSubCategory == 74 || subSubCategory == 614 || subSubCategory == 588 || subSubCategory == 75)
                                        ? ListDiscount[x].DiscountAmount : "0";
                                    lstCharges.Add(objCharges);
                                    decimal discountValue = 0;
                                    if (decimal.TryParse(ListDiscount[x].DiscountAmount, out discountValue))
                                    {
                                        TotalDiscount += discountValue;
                                    }
                                }
                            }

                            // Installments are built from the stored fee table only when the
                            // product brought none.
                            if (ListInstallment == null)
                            {
                                DataTable dtInstallment = _kltdr.GetInstallmentData(erpproduct_id, TermId, CenterId);
                                // Newtonsoft writes a DataTable as an array of row objects keyed
                                // by column name, so the InstallTbl property names must match the
                                // table's column names for this round trip to fill them.
                                string installmentJson = JsonConvert.SerializeObject(dtInstallment);
                                List<InstallTbl> lstInstallTbl = JsonConvert.DeserializeObject<List<InstallTbl>>(installmentJson);
                                // A percentage read from configuration; a missing or non-numeric
                                // setting throws into the outer catch.
                                decimal TaxValue = Convert.ToDecimal(WebConfigurationManager.AppSettings["TaxValue"].ToString());
                                List<Installment> lstNewInstallment = new List<Installment>();
                                foreach (InstallTbl installTbl in lstInstallTbl)
                                {
                                    try
                                    {
                                        Installment installmentItem = new Installment();
                                        // ICON and ITUT centres discount tuition-fee items, and
                                        // also exam-fee items when no digital category matched.
                                        if (CenterId.Contains("006") || CenterId.Contains("007"))
                                        {
                                            if (installTbl.DESCR.Contains("Tuition Fee") || (installTbl.DESCR.Contains("Exam Fee") && !flag))
                                            {
                                                // Example: AMOUNT 10000, TotalDiscount 10 and
                                                // TaxValue 18 give discount 1000, 9000 after
                                                // discount, tax 1620 and a final 10620. Math.Round
                                                // with no mode rounds halves to even, so a tax of
                                                // 162.5 becomes 162.
                                                decimal Amount = decimal.Parse(installTbl.AMOUNT);
                                                decimal DiscountAmount = Amount * TotalDiscount / 100;
                                                decimal AmountAfterDiscount = Amount - DiscountAmount;
                                                decimal TaxAmount = Math.Round(AmountAfterDiscount * TaxValue / 100);
                                                decimal FinalAmount = Math.Round(AmountAfterDiscount + TaxAmount);
                                                installmentItem.InstallmentAmount = Amount.ToString();
                                                installmentItem.Discount = TotalDiscount.ToString();
                                                installmentItem.AmountAfterDiscount = FinalAmount.ToString();
                                                installmentItem.Itemtype = installTbl.ITEM_TYPE;
                                                installmentItem.ItemTypeName = installTbl.DESCR;
                                                installmentItem.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                // Undiscounted items report AMOUNT_TOTAL as both the
                                                // original and the final amount, with "0.0" as the
                                                // discount.
                                                installmentItem.InstallmentAmount = installTbl.AMOUNT_TOTAL;
                                                installmentItem.Discount = "0.0";
                                                installmentItem.AmountAfterDiscount = installTbl.AMOUNT_TOTAL;
                                                installmentItem.Itemtype = installTbl.ITEM_TYPE;
                                                installmentItem.ItemTypeName = installTbl.DESCR;
                                                installmentItem.IsDiscount = false.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Other centres discount tuition-fee and classroom
                                            // items. A classroom item also sets the application's
                                            // exam-fee concession to "Y", replacing the value
                                            // assigned above.
                                            if (installTbl.DESCR.Contains("Tuition Fee") || installTbl.DESCR.Contains("Classroom"))
                                            {
                                                if (installTbl.DESCR.Contains("Classroom"))
                                                    objApplication.Concession_on_exam_fees = "Y";
                                                decimal Amount = decimal.Parse(installTbl.AMOUNT);
                                                decimal DiscountAmount = Amount * TotalDiscount / 100;
                                                decimal AmountAfterDiscount = Amount - DiscountAmount;
                                                decimal TaxAmount = Math.Round(AmountAfterDiscount * TaxValue / 100);
                                                decimal FinalAmount = Math.Round(AmountAfterDiscount + TaxAmount);
                                                installmentItem.InstallmentAmount = Amount.ToString();
                                                installmentItem.Discount = TotalDiscount.ToString();
                                                installmentItem.AmountAfterDiscount = FinalAmount.ToString();
                                                installmentItem.Itemtype = installTbl.ITEM_TYPE;
                                                installmentItem.ItemTypeName = installTbl.DESCR;
                                                installmentItem.IsDiscount = true.ToString();
                                            }
                                            else
                                            {
                                                installmentItem.InstallmentAmount = installTbl.AMOUNT_TOTAL;
                                                installmentItem.Discount = "0.0";
                                                installmentItem.AmountAfterDiscount = installTbl.AMOUNT_TOTAL;
                                                installmentItem.Itemtype = installTbl.ITEM_TYPE;
                                                installmentItem.ItemTypeName = installTbl.DESCR;
                                                installmentItem.IsDiscount = false.ToString();
                                            }
                                        }
                                        lstNewInstallment.Add(installmentItem);
                                        // Reassigned each row, so after the loop it holds every
                                        // computed row. An empty fee table leaves it null, which
                                        // produces the single blank payment row below.
                                        ListInstallment = lstNewInstallment;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A row whose AMOUNT does not parse is logged with the
                                        // voucher and rethrown, so the outer catch ends the
                                        // admission.
                                        ExLog.SaveExLog("//Calculate discount in PostOrder_" + MethodBase.GetCurrentMethod().Name, ex, VoucherId);
                                        throw ex;
                                    }
                                }
                            }
                        }

                        // One payment row per installment. Each row carries the shared transaction
                        // id, date and source, and that installment's final amount.
                        if (ListInstallment != null)
                        {
                            isInstallment = 'F';
                            for (int n = 0; n < ListInstallment.Count; n++)
                            {
                                objPayment = new PaymentAutoModel();
                                objPayment.Payment_Item_Type = ListInstallment[n].Itemtype;
                                objPayment.Transaction_Id = Transaction_Id;
                                objPayment.Transaction_Date = Payment_Date;
                                objPayment.Payment_Source = Source;
                                objPayment.Total_Amount = ListInstallment[n].AmountAfterDiscount;
                                lstPayment.Add(objPayment);
                            }
                        }
                        else
                        {
                            // Without installments a single payment row is sent, with an empty
                            // item type and an empty amount.
                            objPayment = new PaymentAutoModel();
                            objPayment.Payment_Item_Type = "";
                            objPayment.Transaction_Id = Transaction_Id;
                            objPayment.Transaction_Date = Payment_Date;
                            objPayment.Payment_Source = Source;
                            objPayment.Total_Amount = "";
                            lstPayment.Add(objPayment);
                            objPayment = null;
                        }

                        // The lists are attached and then replaced. Without the replacement the
                        // next product's charges and payments would be appended to this
                        // application's lists.
                        objApplication.Charge_Table = lstCharges;
                        objApplication.Payment_Table = lstPayment;
                        lstPayment = new List<PaymentAutoModel>();
                        lstCharges = new List<ChargeAutoModel>();
                        objApplication.ACSTExamMode = lstProduct[j].ACSTExamMode;
                        objApplication.ACSTCenter = lstProduct[j].ACSTCenter;
                        lstApplication.Add(objApplication);
                    }

                    // A CRM product row is built for every product, whatever the request type or
                    // transaction status.
                    SFAdmissionProducdetails SFProduct = new SFAdmissionProducdetails();
                    SFProduct.SDID = sdid;
                    SFProduct.Stream = _tbyte.getSDFCStream(_carrierSDFC);
                    SFProduct.CenterId = _tbyte.getBranch(CenterId);
                    SFProduct.ProductId = _tbyte.getErpCourse(ERP_ProductId, TermId, classselected, CenterId);
                    SFProduct.ProductBatchDate = lstProduct[j].ProductBatchDate;
                    SFProduct.ProductBatchStartTime = BatchStartTime_Selected;
                    SFProduct.ProductBatchEndTime = BatchEndTime_Selected;
                    SFProduct.Term = _tbyte.getTermsfromid(TermId);
                    SFProduct.ClassCourse = _tbyte.GetClassSalesForce(ClassCourse);

                    // The configured priority applies only to careers other than DLP, RCC, ITUT,
                    // ICON and PRIM, which get fixed values.
                    string _leadpriority = ConfigurationManager.AppSettings["LeadPrioritySF"];
                    if (_streamFieldother.ToLower() == "dlp")
                    {
                        _leadpriority = "8";
                    }
                    else if (_streamFieldother.ToLower() == "rcc")
                    {
                        _leadpriority = "1";
                    }
                    else if (_streamFieldother.ToLower() == "itut" || _streamFieldother.ToLower() == "icon")
                    {
                        _leadpriority = "2";
                    }
                    else if (_streamFieldother.ToLower() == "prim")
                    {
                        _leadpriority = "11";
                    }

                    SFProduct.Lead_Priority = _leadpriority;
                    SFProduct.GCLID = lstProduct[j].GCLID;
                    SFProduct.UtmSource = lstProduct[j].UtmSource;
                    SFProduct.UtmMedium = lstProduct[j].UtmMedium;
                    SFProduct.UtmCampaign = lstProduct[j].UtmCampaign;
                    SFProduct.UtmOther1 = lstProduct[j].UtmOther1;
                    SFProduct.UtmOther2 = lstProduct[j].UtmOther2;
                    SFProduct.UtmOther3 = lstProduct[j].UtmOther3;
                    SFProduct.CampaignId = lstProduct[j].CampaignId;
                    SFProduct.ProductPrice = lstProduct[j].ProductPrice;
                    SFProduct.TotalDiscountAmount = lstProduct[j].TotalDiscountAmount;
                    SFProduct.AfterDiscountPrice = lstProduct[j].AfterDiscountPrice;
                    SFProduct.AcadPlan = lstProduct[j].AcadPlan;
                    SFProduct.AcadPrgm = lstProduct[j].AcadPrgm;
                    SFProduct.IsApplication = lstProduct[j].IsApplication;
                    SFProduct.ApplicationNumber = lstProduct[j].ApplicationNumber;
                    SFProduct.Created_By = lstProduct[j].Created_By;
                    // Local time is passed through ConvertTimetoTimeZone, and any '.' in its
                    // result is changed to ':'. The inquiry date uses the local date without
                    // conversion.
                    SFProduct.Created_date = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Replace(".", ":");
                    SFProduct.Inquiry_Date = DateTime.Now.ToString("yyyy-MM-dd");
                    SFProduct.Follow_up_date = ConvertTimetoTimeZone(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Replace(".", ":");
                    // ITUT/ICON careers get the digital inquiry type and others get "Outbound". A
                    // voucher containing "epmr" in any case overrides both.
                    if (_streamFieldother.ToLower().Contains("itut") || _streamFieldother.ToLower().Contains("icon"))
                    {
                        SFProduct.InquiryType = "Integrated-Digital Website";
                    }
                    else
                    {
                        SFProduct.InquiryType = "Outbound";
                    }

                    if (VoucherId.ToLower().Contains("epmr"))
                    {
                        SFProduct.InquiryType = "House Visit";
                    }
                    
                    SFProduct.Source = lstProduct[j].Source;
                    SFProduct.Career = _tbyte.GetSDFCAcadCarrer(_streamFieldother);
                    SFProduct.Lead_Type = "Normal";
                    SFProduct.Selling_Branch = _tbyte.getBranch(lstProduct[j].CenterId);
                    #region addconcession
                    SFProduct.Concession_on_tuition_fees = lstProduct[j].Concession_on_tuition_fees;
                    SFProduct.Concession_on_technology = lstProduct[j].Concession_on_technology;
                    SFProduct.Concession_on_admission = lstProduct[j].Concession_on_admission;
                    SFProduct.Concession_on_exam_fees = lstProduct[j].Concession_on_exam_fees;
                    SFProduct.Concession_on_registration = lstProduct[j].Concession_on_registration;
                    SFProduct.DiscountDetails = lstProduct[j].DiscountDetails;
                    SFProduct.InstallmentDetails = lstProduct[j].InstallmentDetails;
                    SFProduct.APPROVAL_LEVEL1 = lstProduct[j].APPROVAL_LEVEL1;
                    SFProduct.APPROVAL_LEVEL2 = lstProduct[j].APPROVAL_LEVEL2;
                    SFProduct.APPROVAL_LEVEL3 = lstProduct[j].APPROVAL_LEVEL3;
                    SFProduct.TotalProductPrice = lstProduct[j].TotalProductPrice;
                    SFProduct.OriginalInstallmentAmount = lstProduct[j].OriginalInstallmentAmount;
                    SFProduct.ExamLocationInfo = lstProduct[j].ExamLocationInfo;
                    #endregion addconcession
                    SFProductlist.Add(SFProduct);

                    // Online payments on a "Pre" request record the transaction directly, per
                    // product, using that product's voucher and discounted price.
                    if (Payment_Mode.ToLower() != "offline" && RequestType == "Pre")
                    {
                        String strTrnResult = SaveTransactionWithLMSByPass("1", FirstName, LastName,
                              Email, lstProduct[j].ProductVoucherId, lstProduct[j].AfterDiscountPrice, Transaction_Id,
                              "", "", Payment_Vendor, USID, "", sdid, CenterId, ClassCourse, ERP_ProductId, TermId, "", "", "", Payment_Date);
                    }
                    
                }
                // Built after the loop, so it uses the final USID, PSID and name values, which
                // come from the last product's LMS reply and name split.
                SFRequest.USID = USID;
                SFRequest.FirstName = FirstName;
                SFRequest.LastName = LastName;
                SFRequest.Mobile = Mobile;
                SFRequest.FatherEmail = FatherEmail;
                SFRequest.Email = Email;
                // A non-empty DOB is parsed with Convert.ToDateTime, so its format follows the
                // current culture. An empty DOB becomes "1990-01-01". A null DOB passes the test
                // and converts to DateTime.MinValue, giving "0001-01-01".
                SFRequest.DOB = (DOB != "") ? Convert.ToDateTime(DOB).ToString("yyyy-MM-dd") : (DOB == "" ? "1990-01-01" : DOB);
                // Only "M" and "F" are expanded; any other value is sent unchanged.
                SFRequest.Gender = (Gender == "M") ? "Male" :
                    ((Gender == "F") ? "Female" : Gender);
                SFRequest.FatherName = FatherName;
                SFRequest.MotherName = MotherName;
                SFRequest.FatherNumber = FatherNumber;
                SFRequest.SchoolName = SchoolName;
                SFRequest.FatherOccupation = FatherOccupation;
                SFRequest.Payment_Mode = Payment_Mode;
                SFRequest.Payment_Url = Payment_Url;
                SFRequest.Instalment_Tenure = Instalment_Tenure;
                SFRequest.Transaction_Id = Transaction_Id;
                // An empty or unparseable Payment_Date throws FormatException here, before
                // anything is sent to the CRM.
                SFRequest.Payment_Date = ConvertTimetoTimeZone(Convert.ToDateTime(Payment_Date).ToString("yyyy-MM-dd HH:mm:ss")).Replace(".", ":");
                // The payment type sent to the CRM is always "Full Fee".
                SFRequest.Payment_Type = "Full Fee";
                SFRequest.Transaction_Amount = Transaction_Amount;
                SFRequest.Payment_Vendor = Payment_Vendor;
                SFRequest.TransactionStatus = TransactionStatus;
                SFRequest.VoucherId = VoucherId;
                SFRequest.Paymnent_Link_Id = Paymnent_Link_Id;
                // An empty order id falls back to the voucher id.
                if (string.IsNullOrEmpty(Website_Order_Id))
                    Website_Order_Id = VoucherId;
                SFRequest.Website_Order_Id = Website_Order_Id;
                SFRequest.ProductDetails = SFProductlist;
                SFRequest.RequestType = RequestType;
                SFRequest.PSID = PSID;
                SFRequest.ClassStudyingIn = ClassStudyingIn;
                SFRequest.Address = CreateAddressObject(Address);
                SFRequest.WebEngageId__c = WebEngageId;
                SFRequest.WhatsAppFlag = WhatsAppFlag;
                // The whole request, with all product rows, goes out in one call. Its string reply
                // is parsed only after the receipt flow below.
                string result = JsonConvert.SerializeObject(SFRequest);
                SalesForceBL _objsalesforce = new SalesForceBL();
                string sfResponse = _objsalesforce.AdmissionFormIW(result, USID, RequestType);
                // The receipt and account flow needs a PSID of exactly 11 characters and a
                // RequestType of exactly "Post".
                if (PSID != "" && RequestType == "Post" && PSID.Length == 11)
                {
                    BulkApplication _bulkApplication = new BulkApplication();
                    if (VoucherId.Contains("EPMR"))
                    {
                        isInstallment = 'E';
                    }
                    // lstApplication holds only products built under a successful post, so a
                    // failed transaction produces a receipt with no applications.
                    string strFeeReceipt = _bulkApplication.FeeReceipt(PSID, USID, lstApplication, isInstallment);
                    try
                    {
                        string mailKey = "";
                        try
                        {
                            // Example: centres RCC, ITUT, RCC give the key "RCC,ITUT". Distinct
                            // keeps first-seen order.
                            if (SavedCareerList != null && SavedCareerList.Count >= 1)
                            {
                                string[] careers = SavedCareerList.Distinct().ToArray();
                                mailKey = string.Join(",", careers);
                            }
                        }
                        catch (Exception ex)
                        {
                            ExLog.SaveExLog("Mail_Key_Error_Pre_" + MethodBase.GetCurrentMethod().Name, ex, AppType);
                            throw ex;
                        }

                        MitevikPostOrderRequest postOrderRequest = new MitevikPostOrderRequest();
                        postOrderRequest.registered_email = RegisteredEmail;
                        postOrderRequest.registered_mobile = RegisteredMobile;
                        postOrderRequest.psid = PSID;
                        postOrderRequest.mail_key = mailKey;
                        // A DOB of "2005-03-07" gives digits "07032005", so a first name "ab"
                        // yields "Ab@07032005". An empty FirstName throws when its first character
                        // is read. That throw is logged under "Mitevik_" and ends the admission
                        // through the outer catch.
                        DateTime dateOfBirth = DateTime.Parse(!string.IsNullOrEmpty(DOB) ? DOB : "1990-01-01");
                        string dobText = dateOfBirth.ToString("dd-MM-yyyy");
                        string dobDigits = dobText.Replace("-", "");
                        postOrderRequest.pass = FirstName[0].ToString().ToUpper() + (FirstName.Length > 1 ? FirstName[1].ToString().ToLower() : "") + "@" + dobDigits;
                        string postOrderUrl = getVendorURL("", "MitevikPostOrderApi", "");
                        string postOrderJson = JsonConvert.SerializeObject(postOrderRequest);
                        // Vouchers containing neither "EVTELIO" nor "EPMR" send the PSID to the
                        // website callback. Only those two voucher kinds call the post-order API,
                        // with basic authentication.
                        if (!VoucherId.Contains("EVTELIO") && !VoucherId.Contains("EPMR"))
                        {
                            string callBackUrl = getVendorURL("", "CallBAckUrlPSIDUpdateWebsite", "");
                            PSIDUpdateResponseByCallBackWebsite(VoucherId, PSID, callBackUrl);
                        }
                        else
                        {
                            CallMethodBasicAuth(postOrderUrl, postOrderJson, "MitevikPostOrderApi");
                        }

                        // With no registered password, the generated one is used for the vendor
                        // account and the user migration.
                        if (string.IsNullOrEmpty(RegisteredPwd))
                        {
                            RegisteredPwd = postOrderRequest.pass;
                        }

                        // Creates or updates the vendor account from the applications built in the
                        // loop and the first product's stream.
                        callVendorCreateUpdateAPI(FirstName, ClassStudyingIn, Email, Mobile, lstApplication, "", RegisteredPwd, "", stream, FirstName, LastName, null, "", 5, "Student", "", PSID, "", SsoUsername, mnUid, Gender, FatherName, MotherName, DOB, FatherNumber, "", FatherEmail, "", "", status, WebUid);
                        // User migration and mail run only for payments with a payment-link id or
                        // the "payment_bulk" vendor, compared case-insensitively.
                        if (!String.IsNullOrWhiteSpace(Paymnent_Link_Id) || Payment_Vendor.ToLower() == "payment_bulk")
                        {
                            UserMigration objuser = new UserMigration();
                            List<CourseMapping> courselist = new List<CourseMapping>();
                            OfflineCourseMapping objOffline = new OfflineCourseMapping();
                            objuser.full_name = FirstName + " " + LastName;
                            objuser.email = Email;
                            objuser.mobile = Mobile;
                            objuser.psid = PSID;
                            objuser.password = RegisteredPwd;
                            objuser.dorvefen_id = "";
                            objuser.learntron_id = "";
                            objuser.to_be_activated = "0";
                            objuser.father_name = FatherName;
                            objuser.source_type = "LMS";
                            objuser.dob = dateOfBirth.ToString("yyyy-MM-dd");
                            objOffline.psid = PSID;

                            // Each application becomes one course mapping. The same list is given
                            // to both the migration request and the offline mapping object.
                            if (lstApplication.Count() > 0)
                            {
                                for (int i = 0; i < lstApplication.Count(); i++)
                                {
                                    CourseMapping obj = new CourseMapping();
                                    obj.erp_course_id = lstApplication[i].Course_Id;
                                    obj.@class = lstApplication[i].ClassCourse;
                                    obj.term = lstApplication[i].Term;
                                    obj.acadcarrer = lstApplication[i].Career;
                                    obj.course_title = "";
                                    courselist.Add(obj);
                                }                              
                                objuser.course_mapping = courselist;
                                objOffline.course_mapping = courselist;
                            }

                            string Simulateprospect_request = JsonConvert.SerializeObject(objuser);

                            // Branches on text in the reply. "already" means an existing user:
                            // courses are mapped through OfflineCourseMapping and the mail says to
                            // use the existing password. A reply containing the literal or
                            // "Successfully" mails the new password. Any other reply sends no
                            // mail.
                            string resForCallBack = CognitoUserMigration(Simulateprospect_request);

                            if (resForCallBack.Contains("already"))
                            {
                                string result1 = OfflineCourseMapping(Simulateprospect_request);
                                SendMailForDigitaloffline(PSID, "Use Existing Password", Email, RCCModiContribution.ToLower(), FirstName);                               
                            }
                            else if (resForCallBack.Contains("EVTELIO") || resForCallBack.Contains("Successfully"))
                            {
                                SendMailForDigitaloffline(PSID, RegisteredPwd, Email, RCCModiContribution.ToLower(), FirstName);                               
                            }                           
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog("Mitevik_" + MethodBase.GetCurrentMethod().Name, ex, AppType);
                        throw ex;
                    }

                }
                // The CRM reply is expected as a JSON array whose first element carries success,
                // the account id and one product detail per submitted product.
                List<SFAdmissionResponse> liSFResult = new List<SFAdmissionResponse>();
                SFAdmissionResponse SFResponse = new SFAdmissionResponse();
                List<SFAdmissionResponseProductDetail> lisproduceDetails = new List<SFAdmissionResponseProductDetail>();

                try
                {
                    string Resp = sfResponse.ToString();
                    liSFResult = JsonConvert.DeserializeObject<List<SFAdmissionResponse>>(Resp);
                    // An empty or unparseable reply throws here or in the line above. It is logged
                    // under "SF_ResultData_PRE_" and rethrown to the outer catch.
                    if (liSFResult[0].success)
                    {
                        lisproduceDetails = liSFResult[0].product_details;
                        SalesForceDR salDR = new SalesForceDR();
                        List<Scholarship> Scholarship = new List<Scholarship>();
                        List<QuoteLine> listQuoteLine = new List<QuoteLine>();
                        List<LMSQuote> listQuote = new List<LMSQuote>();
                        List<LMSOpprtunity> listOpp = new List<LMSOpprtunity>();
                        for (int v = 0; v < lisproduceDetails.Count; v++)
                        {
                            // Only product details whose message is exactly "Success" are mapped.
                            if (lisproduceDetails[v].message == "Success")
                            {
                                // Records the USID, SDID, PSID, account and opportunity link for
                                // each successful product.
                                salDR.InsertSFStudentmappingMaster(USID, lisproduceDetails[v].sd_id, PSID, null, liSFResult[0].account_id, lisproduceDetails[v].opportunity_id);

                                if (!string.IsNullOrEmpty(PSID))
                                {
                                    // Without an existing opportunity for this PSID, USID and
                                    // account, it is created through PeopleSoftWithSDFC. Otherwise
                                    // CheckOpportuinityERP decides whether
                                    // PeopleSoftWithSDFCUpdate runs.
                                    bool check = salDR.CheckOpportuinityWithkey(PSID, USID.Trim(), liSFResult[0].account_id);
                                    if (!check)
                                    {
                                        try
                                        {
                                            var temp = ProductDetails[0].Created_By;
                                            var temp1 = USID.Trim();
                                            // The v-th reply detail is paired with the v-th
                                            // product, while the centre always comes from the
                                            // first product. A reply with more details than
                                            // products throws. The creator is always the first
                                            // product's Created_By.
                                            result = _objsalesforce.PeopleSoftWithSDFC(temp, temp1, PSID, liSFResult[0].account_id, lisproduceDetails[v].opportunity_id, salDR.GetErpCenter(lstProduct[0].CenterId),
                                                lstProduct[v].ERPCourseId, TermId, "", "Normal", "", "", lisproduceDetails[v].sd_id, "", listOpp, listQuote, listQuoteLine, Scholarship, classselected);
                                        }
                                        catch (Exception ex)
                                        {
                                            ExLog.SaveExLog("SF_PeopleSoftWithSDFC_Pre_" + MethodBase.GetCurrentMethod().Name, ex, AppType);
                                            throw ex;
                                        }
                                    }
                                    else
                                    {
                                        bool flagstatus = salDR.CheckOpportuinityERP(liSFResult[0].account_id, lisproduceDetails[v].opportunity_id, USID, PSID);
                                        if (!flagstatus)
                                        {
                                            try
                                            {
                                                var temp = ProductDetails[0].Created_By;
                                                var temp1 = USID.Trim();
                                                // The update path sends the same arguments as the
                                                // create path, but only when CheckOpportuinityERP
                                                // returns false for this account and opportunity.
                                                result = _objsalesforce.PeopleSoftWithSDFCUpdate(temp, temp1, PSID, liSFResult[0].account_id, lisproduceDetails[v].opportunity_id,
                                                    salDR.GetErpCenter(lstProduct[0].CenterId),
                                                    lstProduct[v].ERPCourseId, TermId, "", "Normal", "", "", lisproduceDetails[v].sd_id, "", listOpp, listQuote, listQuoteLine, Scholarship, classselected);
                                            }
                                            catch (Exception ex)
                                            {
                                                ExLog.SaveExLog("SF_Opportunity_Creation_Pre_" + MethodBase.GetCurrentMethod().Name, ex, AppType);
                                                throw ex;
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
                    ExLog.SaveExLog("SF_ResultData_PRE_" + MethodBase.GetCurrentMethod().Name, ex, AppType);
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Errors from every stage, including the rethrows above, are stored against the
                // USID with inner exception, message and stack trace, and tagged "Error_" plus the
                // voucher.
                SalesForceDR _objsalesforces = new SalesForceDR();
                _objsalesforces.InsertBulkrecords(USID, ex.InnerException + "-" +
                    ex.Message.ToString() + ex.StackTrace, USID, "Error_" + AppType);
                // Kept by InsertBulkrecords; this runs on a worker thread, where a throw would end the host.

            }
        }
    }
}
