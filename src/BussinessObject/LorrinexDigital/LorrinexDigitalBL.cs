/*
 * Each platform endpoint passes its JSON body through Run, which deserializes it into the
 * endpoint's model, checks the model's AccessToken when the endpoint asks for it, runs the
 * endpoint's job and writes request, answer and outcome to the API log through the shared DR. The
 * status codes used here are 1 for success, 0 for failure, 4 for missing or unreadable input and
 * -1 for a rejected token. Lead answers with its own LeadResponse JSON instead. GetSKULMS skips
 * Run, so it has no token check, and ToDataTable is a separate reflection helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.Util;
using Newtonsoft.Json;
using M = IxriDor.ViewModel.LorrinexDigitalModel;

namespace IxriDor.BussinessObject.LorrinexDigital
{
    /// <summary>
    /// The digital-platform jobs (contract ILorrinexDigital and the Iklt lookups) on LorrinexDigitalDR:
    /// each reads its JSON body, checks the body's AccessToken where the model carries one, does its
    /// work through the DR, logs request and answer with the DR's API log and answers in the
    /// HttpCodeResponse shape.
    /// </summary>
    public class LorrinexDigitalBL
    {
        /// <summary>
        /// One DR per BL instance serves every job and also writes the API log in Run.
        /// </summary>
        readonly LorrinexDigitalDR _dr = new LorrinexDigitalDR();

        // Master lists pushed by the platform; they are kept in the API log.
        public string Country(Stream data) { return Received<M.CountryModel>("Country", data, m => m.data?.Count); }
        public string State(Stream data) { return Received<M.StateModel>("State", data, m => m.data?.Count); }
        public string City(Stream data) { return Received<M.CityModel>("City", data, m => m.data?.Count); }
        public string Stream(Stream data) { return Received<M.StreamModel>("Stream", data, m => m.data?.Count); }

        // Each class gets its LMS class from the class-studying mapper.
        public string Class(Stream data)
        {
            return Run<M.ClassStudyingList>("Class", data, false, m =>
            {
                // A body without a data list throws here, and Run's general catch turns that into
                // status 0 with an exception log entry.
                foreach (var c in m.data)
                {
                    DataTable dt = _dr.CourseAPI(c.ClassCode);
                    // Only the first mapped row is read. A class with no row keeps the LMSClass
                    // value the body sent.
                    if (dt != null && dt.Rows.Count > 0 && dt.Columns.Contains("LMSClass")) c.LMSClass = dt.Rows[0]["LMSClass"].ToString();
                }
                // The answer carries only the data list, with LMSClass filled in.
                return HttpCodeResponse.GetStatusbyComStatus(1, JsonConvert.SerializeObject(m.data));
            });
        }

        // Each course listing goes to the LMS/CRM NID master.
        public string Course(Stream data)
        {
            return Run<M.Course>("Course", data, false, m =>
            {
                // The count runs CourseAPI for every course, so later courses are still tried
                // after one fails. For example, with 5 courses and 4 saved, the status is 0 and
                // the message is "4 of 5 courses saved".
                int saved = m.data.Count(c => _dr.CourseAPI(c.Term, c.Centerid, c.Courseid, c.Class, c.Stream));
                return HttpCodeResponse.GetStatusbyComStatus(saved == m.data.Count ? 1 : 0, saved + " of " + m.data.Count + " courses saved");
            });
        }

        // A lead is accepted when its fields are valid and its product maps to the LMS and CRM.
        public string Lead(Stream data)
        {
            return Run<M.LeadRequest>("Lead", data, true, l =>
            {
                var v = new M.LeadValidation { Validate = true };
                // The checks run in order and the first failure sets the message. A mobile number
                // passes only with exactly 10 characters, all digits, so "98765 4321" fails.
                if (string.IsNullOrWhiteSpace(l.FirstName)) v = new M.LeadValidation { Message = "FirstName is required" };
                else if (string.IsNullOrWhiteSpace(l.Mobile) || l.Mobile.Length != 10 || !l.Mobile.All(char.IsDigit)) v = new M.LeadValidation { Message = "Mobile must be 10 digits" };
                else if (string.IsNullOrWhiteSpace(l.Email) || !l.Email.Contains("@")) v = new M.LeadValidation { Message = "Email is invalid" };
                // StatusCode here is a string inside LeadResponse, not an HttpCodeResponse status.
                if (!v.Validate) return JsonConvert.SerializeObject(new M.LeadResponse { UID = l.UID, StatusCode = "4", Message = v.Message });
                // The mapping is looked up by center, product, subscription type and id, term and
                // class.
                DataTable map = _dr.GetLMS_SFDC_MappedData(l.CenterId, l.ProductID, l.ProductSubscriptionType, l.ProductSubscriptionId, l.Term, l.CourseClass);
                // On a match, the mapping table goes into Message as a JSON string, so callers
                // parse it a second time.
                return JsonConvert.SerializeObject(map == null || map.Rows.Count == 0
                    ? new M.LeadResponse { UID = l.UID, StatusCode = "0", Message = "No LMS/CRM mapping for the product" }
                    : new M.LeadResponse { UID = l.UID, StatusCode = "1", Message = JsonConvert.SerializeObject(map) });
            });
        }

        // Each product line of the order is saved as an online transaction in the ERP.
        public string Admission(Stream data)
        {
            return Run<M.AdmissionRequest>("Admission", data, true, a =>
            {
                if (a.ProductDetails == null || a.ProductDetails.Count == 0) return HttpCodeResponse.GetStatusbyComStatus(4, "ProductDetails is required");
                // The product ids are joined with commas, e.g. "P1,P2", so one lookup covers the
                // whole order.
                DataTable dt = _dr.GetCourseNIDMapping(string.Join(",", a.ProductDetails.Select(p => p.ProductId)));
                // Round-tripping through JSON turns the table rows into ProductMapping objects. A
                // null table becomes an empty list.
                var maps = JsonConvert.DeserializeObject<List<M.ProductMapping>>(JsonConvert.SerializeObject(dt ?? new DataTable()));
                var answer = new List<M.AdmissionResponse>();
                bool ok = true;
                // Every product line is saved and answered, even after an earlier one fails.
                foreach (var p in a.ProductDetails)
                {
                    // Voucher, amount and class fall back to the order-level values when the
                    // product line has none. The &= evaluates the save every time, so one failed
                    // save makes the overall status 0 without stopping the loop.
                    ok &= _dr.SaveOnlinetransactionERP("1", a.FirstName, a.LastName, a.Email, p.ProductVoucherId ?? a.VoucherId, p.AfterDiscountPrice ?? a.Transaction_Amount,
                        a.Transaction_Id, p.CenterId, p.ClassCourse, a.Payment_Vendor, a.USID, p.SDID, "", p.ClassStudyingIn ?? a.ClassStudyingIn ?? "", p.ERPCourseId, p.Term, "", "", "") == 1;
                    // ProductNID is null when no mapping row matches the product id.
                    answer.Add(new M.AdmissionResponse { USID = a.USID, SDID = p.SDID, ProductNID = maps.FirstOrDefault(m => m.CourseID == p.ProductId)?.ProductNID, PSID = a.PSID, product_sku = p.product_sku, Email = a.Email });
                }
                return HttpCodeResponse.GetStatusbyComStatus(ok ? 1 : 0, JsonConvert.SerializeObject(answer));
            });
        }

        // Payment status of an order: ERP first, the LMS table only after the ERP took it.
        public string UpdateTransStatus(Stream data)
        {
            // This variant checks the body's AccessToken and passes the payment URL on to the LMS
            // update.
            return Run<M.UpdateAutoPaymentModel>("UpdateTransStatus", data, true, u => TransStatus(u.USID, u.VoucherId, u.Transaction_Id, u.TransactionStatus, u.Payment_Vendor, u.Payment_Url));
        }

        public string UpdateTransStatus_IW(Stream data)
        {
            // This variant has no token check and no payment URL, so the LMS update gets "".
            return Run<M.TransactionUpdate>("UpdateTransStatus_IW", data, false, u => TransStatus(u.USID, u.VoucherId, u.TransactionId, u.TransStatus, u.TransactionSource, ""));
        }

        string TransStatus(string usid, string voucher, string paymentId, string status, string source, string url)
        {
            // The voucher is required. A missing USID is resolved from it through the first
            // matching order row.
            if (string.IsNullOrEmpty(voucher)) return HttpCodeResponse.GetStatusbyComStatus(4, "VoucherId is required");
            if (string.IsNullOrEmpty(usid))
            {
                DataTable dt = _dr.GetUSID(voucher);
                if (dt == null || dt.Rows.Count == 0) return HttpCodeResponse.GetStatusbyComStatus(0, "No order for voucher " + voucher);
                usid = dt.Rows[0]["USID"].ToString();
            }
            // The ERP must answer exactly "Success" before the LMS is touched. An ERP failure
            // returns 0 with the ERP's text and leaves the LMS unchanged.
            string erp = _dr.UpdateTranstatusERP_Auto(usid, voucher, paymentId, status, source);
            if (erp != "Success") return HttpCodeResponse.GetStatusbyComStatus(0, "ERP: " + erp);
            string lms = _dr.UpdateTranstatusLMS_Auto(usid, voucher, paymentId, status, source, url);
            // On success the answer carries the USID, which may have been looked up from the
            // voucher.
            return HttpCodeResponse.GetStatusbyComStatus(lms == "Success" ? 1 : 0, lms == "Success" ? usid : "LMS update failed");
        }

        // The CRM opportunity and account behind an SDID.
        public string GetAdmissionData(Stream data)
        {
            return Run<M.LeadCallBack>("GetAdmissionData", data, false, c =>
            {
                if (string.IsNullOrEmpty(c.SDID)) return HttpCodeResponse.GetStatusbyComStatus(4, "SDID is required");
                // A null table throws here, and Run turns that into status 0.
                DataTable dt = _dr.GetSFdata(c.SDID);
                return dt.Rows.Count > 0 ? HttpCodeResponse.GetStatusbyComStatus(1, JsonConvert.SerializeObject(dt)) : HttpCodeResponse.GetStatusbyComStatus(0, "No data found");
            });
        }

        public string UpdateApplicationNumberBulk(Stream data)
        {
            return Run<M.UpdateApplicationNumberERPList>("UpdateApplicationNumberBulk", data, false, l =>
            {
                // Records missing an sdid or an application number are skipped. The LMS update's
                // result is not checked, so with 10 records and 2 blank the status is 0 and the
                // message is "8 of 10 application numbers updated".
                var valid = l.Records.Where(r => !string.IsNullOrEmpty(r.sdid) && !string.IsNullOrEmpty(r.ApplicationNumber)).ToList();
                valid.ForEach(r => _dr.UpdateApplicationNumberLMS(r.sdid, r.ApplicationNumber));
                return HttpCodeResponse.GetStatusbyComStatus(valid.Count == l.Records.Count ? 1 : 0, valid.Count + " of " + l.Records.Count + " application numbers updated");
            });
        }

        public string GetSKULMS(string ProductId, string SubscriptionType, string Keyword)
        {
            // This lookup is logged with an empty status and returns the serialized result
            // directly, not in the HttpCodeResponse shape.
            string answer = JsonConvert.SerializeObject(_dr.GetLMSNID(ProductId, SubscriptionType, Keyword));
            _dr.InsertAPILog("Get_LMSSFDCNIDMASTER", "LorrinexDigital", ProductId + "|" + SubscriptionType + "|" + Keyword, answer, "");
            return answer;
        }

        /// <summary>One row per item, one column per public field or property of T.</summary>
        public DataTable ToDataTable<T>(List<T> items)
        {
            // Only public instance fields and properties become columns, in the order GetMembers
            // returns them.
            var members = typeof(T).GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m is FieldInfo || m is PropertyInfo).ToList();
            Func<MemberInfo, Type> type = m => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
            var dt = new DataTable(typeof(T).Name);
            // Nullable types are unwrapped because DataTable columns cannot be Nullable<T>; an
            // int? member becomes an int column.
            foreach (var m in members) dt.Columns.Add(m.Name, Nullable.GetUnderlyingType(type(m)) ?? type(m));
            // A null list gives an empty table that still has every column. Null values are stored
            // as DBNull.
            foreach (var item in items ?? new List<T>())
                dt.Rows.Add(members.Select(m => (m is FieldInfo f ? f.GetValue(item) : ((PropertyInfo)m).GetValue(item)) ?? DBNull.Value).ToArray());
            return dt;
        }

        string Received<T>(string api, Stream data, Func<T, int?> count)
        {
            // A null list makes count return null, and null > 0 is false, so both a missing list
            // and an empty list get status 4.
            return Run<T>(api, data, false, m => count(m) > 0 ? HttpCodeResponse.GetStatusbyComStatus(1, count(m) + " records received") : HttpCodeResponse.GetStatusbyComStatus(4, "data is required"));
        }

        // Reads the body, checks the token (when asked), runs the job and logs request and answer.
        string Run<T>(string api, Stream data, bool checkToken, Func<T, string> job)
        {
            // The body is read once, and that same text is logged. The logged status stays
            // "Success" whenever the job returns, whatever status code the job put in its answer.
            string request = new StreamReader(data).ReadToEnd(), answer, status = "Success";
            try
            {
                T model = JsonConvert.DeserializeObject<T>(request);
                // With checkToken set, T must declare a public field named AccessToken. Otherwise
                // GetField returns null and the call throws into the general catch.
                string token = checkToken && model != null ? (string)typeof(T).GetField("AccessToken").GetValue(model) : null;
                // The checks run in order: a JSON "null" or empty body gives 4, then a rejected
                // token gives -1, and only then does the job run.
                if (model == null) { answer = HttpCodeResponse.GetStatusbyComStatus(4, "Empty request"); status = "Failed"; }
                else if (checkToken && !_dr.getStatusOfAccessTokenOrAccessIp(token, "")) { answer = HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized"); status = "Unauthorized"; }
                else answer = job(model);
            }
            catch (JsonException ex) { answer = HttpCodeResponse.GetStatusbyComStatus(4, ex.Message); status = "Failed"; }
            catch (Exception ex) { ExLog.SaveExLog("LorrinexDigitalBL_" + api, ex, request); answer = HttpCodeResponse.GetStatusbyComStatus(0, ex.Message); status = "Failed"; }
            // Both catches set an answer, so every request is logged, including failed and
            // unauthorized ones.
            _dr.InsertAPILog(api, "LorrinexDigital", request, answer, status);
            return answer;
        }
    }
}
