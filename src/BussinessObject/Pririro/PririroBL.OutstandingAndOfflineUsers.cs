/*
 * Maps users to single sign-on ids in DorveFenApi and LearntronFunction, passes outstanding-fee
 * and transaction calls to the _kltdr repository, registers offline users through MNFunction in
 * the background, reshapes payable text and calls a website back with a PSID update. The
 * token-guarded methods check the access token with _kltdr.getStatusOfAccessTokenOrAccessIp before
 * any work. When the check fails they return HttpCodeResponse's status text for code -1. Otherwise
 * they serialize a repository result to JSON and log failures through ExLog. OfflineMNUser answers
 * at once and leaves CreateOfflineMNUser to report the outcome later through a callback. The two
 * transaction-saving methods keep their retry counters in the instance fields recursiveCount and
 * recursivecnt.
 */
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel;
using IxriDor.ViewModel.PririroViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using IxriDor.DataRepository.LorrinexDigital;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using static IxriDor.ViewModel.MeritnationViewModels.Meritnation;
using IxriDor.BussinessObject.Meritnation;
using System.IO;
using IxriDor.BussinessObject.LearnTron;
using IxriDor.BussinessObject.DorveFen.DorveFenApi;
using IxriDor.App_Code.ApiUtil;
using Oracle.ManagedDataAccess.Client;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        //SSOMapping Function
        public List<PushUserTBLT> MapBothUsers(DataTable dt, string logName = "SSOMappingTbLt", bool isDorvefen = true, bool isLearntron = true)
        {
            // Builds one PushUserTBLT per row of dt and returns the list. A null or empty table is
            // logged as NodataFound under logName and yields null rather than an empty list;
            // PushUsersLog accepts that null.
            List<PushUserTBLT> pushUser = new List<PushUserTBLT>();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row has its own try, so a row with a missing column or a throwing API
                    // call is logged and left out of the result while later rows are still
                    // processed.
                    try
                    {
                        var ltUser = new PushUserTBLT();
                        string psID = dr["PsidEmail"].ToString();
                        string ssoUserName = dr["SSOUsername"].ToString();
                        string DorveFenResponse = "Failed";
                        // A DataRow value's text is never null (DBNull gives an empty string), so
                        // this branch runs when PsidEmail is empty; the row's TbUid is then used
                        // as the id with MapUserSSO, otherwise the PSID goes through
                        // MapUserSSOPsid.
                        if (string.IsNullOrEmpty(psID) && psID.Length < 11)
                        {
                            psID = dr["TbUid"].ToString();
                            DorveFenResponse = DorveFenApi.MapUserSSO(psID, ssoUserName);
                        }
                        else
                        {
                            DorveFenResponse = DorveFenApi.MapUserSSOPsid(psID, ssoUserName);
                        }

                        // Learntron receives the id chosen above, so a row without PsidEmail is
                        // mapped there by its TbUid as well, and that TbUid is what ends up in
                        // PsidEmail.
                        var lnResponse = new LearntronFunction().mapSSOIdForUsers(psID, ssoUserName);

                        ltUser.PsidEmail = psID;
                        ltUser.SsoUsername = ssoUserName;

                        string dorvefenResp = "Failed";
                        // A DorveFen reply containing "Failed" is stored in full. Any other reply
                        // is reduced to "Success".
                        if (DorveFenResponse.Contains("Failed"))
                            dorvefenResp = DorveFenResponse;
                        else
                            dorvefenResp = "Success";
                        string learntronResp = "Failed";
                        // Learntron counts as success when its reply text contains "true";
                        // otherwise the text is appended, so a reply reading "error" is stored as
                        // "Failed_error".
                        if (lnResponse.ToString().Contains("true"))
                            learntronResp = "Success";
                        else
                            learntronResp = learntronResp + "_" + lnResponse.ToString();
                        ltUser.LtResponse = learntronResp;
                        ltUser.TbResponse = dorvefenResp;
                        pushUser.Add(ltUser);
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                    }
                }
                // One summary entry is logged per call, not per row, and its request and response
                // fields hold fixed markers rather than row data.
                ExLog.InsertAPILog(logName, "Ixridor", "RequestFromDb", "ResponseInDB", "");
                return pushUser;
            }
            else
            {
                ExLog.InsertAPILog(logName, "Ixridor", "NodataFound", "NodataFound", "");
                return null;
            }
        }

        //Push Users Log
        private void PushUsersLog(List<PushUserTBLT> pushedUsers, bool isBoth = false)
        {
            // Nothing is written for a null list, which MapBothUsers returns for an empty table,
            // or for an empty one; isBoth is passed through unchanged.
            if (pushedUsers != null && pushedUsers.Count > 0)
            {
                _kltdr.InsertSsoMappingLog(pushedUsers, isBoth);
            }
        }

        //Aiats AdmitCard
        public string GetAiatsAdmitCard_PSID(string AccessToken, string PSID)
        {
            // The token check comes before any data access; on failure the caller gets status text
            // instead of JSON.
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string Data = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return Data;
            }
            // "0" is returned when the repository call or serialization throws, so callers have to
            // tell it apart from a JSON result.
            string returnresult = "0";
            try
            {
                returnresult = JsonConvert.SerializeObject(_kltdr.GetAdmissionDataAIATS(PSID));
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return returnresult;
        }

        //Update Transaction Status
        public string UpdateTransStatus_Outsatnding(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string ata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return ata;
            }
            string str = "Fail";
            string VoucherId = "";
            try
            {
                // Data must be JSON for UpdateTransStatusOutsatnding; VoucherId is kept outside
                // the try so the error log can carry it.
                UpdateTransStatusOutsatnding _UpdateTransStatusOutsatanding = JsonConvert.DeserializeObject<UpdateTransStatusOutsatnding>(Data);
                VoucherId = _UpdateTransStatusOutsatanding.VoucherID;
                // The raw request is logged before the update, so a failed update still leaves the
                // payload in the API log.
                ExLog.InsertAPILog("OutstandingPost", "IxriDor", Data, "", "");
                str = _kltdr.UpdateTransStatus_Outsatnding(_UpdateTransStatusOutsatanding.USID, _UpdateTransStatusOutsatanding.SDID, _UpdateTransStatusOutsatanding.VoucherID, _UpdateTransStatusOutsatanding.PaymentID, _UpdateTransStatusOutsatanding.PaymentStatus, _UpdateTransStatusOutsatanding.PaymentSource, _UpdateTransStatusOutsatanding.PSID);
            } catch (Exception ex) {
                // After a failure the returned text is "Fail" followed by the inner exception's
                // full text, or by the message when there is none; a retry that completes replaces
                // it with the repository's result.
                str += (ex.InnerException != null ? ex.InnerException.ToString() : ex.Message);
                ExLog.SaveExLog("OutstandingPost_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, VoucherId);
                // With recursiveCount at 0, 1, 2 or 3 one retry is made and the counter rises by
                // one; at 4 or more the error text is returned without a retry. This method only
                // increments the field, so the count is shared by all calls on this instance
                // rather than kept per request.
                if (recursiveCount <= 3)
                {
                    recursiveCount = (recursiveCount + 1);
                    // The retry repeats deserialization, logging and the update outside any try,
                    // so an exception here, including one from invalid JSON, reaches the caller.
                    UpdateTransStatusOutsatnding _UpdateTransStatusOutsatanding = JsonConvert.DeserializeObject<UpdateTransStatusOutsatnding>(Data);
                    ExLog.InsertAPILog("OutstandingPost", "IxriDor", Data, "", "");
                    str = _kltdr.UpdateTransStatus_Outsatnding(_UpdateTransStatusOutsatanding.USID, _UpdateTransStatusOutsatanding.SDID, _UpdateTransStatusOutsatanding.VoucherID, _UpdateTransStatusOutsatanding.PaymentID, _UpdateTransStatusOutsatanding.PaymentStatus, _UpdateTransStatusOutsatanding.PaymentSource, _UpdateTransStatusOutsatanding.PSID);
                }
            }
            return str;
        }

        //Get Outstanding from ERP
        public string GetOutstanding_ERP_Kel(string AccessToken, string PSID, string CourseId)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string ata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return ata;
            } 
            string returnresult = "0";
            try
            {
                // The ERP lookup takes both PSID and CourseId; its result is returned as JSON, or
                // "0" if it throws.
                returnresult = JsonConvert.SerializeObject(_kltdr.GetOutstanding_ERP_Kel(PSID, CourseId));
            }
            catch(Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
             return returnresult;
        }

        //Get Outstanding from ERP method 2
        public string GetoutstandingfromERP(string AccessToken, string PSID)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string ata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return ata;
            }
            string returnresult = "0";
            try
            {
                // This variant looks up by PSID alone and follows the same "0" on failure rule.
                returnresult = JsonConvert.SerializeObject(_kltdr.GetoutstandingdatafromERP(PSID));
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return returnresult;
        }

        //Save Transaction New
        public string SaveTransactionNewOnline(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string ata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return ata;
            }
            string strvalue = "Fail";
            // usid and VoucherId start as "NA" so the error log still has values when Data cannot
            // be deserialized.
            string usid = "NA";
            string VoucherId = "NA";
            try
            {
                SaveTransactionOnlineNew _SaveTransactionOnline = JsonConvert.DeserializeObject<SaveTransactionOnlineNew>(Data);
                usid = _SaveTransactionOnline.usid;
                VoucherId = _SaveTransactionOnline.VoucherID;
                // The request is logged before the save, so a failed save still leaves its payload
                // in the API log.
                ExLog.InsertAPILog("OutstandingPre","IxriDor",Data,"","");
                strvalue = _kltdr.SaveTransactionNewonline(_SaveTransactionOnline.UserID, _SaveTransactionOnline.FirstName, _SaveTransactionOnline.LastName, _SaveTransactionOnline.Email, _SaveTransactionOnline.VoucherID, _SaveTransactionOnline.TransactionAmount, _SaveTransactionOnline.centerid, _SaveTransactionOnline.CourseName, _SaveTransactionOnline.Source, _SaveTransactionOnline.regno, _SaveTransactionOnline.usid, _SaveTransactionOnline.Installment_Detail, _SaveTransactionOnline.PSEMPID, _SaveTransactionOnline.STRM, _SaveTransactionOnline.Courseid, _SaveTransactionOnline.Cashierofficer, _SaveTransactionOnline.itemTypes);

            } catch (Exception ex) {
                strvalue += (ex.InnerException != null ? ex.InnerException.ToString() : ex.Message);
                // The log key has the form "//VoucherId/usid", for example "//V1/U1".
                string loginfo = "//" + VoucherId + "/" + usid;
                ExLog.SaveExLog("OutstandingPre_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, loginfo);
                // recursivecnt is a separate field from recursiveCount, so retries here and in
                // UpdateTransStatus_Outsatnding are limited independently. The same 0-to-3 rule
                // applies, and a failure inside the retry is not caught.
                if (recursivecnt <= 3)
                {
                    recursivecnt = (recursivecnt + 1);
                    SaveTransactionOnlineNew _SaveTransactionOnline = JsonConvert.DeserializeObject<SaveTransactionOnlineNew>(Data);
                    ExLog.InsertAPILog("OutstandingPre", "IxriDor", Data, "", "");
                    strvalue = _kltdr.SaveTransactionNewonline(_SaveTransactionOnline.UserID, _SaveTransactionOnline.FirstName, _SaveTransactionOnline.LastName, _SaveTransactionOnline.Email, _SaveTransactionOnline.VoucherID, _SaveTransactionOnline.TransactionAmount, _SaveTransactionOnline.centerid, _SaveTransactionOnline.CourseName, _SaveTransactionOnline.Source, _SaveTransactionOnline.regno, _SaveTransactionOnline.usid, _SaveTransactionOnline.Installment_Detail, _SaveTransactionOnline.PSEMPID, _SaveTransactionOnline.STRM, _SaveTransactionOnline.Courseid, _SaveTransactionOnline.Cashierofficer, _SaveTransactionOnline.itemTypes);
                }
            }
            return strvalue;
        }

        //MN Offline User
        public string OfflineMNUser(Stream data)
        {
            string str = string.Empty;
            bool flag = true;
            // The body is read through ApiComUtil.get1MbBytes, and anything longer than 1,000,000
            // bytes gets an empty string rather than a status response.
            byte[] arraybytecount = new ApiComUtil().get1MbBytes(data);
            if (arraybytecount.Length > 1000000)
            {
                flag = false;
                return string.Empty;
            }
            else
            {
                string retval = Encoding.UTF8.GetString(arraybytecount);
                string Actualtext;
                Actualtext = retval;               
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                MNCreateUserOffline mn = new MNCreateUserOffline();
                MNCreateUSerOfflineRes _mnRes = new MNCreateUSerOfflineRes();
                try
                {
                    mn = JsonConvert.DeserializeObject<MNCreateUserOffline>(retval);
                }
                catch (Exception ex)
                {
                    // A parse failure is answered with StatusCode taken from the code-4 status
                    // text and a fixed message, serialized as MNCreateUSerOfflineRes.
                    str = HttpCodeResponse.GetStatusbyComStatus(4, "");
                    var Responce = new IxriDor.AutehnticationViewModel.Response();
                    Responce = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(str);
                    _mnRes.StatusCode = Responce.ResponseCode.ToString();
                    _mnRes.Message = "Invalid data or datatype in JSON";
                    return JsonConvert.SerializeObject(_mnRes);
                }
                try
                {
                    // The account work runs on a new thread that is started and never joined, so
                    // "Accepted" (status 2) is returned before the user exists. The caller learns
                    // the outcome only from the callback that CreateOfflineMNUser sends.
                    ThreadStart objth = new ThreadStart(delegate ()
                    {                        
                        this.CreateOfflineMNUser(mn.UserName, mn.SsoUsername, mn.PSID, mn.FirstName, mn.LastName, mn.Email, mn.ClassCourse, mn.Stream, mn.Mobile, mn.Gender, mn.FatherName, mn.MotherName, mn.DOB, mn.FatherMobile, mn.MotherMobile, mn.FatherEmail, mn.MotherEmail, mn.Pincode, mn.Status, mn.mnUid, mn.BranchCode, mn.ProductBatchDate, mn.ProductBatchTime, mn.mnSku, mn.WebUid);
                    });
                    Thread trd = new Thread(objth);
                    trd.Start();

                    // The raw request is logged after the thread starts, so this entry may be
                    // written while creation is still running.
                    ExLog.InsertAPILog("OfflineMNUser", "IxriDor", Actualtext, "", "");
                    return HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");                   
                }
                catch (Exception ex)
                {
                    // A failure to start the thread is also reported with code 2, carrying the
                    // exception message instead of "Accepted".
                    return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
                }                
            }            
        }

        //createMNuser
        public void CreateOfflineMNUser(string UserName, string SsoUsername, string PSID, string FirstName, string LastName, string Email, string ClassCourse, string Stream, string Mobile, string Gender, string FatherName, string MotherName, string DOB, string FatherMobile, string MotherMobile, string FatherEmail, string MotherEmail, string Pincode, string Status, string mnUid, string BranchCode, string BatchDate, string BatchTiming, string mnSku, string WebUid)
        {
            // Creates the user only when mnUid is empty, subscribes to a product when a usable
            // mnUid exists, and then posts one callback record. An exception before the callback
            // step is logged with PSID, and no callback is sent.
            MNFunction objmn = new MNFunction();
            string subscriptionId = "";
            try
            {
                MNUserCreationResp obj = new MNUserCreationResp();
                MNProdSubscriptionResp objrespone = new MNProdSubscriptionResp();
                // A caller-supplied mnUid skips creation and goes straight to subscription.
                if (string.IsNullOrEmpty(mnUid))
                {                 
                    CreateUserMN _MNUser = new CreateUserMN();
                    var GenderNew = "";
                    if (!string.IsNullOrEmpty(Gender))
                    {
                        GenderNew = Gender.ToLower();
                        // Only "male" and "female", in any letter case, become M and F; any other
                        // value is sent lower-cased, and an empty value as an empty string.
                        switch (GenderNew)
                        {
                            case "male":
                                GenderNew = "M";
                                break;
                            case "female":
                                GenderNew = "F";
                                break;
                        }
                    }
                    // DOB is cut to 10 characters, for example "2005-04-12T00:00:00" becomes
                    // "2005-04-12"; a shorter value is taken whole. A null value throws and is
                    // swallowed by the outer catch, so no callback is sent.
                    var DateofBirth = DOB.Length > 10 ? DOB.Substring(0, 10) : DOB;
                    _MNUser.username = UserName;
                    _MNUser.ssoUsername = SsoUsername;
                    _MNUser.psid = PSID;
                    _MNUser.firstName = FirstName;
                    _MNUser.lastName = LastName;
                    _MNUser.email = Email;
                    _MNUser.@class = ClassCourse;
                    _MNUser.stream = Stream;
                    _MNUser.mobile = Mobile;
                    _MNUser.gender = GenderNew;
                    _MNUser.fatherName = FatherName;
                    _MNUser.motherName = MotherName;
                    _MNUser.dob = DateofBirth;
                    _MNUser.fatherMobile = FatherMobile;
                    _MNUser.motherMobile = MotherMobile;
                    _MNUser.fatherEmail = FatherEmail;
                    _MNUser.motherEmail = MotherEmail;
                    _MNUser.pincode = Pincode;
                    _MNUser.status = Status;
                    _MNUser.mnUid = mnUid;
                    var jsonreq = JsonConvert.SerializeObject(_MNUser);
                    var jsonresult = objmn.CreateUserMN(jsonreq);
                    try
                    {
                        // A reply that is not valid JSON is ignored here, and obj stays the
                        // instance created above.
                        obj = JsonConvert.DeserializeObject<MNUserCreationResp>(jsonresult);
                    } catch (Exception ex) {
                    }
                    // A reply without data sets mnUid to "0", which the check below treats as no
                    // user, so subscription is skipped.
                    if (obj.data != null)
                    {
                        mnUid = obj.data.mnUid;
                    }
                    else
                    {
                        mnUid = "0";
                    }
                }
                if ((!string.IsNullOrEmpty(mnUid)) && (mnUid != "0"))
                {
                    ProductSubscriptionMN prod = new ProductSubscriptionMN();
                    // BatchDate needs at least 10 characters and is cut to its first 10; a shorter
                    // or null value throws into the outer catch, so no callback is sent.
                    var BDate1 = BatchDate.Substring(0, 10);
                    prod.mnSku = mnSku;
                    prod.mnUid = mnUid;
                    prod.branchCode = BranchCode;
                    prod.batchDate = BDate1;
                    prod.batchTiming = BatchTiming;
                    var ProdReq = JsonConvert.SerializeObject(prod);
                    var subscribe = objmn.ProductSubscriptionMN(ProdReq);
                    try
                    {
                        objrespone = JsonConvert.DeserializeObject<MNProdSubscriptionResp>(subscribe);
                    } catch (Exception ex) { }
                    // subscriptionId ends as "0" when the subscription reply has no data, and
                    // stays empty when no subscription was attempted.
                    if (objrespone.data != null)
                    {
                        subscriptionId = objrespone.data.subscriptionId;
                    }
                    else
                    {
                        subscriptionId = "0";
                    }                 
                }
                try {
                    // The callback wraps its single record in a JSON array; after a failed
                    // creation the record carries mnUid "0" and an empty subscriptionId.
                    PririroCallbackResMN PririroCallbackRes = new PririroCallbackResMN();
                    List<PririroCallbackResMN> PririroCallbackList = new List<PririroCallbackResMN>();
                    PririroCallbackRes.WebUid = WebUid;
                    PririroCallbackRes.PSID = PSID;
                    PririroCallbackRes.mnSku = mnSku;
                    PririroCallbackRes.mnUid = mnUid;
                    PririroCallbackRes.subscriptionId = subscriptionId;
                    PririroCallbackList.Add(PririroCallbackRes);
                    string PririroCallbackResulSend = JsonConvert.SerializeObject(PririroCallbackList);

                    // The endpoint is looked up by the key MitevikMNCallbackResApi and posted
                    // through CallMethodBasicAuth. Errors in this step are swallowed without
                    // logging, and the reply is not used.
                    string URL = getVendorURL("", "MitevikMNCallbackResApi", "");
                    string MNRes = CallMethodBasicAuth(URL, PririroCallbackResulSend, "MitevikMNCallbackResApi");
                } catch (Exception ex) { }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, PSID);
            }
        }
        //Keltonapi/OutstandingDateApi
        public string GetOutstandingDate(string AccessToken, Stream Data)
        {
            string jsonString = "";
            // The whole body is read before the token check.
            StreamReader sr = new StreamReader(Data);
            jsonString = sr.ReadToEnd();

            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string ata = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return ata;
            }
            List<GetOutstandingDateRequest> ReqData = new List<GetOutstandingDateRequest>();
            ReqData = JsonConvert.DeserializeObject<List<GetOutstandingDateRequest>>(jsonString);
            List<GetOutstandingDateResponse> ResData = new List<GetOutstandingDateResponse>();
            // Only lists of 1 to 49 entries are processed; an empty list or one of 50 or more gets
            // the plain-text message below instead of JSON.
            if (ReqData.Count > 0 && ReqData.Count < 50)
            {

                string PSID = "";
                string WebSku = "";
                string Webitem = "";
                foreach (GetOutstandingDateRequest Obj in ReqData)
                {
                    GetOutstandingDateResponse res = new GetOutstandingDateResponse();
                    PSID = Obj.PSID;
                    // WebSKu needs at least 10 characters: characters 0-5 form the SKU and 6-9 the
                    // item, so "1234567890" gives "123456" and "7890". These calls sit outside the
                    // try, so a shorter value throws out of the method and no partial result is
                    // returned.
                    WebSku = Obj.WebSKu.ToString().Substring(0, 6);
                    Webitem = Obj.WebSKu.ToString().Substring(6, 4);
                    try
                    {
                        DataTable Resval = new DataTable();
                        Resval = _kltdr.GetOutstandingDate(PSID, WebSku, Webitem);
                        res.PSID = Obj.PSID;
                        res.WebSKu = Obj.WebSKu;
                        // Only the first row's ORIG_DUE_DATE is used; an empty table throws here,
                        // and that entry is reported as failed while the loop goes on.
                        res.Date = Resval.Rows[0]["ORIG_DUE_DATE"].ToString();
                        res.Result = "S";
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                        res.PSID = Obj.PSID;
                        res.WebSKu = Obj.WebSKu;
                        res.Date = "";
                        res.Result = "Failed: " + ex.Message.ToString();
                    }
                    ResData.Add(res);
                }
                return JsonConvert.SerializeObject(ResData).ToString();

            }
            else
            {
                return "Number of count request should be less than 50";
            }
        }

        //Convert Payable to API splitting
        public string ConvertPayable(string data)
        {
            string ResultData = "";
            List<string> lstItem = new List<string>();
            // For "a-Tuition Fee+b-Tuition  Fee+Exam" the parts give TUITION FEE, TUITION FEE and
            // EXAM, and the result is "TUITION FEE+EXAM".
            if (data.Contains('+'))
            {
                string[] words = data.Split('+');
                foreach (string word in words)
                {                  
                    if (word.Contains('-'))
                    {
                        string[] collectionItem = word.Split('-');
                        // Only the text between the first and second '-' is kept. The Contains
                        // check compares it before trimming and upper-casing, so copies that
                        // differ only in case or spacing are removed later by Distinct.
                        if (!lstItem.Contains(collectionItem[1].ToString()))
                        {
                            // Runs of two or more spaces collapse to one, so "Tuition  Fee"
                            // becomes "Tuition Fee".
                            string replaceSpace = Regex.Replace(collectionItem[1].ToString().Trim(), " {2,}", " ");
                            lstItem.Add(replaceSpace.ToString().Trim().ToUpper());
                        } 
                    }
                        
                    else
                    {
                        if(lstItem.Count > 0)
                        {                           
                                if (!lstItem.Contains(word))
                                {
                                    lstItem.Add(word.Trim().ToUpper());
                                }                                                       
                        }
                        else { 
                            lstItem.Add(word.Trim().ToUpper());
                        }
                    }
                }
                lstItem = lstItem.Distinct().ToList();
                ResultData = string.Join("+", lstItem.ToArray());
            }
            else
            {
                // Without '+' the whole text is only upper-cased and any '-' stays, so "a-fee"
                // becomes "A-FEE".
                ResultData = data.ToUpper();
            }
            return ResultData;
        }

        /// <summary>
        /// Sends VoucherId, PSID and the configured key as a GET query on ResponseByCallBackURlLink
        /// and returns the response body, or an empty string when anything fails.
        /// </summary>
        public string PSIDUpdateResponseByCallBackWebsite(string VoucherId, string PSID, string ResponseByCallBackURlLink) {
            string result = "";
            string queryString = "";
            string logQueryString = "";
            try
            {
                // A missing CallBAckUrlKeyPSIDUpdateWebsite setting makes ToString throw; that is
                // logged like a failed request and an empty string is returned.
                string key = ConfigurationManager.AppSettings["CallBAckUrlKeyPSIDUpdateWebsite"].ToString();
                queryString = "vid=" + VoucherId + "&PSID=" + PSID + "&key=" + key;
                // The logged copy shows the key as ***, so both log calls record the query without
                // it.
                logQueryString = "vid=" + VoucherId + "&PSID=" + PSID + "&key=***";
                WebClient client = new WebClient();
                // These ServicePointManager settings are process-wide, so they also apply to later
                // connections made by other code; TLS 1.2 is forced.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                client.Headers.Add("Cache-Control", "no-cache");
                client.Encoding = Encoding.UTF8;

                // The link is joined to the query with no separator, so it must already end where
                // the query begins, for example with "?".
                result = client.DownloadString(ResponseByCallBackURlLink + queryString);

                ExLog.InsertAPILog("PSIDUpdateResponseByCallBackWebsite", "IxriDor", ResponseByCallBackURlLink + logQueryString, result, "");
            }
            catch (Exception ex)
            {
                // Failures are logged under the source LMSWCFService with the full exception text,
                // and result stays empty.
                ExLog.InsertAPILog("PSIDUpdateResponseByCallBackWebsite", "LMSWCFService", ResponseByCallBackURlLink + logQueryString, ex.ToString(), "");
            }
            return result;
        }
    }
}
