/*
 * Exposes cart, coupon, user, product and login operations by forwarding them as HTTP calls to a
 * remote API. Each operation gets a signed token from AuthenticationToken_GET, using a TB_API_NAME
 * name and the PostMessage base string. It builds the endpoint URL with URLUtils from one of the
 * path constants, then hands the body and token to one of the shared GET or POST helpers, which
 * write to ExLog and return the raw response text. The public Stream overloads first read and
 * deserialize a JSON request body, and three of them first check the caller's access token through
 * _auth. Most failures are caught and turned into text or status responses rather than thrown.
 */
using IxriDor.BussinessObject.LearnTron;
using IxriDor.BussinessObject.WizIq;
using IxriDor.Util;
using IxriDor.ViewModel;
using IxriDor.ViewModel.WizIq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Web.Services;

namespace IxriDor.BussinessObject.DorveFen.DorveFenApi
{
    public class DorveFenApi
    {
        /// <summary>
        /// Created once per instance in the constructor and used by the three entry points that
        /// take an AccessToken. When it rejects the token, they return the status built for code -1
        /// without reading the stream.
        /// </summary>
        public readonly IxriDor.Util.Authorization _auth = null;
        public DorveFenApi()
        {
            _auth = new IxriDor.Util.Authorization();
        }
        /// <summary>
        /// Base message handed to AuthenticationToken_GET on every call here. The add-to-cart,
        /// product create/update, activate and deactivate paths append the Unix seconds from
        /// GetTimestamp to it; the others pass it unchanged.
        /// </summary>
        private static String PostMessage = "POST/api/get/product/course?&accesskey=YOUR_ACCESS_KEY&timestamp=";
        /// <summary>
        /// Endpoint paths are passed to URLUtils to form the full URL. Paths ending in "?uid=" or
        /// "?email=" expect the caller to append the value directly, so it goes into the query
        /// string exactly as given.
        /// </summary>
        private static readonly string CREATEUSER = "/api/createuser";
        private static readonly string CREATEPRODUCT = "/api/create/product";
        private static readonly string UPDATEPRODUCT = "/api/update/product";
        private static readonly string ADDTOCART = "/api/addtocart?uid=";
        private static readonly string CARTLIST = "/api/getcartitems?uid=";
        private static readonly string REMOVEFROMCART = "/api/removecartitems?uid=";
        private static readonly string VALIDATECOUPEN = "/api/coupon/apply?uid=";
        private static readonly string ACTIVATEPRODUCT = "/api/offline/subscription";
        private static readonly string CREATEOFFLINELINKUSER = "/api/create/offlineuser";
        private static readonly string USERINFO = "/api/getuserinfo?email=";
        private static readonly string LOGIN = "/api/login/user";
        private static readonly string LOGINREDIRECT = "/api/login/redirect?uid=";
        /// <summary>
        /// Read once when the type is initialized, and Convert.ToInt32 turns a missing setting into
        /// 0. It becomes HttpWebRequest.Timeout, in milliseconds, for the two POST helpers only;
        /// GetData_GET, GetData_GET_USERINFO and CallMethod keep the default timeout.
        /// </summary>
        private static readonly int REQUEST_TIME_OUT = Convert.ToInt32(WebConfigurationManager.AppSettings["REQUEST_TIME_OUT"]);
        private static readonly string UpdatePSID = "/api/update/username";
        private static readonly string MapSSOUsername = "/api/map/ssousername";
        private static readonly string DEACTIVATEUSER = "/api/user/product/unsubscribe";


