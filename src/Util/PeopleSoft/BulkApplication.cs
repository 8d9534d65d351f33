/*
 * Turns a student's application records into one nested request for a remote component-interface
 * service, sends it, and logs each attempt against the PSID. Both methods build the same shape: a
 * header with the PSID, the self flag and a literal sequence value, then one row per input record,
 * each holding only that record's charge and payment rows. A send is skipped if fewer than five
 * minutes have passed since the time stored for the PSID. On a SOAP fault, the detail XML is
 * scanned for one specific payment-status message, which triggers a delayed resend; FeeReceipt
 * also recurses, bounded by a counter kept on the instance.
 */
using IxriDor.AutoMationFeeReceipt;
using IxriDor.DataRepository.LorrinexDigital;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml.Linq;

namespace IxriDor.Util.PeopleSoft
{
    public class BulkApplication
    {
        /// <summary>
        /// Retry budget for FeeReceipt's recursion. It lives on the instance and is never reset, so
        /// all FeeReceipt calls on one object share it. The values 0 through 3 each allow one more
        /// recursive call, giving at most four in the object's lifetime. FeeReceiptANTHE never
        /// reads it.
        /// </summary>
        int recurAppCnt = 0;
        /// <summary>
        /// Every return gives an empty string, so outcomes show only in the repository's log and
        /// time entries. Errors while building the request, such as a bad date or amount, happen
        /// before the try block and reach the caller instead of being logged.
        /// </summary>
        public string FeeReceipt(string PSID, string USID, List<ApplicationModel> Application, char IsSelf)
        {
            
            Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape payment = new Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape();
            payment.EMPLID = new EMPLIDTypeShape() { Value = PSID };

            payment.AES_ATM_SLF = new AES_ATM_SLFTypeShape() { Value = IsSelf.ToString() };//for self edit 
            payment.AES_ATM_SEQ_NO = new AES_ATM_SEQ_NOTypeShape() { Value = "NEXT" };

            var appList = new List<AES_ATM_APL_TBLComplexTypeShape>();
            var chargeList = new List<AES_ATM_CHRG_T1ComplexTypeShape>();
            var paymentList = new List<AES_ATM_PYMN_T1ComplexTypeShape>();

            var FinalApplication = Application.ToList();

            // For record i, charges and payments collect in lists that are attached to that
            // record's row at the end of the iteration.
            for (int i = 0; i < FinalApplication.Count; i++)
            {
                // Convert.ToDecimal uses the current culture and throws on text that is not a
                // number.
                for (int j = 0; j < FinalApplication[i].Charge_Table.Count; j++)
                {
                    chargeList.Add(new AES_ATM_CHRG_T1ComplexTypeShape()
                    {
                        CATEGORY = new CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Category },
                        SUB_CATEGORY = new SUB_CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Sub_Category },
                        SUB_SUB_CATEGORY = new SUB_SUB_CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Sub_Sub_Category },
                        DISCOUNT_PERCENTAGE = new DISCOUNT_PERCENTAGETypeShape() { Value = Convert.ToDecimal(FinalApplication[i].Charge_Table[j].Discount_Percentage) }
                    });
                }

                for (int j = 0; j < FinalApplication[i].Payment_Table.Count; j++)
                {
                    // Only an exact empty string is mapped to 0 here; Convert.ToDecimal also turns
                    // a null string into 0. For example, "1500.50" becomes 1500.50, while "abc"
                    // throws FormatException. Transaction_Date below likewise throws through
                    // Convert.ToDateTime if it cannot be parsed.
                    decimal amount = FinalApplication[i].Payment_Table[j].Total_Amount == "" ? 0 : Convert.ToDecimal(FinalApplication[i].Payment_Table[j].Total_Amount);
                    paymentList.Add(new AES_ATM_PYMN_T1ComplexTypeShape()
                    {
                        ITEM_TYPE_1 = new ITEM_TYPE_1TypeShape() { Value = FinalApplication[i].Payment_Table[j].Payment_Item_Type },
                        TRANSACTION_ID = new TRANSACTION_IDTypeShape() { Value = FinalApplication[i].Payment_Table[j].Transaction_Id },
                        TRANSACTION_DATE =
                            new TRANSACTION_DATETypeShape()
                            { Value = Convert.ToDateTime(FinalApplication[i].Payment_Table[j].Transaction_Date) },
                        PAYMENT_SOURCE = new PAYMENT_SOURCETypeShape() { Value = FinalApplication[i].Payment_Table[j].Payment_Source },
                        TOTAL_AMOUNT = new TOTAL_AMOUNTTypeShape() { Value = amount }
                    });
                }

