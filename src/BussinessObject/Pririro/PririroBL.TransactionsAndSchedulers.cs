using System;
using System.Collections.Generic;
using System.Reflection;
using IxriDor.Util;
using IxriDor.ViewModel.PririroViewModels;
using StudentAddressBySdid = IxriDor.ViewModel.LorrinexDigitalModel.StudentAddressBySdid;
using Newtonsoft.Json;

namespace IxriDor.BussinessObject.Pririro
{
    /// <summary>
    /// The operations and admission steps that callers name but no other part of PririroBL
    /// declares; each hands on to the data methods that already exist for the purpose.
    /// </summary>
    public partial class PririroBL
    {
        /// <summary>
        /// Website payment status: ERP and LMS through PririroDR.UpdateTransectionStatus, then for
        /// a settled payment the ERP receipt under the same rule as UpdateTransStatus_Outsatnding.
        /// Returns the LMS procedure's text, or "failed..." on an error.
        /// </summary>
        public string UpdateTransStatus(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                return HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
            string result = "failed";
            try
            {
                UpdateTransStatus req = JsonConvert.DeserializeObject<UpdateTransStatus>(Data);
                DateTime transDate;
                if (!DateTime.TryParse(req.Transactiondate, out transDate)) transDate = DateTime.Now;
                result = _kltdr.UpdateTransectionStatus(req.USID, req.SDID, req.VoucherID, req.PaymentID, req.PaymentStatus, req.PaymentSource, transDate);
                string status = (req.PaymentStatus ?? "").ToLower();
                if (!result.Contains("failed") && (req.PSID ?? "").Length == 11 && (status == "success" || status == "money settled" || status == "settlement in process") && _kltdr.GetmasterSetup(req.VoucherID) == "Y")
                    _kltdr.UpdateReceiptdata(req.VoucherID, req.PSID);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, Data);
                result = "failed:" + ex.Message;
            }
            ExLog.InsertAPILog("UpdateTransStatus", "Mitevik", Data, result, "");
            return result;
        }

        /// <summary>Scheduler entry of SaveStudentWebsiteUTM: the token comes in the query.</summary>
        public string SaveStudentWebsiteUTM_Scheduler(string AccessToken, string Data)
        {
            return SaveStudentWebsiteUTM(AccessToken, Data);
        }

        /// <summary>
        /// Scheduler entry of the website transaction save: checks the token and hands the record
        /// to SaveStudentTransactionWebsiteUTM, which runs it in the background when the record asks
        /// for a callback and inline otherwise.
        /// </summary>
        public string SaveStudentTransactionWebsiteUTM_Scheduler(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                return HttpCodeResponse.GetStatusbyComStatus(-1, "");
            try
            {
                SaveStudentTransactionWebsiteUTM k = JsonConvert.DeserializeObject<SaveStudentTransactionWebsiteUTM>(Data);
                return SaveStudentTransactionWebsiteUTM(k.FirstName, k.LastName, k.Mobile, k.Email, k.City, k.State, k.Source, k.StrmCsrsMasterId, k.CentreID, k.InquiryStatus, k.Remarks,
                    k.VoucherID, k.TransactionAmount, k.CenterCode, k.UserID, k.PaymentSource, k.CourseName, k.UtmSource, k.USId, k.SDId, k.UtmId, k.UtmCampaign, k.UtmMedium,
                    k.Gclid, k.UtmOther1, k.UtmOther2, k.UtmOther3, k.ErpCourse, k.TermId, k.LeadPriority, k.LeadType, k.Installmentdetail, k.ItemType,
                    k.Cashierofficer, k.strClass, k.CourseId, k.ResponseInCallBackURL, k.Campaign, k.ResponseByCallBackURlLink);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                return ex.Message;
            }
        }

