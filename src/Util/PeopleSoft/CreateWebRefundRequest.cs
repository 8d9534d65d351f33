/*
 * Fetches a refund form from the ERP's AES_RFND_FORM_CMP_CI_V Get call for the student, term and
 * course named in a JSON request. It returns the response flattened to strings as
 * RefundReturnModel JSON. When the Get fails with a SOAP fault whose Error element reports that no
 * rows exist, it runs the matching Create call with the same keys instead. It then returns the
 * original request JSON with EMPLID taken from the create response. Every other outcome, including
 * bad JSON, a null request and non-SOAP errors, ends in the string "failed".
 */
using System;
using IxriDor.ViewModel;
using IxriDor.WebRefundRequest;
using System.Xml.Linq;
using System.Linq;
using System.Web.Services.Protocols;
using Newtonsoft.Json;

namespace IxriDor.Util.PeopleSoft
{
    /// <summary>
    /// Has no fields, so every call is independent.
    /// </summary>
    public class CreateWebRefundRequest
    {
        /// <summary>
        /// Callers get one of three shapes: RefundReturnModel JSON, the request JSON after a
        /// create, or "failed".
        /// </summary>
        public string GetWebRefundRequest(string data)
        {
            try
            {

                // Malformed JSON throws here, before the log call, and the outer catch returns
                // "failed"; the literal null deserializes to a null request.
                WebRefundRequestModel webRefundRequest = JsonConvert.DeserializeObject<WebRefundRequestModel>(data);
                // Logged only after a successful parse, together with the caller's IP.
                ExLog.InsertAPILog("GetWebRefundRequest", "Requestloginfo: " + ExLog.GetIp(), data, "", ""); //saving Request and response log
                try
                {
                    // A null request skips the inner block and reaches the final "failed" return.
                    if (webRefundRequest != null)
                    {
                        Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape RequestObj = new Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape();
                        // The Get request uses the shape types suffixed 4; the create path below
                        // uses the unsuffixed types with the same field values.
                        RequestObj.BUSINESS_UNIT = new BUSINESS_UNITTypeShape4() { Value = webRefundRequest.BUSINESS_UNIT };
                        RequestObj.EMPLID = new EMPLIDTypeShape4() { Value = webRefundRequest.EMPLID };
                        RequestObj.CASHIER_OFFICE = new CASHIER_OFFICETypeShape4() { Value = webRefundRequest.CASHIER_OFFICE };
                        RequestObj.CAMPUS = new CAMPUSTypeShape4() { Value = webRefundRequest.CAMPUS };
                        RequestObj.STRM = new STRMTypeShape4() { Value = webRefundRequest.STRM };
                        RequestObj.CRSE_ID = new CRSE_IDTypeShape4() { Value = webRefundRequest.CRSE_ID };
                        // A null offer number converts to 0. Text that is not an integer throws,
                        // the inner catch's SoapException cast then fails, and the result is
                        // "failed".
                        RequestObj.CRSE_OFFER_NBR = new CRSE_OFFER_NBRTypeShape4() { Value = Convert.ToInt32(webRefundRequest.CRSE_OFFER_NBR) };
                        CI_AES_RFND_FORM_CMP_CI_V MyObj = new CI_AES_RFND_FORM_CMP_CI_V();
                        Get__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape Response = MyObj.CI_AES_RFND_FORM_CMP_CI_V_G(RequestObj);

                        RefundReturnModel _OutPut = new RefundReturnModel();
                        // These fields are read without null tests, so a response missing any of
                        // them throws into the inner catch and, not being a SOAP fault, returns
                        // "failed".
                        _OutPut.AES_AMT_TOT1 = Convert.ToString(Response.AES_AMT_TOT1.Value);
                        _OutPut.AES_AMT_TOT2 = Convert.ToString(Response.AES_AMT_TOT2.Value);
                        _OutPut.AES_FATHER_NAME = Convert.ToString(Response.AES_FATHER_NAME.Value);
                        _OutPut.AES_REFUND_REASON = Convert.ToString(Response.AES_REFUND_REASON.Value);
                        _OutPut.AMT = Convert.ToString(Response.AMT.Value);
                        _OutPut.AMT1 = Convert.ToString(Response.AMT1.Value);
                        _OutPut.AMT2 = Convert.ToString(Response.AMT2.Value);
                        _OutPut.AMT3 = Convert.ToString(Response.AMT3.Value);
                        _OutPut.AMT4 = Convert.ToString(Response.AMT4.Value);
                        _OutPut.AMT5 = Convert.ToString(Response.AMT5.Value);
                        _OutPut.AMT6 = Convert.ToString(Response.AMT6.Value);
                        _OutPut.DATE1 = Convert.ToString(Response.DATE1.Value);
                        _OutPut.DAYS_AFTER = Convert.ToString(Response.DAYS_AFTER.Value);
                        _OutPut.DAYS_BEFORE = Convert.ToString(Response.DAYS_BEFORE.Value);
                        _OutPut.DESCR1 = Convert.ToString(Response.DESCR1.Value);
                        _OutPut.DESTINATION = Convert.ToString(Response.DESTINATION.Value);
                        _OutPut.EMAIL_ADDR = Convert.ToString(Response.EMAIL_ADDR.Value);
                        _OutPut.EMPLID = Convert.ToString(Response.EMPLID.Value);
                        _OutPut.END_DATE = Convert.ToString(Response.END_DATE.Value);
                        _OutPut.NAME_DISPLAY = Convert.ToString(Response.NAME_DISPLAY.Value);
                        _OutPut.OPRDEFNDESC = Convert.ToString(Response.OPRDEFNDESC.Value);
                        _OutPut.OPRID = Convert.ToString(Response.OPRID.Value);
                        _OutPut.PHONE = Convert.ToString(Response.PHONE.Value);
                        _OutPut.PHONE1 = Convert.ToString(Response.PHONE1.Value);
                        _OutPut.RECEIPT_DT = Convert.ToString(Response.RECEIPT_DT.Value);
                        _OutPut.REFUND_AMT = Convert.ToString(Response.REFUND_AMT.Value);
                        _OutPut.START_DATE = Convert.ToString(Response.START_DATE.Value);
                        // Only these six date fields are null-tested, and each missing one becomes
                        // "00:00:00".
                        if (Response.DATE3 == null)
                        {
                            _OutPut.DATE3 = "00:00:00";
                        }
                        else
                        {
                            _OutPut.DATE3 = Convert.ToString(Response.DATE3.Value);
                        }
                        if (Response.DATED == null)
                        {
                            _OutPut.DATED = "00:00:00";
                        }
                        else
                        {
                            _OutPut.DATED = Convert.ToString(Response.DATED.Value);
                        }

                        if (Response.ADJUST_DATE == null)
                        {
                            _OutPut.ADJUST_DATE = "00:00:00";
                        }
                        else
                        {
                            _OutPut.ADJUST_DATE = Convert.ToString(Response.ADJUST_DATE.Value);
                        }
                        if (Response.ADJUST_DATE1 == null)
                        {
                            _OutPut.ADJUST_DATE1 = "00:00:00";
                        }
                        else
                        {
                            _OutPut.ADJUST_DATE1 = Convert.ToString(Response.ADJUST_DATE1.Value);
                        }
                        if (Response.ADJUST_DATE2 == null)
                        {
                            _OutPut.ADJUST_DATE2 = "00:00:00";
                        }
                        else
                        {
                            _OutPut.ADJUST_DATE2 = Convert.ToString(Response.ADJUST_DATE2.Value);
                        }
                        if (Response.ACTION_DATE == null)
                        {
                            _OutPut.ACTION_DATE = "00:00:00";
                        }
                        else
                        {
                            _OutPut.ACTION_DATE = Convert.ToString(Response.ACTION_DATE.Value);
                        }


                        return JsonConvert.SerializeObject(_OutPut);
                    }
                }
                catch (Exception soapEX)
                {
                    // The cast throws for any exception that is not a SoapException, and the
                    // nested catch turns that into "failed".
                    try
                    {
                        string getdetail = ((SoapException)soapEX).Detail.InnerXml.ToString();

                        XDocument doc = XDocument.Parse(getdetail);
                        var xe = doc.Root.Elements().ToList();
                        string MailMessage = "";
                        for (int i = 0; i < xe.Count; i++)
                        {
                            // Only root children whose first attribute value is "Error" are
                            // examined.
                            if (xe[i].FirstAttribute.Value == "Error")
                            {
                                var inneXe = xe[i].Elements().ToList();

                                // XElement.ToString returns the element's markup, so the phrase is
                                // matched anywhere in the fifth child's serialized XML, tags
                                // included.
                                if (inneXe[4].ToString().Contains("No rows exist for the specified keys."))
                                {
                                    // No refund form exists for these keys, so one is created with
                                    // the same seven key values.
                                    Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape _RequestObj = new Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1TypeShape();
                                    _RequestObj.BUSINESS_UNIT = new BUSINESS_UNITTypeShape() { Value = webRefundRequest.BUSINESS_UNIT };
                                    _RequestObj.EMPLID = new EMPLIDTypeShape() { Value = webRefundRequest.EMPLID };
                                    _RequestObj.CASHIER_OFFICE = new CASHIER_OFFICETypeShape() { Value = webRefundRequest.CASHIER_OFFICE };
                                    _RequestObj.CAMPUS = new CAMPUSTypeShape() { Value = webRefundRequest.CAMPUS };
                                    _RequestObj.STRM = new STRMTypeShape() { Value = webRefundRequest.STRM };
                                    _RequestObj.CRSE_ID = new CRSE_IDTypeShape() { Value = webRefundRequest.CRSE_ID };
                                    _RequestObj.CRSE_OFFER_NBR = new CRSE_OFFER_NBRTypeShape() { Value = Convert.ToInt32(webRefundRequest.CRSE_OFFER_NBR) };
                                    CI_AES_RFND_FORM_CMP_CI_V MyCreateObj = new CI_AES_RFND_FORM_CMP_CI_V();
                                    // A create failure throws to the nested catch and returns
                                    // "failed".
                                    Create__CompIntfc__AES_RFND_FORM_CMP_CI_V1ResponseTypeShape Createresponse = MyCreateObj.CI_AES_RFND_FORM_CMP_CI_V_C(_RequestObj);
                                    // The request object is reused for the reply, so this path
                                    // returns the caller's fields with only EMPLID replaced, not a
                                    // RefundReturnModel.
                                    webRefundRequest.EMPLID = Createresponse.detail.AES_RFND_FORM_CMP_CI_V1.EMPLID.Value;
                                    return JsonConvert.SerializeObject(webRefundRequest);
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return "failed";
                    }
                    // Reached when the fault parses but no Error element carries the no-rows text.
                    return "failed";
                }
            }
            catch (Exception ex)
            {
                return "failed";
            }
            return "failed";
        }
    }
}
