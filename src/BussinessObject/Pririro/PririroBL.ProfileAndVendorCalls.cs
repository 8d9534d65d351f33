/*
 * Accepts a profile update as JSON, checks the access token, and hands the first profile,
 * education and contact entries to a worker thread. That thread stores the entries through the
 * data layer, then pushes them to the CRM, and logs each result. The CRM push looks up the account
 * and opportunity ids for the USID, SDID and PSID, builds a JSON request from the first grade
 * entry, and passes it as a stream to SalesForceBL. A second path updates a CRM lead by posting to
 * the address in the LorrinexLeap_Lead setting. The remaining methods are HTTP helpers that POST
 * or GET a URL, return the body on a 2xx reply or "Failed :" text otherwise, and write an API log
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Threading;
using IxriDor.AutehnticationViewModel;
using IxriDor.DataRepository.Pririro;
using IxriDor.DataRepository.DorveFen;
using IxriDor.Util;
using IxriDor.ViewModel.PririroViewModels;
using System.IO;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using SLeadObject = IxriDor.ViewModel.LeadObjectSF;
using SLbObject = IxriDor.ViewModel.LbObjectSF;
using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using IxriDor.BussinessObject.SalesForce;
using System.Configuration;

namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {

        /// <summary>
        /// Returns a status JSON at once: Unauthorized when the token check fails, NotFound when
        /// the body deserializes to null, and Accepted once the save thread is started. When
        /// reading or parsing the body throws, it returns a server-error code with a fixed message.
        /// </summary>
        public string ProfileUpdation(string AccessToken, Stream Data)
        {
            try
            {
                // The second argument is an empty string, so only the token takes part in this
                // check.
                if (!_kltdr.getStatusOfAccessTokenOrAccessIp(AccessToken, ""))
                {
                    string resdata = HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.Unauthorized, "Unauthorized");
                    return resdata;

                }
                try
                {
                    StreamReader reader = new StreamReader(Data);
                    string requestFromPost = reader.ReadToEnd();
                    // Malformed JSON throws here and is answered by the inner catch below; a body
                    // holding the JSON literal null yields null and gets the NotFound reply.
                    ProfileUpdationRootObject objcls = JsonConvert.DeserializeObject<ProfileUpdationRootObject>(requestFromPost);
                    if (objcls != null)
                    {
                        // The first entry of each list is used (a missing one is answered as bad
                        // data below); the save runs on a worker thread, so the caller is
                        // answered before the profile is stored or sent to the CRM.
                        // The HTTP status returned here says nothing about whether the save
                        // succeeds.
                        Profile pf = objcls.Profile[0]; Education ed = objcls.Education[0]; Contact ct = objcls.Contacts[0]; MockTest mt = ed.MockTest != null && ed.MockTest.Count > 0 ? ed.MockTest[0] : new MockTest();
                        // MockType and RollNo come from a new MockTest when the education entry
                        // has no mock tests, so the thread never indexes an empty list.
                        Thread trd = new Thread(() => SaveProfile(pf.FirstName, pf.LastName, pf.Dob, pf.Gender, pf.FathersName, pf.FatherOccupation, pf.MothersName, pf.MothersOccupation, pf.Nationality, pf.Category, pf.BloodGroup, pf.Address, pf.State, pf.City, pf.Landmark, pf.Pincode, ed.SchoolCollegeNameAddress, ed.MarksGradeObtained, ed.EligibilityScholarship, ed.IfAakashianPSID, ed.Promo, ed.Medium, mt.MockType, mt.RollNo, ct.USID, ct.SDID, ct.PSID, ct.Email, ct.Mobile, ct.CountryCode));
                        trd.Start();
                    }
                    else
                    {
                        // NotFound with "Failed" is the only reply that means the body itself was
                        // empty of an object.
                        return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.NotFound, "Failed");
                    }
                    return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.Accepeted, "Accepted");

                }
                catch (Exception ex)
                {
                    // The server-error status JSON is built and parsed back to read its numeric
                    // ResponseCode. It is then re-wrapped as a LeadResponse, so the caller gets
                    // that code with a fixed message instead of the exception text.
                    string responseCode = HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.ServerError, "");
                    Response objResp = new Response();
                    objResp = JsonConvert.DeserializeObject<Response>(responseCode);
                    return JsonConvert.SerializeObject(new LeadResponse { StatusCode = objResp.ResponseCode.ToString(), Message = "Invalid data or datatype in JSON" });
                }


            }
            catch (Exception ex)
            {
                // Exceptions outside the body parsing, such as from the token check, are answered
                // with the Accepted code carrying the exception message and any inner exception
                // text.
                return HttpCodeResponse.GetStatusbyComStatus((int)HttpCodes.Accepeted, ex.Message.ToString() + "-" + (ex.InnerException != null ? ex.InnerException.ToString() : ""));
            }



        }

        /// <summary>
        /// Runs on the worker thread started by ProfileUpdation. Exceptions are only logged,
        /// because the HTTP reply has already been sent and there is no caller left to receive
        /// them.
        /// </summary>
        private void SaveProfile(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation, string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress, List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string sdid, string PSID, string Email, string Mobile, string CountryCode)
        {

            try
            {
                // The data-layer save runs first and the CRM update second. Nothing here undoes
                // the stored profile when the CRM update fails afterwards.
                string res = SaveProfileLMS(FirstName, LastName, Dob, Gender, FathersName, FatherOccupation, MothersName, MothersOccupation, Nationality, Category, BloodGroup, Address, State, City, Landmark, Pincode, SchoolCollegeNameAddress, MarksGradeObtained, EligibilityScholarship, IfAakashianPSID, Promo, Medium, MockType, RollNo, USID, sdid, PSID, Email, Mobile, CountryCode);
                string res1 = SaveProfileSF(FirstName, LastName, Dob, Gender, FathersName, FatherOccupation, MothersName, MothersOccupation, Nationality, Category, BloodGroup, Address, State, City, Landmark, Pincode, SchoolCollegeNameAddress, MarksGradeObtained, EligibilityScholarship, IfAakashianPSID, Promo, Medium, MockType, RollNo, USID, sdid, PSID, Email, Mobile, CountryCode);


                // Both API log rows are written only after both saves return. If either throws,
                // for example from the country lookup in SaveProfileSF, neither row is written and
                // only the exception log below records it.
                ExLog.InsertAPILog("ProfileUpdateLMS", "Mitevik", "DBInsert", res, "");
                ExLog.InsertAPILog("ProfileUpdateSF", "SF", "APIResult", res1, "");

            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

            }

        }

        /// <summary>
        /// Passes every field unchanged to the data repository and returns its result text, which
        /// SaveProfile logs as the data-layer outcome.
        /// </summary>
        private string SaveProfileLMS(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation, string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress, List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string SDID, string PSID, string Email, string Mobile, string CountryCode)
        {
            string res = _kltdr.SaveProfileLMS(FirstName, LastName, Dob, Gender, FathersName, FatherOccupation, MothersName, MothersOccupation, Nationality, Category, BloodGroup, Address, State, City, Landmark, Pincode, SchoolCollegeNameAddress, MarksGradeObtained, EligibilityScholarship, IfAakashianPSID, Promo, Medium, MockType, RollNo, USID, SDID, PSID, Email, Mobile, CountryCode);
            return res;

        }
        /// <summary>
        /// Returns "SF:Failed" unless a lookup row is found and an update is sent. With an account
        /// id it posts the profile record through SalesForceBL; otherwise, with a lead id, it posts
        /// a lead object through UpdateProfileSalesForce.
        /// </summary>
        private string SaveProfileSalesForce(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation, string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress, List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string SDID, string PSID, string Email, string Mobile, string CountryCode)
        {
            DataTable dataAccExpOpp = _kltdr.GetOpportunityIdSalesForce(USID, SDID, PSID);
            // State and city are translated to CRM codes before any branch, so both paths send
            // codes rather than the names received.
            string stateCode = _sa.getSDFCState(State);
            string cityCode = _kltdr.GetCitySFDC(City);
            string resp = "SF:Failed";
            // Only the first row is used when several rows match the ids.
            if (dataAccExpOpp != null && dataAccExpOpp.Rows.Count >= 1)
            {
                var AccountId = dataAccExpOpp.Rows[0]["SFAccountId"];
                var OpportunityId = dataAccExpOpp.Rows[0]["SFOpportunityId"];
                var LeadId = dataAccExpOpp.Rows[0]["SFLeadId"];
                SalesForceBL _objSF = new SalesForceBL();
                // A database NULL comes back as DBNull, whose ToString is empty, so this test
                // treats it like a missing id.
                if (AccountId != null && !string.IsNullOrEmpty(AccountId.ToString()))
                {
                    string sfData = GetSFRequestObject(AccountId.ToString(), OpportunityId.ToString(), FirstName, LastName, FathersName, MothersName, Dob, Gender, Address, stateCode, cityCode, Pincode, SchoolCollegeNameAddress);
                    if (!string.IsNullOrEmpty(sfData))
                    {
                        Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(sfData ?? ""));
                        resp = _objSF.UpdateProfileSaleForce(stream);
                    }
                }
                else if (LeadId != null && !string.IsNullOrEmpty(LeadId.ToString()))
                {
                    SLeadObject obj = new SLeadObject();
                    obj.id = LeadId.ToString();
                    obj.FirstName = FirstName;
                    obj.LastName = LastName;
                    obj.EVTELIO_Date_Of_Birth__c = Dob;
                    // Example: "M" becomes "Male", "F" becomes "Female", and any other value, such
                    // as "O" or an already spelled-out "Male", passes through unchanged.
                    obj.EVTELIO_Gender__c = Gender == "M" ? "Male" : Gender == "F" ? "Female" : Gender;
                    obj.EVTELIO_Father_s_Name__c = FathersName;
                    obj.EVTELIO_Father_Occupation__c = FatherOccupation;
                    obj.EVTELIO_Mother_s_Name__c = MothersName;
                    obj.EVTELIO_Address__c = Address;
                    obj.EVTELIO_State__c = stateCode;
                    obj.EVTELIO_City__c = cityCode;
                    obj.EVTELIO_Area_Code__c = Pincode;
                    // The school name is sent as null here rather than taken from
                    // SchoolCollegeNameAddress.
                    obj.EVTELIO_School_Name__c = null;
                    obj.EVTELIO_LMS_USID__c = USID;
                    obj.EVTELIO_SDID__c = SDID;
                    List<SLeadObject> objLeadLst = new List<SLeadObject>();
                    objLeadLst.Add(obj);
                    // Convert.ToInt64 turns a null SDID into 0 but throws FormatException on
                    // non-numeric text, and that exception leaves this method. The IfAakashianPSID
                    // value fills the PSID parameter.
                    resp = UpdateProfileSalesForce(objLeadLst, Convert.ToInt64(SDID), IfAakashianPSID, USID);
                }
            }
            return resp;
        }

        /// <summary>
        /// Builds a root object with a records list holding exactly one record. On a serialization
        /// error it logs and returns "", which the caller treats as nothing to send.
        /// </summary>
        private string GetSFRequestObject(string StudentId, string OpportunityId, string FirstName, string LastName, string FathersName, string MothersName, string Dob, string Gender, string Address, string State, string City, string Pincode, string SchoolName)
        {
            string strJson = "";
            try
            {
                SFRootObject root = new SFRootObject();
                root.records = new List<Record>();

                root.records.Add(new Record
                {
                    student_id = StudentId,
                    opportunity_id = OpportunityId,
                    first_name = FirstName,
                    last_name = LastName,
                    father_name = FathersName,
                    mother_name = MothersName,
                    birth_date = Dob,
                    gender = Gender,
                    address = Address,
                    state = State,
                    city = City,
                    pincode = Pincode
                });

                strJson = JsonConvert.SerializeObject(root);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return strJson;
        }

        /// <summary>
        /// For LMS profile updation to Sales Force Profile
        /// </summary>
        /// <param name="kl"></param>
        /// <param name="SDID"></param>
        /// <param name="PSID"></param>
        /// <param name="USID"></param>
        /// <returns></returns>
        public string UpdateProfileSalesForce(List<SLeadObject> kl, long SDID, string PSID, string USID)
        {
            // Wraps the lead list in the records field and POSTs it as UTF-8 to the InsertLead
            // endpoint. It returns the body on 200, 201 or 202, an empty string on other statuses
            // that come back as a response, and the exception message when anything throws.
            string res = "";
            string strResponse = "";
            string CallbackObj = string.Empty;
            try
            {
                SLbObject pn = new SLbObject();

                pn.records = kl;
                string sjson = JsonConvert.SerializeObject(pn);
                // CallbackObj keeps the request JSON so the lead log row can store exactly what
                // was sent.
                CallbackObj = sjson;

                // A missing LorrinexLeap_Lead key makes the indexer return null, and ToString then
                // throws. That exception is caught below and its message is returned.
                string webAddr = System.Configuration.ConfigurationManager.AppSettings["LorrinexLeap_Lead"].ToString() + "/InsertLead";


                HttpWebRequest httpWebRequest = WebRequest.Create(webAddr) as HttpWebRequest;

                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "Json";

                    byte[] bytes = Encoding.UTF8.GetBytes(sjson);

                    // The declared length must match the bytes written next; HttpWebRequest throws
                    // when the write and the declared length disagree.
                    httpWebRequest.ContentLength = bytes.Length;

                    Stream os = httpWebRequest.GetRequestStream();

                    os.Write(bytes, 0, bytes.Length);
                    os.Close();


                    // GetResponse throws WebException for error statuses, so such replies go to
                    // the catch block and leave no lead log row.
                    using (HttpWebResponse httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {

                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            //Record the response you receive into a string
                            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = streamReader.ReadToEnd().ToString();
                                strResponse = result;
                            }

                        }
                        else if (httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                        }

                        // Logged for every response that reaches this point, with strResponse
                        // still empty unless the status was 200, 201 or 202.
                        _dr.InsertSaleForceLeadLog(SDID, CallbackObj.ToString(), strResponse, "Website");

                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                // The caller receives the exception text in place of a response body, with nothing
                // else to mark it as an error.
                strResponse = ex.Message.ToString();

            }
            return strResponse;
        }
        /// <summary>
        /// For SF profile updation to SF profile
        /// </summary>
        /// <param name="FirstName"></param>
        /// <param name="LastName"></param>
        /// <param name="FathersName"></param>
        /// <param name="MothersName"></param>
        /// <param name="Dob"></param>
        /// <param name="Gender"></param>
        /// <param name="Address"></param>
        /// <param name="State"></param>
        /// <param name="City"></param>
        /// <param name="Pincode"></param>
        /// <returns></returns>
        private string SaveProfileSF(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation, string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress, List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string SDID, string PSID, string Email, string Mobile, string Country)
        {
            // Uses the same lookup as SaveProfileSalesForce but takes only the account path. When
            // no lookup row exists or the account id is empty, the result stays "SF:Failed".
            DataTable dataAccExpOpp = _kltdr.GetOpportunityIdSalesForce(USID, SDID, PSID);
            string stateCode = _sa.getSDFCState(State);
            string cityCode = _kltdr.GetCitySFDC(City);
            // SaleForceId is read directly from the country lookup, so a null result throws here.
            // That exception reaches SaveProfile's catch and skips both API log rows.
            string countryCode = _sa.getSDFCCountry(Country).SaleForceId;
            string resp = "SF:Failed";
            if (dataAccExpOpp != null && dataAccExpOpp.Rows.Count >= 1)
            {
                var AccountId = dataAccExpOpp.Rows[0]["SFAccountId"];
                var OpportunityId = dataAccExpOpp.Rows[0]["SFOpportunityId"];
                var LeadId = dataAccExpOpp.Rows[0]["SFLeadId"];
                SalesForceBL _objSF = new SalesForceBL();
                // A DBNull account id passes this null test and is then rejected by the
                // empty-string test below, because its ToString is empty.
                if (AccountId != null)
                {
                    if (!string.IsNullOrEmpty(AccountId.ToString()))
                    {
                        string sfData = GetSFRequest(AccountId.ToString(), OpportunityId.ToString(), FirstName, LastName, Dob, Gender, FathersName, FatherOccupation, MothersName, Nationality, Category, BloodGroup, USID, SDID, PSID, Email, Mobile, MarksGradeObtained, Address, stateCode, cityCode, Pincode, countryCode, SchoolCollegeNameAddress, RollNo);
                        if (!string.IsNullOrEmpty(sfData))
                        {
                            Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(sfData ?? ""));
                            resp = _objSF.UpdateProfileSaleForceNew(stream);
                        }
                    }
                }

            }
            return resp;
        }
        private string GetSFRequest(string AccountId, string OpportunityId, string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string Nationality, string Category, string BloodGroup, string USID, string SDID, string PSID, string Email, string Mobile, List<MarksGradeObtained> MarksGradeObtained, string Address, string stateCode, string cityCode, string Pincode, string CountryCode, string SchoolCollegeNameAddress, string RollNo)
        {
            string strJson = "";
            try
            {
                SFProfileRequest req = new SFProfileRequest();
                req.Profile = new List<SFProfile>();
                // Only the first grade entry is used, because of the break below. For example, two
                // entries for different classes yield one profile carrying the first entry's class
                // and grade. An empty list gives an empty Profile array. A null list throws, is
                // logged, and returns "", so SaveProfileSF sends nothing.
                foreach (var item in MarksGradeObtained)
                {
                    req.Profile.Add(new SFProfile
                    {
                        AccountId = AccountId,
                        OpportunityId = OpportunityId,
                        FirstName = FirstName,
                        LastName = LastName,
                        Dob = Dob,
                        Gender = Gender,
                        FathersName = FathersName,
                        FatherOccupation = FatherOccupation,
                        MothersName = MothersName,
                        Nationality = Nationality,
                        Category = Category,
                        BloodGroup = BloodGroup,
                        USID = USID,
                        SDID = SDID,
                        PSID = PSID,
                        Email = Email,
                        Mobile = Mobile,
                        ClassStudying = ClassCourseMapping.RomanToRoman(item.Class),
                        GradePercentage = item.GradePercentage,
                        Address = Address,
                        State = stateCode,
                        City = cityCode,
                        Pincode = Pincode,
                        CountryCode = CountryCode,
                        RollNo = RollNo

                    });
                    // Stops after the first entry, so the request never holds more than one
                    // profile.
                    break;
                }
                strJson = JsonConvert.SerializeObject(req);




            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
            }
            return strJson;
        }



        /// <summary>
        /// Turns each row into a dictionary of column names to values and serializes the list as a
        /// JSON array. For example, one row with Id 1 and Name "A" gives [{"Id":1,"Name":"A"}]. An
        /// empty table returns "No data" instead of "[]", and a null table throws on the Rows
        /// access.
        /// </summary>
        private string ConvertDataTabletoString(DataTable datatable)
        {
            string JSONString = string.Empty;

            DataTable dt = new DataTable();
            if (datatable.Rows.Count > 0)
            {
                dt = datatable;
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                List<Dictionary<string, object>> parentRow = new List<Dictionary<string, object>>();
                Dictionary<string, object> childRow;
                foreach (DataRow row in dt.Rows)
                {
                    childRow = new Dictionary<string, object>();
                    foreach (DataColumn col in dt.Columns)
                    {
                        // Dictionary.Add throws on a repeated key, but DataTable column names are
                        // already unique, so each row fills every key once.
                        childRow.Add(col.ColumnName, row[col]);
                    }
                    parentRow.Add(childRow);
                }
                JSONString = serializer.Serialize(parentRow);
            }
            else
            {
                JSONString = "No data";
            }

            return JSONString;
        }


        /// <summary>
        /// Returns "Success" only when the text deserializes to null, such as the JSON literal
        /// null, and "Failed " with a trailing space for any object. Malformed JSON throws to the
        /// caller.
        /// </summary>
        public string TestJsonCOnversion(string data)
        {
            ProfileUpdationRootObject result = JsonConvert.DeserializeObject<ProfileUpdationRootObject>(data);
            if (result == null)
            {
                return "Success";

            }
            return "Failed ";
        }

        /// <summary>
        /// POSTs data as JSON with Basic authentication taken from the GalbelixUserPWD setting. The
        /// response body is returned on 200, 201 or 202, and "Failed :" plus the text otherwise.
        /// Every outcome, including failures, is logged under logName.
        /// </summary>
        public string CallMethodBasicAuth(string url, string data, string logName = "Callback")
        {
            string str = string.Empty;
            string webAddr = url;
            try
            {

                HttpWebRequest httpWebRequest = WebRequest.Create(webAddr.ToString()) as HttpWebRequest;
                // A missing GalbelixUserPWD setting throws NullReferenceException here. The
                // WebException handler below does not catch it, so it reaches the caller without
                // an API log row. A malformed url thrown by WebRequest.Create above takes the same
                // route.
                string AuthUser = System.Configuration.ConfigurationManager.AppSettings["GalbelixUserPWD"].ToString();
                // This property is process-wide, so later connections made anywhere in the process
                // also use only TLS 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "Post";
                    httpWebRequest.ContentType = "application/json";
                    // The Basic scheme expects the setting as "user:password". It is encoded with
                    // the system default code page, so any non-ASCII characters depend on the
                    // machine.
                    httpWebRequest.Headers["Authorization"] = "Basic " + System.Convert.ToBase64String(Encoding.Default.GetBytes(AuthUser));
                    httpWebRequest.UserAgent = "LMSApi";


                    // Disposing the writer closes the request stream, which must happen before
                    // GetResponse so the body is complete.
                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        string json = data;

                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();

                    }
                    // Error statuses throw WebException from GetResponse, so they usually reach
                    // the catch and return "Failed :" plus the exception message rather than the
                    // reply body.
                    using (HttpWebResponse httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {

                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = objStream.ReadToEnd();
                                str = result;
                            }
                        }
                        else
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                str = "Failed :" + objStream.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    str = "Failed :No Request Create";
                }
            }
            catch (WebException ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, data);
                // The request data is passed to the exception log so the failed payload can be
                // matched to the error.
                str = "Failed :" + ex.Message.ToString();

            }
            // Runs after both success and caught failures, recording the request data next to the
            // result string.
            IxriDor.Util.ExLog.InsertAPILog(logName, "Mitevik", data, str, "");
            return str;
        }
      
        /// <summary>
        /// Dated : 29-08-2019
        /// </summary>
        /// <param name="url"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public string CallMethod(string url, string data)
        {
            // Sends data twice: appended as given as the strjson query value, and again as the
            // UTF-8 body. A 2xx reply gives "Success :" plus the body, and anything else gives
            // "Failed :" text. Every exception type is caught here, so each outcome reaches the
            // "Callback" log row.
            string str = string.Empty;
            // Example: a url U with data D produces the address U?strjson=D; no encoding is
            // applied to D.
            string webAddr = url + "?strjson=" + data;
            try
            {

                HttpWebRequest httpWebRequest = WebRequest.Create(webAddr.ToString()) as HttpWebRequest;

                if (httpWebRequest != null)
                {
                    httpWebRequest.Method = "Post";
                    httpWebRequest.ContentType = "application/json";
                    byte[] bytes = Encoding.UTF8.GetBytes(data);

                    // The body length is taken from the UTF-8 bytes, not from the string length,
                    // so multi-byte characters are counted correctly.
                    httpWebRequest.ContentLength = bytes.Length;

                    Stream os = httpWebRequest.GetRequestStream();

                    os.Write(bytes, 0, bytes.Length);
                    os.Close();

                    using (HttpWebResponse httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {

                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                // Unlike CallMethodBasicAuth and CallMethod_Get, a success here is
                                // prefixed with "Success :", so callers must strip that prefix to
                                // get the body.
                                str = "Success :" + objStream.ReadToEnd();
                            }
                        }
                        else
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                str = "Failed :" + objStream.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    str = "Failed :No Request Create";
                }
            }
            catch (Exception ex)
            {
                str = "Failed :" + ex.Message.ToString();
            }
            IxriDor.Util.ExLog.InsertAPILog("Callback", "Mitevik", data, str, "");
            return str;
        }
       
        public string getVendorURL(string data, string Vendor, string APIName)
        {
            // Returns the app setting whose key is the Vendor value.
            string encResponse = "";
            try
            {
                // A missing key makes the indexer return null, and ToString then throws. That
                // exception is logged and "" is returned.
                string strVendorUrl = ConfigurationManager.AppSettings[Vendor].ToString();
                encResponse = strVendorUrl;

            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");

            }
            return encResponse;
        }

        /// <summary>
        /// Dated : 30-08-2019
        /// </summary>
        /// <param name="url"></param>
        /// <param name="LogName"></param>
        /// <param name="Vendor"></param>
        /// <returns></returns>
        public string CallMethod_Get(string url, string LogName = "Callback", string Vendor = "")
        {
            // GETs url and returns the body unprefixed on 200, 201 or 202, or "Failed :" text
            // otherwise. The outcome is logged under LogName with Vendor as the second field and
            // the url as the request.
            string str = string.Empty;
            string webAddr = url;
            try
            {

                HttpWebRequest httpWebRequest = WebRequest.Create(webAddr.ToString()) as HttpWebRequest;


                if (httpWebRequest != null)
                {

                    httpWebRequest.Method = "Get";
                    httpWebRequest.ContentType = "text/plain";

                    // Error statuses throw from GetResponse and land in the catch, so their
                    // "Failed :" text carries the exception message rather than the reply body.
                    using (HttpWebResponse httpResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {



                        if (httpResponse.StatusCode == HttpStatusCode.OK || httpResponse.StatusCode == HttpStatusCode.Created || httpResponse.StatusCode == HttpStatusCode.Accepted)
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                string result = objStream.ReadToEnd();
                                str = result;
                            }
                        }
                        else
                        {
                            using (StreamReader objStream = new StreamReader(httpResponse.GetResponseStream()))
                            {
                                str = "Failed :" + objStream.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    str = "Failed :No Request Create";
                }
            }
            catch (Exception ex)
            {
                // Every exception type is caught, so the log row at the end is written for each
                // call, including failed ones.
                str = "Failed :" + ex.Message.ToString();
            }
            IxriDor.Util.ExLog.InsertAPILog(LogName, Vendor, url, str, "");
            return str;
        }


    }

}