        /// <summary>The save behind SaveStudentTransactionWebsiteUTM: the LMS procedure's answer.</summary>
        public string SaveStudentTransactionWebsiteUTM_Main(string FirstName, string LastName, string Mobile, string Email,
            string City, string State, string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks,
            string VoucherID, string TransactionAmount, string CenterCode, string UserID, string PaymentSource, string CourseName,
            string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid, string UtmOther1,
            string UtmOther2, string UtmOther3, string ErpCourse, string TermId, string LeadPriority, string LeadType, string Installmentdetail,
            string ItemType, string Cashierofficer, string strClass, string CourseId, bool ResponseInCallBackURL, string Campaign, string ResponseByCallBackURlLink = "")
        {
            return Convert.ToString(_kltdr.ExecuteSaveStudentTransactionWebsiteUTM(FirstName, LastName, Mobile, Email, City, State, Source, StrmCsrsMasterId,
                CentreID, InquiryStatus, Remarks, VoucherID, TransactionAmount, CenterCode, UserID, PaymentSource, CourseName, UtmSource, USId, SDId,
                UtmId, UtmCampaign, UtmMedium, Gclid, UtmOther1, UtmOther2, UtmOther3, ErpCourse, TermId, LeadPriority, LeadType, Installmentdetail,
                ItemType, Cashierofficer, strClass, CourseId, ResponseInCallBackURL, Campaign, ResponseByCallBackURlLink));
        }