        /// <summary>
        /// After the token check, reads the whole body as JSON into ViewModel.CreateUser and passes
        /// it to the object overload, whose cast requires exactly that type.
        /// </summary>
        public string CreateUser(string AccessToken, Stream Data)
        {
            if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string outs = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                return outs;
            }
            else
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();
                ViewModel.CreateUser coupns = Newtonsoft.Json.JsonConvert.DeserializeObject<ViewModel.CreateUser>(fullreq);
                string product = CreateUser(coupns);
                return product;
            }
        }

        /// <summary>
        /// Posts the user to the remote create endpoint. When the reply parses as a non-empty JSON
        /// array, it also stores a local row that combines the submitted fields with the uid and
        /// LoginVia of the first returned element. The returned text combines the HTTP status from
        /// the POST helper with the response body.
        /// </summary>
        public string CreateUser(object parameters)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            string outputstring = "";
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.CREATEUSER.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(CREATEUSER, "POST");
            Tuple<string, int> findata = GetData_POST_CREATUSER(_API_URL, _AuthToken, parameters);
            List<ViewModel.CreateUser> cUser = null;
            // A reply that is not a JSON array, such as an error object or the exception message
            // from the helper, fails here, leaves cUser null and skips the local save.
            try
            {

                cUser = JsonConvert.DeserializeObject<List<ViewModel.CreateUser>>(findata.Item1.ToString());
            }
            catch (Exception)
            {
            }
            if (cUser != null)
            {
                if (cUser.Count > 0)
                {
                    SaveUser save = new SaveUser();
                    // The cast assumes the caller passed ViewModel.CreateUser; any other type
                    // throws InvalidCastException here, outside the try block.
                    ViewModel.CreateUser users = (ViewModel.CreateUser)parameters;
                    // The clone gives an empty table with the schema SaveUserToDataBase expects,
                    // so the column names below must match it.
                    DataTable dtUser = save.GetUserDataTableClone();
                    DataRow drUser = dtUser.NewRow();

                    drUser["Name"] = users.username;
                    drUser["Email"] = users.email;
                    drUser["Password"] = users.password;
                    drUser["Phone"] = users.mobile;
                    drUser["Class"] = users.Class;
                    drUser["Stream"] = users.stream;
                    drUser["Groups"] = users.groups;
                    drUser["UID"] = cUser[0].uid;
                    drUser["LoginVia"] = cUser[0].LoginVia;
                    drUser["FirstName"] = users.firstname;
                    drUser["LastName"] = users.lastname;
                    drUser["StateCode"] = users.statecode;
                    drUser["CentreCode"] = users.centrecode;
                    dtUser.Rows.Add(drUser);
                    save.SaveUserToDataBase(dtUser);
                }
            }

            if (!String.IsNullOrEmpty(findata.Item1))
            {
                // Removes tabs, carriage returns and line feeds so the body fits on one line, for
                // example "{\n\t\"uid\":5}" becomes "{\"uid\":5}"; spaces are kept.
                outputstring = Regex.Replace(findata.Item1, @"\t|\n|\r", "");
            }
            // Item2 is the status from the POST helper, and it is 0 when the request failed
            // without any HTTP response.
            return Util.HttpCodeResponse.CustomResponseWithCode(findata.Item2.ToString(), outputstring);

        }

        /// <summary>
        /// Looks a user up by the value appended to the "?email=" path (GetAutoLoginUrl passes an
        /// email) and returns the first element of the JSON array reply. An empty array, a
        /// non-array reply or any transport error ends in the catch, which logs and returns null.
        /// </summary>
        public static UserInfo GetUserInfo(string uid)
        {
            try
            {
                string _AuthToken = string.Empty;
                string _API_URL = string.Empty;
                UserInfo users = new UserInfo();
                _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.USERINFO.ToString(), PostMessage);
                _API_URL = URLUtils.GetAuthenticatedUrl(USERINFO + uid, "GET");
                Object findata = GetData_GET_USERINFO(_API_URL, _AuthToken);
                List<UserInfo> cUser = JsonConvert.DeserializeObject<List<UserInfo>>(findata.ToString());
                return cUser[0];
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog("GetUserInfo_" + MethodBase.GetCurrentMethod().Name, ex, "");
                return null;
            }
        }

        /// <summary>
        /// Plain GET with the token in an "authtoken" header. It returns the body text on success;
        /// on any exception it logs it and returns the initial empty object. In both cases the URL
        /// and whatever body was read go to the API log.
        /// </summary>
        private static object GetData_GET_USERINFO(string _API_URL, string _AuthToken)
        {

            Object finaloutput = new Object();

            string outputstring = "";

            try
            {

                WebRequest request = WebRequest.Create(_API_URL);

                request.Method = "GET";
                request.Headers.Add("authtoken", _AuthToken);

                // Get the response.
                WebResponse response = request.GetResponse();
                // Display the status.
                Console.WriteLine(((HttpWebResponse)response).StatusDescription);

                // Get the stream containing content returned by the server.
                Stream dataStream = response.GetResponseStream();
                // Open the stream using a StreamReader for easy access.
                StreamReader reader = new StreamReader(dataStream);
                // Read the content.
                string responseFromServer = reader.ReadToEnd();
                outputstring = responseFromServer;
                finaloutput = responseFromServer;
                // Clean up the streams.
                reader.Close();
                response.Close();
            }

            catch (Exception ex)
            {
                ExLog.SaveExLog("GetData_GET_USERINFO_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            ExLog.InsertAPILog("GetData_GET_USERINFO", "Dorvefen", _API_URL, outputstring, "");
            return finaloutput;
        }

        /// <summary>
        /// POST helper that returns both the body and the numeric HTTP status, used by CreateUser
        /// and LoginUser. Parameters are serialized with JavaScriptSerializer, so their public
        /// property names become the JSON keys.
        /// </summary>
        private static Tuple<string, int> GetData_POST_CREATUSER(string _API_URL, string _AuthToken, object parameters)
        {
            // Starts at 200 and is replaced by the real status on success, or in the WebException
            // handler by the error response status, or by 0 when there is none.
            int intStatuscode = 200;
            string outputstring = "";

            JavaScriptSerializer objJavaScriptSerializerIN = new JavaScriptSerializer();
            if (outputstring != null)
            {
                outputstring = objJavaScriptSerializerIN.Serialize(parameters);
                // The add-to-cart endpoint takes a JSON array, so a single object {"a":1} is sent
                // as [{"a":1}]. The URL match ignores case.
                if (_API_URL.ToLower().Contains("/api/addtocart")) outputstring = "[" + outputstring + "]";
            }

            string respoutput = string.Empty;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(_API_URL);
            try
            {
                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = false;
                httpWebRequest.Timeout = REQUEST_TIME_OUT;
                httpWebRequest.ContentType = "application/json";

                byte[] data = null;
                if (outputstring != null)
                {
                    data = Encoding.UTF8.GetBytes(outputstring);
                    httpWebRequest.ContentLength = data.Length;
                }

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                // HttpWebRequest throws WebException for 4xx and 5xx replies, so only success
                // statuses reach the lines below; error statuses are read in the catch.
                var response = (HttpWebResponse)httpWebRequest.GetResponse();
                int statusCode1 = (int)response.StatusCode;
                using (var streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    var result = streamReader.ReadToEnd();
                    respoutput = result;
                    intStatuscode = statusCode1;
                }

            }
            catch (WebException ex)
            {
                // Response is null when no HTTP reply arrived, as on a timeout or connection
                // failure, which gives status 0 and the exception message as the body.
                var response = ex.Response as HttpWebResponse;
                intStatuscode = response == null ? 0 : (int)response.StatusCode;
                ExLog.SaveExLog("GetData_POST_CREATUSER_" + MethodBase.GetCurrentMethod().Name, ex, "");
                respoutput = ex.Message;
            }
            // Masks the password value before logging, including escaped quotes inside it, so
            // {"email":"x","password":"p\"w"} is logged as {"email":"x","password":"***"}. The key
            // match ignores case.
            string loggedInput = Regex.Replace(outputstring, "\"password\":\"(?:[^\"\\\\]|\\\\.)*\"", "\"password\":\"***\"", RegexOptions.IgnoreCase);
            ExLog.InsertAPILog("CreateUser", "Dorvefen", loggedInput, intStatuscode.ToString() + ":" + respoutput, "");
            Tuple<string, int> finaloutput = new Tuple<string, int>(respoutput, intStatuscode);
            return finaloutput;
        }

        /// <summary>
        /// Reads an add-to-cart JSON request, converts product id and subscription type to int, and
        /// forwards to the private overload. A result of "success" in any case maps to status code
        /// 1 and any other result to 0. An exception during parsing or conversion gives code 4 with
        /// its message.
        /// </summary>
        public string AddToCart(Stream Data)
        {
            string result = "";
            try
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();
                AddCartReuqest response = JsonConvert.DeserializeObject<AddCartReuqest>(fullreq);
                result = AddToCart(new ViewModel.AddToCart() { product_nid = Convert.ToInt32(response.productID), subscription_type = Convert.ToInt32(response.subType) }, response.uid, response.isSyncToDB, response.EmailID, response.CartReferenceID, response.prodPrice, response.prodSubType, response.prodType, response.SKU);
                // Lowercased because the private overload returns "Success" with a capital S.
                if (result.ToLower() == "success")
                {
                    return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(1, result);
                }
                else
                    return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(0, result);
            }
            catch (Exception ex)
            {
                result = "failure";
                return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Posts the cart item to the uid-specific add-to-cart URL with a timestamped token.
        /// GetData_POST does not throw on transport errors; it prefixes its text with "Failed :",
        /// and that prefix decides between "failure" and "Success" here.
        /// </summary>
        private static string AddToCart(object parameters, string uid, bool isSyncToDB, string EmailID, string CartRefrenceID, string prodPrice, string prodSubType, string prodType, string SKU)
        {
            string result = string.Empty;
            try
            {
                string _AuthToken = string.Empty;
                string _API_URL = string.Empty;
                _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.ADDTOCART.ToString(), PostMessage + GetTimestamp(DateTime.Now));
                _API_URL = URLUtils.GetAuthenticatedUrl(ADDTOCART + uid, "POST");
                Object output = GetData_POST(_API_URL, _AuthToken, parameters);

                result = output.ToString().StartsWith("Failed :") ? "failure" : "Success";
            }
            catch (Exception ex)
            {
                result = "failure";
            }

            return result;
        }
        /// <summary>
        /// Returns whole seconds since 1970-01-01, taken from the current UTC clock and truncated
        /// to Int32; for example, 1970-01-02 00:00:00 UTC gives "86400".
        /// </summary>
        public static string GetTimestamp(DateTime value)
        {
            DateTime baseDate = new DateTime(1970, 1, 1);
            return ((Int32)(DateTime.UtcNow - baseDate).TotalSeconds).ToString();
        }
        /// <summary>
        /// Posts a PSID and UID pair to the update-username endpoint. The helper returns a string,
        /// so SerializeObject wraps it as a JSON string literal: a reply ok comes back as "ok" with
        /// quotes, and inner quotes are escaped.
        /// </summary>
        public static string updatePSID(string Psid, string Uid)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.UpdatePSID.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(UpdatePSID, "POST");
            PSIDACTIVATE updatePSIDrequest = new PSIDACTIVATE();
            updatePSIDrequest.PSID = Psid;
            updatePSIDrequest.UID = Uid;
            Object findata = GetData_POST(_API_URL, _AuthToken, updatePSIDrequest, "updatePSID");
            return Newtonsoft.Json.JsonConvert.SerializeObject(findata);
        }
        /// <summary>
        /// Shared POST helper: it serializes parameters as JSON, sends them with the token, and
        /// returns the full body as a string. Any exception is logged and returned as text starting
        /// with "Failed :", which callers test with StartsWith. logName picks the API log entry
        /// that records the request and response bodies.
        /// </summary>
        private static object GetData_POST(string _API_URL, string _AuthToken, object parameters, string logName = "GetData_POST")
        {

            Object finaloutput = new Object();

            string outputstring = "";

            JavaScriptSerializer objJavaScriptSerializerIN = new JavaScriptSerializer();
            if (outputstring != null)
            {
                outputstring = objJavaScriptSerializerIN.Serialize(parameters);
                if (_API_URL.ToLower().Contains("/api/addtocart")) outputstring = "[" + outputstring + "]";
            }

            string responsestring = string.Empty;

            #region HTTPs
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(_API_URL);
            try
            {
                httpWebRequest.Method = "POST";
                httpWebRequest.KeepAlive = false;
                httpWebRequest.Timeout = REQUEST_TIME_OUT;
                httpWebRequest.ContentType = "application/json";

                byte[] data = null;
                if (outputstring != null)
                {
                    data = Encoding.UTF8.GetBytes(outputstring);
                    httpWebRequest.ContentLength = data.Length;
                }

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                }
                //Read Reponse
                var response = (HttpWebResponse)httpWebRequest.GetResponse();
                int statusCode1 = (int)response.StatusCode;
                var responseStream = response.GetResponseStream();
                using (var streamReader = new StreamReader(responseStream, Encoding.UTF8))
                {
                    // Reads the response in 256-character blocks until Read returns 0; a
                    // 600-character body arrives as 256, 256 and 88 characters, and then the loop
                    // ends.
                    char[] chunk = new char[256];
                    int count = streamReader.Read(chunk, 0, 256);
                    while (count > 0)
                    {
                        string str = new string(chunk, 0, count);
                        responsestring += str;
                        count = streamReader.Read(chunk, 0, 256);
                    }
                }

            }
            catch (Exception ex)
            {
                // Unlike the user-creation helper, this catch also receives HTTP error replies, so
                // the caller sees only the exception message after the prefix, not the error body.
                responsestring = "Failed :" + ex.Message.ToString();
                ExLog.SaveExLog("GetData_POST_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }

            #endregion
            ExLog.InsertAPILog(logName, "Dorvefen", outputstring, responsestring, "");

            finaloutput = responsestring;

            return finaloutput;
        }

        /// <summary>
        /// Returns the raw cart JSON text from the GET helper for the given uid, without parsing
        /// it.
        /// </summary>
        public object GetCartItems(string uid)
        {
            return GetCartItem(uid);

        }
        private static object GetCartItem(string uid)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.CARTLIST.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(CARTLIST + uid, "GET");
            Object findata = GetData_GET(_API_URL, _AuthToken);
            return findata;
        }

        /// <summary>
        /// Generic GET with the token header. The groups and tid headers are added only when Groups
        /// is non-empty, which GetCartItem never passes. On error it prints the message and returns
        /// the initial empty object instead of text.
        /// </summary>
        private static object GetData_GET(string _API_URL, string _AuthToken, string Groups = "", int tid = 0)
        {

            Object finaloutput = new Object();

            try
            {

                WebRequest request = WebRequest.Create(_API_URL);

                request.Method = "GET";
                request.Headers.Add("authtoken", _AuthToken);
                if (Groups != "")
                {
                    request.Headers.Add("groups", Groups);
                    request.Headers.Add("tid", tid.ToString());
                }
                // Get the response.
                WebResponse response = request.GetResponse();
                // Display the status.
                Console.WriteLine(((HttpWebResponse)response).StatusDescription);

                // Get the stream containing content returned by the server.
                Stream dataStream = response.GetResponseStream();
                // Open the stream using a StreamReader for easy access.
                StreamReader reader = new StreamReader(dataStream);
                // Read the content.
                string responseFromServer = reader.ReadToEnd();

                finaloutput = responseFromServer;
                // Clean up the streams.
                reader.Close();
                response.Close();
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return finaloutput;
        }

        /// <summary>
        /// Reads the cart id and uid from the JSON body and posts a removal. The outcome depends
        /// only on reading and parsing the request: success gives code 1 and an exception gives
        /// code 4 with its message.
        /// </summary>
        public string RemoveFromDorveFenCart(Stream Data)
        {
            string result = "";
            try
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();

                RemoveCartRequest removecartitem = JsonConvert.DeserializeObject<RemoveCartRequest>(fullreq);
                object response = RemoveFromCart(new RemoveFromCart() { cartitem_id = removecartitem.CartId }, removecartitem.uid);
                result = "success";

                return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(1, result);
            }
            catch (Exception ex)
            {
                result = "failure";
                return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString());
            }
        }
        private static object RemoveFromCart(object parameters, string uid)
        {

            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.REMOVEFROMCART.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(REMOVEFROMCART + uid, "POST");
            Object findata = GetData_POST(_API_URL, _AuthToken, parameters);
            return findata;
        }

        /// <summary>
        /// Parses coupon, uid and cart id from the body and returns the computed CoupenDetails. Any
        /// exception, including one from a remote reply that is not JSON, is swallowed and yields a
        /// new, empty CoupenDetails.
        /// </summary>
        public CoupenDetails ValidateCoupenCode(Stream Data)
        {
            CoupenDetails output = new CoupenDetails();
            try
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();

                ValidateCouponRequest coupons = JsonConvert.DeserializeObject<ValidateCouponRequest>(fullreq);
                output = ValidateCoupenCode(new Coupens() { coupon = coupons.coupon }, coupons.uid, coupons.CartID);
            }
            catch (Exception ex)
            { }
            return output;
        }
        /// <summary>
        /// Posts the coupon to the uid-specific apply URL and reads the "amount" and "total_amount"
        /// properties from the JSON object reply, treating a null value as 0.
        /// </summary>
        private static CoupenDetails ValidateCoupenCode(object parameters, string uid, string CartID)
        {

            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            CoupenDetails couponDiscount = new CoupenDetails();
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.VALIDATECOUPENCODE.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(VALIDATECOUPEN + uid, "POST");
            Object findata = GetData_POST(_API_URL, _AuthToken, parameters);
            dynamic couponres = JsonConvert.DeserializeObject(findata.ToString());
            // Iterating a dynamic JObject yields its properties, so Name and Value are each key
            // and its JValue; other keys are ignored.
            foreach (var data in couponres)
            {
                if (data.Name == "amount")
                {
                    couponDiscount.DiscountAmount = data.Value == null ? 0 : data.Value;
                }
                else if (data.Name == "total_amount")
                {
                    couponDiscount.TotalCartAmount = data.Value == null ? 0 : data.Value;
                }
            }

            // Payable is total minus discount: total_amount 1000 and amount 150 give 850. A reply
            // missing both keys leaves both fields unset before this conversion.
            decimal Payment = Convert.ToDecimal(couponDiscount.TotalCartAmount) - Convert.ToDecimal(couponDiscount.DiscountAmount);
            couponDiscount.PayableAmount = Payment;
            return couponDiscount;
        }

        /// <summary>
        /// Token-checked entry point that forwards the raw body text, unparsed, as the product
        /// JSON.
        /// </summary>
        public string CreateProduct(string AccessToken, Stream Data)
        {
            if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string outs = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                return outs;
            }
            else
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();
               
                return CreateProduct(fullreq);
            }
        }
        /// <summary>
        /// Builds a timestamped token and URL for product creation and posts the JSON text through
        /// CallMethod, which returns the response body or a "Failed :" message. Only an exception
        /// from building the token or URL yields "Failed".
        /// </summary>
        public string CreateProduct(string data)
        {
            string result = string.Empty;
            try
            {
                string _AuthToken = string.Empty;
                string _API_URL = string.Empty;
                _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.CREATEPRODUCT.ToString(), PostMessage + GetTimestamp(DateTime.Now));
                _API_URL = URLUtils.GetAuthenticatedUrl(CREATEPRODUCT, "POST");
                result= CallMethod(_API_URL, data, "CreateProduct");
            }
            catch (Exception ex)
            {
                result = "Failed";
            }
            return result;
        }
        /// <summary>
        /// The cast to object is needed to reach the private overload; without it the call would
        /// resolve to this method and recurse.
        /// </summary>
        public string UpdateProduct(string product_sku)
        {
            return UpdateProduct((object)product_sku);
        }
        /// <summary>
        /// Posts the parameters to the update endpoint. A string SKU is serialized by
        /// JavaScriptSerializer as a JSON string literal, so ABC goes out as "ABC". The result is
        /// "failure" when the helper text starts with "Failed :", otherwise "Success".
        /// </summary>
        private string UpdateProduct(object parameters)
        {
            string result = string.Empty;
            try
            {
                string _AuthToken = string.Empty;
                string _API_URL = string.Empty;
                _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.UPDATEPRODUCT.ToString(), PostMessage + GetTimestamp(DateTime.Now));
                _API_URL = URLUtils.GetAuthenticatedUrl(UPDATEPRODUCT, "POST");
                Object output = GetData_POST(_API_URL, _AuthToken, parameters);
                result = output.ToString().StartsWith("Failed :") ? "failure" : "Success";
            }
            catch (Exception ex)
            {
                result = "failure";
            }
            return result;
        }

        /// <summary>
        /// Posts an already-serialized JSON string as it is and returns the response body.
        /// GetResponse throws on 4xx and 5xx, so those arrive in the catch as "Failed :" plus the
        /// exception message. The request and the result are logged under logName either way.
        /// </summary>
        public string CallMethod(string url, string data, string logName= "Callback")
        {
            string result = "";
            string Url = url;
            string input = data;
            try
            {
                // The as-cast gives null for a URL whose scheme does not create an HttpWebRequest,
                // and that case is reported as "Failed :No Request Create".
                var webRequest = (WebRequest.Create(Url.ToString()) as HttpWebRequest);
                if (webRequest != null)
                {
                    webRequest.Method = "Post";
                    webRequest.ContentType = "application/json";
                    using (StreamWriter streamWriter = new StreamWriter(webRequest.GetRequestStream()))
                    {
                        string jsonString = input;
                        streamWriter.Write(jsonString);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                    using (var httpResponse = (webRequest.GetResponse() as HttpWebResponse))
                    {
                        // Both branches read the body the same way, so statuses other than 200,
                        // 201 and 202 that still reach here, such as 204, return whatever body
                        // they carry.
                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader sr = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                var resultmessage = sr.ReadToEnd();
                                result = resultmessage;
                            }

                        }
                        else
                        {
                            using (StreamReader sr = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                result = sr.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    result = "Failed :No Request Create";
                }
            }
            catch (Exception ex)
            {
                result = "Failed :" + ex.Message.ToString();
            }
            ExLog.InsertAPILog(logName, "Dorvefen", data, result, "");
            return result;
        }

        /// <summary>
        /// Reads username, product id and SKU from the JSON body and activates through
        /// ActivateProductAtDorveFen. Parse errors return code 4 with the message and any inner
        /// exception text, joined by "-".
        /// </summary>
        public string ActivateProduct(Stream Data)
        {
            try
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();
                ActivateProduct activateProduct = JsonConvert.DeserializeObject<ActivateProduct>(fullreq);
                return this.ActivateProductAtDorveFen(activateProduct.username, activateProduct.product_id, activateProduct.product_sku);
            }
            catch (Exception ex)
            {
                return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }
        }
        /// <summary>
        /// Sends an offline subscription for the user with a timestamped token, with the SubType
        /// argument sent as product_sku. The cast holds because GetData_POST always returns a
        /// string, including its "Failed :" text.
        /// </summary>
        public string ActivateProductAtDorveFen(string UserName, string ProductId, string SubType)
        {
            string result = string.Empty;
            var ActivateProduct = new ActivateProduct();
            ActivateProduct.username = UserName;
            ActivateProduct.product_id = ProductId;
            ActivateProduct.product_sku = SubType;
            string _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.ACTIVATEPRODUCT.ToString(), PostMessage + GetTimestamp(DateTime.Now));
            string _API_URL = URLUtils.GetAuthenticatedUrl(ACTIVATEPRODUCT, "POST");
            result = (string)GetData_POST(_API_URL, _AuthToken, ActivateProduct, "ActivateProductAtDorveFen");
            return result;
        }
        /// <summary>
        /// After the token check, parses vendor, email, batch id and names, then returns the
        /// redirect URL from GetAutoLoginUrl. A null deserialization result returns an empty
        /// string, and exceptions such as a missing Vendor return "Failed: " with the message. Past
        /// the token check, the raw request and the result are logged in every case.
        /// </summary>
        public string LoginToLearingPortal(string AccessToken, Stream Data)
        {
            if (!_auth.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
            {
                string outs = IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(-1, "Unauthorized");
                return outs;
            }
            else
            {
                string result = "";
                string LoginResponse = "";
                try
                {
                    StreamReader reqParser = new StreamReader(Data);
                    string fullreq = reqParser.ReadToEnd();
                    LoginResponse = fullreq;
                    LearningPortalLogin learningPortalLogin = JsonConvert.DeserializeObject<LearningPortalLogin>(fullreq);
                    string Vendor = "";
                    string Email = "";
                    if (learningPortalLogin != null)
                    {
                        // Lowercased so the vendor switch in GetAutoLoginUrl matches whatever
                        // casing the caller used.
                        Vendor = learningPortalLogin.Vendor.ToLower();
                        Email = learningPortalLogin.Email;
                        result = GetAutoLoginUrl(Email, Vendor, learningPortalLogin.WiziqBatchId, learningPortalLogin.FirstName, learningPortalLogin.LastName);
                    }
                }
                catch (Exception ex)
                {
                    result = "Failed: " + ex.Message.ToString();
                }
                ExLog.InsertAPILog("LoginToLearingPortal", "Mitevik", LoginResponse, result, "");
                return result;
            }
        }
        /// <summary>
        /// Returns a redirect URL for the numeric uid with path=/, built through the staging
        /// variant of the URL helper.
        /// </summary>
        private string LoginLearningPortal(string Email, int UID)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            string result = "";
            _API_URL = URLUtils.GetAuthenticatedUrl_Staging(LOGIN, "POST");
            string redirect_url = URLUtils.GetAuthenticatedUrl_Staging(LOGINREDIRECT + UID + "&path=/", "GET");
            result = redirect_url;
            return result;
        }

        /// <summary>
        /// Picks a login URL by vendor value. The first case looks the user up by email and builds
        /// a redirect from a numeric uid; the second asks a helper for an authenticated URL; the
        /// third enrolls the learner and appends an encrypted query to the returned base URL.
        /// Unknown vendors and exceptions return text starting with "Failed: ".
        /// </summary>
        public string GetAutoLoginUrl(string Email, string Vendor, string WiziqBatchId, string FirstName, string LastName)
        {
            string redirect_url = "";
            try
            {
                switch (Vendor)
                {
                    case "dorvefen":
                        {
                            string uid = "";
                            var userInfo = GetUserInfo(Email);
                            if (userInfo != null) uid = userInfo.uid;
                            int uid_value = 0;
                            // A missing user (null info) or a non-numeric uid fails TryParse and
                            // gives "No User Exist".
                            if (int.TryParse(uid, out uid_value))
                            {
                                redirect_url = LoginLearningPortal(Email, uid_value);
                            }
                            else redirect_url = "No User Exist";
                        }
                        break;
                    case "learntron":
                        {
                            LearntronFunction learntronFunction = new LearntronFunction();
                            dynamic jsonResult = learntronFunction.getAuthenticatedUrlForUser(Email);
                            try
                            {
                                // A dynamic result without a url member throws here and is
                                // reported as "No User Exist".
                                redirect_url = jsonResult.url;
                            }
                            catch (Exception ex)
                            {
                                redirect_url = "No User Exist";
                            }
                        }
                        break;
                    case "wiziq":
                        {
                            string baseurl = "";
                            WizIqFinction wizIqFinction = new WizIqFinction();
                            ViewModel.WizIq.PurchaseModel purchaseModel = new ViewModel.WizIq.PurchaseModel();
                            purchaseModel.email = Email;
                            purchaseModel.first_name = FirstName;
                            purchaseModel.lastname = LastName;
                            purchaseModel.wiziq_batch_id = WiziqBatchId;
                            string EnrollResponse = WizIqFinction.EnrollCourseLearner(purchaseModel);
                            JObject jResponse = JObject.Parse(EnrollResponse);
                            // Reads the status attribute of the enroll reply's rsp element. A
                            // reply that is not JSON or lacks those keys throws, and the outer
                            // catch turns it into a "Failed: " message.
                            string status = jResponse["rsp"]["@status"].ToString();
                            if (status == "ok")
                            {
                                // Only a successful enrollment supplies a base URL, taken from the
                                // CDATA section and given a trailing slash.
                                purchaseModel.baseurl = jResponse["rsp"]["enrollcourselearner"]["enrollment_info"]["baseurl"]["#cdata-section"].ToString() + "/";
                                baseurl = purchaseModel.baseurl;
                            }
                            string Key = "YOUR_CRYPTO_KEY";
                            string AP = "";
                            string encryptedquery = System.Web.HttpUtility.UrlEncode(AuthBase.Encrypt(String.Format("email={0}&objectid={1}&objecttype={2}", Email, WiziqBatchId, 2), true, Key));
                            AP = baseurl + '?' + encryptedquery;
                            // When enrollment gave no base URL, a fixed portal address replaces
                            // the whole query link.
                            if (baseurl == null || baseurl.Trim() == "")
                            {
                                AP = "http://live-portal.example/";
                            }
                            redirect_url = AP;

                        }
                        break;
                    default:
                        {
                            redirect_url = "Failed: " + Vendor + " Not Found";
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                redirect_url = "Failed: " + ex.Message.ToString();
            }
            return redirect_url;
        }

        /// <summary>
        /// Parses the login JSON and copies email into both username and email before posting. A
        /// null deserialization result throws NullReferenceException to the caller.
        /// </summary>
        public string LogIn(string data)
        {
            ViewModel.UserLogin user = JsonConvert.DeserializeObject<ViewModel.UserLogin>(data);
            return LoginUser(new ViewModel.UserLogin() { username = user.email, email = user.email, password = user.password });
        }

        /// <summary>
        /// Posts the credentials through the user-creation POST helper, which masks the password in
        /// the log, and returns its status code and body combined. parameters must be a UserLogin,
        /// or the cast throws.
        /// </summary>
        public static string LoginUser(object parameters)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            IxriDor.ViewModel.StudentInfo userinfo = new IxriDor.ViewModel.StudentInfo();
            string outputstring = "";
            ViewModel.UserLogin user = ((UserLogin)parameters);
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.LOGINUSER.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(LOGIN, "POST");

            Tuple<string, int> findata = GetData_POST_CREATUSER(_API_URL, _AuthToken, parameters);
            return Util.HttpCodeResponse.CustomResponseWithCode(findata.Item2.ToString(), findata.Item1);
        }

        /// <summary>
        /// Maps a uid to an SSO username through the map endpoint and returns the helper text as a
        /// JSON string literal.
        /// </summary>
        public static string MapUserSSO(string Uid, string SSO_Username)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.MapSSOUsername.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(MapSSOUsername, "POST");
            MapUserSSO mapUserSSOrequest = new MapUserSSO();
            mapUserSSOrequest.uid = Uid;
            mapUserSSOrequest.sso_username = SSO_Username;
            Object findata = GetData_POST(_API_URL, _AuthToken, mapUserSSOrequest, "MapUserSSO");
            return Newtonsoft.Json.JsonConvert.SerializeObject(findata);
        }

        /// <summary>
        /// Uses the same endpoint, token and log name as MapUserSSO, but the body carries a psid
        /// field instead of uid.
        /// </summary>
        public static string MapUserSSOPsid(string Psid, string SSO_Username)
        {
            string _AuthToken = string.Empty;
            string _API_URL = string.Empty;
            _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.MapSSOUsername.ToString(), PostMessage);
            _API_URL = URLUtils.GetAuthenticatedUrl(MapSSOUsername, "POST");
            MapUserSSOPsid mapUserSSOPsidrequest = new MapUserSSOPsid();
            mapUserSSOPsidrequest.psid = Psid;
            mapUserSSOPsidrequest.sso_username = SSO_Username;
            Object findata = GetData_POST(_API_URL, _AuthToken, mapUserSSOPsidrequest, "MapUserSSO");
            return Newtonsoft.Json.JsonConvert.SerializeObject(findata);
        }

        /// <summary>
        /// Posts an unsubscribe for the username and SKU with a timestamped token. The cast holds
        /// because GetData_POST returns a string.
        /// </summary>
        public string DeactivateProductAtDorveFen(string UserName, string PSID, string SKU)
        {
            string result = string.Empty;
            var deactivateProduct = new DeactivateDPTUser();
            deactivateProduct.username = UserName;
            deactivateProduct.product_sku = SKU;
            string _AuthToken = AuthenticationToken.AuthenticationToken_GET(TB_API_NAME.DEACTIVATEUSER.ToString(), PostMessage + GetTimestamp(DateTime.Now));
            string _API_URL = URLUtils.GetAuthenticatedUrl(DEACTIVATEUSER, "POST");
            result = (string)GetData_POST(_API_URL, _AuthToken, deactivateProduct, "DeactivateProductAtDorveFen");
            return result;
        }

        /// <summary>
        /// Reads username and SKU from the JSON body and passes them on with an empty PSID.
        /// Failures return code 4 with the message and any inner exception text.
        /// </summary>
        public string DeactivateUser(Stream Data)
        {
            try
            {
                StreamReader reqParser = new StreamReader(Data);
                string fullreq = reqParser.ReadToEnd();
                DeactivateDPTUser activateProduct = JsonConvert.DeserializeObject<DeactivateDPTUser>(fullreq);
                return this.DeactivateProductAtDorveFen(activateProduct.username, "", activateProduct.product_sku);
            }
            catch (Exception ex)
            {
                return IxriDor.Util.HttpCodeResponse.GetStatusbyComStatus(4, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }
        }

        /// <summary>
        /// Each member's name is passed as text, through ToString, to AuthenticationToken_GET, so
        /// renaming a member changes the value the token is built from.
        /// </summary>
        private enum TB_API_NAME
        {
            CREATEUSER,
            LOGINUSER,
            FORGOTPASSWORD,
            COURSE,
            CRASHCOURSE,
            MODULE,
            CHAPTERS,
            TESTSERIES,
            CARTLIST,
            ADDTOCART,
            VALIDATECOUPENCODE,
            REMOVEFROMCART,
            TESTCOLLECTION,
            NEWSLETTER,
            SUBJECTS,
            CARTITEMBILLING,
            ITEMBILLING,
            USERINFO,
            ACTIVATEPRODUCT,
            CREATEUSEROFFLINE,
            SAVEPSID,
            CREATEOFFLINELINKUSER,
            CREATEPRODUCT,
            UPDATEPRODUCT,
            UpdatePSID,
            MapSSOUsername,
            DEACTIVATEUSER
        }
    }
}
