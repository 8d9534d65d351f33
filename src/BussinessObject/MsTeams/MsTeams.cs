/*
 * Exposes user, group, team, channel, event and subscription operations as handlers that take a
 * request stream, forward its JSON to remote REST endpoints configured in appSettings, and return
 * the reply as a string. Most handlers follow one path. They cap the body at 1,000,000 bytes and
 * load the stored access token through SalesForceDR.GetAuthorisedData, calling
 * MsTeamsAuthenticationcs.login when the token is empty. They send through CallMethod,
 * CallMethodGet or CallMethodTeam, and when the reply is the literal "Unauthorized" they log in
 * again and retry once. Path ids come from headers of the current WebOperationContext request, not
 * from the body. CreateGroup hands channel creation to CreateChannelwithGroup on a background
 * thread. SubscriptionsFromProc keeps a subscription id in the data layer between calls and renews
 * it.
 */
using IxriDor.App_Code;
using IxriDor.App_Code.ApiUtil;
using IxriDor.DataRepository.BFL;
using IxriDor.DataRepository.MsTeams;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.Util.MsTeams;
using IxriDor.ViewModel;
using IxriDor.ViewModel.MsTeams;
using static IxriDor.ViewModel.SalesForce;
using CCA.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceStack;
using ServiceStack.Redis;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace IxriDor.BussinessObject.MsTeams
{
    /// <summary>
    /// The class declares no fields. Every method builds its own data-access, authentication and
    /// serializer objects, so nothing carries over between calls on one instance except what the
    /// data layer and the authentication helper store themselves.
    /// </summary>
    public class MsTeams
    {
        /// <summary>
        /// Unlike UserCreation, this handler does not forward the caller's body. It maps an
        /// ERP-shaped request onto a new-user payload with a generated first password. It returns a
        /// one-element JSON array with Status "Success" or "Failed" instead of the raw remote
        /// reply.
        /// </summary>
        public string UserCreationOne(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            // get1MbBytes turns the request stream into bytes. After this call the stream has been
            // consumed, so later calls to data.ToString() yield the stream's type name, not its
            // content.
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            // A body longer than 1,000,000 bytes is rejected here with an empty string, before any
            // token lookup or remote call.
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                TeamsViewModel.CreateUserReqERP joinReq = new TeamsViewModel.CreateUserReqERP();
                TeamsViewModel.CreateUserReqTeam CreateUser = new TeamsViewModel.CreateUserReqTeam();
                TeamsViewModel.CreateUserResTeams cuRespon13 = new TeamsViewModel.CreateUserResTeams();
                TeamsViewModel.CreateUserError ce = new TeamsViewModel.CreateUserError();
                // If the body does not parse, the exception is swallowed and joinReq keeps the
                // instance created above. Processing goes on with whatever that instance holds.
                try
                {
                    joinReq = JsonConvert.DeserializeObject<TeamsViewModel.CreateUserReqERP>(detail);
                }
                catch (Exception ex)
                {
                }
                // The payload is filled only when PSID is exactly 11 characters and DOB is
                // non-empty. Count() here is LINQ over the string's characters, so "12345678901"
                // passes, while a 10- or 12-character id leaves CreateUser with its default
                // values, which are still serialized and sent. FirstName and LastName need at
                // least one non-space character, because Substring(0, 1) on an empty trimmed
                // string throws and nothing in this method catches it.
                if (!string.IsNullOrEmpty(joinReq.PSID) && joinReq.PSID.Count() == 11 && !string.IsNullOrEmpty(joinReq.DOB))
                {
                    string FirstLetter = joinReq.FirstName.Trim().Substring(0, 1);
                    string LastLetter = joinReq.LastName.Trim().Substring(0, 1);
                    string DOB = joinReq.DOB.Trim().Replace("-", "");
                    TeamsViewModel.Password pas = new TeamsViewModel.Password();
                    List<TeamsViewModel.Password> pass = new List<TeamsViewModel.Password>();
                    pas.forceChangePasswordNextSignIn = true;
                    // The password is first-name initial, last-name initial, '@', then DOB with
                    // dashes removed. For example, FirstName " Ann", LastName "Lee" and DOB
                    // "1990-01-31" give "AL@19900131". The char '@' joins the string as a single
                    // character, and the flag set above requires the user to change the password
                    // at first sign-in.
                    pas.password = FirstLetter + LastLetter + '@' + DOB;
                    CreateUser.accountEnabled = true;
                    CreateUser.displayName = joinReq.FirstName.Trim() + " " + joinReq.LastName.Trim();
                    // The trimmed PSID feeds both the mail nickname and the local part of the
                    // principal name, so both values come from the same id.
                    CreateUser.mailNickname = joinReq.PSID.Trim();
                    CreateUser.userPrincipalName = joinReq.PSID.Trim() + "@campus.example";
                    CreateUser.passwordProfile = pas;
                }
                // JavaScriptSerializer writes the property names exactly as they appear on
                // CreateUserReqTeam, so those names form the wire format the remote side receives.
                var teamsUser = jsonSerializer.Serialize(CreateUser);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                // Unlike the other handlers, this one calls login before the first token read, so
                // the token is refreshed on every call. The empty/null check below repeats the
                // login only if the stored record still has no token afterwards.
                sl.login();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                url = CraeteUserTeamsURL;
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                // A non-empty token goes straight to CallMethod. The else branch logs in once more
                // and sends only if that produces a token; otherwise response stays "".
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // CallMethod returns the reply text. The exact string "Unauthorized" is the
                    // only value treated as an expired token, and it triggers one fresh login, a
                    // rebuilt bearer header and a single retry.
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, teamsUser, LKey, "UserCreationOne");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, teamsUser, LKey, "UserCreationOne");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, teamsUser, LKey, "UserCreationOne");
                    }
                }
                // The same reply text is read twice, once into the success shape and once into the
                // error shape. Which one is used is decided below by whether an Id came back.
                cuRespon13 = JsonConvert.DeserializeObject<TeamsViewModel.CreateUserResTeams>(response);
                ce = JsonConvert.DeserializeObject<TeamsViewModel.CreateUserError>(response);
                TeamsViewModel.ERPResCreateUser sp = new TeamsViewModel.ERPResCreateUser();
                List<TeamsViewModel.ERPResCreateUser> spe = new List<TeamsViewModel.ERPResCreateUser>();
                // On success the element carries Id, UserPrincipalName, Status "Success" and PSID.
                // If the error shape has a message, it carries PSID, Status "Failed", the message
                // and the code. If neither applies, sp keeps its defaults and is still added, so a
                // run without exceptions returns a one-element array.
                if (!string.IsNullOrEmpty(cuRespon13.Id))
                {
                    sp.Id = cuRespon13.Id;
                    sp.UserPrincipalName = cuRespon13.UserPrincipalName;
                    sp.Status = "Success";
                    sp.PSID = joinReq.PSID;
                }
                else 
                {
                    if (!string.IsNullOrEmpty(ce.Error.Message))
                    {
                        sp.PSID = joinReq.PSID;
                        sp.Status = "Failed";
                        sp.Message = ce.Error.Message;
                        sp.code = ce.Error.Code;
                    }
                }
                spe.Add(sp);
                var teamsErp = jsonSerializer.Serialize(spe).ToString();
                return teamsErp;
            }
        }
        /// <summary>
        /// Forwards the caller's body unchanged as the new-user payload. When the reply contains an
        /// id, it assigns a license with a stored request body and appends a Base64 form of that id
        /// to the returned text.
        /// </summary>
        public string UserCreation(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            // Same 1,000,000-byte limit as the other stream handlers: anything larger returns ""
            // before any remote call is made.
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr rss = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                ExLog ls = new ExLog();
                string response1 = "";
                string response2 = "";
                string immutableId = "";
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                // Loads the stored token record for the MsTeamsAuth setting. Only a null or empty
                // token triggers login and a second read, so an expired but non-empty token is
                // found out later through the "Unauthorized" reply.
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
               
                url = CraeteUserTeamsURL;
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // detail is the raw body text, so any JSON the caller sends reaches the create
                    // endpoint exactly as received.
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateUserMsTeams");
                   
                    // Only a reply other than "Unauthorized" is parsed. JObject.Parse throws on
                    // non-JSON text, and no catch in this method surrounds it, so such a reply
                    // ends the call with an exception.
                    if (response != "Unauthorized")
                    {
                        JObject o = JObject.Parse(response);
                        if (o["id"] != null)
                        {
                            // The returned id is kept in immutableId for the Base64 step at the
                            // end of the method, which runs only if a create reply contained an
                            // id.
                            immutableId = o["id"].ToString();
                            // The license URL is the user collection URL, the new id and
                            // "/assignLicense". For a base ending in "/users" and an id "abc", the
                            // URL ends in "/users/abc/assignLicense". detail is then replaced by
                            // the body stored under "AssignLicense", so the caller's original body
                            // is no longer held after this point.
                            url = CraeteUserTeamsURL + "/" + o["id"] + "/assignLicense";
                            detail = rss.GetMsTeamStream("AssignLicense");
                            // The license reply goes into response1 and does not reach the caller.
                            // A failed license assignment therefore does not change what this
                            // method returns.
                            response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                        }
                    }
                   
                    // A first reply of "Unauthorized" means the block above was skipped, so url
                    // and detail still hold the create values. The create is repeated with the
                    // fresh token, followed by the same id parse and license step.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateUserMsTeams");
                        if (response != "Unauthorized")
                        {
                            JObject o = JObject.Parse(response);
                            if (o["id"] != null)
                            {
                                immutableId = o["id"].ToString();
                                url = CraeteUserTeamsURL + "/" + o["id"] + "/assignLicense";
                                detail = rss.GetMsTeamStream("AssignLicense");
                                 response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                            }
                        }
                    }
                }
                else
                {
                    // Fallback for a token that is still empty after the initial check: one more
                    // login. The create runs only if that produces a non-empty token.
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateUserMsTeams");
                        if (response != "Unauthorized")
                        {
                            JObject o = JObject.Parse(response);
                            if (o["id"] != null)
                            {
                                immutableId = o["id"].ToString();
                                url = CraeteUserTeamsURL + "/" + o["id"] + "/assignLicense";
                                detail = rss.GetMsTeamStream("AssignLicense");
                                response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                            }
                        }
                    }
                }

                // The id's ASCII bytes are Base64-encoded, so "abc" becomes "YWJj". The one-item
                // list serializes to [{"ImmutableId":"YWJj"}]. Stripping backslashes and square
                // brackets leaves {"ImmutableId":"YWJj"}, which is logged together with the plain
                // id.
                if (!string.IsNullOrEmpty(immutableId))
                {
                    try
                    {
                        byte[] encbuff = System.Text.Encoding.ASCII.GetBytes(immutableId);
                        String immutableIdBase64 = Convert.ToBase64String(encbuff);
                        TeamsViewModel.immutableIdModel res2 = new TeamsViewModel.immutableIdModel();
                        List<TeamsViewModel.immutableIdModel> resp2 = new List<TeamsViewModel.immutableIdModel>();
                        res2.ImmutableId = immutableIdBase64;
                        resp2.Add(res2);
                        response2 = jsonSerializer.Serialize(resp2).ToString().Replace(@"\", "").Replace("[", "");
                        response2 = response2.Replace("]", "");
                        ls.InsertMsTeamsLog("UserCreationImmutableId", "MsTeams", response2, immutableId, "");
                    }
                    catch (Exception ex)
                    {
                        // A failure in the encoding step is logged with the plain id. response2
                        // then stays "" and the create reply is still returned.
                        ls.InsertMsTeamsLog("UserCreationImmutableId", "MsTeams", "ImmutableId-" + immutableId, ex.ToString(), "");
                    }
                }
                // The result joins two texts with no separator: the create reply followed directly
                // by the ImmutableId object, or just the create reply when no id came back.
                return response + response2;
            }
        }
        /// <summary>
        /// PATCHes the user named by the UserId header with the caller's body. When that body sets
        /// accountEnabled to false, it follows up with calls that end the user's sessions and
        /// refresh tokens, and it returns only the PATCH reply.
        /// </summary>
        public string UpdateUserMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            ExLog ls = new ExLog();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string response1 = "";
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                // This second base URL is used only for the session and token calls made after
                // disabling an account. It can point at a different root from the user collection
                // URL.
                string InvalidateAllRefreshTokensMsTeamsURL = System.Configuration.ConfigurationManager.AppSettings["InvalidateAllRefreshTokensMsTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                // The header comes from the current WCF web request. A missing UserId header
                // yields null, and concatenating null adds nothing, so the URL becomes the base
                // followed by a trailing "/".
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                url = CraeteUserTeamsURL + "/" + MsStream;
                methodtype = "PATCH";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateUserMsTeams");
                    // After a PATCH that did not return "Unauthorized", the request body, not the
                    // reply, is parsed to decide whether sign-ins must be cut off. A body without
                    // accountEnabled makes the indexer return null, and ToString then throws,
                    // which the outer catch logs.
                    if (response != "Unauthorized")
                    {
                        try
                        {
                            JObject o = JObject.Parse(detail);
                            string accountEnabled = o["accountEnabled"].ToString();
                            // The comparison ignores case because a JSON boolean false comes out
                            // of ToString() as "False", while the string "false" comes out
                            // unchanged. Both disable paths are therefore covered.
                            if (!string.IsNullOrEmpty(accountEnabled) && accountEnabled.ToLower() == "false")
                            {
                                methodtype = "POST";
                                url = CraeteUserTeamsURL + "/" + MsStream + "/revokeSignInSessions";
                                string response2 = "";
                                try
                                {
                                    // On this branch the session call goes to the
                                    // InvalidateAllRefreshTokensMsTeamsURL base with
                                    // "/revokeSignInSessions", replacing the URL assigned just
                                    // above. It is sent as POST with an empty body and retried
                                    // once on "Unauthorized".
                                    url = InvalidateAllRefreshTokensMsTeamsURL + "/" + MsStream + "/revokeSignInSessions";
                                    response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "InvalidateAllRefreshTokensMsTeams");
                                    if (response1 == "Unauthorized")
                                    {
                                        sl.login();
                                        lres = sfdr.GetAuthorisedData(Auth);
                                        authorisation = "Bearer " + lres.access_token;
                                        response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "InvalidateAllRefreshTokensMsTeams");
                                    }
                                }
                                catch (Exception exs)
                                {
                                    // The log entry holds the operation name, "MsTeams", the URL
                                    // joined with str (the stream's type name), and the full
                                    // exception text.
                                    ls.InsertMsTeamsLog("InvalidateAllRefreshTokensMsTeams", "MsTeams", url + "-" + str, exs.ToString(), "");
                                }
                                if (response2 == "Unauthorized")
                                {
                                    sl.login();
                                    lres = sfdr.GetAuthorisedData(Auth);
                                    authorisation = "Bearer " + lres.access_token;
                                    response2 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "RevokeSignInSessionsMsTeams");
                                    try
                                    {
                                        url = InvalidateAllRefreshTokensMsTeamsURL + "/" + MsStream + "/invalidateAllRefreshTokens";
                                        response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "InvalidateAllRefreshTokensMsTeams");
                                    }
                                    catch (Exception exs)
                                    {
                                        ls.InsertMsTeamsLog("InvalidateAllRefreshTokensMsTeams", "MsTeams", url + "-" + str, exs.ToString(), "");
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches the parse failure for a body without accountEnabled, and any
                            // other exception in the follow-up block. The PATCH reply in response
                            // is kept and returned as it is.
                            ls.InsertMsTeamsLog("RevokeSignInSessionsMsTeams", "MsTeams", url + "-" + str, ex.ToString(), "");
                        }
                    }
                    // When the first PATCH came back "Unauthorized", url and methodtype still hold
                    // the PATCH values, so the retry repeats the same PATCH with the new token
                    // before the disable follow-up.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateUserMsTeams");
                        if (response != "Unauthorized")
                        {
                            try
                            {
                                JObject o = JObject.Parse(detail);
                                string accountEnabled = o["accountEnabled"].ToString();
                                if (!string.IsNullOrEmpty(accountEnabled) && accountEnabled.ToLower() == "false")
                                {
                                    methodtype = "POST";
                                    url = CraeteUserTeamsURL + "/" + MsStream + "/revokeSignInSessions";
                                    // On this path the revoke call uses the user collection base,
                                    // unlike the first branch, and is followed by
                                    // invalidateAllRefreshTokens at the other configured base.
                                    // Both replies stay local to the method.
                                    string response2 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "RevokeSignInSessionsMsTeams");
                                    try
                                    {
                                        url = InvalidateAllRefreshTokensMsTeamsURL + "/" + MsStream + "/invalidateAllRefreshTokens";
                                        response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "InvalidateAllRefreshTokensMsTeams");
                                    }
                                    catch (Exception exs)
                                    {
                                        ls.InsertMsTeamsLog("InvalidateAllRefreshTokensMsTeams", "MsTeams", url + "-" + str, exs.ToString(), "");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
                else
                {
                    // Fallback login for an empty token. It runs the same PATCH-then-disable
                    // sequence as the retry path, and only if the new token is non-empty.
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateUserMsTeams");
                        if (response != "Unauthorized")
                        {
                            try
                            {
                                JObject o = JObject.Parse(detail);
                                string accountEnabled = o["accountEnabled"].ToString();
                                if (!string.IsNullOrEmpty(accountEnabled) && accountEnabled.ToLower() == "false")
                                {
                                    methodtype = "POST";
                                    url = CraeteUserTeamsURL + "/" + MsStream + "/revokeSignInSessions";
                                    string response2 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "RevokeSignInSessionsMsTeams");
                                    try
                                    {
                                        url = InvalidateAllRefreshTokensMsTeamsURL + "/" + MsStream + "/invalidateAllRefreshTokens";
                                        response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, "", LKey, "InvalidateAllRefreshTokensMsTeams");
                                    }
                                    catch (Exception exs)
                                    {
                                        ls.InsertMsTeamsLog("InvalidateAllRefreshTokensMsTeams", "MsTeams", url + "-" + str, exs.ToString(), "");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
                
                // The caller sees only the PATCH reply. Session and token calls affect the remote
                // account, but their outcomes are not reported back.
                return response;
            }
        }
        /// <summary>
        /// Sends DELETE to the user URL built from the UserId header and returns the reply text.
        /// The request body is still read and passed along as the payload.
        /// </summary>
        public string DeleteUserMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // For a base ending in "/users" and a UserId header "u1", the target ends in
                // "/users/u1". An empty stream gives an empty detail string for the DELETE.
                url = CraeteUserTeamsURL + "/" + MsStream;
                methodtype = "DELETE";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteUserMsTeams");
                    // One retry after "Unauthorized", with a token re-read after login. A second
                    // "Unauthorized" is returned to the caller as the literal text.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteUserMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteUserMsTeams");
                    }
                }
                
                return response;
            }
        }
        /// <summary>
        /// Creates a group from the caller's body, then PUTs a team onto it using a stored
        /// template. It then starts a background thread that adds channels named by a stored list,
        /// and it returns only the group creation reply.
        /// </summary>
        public string CreateGroup(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                // The setting name has the same spelling in every handler that uses it, so
                // renaming it in configuration requires changing every occurrence.
                string CraeteGrouprURL = System.Configuration.ConfigurationManager.AppSettings["CraeteGroupTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                url = CraeteGrouprURL;
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateGroupMsTeams");
                    if (response != "Unauthorized")
                    {
                        // The group reply is parsed outside the try that follows, so a non-JSON
                        // reply throws out of CreateGroup instead of being swallowed.
                        JObject o = JObject.Parse(response);
                        try
                        {
                            if (o["id"] != null)
                            {
                                string response1 = "";
                                // The team step PUTs to the group URL, the group's id and "/team".
                                // For a base ending in "/groups" and id "g1", the URL ends in
                                // "/groups/g1/team". The body comes from the data layer under
                                // "CreateTeamsJson".
                                url = CraeteGrouprURL + "/" + o["id"] + "/team";
                                methodtype = "PUT";
                                contenttype = "application/json";
                                authorisation = "Bearer " + lres.access_token;
                                detail = detail = dr1.GetMsTeamStream("CreateTeamsJson");
                                
                                try
                                {
                                    // The team reply in response1 is not inspected, and an
                                    // exception here is swallowed. The channel step below
                                    // therefore runs whether or not this PUT succeeded.
                                    response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                                }
                                catch (Exception ex)
                                {

                                }
                                // The channels URL is built from the id in the group reply held in
                                // response. The team PUT's reply plays no part in choosing the
                                // target.
                                JObject o1 = JObject.Parse(response);
                                if (o1["id"] != null)
                                {
                                    System.Threading.ThreadStart issh = null;
                                    // GraphHost must end with a slash, because "v1.0/teams/..." is
                                    // appended directly. A host value "h/" gives
                                    // "h/v1.0/teams/g1/channels".
                                    url = System.Configuration.ConfigurationManager.AppSettings["GraphHost"] + "v1.0/teams/" + o1["id"] + "/channels";
                                    methodtype = "POST";
                                    contenttype = "application/json";
                                    authorisation = "Bearer " + lres.access_token;
                                    WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                                    var requestHeader = cc.IncomingRequest;
                                    // The Stream header is a lookup key, not a body. It is read
                                    // here on the request thread, and the plain string is captured
                                    // for the worker, which passes it to GetMsTeamStream.
                                    string MsStream = requestHeader.Headers["Stream"];
                                    try
                                    {
                                        // The lambda captures these locals, and the thread is
                                        // started without Join, so CreateGroup returns while
                                        // channels are still being created. This try covers only
                                        // thread creation and Start; exceptions thrown later
                                        // inside the thread are not caught here.
                                        if (issh == null) { issh = () => CreateChannelwithGroup(MsStream, url, methodtype, contenttype, authorisation, LKey); };
                                        Thread IssueThread = new Thread(issh);
                                        IssueThread.Start();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    // If the group POST itself returned "Unauthorized", the group, team and
                    // channel sequence is repeated in full after one login, using the re-read
                    // token.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateGroupMsTeams");
                        if (response != "Unauthorized")
                        {
                            JObject o = JObject.Parse(response);
                            try
                            {
                                if (o["id"] != null)
                                {
                                    string response1 = "";
                                    url = CraeteGrouprURL + "/" + o["id"] + "/team";
                                    methodtype = "PUT";
                                    contenttype = "application/json";
                                    authorisation = "Bearer " + lres.access_token;
                                    // Both retry and fallback paths replace detail with the stored
                                    // team template before the PUT, in the same way as the first
                                    // branch.
                                    detail = dr1.GetMsTeamStream("CreateTeamsJson");

                                    try
                                    {
                                        response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    JObject o1 = JObject.Parse(response);
                                    if (o1["id"] != null)
                                    {
                                        System.Threading.ThreadStart issh = null;
                                        url = System.Configuration.ConfigurationManager.AppSettings["GraphHost"] + "v1.0/teams/" + o1["id"] + "/channels";
                                        methodtype = "POST";
                                        contenttype = "application/json";
                                        authorisation = "Bearer " + lres.access_token;
                                        WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                                        var requestHeader = cc.IncomingRequest;
                                        string MsStream = requestHeader.Headers["Stream"];
                                        try
                                        {
                                            if (issh == null) { issh = () => CreateChannelwithGroup(MsStream, url, methodtype, contenttype, authorisation, LKey); };
                                            Thread IssueThread = new Thread(issh);
                                            IssueThread.Start();
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
                else
                {
                    // Fallback when the token is empty: one more login. The whole group, team and
                    // channel sequence runs only if that login produces a non-empty token.
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateGroupMsTeams");
                        // This branch parses the group reply without first comparing it to
                        // "Unauthorized". A non-JSON reply throws before the try below is reached.
                        JObject o = JObject.Parse(response);
                        try
                        {
                            if (o["id"] != null)
                            {
                                string response1 = "";
                                url = CraeteGrouprURL + "/" + o["id"] + "/team";
                                methodtype = "PUT";
                                contenttype = "application/json";
                                authorisation = "Bearer " + lres.access_token;
                                detail = detail = dr1.GetMsTeamStream("CreateTeamsJson");

                                try
                                {
                                    response1 = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                                }
                                catch (Exception ex)
                                {

                                }
                                JObject o1 = JObject.Parse(response);
                                if (o1["id"] != null)
                                {
                                    System.Threading.ThreadStart issh = null;
                                    url = System.Configuration.ConfigurationManager.AppSettings["GraphHost"] + "v1.0/teams/" + o1["id"] + "/channels";
                                    methodtype = "POST";
                                    contenttype = "application/json";
                                    authorisation = "Bearer " + lres.access_token;
                                    WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                                    var requestHeader = cc.IncomingRequest;
                                    string MsStream = requestHeader.Headers["Stream"];
                                    try
                                    {
                                        if (issh == null) { issh = () => CreateChannelwithGroup(MsStream, url, methodtype, contenttype, authorisation, LKey); };
                                        Thread IssueThread = new Thread(issh);
                                        IssueThread.Start();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
                // Only the group creation reply is returned. The team and channel results are not
                // reflected in it, and the channel threads may still be running.
                return response;
            }
        }
        /// <summary>
        /// POSTs the caller's body to the configured team-creation URL through CallMethodTeam,
        /// retrying once on "Unauthorized".
        /// </summary>
        public string CreateTeam(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                url = CraeteTeamsURL;
                methodtype = "POST";
                contenttype = "application/json";
                // This handler passes the token alone, without the "Bearer " prefix that every
                // CallMethod-based handler adds, and sends it through CallMethodTeam rather than
                // CallMethod.
                authorisation = lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethodTeam(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = lres.access_token;
                        // The retry also passes the bare token, keeping it consistent with the
                        // first attempt.
                        response = sl.CallMethodTeam(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = lres.access_token;
                        response = sl.CallMethodTeam(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");   
                    }
                }
                
                return response;
            }
        }
        /// <summary>
        /// POSTs the caller's body as a new channel under the team named by the TeamId header. The
        /// ListChannel and ChatMessage handlers instead read a header spelled TeamsId.
        /// </summary>
        public string CreateChannel(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                // CraeteGroupTeamsURL is read here but the channels URL is built from GraphHost.
                // GraphHost must therefore end with a slash, so that "v1.0/teams/" joins
                // correctly.
                string CraeteGroupTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteGroupTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string TeamsId = requestHeader.Headers["TeamId"];
                // With GraphHost "h/" and TeamId "t1", the target is "h/v1.0/teams/t1/channels". A
                // missing header leaves "h/v1.0/teams//channels".
                url = System.Configuration.ConfigurationManager.AppSettings["GraphHost"] + "v1.0/teams/" + TeamsId + "/channels";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateTeam");
                    }
                }
                
                return response;
            }
        }
        /// <summary>
        /// PATCHes the group named by the GroupId header with the caller's body. The URL names only
        /// the group, so any member changes must come in that body.
        /// </summary>
        public string AddMemberGroup(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteGrouprURL = System.Configuration.ConfigurationManager.AppSettings["CraeteGroupTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string GroupId = requestHeader.Headers["GroupId"];
                // For a base ending in "/groups" and GroupId "g1", the target ends in
                // "/groups/g1". The same body goes to both the first attempt and the retry.
                url = CraeteGrouprURL + "/" + GroupId;
                methodtype = "PATCH";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddMemberGroup");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddMemberGroup");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddMemberGroup");
                    }
                }
                
                return response;
            }
        }
        /// <summary>
        /// Removes one member from a group by sending DELETE to the member reference. Both the
        /// group id and the user id come from request headers.
        /// </summary>
        public string RemoveMemberGroup(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteGrouprURL = System.Configuration.ConfigurationManager.AppSettings["CraeteGroupTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string GroupId = requestHeader.Headers["GroupId"];
                string UserId = requestHeader.Headers["UserId"];
                // "$ref" is a plain C# string literal, not interpolation, so it reaches the URL
                // unchanged. GroupId "g1" and UserId "u1" give ".../g1/members/u1/$ref".
                url = CraeteGrouprURL + "/" + GroupId+"/members/"+ UserId + "/$ref";
                methodtype = "DELETE";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RemoveMemberGroup");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RemoveMemberGroup");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RemoveMemberGroup");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Runs on a background thread started by CreateGroup. It turns a stored comma-separated
        /// list into one channel-creation request per name, all sent to the same url with the
        /// caller's captured token.
        /// </summary>
        public void CreateChannelwithGroup(string MsStream,string url, string methodtype, string contenttype, string authorisation, string MsTeamsLKey)
        {
            MsTeamsDr dr = new MsTeamsDr();
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            string[] MsStreams = new string[] { "" };
            // GetMsTeamStream returns the list stored under the key from the Stream header, so
            // "General,Maths" yields two channels. Split does not trim, so "General, Maths" gives
            // a second name with a leading space, and an empty string yields one request with an
            // empty name.
            var aa1 = dr.GetMsTeamStream(MsStream);
            MsStreams = aa1.Split(',');
            
            foreach (string MsStream1 in MsStreams)
            {
                System.Threading.ThreadStart issh = null;
                TeamsViewModel.CreateChannel res = new TeamsViewModel.CreateChannel();
                // Each channel uses its name as both display name and description.
                res.displayName = MsStream1;
                res.description = MsStream1;
                var ccReqJson = jsonSerializer.Serialize(res);
                try
                {
                    // ccReqJson is declared inside the loop, so each lambda captures that
                    // iteration's JSON and not the last one. The reply from CallMethod is
                    // discarded.
                    if (issh == null) { issh = () => sl.CallMethod(url, methodtype, contenttype, authorisation, ccReqJson, MsTeamsLKey, "CreateChannel"); };
                    Thread IssueThread = new Thread(issh);
                    // The sleep runs on this worker before each Start, so requests start three
                    // seconds apart: three names take about nine seconds before the last request
                    // begins. The loop has no Unauthorized retry, so every request uses the token
                    // captured in CreateGroup.
                    Thread.Sleep(3000);
                    IssueThread.Start();
                }
                catch (Exception ex)
                {

                }
            }

        }
        /// <summary>
        /// POSTs the caller's body to the assignLicense action of the user named by the UserId
        /// header. UserCreation performs the same call with a stored body for users it has just
        /// created.
        /// </summary>
        public string AssignLicenseMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // For a base ending in "/users" and UserId "u1", the target ends in
                // "/users/u1/assignLicense".
                url = CraeteUserTeamsURL + "/" + MsStream + "/assignLicense";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                    // An "Unauthorized" reply triggers one login, a token re-read and a single
                    // repeat of the same POST. Any other reply, including other error text, is
                    // returned as it is.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AssignLicenseMsTeams");
                    }
                }
                return response;
            }
        }
        /// <summary>
        /// POSTs to the revokeSignInSessions action for the user named by the UserId header. The
        /// caller's body is forwarded, and the reply is returned as text.
        /// </summary>
        public string RevokeSignInSessionsMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // This handler builds on the user collection base. The automatic revoke inside
                // UpdateUserMsTeams's first branch uses the InvalidateAllRefreshTokensMsTeamsURL
                // base instead.
                url = CraeteUserTeamsURL + "/" + MsStream + "/revokeSignInSessions";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RevokeSignInSessionsMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RevokeSignInSessionsMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "RevokeSignInSessionsMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// POSTs to the archive action of the team named by the TeamId header, using the
        /// ArchiveMsTeamsURL base, and returns the reply text.
        /// </summary>
        public string ArchiveMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                // The local keeps the user-URL variable name, but its value here is the archive
                // base setting.
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["ArchiveMsTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["TeamId"];
                // For an archive base ending in "/teams" and TeamId "t1", the target ends in
                // "/teams/t1/archive".
                url = CraeteUserTeamsURL + "/" + MsStream + "/archive";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ArchiveMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ArchiveMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ArchiveMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// POSTs to the invalidateAllRefreshTokens action for the user named by the UserId header,
        /// using its own configured base, and returns the reply text.
        /// </summary>
        public string InvalidateAllRefreshTokensMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["InvalidateAllRefreshTokensMsTeamsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // For a base ending in "/users" and UserId "u1", the target ends in
                // "/users/u1/invalidateAllRefreshTokens".
                url = CraeteUserTeamsURL + "/" + MsStream + "/invalidateAllRefreshTokens";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "InvalidateAllRefreshTokensMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "InvalidateAllRefreshTokensMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "InvalidateAllRefreshTokensMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Forwards the caller's body unchanged as a subscription request to SubscriptionsURL.
        /// Unlike SubscriptionsFromProc, it neither stores nor renews anything.
        /// </summary>
        public string Subscriptions(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr dr1 = new MsTeamsDr();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["SubscriptionsURL"].ToString();

                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                url = CraeteUserTeamsURL;
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // The reply is returned as text without parsing, so nothing about the created
                    // subscription is recorded locally.
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "Subscriptions");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "Subscriptions");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "Subscriptions");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// POSTs the caller's body to a password reset for the user named by the UserId header,
        /// under the ResetPasswordMsTeamsURL base.
        /// </summary>
        public string ResetPasswordMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            ExLog ls = new ExLog();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string response1 = "";
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["ResetPasswordMsTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // A user's password method has the same id for every user.
                url = CraeteUserTeamsURL+"/"+ MsStream+"/authentication/passwordMethods/28c10230-6103-485e-b985-444c60001490/resetPassword";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // The body is forwarded as it is, so any new password or reset options must
                    // already be in the caller's JSON.
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ResetPasswordMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ResetPasswordMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ResetPasswordMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Fetches one call record by id, expanding its sessions and their segments, and returns
        /// the JSON text. The id is read from the header named UserId.
        /// </summary>
        public string GetCommunicationCallrecord(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            ExLog ls = new ExLog();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string response1 = "";
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                // The query asks for sessions and, inside each session, its segments in a single
                // reply. Both contenttype and the body stay empty for this GET.
                url= System.Configuration.ConfigurationManager.AppSettings["GraphHost"] + "v1.0/communications/callRecords/"+ MsStream+ "?$expand=sessions($expand=segments)";
                methodtype = "GET";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // GET requests go through CallMethodGet with an empty payload, and the stream
                    // content is not used.
                    response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetCommunicationCallrecord");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetCommunicationCallrecord");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetCommunicationCallrecord");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// POSTs the caller's body to the owners reference of the group named by the GroupId
        /// header, after a fixed pause on the main path.
        /// </summary>
        public string AddOwnerMemberGroup(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteGrouprURL = System.Configuration.ConfigurationManager.AppSettings["CraeteGroupTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string GroupId = requestHeader.Headers["GroupId"];
                // GroupId "g1" gives ".../g1/owners/$ref", with "$ref" as a literal path segment.
                url = CraeteGrouprURL + "/" + GroupId+ "/owners/$ref";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    // The ten-second pause blocks the request thread before the first call. It
                    // applies only when a token was found at the start; the fallback login path
                    // below sends at once.
                    System.Threading.Thread.Sleep(10000);
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddOwnerMemberGroup");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddOwnerMemberGroup");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "AddOwnerMemberGroup");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Takes no input and keeps one change-notification subscription for call records alive.
        /// With no stored id it creates one and stores its id and expiry; with a stored id it
        /// PATCHes a new expiry and stores the returned one. The return value is the last reply, or
        /// "".
        /// </summary>
        public string SubscriptionsFromProc()
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            MsTeamsDr dr = new MsTeamsDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            MsTeamsDr rss = new MsTeamsDr();
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            ExLog ls = new ExLog();
            TeamsViewModel.CreateSubscriptions res = new TeamsViewModel.CreateSubscriptions();
            List<TeamsViewModel.CreateSubscriptions> resp = new List<TeamsViewModel.CreateSubscriptions>();
            String NotificationOnlyIPAddress = System.Configuration.ConfigurationManager.AppSettings["NotificationURL"].ToString();
            string detail = "";
            string id = "";
            string id1 = "";
            // The id stored under "Subscriptions" decides the branch: empty or null means create,
            // anything else means renew.
            string ActionInfoId = rss.GetMsTeamSubscriptionId("Subscriptions");
            string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
            string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
            string CraeteEventTeamsURL = System.Configuration.ConfigurationManager.AppSettings["SubscriptionsURL"].ToString();
            lres = sfdr.GetAuthorisedData(Auth);
            if (lres.access_token == "" || lres.access_token == null)
            {
                sl.login();
                lres = sfdr.GetAuthorisedData(Auth);
            }
            if (string.IsNullOrEmpty(ActionInfoId))
            {
                try
                {
                    // The subscription covers created and updated call records and is delivered to
                    // the NotificationURL setting.
                    res.changeType = "created,updated";
                    res.notificationUrl = NotificationOnlyIPAddress;
                    res.resource = "/communications/callRecords";
                    // The expiry is local now plus 2 days plus 22 hours, 70 hours in all,
                    // converted to UTC. For example, day 1 09:00 local in a UTC+5 zone becomes day
                    // 4 07:00 local, then day 4 02:00 UTC, written as "T02:00:00.0000000Z". The
                    // seven zeros are literal, so sub-second parts are always zero.
                    DateTime dts = DateTime.Now;
                    dts = dts.AddDays(2);
                    DateTime dft = dts.AddHours(22);
                    DateTime utcDateTime = TimeZoneInfo.ConvertTimeToUtc(dft, TimeZoneInfo.Local);
                    string formattedDateTime = utcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.0000000Z", System.Globalization.CultureInfo.InvariantCulture);
                    res.expirationDateTime = formattedDateTime;
                    res.clientState = "SecretClientState";
                    resp.Add(res);
                    // Serializing a one-item list and then removing every "[", "]" and backslash
                    // leaves a single JSON object. The removal applies to the whole text, so
                    // brackets or escape sequences inside field values are stripped as well.
                    detail = jsonSerializer.Serialize(resp).ToString().Replace(@"\", "").Replace("[", "").Replace("]", "");
                }
                catch (Exception ex)
                {
                    // A failure while building the payload is logged, but the POST still goes
                    // ahead with detail as it stood, which may be "".
                    ls.InsertMsTeamsLog("SubscriptionsFromProc", "MsTeams", "SubscriptionsFromProc", ex.ToString(), "");
                }
                url = CraeteEventTeamsURL;
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "SubscriptionsFromProc");
                    if (response != "Unauthorized")
                    {
                        JObject o = JObject.Parse(response);
                        if (o["id"] != null)
                        {
                            ActionInfoId = o["id"].ToString();
                            id1 = o["expirationDateTime"].ToString();
                            // Storing the new id and its expirationDateTime makes the next call
                            // take the renewal branch instead of creating a second subscription.
                            rss.InsertMsTeamSubscriptionId("Subscriptions", ActionInfoId, id1);
                        }
                    }
                    // After "Unauthorized", one login and one retry follow, and the reply is
                    // parsed and stored in the same way as above.
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "SubscriptionsFromProc");
                        JObject o = JObject.Parse(response);
                        if (o["id"] != null)
                        {
                            ActionInfoId = o["id"].ToString();
                            id1 = o["expirationDateTime"].ToString();
                            rss.InsertMsTeamSubscriptionId("Subscriptions", ActionInfoId, id1);
                        }
                    }
                }
                else
                {
                    // Fallback when the token is empty: one more login. Creation and storage run
                    // only if that produces a token.
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "SubscriptionsFromProc");

                        JObject o = JObject.Parse(response);
                        if (o["id"] != null)
                        {
                            ActionInfoId = o["id"].ToString();
                            id1 = o["expirationDateTime"].ToString();
                            rss.InsertMsTeamSubscriptionId("Subscriptions", ActionInfoId, id1);
                        }
                    }
                }
            }
            else
            {
                // Renewal sends only a new expiry, built the same way as above (70 hours ahead,
                // converted to UTC), as a single object with brackets and backslashes removed.
                id = "";
                TeamsViewModel.UpdateSubscriptions res1 = new TeamsViewModel.UpdateSubscriptions();
                List<TeamsViewModel.UpdateSubscriptions> resp1 = new List<TeamsViewModel.UpdateSubscriptions>();
                DateTime dts = DateTime.Now;
                dts = dts.AddDays(2);
                DateTime dft = dts.AddHours(22);
                DateTime utcDateTime = TimeZoneInfo.ConvertTimeToUtc(dft, TimeZoneInfo.Local);
                string formattedDateTime = utcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.0000000Z", System.Globalization.CultureInfo.InvariantCulture);
                res1.expirationDateTime = formattedDateTime;
                resp1.Add(res1);
                id = jsonSerializer.Serialize(resp1).ToString().Replace(@"\", "").Replace("[", "").Replace("]", "");
                // The stored subscription id is appended to SubscriptionsURL to address the
                // existing subscription.
                url = CraeteEventTeamsURL + "/" + ActionInfoId;
                methodtype = "PATCH";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;

                // The renewal has no fallback login. If the token is empty here, nothing is sent
                // and the method returns "".
                if (lres.access_token != "")
                {
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, id, LKey, "SubscriptionsFromProc");
                    if (response != "Unauthorized")
                    {
                        JObject o = JObject.Parse(response);
                        if (o["expirationDateTime"] != null)
                        {
                            id1 = o["expirationDateTime"].ToString();
                            // The stored expiry is replaced only when the reply carries
                            // expirationDateTime, so an error reply leaves the old value in place.
                            rss.UpdateMsTeamSubscriptionId(ActionInfoId, id1);
                        }
                    }
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, id, LKey, "SubscriptionsFromProc");

                        JObject o = JObject.Parse(response);
                        if (o["expirationDateTime"] != null)
                        {
                            id1 = o["expirationDateTime"].ToString();
                            rss.UpdateMsTeamSubscriptionId(ActionInfoId, id1);
                        }
                    }
                }
            }
            // Returns the last remote reply from whichever branch ran, or "" when no request was
            // sent.
            return response;
        }
        /// <summary>
        /// POSTs the caller's body as a calendar event for the user named by the UserId header. The
        /// whole flow runs inside a try that logs failures and returns whatever reply had arrived
        /// so far.
        /// </summary>
        public string CreateEventMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            ExLog ls = new ExLog();
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                try
                {
                    string detail = System.Text.Encoding.UTF8.GetString(outData);
                    // The raw body is logged with the marker "BeforeMSCall" before token lookup,
                    // so each request under the size limit is recorded even if a later step fails.
                    ls.InsertMsTeamsLog("CreateEventMsTeams", "MsTeams", detail, "BeforeMSCall", "");
                    string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                    string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                    string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token == "" || lres.access_token == null)
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                    }
                    WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                    var requestHeader = cc.IncomingRequest;
                    string MsStream = requestHeader.Headers["UserId"];
                    // For a base ending in "/users" and UserId "u1", the target ends in
                    // "/users/u1/events".
                    url = CraeteUserTeamsURL + "/" + MsStream + "/events";
                    methodtype = "POST";
                    contenttype = "application/json";
                    authorisation = "Bearer " + lres.access_token;
                    if (lres.access_token != "")
                    {
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateEventMsTeams");
                        if (response == "Unauthorized")
                        {
                            sl.login();
                            lres = sfdr.GetAuthorisedData(Auth);
                            authorisation = "Bearer " + lres.access_token;
                            response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateEventMsTeams");
                        }
                    }
                    else
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        if (lres.access_token != "")
                        {
                            authorisation = "Bearer " + lres.access_token;
                            response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "CreateEventMsTeams");
                        }
                    }

                    return response;
                }
                catch (Exception ex)
                {
                    // Any exception, including a missing configuration key or header context, is
                    // logged here. The method then returns response, which is "" unless a call had
                    // already completed.
                    ls.InsertMsTeamsLog("CreateEventMsTeams", "MsTeams", "CreateEventMsTeams", ex.ToString(), "");
                    return response;
                }
            }
        }
        /// <summary>
        /// PATCHes one event, addressed by the UserId and EventId headers, with the caller's body,
        /// and returns the reply text.
        /// </summary>
        public string UpdateEventMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                string EventId = requestHeader.Headers["EventId"];
                // UserId "u1" and EventId "e1" give ".../u1/events/e1". A missing EventId leaves
                // the URL ending in "/events/", which then addresses the collection instead of one
                // event.
                url = CraeteUserTeamsURL + "/" + MsStream + "/events/"+ EventId;
                methodtype = "PATCH";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateEventMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateEventMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "UpdateEventMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Sends DELETE for one event addressed by the UserId and EventId headers, with the request
        /// body attached, and returns the reply text.
        /// </summary>
        public string DeleteEventMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserId"];
                string EventId = requestHeader.Headers["EventId"];
                // The URL is built the same way as in UpdateEventMsTeams, so both handlers need
                // the same two headers.
                url = CraeteUserTeamsURL + "/" + MsStream + "/events/"+ EventId;
                methodtype = "DELETE";
                contenttype = "application/json";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteEventMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteEventMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "DeleteEventMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Posts the caller's body as a message to a channel, using a token from LoginWithUser
        /// instead of the stored record that the other handlers read.
        /// </summary>
        public string ChatMessageChannelMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            string Auth = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string AuthKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["ChatMesgChannelTeamsURL"].ToString();
                // LoginWithUser is called on every request and its return value is used directly
                // as the token. Emptiness is tested with IsNullOrEmpty, so null and "" both lead
                // to the fallback login.
                Auth = sl.LoginWithUser();
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string TeamsId = requestHeader.Headers["TeamsId"];
                string ChannelId = requestHeader.Headers["ChannelId"];
                // TeamsId "t1" and ChannelId "c1" give ".../teams/t1/channels/c1/messages" under
                // the ChatMesgChannelTeamsURL base.
                url = CraeteUserTeamsURL + "/teams/" + TeamsId + "/channels/" + ChannelId + "/messages";
                methodtype = "POST";
                contenttype = "application/json";
                authorisation = "Bearer " + Auth;
                if (!string.IsNullOrEmpty(Auth))
                {
                    response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ChatMessageChannelMsTeams");
                    // On "Unauthorized", LoginWithUser runs again and the message is resent once
                    // with the new token.
                    if (response == "Unauthorized")
                    {
                        Auth = sl.LoginWithUser();
                        authorisation = "Bearer " + Auth;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ChatMessageChannelMsTeams");
                    }
                }
                else
                {
                    Auth = sl.LoginWithUser();
                    if (!string.IsNullOrEmpty(Auth))
                    {
                        authorisation = "Bearer " + Auth;
                        response = sl.CallMethod(url, methodtype, contenttype, authorisation, detail, LKey, "ChatMessageChannelMsTeams");
                    }
                }
                return response;
            }
        }
        /// <summary>
        /// Lists the channels of the team named by the TeamsId header with a GET and returns the
        /// reply text.
        /// </summary>
        public string ListChannelMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            ExLog ls = new ExLog();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string response1 = "";
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["ListChannelMsTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string TeamsId = requestHeader.Headers["TeamsId"];
                // No slash is inserted before the team id, so ListChannelMsTeamsURL must end with
                // one. A base ending in "/teams/" and TeamsId "t1" give ".../teams/t1/channels".
                url = CraeteUserTeamsURL + TeamsId + "/channels";
                methodtype = "GET";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // The GET carries an empty body and an empty content type; the request stream
                    // is read only for the size check.
                    response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "ListChannelMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "ListChannelMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "ListChannelMsTeams");
                    }
                }

                return response;
            }
        }
        /// <summary>
        /// Fetches one user by the value of the UserPrincipalName header and returns the reply
        /// text.
        /// </summary>
        public string GetUserMsTeams(System.IO.Stream data)
        {
            string response = "";
            string url = "";
            string methodtype = "";
            string contenttype = "";
            string authorisation = "";
            string str = "";
            bool postResponse = true;
            BFLDr dr = new BFLDr();
            SalesForceDR sfdr = new SalesForceDR();
            string AuthPassword = string.Empty;
            string AuthId = string.Empty;
            string ServerType = string.Empty;
            ApiComUtil ecu = new ApiComUtil();
            byte[] outData = ecu.get1MbBytes(data);
            LoginResponseObject lres = new LoginResponseObject();
            MsTeamsAuthenticationcs sl = new MsTeamsAuthenticationcs();
            ExLog ls = new ExLog();
            if (outData.Length > 1000000)
            {
                postResponse = false;
                return string.Empty;
            }
            else
            {
                string response1 = "";
                string detail = System.Text.Encoding.UTF8.GetString(outData);
                string Auth = System.Configuration.ConfigurationManager.AppSettings["MsTeamsAuth"].ToString();
                string LKey = System.Configuration.ConfigurationManager.AppSettings["MsTeamsClientSecret"].ToString();
                string CraeteUserTeamsURL = System.Configuration.ConfigurationManager.AppSettings["CraeteUserTeamsURL"].ToString();
                lres = sfdr.GetAuthorisedData(Auth);
                if (lres.access_token == "" || lres.access_token == null)
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                }
                WebOperationContext cc = System.ServiceModel.Web.WebOperationContext.Current;
                var requestHeader = cc.IncomingRequest;
                string MsStream = requestHeader.Headers["UserPrincipalName"];
                // The header value is appended to the user collection URL without encoding, so a
                // principal name such as "u1@x" appears in the path exactly as sent.
                url = CraeteUserTeamsURL + "/"+ MsStream;
                methodtype = "GET";
                authorisation = "Bearer " + lres.access_token;
                if (lres.access_token != "")
                {
                    str = data.ToString();
                    // An "Unauthorized" reply triggers one login and one repeat of the same GET.
                    // Any other reply, including a not-found error, is returned unchanged.
                    response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetUserMsTeams");
                    if (response == "Unauthorized")
                    {
                        sl.login();
                        lres = sfdr.GetAuthorisedData(Auth);
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetUserMsTeams");
                    }
                }
                else
                {
                    sl.login();
                    lres = sfdr.GetAuthorisedData(Auth);
                    if (lres.access_token != "")
                    {
                        str = data.ToString();
                        authorisation = "Bearer " + lres.access_token;
                        response = sl.CallMethodGet(url, methodtype, contenttype, authorisation, "", LKey, "GetUserMsTeams");
                    }
                }

                return response;
            }
        }
    }
}
