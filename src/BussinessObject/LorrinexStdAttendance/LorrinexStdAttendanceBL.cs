/*
 * Three attendance endpoints each check an access token through LorrinexStdAttendanceDR, store
 * their data through it and answer with HttpCodeResponse status strings. FCM tokens arrive with
 * the token inside the body, and every request and answer is logged. Face-recognition punches take
 * the token as a parameter; the raw message is logged before parsing, and all punches of a request
 * share one batch id. Student records are sent over HTTP to a face-recognition service, and the
 * outcome is stored against the student and logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web.Configuration;
using IxriDor.DataRepository.LorrinexStdAttendance;
using IxriDor.Util;
using Newtonsoft.Json;
using static IxriDor.ViewModel.LorrinexStdAttModel;

namespace IxriDor.BussinessObject.LorrinexStdAttendance
{
    /// <summary>
    /// Student-attendance jobs: app FCM tokens, face-recognition punches, and students sent to the
    /// face-recognition system. Answers are HttpCodeResponse status strings.
    /// </summary>
    public class LorrinexStdAttendanceBL
    {
        /// <summary>
        /// One DR instance serves the checks, the saves and the logs of all three endpoints.
        /// </summary>
        private readonly LorrinexStdAttendanceDR _dr = new LorrinexStdAttendanceDR();

        /// <summary>The body carries its own accessToken; every request and answer is logged.</summary>
        public string PushStdFcmToken(string request)
        {
            string response;
            try
            {
                RootObject toPush = JsonConvert.DeserializeObject<RootObject>(request);
                // A body of JSON "null" deserializes to null and gets status 4.
                if (toPush == null)
                    response = HttpCodeResponse.GetStatusbyComStatus(4, "");
                else if (!_dr.getStatusOfAccessTokenOrAccessIp(toPush.accessToken, ""))
                    response = HttpCodeResponse.GetStatusbyComStatus(-1, "");
                else if (_dr.PushStdFcmTokenDB(toPush))
                    response = HttpCodeResponse.GetStatusbyComStatus(1, toPush.stdAttFCMTokens.Count + " FCM token(s) saved");
                else
                    response = HttpCodeResponse.GetStatusbyComStatus(4, "");
            }
            catch (Exception ex)
            {
                // Exceptions here answer 4, not 0.
                _dr.SaveExLog("PushStdFcmToken", ex);
                response = HttpCodeResponse.GetStatusbyComStatus(4, "");
            }
            // Logged after every outcome, including a rejected token and an exception.
            _dr.PushStdFcmTokenLogDB(request, response);
            return response;
        }

        /// <summary>The body is a JSON array of punches; one batch id ties the punches of a request together.</summary>
        public string PushFaceRecoAttendance(string message, string token)
        {
            // A rejected token returns before the log call, so unauthorized calls leave no
            // face-recognition log.
            if (!_dr.getStatusOfAccessTokenOrAccessIp(token, ""))
                return HttpCodeResponse.GetStatusbyComStatus(-1, "");
            // The raw message is logged before parsing, so bodies that fail to parse are kept as
            // well.
            _dr.PushFaceRecoLogs(message);
            try
            {
                List<FaceRecoAttModel> punches = JsonConvert.DeserializeObject<List<FaceRecoAttModel>>(message);
                if (punches == null || punches.Count == 0)
                    return HttpCodeResponse.GetStatusbyComStatus(4, "");
                // A new GUID for each request is returned as the success message, so the caller
                // can find that request's punches.
                string batchid = Guid.NewGuid().ToString();
                foreach (FaceRecoAttModel punch in punches)
                    _dr.PushFaceRecoPunchData(punch, batchid);
                return HttpCodeResponse.GetStatusbyComStatus(1, batchid);
            }
            catch (Exception ex)
            {
                _dr.SaveExLog("PushFaceRecoAttendance", ex);
                return HttpCodeResponse.GetStatusbyComStatus(4, "");
            }
        }

        /// <summary>
        /// Sends the student to the face-recognition system (setting FaceRecoStdDataURL): a new
        /// student (no facerecosysid yet) is POSTed, a known one PUT to its id. The id and outcome
        /// are stored against the student; request and reply are logged.
        /// </summary>
        public string PushStdDataToFaceReco(string psid, string studentName, string studentPicPath, string studentPaymentStatus, string LastUpdatedDate, string centerid, string facerecosysid, string mode)
        {
            // The reply stays "" when the failure happens before any response arrives, and that
            // empty reply is what gets logged.
            string reply = "", result;
            try
            {
                var student = new PushStdDataToFaceRecoResponseModel { employee_id = psid, name = studentName, image_url = studentPicPath, status = studentPaymentStatus, last_update_time = LastUpdatedDate, facility = centerid, id = facerecosysid };
                bool known = !string.IsNullOrEmpty(facerecosysid);
                // The id is appended right after the setting's value. For example, id "123" is PUT
                // to the setting followed by "123/", while a new student is POSTed to the setting
                // alone.
                string url = WebConfigurationManager.AppSettings["FaceRecoStdDataURL"] + (known ? facerecosysid + "/" : "");
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    try
                    {
                        reply = client.UploadString(url, known ? "PUT" : "POST", JsonConvert.SerializeObject(student));
                        var saved = JsonConvert.DeserializeObject<PushStdDataToFaceRecoResponseModel>(reply);
                        // After a POST, the id in the reply becomes the student's stored id. When
                        // the reply has no id, the id that was sent is kept.
                        _dr.UpdateAttStdInfo_FaceReco(psid, saved?.id ?? facerecosysid, DateTime.Now, "Success");
                        result = HttpCodeResponse.GetStatusbyComStatus(1, reply);
                    }
                    catch (WebException wex) when (wex.Response != null)
                    {
                        // This branch runs only for HTTP errors that carry a response. Timeouts
                        // and connection failures go to the outer catch, which does not update the
                        // student record.
                        using (var sr = new StreamReader(wex.Response.GetResponseStream())) reply = sr.ReadToEnd();
                        Dictionary<int, List<string>> images = null;
                        // An error body that is not in the error model's shape leaves images null,
                        // and the raw reply becomes the message.
                        try { images = JsonConvert.DeserializeObject<PushStdDataToFaceRecoErrorModel>(reply)?.images; } catch (JsonException) { }
                        _dr.UpdateAttStdInfo_FaceReco(psid, facerecosysid, DateTime.Now, "Failed");
                        // All image messages are joined into one line; for example, {0:["no
                        // face"],1:["blurred"]} becomes "no face; blurred".
                        result = HttpCodeResponse.GetStatusbyComStatus(0, images != null ? string.Join("; ", images.SelectMany(i => i.Value)) : reply);
                    }
                }
            }
            catch (Exception ex)
            {
                _dr.SaveExLog("PushStdDataToFaceReco", ex);
                reply = ex.Message;
                // Any other failure answers 0 with the exception text, which is also logged as the
                // reply.
                result = HttpCodeResponse.GetStatusbyComStatus(0, ex.Message);
            }
            // Logged after every outcome, together with the reply or error text.
            _dr.PushStdDataToFaceRecoLogs(psid, studentName, studentPicPath, studentPaymentStatus, LastUpdatedDate, reply, centerid, facerecosysid, mode);
            return result;
        }
    }
}
