/*
 * Sends account-login emails built from database templates, takes JSON batches from a stream and
 * pushes each item through the class's _kltdr repository, posts requests to outside HTTP services,
 * and maps users' SSO names onto the Dorvefen and Learntron platforms. The batch endpoints read
 * the whole stream first, deserialize a JSON array, handle the items one at a time and return a
 * JSON reply. The provisional and pick-up endpoints write the raw request and the reply to
 * ExLog.InsertAPILog. PushUserTBLT picks user rows with a flag, hands them to the mapping methods
 * and passes the per-user results to PushUsersLog. Template ids, subjects, attachments, the ePMR
 * URL and the Basic credential come from application settings that are read on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Configuration;
using IxriDor.App_Code.ApiUtil;
using IxriDor.BussinessObject.LearnTron;
using IxriDor.BussinessObject.DorveFen.DorveFenApi;
using IxriDor.DataRepository.Pririro;
using IxriDor.Util;
using IxriDor.ViewModel;
using IxriDor.ViewModel.PririroViewModels;
using Newtonsoft.Json;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {

        #region "List of functions"

        /// <summary>
        /// Call sso method WITH Authentication
        /// </summary>
        /// <param name="url"></param>
        /// <param name="data"></param>
        /// <param name="logName"></param>
        /// <returns></returns>
        public string CallMethodBasicAuthSSO(string url, string data, string logName = "Callback")
        {

            var responseFromServer = "";
            var requestString = url;

            try
            {
                var request = WebRequest.Create(requestString.ToString()) as HttpWebRequest;
                // The setting is Base64-encoded whole with the system default code page, so it
                // must already hold the "user:password" pair that HTTP Basic authentication
                // expects. A missing key makes ToString throw a NullReferenceException, which the
                // WebException handler below does not catch, so the call then ends without a log
                // entry.
                var encodePwd = ConfigurationManager.AppSettings["GalbelixUserPWD"].ToString();

                if (request != null)
                {
                    request.Method = "Post";
                    request.ContentType = "application/json";
                    request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(encodePwd));

                    // The body has to be written and its stream closed before GetResponse is
                    // called, because GetResponse is what sends the request.
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        var json = data;
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }

                    // GetResponse throws a WebException for 4xx and 5xx statuses, so those land in
                    // the catch. This block only sees statuses that did not throw.
                    using (var response = request.GetResponse() as HttpWebResponse)
                    {
                        if (response != null && (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.Accepted))
                        {
                            using (var stream = new StreamReader(response.GetResponseStream()))
                            {
                                var r = stream.ReadToEnd();
                                responseFromServer = r;
                            }
                        }
                        else
                        {
                            // This branch is reached for a status that does not throw but is not
                            // 200, 201 or 202, such as 204. The body is still read, but it is
                            // prefixed with "Failed :", the same marker used by the catch
                            // branches.
                            using (var stream = new StreamReader(response.GetResponseStream()))
                            {
                                responseFromServer = "Failed :" + stream.ReadToEnd();
                            }
                        }
                    }

                }
                else
                {
                    responseFromServer = "Failed :No Request Create";
                }

            }
            catch (WebException ex)
            {
                // If a response is attached, as with a 401 or 500, the server's error body is
                // returned after the "Failed :" prefix. If none is attached, as on a timeout or
                // connection failure, only the exception message is returned.
                if (ex.Response != null)
                {
                    responseFromServer = "Failed :" + new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                }
                else
                {
                    responseFromServer = "Failed :" + ex.Message;
                }

            }
            // Every path that reaches this line is logged, success or failure, with the raw
            // request JSON and the text returned to the caller.
            ExLog.InsertAPILog(logName, "Mitevik", data, responseFromServer, "");
            return responseFromServer;
        }


        /// <summary>
        /// After DPT Create Send email for login Details
        /// </summary>
        /// <param name="PSID"></param>
        /// <param name="Pwd"></param>
        /// <param name="Email"></param>
        public void SendMailDPT(string PSID, string Pwd, string Email)
        {
            PririroDR getmsg = new PririroDR();
            string getuserPart = PSID;
            string[] UserName = getuserPart.Split('@');
            string getFirstPart = UserName[0].Trim();
            string chkdata = getmsg.GetDPTEmailStatus(getFirstPart, Email);

            // Nothing is sent unless the repository reports exactly "Success" for this user and
            // e-mail. Any other status returns silently.
            if (chkdata.ToString() == "Success")
            {
                // Convert.ToInt32 turns a missing setting into 0 instead of throwing, so a missing
                // key asks for template 0. A non-numeric value throws a FormatException.
                int value = Convert.ToInt32(ConfigurationManager.AppSettings["DPTExtendedEmail"]);

                string message = getmsg.Gettingmailtemplates(value);

                // Replace only matches exact, case-sensitive text, so a template written with
                // "{psid}" keeps that text in the mail that is sent.
                message = message.Replace("{PSID}", PSID);
                message = message.Replace("{Password}", Pwd);
                ApiSendSMS obj = new ApiSendSMS();
                // A missing DptEmailSubject setting throws a NullReferenceException here, after
                // the template has already been fetched.
                obj.SendEmail(Email, "", ConfigurationManager.AppSettings["DptEmailSubject"].ToString(), message, "", "", "");

            }
        }

        /// <summary>
        /// After SF Offline Agent or ICON/ITUT Course student get Email for login  Details
        /// </summary>
        /// <param name="PSID"></param>
        /// <param name="Pwd"></param>
        /// <param name="Email"></param> 
        /// <param name="AcadCarrer"></param>
        /// <param name="FirstName"></param>
        public void SendMailForDigitaloffline(string PSID, string Pwd, string Email, string AcadCarrer = "", string FirstName = "")
        {
            PririroDR getmsg = new PririroDR();
            // AcadCarrer is compared case-sensitively, so "ICON" or "DLP" falls through to the
            // final branch. That branch reads the same settings as icon and itut, so those two
            // values and any unknown or empty value all send the identical mail.
            if (AcadCarrer == "icon" || AcadCarrer == "itut")
            {
                int value = Convert.ToInt32(ConfigurationManager.AppSettings["SFOfflineEmailkey"]);

                string message = getmsg.Gettingmailtemplates(value);

                message = message.Replace("{PSID}", PSID);
                message = message.Replace("{Password}", Pwd);
                ApiSendSMS obj = new ApiSendSMS();
                // The attachment setting and a fixed PDF file name go in the last two arguments. A
                // missing subject or attachment setting throws at its ToString call.
                obj.SendEmail(Email, "", ConfigurationManager.AppSettings["SFOfflineEmailSubject"].ToString(), message, "", ConfigurationManager.AppSettings["SFOfflineEmailAttachment"].ToString(), "Steps to access Lorrinex Digital course.pdf");
            }
            else if (AcadCarrer == "dlp")
            {
                int value = Convert.ToInt32(ConfigurationManager.AppSettings["SFOfflineEmailkeyDLP"]);

                string message = getmsg.Gettingmailtemplates(value);

                message = message.Replace("{PSID}", PSID);
                message = message.Replace("{Password}", Pwd);
                // Only the dlp branch fills {Name}. FirstName defaults to empty, so a dlp call
                // without a name leaves that spot blank.
                message = message.Replace("{Name}", FirstName);
                ApiSendSMS obj = new ApiSendSMS();
                obj.SendEmail(Email, "", ConfigurationManager.AppSettings["SFOfflineEmailSubjectDLP"].ToString(), message, "", ConfigurationManager.AppSettings["SFOfflineEmailAttachmentDLP"].ToString(), "Steps to access Lorrinex Digital course.pdf");
            }
            else if (AcadCarrer == "rcc")
            {
                // rcc differs from the default branch only in its RCC-suffixed template, subject
                // and attachment settings. Like the default branch, it leaves {Name} untouched.
                int value = Convert.ToInt32(ConfigurationManager.AppSettings["SFOfflineEmailkeyRCC"]);

                string message = getmsg.Gettingmailtemplates(value);

                message = message.Replace("{PSID}", PSID);
                message = message.Replace("{Password}", Pwd);
                ApiSendSMS obj = new ApiSendSMS();
                obj.SendEmail(Email, "", ConfigurationManager.AppSettings["SFOfflineEmailSubjectRCC"].ToString(), message, "", ConfigurationManager.AppSettings["SFOfflineEmailAttachmentRCC"].ToString(), "Steps to access Lorrinex Digital course.pdf");
            }
            else
            {
                int value = Convert.ToInt32(ConfigurationManager.AppSettings["SFOfflineEmailkey"]);

                string message = getmsg.Gettingmailtemplates(value);

                message = message.Replace("{PSID}", PSID);
                message = message.Replace("{Password}", Pwd);
                ApiSendSMS obj = new ApiSendSMS();
                obj.SendEmail(Email, "", ConfigurationManager.AppSettings["SFOfflineEmailSubject"].ToString(), message, "", ConfigurationManager.AppSettings["SFOfflineEmailAttachment"].ToString(), "Steps to access Lorrinex Digital course.pdf");
            }


        }


        /// <summary>
        /// To PUSH Provisional details into DB
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public string PushProvisionalData(Stream Data)
        {


            string result = "Failed";
            string reqResult = "";
            try
            {

                // The whole body is read before deserializing, so the raw text can still be logged
                // when deserialization fails.
                var res = new StreamReader(Data);
                reqResult = res.ReadToEnd();

                // A JSON null deserializes to a null list, whose foreach throws and is reported
                // through the catch. An empty array "[]" produces an empty reply array.
                List<ProvisionalRequest> _listdata = JsonConvert.DeserializeObject<List<ProvisionalRequest>>(reqResult);
                List<SFDCProvisionalResponse> pres = new List<SFDCProvisionalResponse>();

                foreach (var msg in _listdata)
                {
                    SFDCProvisionalResponse obj = new SFDCProvisionalResponse();
                    string resmsg = "";
                    // The repository result decides the reply code. A result of 409 is reported as
                    // "409" with no payment push, any other positive value is passed on to
                    // PushPaymentDetails, and zero or below gives "400". For example, 1520 leads
                    // to a payment push with 1520; that push gives "200" if it returns "Success"
                    // and "405" otherwise.
                    int respIPA = _kltdr.PushProvisionalData(msg, out resmsg);
                    if (respIPA > 0)
                    {
                        if (respIPA == 409)
                        {
                            obj.SFId = msg.SfId;
                            obj.ResponseCode = "409";
                            obj.ResponseMessage = resmsg;
                            obj.PMRNo = msg.PMRNo;
                        }
                        else
                        {
                            // Payment details are pushed only after the provisional push returned
                            // a positive value other than 409. The provisional push's resmsg is
                            // echoed whether or not the payment push succeeds.
                            string resppayment = _kltdr.PushPaymentDetails(msg, respIPA);
                            if (resppayment == "Success")
                            {
                                obj.SFId = msg.SfId;
                                obj.ResponseCode = "200";
                                obj.ResponseMessage = resmsg;
                                obj.PMRNo = msg.PMRNo;
                            }
                            else
                            {
                                obj.SFId = msg.SfId;
                                obj.ResponseCode = "405";
                                obj.ResponseMessage = resmsg;
                                obj.PMRNo = msg.PMRNo;
                            }
                        }


                    }
                    else
                    {
                        obj.SFId = msg.SfId;
                        obj.ResponseCode = "400";
                        obj.ResponseMessage = resmsg;
                        obj.PMRNo = msg.PMRNo;
                    }

                    // Each item adds exactly one reply entry carrying its SfId and PMRNo, so
                    // replies line up one-to-one with the request items.
                    pres.Add(obj);

                }
                result = JsonConvert.SerializeObject(pres);

            }
            catch (Exception ex)
            {
                // An exception on any item ends the loop. The entries gathered so far are dropped,
                // and only the failure text is returned and logged.
                result = HttpCodeResponse.Failed(ex.Message);
            }
            ExLog.InsertAPILog("PushProvisionalDetails", "Ixridor", reqResult, result, "");
            return result;
        }



        #region Dorvefen sso map

        /// <summary>
        /// Returns "Accepted", "NoDataFound" or "InvalidFlag". The flag is matched
        /// case-insensitively but passed to GetUsersForSsoMapping in its original case, so "tb"
        /// selects the TB branch and the repository receives "tb". A null flag throws. "Accepted"
        /// means the mappings ran, whatever each user's outcome was; those outcomes go only to
        /// PushUsersLog.
        /// </summary>
        public string PushUserTBLT(string flag)
        {
            string msgRetun = "Failed";
            DataTable dtUsers = new DataTable();
            if (flag.ToUpper() == "BOTHTL")
            {
                dtUsers = _kltdr.GetUsersForSsoMapping(flag);

                if (dtUsers != null && dtUsers.Rows.Count > 0)
                {
                    // BOTHTL maps every user to both platforms in one pass. The two boolean
                    // arguments select Dorvefen and Learntron.
                    List<PushUserTBLT> lstTb = MapBothUsers(dtUsers, "SSOMappingTbLt", true, true);
                    // PushUsersLog gets true only for the combined BOTHTL list. The
                    // single-platform TB and LT lists are passed with false.
                    PushUsersLog(lstTb, true);
                    msgRetun = "Accepted";
                }
                else
                {
                    msgRetun = "NoDataFound";
                }
            }
            else if (flag.ToUpper() == "TB")
            {
                dtUsers = _kltdr.GetUsersForSsoMapping(flag);

                if (dtUsers != null && dtUsers.Rows.Count > 0)
                {
                    // The rows were already checked to be non-empty, so MapDorvefenUser returns a
                    // list here rather than null. Rows that threw are simply absent from it.
                    List<PushUserTBLT> lstTb = MapDorvefenUser(dtUsers);
                    PushUsersLog(lstTb, false);
                    msgRetun = "Accepted";
                }
                else
                {
                    msgRetun = "NoDataFound";
                }
            }
            else if (flag.ToUpper() == "LT")
            {
                dtUsers = _kltdr.GetUsersForSsoMapping(flag);

                if (dtUsers != null && dtUsers.Rows.Count > 0)
                {
                    List<PushUserTBLT> lstLt = MapLearntronUser(dtUsers);
                    PushUsersLog(lstLt, false);
                    msgRetun = "Accepted";
                }
                else
                {
                    msgRetun = "NoDataFound";
                }
            }
            else
            {
                msgRetun = "InvalidFlag";
            }

            return msgRetun;
        }

        /// <summary>
        /// Maps each row's SSO user name on Dorvefen and returns one result for each row that
        /// finished without an exception. Rows that throw, for example on a missing column or a
        /// failing API call, are logged and left out. A null or empty table is logged and returns
        /// null instead of an empty list.
        /// </summary>
        public List<PushUserTBLT> MapDorvefenUser(DataTable dt, string logName = "DorvefenUserMigration")
        {
            List<PushUserTBLT> lstPushResponse = new List<PushUserTBLT>();

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow drUser in dt.Rows)
                {
                    try
                    {
                        PushUserTBLT tbResponse = new PushUserTBLT();
                        string PsidEmail = "";

                        // DataRow.ToString turns DBNull into "", so PsidEmail is never null here.
                        PsidEmail = drUser["PsidEmail"].ToString();

                        string SsoUserName = drUser["SSOUsername"].ToString();

                        String TbResponse = "Failed";
                        // The length test always holds for an empty string, so this branch runs
                        // exactly when PsidEmail is empty. The row's TbUid then identifies the
                        // user for MapUserSSO, and it is also what the result records as
                        // PsidEmail.
                        if (string.IsNullOrEmpty(PsidEmail) && PsidEmail.Length < 11)
                        {
                            PsidEmail = drUser["TbUid"].ToString();
                            TbResponse = DorveFenApi.MapUserSSO(PsidEmail, SsoUserName);
                        }
                        else
                        {
                            TbResponse = DorveFenApi.MapUserSSOPsid(PsidEmail, SsoUserName);
                        }
                        string TBResMsg = "Failed";
                        // Any reply containing "Failed" (case-sensitive) is kept in full as the
                        // row's result. Every other reply counts as "Success", including an empty
                        // one.
                        if (TbResponse.Contains("Failed"))
                        {
                            TBResMsg = TbResponse;
                        }
                        else
                        {
                            TBResMsg = "Success";
                        }

                        tbResponse.PsidEmail = PsidEmail;
                        tbResponse.SsoUsername = SsoUserName;
                        tbResponse.TbResponse = TBResMsg;

                        lstPushResponse.Add(tbResponse);
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex);
                    }

                }
                // The summary log entry holds fixed placeholder text, not the rows. Per-row
                // outcomes are carried only in the returned list.
                ExLog.InsertAPILog(logName, "Ixridor", "RequestFromDb", "ResponseInDB", "");
                return lstPushResponse;
            }
            else
            {
                ExLog.InsertAPILog(logName, "Ixridor", "NodataFound", "NodataFound", "");
                return null;
            }
        }

        /// <summary>
        /// Same row handling as MapDorvefenUser: failing rows are skipped, and an empty table
        /// returns null.
        /// </summary>
        public List<PushUserTBLT> MapLearntronUser(DataTable dt, string logName = "LeartronUserMigration")
        {
            List<PushUserTBLT> lstPushResponse = new List<PushUserTBLT>();

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow drUser in dt.Rows)
                {
                    try
                    {
                        PushUserTBLT ltResponse = new PushUserTBLT();
                        // Unlike the Dorvefen mapping, there is no TbUid fallback here, so an
                        // empty PsidEmail is sent as it is.
                        string PsidEmail = drUser["PsidEmail"].ToString();
                        string SsoUserName = drUser["SSOUsername"].ToString();
                        var res = new LearntronFunction().mapSSOIdForUsers(PsidEmail, SsoUserName);

                        string LTResMsg = "Failed";
                        // Success is a case-sensitive substring test on the reply's ToString text:
                        // only a lower-case "true" somewhere in it counts. Any other reply is
                        // recorded as "Failed_" followed by that text.
                        if (res.ToString().Contains("true"))
                        {
                            LTResMsg = "Success";
                        }
                        else
                        {
                            LTResMsg = LTResMsg + "_" + res.ToString();
                        }
                        ltResponse.PsidEmail = PsidEmail;
                        ltResponse.SsoUsername = SsoUserName;
                        // The outcome is stored in LtResponse and TbResponse is not assigned,
                        // which is how a Learntron result differs from a Dorvefen one in the
                        // shared PushUserTBLT type.
                        ltResponse.LtResponse = LTResMsg;
                        lstPushResponse.Add(ltResponse);
                    }
                    catch (Exception ex)
                    {
                        ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex);
                    }

                }
                ExLog.InsertAPILog(logName, "Ixridor", "RequestFromDb", "ResponseInDB", "");
                return lstPushResponse;
            }
            else
            {
                ExLog.InsertAPILog(logName, "Ixridor", "NodataFound", "NodataFound", "");
                return null;
            }
        }


        /// <summary>
        /// Builds the Dorvefen create-user payload with psidEmail as the username. The stream name
        /// is translated by GetDorvefenStream, which throws on a null stream.
        /// </summary>
        private CreateUser GetDorvefenUserObj(string psidEmail, string groups, string email, string mobile, string password, string sso_username, string stream)
        {
            CreateUser createUser = new CreateUser();
            createUser.username = psidEmail;
            createUser.groups = groups;
            createUser.email = email;
            createUser.mobile = mobile;
            createUser.password = password;

            // sso_username is assigned only when it is non-empty, so a null or empty argument
            // leaves the property at whatever value CreateUser starts with.
            if (!string.IsNullOrEmpty(sso_username))
                createUser.sso_username = sso_username;

            createUser.stream = GetDorvefenStream(stream);
            return createUser;
        }

        /// <summary>
        /// Maps course stream names to Dorvefen stream codes, ignoring case. Examples: "SOM" becomes
        /// "AIPMT", "soe" becomes "JEE", and "Foundations" becomes "Foundation". Unknown names pass
        /// through lower-cased, so "Commerce" becomes "commerce". A null stream throws.
        /// </summary>
        private string GetDorvefenStream(string stream)
        {
            string tbStream = "";
            switch (stream.ToLower())
            {
                case "medical":
                case "som":
                    tbStream = "AIPMT";
                    break;
                case "engineering":
                case "soe":
                    tbStream = "JEE";
                    break;
                case "foundation":
                case "foundations":

                case "sof":
                    tbStream = "Foundation";
                    break;
                default:
                    tbStream = stream.ToLower();
                    break;
            }
            return tbStream;
        }


        #endregion
        #endregion

        #region "For Migration Update to SFDC"

        #region TomerStore

        /// <summary>
        /// Receiving the response from the ePMR through a POST request.
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public string PushPickUpConfirmation(Stream Data)
        {
            var result = "failed";
            string reqResult = "";
            try
            {
                reqResult = new StreamReader(Data).ReadToEnd();
                // Every item is pushed. The first item's failure is kept, else the outcome is
                // "success"; it is returned as a JSON string. An empty array returns the
                // serialized "failed".
                List<PickupConfirmationRequest> _listdata = JsonConvert.DeserializeObject<List<PickupConfirmationRequest>>(reqResult);
                foreach (var msg in _listdata)
                {
                    var itemResult = _kltdr.PushPickUpConfirmation(msg);
                    // The result ends up as the first item result that begins with "Failed", or
                    // else as the last item's result, whatever it says. The lower-case initial
                    // "failed" does not match this test, so the first item always replaces it. For
                    // example, "Success", "Failed: x", "Success" gives "Failed: x", and "Done",
                    // "OK" gives "OK". Every item is still pushed after a failure.
                    if (!result.StartsWith("Failed"))
                        result = itemResult;
                }
                // The outcome is returned as a JSON string literal, so Success comes back wrapped
                // in double quotes. The catch path returns the HttpCodeResponse text without
                // serializing it.
                result = JsonConvert.SerializeObject(result);
            }
            catch (Exception ex)
            {
                // A JSON null produces a null list, and the foreach then throws into this catch.
                // This method does nothing to undo items pushed before the exception.
                result = HttpCodeResponse.Failed(ex.Message);
            }
            ExLog.InsertAPILog("PushPickUpConfirmation", "Ixridor", reqResult, result, "");

            return result;
        }

        /// <summary>
        /// Send Notification Through EPMR
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public string SendNotificationThroughEPMR(Stream Data)
        {
            var result = "failed";

            // A missing setting gives a null URL, which makes WebRequest.Create throw into the
            // catch, so the caller receives that exception's message.
            string EPMRServiceUrl = WebConfigurationManager.AppSettings["EPMRServiceNotifUrl"];
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(EPMRServiceUrl);
                request.Method = "Post";
                request.ContentType = "text/plain";
                using (var postStream = request.GetRequestStream())
                {
                    // The incoming body is passed on byte for byte from the stream's current
                    // position and labelled text/plain whatever it holds. Nothing here reads or
                    // checks it.
                    Data.CopyTo(postStream);
                    postStream.Close();
                }

                // Both branches below return the service's body verbatim. Unlike
                // CallMethodBasicAuthSSO, a non-OK status that does not throw therefore looks the
                // same as success in the returned text.
                using (var response = request.GetResponse() as HttpWebResponse)
                {
                    if (response != null && (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.Accepted))
                    {
                        using (var stream = new StreamReader(response.GetResponseStream()))
                        {
                            var r = stream.ReadToEnd();
                            result = r;
                        }
                    }
                    else
                    {
                        using (var stream = new StreamReader(response.GetResponseStream()))
                        {
                            var r = stream.ReadToEnd();
                            result = r;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Closing the error response attached to a WebException releases its connection;
                // the error body itself is discarded.
                var webEx = ex as WebException;
                if (webEx != null && webEx.Response != null)
                {
                    webEx.Response.Close();
                }

                // Failures come back as a JSON-quoted exception message, while success returns the
                // raw body. This method writes no API log entry on either path.
                return JsonConvert.SerializeObject(ex.Message);

            }
            return result;
        }
        #endregion
    }
    #endregion
}
