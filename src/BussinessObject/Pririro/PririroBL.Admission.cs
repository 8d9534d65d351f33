/*
 * Admission requests are taken from a raw request body, which is decoded as UTF-8 JSON into an
 * AdmissionRequest and logged before any work starts. Admission replies "Accepted" at once and
 * leaves the save to a new thread. For "post" requests that thread first polls the voucher's
 * transaction status through SaveAdmissionInLMSandSFPost. AdmissionACST runs synchronously: it
 * works out an exam code from each product line, saves, and returns the PSID that the save writes
 * back. Both methods report outcomes as the JSON strings built by
 * HttpCodeResponse.GetStatusbyComStatus, and AdmissionACST uses different status codes from
 * Admission.
 */
using System;
using System.Web;
using System.Data;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using IxriDor.DataRepository.Pririro;
using IxriDor.DataRepository.LorrinexDigital;
using IxriDor.DataRepository.SalesForce;
using System.Web.Configuration;
using System.Security.Cryptography;
using IxriDor.App_Code.ApiUtil;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using IxriDor.Util;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using Amazon.SQS;
using IxriDor.AutehnticationViewModel;
using Amazon.SQS.Util;
using Amazon.SQS.Model;
using Amazon;
using Amazon.Runtime;
using System.Security.Policy;
using System.Data.Common;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        public string Admission(System.IO.Stream data)
        {
            string responsestatus = string.Empty;
            bool status = true;
            string AccessToken = string.Empty;
            string VoucherId = "";
            string adrequestbody = "";

            LorrinexDigitalDR lorrinexDR = new LorrinexDigitalDR();
            byte[] bodyBytes = null;
            try
            {
                // If reading the stream throws, the caller gets an empty string rather than a
                // status JSON.
                bodyBytes = new ApiComUtil().get1MbBytes(data);
            }
            catch (Exception ex)
            {
                status = false;
                return string.Empty;
            }

            // A body longer than 1,000,000 bytes is also rejected with an empty string, before any
            // decoding or logging.
            if (bodyBytes.Length > 1000000)
            {
                status = false;
                return string.Empty;
            }

            string bodyStr = System.Text.Encoding.UTF8.GetString(bodyBytes);
            adrequestbody = bodyStr;

            AdmissionRequest lms = new AdmissionRequest();
          
            // This object is used only to shape the reply when the JSON cannot be deserialized.
            LeadResponse response1 = new  LeadResponse();
            try
            {
                lms = Newtonsoft.Json.JsonConvert.DeserializeObject<AdmissionRequest>(bodyStr);
          
            }
            catch(Exception ex)
            {
                // The error reply takes its numeric code from the status JSON for code 4. That
                // JSON is parsed back to read ResponseCode, and the result is wrapped in a
                // LeadResponse with a fixed message.
                responsestatus = HttpCodeResponse.GetStatusbyComStatus(4, "");
                AutehnticationViewModel.Response respone = new AutehnticationViewModel.Response();
                respone = Newtonsoft.Json.JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsestatus);
                response1.StatusCode = respone.ResponseCode.ToString();
                response1.Message = "Invalid data or datatype in JSON";
                ExLog.SaveExLog("Invalid_data_JSON_Pre_POST_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                return Newtonsoft.Json.JsonConvert.SerializeObject(response1);
            }
            AccessToken = lms.AccessToken;
            try
            {
                // The raw body is logged before any field is checked, so even requests that fail
                // later are recorded.
                ExLog.InsertAPILog(lms.RequestType, "IxriDor", adrequestbody, "", "");
                // for testing where to bypass LMS API
                string LMSBypass = WebConfigurationManager.AppSettings["LMS_BYPASS_FLAG"].ToString();
                // These three exam fields travel with the save call on the worker thread alongside
                // the request fields.
                LMSExtraArgs lmsArgs = new LMSExtraArgs(); // for passing call to inner functions so no db hit
                lmsArgs.Exam_Center = lms.Exam_Center;
                lmsArgs.Exam_State = lms.Exam_State;
                lmsArgs.Exam_City = lms.Exam_City;

                // The save happens only when the setting equals "OFF" exactly. Any other value
                // takes the branch below. A missing key makes ToString throw, which the catch
                // turns into a code-4 reply.
                if (LMSBypass == "OFF")
                {

                    VoucherId = lms.VoucherId;
                    // A null FirstName or LastName throws here, before any thread starts, and the
                    // caller gets code 4 with the exception message.
                    lms.FirstName = lms.FirstName.Trim();
                    lms.LastName = lms.LastName.Trim();
                    // RequestType is lowercased before the comparison, so "POST" and "post" both
                    // take the polling path. A null RequestType throws and ends in the code-4
                    // reply.
                    if (lms.RequestType.ToLower() != "post")
                    {

                        // The delegate captures lms and lmsArgs and runs the save off the request
                        // thread. The catch below covers only work on this thread, so nothing the
                        // worker throws reaches it.
                        Thread t = new Thread(delegate () 
                        {
                            SaveAdmissionInLMSandSF(
                            lms.USID,
                            lms.FirstName,
                            lms.LastName,
                            lms.Mobile,
                            lms.Email,
                            lms.DOB,
                            lms.Gender,
                            lms.FatherName,
                            lms.MotherName,
                            lms.FatherNumber,
                            lms.SchoolName,
                            lms.FatherOccupation,
                            lms.Payment_Mode,
                            lms.Payment_Url,
                            lms.Instalment_Tenure,
                            lms.Transaction_Id,
                            lms.Payment_Date,
                            lms.Payment_Type,
                            lms.Transaction_Amount,
                            lms.Payment_Vendor,
                            lms.VoucherId,
                            lms.Paymnent_Link_Id,
                            lms.RequestCallBackUrl,
                            lms.Website_Order_Id,
                            lms.ProductDetails,
                            lms.Address,
                            lms.FatherEmail,
                            lms.RequestType,
                            lms.PSID,
                            lms.ClassStudyingIn,
                            lms.TransactionStatus,
                            lms.RegisteredEmail,
                            lms.RegisteredMobile,
                            lms.RegisteredPwd,
                            lms.SsoUsername,
                            lms.mnUid,
                            lms.status,
                            lms.WebUid,
                            lms.WebEngageId,
                            lms.WhatsAppPhone,
                            lms.WhatsAppFlag,
                            lmsArgs);
                        });
                        t.Start();
                    }
                    else
                    {
                        // For post requests the worker waits on the voucher's transaction status
                        // before saving (see SaveAdmissionInLMSandSFPost).
                        Thread t = new Thread(delegate () 
                        {
                            SaveAdmissionInLMSandSFPost(lms, lmsArgs);
                        });
                        t.Start();
                    }
                }
                else
                {
                    // In this mode the names are still trimmed and a thread is started, but no
                    // save runs. The reply is the same Accepted status.
                    VoucherId = lms.VoucherId;
                    lms.FirstName = lms.FirstName.Trim();
                    lms.LastName = lms.LastName.Trim();
                    Thread t = new Thread(delegate ()
                    {
                    });
                    t.Start();

                }
                // Code 2 is returned as soon as the thread starts, so the reply never reflects
                // whether the background save succeeded.
                return HttpCodeResponse.GetStatusbyComStatus(2, "Accepted");
            }
            catch (Exception ex)
            {
                // VoucherId is still empty here if the failure came before it was assigned.
                ExLog.SaveExLog("Admission_PRE_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, VoucherId);
                return HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
            }
        }

        public string AdmissionACST(System.IO.Stream data)
        {
            string responsestatus = string.Empty;
            bool status = true;
            string AccessToken = string.Empty;
            string adrequestbody = "";
            string ReturnPSID = "";

            LorrinexDigitalDR lorrinexDR = new LorrinexDigitalDR();

            byte[] bodyBytes = null;
            // Unlike Admission, this read is not wrapped in a try, so a read failure propagates to
            // the caller.
            bodyBytes = new ApiComUtil().get1MbBytes(data);
            if (bodyBytes.Length > 1000000)
            {
                status = false;
                return string.Empty;
            }

            string bodyStr = System.Text.Encoding.UTF8.GetString(bodyBytes);
            adrequestbody = bodyStr;

            AdmissionRequest lms = new AdmissionRequest();

            LeadResponse response1 = new LeadResponse();
            try
            {
                lms = Newtonsoft.Json.JsonConvert.DeserializeObject<AdmissionRequest>(bodyStr);
               
            }
            catch (Exception ex)
            {
                // The parse error reply is built the same way as in Admission, but no exception
                // log is written here.
                responsestatus = HttpCodeResponse.GetStatusbyComStatus(4, "");
                AutehnticationViewModel.Response respone = new AutehnticationViewModel.Response();
                respone = Newtonsoft.Json.JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsestatus);
                response1.StatusCode = respone.ResponseCode.ToString();
                response1.Message = "Invalid data or datatype in JSON";
                return Newtonsoft.Json.JsonConvert.SerializeObject(response1);
            }
            AccessToken = lms.AccessToken;
            try
            {
                // ACST requests go to their own log, keyed by RequestType.
                IxriDor.Util.ExLog.InsertACSTLog(lms.RequestType, "IxriDor-ACST", adrequestbody, "", "");

                string examCode = string.Empty;
                {
                    // A null ProductDetails throws here and is answered by the outer catch with
                    // code 2. An empty list skips the loop, so the save gets an empty exam code.
                    for (int i1 = 0; i1 < lms.ProductDetails.Count; i1++)
                    {
                        // The center is only ever "3" or "9": CenterId "006" gives "9", and every
                        // other id gives "3".
                        string center = "3";
                        if (lms.ProductDetails[i1].CenterId == "006")
                        {
                            center = "9";
                        }

                        // With only "3" or "9" possible, the campus resolves to "RCC" or "ICON".
                        // For example, CenterId "006" gives center "9" and then campus "ICON".
                        string campus = center;
                        if (campus == "1")
                        {
                            campus = "DLP";
                        }
                        else if (campus == "2")
                        {
                            campus = "DLP";
                        }
                        else if (campus == "3")
                        {
                            campus = "RCC";
                        }
                        else if (campus == "5")
                        {
                            campus = "ITUT";
                        }
                        else if (campus == "6")
                        {
                            campus = "VCC";
                        }
                        else if (campus == "9" || campus == "7")
                        {
                            campus = "ICON";
                        }
                        else if (campus == "8")
                        {
                            campus = "ATG";
                        }
                        // Stream is lowercased, with null treated as "", before the switch. So
                        // "Medical" or "1" gives SOM, "ENGINEERING" or "2" gives SOE, and null or
                        // anything else gives SOF.
                        string Course_B_E = (lms.ProductDetails[i1].Stream??"").ToLower();
                        string Course = "";
                        switch (Course_B_E)
                        {
                            case "1":
                            case "Medical":
                            case "medical":
                                {
                                    Course = "SOM";
                                    break;
                                }
                            case "2":
                            case "Engineering":
                            case "engineering":
                                {
                                    Course = "SOE";
                                    break;
                                }
                            default:
                                {
                                    Course = "SOF";
                                    break;
                                }
                        }

                        try
                        {
                            // Convert.ToDateTime parses with the current culture and turns a null
                            // ExamDate into DateTime.MinValue. Text it cannot parse throws and
                            // lands in the catch below.
                            DateTime ExaminationDate = Convert.ToDateTime(lms.ExamDate);

                            // Each product overwrites examCode, so after the loop it holds the
                            // last product's result.
                            examCode = _kltdr.GetERPExamDateAndCode(campus, Course, lms.ProductDetails[i1].CenterId, lms.ProductDetails[i1].ClassCourse, lms.ProductDetails[i1].Term, lms.ProductDetails[i1].ProductId, ExaminationDate);
                           
                        }
                        catch (Exception ex)
                        {
                            // A failed lookup is logged and the loop moves on. examCode then keeps
                            // the previous product's value, which is empty if the first product
                            // failed.
                            IxriDor.Util.ExLog.InsertACSTLog("GetERPExamTimeCodeException", "ACST-" + lms.USID, "", ex.ToString(), "");

                        }


                       
                        // The current examCode is logged after every product, including ones whose
                        // lookup failed.
                        IxriDor.Util.ExLog.InsertACSTLog("GetERPExamTimeCode", "ACST-" + lms.USID, "", examCode, "");
                    }
                    // The save runs once, after the loop, on this thread. It fills ReturnPSID
                    // through the ref argument, which decides the reply below.
                    SaveAdmissionInLMSandSFACST(lms.USID, lms.FirstName, lms.LastName, lms.Mobile, lms.Email, lms.DOB, lms.Gender, lms.FatherName, lms.MotherName,
                        lms.FatherNumber, lms.SchoolName, examCode, lms.FatherOccupation, lms.Payment_Mode, lms.Payment_Url, lms.Instalment_Tenure, lms.Transaction_Id,
                        lms.Payment_Date, lms.Payment_Type, lms.Transaction_Amount, lms.Payment_Vendor, lms.VoucherId, lms.Paymnent_Link_Id, lms.RequestCallBackUrl,
                        lms.Website_Order_Id, lms.ProductDetails, lms.Address, lms.FatherEmail, lms.RequestType, lms.PSID, lms.ClassStudyingIn, lms.TransactionStatus,
                        lms.RegisteredEmail, lms.RegisteredMobile, lms.RegisteredPwd, lms.ExamDate, lms.RollNo, ref ReturnPSID);

                    // The PSID is logged on a separate thread after the save has filled it, so
                    // logging does not delay the reply.
                    Thread t = new Thread(delegate ()
                    {
                        IxriDor.Util.ExLog.InsertACSTLog("PSID", "ACST-" + lms.USID, "", ReturnPSID, "");
                    });
                    t.Start();

                    // A non-empty PSID gives code 1 with the text "PSID is:" followed by the id.
                    // An empty one gives code 0, "Accepted".
                    if (!string.IsNullOrEmpty(ReturnPSID))
                    {
                        return HttpCodeResponse.GetStatusbyComStatus(1, "PSID is:" + ReturnPSID);
                    }
                    
                    return HttpCodeResponse.GetStatusbyComStatus(0, "Accepted");
                }

            }
            catch (Exception ex)
            {
                // Any exception in processing becomes code 2 with its message, which the return
                // below sends back.
                responsestatus = HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());

            }

            return responsestatus;
        }



        /// <summary>
        /// The voucher's transaction status is polled until it reads "success", then the admission
        /// is saved once. The loop checks with count 0 through 10, so 11 checks in all. Each failed
        /// check is followed by a 10-second sleep, so the longest wait is about 110 seconds. If
        /// success never appears, the method returns without saving or logging anything.
        /// </summary>
        private void SaveAdmissionInLMSandSFPost(AdmissionRequest lms, LMSExtraArgs lmsArgs = null)
        {

            int count = 0;
            while (true)
            {
                if (count > 10)
                {
                    break;
                }
                // Each pass creates a new repository object and reads the status again. A null
                // status would throw at ToLower on this worker thread.
                string status = new PririroDR().GetVoucherIdTransactionStatus(lms.VoucherId);
                // The match ignores case, so "Success" and "SUCCESS" also trigger the save.
                if (status.ToLower() == "success")
                {
                    // The save uses the same argument list as the non-post path in Admission, with
                    // lmsArgs passed on unchanged.
                    SaveAdmissionInLMSandSF(
                        lms.USID,
                        lms.FirstName,
                        lms.LastName,
                        lms.Mobile,
                        lms.Email,
                        lms.DOB,
                        lms.Gender,
                        lms.FatherName,
                        lms.MotherName,
                        lms.FatherNumber,
                        lms.SchoolName,
                        lms.FatherOccupation,
                        lms.Payment_Mode,
                        lms.Payment_Url,
                        lms.Instalment_Tenure,
                        lms.Transaction_Id,
                        lms.Payment_Date,
                        lms.Payment_Type,
                        lms.Transaction_Amount,
                        lms.Payment_Vendor,
                        lms.VoucherId,
                        lms.Paymnent_Link_Id,
                        lms.RequestCallBackUrl,
                        lms.Website_Order_Id,
                        lms.ProductDetails,
                        lms.Address,
                        lms.FatherEmail,
                        lms.RequestType,
                        lms.PSID,
                        lms.ClassStudyingIn,
                        lms.TransactionStatus,
                        lms.RegisteredEmail,
                        lms.RegisteredMobile,
                        lms.RegisteredPwd,
                        lms.SsoUsername,
                        lms.mnUid,
                        lms.status,
                        lms.WebUid,
                        lms.WebEngageId,
                        lms.WhatsAppPhone,
                        lms.WhatsAppFlag, lmsArgs
                        );
                    // The break ends polling after the first successful save, so the admission is
                    // never saved twice.
                    break;
                }
                // The sleep runs only after a non-success check, including the last one, before
                // the count check ends the loop.
                System.Threading.Thread.Sleep(10000);
                count++;
            }
        }
    }
}