        /// <summary>
        /// Creates a product at the website's product API (the API ProductUpdation also posts to)
        /// and keeps the request under its ERP SKU with the website's product and variation ids,
        /// where UpdateBatchMitevik looks it up.
        /// </summary>
        public string ProductCreation(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                return HttpCodeResponse.GetStatusbyComStatus(-1, "");
            try
            {
                ProductRootObject req = JsonConvert.DeserializeObject<ProductRootObject>(Data);
                string strResp = CallMethodBasicAuth(getVendorURL(Data, "MitevikProductCreationApi", MethodBase.GetCurrentMethod().Name), Data, "ProductCreation");
                if (strResp.Contains("Unprocessable Entity") || strResp.Contains("Failed"))
                    return HttpCodeResponse.GetStatusbyComStatus(0, strResp);
                try
                {
                    ProductCreationResponseRootObject res = JsonConvert.DeserializeObject<ProductCreationResponseRootObject>(strResp);
                    string parentId = res?.product_id != null && res.product_id.Count > 0 ? res.product_id[0].value.ToString() : "";
                    foreach (var variation in res?.variations ?? new List<Variation>())
                        ExLog.SaveJsonRequest(req?.erp_sku?.value, "Mitevik", Data, variation.target_id.ToString(), parentId);
                }
                catch (Exception ex)
                {
                    // The product exists at the website; only the kept request is missing.
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, strResp);
                }
                return HttpCodeResponse.GetStatusbyComStatus(1, strResp);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, Data);
                return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message);
            }
        }

        /// <summary>
        /// Records one admitted product in the LMS (DorveFenDR.SaveStudentDetailByStrmCrsAdmission_PRIRIRO)
        /// and its UTM values. Returns "USID@SDID@ProductID@PSID"; USID and SDID are the LMS's, or
        /// the ones passed in when the LMS insert fails.
        /// </summary>
        private string CallSaveStudentLMSAdmission(string USID, string SDID, string FirstName, string LastName, string Mobile, string Email,
            string ClassStudying, string Stream, string CenterId, string ApplicationType, string ProductID, string SubscriptionId, string SubscriptionType,
            string ProductBatchStartTime, string ProductBatchDate, string UtmSource, string UtmId, string UtmMedium, string UtmCampaign, string GCLID,
            string UtmOther1, string UtmOther2, string UtmOther3, string CampaignId, string Term, string RequestCallBackUrl, string CourseClass,
            string SaleBranch, string BatchDate, string BatchStartTime, string BatchEndTime, string FatherEmail, List<StudentAddressBySdid> Address,
            string RequestType, string PSID, string StreamData, string StrmCsrsMasterId, string ApplicationSource, string FatherName, string DOB,
            string Gender, string VoucherId, string FatherNumber, string WhatsAppPhone, string WhatsAppFlag, string MotherName)
        {
            string usid = USID, sdid = SDID;
            StudentAddressBySdid ad = Address != null && Address.Count > 0 ? Address[0] : new StudentAddressBySdid();
            int source, strm;
            int.TryParse(StrmCsrsMasterId, out strm);
            string msg = _dr.SaveStudentDetailByStrmCrsAdmission_PRIRIRO(USID, SDID, FirstName, LastName, Mobile, Email, DOB, ad.City, ad.State,
                int.TryParse(ApplicationSource, out source) ? source : (int?)null, strm, CenterId, "", "", "Website", ref usid, ref sdid, ClassStudying,
                ProductID, Term, SaleBranch, BatchDate, BatchStartTime, BatchEndTime, FatherEmail, Address, FatherName, Gender, VoucherId, RequestType, PSID);
            ExLog.InsertAPILog("SaveStudentLMSAdmission", "IxriDor", VoucherId, msg, "");
            long sdidNo;
            if (long.TryParse(sdid, out sdidNo) && sdid.Length > 3)
                _dr.AddUTMS(sdidNo, UtmId, UtmSource, UtmCampaign, UtmMedium, GCLID, "Website");
            return usid + "@" + sdid + "@" + ProductID + "@" + PSID;
        }

        /// <summary>
        /// The ACST admission: the same LMS record, then for a "post" request without a PSID the
        /// student's PSID from the ERP (CreatePSIDAutoACST, with the exam date, roll number and
        /// exam code). Returns "USID@SDID@ProductID@PSID".
        /// </summary>
        private string CallSaveStudentLMSAdmissionACST(string USID, string SDID, string FirstName, string LastName, string Mobile, string Email,
            string ClassStudying, string examCode, string Stream, string CenterId, string ApplicationType, string ProductID, string ExamDate, string RollNo,
            string SubscriptionId, string SubscriptionType, string ProductBatchStartTime, string ProductBatchDate, string UtmSource, string UtmId,
            string UtmMedium, string UtmCampaign, string GCLID, string UtmOther1, string UtmOther2, string UtmOther3, string CampaignId, string Term,
            string RequestCallBackUrl, string CourseClass, string SaleBranch, string BatchDate, string BatchStartTime, string BatchEndTime,
            string FatherEmail, List<StudentAddressBySdid> Address, string RequestType, string PSID, string ApplicationNo, string StrmCsrsMasterId,
            string ApplicationSource, string FatherName, string DOB, string Gender, string VoucherId, string Transaction_Id, string TransactionStatus, string Payment_Vendor)
        {
            string[] ids = CallSaveStudentLMSAdmission(USID, SDID, FirstName, LastName, Mobile, Email, ClassStudying, Stream, CenterId, ApplicationType,
                ProductID, SubscriptionId, SubscriptionType, ProductBatchStartTime, ProductBatchDate, UtmSource, UtmId, UtmMedium, UtmCampaign, GCLID,
                UtmOther1, UtmOther2, UtmOther3, CampaignId, Term, RequestCallBackUrl, CourseClass, SaleBranch, BatchDate, BatchStartTime, BatchEndTime,
                FatherEmail, Address, RequestType, PSID, "", StrmCsrsMasterId, ApplicationSource, FatherName, DOB, Gender, VoucherId, "", "", "", "").Split('@');
            if ((RequestType ?? "").ToLower() == "post" && ids[0] != "" && ids[1] != "" && string.IsNullOrEmpty(PSID))
            {
                StudentAddressBySdid ad = Address != null && Address.Count > 0 ? Address[0] : new StudentAddressBySdid();
                int strm;
                int.TryParse(StrmCsrsMasterId, out strm);
                PSID = CreatePSIDAutoACST(FirstName, LastName, ad.Address1 + ad.Address2, Mobile, "Mr.", FatherName, "", Email, "", ad.State, ad.City, strm, Stream,
                    ProductID, CenterId, "", "", "", "", "", "Website", ids[0], Gender == "M" ? "Male" : Gender, DOB, SaleBranch, ad.Pincode, ClassStudying, Term, ids[1], ExamDate, RollNo, examCode);
            }
            return ids[0] + "@" + ids[1] + "@" + ProductID + "@" + PSID;
        }

        /// <summary>
        /// The student's address as the CRM admission takes it: a Billing and a Shipping entry,
        /// both from the first address given, with city, state and country as CRM ids.
        /// </summary>
        private List<StudentAddressBySdid> CreateAddressObject(List<StudentAddressBySdid> Address)
        {
            List<StudentAddressBySdid> addresses = new List<StudentAddressBySdid>();
            if (Address == null || Address.Count == 0)
                return addresses;
            foreach (string type in new[] { "Billing", "Shipping" })
                addresses.Add(new StudentAddressBySdid
                {
                    Address_Type = type, Address1 = Address[0].Address1, Address2 = Address[0].Address2, Pincode = Address[0].Pincode,
                    City = _dr.GetCitySFDC(Address[0].City, Address[0].State), State = _dr.getSDFCState(Address[0].State),
                    Country = _dr.getSDFCCountry("IND").SaleForceId
                });
            return addresses;
        }
    }
}
