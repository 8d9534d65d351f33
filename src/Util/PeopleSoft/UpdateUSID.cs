/*
 * Links an LMS id (USID) to an ERP person (PSID) through a single SOAP create call and records the
 * outcome in the PSID creation log. The method reports "1" on every path, whether the call returns
 * a response, returns null or throws.
 */
using System;
using IxriDor.USIDUpdateByPassLMS;
using Newtonsoft.Json;
using IxriDor.DataRepository.LorrinexInteraUtil;
using IxriDor.DataRepository.LorrinexDigital;

namespace IxriDor.Util.PeopleSoft
{
    public class UpdateUSID
    {
        public string UpdateUSIDERP(string USID, string PSID)
        {
            LorrinexInteraUtilDR _dR = new LorrinexInteraUtilDR();
            LorrinexDigitalDR DR = new LorrinexDigitalDR();
            string strERPJson = "";

            try
            {

                // The request carries only two fields: EMPLID set to the PSID and AES_LMS_ID set
                // to the USID.
                Create__CompIntfc__AES_UPD_LMS_CITypeShape USID_Request = new Create__CompIntfc__AES_UPD_LMS_CITypeShape();
                string _USID = USID;
                string _PSID = PSID;
                USID_Request.EMPLID = new EMPLIDTypeShape() { Value = _PSID };
                USID_Request.AES_LMS_ID = new AES_LMS_IDTypeShape() { Value = _USID };

                string json = JsonConvert.SerializeObject(USID_Request);
                strERPJson = json;
                CI_AES_UPD_LMS_CI USID_Api = new CI_AES_UPD_LMS_CI();
                Create__CompIntfc__AES_UPD_LMS_CIResponseTypeShape USID_REsponse = new Create__CompIntfc__AES_UPD_LMS_CIResponseTypeShape();
                USID_REsponse = USID_Api.CI_AES_UPD_LMS_CI_C(USID_Request);
                // A log row is written as soon as the call returns and before the null check. A
                // response therefore produces two rows, one here and one in whichever branch
                // follows.
                _dR.Insert_PSID_creation_Log(USID, "", "", "", "", DateTime.Now.Date, json, PSID, "");
               

                if (USID_REsponse != null)
                {
                    DateTime dt_Created = DateTime.Now.Date;
                    _dR.Insert_PSID_creation_Log(USID_Request.AES_LMS_ID.Value, "", "", "", "", DateTime.Now.Date, json, USID_Request.EMPLID.Value, "");
                    return "1";
                }
                else
                {
                   
                    // A null response is marked by appending "2" to the logged JSON, so it can be
                    // told apart from a normal response in the log.
                    _dR.Insert_PSID_creation_Log(USID, "", "", "", "", DateTime.Now.Date, json + "2", PSID,"");
                   
                    return "1";// to avoid repeat update USID calling for Paytm
                }
            }
            catch (Exception ex)
            {

                // When the call throws, the exception message is logged in the JSON column instead
                // of the request.
                _dR.Insert_PSID_creation_Log(USID, "", "", "", "", DateTime.Now.Date, ex.Message.ToString(), PSID,"");
                return "1"; // to avoid repeat update USID calling for Paytm
            }



        }
    }
}