                // ToArray copies the current lists into this row, so rows already added keep their
                // own charges and payments.
                appList.Add(new AES_ATM_APL_TBLComplexTypeShape()
                {
                     SDID = new SDIDTypeShape() { Value = FinalApplication[i].SDID },
                     INSTITUTION = new INSTITUTIONTypeShape() { Value = FinalApplication[i].Institution },
                     CAREER = new CAREERTypeShape() { Value = FinalApplication[i].Career },
                     TERM = new TERMTypeShape() { Value = FinalApplication[i].Term },
                     CAMPUS = new CAMPUSTypeShape() { Value = FinalApplication[i].Campus },
                     COURSE_ID = new COURSE_IDTypeShape() { Value = FinalApplication[i].Course_Id },
                     REGISTRATION_FLAG = new REGISTRATION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_registration},
                     ADMISSION_FLAG = new ADMISSION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_admission },
                     TECHNOLOGY_FLAG = new TECHNOLOGY_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_technology},
                     EXAM_FLAG = new EXAM_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_exam_fees},
                     TUTION_FLAG = new TUTION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_tuition_fees},
                     LEVEL1_APPROVAL =
                        new LEVEL1_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL1 },
                     LEVEL2_APPROVAL =
                        new LEVEL2_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL2 },
                     LEVEL3_APPROVAL =
                        new LEVEL3_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL3 },
                     LAST_SCH_ATTEND = new LAST_SCH_ATTENDTypeShape() { Value = FinalApplication[i].ACSTCenter },
                     AES_ATM_CHRG_T1 = chargeList.ToArray(),
                     AES_ATM_PYMN_T1 = paymentList.ToArray(),
                    
                });
                // Fresh lists start the next record empty. Without them, each row would also carry
                // every earlier record's charges and payments.
                paymentList = new List<AES_ATM_PYMN_T1ComplexTypeShape>();
                chargeList = new List<AES_ATM_CHRG_T1ComplexTypeShape>();
            }

            payment.AES_ATM_APL_TBL = appList.ToArray();

            CI_AES_ATM_INTG_COM_CI FeeReceiptService = new CI_AES_ATM_INTG_COM_CI();
            DataRepository.LorrinexDigital.LorrinexDigitalDR psidResponseRepo = new LorrinexDigitalDR();
            // This JSON text of the whole request is logged as the outbound message in every log
            // entry below.
            var XmlMessageOutbound = JsonConvert.SerializeObject(payment).ToString();
            try {
                // Worked example: a stored time 4 min 50 s ago gives TotalMinutes 4.83, which the
                // cast truncates to 4. That is below 5, so the PSID is marked "4"/"true" and
                // nothing is sent. A stored time 7 minutes ago is marked "7"/"false" and the send
                // goes ahead. An unparseable stored time throws a non-SOAP error, which is logged
                // and ends the call.
                string requestTime = psidResponseRepo.GetPsidResponseTime(PSID);
                if (!string.IsNullOrEmpty(requestTime))
                {
                    int min = (int)DateTime.Now.Subtract(Convert.ToDateTime(requestTime)).TotalMinutes;
                    if (min < 5)
                    {
                        psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, min.ToString(), "true");
                        return "";
                    }
                    else
                    {
                        psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, min.ToString(), "false");
                    }
                }
                // Runs when no time was stored and also after the 5-minutes-or-more branch, so
                // that branch writes two entries; the second has an empty minute value.
                psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, "".ToString(), "false");

                Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape feeDetailsResponse =
                                FeeReceiptService.CI_AES_ATM_INTG_COM_CI_C(payment);

                // Logged as success only if the call returns without throwing; the response itself
                // is not inspected.
                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, "Success");
            }
            catch (Exception applicationException)
            {
                string InnerXml = "";
                // Failures other than SoapException are logged with the full exception text and
                // end the call, with no resend or recursion.
                if (!(applicationException is SoapException))
                {
                    psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, applicationException.ToString());
                    return "";
                }
                // The fault's Detail content is logged before parsing, so it is recorded even if
                // the scan below fails.
                InnerXml = ((SoapException)(applicationException)).Detail.InnerXml.ToString();
                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, InnerXml);
                XDocument doc = XDocument.Parse(InnerXml);
                List<XElement> elements = doc.Root.Elements().ToList();
                for (int i = 0; i < elements.Count; i++)
                {
                    try
                    {
                        // Only child elements whose first attribute value is "Error" are checked.
                        // An element with no attributes has a null FirstAttribute, which throws
                        // into the inner catch.
                        if (elements[i].FirstAttribute.Value == "Error")
                        {
                            List<XElement> Errorelements = elements[i].Elements().ToList();
                            // The error element's fifth child (index 4) must contain this exact
                            // text. An error element with fewer than five children throws
                            // ArgumentOutOfRangeException into the inner catch.
                            if (Errorelements[4].Value.Contains(
                                "Payment is Unsuccessful on Website!!!!!! There is no data in AKS_ONLINETRANS with 'Success' status.So you can not do Enrollment."))
                            {
                                // Blocks the calling thread for 6000 ms, then resends the same
                                // unchanged request, once per matching error element.
                                Thread.Sleep(6000);
                                
                                Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape feeDetailsResponse =
                                       FeeReceiptService.CI_AES_ATM_INTG_COM_CI_C(payment);
                                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, "Success");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure while handling one element, including a failed resend, logs
                        // the original fault detail again and moves to the next element. The
                        // resend's own exception text is not logged.
                        string InnerXml1 = ((SoapException)(applicationException)).Detail.InnerXml.ToString();
                        psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, InnerXml1);

                    }
                   
                }
                // Runs after every SOAP fault, whether or not a resend in the loop succeeded. The
                // recursive call rebuilds the request from the same arguments and goes through the
                // five-minute check again. Its return value is discarded.
                if (recurAppCnt <= 3)
                {
                    recurAppCnt = recurAppCnt + 1;
                    FeeReceipt(PSID, USID, Application, IsSelf);
                }
            }
            return "";
        }


        /// <summary>
        /// Builds, throttles, sends, logs and resends exactly as FeeReceipt does, but for
        /// ApplicationModelANTHE records. The one difference is that it has no recursive retry
        /// after a SOAP fault, so recurAppCnt plays no part here.
        /// </summary>
        public string FeeReceiptANTHE(string PSID, string USID, List<ApplicationModelANTHE> Application, char IsSelf)
        {
            Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape payment = new Create__CompIntfc__AES_ATM_INTG_COM_CITypeShape();
            payment.EMPLID = new EMPLIDTypeShape() { Value = PSID };

            payment.AES_ATM_SLF = new AES_ATM_SLFTypeShape() { Value = IsSelf.ToString() };//for self edit 
            payment.AES_ATM_SEQ_NO = new AES_ATM_SEQ_NOTypeShape() { Value = "NEXT" };

            var appList = new List<AES_ATM_APL_TBLComplexTypeShape>();
            var chargeList = new List<AES_ATM_CHRG_T1ComplexTypeShape>();
            var paymentList = new List<AES_ATM_PYMN_T1ComplexTypeShape>();

            var FinalApplication = Application.ToList();

            for (int i = 0; i < FinalApplication.Count; i++)
            {
                for (int j = 0; j < FinalApplication[i].Charge_Table.Count; j++)
                {
                    chargeList.Add(new AES_ATM_CHRG_T1ComplexTypeShape()
                    {
                        CATEGORY = new CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Category },
                        SUB_CATEGORY = new SUB_CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Sub_Category },
                        SUB_SUB_CATEGORY = new SUB_SUB_CATEGORYTypeShape() { Value = FinalApplication[i].Charge_Table[j].Sub_Sub_Category },
                        DISCOUNT_PERCENTAGE = new DISCOUNT_PERCENTAGETypeShape() { Value = Convert.ToDecimal(FinalApplication[i].Charge_Table[j].Discount_Percentage) }
                    });
                }

                for (int j = 0; j < FinalApplication[i].Payment_Table.Count; j++)
                {
                    decimal amount = FinalApplication[i].Payment_Table[j].Total_Amount == "" ? 0 : Convert.ToDecimal(FinalApplication[i].Payment_Table[j].Total_Amount);
                    paymentList.Add(new AES_ATM_PYMN_T1ComplexTypeShape()
                    {
                        ITEM_TYPE_1 = new ITEM_TYPE_1TypeShape() { Value = FinalApplication[i].Payment_Table[j].Payment_Item_Type },
                        TRANSACTION_ID = new TRANSACTION_IDTypeShape() { Value = FinalApplication[i].Payment_Table[j].Transaction_Id },
                        TRANSACTION_DATE =
                            new TRANSACTION_DATETypeShape()
                            { Value = Convert.ToDateTime(FinalApplication[i].Payment_Table[j].Transaction_Date) },
                        PAYMENT_SOURCE = new PAYMENT_SOURCETypeShape() { Value = FinalApplication[i].Payment_Table[j].Payment_Source },
                        TOTAL_AMOUNT = new TOTAL_AMOUNTTypeShape() { Value = amount }
                    });
                }

                appList.Add(new AES_ATM_APL_TBLComplexTypeShape()
                {
                    SDID = new SDIDTypeShape() { Value = FinalApplication[i].SDID },
                    INSTITUTION = new INSTITUTIONTypeShape() { Value = FinalApplication[i].Institution },
                    CAREER = new CAREERTypeShape() { Value = FinalApplication[i].Career },
                    TERM = new TERMTypeShape() { Value = FinalApplication[i].Term },
                    CAMPUS = new CAMPUSTypeShape() { Value = FinalApplication[i].Campus },
                    COURSE_ID = new COURSE_IDTypeShape() { Value = FinalApplication[i].Course_Id },
                    REGISTRATION_FLAG = new REGISTRATION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_registration },
                    ADMISSION_FLAG = new ADMISSION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_admission },
                    TECHNOLOGY_FLAG = new TECHNOLOGY_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_technology },
                    EXAM_FLAG = new EXAM_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_exam_fees },
                    TUTION_FLAG = new TUTION_FLAGTypeShape() { Value = FinalApplication[i].Concession_on_tuition_fees },
                    LEVEL1_APPROVAL =
                        new LEVEL1_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL1 },
                    LEVEL2_APPROVAL =
                        new LEVEL2_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL2 },
                    LEVEL3_APPROVAL =
                        new LEVEL3_APPROVALTypeShape()
                        { Value = FinalApplication[i].APPROVAL_LEVEL3 },
                    LAST_SCH_ATTEND = new LAST_SCH_ATTENDTypeShape() { Value = FinalApplication[i].ACSTCenter },
                    AES_ATM_CHRG_T1 = chargeList.ToArray(),
                    AES_ATM_PYMN_T1 = paymentList.ToArray(),

                });
                // Same per-record reset as in FeeReceipt: each row gets only its own charges and
                // payments.
                paymentList = new List<AES_ATM_PYMN_T1ComplexTypeShape>();
                chargeList = new List<AES_ATM_CHRG_T1ComplexTypeShape>();
            }

            payment.AES_ATM_APL_TBL = appList.ToArray();

            CI_AES_ATM_INTG_COM_CI FeeReceiptService = new CI_AES_ATM_INTG_COM_CI();
            DataRepository.LorrinexDigital.LorrinexDigitalDR psidResponseRepo = new LorrinexDigitalDR();
            var XmlMessageOutbound = JsonConvert.SerializeObject(payment).ToString();
            try
            {
                string requestTime = psidResponseRepo.GetPsidResponseTime(PSID);
                if (!string.IsNullOrEmpty(requestTime))
                {
                    // Same truncating window: under 5 whole minutes since the stored time, the
                    // PSID is marked "true" and nothing is sent.
                    int min = (int)DateTime.Now.Subtract(Convert.ToDateTime(requestTime)).TotalMinutes;
                    if (min < 5)
                    {
                        psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, min.ToString(), "true");
                        return "";
                    }
                    else
                    {
                        psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, min.ToString(), "false");
                    }
                }
                psidResponseRepo.SetPsidRespTimeForMultipleEntry(PSID, "".ToString(), "false");

                Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape feeDetailsResponse =
                                FeeReceiptService.CI_AES_ATM_INTG_COM_CI_C(payment);

                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, "Success");
            }
            catch (Exception applicationException)
            {
                string InnerXml = "";
                // Non-SOAP failures are logged and end the call; SOAP faults fall through to the
                // detail scan.
                if (!(applicationException is SoapException))
                {
                    psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, applicationException.ToString());
                    return "";
                }
                InnerXml = ((SoapException)(applicationException)).Detail.InnerXml.ToString();
                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, InnerXml);
                XDocument doc = XDocument.Parse(InnerXml);
                List<XElement> elements = doc.Root.Elements().ToList();
                for (int i = 0; i < elements.Count; i++)
                {
                    try
                    {
                        // A missing attribute, or an error element with fewer than five children,
                        // throws into the inner catch below.
                        if (elements[i].FirstAttribute.Value == "Error")
                        {
                            List<XElement> Errorelements = elements[i].Elements().ToList();
                            if (Errorelements[4].Value.Contains(
                                "Payment is Unsuccessful on Website!!!!!! There is no data in AKS_ONLINETRANS with 'Success' status.So you can not do Enrollment."))
                            {
                                // Six-second pause, then one resend of the same request for each
                                // matching error element.
                                Thread.Sleep(6000);

                                Create__CompIntfc__AES_ATM_INTG_COM_CIResponseTypeShape feeDetailsResponse =
                                       FeeReceiptService.CI_AES_ATM_INTG_COM_CI_C(payment);
                                psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, "Success");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Logs the original fault detail again and continues with the next
                        // element.
                        string InnerXml1 = ((SoapException)(applicationException)).Detail.InnerXml.ToString();
                        psidResponseRepo.ApplicationGenerationLog(PSID, XmlMessageOutbound, InnerXml1);

                    }

                }
            }
            // After fault handling the method returns without any further retry.
            return "";
        }


    }
}
