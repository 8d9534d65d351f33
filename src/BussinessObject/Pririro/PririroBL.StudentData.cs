/*
 * Serves a student-facing API layer for PririroBL: it checks an access token, calls the `_kltdr`
 * data repository or an outside service, and returns the outcome as a string, usually JSON or a
 * status text. Most methods first call `getStatusOfAccessTokenOrAccessIp` and return the
 * `HttpCodeResponse` status for code -1 when it fails. Otherwise they catch exceptions and return
 * a fallback string such as "Failed", "0" or the exception message. GetMitevikStudentData fills in
 * course details for a PSID and then dispatches to the timetable, attendance, exam and test
 * methods. The admission path turns a posted payment link into an `AdmissionRequest` through
 * `SalesForceBL` and `ConvertSFAdmission`. The ERP, DorveFen and SSO helpers build vendor URLs
 * with `getVendorURL` and forward data to them.
 */
using IxriDor.App_Code.ApiUtil;
using IxriDor.AutehnticationViewModel;
using IxriDor.BussinessObject.SalesForce;
using IxriDor.BussinessObject.DorveFen.DorveFenApi;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using IxriDor.ViewModel.PririroViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {

        /// <summary>
        /// Checks a PSID and password pair against the repository and returns the matching rows
        /// flattened by `ConvertDataTabletoString`. No access token is checked here.
        /// </summary>
        public string ValidatePwdAndGetDetails(string PSID, string Password)
        {
            // Stays "False" only if neither the repository call nor the catch block replaces it.
            string _returndata = "False";
            // The request text written to the API log holds the PSID and a fixed mask in place of
            // the password, so the decoded password never reaches the log.
            var reqdata = "PSID@Password: " + PSID + "@" + "*****";
            try
            {
                // The password arrives Base64-encoded and is decoded as UTF-8. Input that is not
                // valid Base64 throws a FormatException, and the catch block returns that
                // exception's message.
                byte[] pswAsBytes = Convert.FromBase64String(Password);
                string decodedPassword = System.Text.Encoding.UTF8.GetString(pswAsBytes);
                // Only the text before the first '@' is sent to the repository. For example,
                // "12345@abc" becomes "12345", and a PSID with no '@' is used whole. A null PSID
                // throws and is handled by the catch block.
                var pdata = PSID.Split('@');
                var newpsid = pdata[0].ToString();
                _returndata = ConvertDataTabletoString(_kltdr.ValidatePwdAndGetDetails(newpsid, decodedPassword));
            }
            catch (Exception ex)
            {
                // On failure the caller receives the raw exception message rather than "False".
                _returndata = ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // The API log is written on every path, success or failure, and records the source
            // label "Mitevik" with the masked request and the returned text.
            ExLog.InsertAPILog("ValidatePwdAndGetDetails", "Mitevik", reqdata, _returndata, "");
            return _returndata;
        }
        /// <summary>
        /// Returns the repository's outstanding-data string for a search type and value. A failed
        /// token check returns the status response, and any exception returns "Failed" after it is
        /// logged.
        /// </summary>
        public string GetoutstandingQR(string AccessToken, string SearchType, string SearchValue)
        {
            var _resultdata = "Failed";
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            try
            {
                _resultdata = _kltdr.GetoutstandingdataQR(SearchType, SearchValue);
            }
            catch (Exception ex)
            {
                _resultdata = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }

        /// <summary>
        /// Routes a QR request by its Operation value. The match is case-insensitive because
        /// Operation is lowercased first.
        /// </summary>
        public string GetStudentDataQR(string AccessToken, string SearchType, string SearchValue, string Operation)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            // If Operation is null or empty, no branch runs, and this empty string is both logged
            // and returned.
            string _resultdata = "";
            string reqdata = "SearchType@SearchValue@Operation: " + SearchType + "@" + SearchValue + "@" + Operation;
            String NewSearchType = SearchType;
            try
            {
                if (!String.IsNullOrEmpty(Operation))
                {
                    switch (Operation.ToLower())
                    {
                        case "outstanding":
                            // The outstanding search always receives an upper-cased search type;
                            // for example, "psid" is passed on as "PSID". A null or empty
                            // SearchType is passed through unchanged.
                            if (!String.IsNullOrEmpty(SearchType))
                                NewSearchType = SearchType.ToUpper();
                            // GetoutstandingQR repeats the token check. It returns "Failed" on its
                            // own errors instead of throwing, so this catch block mostly guards
                            // the branching code.
                            _resultdata = GetoutstandingQR(AccessToken, NewSearchType, SearchValue);
                            break;
                        case "enrollment":
                            _resultdata = "Data from sf api";
                            break;
                        default:
                            // Any Operation other than the listed values lands here.
                            _resultdata = "Check Search Type";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _resultdata = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            // Every call that passes the token check is written to the QR log with the request
            // triple and the result.
            ExLog.InsertQRAPILog("GetStudentDataQR", "QR", reqdata, _resultdata, "");
            return _resultdata;
        }
        /// <summary>
        /// Serializes the repository's Nest student data to JSON. A failed token check returns the
        /// status response, and any exception returns "Failed" after logging.
        /// </summary>
        public string GetNestStudents(string AccessToken)
        {
            var _resultdata = "Failed";
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            try
            {
                _resultdata = JsonConvert.SerializeObject(_kltdr.GetDataForNest());
            }
            catch (Exception ex)
            {
                _resultdata = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }

        /// <summary>
        /// Works like GetNestStudents but reads the repository's updated Nest data.
        /// </summary>
        public string GetUpdatedNestStudents(string AccessToken)
        {
            var _resultdata = "Failed";
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            try
            {
                _resultdata = JsonConvert.SerializeObject(_kltdr.GetUpdatedDataForNest());
            }
            catch (Exception ex)
            {
                _resultdata = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }
        /// <summary>
        /// Returns the latest exam for a PSID as JSON. GetMitevikStudentData also calls this
        /// method, passing only the PSID.
        /// </summary>
        public string GetLastExam(string AccessToken, string Psid)
        {
            var _resultdata = "Failed";
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            try
            {
                _resultdata = JsonConvert.SerializeObject(_kltdr.LastExam(Psid));
            }
            catch (Exception ex)
            {
                _resultdata = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }
        /// <summary>
        /// Expects `Data` as a JSON `TimeTable` holding PSID, business unit, course id and a date
        /// range. It passes the range to the repository as "dd/MM/yy" strings.
        /// </summary>
        public string GetTimeTable(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            string _resultdata = "";
            try
            {
                var PostData = JsonConvert.DeserializeObject<TimeTable>(Data);
                DateTime dt;
                // Both bounds default to today, so a missing or badly formatted date falls back to
                // a single-day range.
                var Fromdt = DateTime.Now.ToString("dd/MM/yy");
                var Todt = DateTime.Now.ToString("dd/MM/yy");
                // Only a date that parses exactly as "dd/MM/yy" in the invariant culture is kept,
                // and it is kept as the original string. For example, "05/03/24" is used as given,
                // while "2024-03-05" or null fails the parse and leaves today's date in place.
                if (DateTime.TryParseExact(PostData.FromDate, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    Fromdt = PostData.FromDate;
                }
                if (DateTime.TryParseExact(PostData.ToDate, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    Todt = PostData.ToDate;
                }
                // Any exception, including bad JSON or a `Data` value of "null", ends in the catch
                // block, which returns the exception message without logging it.
                _resultdata = _kltdr.GetTimeTableStudent(PostData.PSID, PostData.BuisnessUnit, PostData.CourseId, Fromdt, Todt);
            }
            catch (Exception ex)
            {
                _resultdata = ex.Message.ToString();
            }
            return _resultdata;
        }

        /// <summary>
        /// Handles the date range exactly as GetTimeTable does, then asks the repository for
        /// attendance instead of the timetable.
        /// </summary>
        public string GetStudentAttendance(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            string _resultdata = "";
            try
            {
                var PostData = JsonConvert.DeserializeObject<TimeTable>(Data);
                DateTime dt;
                var Fromdt = DateTime.Now.ToString("dd/MM/yy");
                var Todt = DateTime.Now.ToString("dd/MM/yy");
                if (DateTime.TryParseExact(PostData.FromDate, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    Fromdt = PostData.FromDate;
                }
                if (DateTime.TryParseExact(PostData.ToDate, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    Todt = PostData.ToDate;
                }
                _resultdata = _kltdr.GetStudentAttendance(PostData.PSID, PostData.BuisnessUnit, PostData.CourseId, Fromdt, Todt);
            }
            catch (Exception ex)
            {
                _resultdata = ex.Message.ToString();
            }
            return _resultdata;
        }

        /// <summary>
        /// Unlike the timetable and attendance methods, this one parses the dates with the current
        /// culture's rules and passes DateTime values, plus the Term, to the repository.
        /// </summary>
        public string GetUpcomingTest(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            string _resultdata = "";
            try
            {
                var PostData = JsonConvert.DeserializeObject<TimeTable>(Data);
                DateTime dtFrom;
                // The empty blocks mean a failed parse is not handled separately. TryParse then
                // leaves `dtFrom` at DateTime.MinValue, so "not-a-date" reaches the repository as
                // MinValue rather than today.
                if (DateTime.TryParse(PostData.FromDate, out dtFrom))
                {
                }
                DateTime dtTo;
                if (DateTime.TryParse(PostData.ToDate, out dtTo))
                {
                }
                _resultdata = _kltdr.GetUpcomingTest(PostData.PSID, PostData.BuisnessUnit, PostData.CourseId, dtFrom, dtTo, PostData.Term);
            }
            catch (Exception ex)
            {
                _resultdata = ex.Message.ToString();
            }
            return _resultdata;
        }

        /// <summary>
        /// Acts as a single entry point: it reads ApiName from the posted `TimeTable` JSON and
        /// forwards to one of four methods after filling in course details for the PSID.
        /// </summary>
        public string GetMitevikStudentData(string AccessToken, string Data)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            // The raw request body and the caller's IP are logged before parsing, so malformed
            // requests still leave a log entry.
            ExLog.InsertAPILog("GetMitevikStudentData", "Requestloginfo: " + ExLog.GetIp(), Data, "", "");
            string _resultdata = "Failed";
            try
            {
                var PostData = JsonConvert.DeserializeObject<TimeTable>(Data);
                var PSID = PostData.PSID;
                var CourseId = PostData.CourseId;
                var BusinessUnit = PostData.BuisnessUnit;
                var Term = "";
                var ApiName = PostData.ApiName;
                if (!string.IsNullOrEmpty(ApiName))
                {
                    // The repository list is read by position: index 0 is the course id, index 1
                    // the business unit and index 2 the term.
                    List<string> StudentData = _kltdr.GetMitevikStudentData(PSID);
                    // When the lookup returns null or at most one element, the posted CourseId and
                    // BusinessUnit are kept and Term stays empty.
                    if (StudentData != null && StudentData.Count > 1)
                    {
                        CourseId = StudentData[0];
                        BusinessUnit = StudentData[1];
                        Term = StudentData[2];
                    }
                    // The request is rebuilt with the looked-up values so that the forwarded
                    // methods receive the same JSON shape they parse themselves. The original
                    // dates and ApiName are carried over.
                    var RequestData = JsonConvert.SerializeObject(new TimeTable() { PSID = PSID, BuisnessUnit = BusinessUnit, CourseId = CourseId, Term = Term, FromDate = PostData.FromDate, ToDate = PostData.ToDate, ApiName = PostData.ApiName });
                    // ApiName is matched case-sensitively; for example, "gettimetable" falls
                    // through to "Incorrect ApiName". Each target method checks the token again.
                    switch (ApiName)
                    {
                        case "GetLastExam":
                            _resultdata = GetLastExam(AccessToken, PSID);
                            break;
                        case "GetTimeTable":
                            _resultdata = GetTimeTable(AccessToken, RequestData);
                            break;
                        case "GetStudentAttendance":
                            _resultdata = GetStudentAttendance(AccessToken, RequestData);
                            break;
                        case "GetUpcomingTest":
                            _resultdata = GetUpcomingTest(AccessToken, RequestData);
                            break;
                        default:
                            _resultdata = "Incorrect ApiName";
                            break;
                    }
                }
                else
                    _resultdata = "ApiName Requirred";

            }
            catch (Exception ex)
            {

                // Exceptions are turned into the `HttpCodeResponse` status for code 4, carrying
                // the exception message.
                _resultdata = HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
            }
            return _resultdata;
        }

        /// <summary>
        /// Reads a JSON body from a stream, then builds the admission request from the form that
        /// `SalesForceBL` returns for the posted payment link id. The result is returned as
        /// serialized JSON.
        /// </summary>
        public string GetAdmissionDataPririro(System.IO.Stream data)
        {
            string result = "failed";
            string ApiName = "";
            string logData = "";
            String acceptedMediaType = string.Empty;
            Boolean yesProceed = true;
            string response = string.Empty;
            string healthMessage = string.Empty;
            // `get1MbBytes` reads the stream into a byte array. The check that follows returns an
            // empty string when the array is longer than 1,000,000 bytes.
            Byte[] dataArray = new ApiComUtil().get1MbBytes(data);


            if (dataArray.Length > 1000000)
            {
                yesProceed = false;

                return string.Empty;
            }
            // The body is decoded as UTF-8 before it is deserialized.
            string strValue = System.Text.Encoding.UTF8.GetString(dataArray);

            LorrinexDigitalDR LorrinexDigitalDR = new LorrinexDigitalDR();


            AdmissionData _postdata = new AdmissionData();
            LeadResponse _leadresponse = new LeadResponse();

            try
            {
                // A body that cannot be deserialized as `AdmissionData` triggers the catch block,
                // which returns a `LeadResponse` instead of throwing.
                _postdata = Newtonsoft.Json.JsonConvert.DeserializeObject<AdmissionData>(strValue);
            }
            catch (Exception ex)
            {


                // The status code in that `LeadResponse` comes from the `Response` JSON produced
                // for code 4, and the message is fixed text. `acceptedMediaType` is assigned only
                // on this path.
                acceptedMediaType = Util.HttpCodeResponse.GetStatusbyComStatus(4, "");
                IxriDor.AutehnticationViewModel.Response Respdata = new IxriDor.AutehnticationViewModel.Response();
                Respdata = Newtonsoft.Json.JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(acceptedMediaType);
                _leadresponse.StatusCode = Respdata.ResponseCode.ToString();
                _leadresponse.Message = "Invalid data or datatype in JSON";
                return Newtonsoft.Json.JsonConvert.SerializeObject(_leadresponse);
            }

            try
            {

                SalesForceBL SalesForceBL = new SalesForceBL();
                // Of the posted data, only PaymentLinkId is read. `GetAdmissionForm` supplies the
                // JSON that is mapped below.
                string Result1 = SalesForceBL.GetAdmissionForm(_postdata.PaymentLinkId);
                SFAdmissionRequest _sfpostdata = new SFAdmissionRequest();
                _sfpostdata = Newtonsoft.Json.JsonConvert.DeserializeObject<SFAdmissionRequest>(Result1);

                AdmissionRequest _postdata1 = new AdmissionRequest();
                // ConvertSFAdmission copies the student, payment and per-product fields into the
                // `AdmissionRequest` shape.
                _postdata1 = ConvertSFAdmission(_sfpostdata);
                Result1 = Newtonsoft.Json.JsonConvert.SerializeObject(_postdata1);


                return Result1;
                 

            }
            catch (Exception ex)
            {
                // `acceptedMediaType` is still its initial empty string here, so a failure in the
                // lookup or the mapping returns an empty string.
                return acceptedMediaType;
            }


        }
        /// <summary>
        /// Maps an `SFAdmissionRequest` onto an `AdmissionRequest`, field by field. Each product
        /// detail becomes one `AdmissionProducdetails`, in input order. A null `Data` or null
        /// ProductDetails throws a NullReferenceException to the caller.
        /// </summary>
        public AdmissionRequest ConvertSFAdmission(SFAdmissionRequest Data)
        {
            string BusinessUnit = "";
            string CenterId = "";
            string acadplan = "";
            List<AdmissionProducdetails> _AdmissionProducdetails = new List<AdmissionProducdetails>();
            SFAdmissionRequest _sfAdmissionProducdetails = new SFAdmissionRequest();

            List<SFStudentAddressBySdid> _sfstudentaddress = new List<SFStudentAddressBySdid>();
            SFStudentAddressBySdid _sfstudentdb = new SFStudentAddressBySdid();
            List<Discount> _Discountdb = new List<Discount>();
            Discount _Discount = new Discount();

            List<Installment> _Installmentdb = new List<Installment>();
            Installment _Installment = new Installment();

            List<ProductMapping> _db = new List<ProductMapping>();
            ProductMapping _dba = new ProductMapping();

            AdmissionRequest _AdmissionRequest = new AdmissionRequest();
            List<AdmissionProducdetails> _AdmissionProducdetailsd = new List<AdmissionProducdetails>();
            AdmissionProducdetails _AdmissionProducdetails1 = new AdmissionProducdetails();
            List<SFAdmissionProducdetails> _sfAdmissionProducdetailsd = new List<SFAdmissionProducdetails>();
            SFAdmissionProducdetails _sfAdmissionProducdetails1 = new SFAdmissionProducdetails();
            _sfAdmissionProducdetailsd = Data.ProductDetails;

            // Collects each product's ProductId into a `ProductMapping` list.
            for (int i = 0; i < _sfAdmissionProducdetailsd.Count; i++)
            {

                _dba = new ProductMapping(); _dba.CourseID = _sfAdmissionProducdetailsd[i].ProductId;
                _db.Add(_dba);
            }
            var MitevikSku = string.Join(",", _db.Select(i => i.CourseID.Replace("'", "")));
            string ProductId = "";

            // Builds one new output product per input product, so the output has the same count
            // and order as the input. For example, two input products produce two entries at the
            // same positions.
            for (int j = 0; j < _sfAdmissionProducdetailsd.Count; j++)
            {

                List<ProductMapping> _db1 = new List<ProductMapping>();
                _AdmissionProducdetails1 = new AdmissionProducdetails();

                _AdmissionProducdetails1.SDID = _sfAdmissionProducdetailsd[j].SDID;
                _AdmissionProducdetails1.Stream = _sfAdmissionProducdetailsd[j].Stream;
                _AdmissionProducdetails1.CenterId = _sfAdmissionProducdetailsd[j].CenterId;
                ProductId = _sfAdmissionProducdetailsd[j].ProductId;
                _AdmissionProducdetails1.ProductId = ProductId;

                // The subscription fields, PaymentSourceERP and PaymentPyablefor are always set to
                // empty strings rather than copied.
                _AdmissionProducdetails1.SubscriptionType = "";
                _AdmissionProducdetails1.SubscriptionId = "";
                _AdmissionProducdetails1.ProductBatchStartTime = _sfAdmissionProducdetailsd[j].ProductBatchStartTime;
                _AdmissionProducdetails1.ProductBatchEndTime = _sfAdmissionProducdetailsd[j].ProductBatchEndTime;
                _AdmissionProducdetails1.ProductBatchDate = _sfAdmissionProducdetailsd[j].ProductBatchDate;
                _AdmissionProducdetails1.Term = _sfAdmissionProducdetailsd[j].Term;
                _AdmissionProducdetails1.ClassCourse = _sfAdmissionProducdetailsd[j].ClassCourse;
                _AdmissionProducdetails1.Lead_Priority = _sfAdmissionProducdetailsd[j].Lead_Priority;
                _AdmissionProducdetails1.GCLID = _sfAdmissionProducdetailsd[j].GCLID;
                _AdmissionProducdetails1.UtmSource = _sfAdmissionProducdetailsd[j].UtmSource;
                _AdmissionProducdetails1.UtmId = _sfAdmissionProducdetailsd[j].UtmId;
                _AdmissionProducdetails1.UtmMedium = _sfAdmissionProducdetailsd[j].UtmMedium;
                _AdmissionProducdetails1.UtmCampaign = _sfAdmissionProducdetailsd[j].UtmCampaign;
                _AdmissionProducdetails1.UtmOther1 = _sfAdmissionProducdetailsd[j].UtmOther1;
                _AdmissionProducdetails1.UtmOther2 = _sfAdmissionProducdetailsd[j].UtmOther2;
                _AdmissionProducdetails1.UtmOther3 = _sfAdmissionProducdetailsd[j].UtmOther3;
                _AdmissionProducdetails1.CampaignId = _sfAdmissionProducdetailsd[j].CampaignId;
                _AdmissionProducdetails1.ProductPrice = _sfAdmissionProducdetailsd[j].ProductPrice;
                _AdmissionProducdetails1.TotalDiscountAmount = _sfAdmissionProducdetailsd[j].TotalDiscountAmount;
                _AdmissionProducdetails1.AfterDiscountPrice = _sfAdmissionProducdetailsd[j].AfterDiscountPrice;
                _AdmissionProducdetails1.AcadPlan = _sfAdmissionProducdetailsd[j].AcadPlan;
                _AdmissionProducdetails1.AcadPrgm = _sfAdmissionProducdetailsd[j].AcadPrgm;
                _AdmissionProducdetails1.IsApplication = _sfAdmissionProducdetailsd[j].IsApplication;
                _AdmissionProducdetails1.ApplicationNumber = _sfAdmissionProducdetailsd[j].ApplicationNumber;
                _AdmissionProducdetails1.PaymentSourceERP = "";
                _AdmissionProducdetails1.Created_By = _sfAdmissionProducdetailsd[j].Created_By;
                _AdmissionProducdetails1.Created_date = _sfAdmissionProducdetailsd[j].Created_date;
                _AdmissionProducdetails1.Inquiry_Date = _sfAdmissionProducdetailsd[j].Inquiry_Date;
                _AdmissionProducdetails1.Follow_up_date = _sfAdmissionProducdetailsd[j].Follow_up_date;
                _AdmissionProducdetails1.InquiryType = _sfAdmissionProducdetailsd[j].InquiryType;
                _AdmissionProducdetails1.Source = _sfAdmissionProducdetailsd[j].Source;
                _AdmissionProducdetails1.Career = _sfAdmissionProducdetailsd[j].Career;
                _AdmissionProducdetails1.Lead_Type = _sfAdmissionProducdetailsd[j].Lead_Type;
                _AdmissionProducdetails1.Selling_Branch = _sfAdmissionProducdetailsd[j].Selling_Branch;
                _AdmissionProducdetails1.Concession_on_tuition_fees = _sfAdmissionProducdetailsd[j].Concession_on_tuition_fees;
                _AdmissionProducdetails1.Concession_on_technology = _sfAdmissionProducdetailsd[j].Concession_on_technology;
                _AdmissionProducdetails1.Concession_on_admission = _sfAdmissionProducdetailsd[j].Concession_on_admission;
                _AdmissionProducdetails1.Concession_on_exam_fees = _sfAdmissionProducdetailsd[j].Concession_on_exam_fees;
                _AdmissionProducdetails1.Concession_on_registration = _sfAdmissionProducdetailsd[j].Concession_on_registration;
                // The discount and installment lists are assigned by reference, not copied, so the
                // output shares those list objects with the input.
                _AdmissionProducdetails1.DiscountDetails = _sfAdmissionProducdetailsd[j].DiscountDetails;
                _AdmissionProducdetails1.InstallmentDetails = _sfAdmissionProducdetailsd[j].InstallmentDetails;
                _AdmissionProducdetails1.APPROVAL_LEVEL1 = _sfAdmissionProducdetailsd[j].APPROVAL_LEVEL1;
                _AdmissionProducdetails1.APPROVAL_LEVEL2 = _sfAdmissionProducdetailsd[j].APPROVAL_LEVEL2;
                _AdmissionProducdetails1.APPROVAL_LEVEL3 = _sfAdmissionProducdetailsd[j].APPROVAL_LEVEL3;
                _AdmissionProducdetails1.TotalProductPrice = _sfAdmissionProducdetailsd[j].TotalProductPrice;
                _AdmissionProducdetails1.OriginalInstallmentAmount = _sfAdmissionProducdetailsd[j].OriginalInstallmentAmount;
                _AdmissionProducdetails1.ClassStudyingIn = _sfAdmissionProducdetailsd[j].ClassStudyingIn;
                _AdmissionProducdetails1.PaymentPyablefor = "";
                _AdmissionProducdetails1.discountPercentage = _sfAdmissionProducdetailsd[j].discountPercentage;
                _AdmissionProducdetailsd.Add(_AdmissionProducdetails1);
            }


            // The top-level student and payment fields are copied one-to-one. ProductDetails is
            // the only field that is rebuilt.
            _AdmissionRequest.USID = Data.USID;
            _AdmissionRequest.FirstName = Data.FirstName;
            _AdmissionRequest.LastName = Data.LastName;
            _AdmissionRequest.Mobile = Data.Mobile;
            _AdmissionRequest.Email = Data.Email;
            _AdmissionRequest.FatherEmail = Data.FatherEmail;
            _AdmissionRequest.DOB = Data.DOB;
            _AdmissionRequest.Gender = Data.Gender;
            _AdmissionRequest.FatherName = Data.FatherName;
            _AdmissionRequest.MotherName = Data.MotherName;
            _AdmissionRequest.FatherNumber = Data.FatherNumber;
            _AdmissionRequest.SchoolName = Data.SchoolName;
            _AdmissionRequest.FatherOccupation = Data.FatherOccupation;
            _AdmissionRequest.Payment_Mode = Data.Payment_Mode;
            _AdmissionRequest.Payment_Url = Data.Payment_Url;
            _AdmissionRequest.Instalment_Tenure = Data.Instalment_Tenure;
            _AdmissionRequest.Transaction_Id = Data.Transaction_Id;
            _AdmissionRequest.Payment_Date = Data.Payment_Date;
            _AdmissionRequest.Payment_Type = Data.Payment_Type;
            _AdmissionRequest.Transaction_Amount = Data.Transaction_Amount;
            _AdmissionRequest.Payment_Vendor = Data.Payment_Vendor;
            _AdmissionRequest.VoucherId = Data.VoucherId;
            _AdmissionRequest.Paymnent_Link_Id = Data.Paymnent_Link_Id;
            _AdmissionRequest.Website_Order_Id = Data.Website_Order_Id;
            _AdmissionRequest.TransactionStatus = Data.TransactionStatus;
            _AdmissionRequest.RequestCallBackUrl = Data.RequestCallBackUrl;
            _AdmissionRequest.RequestType = Data.RequestType;
            _AdmissionRequest.IsPSID = Data.IsPSID;
            _AdmissionRequest.PSID = Data.PSID;
            _AdmissionRequest.ClassStudyingIn = Data.ClassStudyingIn;
            _AdmissionRequest.Address = Data.Address;
            _AdmissionRequest.ProductDetails = _AdmissionProducdetailsd;
            _AdmissionRequest.isExpired = Data.isExpired;

            return _AdmissionRequest;
        }
        /// <summary>
        /// Returns the ERP outstanding amount for a PSID as JSON. On an exception it logs the error
        /// and returns the initial "0", so callers cannot tell a failure from a zero result by this
        /// value alone.
        /// </summary>
        public string Getoutstanding_ERP(string AccessToken, string PSID)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            string _resultdata = "0";
            try
            {
                _resultdata = JsonConvert.SerializeObject(_kltdr.GetOutstanding_ERP(PSID));
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }

        /// <summary>
        /// Works like Getoutstanding_ERP for exam details. The serialized result is also written to
        /// the API log in the request-data field.
        /// </summary>
        public string GetExamDetails(string AccessToken, string PSID)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string StatusResp_InvalidKey = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                return StatusResp_InvalidKey;
            }
            string _resultdata = "0";
            try
            {
                _resultdata = JsonConvert.SerializeObject(_kltdr.GetExamDetailsPSID(PSID));
                ExLog.InsertAPILog("GetExamDetails", "Requestloginfo: " + ExLog.GetIp(), _resultdata, "", "");
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return _resultdata;
        }

        /// <summary>
        /// Returns a plain boolean for the same token check that the other methods use, which lets
        /// callers test a token without making a data call.
        /// </summary>
        public bool CheckToken(string token)
        {
            if (!_kltdr.getStatusOfAccessTokenOrAccessIp(token, ""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates or reuses a DorveFen user for a PSID, activates a product there and sends a DPT
        /// mail. Every failure is logged, nothing is thrown, and the method returns nothing.
        /// Several arguments are overwritten before use: `groups` when a class maps to one,
        /// `subscriptiontype` always with TBSKU, and `stream` for the "11" case.
        /// </summary>
        public void callDorvefenUserforAnthe(string username, string groups, string email, string mobile, string address = "", string password = "", string role = "", string stream = "", string firstname = "", string lastname = "", int userContext = 5, string userRole = "Student", string PSID = "", string subscriptiontype = "", string ClassCourse = "", string TBSKU = "")
        {
            try
            {
                string Groups = "";

                // ClassCourse is matched by substring, and the first match wins. For example, "13"
                // maps to NumericToRoman("12") and "10" maps to NumericToRoman("9"). A value
                // containing both "13" and "12" takes the "13" branch. A null ClassCourse throws
                // here and is caught by the outer handler.
                if (ClassCourse.Contains("13"))
                {
                    Groups = ClassCourseMapping.NumericToRoman("12");
                }
                else if (ClassCourse.Contains("12"))
                {
                    Groups = ClassCourseMapping.NumericToRoman("11");
                }
                else if (ClassCourse.Contains("11"))
                {
                    // The "11" case also forces the stream to "Foundation", which the switch below
                    // maps to "Foundation".
                    Groups = ClassCourseMapping.NumericToRoman("10"); stream = "Foundation";
                }
                else if (ClassCourse.Contains("10"))
                {
                    Groups = ClassCourseMapping.NumericToRoman("9");
                }
                else if (ClassCourse.Contains("9"))
                {
                    Groups = ClassCourseMapping.NumericToRoman("8");
                }
                else
                {
                    // Any ClassCourse that matches none of the substrings is passed to
                    // NumericToRoman unchanged.
                    Groups = ClassCourseMapping.NumericToRoman(ClassCourse);
                }
                // The caller's `groups` value is kept only when the class mapping yields an empty
                // string; otherwise it becomes "Class " plus the mapped value.
                if (!String.IsNullOrEmpty(Groups))
                {
                    groups = "Class " + Groups;
                }

                DorveFenApi DorveFenApi = new DorveFenApi();
                // The DorveFen username and email are both built from the PSID plus a fixed domain
                // suffix. The `email` parameter is used only for the user lookup and the mail
                // below.
                string UserName = PSID + "@students.example";
                CreateUser _ConsumerRequest = new CreateUser();
                _ConsumerRequest.username = UserName;
                _ConsumerRequest.groups = groups;
                _ConsumerRequest.email = UserName;
                _ConsumerRequest.mobile = mobile;
                _ConsumerRequest.password = password;

                // Stream names are matched lowercased: the medical and "som" values become
                // "AIPMT", the engineering and "soe" values become "JEE", and the foundation
                // variants become "Foundation". Any other stream is sent lowercased, for example
                // "Arts" as "arts".
                switch (stream.ToLower())
                {
                    case "medical":
                    case "som":
                        _ConsumerRequest.stream = "AIPMT";
                        break;
                    case "engineering":
                    case "soe":
                        _ConsumerRequest.stream = "JEE";
                        break;
                    case "foundation":
                    case "foundations":
                    case "sof":
                        _ConsumerRequest.stream = "Foundation";
                        break;
                    default:
                        _ConsumerRequest.stream = stream.ToLower();
                        break;
                }
                string createUserResp = DorveFenApi.CreateUser(_ConsumerRequest);
                IxriDor.AutehnticationViewModel.Response _Response = JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(createUserResp);
                string uid = "";
                // The uid is read from the first element of the JSON list inside ResponseMessage.
                // A parse failure or an empty list is logged, and uid stays empty, which sends
                // control to the existing-user branch.
                if (!string.IsNullOrEmpty(_Response.ResponseMessage))
                {
                    try
                    {
                        List<CreateUserResponse> CreateUserResponse = new List<CreateUserResponse>();
                        CreateUserResponse = JsonConvert.DeserializeObject<List<CreateUserResponse>>(_Response.ResponseMessage);
                        uid = CreateUserResponse[0].uid;
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog("DorveFenActivate_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                    }
                }

                var MitevikSku = TBSKU;
                var tbsku = "";
                // TBSKU is split on '-', and the second part becomes the product sku; for example,
                // "ABC-XYZ" gives "XYZ". A TBSKU without '-' makes the index throw, the exception
                // is swallowed, and tbsku stays empty.
                if (!string.IsNullOrEmpty(MitevikSku))
                {
                    try
                    {
                        var tchsub = MitevikSku.Split('-');
                        tbsku = tchsub[1];
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // The subscription type sent to DorveFen is always the full TBSKU, whatever was
                // passed in `subscriptiontype`.
                subscriptiontype = TBSKU;
                // When a uid exists, the new user is linked to the PSID and the product is
                // activated. The mail then carries the supplied password.
                if (!string.IsNullOrEmpty(uid))
                {
                    string storeDataStatus = DorveFenApi.updatePSID(UserName, uid);
                    string storeDataStatuses = DorveFenApi.ActivateProductAtDorveFen(UserName, tbsku, subscriptiontype);
                    SendMailDPT(UserName, password, email);
                }
                else
                {
                    // Without a uid, the user is looked up by email. If the lookup returns null,
                    // uid stays empty, and updatePSID and activation still run with it. The mail
                    // tells the user to keep their existing password.
                    UserInfo _UserInfo = DorveFenApi.GetUserInfo(email);
                    if (_UserInfo != null)
                        uid = _UserInfo.uid;
                    string storeDataStatus = DorveFenApi.updatePSID(UserName, uid);
                    string storeDataStatuses = DorveFenApi.ActivateProductAtDorveFen(UserName, tbsku, subscriptiontype);
                    SendMailDPT(UserName, "Please use your existing password to access DPT", email);
                }
            }
            catch (Exception ex)
            {

                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
            }
        }

        /// <summary>
        /// Sends the SSO flag to the ERP with a GET request. The values become path segments in the
        /// fixed order Psid, CourseId, SsoVerify, Mobile, Email; for example, base/P1/C1/Y/m/e.
        /// Only Psid and CourseId are logged. There is no try/catch here, so exceptions from the
        /// URL lookup or the call reach the caller.
        /// </summary>
        public string WebSsoSyncErp(string Psid, string CourseId, string SsoVerify, string Mobile, string Email)
        {
            string url = getVendorURL("", "UpdateSsoFlag", "");
            ExLog.InsertAPILog("WebSsoSyncErp", "Requestloginfo: " + ExLog.GetIp(), Psid + "-" + CourseId, "", "");
            string newurl = url + "/" + Psid + "/" + CourseId + "/" + SsoVerify + "/" + Mobile + "/" + Email;
            string Resulterp = CallMethod_Get(newurl, "UpdateSsoFlag", "SOAIS");
            return Resulterp;
        }
        /// <summary>
        /// Sends SKU data to the ERP as path segments in the order ParentId, MitevikSku, TbSku,
        /// AakasLiveId. The log entry is recorded under the name "GetMitevikStudentData" and holds
        /// the MitevikSku joined to the resolved URL.
        /// </summary>
        public string InsertUpdateSkuErp(string ParentId, string MitevikSku, string TbSku, string AakasLiveId)
        {
            string url = getVendorURL("", "InsertUpdateSkuErp", "");
            ExLog.InsertAPILog("GetMitevikStudentData", "Requestloginfo: " + ExLog.GetIp(), MitevikSku + "-" + url, "", "");
            string newurl = url + "/" + ParentId + "/" + MitevikSku + "/" + TbSku + "/" + AakasLiveId;
            string Resulterp = CallMethod_Get(newurl, "InsertUpdateSkuErp", "SOAIS");
            return Resulterp;
        }
        public string CognitoUserMigration(string Data)
        {
            string Resulterp = "";
            try
            {
                string url;
                // The "SSO" app setting picks the endpoint. Only an exact "Y" selects the Cognito
                // migration endpoint, and any other value uses CmsRegister. A missing setting
                // makes ToString throw, and the method then returns "Failed " plus the message.
                if (ConfigurationManager.AppSettings["SSO"].ToString() == "Y")
                {
                    url = getVendorURL("", "MitevikCognitoUserMigration", "");
                    Resulterp = CallMethodBasicAuthSSO(url, Data, "CognitoUserMigration");
                }
                else
                {
                    url = getVendorURL("", "CmsRegister", "");
                    Resulterp = CallMethodBasicAuthSSO(url, Data, "CmsRegister");
                }
            }
            catch (Exception ex)
            {
                Resulterp = "Failed " + ex.Message.ToString();
            }
            return Resulterp;
        }
        /// <summary>
        /// Posts the data to the OfflineCourseMapping vendor URL through the same basic-auth
        /// helper. Any exception is returned as "Failed " plus its message.
        /// </summary>
        public string OfflineCourseMapping(string Data)
        {
            string Resulterp = "";
            try
            {
                string url;

                url = getVendorURL("", "OfflineCourseMapping", "");
                Resulterp = CallMethodBasicAuthSSO(url, Data, "OfflineCourseMapping");
            }
            catch (Exception ex)
            {
                Resulterp = "Failed " + ex.Message.ToString();
            }
            return Resulterp;
        }
    }


}
