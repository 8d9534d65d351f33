/*
 * Sends each purchased product of one admission to the LMS bypass API as a separate JSON request,
 * then logs that request and its response. For every product the loop builds one LMSByPassPreModel
 * holding the student, parent, payment, class, stream, branch, campaign and UTM fields. Concession
 * and installment records for that product go into the same records list, before the main record.
 * Online "Pre" requests also record a transaction first, and successful "post" requests with no
 * transaction id take payment details from the stored transaction. Any exception outside the
 * campaign lookup is logged and ends processing of the remaining products.
 */
using System;
using System.Collections.Generic;
using IxriDor.DataRepository.DorveFen;
using IxriDor.DataRepository.Pririro;
using System.Data;
using System.Globalization;
using System.Web.Configuration;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.Util;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Returns nothing and reports failures only through ExLog, so callers cannot tell success
        /// from failure. Products sent before an exception stay sent, because each product's API
        /// call and log happen inside the loop. The optional trailing parameters default to empty
        /// strings, except SsoUsername, which defaults to null.
        /// </summary>
        private void SaveAdmissionInLMSandSFWithByPass(string USID, string FirstName, string LastName, string Mobile,
            string Email, string DOB, string Gender, string FatherName, string MotherName, string FatherNumber,
            string SchoolName, string FatherOccupation, string Payment_Mode, string Payment_Url,
            string Instalment_Tenure, string Transaction_Id, string Payment_Date, string Payment_Type,
            string Transaction_Amount, string Payment_Vendor, string VoucherId, string Paymnent_Link_Id,
            string RequestCallBackUrl, string Website_Order_Id,

            List<ViewModel.LorrinexDigitalModel.AdmissionProducdetails> ProductDetails,
            List<ViewModel.LorrinexDigitalModel.StudentAddressBySdid> Address,

            string FatherEmail, string RequestType, string PSID, string ClassStudyingIn, string TransactionStatus,
            string RegisteredEmail, string RegisteredMobile, string RegisteredPwd, string SsoUsername = null, string mnUid = "", string status = "", string WebUid = "", string WebEngageId = "", string WhatsAppPhone = "", string WhatsAppFlag = "", string StudentImageUrl = "", string PDFPath = "")
        {
            string ArrayOfJson = "";
            string lmsResponse = "";
            string InstitutionName = "Pre";

            List<ViewModel.LorrinexDigitalModel.AdmissionProducdetails> admissionProducdetails =
                new List<ViewModel.LorrinexDigitalModel.AdmissionProducdetails>();

            List<ViewModel.LorrinexDigitalModel.Discount> discountDetails =
                new List<ViewModel.LorrinexDigitalModel.Discount>();

            ViewModel.LorrinexDigitalModel.Discount discount = new ViewModel.LorrinexDigitalModel.Discount();

            List<ViewModel.LorrinexDigitalModel.Installment> installmentDetails =
                new List<ViewModel.LorrinexDigitalModel.Installment>();

            ViewModel.LorrinexDigitalModel.Installment installment = new ViewModel.LorrinexDigitalModel.Installment();
            LorrinexDigitalDR _DR = new LorrinexDigitalDR();

            try
            {
                // If ProductDetails is null, reading Count in the loop throws and the outer catch
                // logs it, so no request is made.
                admissionProducdetails = ProductDetails;
                // Read once before the loop and shared by every installment record. A missing
                // TaxValue key makes ToString throw, and a value that is not numeric makes
                // Convert.ToDecimal throw, so nothing is sent in either case.
                decimal taxValue = Convert.ToDecimal(WebConfigurationManager.AppSettings["TaxValue"].ToString());

                for (int i = 0; i < admissionProducdetails.Count; i++)
                {
                    // code to map update request
                    ViewModel.LMSByPassAdmissionModel lMSByPassAdmissionModel =
                        new ViewModel.LMSByPassAdmissionModel();

                    // A new model per product keeps each request limited to that product's
                    // records.
                    lMSByPassAdmissionModel.records = new List<object>();

                    ViewModel.LMSByPassPreModel bodyForPost = new ViewModel.LMSByPassPreModel();

                    ViewModel.installment_details installment_Details = new ViewModel.installment_details();

                    ViewModel.concession_table concession_Table = new ViewModel.concession_table();

                    String Course_Stream = "";

                    String ClassCourse = (admissionProducdetails[i].ClassCourse);

                    String Class_Studying = "";

                    String class_ = "";

                    bodyForPost.firstname__c = FirstName;
                    bodyForPost.lastname__c = LastName;
                    bodyForPost.Email__c = Email;

                    bodyForPost.AESL_Gender__c = Gender;
                    bodyForPost.AESL_Father_s_Name__c = FatherName;
                    bodyForPost.AESL_Father_s_Mobile_Number__c = FatherNumber;
                    bodyForPost.AESL_Mother_s_Name__c = MotherName;
                    bodyForPost.AESPL_Father_Email__c = FatherEmail;
                    bodyForPost.AESL_Father_Occupation__c = FatherOccupation;

                    bodyForPost.AESL_Student_Image_Url__c = StudentImageUrl;
                    bodyForPost.AESL_PDF_Path__c = PDFPath;

                    if (!string.IsNullOrEmpty(DOB))
                    {
                        // Only the exact "yyyy-MM-dd" form parses, for example "2005-03-14". Any
                        // other non-empty form throws FormatException, which the outer catch logs,
                        // ending the loop. An empty DOB leaves the field at its default.
                        bodyForPost.AESL_Date_Of_Birth__c = DateTime
                            .ParseExact(DOB, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).Date;
                    }


                    // The student's Mobile value is stored in Company__c.
                    bodyForPost.Company__c = Mobile;
                    bodyForPost.AESL_Payment_Mode__c = Payment_Mode;
                    bodyForPost.AESL_Payment_URL__c = Payment_Url;
                    bodyForPost.AESL_Payment_Type__c = Payment_Type;
                    bodyForPost.AESL_Payment_Vendor__c = Payment_Vendor;

                    if (!string.IsNullOrEmpty(Payment_Date))
                    {
                        // Uses the same strict "yyyy-MM-dd" rule as DOB: a malformed Payment_Date
                        // stops every remaining product.
                        bodyForPost.AESL_Payment_Date__c = DateTime
                            .ParseExact(Payment_Date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).Date;
                    }

                    bodyForPost.AESL_Transaction_Amount__c = Transaction_Amount;
                    bodyForPost.AESL_Transaction_ID__c = Transaction_Id;
                    bodyForPost.TransactionStatus__c = TransactionStatus;

                    
                    // The match is exact and case-sensitive, and each spelling maps to a Roman
                    // class label. For example, "X Pass" gives "XI" and "XII Pass" gives "XIIth
                    // Passout". An unmatched value such as "10TH" leaves Class_Studying empty,
                    // while Cource_Class__c below still gets the raw value.
                    switch (admissionProducdetails[i].ClassCourse)
                    {
                        case "7":
                        case "7th":
                        case "VIIth Studying":
                        case "VIIth":
                        case "V11th":
                            Class_Studying = "VII";
                            class_="7";
                            break;
                        case "8":
                        case "8th":
                        case "VIIIth Studying":
                        case "VIIIth":
                        case "V111th":
                            Class_Studying = "VIII";
                            class_="8";
                            break;
                        case "9":
                        case "9th":
                        case "1Xth":
                        case "IXth":
                        case "IXth Studying":
                            Class_Studying = "IX";
                            class_="9";
                            break;
                        case "X":
                        case "10":
                        case "10th":
                        case "Xth":
                        case "Xth Studying":
                            Class_Studying = "X";
                            class_="10";
                            break;
                        case "11":
                        case "11th":
                        case "X1th":
                        case "XIth":
                        case "XI Studying":
                        case "X Pass":
                            Class_Studying = "XI";
                            class_="11";
                            break;
                        case "12":
                        case "12th":
                        case "XIIth":
                        case "X11th":
                        case "XIIth Studying":
                        case "XII Studying":
                        case "XI Pass":
                            Class_Studying = "XII";
                            class_="12";
                            break;
                        case "13":
                        case "12th Pass":
                        case "XII Pass":
                        case "XIIth Pass":
                        case "X11 Pass":
                            Class_Studying = "XIIth Passout";
                            class_="13";
                            break;

                    }

                    bodyForPost.Class_Studying__c = Class_Studying;
                    bodyForPost.Website_Order_Id__c = Website_Order_Id;
                    bodyForPost.WebUid__c = WebUid;

                    bodyForPost.AESL_Voucher_Id__c = admissionProducdetails[i].ProductVoucherId;

                    bodyForPost.RequestCallBackUrl__c = RequestCallBackUrl;

                    // Sent as the string "false", not a boolean, while AESL_OTP_Verified__c below
                    // is a real boolean.
                    bodyForPost.IsPSID__c = "false";

                    bodyForPost.Course_ID__c = admissionProducdetails[i].ProductId;
                    bodyForPost.GCLID__c = admissionProducdetails[i].GCLID;
                    bodyForPost.Term__c = admissionProducdetails[i].Term;
                    bodyForPost.Request_Type__c = RequestType;
                    bodyForPost.AESL_OTP_Verified__c = false;

                    if (!string.IsNullOrEmpty(admissionProducdetails[i].Source))
                    {
                        bodyForPost.LeadSource__c = _dr.GetLMSsource(admissionProducdetails[i].Source);
                    }
                    else
                    {
                        bodyForPost.LeadSource__c = "Website";
                    }
                    
                    // Also covers a mapped source that comes back null or empty, so LeadSource__c
                    // is never sent empty.
                    if (string.IsNullOrEmpty(bodyForPost.LeadSource__c))
                    {
                        bodyForPost.LeadSource__c = "Website";
                    }

                    // Exact, case-sensitive comparisons. Any other stream, including null or
                    // "medical", sends an empty Stream__c.
                    if (admissionProducdetails[i].Stream == "Medical")
                    {
                        Course_Stream = "SOM";
                    }
                    else if (admissionProducdetails[i].Stream == "Engineering")
                    {
                        Course_Stream = "SOE";
                    }
                    else if (admissionProducdetails[i].Stream == "Foundations" || admissionProducdetails[i].Stream == "Foundation")
                    {
                        Course_Stream = "SOF";
                    }

                    bodyForPost.Stream__c = Course_Stream;

                    // With no CenterId, Branch_Code__c is left unset rather than looked up.
                    if (!string.IsNullOrEmpty(admissionProducdetails[i].CenterId))
                    {
                        bodyForPost.Branch_Code__c = _DR.GetCampusCodeForLmsByPass(admissionProducdetails[i].CenterId.ToString());
                    }

                    bodyForPost.SubscriptionId__c = admissionProducdetails[i].SubscriptionId;

                    bodyForPost.SubscriptionType__c = admissionProducdetails[i].SubscriptionType;

                    bodyForPost.Cource_Class__c = admissionProducdetails[i].ClassCourse;
                    bodyForPost.AESL_UTM_Campaign__c = admissionProducdetails[i].UtmCampaign;
                    bodyForPost.AESL_UTM_Medium__c = admissionProducdetails[i].UtmMedium;
                    bodyForPost.AESL_UtmId__c = admissionProducdetails[i].UtmId;
                    bodyForPost.AESL_UTM_Other1__c = admissionProducdetails[i].UtmOther1;
                    bodyForPost.AESL_UTM_Other2__c = admissionProducdetails[i].UtmOther2;
                    bodyForPost.AESL_UTM_Source__c = admissionProducdetails[i].UtmSource;

                    bodyForPost.RegisteredEmail__c = RegisteredEmail;
                    bodyForPost.RegisteredMobile__c = RegisteredMobile;
                    bodyForPost.RegisteredPwd__c = RegisteredPwd;


                    // The product id, term, class text and center id together select the ERP
                    // course type. Only the first item reaches the request, as Academic_Career__c.
                    List<string> erpCourseType =  _kltdr.GetErpCourseType(admissionProducdetails[i].ProductId, admissionProducdetails[i].Term, admissionProducdetails[i].ClassCourse, admissionProducdetails[i].CenterId);
                    string academicCareer = "";
                    string productStream = "";
                    string productCategory = "";
                    // Index 2 is read only when present, so a two-item result leaves productCategory
                    // empty. Only academicCareer is used afterwards.
                    if (erpCourseType != null && erpCourseType.Count>1)
                    {
                        academicCareer = erpCourseType[0];
                        productStream = erpCourseType[1];
                        productCategory = erpCourseType.Count > 2 ? erpCourseType[2] : "";
                    }
                    bodyForPost.Academic_Career__c = academicCareer;

                    // This narrower try lets a failed campaign lookup be logged while the product
                    // is still sent, with the campaign field left as it was.
                    try
                    {

                        if (string.IsNullOrEmpty(admissionProducdetails[i].CampaignId))
                        {
                            bodyForPost.AESL_Campaign_Name__c = null;

                        }
                        else
                        {
                            bodyForPost.AESL_Campaign_Name__c =
                                _dr.GetCampaignSFID(admissionProducdetails[i].CampaignId);
                        }



                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog("Admission_SFByPass_" + System.Reflection.MethodBase.GetCurrentMethod().Name,
                            ex, "");
                    }

                    discountDetails = admissionProducdetails[i].DiscountDetails;

                    installmentDetails = admissionProducdetails[i].InstallmentDetails;

                    // Each discount becomes its own concession record, but the voucher id and the
                    // five concession flags come from the product, so every concession record of
                    // one product carries the same flags.
                    if (discountDetails != null && discountDetails.Count > 0)
                    {
                        for (int k = 0; k < discountDetails.Count; k++)
                        {
                            concession_Table.AESL_CATEGORY__c = discountDetails[k].ConcesssionCategory;

                            concession_Table.AESL_CATEGORY_CD__c = discountDetails[k].ConcesssionSubCategory;

                            concession_Table.AESL_Category_CD2__c = discountDetails[k].ConcesssionSubSubCategory;

                            concession_Table.AESL_Percentage__c = discountDetails[k].DiscountAmount;

                            concession_Table.Voucher_Id__c = admissionProducdetails[i].ProductVoucherId;

                            // Only an exact "Y" gives true. Values such as "y", "N" or null give
                            // false.
                            concession_Table.Concession_on_admission__c =
                                (admissionProducdetails[i].Concession_on_admission == "Y" ? true : false);

                            concession_Table.Concession_on_tuition_fees__c =
                                (admissionProducdetails[i].Concession_on_tuition_fees == "Y" ? true : false);

                            concession_Table.Concession_on_exam_fees__c =
                                (admissionProducdetails[i].Concession_on_exam_fees == "Y" ? true : false);

                            concession_Table.Concession_on_registration__c =
                                (admissionProducdetails[i].Concession_on_registration == "Y" ? true : false);

                            concession_Table.Concession_on_technology__c =
                                (admissionProducdetails[i].Concession_on_technology == "Y" ? true : false);

                            lMSByPassAdmissionModel.records.Add(concession_Table);

                            // The list holds references, so a fresh object is needed after each
                            // Add; reusing one would make every entry show the last discount's
                            // values.
                            concession_Table = new ViewModel.concession_table();
                        }
                    }

                    if (installmentDetails != null && installmentDetails.Count > 0)
                    {
                        for (int k = 0; k < installmentDetails.Count; k++)
                        {
                            // Per-installment amounts go in the display field, while
                            // AESL_Original_Amount__c repeats the whole product price on each
                            // record.
                            installment_Details.AESL_Amount_To_Display__c = installmentDetails[k].AmountAfterDiscount;

                            installment_Details.AESL_Original_Amount__c = admissionProducdetails[i].ProductPrice;

                            installment_Details.AESL_Fee_Type__c = installmentDetails[k].ItemTypeName;

                            installment_Details.AESL_Item_Type__c = installmentDetails[k].Itemtype;

                            // The shared tax value becomes text, so 18 is sent as "18".
                            installment_Details.AESL_Tax__c = taxValue.ToString();

                            installment_Details.Voucher_Id__c = admissionProducdetails[i].ProductVoucherId;

                            lMSByPassAdmissionModel.records.Add(installment_Details);
                            // A fresh object after each Add, for the same reason as the concession
                            // records.
                            installment_Details = new ViewModel.installment_details();
                        }
                    }

                    // All addresses write into the same single record, so with several addresses
                    // only the last one's values are sent.
                    if (Address != null && Address.Count > 0)
                    {
                        for (int j = 0; j < Address.Count; j++)
                        {
                            bodyForPost.Address_1__c = Address[j].Address1;

                            bodyForPost.Address_2__c = Address[j].Address2;

                            bodyForPost.Address_Type__c = Address[j].Address_Type;

                            bodyForPost.AESL_Area_Code__c = Address[j].Pincode;

                            // Only the two-letter "IN" is rewritten, to "IND"; any other country
                            // value passes through unchanged.
                            bodyForPost.AESL_Country__c = (Address[j].Country == "IN" ? "IND" : Address[j].Country);

                            bodyForPost.AESL_State__c = Address[j].State;

                            bodyForPost.AESL_City__c = Address[j].City;
                        }
                    }

                    // "offline" is compared without case, but RequestType must be exactly "Pre". A
                    // null Payment_Mode throws here, and the outer catch ends the loop. The
                    // transaction is saved once per product, using that product's voucher id and
                    // discounted price.
                    if (Payment_Mode.ToLower() != "offline" && RequestType == "Pre")
                    {
                        string result = SaveTransactionWithLMSByPass("1", FirstName, LastName, Email,
                            admissionProducdetails[i].ProductVoucherId,
                            admissionProducdetails[i].AfterDiscountPrice, Transaction_Id, "", "",
                            Payment_Vendor, USID, "", "", admissionProducdetails[i].CenterId,
                            admissionProducdetails[i].ClassCourse, admissionProducdetails[i].ProductId,
                            admissionProducdetails[i].Term , "", "", "", Payment_Date);
                    }

                    // Both comparisons ignore case, so "Post" and "SUCCESS" qualify. A null
                    // RequestType or TransactionStatus throws and is logged by the outer catch. A
                    // supplied Transaction_Id keeps the values already set from the parameters.
                    if (RequestType.ToLower() == "post" && TransactionStatus.ToLower()== "success")
                    {
                        if (string.IsNullOrEmpty(Transaction_Id))
                        {
                            // Looks up the stored transaction by voucher id when none was
                            // supplied. Each product does its own lookup.
                            DataTable transactionDetails = _kltdr.GetTransactionDetailsForLMSByPass(admissionProducdetails[i].ProductVoucherId);

                            string paymentUrl = string.Empty;
                            
                            string Source = string.Empty;

                            // Only the first row is used. With no rows, the transaction id,
                            // payment URL and vendor keep their parameter values.
                            if (transactionDetails != null && transactionDetails.Rows.Count >= 1)
                            {
                                string foundTransactionId = transactionDetails.Rows[0]["TransactionId"].ToString();
                                paymentUrl = (transactionDetails.Rows[0]["PaymentUrl"] == null) ? "" : transactionDetails.Rows[0]["PaymentUrl"].ToString();
                                Source = (transactionDetails.Rows[0]["Source"] == null) ? "" : transactionDetails.Rows[0]["Source"].ToString();

                                bodyForPost.AESL_Transaction_ID__c = foundTransactionId;
                                bodyForPost.AESL_Payment_URL__c = paymentUrl;
                                bodyForPost.AESL_Payment_Vendor__c = Source;
                            }
                            
                        }
                        
                    }

                    // The main record is added last, after all concession and installment records,
                    // so each payload lists concessions, then installments, then the student
                    // record.
                    lMSByPassAdmissionModel.records.Add(bodyForPost);


                    ArrayOfJson = Newtonsoft.Json.JsonConvert.SerializeObject(lMSByPassAdmissionModel);
                    // The password is still in the payload here, because the API receives the real
                    // value.
                    lmsResponse = new BussinessObject.SalesForce.SalesForceBL().CallLMSByPassAPI(ArrayOfJson);
                    // Masking after the call but before logging means the stored log shows "****"
                    // for any non-empty password. The record object is the one already inside the
                    // model, so reserializing it picks up the change. An empty or null password is
                    // logged unchanged.
                    bodyForPost.RegisteredPwd__c = string.IsNullOrEmpty(RegisteredPwd) ? RegisteredPwd : "****";
                    // The model is serialized again instead of reusing ArrayOfJson, so the logged
                    // request contains the masked password, not the one that was sent.
                    _DR.InsertLMSByPassLogs(RequestType, Newtonsoft.Json.JsonConvert.SerializeObject(lMSByPassAdmissionModel), lmsResponse);
                }

            }
            catch (Exception ex)
            {
                // Any failure of the mapping, a lookup, the API call or the log insert for one
                // product lands here, and later products are not sent.
                lmsResponse = "Failure";
                ExLog.SaveExLog("Admission_SFByPass_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
        }
    }
}
