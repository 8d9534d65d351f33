/*
 * Exposes JSON endpoints that read a request body from a stream, query the ERP or score data
 * layer, and return the result as a serialized JSON string. Every stream endpoint follows the same
 * path. It reads the body through get1MbBytes and returns an empty string for bodies over
 * 1,000,000 bytes. It then decodes UTF-8, deserializes with Newtonsoft and logs the request. Next
 * it calls the data layer inside an inner try that logs and swallows failures, and finally logs
 * and returns the result. A fallback value such as "0" or "Fee Not Found" is set before that call,
 * so it is what the caller gets when the call throws or finds nothing. Two helpers post JSON with
 * Basic authentication and save an LMS transaction after logging its fields.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel.PririroViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Posts data as a JSON body to url and returns the response body on 200, 201 or 202. Other
        /// statuses that GetResponse returns without throwing, such as 204 or an unfollowed
        /// redirect, give "Failed :" plus the body. A WebException, which GetResponse raises for
        /// 4xx and 5xx replies, gives "Failed :" plus its message. Other exception types are not
        /// caught, so they leave the method without reaching the API log call at the end.
        /// </summary>
        public string CallMethodBasicAuthTest(string url, string data, string logName = "Callback")
        {
            String func = "";
            String URL = url;
            try
            {
                var httpReq = WebRequest.Create(URL.ToString()) as HttpWebRequest;
                // The setting's value is Base64-encoded as the whole Basic credential, so it must
                // hold the user and password in the scheme's "user:password" form. A missing key
                // throws a NullReferenceException here, outside the WebException handler.
                string username = System.Configuration.ConfigurationManager.AppSettings["GalbelixUserPWDTest"].ToString();
                httpReq.CookieContainer = new CookieContainer();
                // With redirects off, a 3xx reply comes back as the response itself and falls into
                // the "Failed :" branch rather than being followed.
                httpReq.AllowAutoRedirect = false;
                if (httpReq != null)
                {
                    httpReq.Method = "Post";
                    httpReq.ContentType = "application/json";
                    httpReq.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(username));
                    // The body must be fully written and the request stream closed before
                    // GetResponse is called. Disposing the writer closes that stream.
                    using (StreamWriter streamWriter = new StreamWriter(httpReq.GetRequestStream()))
                    {

                        string json = data;
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    using (HttpWebResponse httpRes = httpReq.GetResponse() as HttpWebResponse)
                    {

                        if (httpRes.StatusCode == HttpStatusCode.OK || httpRes.StatusCode == HttpStatusCode.Created || httpRes.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader result = new StreamReader(httpRes.GetResponseStream()))
                            {
                                String reslt = result.ReadToEnd();
                                func = reslt;
                            }

                        }
                        else
                        {
                            using (StreamReader result = new StreamReader(httpRes.GetResponseStream()))
                            { func = "Failed :" + result.ReadToEnd(); }
                        }
                    }
                }
                else
                {
                    func = "Failed :No Request Create";
                }
            }
            catch (WebException exwb)
            {
                // The request payload is stored with the exception so a failed call can be matched
                // to what was sent.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, exwb, data);
                func = "Failed :" + exwb.Message.ToString();
            }
            // Runs for both success and handled failure, recording the payload and the returned
            // text under the caller's logName.
            ExLog.InsertAPILog(logName, "Mitevik", data, func, "");
            return func;
        }

        /// <summary>
        /// Returns the concession list for a student and course as JSON. PSID, AcadCareer, BU, Term
        /// and Course_ID are required, while SubCategory and SubSubCategory are passed through as
        /// given. A missing required field gives the status response for code 4, and a data-layer
        /// failure leaves the result at "0".
        /// </summary>
        public string GetAllConcession(Stream data)
        {

            bool isRestrict = true;
            ErpData _erpData = new ErpData();
            string errMsg = string.Empty;
            string dataResult = string.Empty;
            string result = string.Empty;
            // The size check runs on the raw bytes before any decoding, so an oversized body never
            // reaches the deserializer or the logs.
            var b = new ApiComUtil().get1MbBytes(data);

            if (b.Length > 1000000)
            {
                isRestrict = false;
                return string.Empty;
            }
            dataResult = Encoding.UTF8.GetString(b);
            var jsonSerialiser = new JavaScriptSerializer();
            // Deserialization sits outside every try block, so malformed JSON throws to the caller
            // instead of producing a Failed response.
            ConcessionCategoryWebModel CCM = JsonConvert.DeserializeObject<ConcessionCategoryWebModel>(dataResult);
            // Logged before processing with an empty response, and again further down with the
            // result, so each call writes two log rows.
            ExLog.InsertAPILog("GetAllConcession", "Website", dataResult, "", "");
            try
            {
                result = "0";
                try
                {
                    // If the body deserializes to null, the NullReferenceException here is
                    // swallowed by the empty catch. The data call below then throws as well and is
                    // logged, so the caller receives "0".
                    if (string.IsNullOrEmpty(CCM.PSID) || string.IsNullOrEmpty(CCM.AcadCareer) || string.IsNullOrEmpty(CCM.BU) || string.IsNullOrEmpty(CCM.Term) || string.IsNullOrEmpty(CCM.Course_ID))
                        return HttpCodeResponse.GetStatusbyComStatus(4, "InvalidData");

                }
                catch (Exception ex)
                {


                }
                try
                {
                    // A null from the data layer serializes to the text "null", which is returned
                    // as-is.
                    result = JsonConvert.SerializeObject(_erpData.GetAllConcession(CCM.PSID, CCM.AcadCareer, CCM.BU, CCM.Term, CCM.Course_ID, CCM.SubCategory, CCM.SubSubCategory));
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

                }

                ExLog.InsertAPILog("GetAllConcession", "Website", dataResult, result, "");
                return result;
            }
            catch (Exception exIns)
            {
                // Only failures outside the inner handlers reach here, such as a throwing log
                // call, and they become a Failed response built from the exception message.
                return HttpCodeResponse.Failed(exIns.Message);
            }

        }

        /// <summary>
        /// Checks a student's identity by name, mobile number, guardian name and date of birth. The
        /// date is rewritten to day-month-year with a four-digit year before the lookup. Returns
        /// the lookup as JSON, "[]" when it is null, "0" when it throws, or the plain text "Invalid
        /// Date" or "Invalid Month" when the date is rejected.
        /// </summary>
        public string GetValidatePSID(Stream data)
        {

            bool isRestrict = true;
            ErpData _erpData = new ErpData();
            string errMsg = string.Empty;
            string dataResult = string.Empty;
            string result = string.Empty;
            var b = new ApiComUtil().get1MbBytes(data);

            if (b.Length > 1000000)
            {
                isRestrict = false;
                return string.Empty;
            }
            dataResult = Encoding.UTF8.GetString(b);
            var jsonSerialiser = new JavaScriptSerializer();
            ValidatePSIDModel PSIDM = JsonConvert.DeserializeObject<ValidatePSIDModel>(dataResult);
            // The request log runs on its own thread so the response does not wait for it. The
            // thread is never joined, so its write may finish after the method returns.
            Thread t = new Thread(() => ExLog.InsertAPILog("GetValidatePSID", "Website", dataResult, "", ""));
            t.Start();

            try
            {
                result = "0";
                string DSPLDateOfBirth = PSIDM.DOB;
                // Replacing "/" lets "05/08/99" and "05-08-99" split the same way, giving day,
                // month and year in positions 0, 1 and 2.
                PSIDM.DOB = PSIDM.DOB.Replace("/", "-");
                string[] arr = PSIDM.DOB.ToString().Split('-');
                string getDOb1 = "";
                string getMonth = "";
                string getYear = "";
                string getDayMoth = "";
                // Rejected results are plain text, not JSON, and they are not logged with a
                // response.
                if (arr.Length != 3)
                {
                    return "Invalid Date";
                }
                int abc = 0;
                // The month is range-checked only when it parses as an integer. A non-numeric
                // month such as "Aug" passes through unchanged, and the day part is never
                // range-checked.
                if (int.TryParse(arr[1], out abc) == true)
                {
                    if (Convert.ToInt16(arr[1]) > 12 || Convert.ToInt16(arr[1]) <= 0)
                    {
                        return "Invalid Month";
                    }
                }
                if (arr.Length == 3)
                {
                    getYear = arr[2].ToString();
                    getMonth = arr[1].ToString();
                    getDayMoth = arr[0].ToString();
                    int totalyear = getYear.Length;
                    int totalmonth = getMonth.Length;

                    // A two-digit year from 02 up to the current year's last two digits is placed
                    // in the current century, and anything else in the 1900s. For example, when
                    // the current year ends in 24, "15" becomes 2015, "24" becomes 2024, "25"
                    // becomes 1925, "01" becomes 1901 and "00" becomes 1900.
                    if (totalyear == 2)
                    {
                        // These split the current four-digit year into its leading pair and
                        // trailing pair, for example 20 and 24.
                        Int16 currntYearFirstChar = Convert.ToInt16(DateTime.Now.Year.ToString().Substring(0, 2));
                        Int16 currentYearSecondChar = Convert.ToInt16(DateTime.Now.Year.ToString().Substring(2, 2));

                        if (Convert.ToInt16(getYear) > 1 && Convert.ToInt16(getYear) <= currentYearSecondChar)
                        {
                            getDOb1 = currntYearFirstChar.ToString() + getYear;
                        }
                        else
                        {
                            getDOb1 = "19" + getYear;
                        }

                    }
                    else
                    {
                        // Years of any other length are used unchanged, so "1999" stays "1999" and
                        // a three-digit value is not corrected.
                        getDOb1 = getYear;
                    }
                    // Day and month keep their original padding, so "5/8/99" becomes "5-8-1999"
                    // while "05/08/99" becomes "05-08-1999".
                    DSPLDateOfBirth = getDayMoth + "-" + getMonth + "-" + getDOb1;
                }
                try
                {
                    result = JsonConvert.SerializeObject(_erpData.GetValidatePSID(PSIDM.StudentName, PSIDM.MobileNumber, PSIDM.GuardianName, DSPLDateOfBirth));
                    // An empty lookup is returned as an empty JSON array so callers can always
                    // parse a list.
                    if (result == "null")
                        result = "[]";
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

                }

                // The response log runs on a separate thread and is not awaited. It captures
                // result after the lookup, so it records the value being returned.
                Thread t1 = new Thread(() => ExLog.InsertAPILog("GetValidatePSID", "DIGIUATAPI", dataResult, result, ""));
                t1.Start();

                return result;
            }
            catch (Exception exIns)
            {
                return HttpCodeResponse.Failed(exIns.Message);
            }

        }
        /// <summary>
        /// Returns a course's fee header and instalment breakup as JSON for a business unit,
        /// career, course and term. Header fields come from the first row, and the breakup has one
        /// entry per row. The result stays "Fee Not Found" when the table is null or empty or the
        /// query throws.
        /// </summary>
        public string CheckCoursePrice(Stream data)
        {

            bool isRestrict = true;
            ErpData _erpData = new ErpData();
            string errMsg = string.Empty;
            string dataResult = string.Empty;
            string result = string.Empty;
            var b = new ApiComUtil().get1MbBytes(data);

            if (b.Length > 1000000)
            {
                isRestrict = false;
                return string.Empty;
            }
            dataResult = Encoding.UTF8.GetString(b);
            var jsonSerialiser = new JavaScriptSerializer();
            CheckCoursePriceModel CPM = JsonConvert.DeserializeObject<CheckCoursePriceModel>(dataResult);
            Thread t = new Thread(() => ExLog.InsertAPILog("CheckCoursePrice", "Website", dataResult, "", ""));
            t.Start();

            try
            {
                result = "Fee Not Found";
                try
                {
                    // If this call or any column read below throws, the inner catch logs it and
                    // the fallback text is returned.
                    var DTable = _erpData.CheckCoursePrice(CPM.BUUnitId, CPM.AcadCarrier, CPM.CrseID, CPM.Term);
                    CourseFeesModel CoursrFeeModel = new CourseFeesModel();
                    List<CourseFeesChildModel> CCHILD = new List<CourseFeesChildModel>();
                    CoursrFeeModel.priceBreakup = new List<CourseFeesChildModel>();
                    if (DTable != null)
                        if (DTable.Rows.Count > 0)
                        {
                            // Only the first row supplies course-level fields such as campus,
                            // dates and amount. Values on later rows do not change the header.
                            DataRow Drow = DTable.Rows[0];
                            CoursrFeeModel.acad_career = Drow["acad_career"].ToString();
                            CoursrFeeModel.acad_group = Drow["acad_group"].ToString();
                            CoursrFeeModel.crse_attr_value = Drow["crse_attr_value"].ToString();
                            CoursrFeeModel.Class = Drow["class"].ToString();
                            CoursrFeeModel.year = Drow["year"].ToString();
                            CoursrFeeModel.crse_id = Drow["crse_id"].ToString();
                            CoursrFeeModel.descr_1 = Drow["descr"].ToString();
                            CoursrFeeModel.campus = Drow["campus"].ToString();
                            CoursrFeeModel.CenterName = Drow["centername"].ToString();
                            CoursrFeeModel.CenterType = Drow["centertype"].ToString();
                            CoursrFeeModel.business_unit = Drow["business_unit"].ToString();
                            CoursrFeeModel.crse_offer_nbr = Drow["crse_offer_nbr"].ToString();
                            CoursrFeeModel.Eff_status = Drow["eff_status"].ToString();
                            CoursrFeeModel.Amount = Drow["amount"].ToString();
                            CoursrFeeModel.Amount_Total = Drow["amount_total"].ToString();
                            CoursrFeeModel.start_date = Drow["start_date"].ToString();
                            CoursrFeeModel.end_date = Drow["end_date"].ToString();
                            CoursrFeeModel.aes_course_tenure = Drow["aes_course_tenure"].ToString();
                            CoursrFeeModel.lastupddttm = Drow["lastupddttm"].ToString();
                            CoursrFeeModel.Amount_Total = Drow["amount_total"].ToString();
                        }
                    if (DTable != null)
                        if (DTable.Rows.Count > 0)
                        {

                            // Every row, including the first, adds one item to priceBreakup with
                            // its item type, due date, base, tax and total.
                            foreach (DataRow dt in DTable.Rows)
                            {
                                var cftrow = new CourseFeesChildModel();
                                cftrow.item_type = dt["item_type"].ToString();
                                cftrow.Item_type_title = dt["item_type_title"].ToString();
                                cftrow.orig_due_date = dt["orig_due_date"].ToString();
                                cftrow.Base = dt["base"].ToString();
                                cftrow.STax = dt["stax"].ToString();
                                cftrow.Total = dt["total"].ToString();

                                CCHILD.Add(cftrow);

                            }
                            CoursrFeeModel.priceBreakup = CCHILD;
                        }
                    // Serialization happens only when rows exist. A null or empty table leaves
                    // "Fee Not Found" as the response.
                    if (DTable != null)
                        if (DTable.Rows.Count > 0)
                        {
                            result = JsonConvert.SerializeObject(CoursrFeeModel);
                        }
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

                }
                Thread t1 = new Thread(() => ExLog.InsertAPILog("CheckCoursePrice", "DIGIUAT_PCSMWAPI", dataResult, result, ""));
                t1.Start();

                return result;
            }
            catch (Exception exIns)
            {
                return HttpCodeResponse.Failed(exIns.Message);
            }

        }
        /// <summary>
        /// Looks up a student's score through _kltdr by name, mobile number, guardian name, date of
        /// birth and roll number. The date of birth is passed as received, without the reformatting
        /// done in GetValidatePSID. Returns the serialized result, or "0" when the lookup throws.
        /// </summary>
        public string GetStdACSTScore(Stream data)
        {

            bool isRestrict = true;
            ErpData _erpData = new ErpData();
            string errMsg = string.Empty;
            string dataResult = string.Empty;
            string result = string.Empty;
            var b = new ApiComUtil().get1MbBytes(data);

            if (b.Length > 1000000)
            {
                isRestrict = false;
                return string.Empty;
            }
            dataResult = Encoding.UTF8.GetString(b);
            var jsonSerialiser = new JavaScriptSerializer();
            StdACSTScoreModel SACSTM = JsonConvert.DeserializeObject<StdACSTScoreModel>(dataResult);
            Thread t = new Thread(() => ExLog.InsertAPILog("GetStdACSTScore", "Website", dataResult, "", ""));
            t.Start();

            try
            {
                result = "0";
                try
                {
                    result = JsonConvert.SerializeObject(_kltdr.GetStdACSTScore(SACSTM.StudentName, SACSTM.MobileNo, SACSTM.GaurdianName, SACSTM.DOB, SACSTM.Rollno));
                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

                }
                // The response log uses a different method label from the request log above, so
                // searches for this endpoint need both names.
                Thread t1 = new Thread(() => ExLog.InsertAPILog("GetStudentACSTScore", "AAKASHIAPI", dataResult, result, ""));
                t1.Start();
                return result;
            }
            catch (Exception exIns)
            {
                return HttpCodeResponse.Failed(exIns.Message);
            }

        }

        /// <summary>
        /// Logs the transaction fields as a comma-joined key:value string, then saves them through
        /// SaveOnlinetransactionLMS and returns that call's result. Any failure in logging or
        /// saving is logged against VoucherID and rethrown, so callers must handle exceptions
        /// rather than check for a "Failed" return.
        /// </summary>
        private String SaveTransactionWithLMSByPass(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId, string CenterName, string CourseName, string PaymentSource, string USID, string InquiryStatus, string SDID, string CenterCode, string Class, string CourseID, string Term, string Installmentdetail, string ItemType, string CashierOfficer, string Transactiondate)
        {
            string func = "Success";
            String requestLog = "";
            try
            {
                LorrinexDigitalDR _adDr = new LorrinexDigitalDR();
                try
                {
                    requestLog = "UserID:" + UserID + ",FirstName:" + FirstName + ",LastName:" + LastName +  ",Email:" + Email + ",VoucherID:" + VoucherID + ",TransactionAmount:" + TransactionAmount + ",TransactionId" + TransactionId + ",CenterCode:" + CenterCode + ",PaymentSource" + PaymentSource + ",USID:" + USID + ",SDID:" + SDID + ",InquiryStatus:" + InquiryStatus + ",Class:" + Class + ",CourseID:" + CourseID + ",Term:" + Term + ",Installmentdetail:" + Installmentdetail + ",ItemType:" + ItemType + ",CashierOfficer:" + CashierOfficer;
                    ExLog.InsertAPILog("PreOnlineTransRequest", "IxriDor", requestLog, "", "");
                }
                catch (Exception exlog)
                { throw exlog; }
                // Arguments follow the data-layer method's order, not this method's parameter
                // order; Transactiondate, for example, comes right after TransactionId. Check both
                // signatures when adding or moving a field.
                func = _adDr.SaveOnlinetransactionLMS(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, TransactionId, Transactiondate, CenterCode, CourseName, PaymentSource, USID, SDID, InquiryStatus, Class, CourseID, Installmentdetail, Term);
            }
            catch (Exception exSave)
            {
                // The VoucherID is stored with the exception so a failed save can be traced to its
                // voucher.
                ExLog.SaveExLog("PRE_POST_SaveTransaction_" + MethodBase.GetCurrentMethod().Name, exSave, VoucherID);
                func = "Failed" + exSave.ToString();
                throw exSave;
            }
            return func;
        }

        /// <summary>
        /// Returns course fees after applying a list of concessions. The fees are split into a
        /// normal price breakup and a security-deposit list. A request without concessions is
        /// handed to CheckCoursePriceNew. The result stays "Fee Not Found" when no rows come back
        /// or any step throws.
        /// </summary>
        public string GetCourseFeesWithConcession(Stream data)
        {

            bool isRestrict = true;
            ErpData _erpData = new ErpData();
            string errMsg = string.Empty;
            string dataResult = string.Empty;
            string result = string.Empty;
            var b = new ApiComUtil().get1MbBytes(data);

            if (b.Length > 1000000)
            {
                isRestrict = false;
                return string.Empty;
            }
            dataResult = Encoding.UTF8.GetString(b);
            var jsonSerialiser = new JavaScriptSerializer();
            CourseFeesWithConcessionModelWithSub CPM = JsonConvert.DeserializeObject<CourseFeesWithConcessionModelWithSub>(dataResult);
            //normal price check
            if (!dataResult.Contains("Concession") || CPM.Concession.Count() == 0)
            {
                // Reached when the body text lacks "Concession" or the list is empty. The raw JSON
                // goes to CheckCoursePriceNew on a new instance, and its result is returned
                // without this method's logging.
                PririroBL _kltbl = new PririroBL();
                isRestrict = false;
                return _kltbl.CheckCoursePriceNew(dataResult);
            }
            Thread t = new Thread(() => ExLog.InsertAPILog("CheckCoursePrice", "Website", dataResult, "", ""));
            t.Start();

            try
            {
                result = "Fee Not Found";
                try
                {
                    // The new GUID ties the staged concession rows to the fee query. Every
                    // concession must be saved under it before GetCourseFeesWithConcession reads
                    // by the same batch id, or the fees come back without those concessions.
                    var batchID = Guid.NewGuid();
                    var classList = new List<ConcessionModel>();
                    foreach (var item in CPM.Concession)
                    {
                        _erpData.SaveCourseFeeByBatchId(batchID.ToString(), item.Category, item.subSubCategory, item.SubsubSubCategory, Convert.ToString(item.Concession));
                    }
                    var DTable = _erpData.GetCourseFeesWithConcession(batchID.ToString(), CPM.BUUnitId, CPM.AcadCarrier, CPM.CrseID, CPM.Term);
                    CourseFeesModelWithSub CoursrFeeModel = new CourseFeesModelWithSub();
                    List<CourseFeesChildModelNEW> CCHILD = new List<CourseFeesChildModelNEW>();
                    List<CourseFeesSecurityModelWithConcession> SCHILD = new List<CourseFeesSecurityModelWithConcession>();
                    CCHILD = new List<CourseFeesChildModelNEW>();
                    CoursrFeeModel.priceBreakup = new List<CourseFeesChildModelNEW>();
                    if (DTable != null)
                    {
                        // securityDetail is created only for a non-null table. When the table is
                        // null the result stays "Fee Not Found" and the model is never serialized.
                        CoursrFeeModel.securityDetail = new List<CourseFeesSecurityModelWithConcession>();

                        if (DTable.Rows.Count > 0)
                        {

                            // The header comes from the first row whose crse_id does not start
                            // with "3". If every row starts with "3", First throws
                            // InvalidOperationException, which the inner catch logs, and "Fee Not
                            // Found" is returned.
                            var Drow = DTable.Rows.Cast<DataRow>().First(course => !course["crse_id"].ToString().StartsWith("3"));
                            CoursrFeeModel.acad_career = Drow["acad_career"].ToString();
                            CoursrFeeModel.acad_group = Drow["acad_group"].ToString();
                            CoursrFeeModel.crse_attr_value = Drow["crse_attr_value"].ToString();
                            CoursrFeeModel.Class = Drow["class"].ToString();
                            CoursrFeeModel.year = Drow["year"].ToString();
                            CoursrFeeModel.crse_id = Drow["crse_id"].ToString();
                            CoursrFeeModel.descr_1 = Drow["descr"].ToString();
                            CoursrFeeModel.campus = Drow["campus"].ToString();
                            CoursrFeeModel.CenterName = Drow["centername"].ToString();
                            CoursrFeeModel.CenterType = Drow["centertype"].ToString();
                            CoursrFeeModel.business_unit = Drow["business_unit"].ToString();
                            CoursrFeeModel.crse_offer_nbr = Drow["crse_offer_nbr"].ToString();
                            CoursrFeeModel.Eff_status = Drow["eff_status"].ToString();
                            CoursrFeeModel.Amount = Drow["amount"].ToString();
                            CoursrFeeModel.Amount_Total = Drow["amount_total"].ToString();
                            // Convert.ToDateTime parses with the current culture. Because "hh" is
                            // a 12-hour pattern with no AM/PM marker, a 14:30 time is output as
                            // "02:30:00". An empty or unparsable value throws and ends in "Fee Not
                            // Found".
                            CoursrFeeModel.start_date = Convert.ToDateTime(Drow["start_date"].ToString()).ToString("dd-MM-yyyy hh:mm:ss");
                            CoursrFeeModel.end_date = Convert.ToDateTime(Drow["end_date"].ToString()).ToString("dd-MM-yyyy hh:mm:ss");
                            CoursrFeeModel.aes_course_tenure = Drow["aes_course_tenure"].ToString();
                            CoursrFeeModel.lastupddttm = Convert.ToDateTime(Drow["lastupddttm"].ToString()).ToString("dd-MM-yyyy hh:mm:ss");
                            CoursrFeeModel.Amount_Total = Drow["amount_total"].ToString();
                        }
                    }
                    if (DTable != null)
                        if (DTable.Rows.Count > 0)
                        {

                            // Each row is routed by crse_id: ids starting with "3" go to
                            // securityDetail with the id kept, and all others go to priceBreakup.
                            // For example, rows "100234" and "300567" give one entry in each list.
                            // Both lists carry the before and after concession amounts, the
                            // concession value and percentage, and remarks.
                            foreach (DataRow dt in DTable.Rows)
                            {
                              var crse_id=  dt["crse_id"].ToString();
                              if (crse_id.StartsWith("3"))
                              {
                                  var cftrow = new CourseFeesSecurityModelWithConcession();
                                  cftrow.item_type = dt["item_type"].ToString();
                                  cftrow.Item_type_title = dt["item_type_title"].ToString();
                                  cftrow.orig_due_date = Convert.ToDateTime(dt["orig_due_date"].ToString()).ToString("dd-MM-yyyy hh:mm:ss");
                                  cftrow.Base = dt["base"].ToString();
                                  cftrow.STax = dt["stax"].ToString();
                                  cftrow.Total = dt["total"].ToString();
                                  cftrow.crse_id = dt["crse_id"].ToString();
                                  cftrow.BASE_AFTER_CON = dt["BASE_AFTER_CON"].ToString();
                                  cftrow.TAX_AFTER_CON = dt["TAX_AFTER_CON"].ToString();
                                  cftrow.TOTAL_AFTER_CON = dt["TOTAL_AFTER_CON"].ToString();
                                  cftrow.CONCESSION = dt["CONCESSION"].ToString();
                                  cftrow.CONCESSION_PERC = dt["CONCESSION_PERC"].ToString();
                                  cftrow.Remarks = dt["Remarks"].ToString();
                                  SCHILD.Add(cftrow);
                              }
                              else {
                                  var cftrow = new CourseFeesChildModelNEW();
                                  cftrow.item_type = dt["item_type"].ToString();
                                  cftrow.Item_type_title = dt["item_type_title"].ToString();
                                  cftrow.orig_due_date = Convert.ToDateTime(dt["orig_due_date"].ToString()).ToString("dd-MM-yyyy hh:mm:ss");
                                  cftrow.Base = dt["base"].ToString();
                                  cftrow.STax = dt["stax"].ToString();
                                  cftrow.Total = dt["total"].ToString();
                                  cftrow.BASE_AFTER_CON = dt["BASE_AFTER_CON"].ToString();
                                  cftrow.TAX_AFTER_CON = dt["TAX_AFTER_CON"].ToString();
                                  cftrow.TOTAL_AFTER_CON = dt["TOTAL_AFTER_CON"].ToString();
                                  cftrow.CONCESSION = dt["CONCESSION"].ToString();
                                  cftrow.CONCESSION_PERC = dt["CONCESSION_PERC"].ToString();
                                  cftrow.Remarks = dt["Remarks"].ToString();
                                  CCHILD.Add(cftrow);
                              }
                            }
                            CoursrFeeModel.priceBreakup = CCHILD;
                            CoursrFeeModel.securityDetail = SCHILD;
                        }
                    // The model is serialized only when rows were found, so any earlier failure or
                    // empty table returns the fallback text.
                    if (DTable != null)
                        if (DTable.Rows.Count > 0)
                        {
                            result = JsonConvert.SerializeObject(CoursrFeeModel);
                        }

                }
                catch (Exception ex)
                {
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

                }
                // Logged under the same method and source labels as CheckCoursePrice, so log
                // entries from the two endpoints are told apart only by their payloads.
                Thread t1 = new Thread(() => ExLog.InsertAPILog("CheckCoursePrice", "DIGIUAT_PCSMWAPI", dataResult, result, ""));
                t1.Start();

                return result;
            }
            catch (Exception exIns)
            {
                return HttpCodeResponse.Failed(exIns.Message);
            }

        }
    }
}
