/*
 * Looks up the fees for one course from a JSON request and answers with a JSON fee summary, or
 * with the text "Fee Not Found". The lookup uses the request's business unit, career, course and
 * term. One row whose course id does not start with "3" fills the course header fields. Every row
 * is then sorted by that same test into either a price breakup list or a security fee list. The
 * request, and later the final reply, are each written to the API log on their own background
 * thread, so logging runs apart from the reply path.
 */
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using IxriDor.ViewModel.LearnTronViewModels;
using IxriDor.ViewModel.PririroViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using System.Data;
using Newtonsoft.Json.Linq;
using Amazon;
using Amazon.SQS;
using Amazon.SQS.Model;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        public string CheckCoursePriceNew(string dataresult)
        {
            ErpData edd = new ErpData();
            // This runs before either try block, so malformed request JSON throws straight to the
            // caller instead of becoming a failure response.
            var model = JsonConvert.DeserializeObject<CheckCoursePriceModel>(dataresult);

            // This first log entry records the request with an empty result, before any lookup
            // runs.
            Thread Thread = new Thread(delegate ()
            {
                ExLog.InsertAPILog("CheckCoursePrice", "Website", dataresult, "", "");
            });
            Thread.Start();
            try
            {


                // This stays the reply unless rows are found and serialized. An exception in the
                // inner block also leaves it in place.
                string result = "Fee Not Found";

                try
                {
                    DataTable dt = edd.CheckCoursePrice(model.BUUnitId, model.AcadCarrier, model.CrseID, model.Term);
                    CourseFeesModel csfmd = new CourseFeesModel();

                    List<CourseFeesChildModel> priceBreakupFees = new List<CourseFeesChildModel>();
                    List<CourseFeesSecurityModelWithoutConcession> securityFees = new List<CourseFeesSecurityModelWithoutConcession>();

                    csfmd.priceBreakup = new List<CourseFeesChildModel>();
                    if (dt != null)
                    {
                        // securityDetail starts empty only when a table came back; priceBreakup
                        // was set empty just above in every case.
                        csfmd.securityDetail = new List<CourseFeesSecurityModelWithoutConcession>();
                        if (dt.Rows.Count > 0)
                        {
                            // First throws when every row's course id starts with "3"; the inner
                            // catch handles that and the reply stays "Fee Not Found". Given rows
                            // with ids "3001" and "5002", the "5002" row supplies the header.
                            DataRow drCourse = dt.Rows.Cast<DataRow>().First(course => !course["crse_id"].ToString().StartsWith("3"));

                            csfmd.acad_career = drCourse["acad_career"].ToString();
                            csfmd.acad_group = drCourse["acad_group"].ToString();
                            csfmd.crse_attr_value = drCourse["crse_attr_value"].ToString();
                            csfmd.Class = drCourse["class"].ToString();
                            csfmd.year = drCourse["year"].ToString();
                            csfmd.crse_id = drCourse["crse_id"].ToString();
                            csfmd.descr_1 = drCourse["descr"].ToString();
                            csfmd.campus = drCourse["campus"].ToString();
                            csfmd.CenterName = drCourse["centername"].ToString();
                            csfmd.CenterType = drCourse["centertype"].ToString();
                            csfmd.business_unit = drCourse["business_unit"].ToString();
                            csfmd.crse_offer_nbr = drCourse["crse_offer_nbr"].ToString();
                            csfmd.Eff_status = drCourse["eff_status"].ToString();
                            csfmd.Amount = drCourse["amount"].ToString();
                            csfmd.Amount_Total = drCourse["amount_total"].ToString();
                            // Dates are reparsed from their string form and written with a 24-hour
                            // clock. For example, 14:30 comes out as "14:30:00".
                            csfmd.start_date = Convert.ToDateTime(drCourse["start_date"].ToString()).ToString("dd-MM-yyyy HH:mm:ss");
                            // A DBNull or blank date becomes an empty string, which
                            // Convert.ToDateTime rejects with a FormatException, so the whole
                            // reply falls back to the not-found text.
                            csfmd.end_date = Convert.ToDateTime(drCourse["end_date"].ToString()).ToString("dd-MM-yyyy HH:mm:ss");
                            csfmd.aes_course_tenure = drCourse["aes_course_tenure"].ToString();
                            csfmd.lastupddttm = Convert.ToDateTime(drCourse["lastupddttm"].ToString()).ToString("dd-MM-yyyy HH:mm:ss");
                            csfmd.Amount_Total = drCourse["amount_total"].ToString();
                        }
                    }

                    if (dt != null)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // Every row, the header row included, is sorted again by the same
                            // prefix test, so the header row's fee line also appears in the price
                            // breakup.
                            foreach (DataRow dr in dt.Rows)
                            {
                                var crse_id_sec = dr["crse_id"].ToString();
                                if (crse_id_sec.StartsWith("3"))
                                {
                                    var obj = new CourseFeesSecurityModelWithoutConcession();
                                    obj.item_type = dr["item_type"].ToString();
                                    obj.Item_type_title = dr["item_type_title"].ToString();
                                    obj.orig_due_date = Convert.ToDateTime(dr["orig_due_date"].ToString()).ToString("dd-MM-yyyy HH:mm:ss");
                                    obj.Base = dr["base"].ToString();
                                    obj.STax = dr["stax"].ToString();
                                    obj.Total = dr["total"].ToString();
                                    // Only security entries carry their course id; price breakup
                                    // entries do not.
                                    obj.crse_id = dr["crse_id"].ToString();
                                    securityFees.Add(obj);
                                }
                                else
                                {
                                    var obj = new CourseFeesChildModel();
                                    obj.item_type = dr["item_type"].ToString();
                                    obj.Item_type_title = dr["item_type_title"].ToString();
                                    obj.orig_due_date = Convert.ToDateTime(dr["orig_due_date"].ToString()).ToString("dd-MM-yyyy HH:mm:ss");
                                    obj.Base = dr["base"].ToString();
                                    obj.STax = dr["stax"].ToString();
                                    obj.Total = dr["total"].ToString();
                                    priceBreakupFees.Add(obj);
                                }
                            }

                            // The filled lists replace the empty ones set earlier, and only when
                            // rows exist.
                            csfmd.priceBreakup = priceBreakupFees;
                            csfmd.securityDetail = securityFees;
                        }
                    }
                    if (dt != null)
                        if (dt.Rows.Count > 0)
                        {
                            // Serialization happens only with at least one row, so a null or empty
                            // table leaves the not-found text.
                            result = JsonConvert.SerializeObject(csfmd);
                        }
                }
                catch (Exception ex)
                {
                    // The log key joins the runtime class name and this method's name with an
                    // underscore.
                    ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                }
                // This second entry logs the request together with the reply actually returned,
                // whether that is fee JSON or the not-found text.
                Thread thr = new Thread(delegate ()
                {
                    ExLog.InsertAPILog("CheckCoursePrice", "Website", dataresult, result, "");
                });

                thr.Start();
                return result;
            }
            catch (Exception ex)
            {
                // Only exceptions thrown outside the inner try reach this point, and their message
                // is passed to HttpCodeResponse.Failed.
                return HttpCodeResponse.Failed(ex.Message);
            }
        }
    }
}
