/*
 * Handles an admission request posted as a JSON stream. It reads and logs the body, deserializes
 * it into AdmissionRequestANTHE, and marks the request's USID while it is processed so that a
 * second concurrent request for the same USID is turned away. It then checks the access token,
 * tidies a few fields and hands everything to SaveAdmissionInLMSandSFANTHE. That method returns an
 * '@'-separated string, which is split into an AntheLeadObjectRespone, wrapped in a one-element
 * list, logged and returned as JSON. Each failure stage returns its own status JSON from
 * HttpCodeResponse.GetStatusbyComStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Runtime.Caching;
using System.IO;
using IxriDor.Util;
using IxriDor.DataRepository;
using IxriDor.BussinessObject;
using IxriDor.DataRepository.SalesForce;
using IxriDor.ViewModel;
using IxriDor.DataRepository.LorrinexInteraUtil;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using IxriDor.AutehnticationViewModel;
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.LorrinexDigital;
using Newtonsoft.Json;
using System.Web;
using System.Net.Http;
using System.Net.Http.Headers;

namespace IxriDor.BussinessObject.SalesForce
{
    public partial class SalesForceBL
    {
        #region "AdmissionANTHE"
        /// <summary>
        /// To Admission from ANTHE3 using SalesForce
        /// </summary>
        /// <returns></returns>
        public string AdmissionANTHE(Stream data)
        {
            string response = string.Empty;
            bool stillworks = true;

            string AccessToken = string.Empty;
            string vIP = string.Empty;

            string QualificationYr = string.Empty;
            string actionMessage = "";
            string action = "Failed";
            string CHECK_NUM_SF = "";

            IxriDor.DataRepository.LorrinexDigital.LorrinexDigitalDR _drDigital = new DataRepository.LorrinexDigital.LorrinexDigitalDR();

            // The body is read through get1MbBytes. Anything longer than 1,000,000 bytes gets an
            // empty string back, with no log entry.
            Byte[] b = new ApiComUtil().get1MbBytes(data);
            if (b.Length > 1000000)
            {
                stillworks = false;
                return string.Empty;
            }
            string strbody = System.Text.Encoding.UTF8.GetString(b);
            // The raw body is logged before parsing, so malformed requests are recorded too.
            _dR.Insert_ANTHE_Log(strbody, "", "", "", "", "", "RequestFromSF");

            JavaScriptSerializer jsSerializers = new JavaScriptSerializer();
            AdmissionRequestANTHE vListRequest = new AdmissionRequestANTHE();
            ViewModel.LorrinexDigitalModel.LeadResponse objLeadResp = new ViewModel.LorrinexDigitalModel.LeadResponse();
            List<AntheLeadObjectRespone> lst = new List<AntheLeadObjectRespone>();
            SalesForceDR _slsFDA = new SalesForceDR();

            try
            {
                // Newtonsoft returns null for an empty or "null" body. Throwing here sends that
                // case through the same status-4 reply as invalid JSON.
                vListRequest = JsonConvert.DeserializeObject<AdmissionRequestANTHE>(strbody.ToString());
                if (vListRequest == null) throw new JsonException("Empty request body");
            }
            catch (Exception ex)
            {
                // Only the code from the status-4 JSON is kept. The message is replaced with a
                // fixed text.
                response = HttpCodeResponse.GetStatusbyComStatus(4, "");
                AutehnticationViewModel.Response objM = new AutehnticationViewModel.Response();
                objM = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(response);
                objLeadResp.StatusCode = objM.ResponseCode.ToString();
                objLeadResp.Message = "Invalid data or datatype in JSON";
                return JsonConvert.SerializeObject(objLeadResp);
            }

            // The "ANPO-" prefix keeps this guard key apart from other keys the same store may
            // hold for the same USID.
            string cc_USID = "ANPO-" + vListRequest.USID;
            // If the key is already present, the request is logged as ToManyRequest and gets
            // status 5. Otherwise the key is set, and it is removed only after the reply has been
            // built below.
            if (getPostAntheProcess(cc_USID))
            {
                _dR.Insert_ANTHE_Log(strbody, "", "", "", vListRequest.USID, "", "ToManyRequest");
                return HttpCodeResponse.GetStatusbyComStatus(5, "");
            }
            else
            {
                setPostAntheProcess(cc_USID);
            }

            AccessToken = vListRequest.AccessToken;

            try
            {
                // The token is checked with an empty IP argument. A rejected token logs
                // InvalidToken and returns status -1.
                if (!_slsFDA.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                    _dR.Insert_ANTHE_Log(strbody, "", "", "", vListRequest.USID, "", "InvalidToken");
                    return response;
                }

                // This voucher and USID text is the context written to the exception log in the
                // catch block.
                action = vListRequest.VoucherId + "//USID:" + vListRequest.USID;

                string vCampus = vListRequest.Campus;

                string vPartner_Union_Code = string.Empty;
                for (int i = 0; i < vListRequest.ProductDetails.Count; i++)
                {
                    string career = vListRequest.ProductDetails[i].Career; //Careertype
                    string groupid = vListRequest.ProductDetails[i].Stream; //ProductGroup
                }
                // The default is 30 characters. A non-numeric or out-of-range setting throws
                // inside Convert.ToInt16, leaves len at 30 and is logged.
                var len = 30;
                try
                {
                    len = Convert.ToInt16(WebConfigurationManager.AppSettings["CHECK_NUM_SF_MaxSize"]);
                }
                catch
                {
                    _dR.Insert_ANTHE_Log(strbody, "", "", "", vListRequest.USID, "", "Error_In_CHECK_NUM_SF_MaxSize");
                }
                if (!string.IsNullOrEmpty(vListRequest.CHECK_NUM_SF))
                {
                    // Keeps only the last len characters. For example, with len 30 a 35-character
                    // value becomes Substring(5), and a value of exactly 30 goes through
                    // Substring(0) unchanged.
                    if (!(vListRequest.CHECK_NUM_SF.Length < len)) vListRequest.CHECK_NUM_SF = vListRequest.CHECK_NUM_SF.Substring(vListRequest.CHECK_NUM_SF.Length - len);
                }

                // Both parent names go through the DataConvertorUtil helper with the arguments "."
                // and "NA" before being saved.
                vListRequest.FatherName = IxriDor.Util.DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(vListRequest.FatherName, ".", "NA");
                vListRequest.MotherName = IxriDor.Util.DataConvertorUtil.SetDefaultIfNullOrWhitespaceOrEqualTo(vListRequest.MotherName, ".", "NA");

                // QualificationYr is still empty at this point. The CHECK_NUM_SF passed by ref is
                // the local empty string, not the request's trimmed value, although the whole
                // request object is also passed as the last argument.
                response = SaveAdmissionInLMSandSFANTHE(vListRequest.RECRUITMENT_CAT, vListRequest.RECRUIT_SUB_CAT, vListRequest.DESCRLONG
            , vListRequest.RECRUITER_ID, vListRequest.USID, vListRequest.FirstName, vListRequest.LastName
            , vListRequest.Mobile, vListRequest.Email, vListRequest.DOB, vListRequest.Gender
            , vListRequest.FatherName, vListRequest.MotherName, vListRequest.FatherNumber, vListRequest.SchoolName,
            QualificationYr, vListRequest.FatherOccupation, vListRequest.Payment_Mode, vListRequest.Payment_Url, vListRequest.Instalment_Tenure,
            vListRequest.Transaction_Id, vListRequest.Payment_Date, vListRequest.Payment_Type, vListRequest.Transaction_Amount, vListRequest.Payment_Vendor, vListRequest.VoucherId, vListRequest.Paymnent_Link_Id,
            vListRequest.ProductDetails, vListRequest.Address, vListRequest.FatherEmail, vListRequest.RequestType, vListRequest.PSID,
            vListRequest.ClassStudyingIn, vListRequest.TransactionStatus, vListRequest.RegisteredEmail, vListRequest.RegisteredMobile, vListRequest.ExamDate, vListRequest.RollNo,
            vCampus, vListRequest.EXAM_TIME_CODE, vListRequest.SFDC_Account_Id, vListRequest.CreateApplicationNo, ref CHECK_NUM_SF, vListRequest.WhatsAppPhone, vListRequest.WhatsAppFlag, vListRequest
            );


                /*Code for collecting list object*/
                AntheLeadObjectRespone objList = new AntheLeadObjectRespone();

                // A result containing '@' is treated as a successful save and must split into at
                // least eight parts. A shorter split throws IndexOutOfRange, which the catch turns
                // into status 2.
                if (response.Contains("@"))
                {
                    string[] vArray = response.Split('@');
                    // In the "Update" form the fields sit one position later, at indexes 1 to 4, 6
                    // and 7. Indexes 0 and 5 are skipped, and no account or opportunity id is
                    // taken.
                    if (response.Contains("Update"))
                    {
                        objList.USID = vArray[1];
                        objList.SDID = vArray[2];
                        objList.PSID = vArray[3];
                        objList.ApplicationNo = vArray[4];
                        objList.ERPTransId = vArray[6];
                        objList.ERPResponse = vArray[7];
                        objList.message = "Inserted/Updated Successfully. " + actionMessage;
                    }
                    else
                    {
                        // For example, "U1@S1@P1@A1@ACC@OPP@T1@OK" gives USID U1, SDID S1, PSID
                        // P1, ApplicationNo A1, account ACC, opportunity OPP, ERPTransId T1 and
                        // ERPResponse OK.
                        objList.USID = vArray[0];
                        objList.SDID = vArray[1];
                        objList.PSID = vArray[2];
                        objList.ApplicationNo = vArray[3];
                        objList.SFDC_Account_Id = vArray[4];
                        objList.EVTELIO_OpportunityId = vArray[5];
                        objList.ERPTransId = vArray[6];
                        objList.ERPResponse = vArray[7];
                    }
                    objList.message = "Inserted/Updated Successfully. " + actionMessage;
                }
                else
                {
                    // Without '@' the returned text is passed back as the message, with blank SDID
                    // and PSID and the account id echoed from the request.
                    objList.USID = vListRequest.USID;
                    objList.SDID = "";
                    objList.PSID = "";
                    objList.SFDC_Account_Id = vListRequest.SFDC_Account_Id;
                    objList.EVTELIO_OpportunityId = "";
                    response = response = response + " " + actionMessage;
                    objList.message = response;
                }


                lst.Add(objList);
                var CollectionTojson = new JavaScriptSerializer();
                // The reply is always a JSON array holding exactly one object.
                string jsonn = CollectionTojson.Serialize(lst).ToString();
                //Insert Sales Foece Response LOG
                _dR.Insert_ANTHE_Log("", jsonn, "", "", vListRequest.USID, "", "AdmissionANTHE-SFResponse");
                /*END Code for collecting list object*/

                removePostAntheProcess(cc_USID);

                // Removing every backslash also strips any escape characters inside string values,
                // so a value containing a quote or backslash changes in the returned JSON.
                return jsonn.Replace("\\", "");
            }
            catch (Exception ex)
            {
                // Any exception after parsing, including one from the save call, is logged with
                // the voucher/USID context and returns status 2 carrying the exception message.
                IxriDor.Util.ExLog.SaveExLog("AdmissionANTHE-MainBlock-Error_" + MethodBase.GetCurrentMethod().Name, ex, action);
                return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
            }
        }

        #endregion
    }
}
