/*
 * Receives a CSAT/IVR call record, checks the access token, and stores the call details with their
 * IVR entries through SparkTgDR. The ivr argument is JSON text: it is logged raw, deserialized
 * into ivrViewModel items, and passed as a list to pushIvrData along with the scalar call fields.
 * The repository's integer outcome is turned into a status string by HttpCodeResponse. Exceptions
 * raised inside the try become an internal-server-error status instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using IxriDor.Util;
using System.Web.Hosting;
using IxriDor.DataRepository.SparkTG;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System.Web.Services;
using System.Dynamic;
using System.Web.Script.Serialization;
using System.Net.Http;
using IxriDor.ViewModel1;

namespace IxriDor.BussinessObject.SparkTG
{
    public class SparkTgBL
    {        
        public string PushCSATDataBL(
           string accessToken,
           string sdid,
           string callId,
           string callDuration,
           string customerNumber,
           string startTime,
           string endTime,
           string callType,
           string ivr)
        {
            string result = string.Empty;
            try
            {
                SparkTgDR obj_SparkTgDR = new SparkTgDR();
                #region validateController    
                // A failed token check goes straight to the unauthorized status, without logging,
                // parsing or storing anything.
                if (obj_SparkTgDR.getStatusOfAccessTokenOrAccessIp(accessToken, ""))
                {
                    ExLog.InsertAPILog("PushCSATDataBL", "Requestloginfo: " + ExLog.GetIp(), ivr, "", "");
                    List<ivrViewModel> obj_ivrViewModel = new List<ivrViewModel>();

                    // Malformed JSON throws and is reported as internal server error. JSON null
                    // yields a null list, which then throws in ToList and ends the same way.
                    obj_ivrViewModel = JsonConvert.DeserializeObject<List<ivrViewModel>>(ivr);
                    List<ivrViewModel> testcr = obj_ivrViewModel.ToList();

                    result = new SparkTgValidation(accessToken,
                                                   sdid,
                                                   callId,
                                                   callDuration,
                                                   customerNumber,
                                                   startTime,
                                                   endTime,
                                                   callType, ivr).getStatus();

                    // The integer returned by pushIvrData is treated as a comStatus code when
                    // building the response.
                    int outputResult = obj_SparkTgDR.pushIvrData(sdid,
                                                     callId,
                                                     callDuration,
                                                     customerNumber,
                                                     startTime,
                                                     endTime,
                                                     callType,
                                                     testcr);
                    result = HttpCodeResponse.GetStatusbyComStatus((int)outputResult, "");
                }
                else
                {
                    result = HttpCodeResponse.GetStatusbyComStatus((int)comStatus.unauthorized, "");
                }
                #endregion
            }
            catch (Exception ex)
            {
                result = HttpCodeResponse.GetStatusbyComStatus((int)comStatus.internalservererror, "Internal server error.");

            }
            // Every backslash in the status string is replaced with a space before returning.
            return result.Replace("\\", " ");
        }


    }
}
