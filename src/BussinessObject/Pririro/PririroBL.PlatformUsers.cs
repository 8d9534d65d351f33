/*
 * Creates student accounts on several external learning platforms and removes product access from
 * them, as part of the partial PririroBL class. CreatePSIDAutoACST maps admission form fields onto
 * a StudentViewModel and has CreatePSID produce an 11-character student ID.
 * callVendorCreateUpdateAPI and CreateTrybyteAPIFromDb build the login name from that ID plus
 * "@learners.example", then send each application to DorveFenApi, LearntronFunction or MNFunction
 * calls according to its campus code and SKU fields. CreateUserTrybyteDb runs a batch over rows
 * read through SalesForceDR, deactivating first and creating afterwards, and
 * UnSubscribeProductUser turns a JSON request body into a call to DeactivateDPTUser. Within the
 * provisioning and deactivation methods, platform failures are caught and either logged through
 * ExLog or ignored, so they are not rethrown to callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxriDor.App_Code.ApiUtil;
using IxriDor.AutehnticationViewModel;
using IxriDor.BussinessObject.LearnTron;
using IxriDor.BussinessObject.Meritnation;
using IxriDor.BussinessObject.DorveFen.DorveFenApi;
using IxriDor.DataRepository.SalesForce;
using IxriDor.Util;
using IxriDor.Util.PeopleSoft;
using IxriDor.ViewModel;
using static IxriDor.ViewModel.LorrinexDigitalModel;
using Stream = System.IO.Stream;
using static IxriDor.ViewModel.MeritnationViewModels.Meritnation;
using Newtonsoft.Json;
using Oracle.ManagedDataAccess.Client;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data.Entity;
using System.Web.Hosting;
using System.Data;
using System.Text;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Reflection;


namespace IxriDor.BussinessObject.Pririro
{
    public partial class PririroBL
    {
        /// <summary>
        /// Builds a StudentViewModel from admission form fields and turns several of them into ERP
        /// codes. It then has CreatePSID.GeneratePSIDACST fill in the batch number and student ID
        /// through ref parameters. Only an ID of exactly 11 characters is returned; any other
        /// result comes back as an empty string. Coursetypeid, dob, Classstudying and Address are
        /// converted without a try block, so a non-numeric course type id, an unparsable date or a
        /// null class or address string throws to the caller.
        /// </summary>
        public string CreatePSIDAutoACST(string FirstName, string LastName, string Address, string Mobile, string ParentSalutation,
        string FatherName, string LastGrade, string Email, string SchoolName, string State, string City, int StrmCsrsMasterId, string Stream,
        string Coursetypeid, string Center, string Inquirytype, string InquiryDate, string inquiryStatus, string mKTPerson, string Remarks,
        string ALMSCreated, string USID, string gender, string dob, string Campus, string Pincode, string Classstudying, string Term, string SDID, string ExamDate, string RollNo, string examCode)
        {
            // _BatchNumber and _StudentID get their values only from GeneratePSIDACST, which
            // receives them by ref.
            string _BatchNumber = "";
            string _StudentID = "";
            var _objCreatePSID = new CreatePSID();
            string _RegisterBefore = "";
            string _Section = "";
            var _StudentViewModel = new StudentViewModel();
            var _objSV = new StudentViewModel
            {
                Firstname = FirstName,
                Lastname = LastName
            };
            var aes_address_1 = Address;
            // An address longer than 55 characters is cut to its first 54. A 60-character address
            // becomes 54 characters, and one of exactly 55 is kept whole.
            if (aes_address_1.Length > 55)
                aes_address_1 = aes_address_1.Substring(0, 54);
            _objSV.ADDRESS1 = aes_address_1;
            _objSV.PHONE = "";
            // The Mobile argument is stored in NATIONAL_ID, and PHONE is set empty.
            _objSV.NATIONAL_ID = Mobile;
            // A blank salutation or father name is replaced by a single space before the parts are
            // joined. Salutation "Mr" with a blank name gives "Mr" followed by two spaces, and two
            // blanks give three spaces.
            _objSV.AES_FATHER_NAME = (string.IsNullOrWhiteSpace(ParentSalutation) ? " " : ParentSalutation) + " " + (string.IsNullOrWhiteSpace(FatherName) ? " " : FatherName);
            _objSV.AES_MOTHER_NAME = "";
            _objSV.Grade = LastGrade;
            _objSV.EmailID = Email;
            _objSV.SchoolName = SchoolName;
            string prop_District;
            prop_District = State;
            // Only null falls back to "DL" and "delhi". An empty state or city string is kept as
            // it is.
            _objSV.PROP_STATE = prop_District ?? "DL";
            _objSV.CITY = City ?? "delhi";
            _objSV.Stream = StrmCsrsMasterId;
            _objSV.ACAD_GROUP = Convert.ToString(Stream);
            _objSV.CourseType = Coursetypeid;
            // CourseType keeps the raw string and CourseTypeID holds its integer. Convert.ToInt32
            // returns 0 for null and throws FormatException for text such as "A1".
            _objSV.CourseTypeID = Convert.ToInt32(Coursetypeid);
            // Academic career defaults to "3" and becomes "9" only for center code "006". Every
            // other center, including null, keeps "3".
            string aes_acad_career = "3";
            if (Center == "006")
            {
                aes_acad_career = "9";
            }
            _objSV.ACAD_CAREER = aes_acad_career;
            _objSV.Center = Center;
            _objSV.InquiryType = Inquirytype;
            // InquiryDate is stamped with the server's current local time at the moment of the
            // call.
            _objSV.InquiryDate = DateTime.Now;
            _objSV.InquiryStatus = inquiryStatus;
            _objSV.MKTPerson = mKTPerson;
            _objSV.Remarks = Remarks;
            // ALMSCreated fills both UserName and CreatedBy, and USID fills both USID and
            // AES_LMS_ID.
            _objSV.UserName = ALMSCreated;
            _objSV.CreatedBy = ALMSCreated;
            _objSV.USID = USID;
            _objSV.AES_LMS_ID = USID;
            _objSV.CenterId = Center;
            // The gender mapping is exact and case-sensitive. Null gives "M", "Male" gives "M",
            // and any other value, including "male" or "Female", gives "F".
            _objSV.PROP_SEX = gender != null ? (gender == "Male" ? "M" : "F") : "M";
            // Convert.ToDateTime returns DateTime.MinValue for a null dob and throws for text it
            // cannot parse under the current culture.
            _objSV.BirthDate = Convert.ToDateTime(dob); ;
            var objSFC = new SalesForceDR();
            // The ERP campus is looked up from the center code before the student is submitted.
            _objSV.CAMPUS = objSFC.GetERPCampus(Center);
            var Classstud = Classstudying;
            // Free-text class descriptions map to two-digit class codes through exact,
            // case-sensitive comparisons. For example, "XI Studying" and "Xth Passout" both give
            // "11", and "IX" gives "09". A value that matches no branch leaves AES_CLASS_CD unset.
            if (Classstud.Equals("Xth Studying") || Classstud.Equals("10") || Classstud.Equals("Xth"))
                _objSV.AES_CLASS_CD = "10";
            else if (Classstud.Equals("Xth Passout") || Classstud.Equals("11") || Classstud.Equals("XI") || Classstud.Equals("XIth") || Classstud.Equals("XI Studying"))
                _objSV.AES_CLASS_CD = "11";
            else if (Classstud.Equals("XII") || Classstud.Equals("12") || Classstud.Equals("XIIth"))
                _objSV.AES_CLASS_CD = "12";
            else if (Classstud.Equals("XIIth Passout") || Classstud.Equals("13"))
                _objSV.AES_CLASS_CD = "13";
            else if (Classstud.Equals("IXth") || Classstud.Equals("9") || Classstud.Equals("09") || Classstud.Equals("IX"))
                _objSV.AES_CLASS_CD = "09";
            else if (Classstud.Equals("VIIIth") || Classstud.Equals("8") || Classstud.Equals("08") || Classstud.Equals("VIII"))
                _objSV.AES_CLASS_CD = "08";
            else if (Classstud.Equals("VIIth") || Classstud.Equals("7") || Classstud.Equals("07") || Classstud.Equals("VII"))
                _objSV.AES_CLASS_CD = "07";
            // The model's Rollno and StudentMobile are sent blank. The RollNo argument reaches
            // GeneratePSIDACST as its own parameter, together with ExamDate.
            _objSV.Postal = Pincode;
            _objSV.Rollno = "";
            _objSV.StudentMobile = "";
            _objSV.AES_STUD_TYPE = "5";

            // The fixed source tag "AutoMation" is passed along with the exam, term and course
            // type data. SDID.ToString() throws if SDID is null.
            _objCreatePSID.GeneratePSIDACST(_objSV, ref _BatchNumber, ref _StudentID, ExamDate, RollNo, "AutoMation", SDID.ToString(), Term, Coursetypeid, examCode);
            // Length 11 counts as success. A shorter, longer or empty value comes back as "", so
            // "12345678901" is returned but "ERR" yields "".
            if (_StudentID.Length == 11)
            {
                return _StudentID;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Goes through each application and picks the platforms to set up from its Campus code and
        /// SKU fields. A Campus containing "007", or a non-empty TBSKU, leads to DorveFen account
        /// creation and product activation. A Campus containing "006" leads to the WizIqSku
        /// auto-login, to Learntron batch mapping, or, when mnSku is set, to MN user creation, a
        /// subscription and a callback. The two checks are independent, so one application can take
        /// both routes. An exception anywhere ends the loop and is logged once with the PSID.
        /// </summary>
        public void callVendorCreateUpdateAPI(string username, string groups, string email, string mobile,
            List<ApplicationModel> applicationModel, string address = "", string password = "", string role = "",
            string stream = "", string firstname = "", string lastname = "", int[] batchIds = null,
            string availableUntil = "", int userContext = 5, string userRole = "Student", string apiToCall = "", string PSID = "",
            string subscriptiontype = "", string sso_username = "",
            string mnUid = "", string Gender = "", string fatherName = "",
            string motherName = "", string dob = "", string fatherMobile = "", string motherMobile = "",
            string fatherEmail = "", string motherEmail = "", string pincode = "", string status = "", string WebUid = "")
        {
            try
            {
                for (int i = 0; i < applicationModel.Count; i++)
                {
                    // apiToCall, stream and subscriptiontype are overwritten from the current
                    // item. groups is replaced only when the class mapping is non-empty; otherwise
                    // it keeps the previous item's value or the caller's value.
                    apiToCall = applicationModel[i].Campus;
                    string ClassCourse = "";
                    // Any ClassCourse containing "13" is labelled as class 12, so
                    // NumericToRoman("12") builds the group. A null ClassCourse throws here and
                    // stops all remaining items.
                    if (applicationModel[i].ClassCourse.Contains("13"))
                    {
                        ClassCourse = ClassCourseMapping.NumericToRoman("12");
                    }
                    else
                    {
                        ClassCourse = ClassCourseMapping.NumericToRoman(applicationModel[i].ClassCourse);
                    }
                    if (!string.IsNullOrEmpty(ClassCourse))
                    {
                        groups = "Class " + ClassCourse;
                    }
                    stream = applicationModel[i].Stream;
                    string usernamedorvefen = PSID + "@learners.example";
                    if (!String.IsNullOrEmpty(apiToCall))
                    {
                        // A Campus with "007" anywhere in it, or any non-empty TBSKU, selects
                        // DorveFen set-up. Because this is Contains, a code like "10070" also
                        // matches.
                        if (apiToCall.Contains("007") || !String.IsNullOrEmpty(applicationModel[i].TBSKU))
                        {
                            // With an SSO user name, the account is created carrying that name and
                            // the fallback path also maps it. The else branch below repeats the
                            // same steps without SSO.
                            if (!String.IsNullOrEmpty(sso_username))
                            {
                                var objdptactivate = new DorveFenApi();
                                CreateUser _objuser = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, sso_username, stream);
                                // CreateUser returns a JSON envelope whose ResponseMessage itself
                                // holds a JSON array. The first element's uid identifies the new
                                // account.
                                string responsedpt = objdptactivate.CreateUser(_objuser);
                                var obj = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsedpt);
                                string dpt_uid = string.Empty;
                                if (!string.IsNullOrEmpty(obj.ResponseMessage))
                                {
                                    // If the message is not that array, or is an empty one, the
                                    // error is logged and dpt_uid stays empty, which sends the
                                    // flow to the lookup by email below.
                                    try
                                    {
                                        var k = JsonConvert.DeserializeObject<List<CreateUserResponse>>(obj.ResponseMessage);
                                        dpt_uid = k[0].uid;
                                    }
                                    catch (Exception ex)
                                    {
                                        ExLog.SaveExLog("DorveFenActivate_" + MethodInfo.GetCurrentMethod().Name, ex, "");
                                    }
                                }


                                var sku = applicationModel[i].TBSKU;
                                string sku1 = "";
                                if (!string.IsNullOrEmpty(sku))
                                {
                                    try
                                    {
                                        // The activation code is the second hyphen-separated part
                                        // of TBSKU, so "TB-204-Y" gives "204". A SKU without a
                                        // hyphen raises an index error that is ignored, leaving
                                        // sku1 empty.
                                        sku1 = sku.Split(new char[] { '-' })[1];
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                // subscriptiontype carries the full SKU and sku1 only its second
                                // part. Both go to ActivateProductAtDorveFen.
                                subscriptiontype = applicationModel[i].TBSKU;
                                // A uid from the create response means a new account: the PSID is
                                // stored against it and the product is activated.
                                if (!string.IsNullOrEmpty(dpt_uid))
                                {
                                    var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                    var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                        subscriptiontype);
                                }
                                else
                                {
                                    // Without a uid, the account is looked up by email. If none is
                                    // found, dpt_uid stays empty and is still passed to updatePSID
                                    // and MapUserSSO.
                                    var _user = DorveFenApi.GetUserInfo(email);
                                    if (_user != null)
                                        dpt_uid = _user.uid;
                                    var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                    var mapPSIDandSSo = DorveFenApi.MapUserSSO(dpt_uid, sso_username);
                                    var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                        subscriptiontype);

                                }
                            }
                            else
                            {
                                // Same sequence as the SSO branch, except the account is created
                                // without an SSO name and the fallback path does no SSO mapping.
                                var objdptactivate = new DorveFenApi();
                                CreateUser _objuser = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, "", stream);
                                string responsedpt = objdptactivate.CreateUser(_objuser);
                                var obj = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsedpt);
                                string dpt_uid = string.Empty;
                                if (!string.IsNullOrEmpty(obj.ResponseMessage))
                                {
                                    try
                                    {
                                        var k = JsonConvert.DeserializeObject<List<CreateUserResponse>>(obj.ResponseMessage);
                                        dpt_uid = k[0].uid;
                                    }
                                    catch (Exception ex)
                                    {
                                        ExLog.SaveExLog("DorveFenActivate_" + MethodInfo.GetCurrentMethod().Name, ex, "");
                                    }
                                }


                                var sku = applicationModel[i].TBSKU;
                                string sku1 = "";
                                if (!string.IsNullOrEmpty(sku))
                                {
                                    try
                                    {
                                        sku1 = sku.Split(new char[] { '-' })[1];
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                subscriptiontype = applicationModel[i].TBSKU;
                                if (!string.IsNullOrEmpty(dpt_uid))
                                {
                                    var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                    var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                        subscriptiontype);
                                }
                                else
                                {
                                    var _user = DorveFenApi.GetUserInfo(email);
                                    if (_user != null)
                                        dpt_uid = _user.uid;
                                    var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                    var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                        subscriptiontype);

                                }
                            }



                        }
                        // Checked independently of the DorveFen condition. Inside it, an empty
                        // mnSku leads to the WizIq or Learntron route, and a non-empty mnSku leads
                        // to MNFunction.
                        if (apiToCall.Contains("006"))
                        {
                            if (String.IsNullOrEmpty(applicationModel[i].mnSku))
                            {
                                //if wiz sku exists then call wizq api
                                var wiz_sku = applicationModel[i].WizIqSku;
                                if (!string.IsNullOrEmpty(wiz_sku))
                                {
                                    // Only the auto-login request is made for this item; no
                                    // Learntron batches are touched.
                                    var obj = new DorveFenApi().GetAutoLoginUrl(email, "wiziq", wiz_sku, firstname, lastname);
                                }
                                else
                                {
                                    if (!String.IsNullOrEmpty(sso_username))
                                    {
                                        // LearntronBatchId is a comma-separated list, so "12,34"
                                        // becomes [12, 34] and replaces the batchIds argument. An
                                        // empty or non-numeric entry makes int.Parse throw, which
                                        // ends all remaining items through the outer catch.
                                        batchIds = Array.ConvertAll(applicationModel[i].LearntronBatchId.Split(','), int.Parse);
                                        var _learntronFunctionObj = new LearntronFunction();
                                        // If no Learntron user exists for the email, one is
                                        // created with the SSO name, and a matching DorveFen
                                        // account is created too. If the user exists, only the SSO
                                        // name is mapped. In both cases the user is then mapped to
                                        // the batches until availableUntil, with the given context
                                        // and role.
                                        if (!(_learntronFunctionObj.getUserByEmail(email)))
                                        {
                                            bool sucsess = _learntronFunctionObj.createUserSSO(usernamedorvefen, firstname, lastname, email, password, sso_username);
                                            
                                            CreateUser _objuser3 = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, sso_username, stream);
                                            var objdptactivate3 = new DorveFenApi();
                                            string responsedpt3 = objdptactivate3.CreateUser(_objuser3);

                                        }
                                        else
                                        {
                                            var result = _learntronFunctionObj.mapSSOIdForUsers(usernamedorvefen, sso_username);
                                        }
                                        var learntronServices = _learntronFunctionObj.mapUsertoBatchesSSO(usernamedorvefen, batchIds,
                                            availableUntil,
                                            userContext, userRole, sso_username);
                                    }
                                    else
                                    {
                                        batchIds = Array.ConvertAll(applicationModel[i].LearntronBatchId.Split(','), int.Parse);
                                        var _learntronFunctionObj = new LearntronFunction();
                                        // In the non-SSO variant, users are created in Learntron
                                        // and DorveFen only when checkIfUserExist reports none.
                                        // Batches are then mapped without an SSO name.
                                        if (!(_learntronFunctionObj.checkIfUserExist(email)))
                                        {
                                            bool sucsess = _learntronFunctionObj.createUser(usernamedorvefen, firstname, lastname, email, password);

                                            CreateUser _objuser3 = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, "", stream);
                                            var objdptactivate3 = new DorveFenApi();
                                            string responsedpt3 = objdptactivate3.CreateUser(_objuser3);
                                        }
                                        var learntronServices = _learntronFunctionObj.mapUsertoBatches(usernamedorvefen, batchIds,
                                            availableUntil,
                                            userContext, userRole);
                                    }
                                }

                            }
                            else
                            {

                                // The MN route creates the MN user only when no mnUid is known and
                                // subscribes once a usable uid exists. It reports the outcome to
                                // the callback API for every item that reaches it.
                                MNFunction mnfunctions = new MNFunction();
                                string mnSubscriptionId = "";
                                // mnUid is the method parameter itself, so a uid obtained for one
                                // item carries over to later items and skips their user creation.
                                if (String.IsNullOrEmpty(mnUid))
                                {
                                    MNUserCreationResp _mnUserCreationResp = new MNUserCreationResp();
                                    var createUsermn = new CreateUserMN();
                                    var _Gender = "";
                                    if (!string.IsNullOrEmpty(Gender))
                                    {
                                        // Gender is lower-cased and reduced to "M" or "F". A value
                                        // matching no case stays lower-cased, so "Other" is sent
                                        // as "other", and an empty Gender is sent as "".
                                        _Gender = Gender.ToLower();
                                        switch (_Gender)
                                        {
                                            case "male": case "m": // the website sends M or F
                                                _Gender = "M";
                                                break;
                                            case "female": case "f":
                                                _Gender = "F";
                                                break;

                                        }
                                    }
                                    // Only the first 10 characters of dob are sent, so
                                    // "2005-04-12T00:00:00" becomes "2005-04-12". Shorter values
                                    // pass unchanged.
                                    var _dob = dob.Length > 10 ? dob.Substring(0, 10) : dob;
                                    createUsermn.username = usernamedorvefen;
                                    createUsermn.ssoUsername = sso_username;
                                    createUsermn.psid = PSID;
                                    createUsermn.firstName = firstname;
                                    createUsermn.lastName = lastname;
                                    createUsermn.email = email;
                                    createUsermn.@class = applicationModel[i].ClassCourse;
                                    createUsermn.stream = stream;
                                    createUsermn.mobile = mobile;
                                    createUsermn.gender = _Gender;
                                    createUsermn.fatherName = fatherName;
                                    createUsermn.motherName = motherName;
                                    createUsermn.dob = _dob;
                                    createUsermn.fatherMobile = fatherMobile;
                                    createUsermn.motherMobile = motherMobile;
                                    createUsermn.fatherEmail = fatherEmail;
                                    createUsermn.motherEmail = motherEmail;
                                    createUsermn.pincode = pincode;
                                    createUsermn.status = status;
                                    createUsermn.mnUid = mnUid;
                                    string jsonModel = JsonConvert.SerializeObject(createUsermn);
                                    var response = mnfunctions.CreateUserMN(jsonModel);
                                    // A response that fails to parse leaves the newly constructed
                                    // MNUserCreationResp in place. Whenever data is missing, mnUid
                                    // becomes "0", which blocks the subscription step below.
                                    try
                                    {
                                        _mnUserCreationResp = JsonConvert.DeserializeObject<MNUserCreationResp>(response);
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    if (_mnUserCreationResp.data != null)
                                    {
                                        mnUid = _mnUserCreationResp.data.mnUid;
                                    }
                                    else
                                    {
                                        mnUid = "0";
                                    }
                                    // The DorveFen account is created alongside the MN user. Any
                                    // failure in this block is swallowed, so it cannot stop the MN
                                    // subscription or the callback.
                                    try
                                    {
                                        CreateUser _objuser3 = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, sso_username, stream);
                                        var objdptactivate3 = new DorveFenApi();
                                        string responsedpt3 = objdptactivate3.CreateUser(_objuser3);

                                        var obj = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsedpt3);
                                        string dpt_uid = string.Empty;
                                        if (!string.IsNullOrEmpty(obj.ResponseMessage))
                                        {
                                            try
                                            {
                                                var k = JsonConvert.DeserializeObject<List<CreateUserResponse>>(obj.ResponseMessage);
                                                dpt_uid = k[0].uid;
                                            }
                                            catch (Exception ex)
                                            {
                                                ExLog.SaveExLog("DorveFenActivate_" + MethodInfo.GetCurrentMethod().Name, ex, PSID);
                                            }
                                        }
                                        // Same uid handling as the DorveFen route, but without
                                        // product activation. The SSO mapping is attempted only
                                        // when an SSO name was given.
                                        if (!string.IsNullOrEmpty(dpt_uid))
                                        {
                                            var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                        }
                                        else
                                        {
                                            var _user = DorveFenApi.GetUserInfo(email);
                                            if (_user != null)
                                                dpt_uid = _user.uid;
                                            var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                            if (!string.IsNullOrEmpty(sso_username))
                                            {
                                                var mapPSIDandSSo = DorveFenApi.MapUserSSO(dpt_uid, sso_username);
                                            }

                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                                // A subscription needs a real MN uid. The value "0" from a failed
                                // creation skips it, leaving mnSubscriptionId empty.
                                if (!string.IsNullOrEmpty(mnUid) && mnUid != "0")
                                {
                                    MNProdSubscriptionResp _mnProdSubscriptionResp = new MNProdSubscriptionResp();
                                    var productSubscriptionMN = new ProductSubscriptionMN();
                                    productSubscriptionMN.mnSku = applicationModel[i].mnSku;
                                    productSubscriptionMN.mnUid = mnUid;
                                    productSubscriptionMN.branchCode = applicationModel[i].Campus;
                                    // BatchDate is cut to its first 10 characters, so it must be
                                    // at least 10 long. A shorter value throws and ends the loop.
                                    productSubscriptionMN.batchDate = applicationModel[i].BatchDate.Substring(0, 10);
                                    productSubscriptionMN.batchTiming = applicationModel[i].BatchTiming;
                                    var _jsonMN = JsonConvert.SerializeObject(productSubscriptionMN);
                                    var subResp = mnfunctions.ProductSubscriptionMN(_jsonMN);
                                    try
                                    {
                                        _mnProdSubscriptionResp = JsonConvert.DeserializeObject<MNProdSubscriptionResp>(subResp);
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    // A missing data section sets the subscription id to "0",
                                    // which tells a failed subscription apart from the empty id of
                                    // one never attempted.
                                    if (_mnProdSubscriptionResp.data != null)
                                    {
                                        mnSubscriptionId = _mnProdSubscriptionResp.data.subscriptionId;
                                    }
                                    else
                                    {
                                        mnSubscriptionId = "0";
                                    }
                                }

                                // The callback goes out for every MN item, failures included, as a
                                // one-element JSON array carrying WebUid, PSID, mnSku, mnUid and
                                // subscriptionId. Its URL comes from getVendorURL and it is sent
                                // through CallMethodBasicAuth. Errors here are logged with the
                                // PSID and do not stop the loop.
                                try
                                {
                                    var req = new PririroCallbackResMN();
                                    var requestList = new List<PririroCallbackResMN>();
                                    req.WebUid = WebUid;
                                    req.PSID = PSID;
                                    req.mnSku = applicationModel[i].mnSku;
                                    req.mnUid = mnUid;
                                    req.subscriptionId = mnSubscriptionId;
                                    requestList.Add(req);
                                    var requeststring = JsonConvert.SerializeObject(requestList);
                                    string mitevik_ApiUrl = getVendorURL("", "MitevikMNCallbackResApi", "");

                                    string result = CallMethodBasicAuth(mitevik_ApiUrl, requeststring, "MitevikMNCallbackResApi");

                                }
                                catch (Exception ex)
                                {
                                    ExLog.SaveExLog("MitevikMNCallbackResApi_" + MethodInfo.GetCurrentMethod().Name, ex, PSID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, PSID);
            }
        }
        /// <summary>
        /// Runs a batch over pending rows read through SalesForceDR: deactivation rows first, then
        /// creation rows, each handled by a new PririroBL instance. If GetUserDeactivateData
        /// returns null, neither phase runs. An exception caught in a phase returns the status
        /// string from GetStatusbyComStatus with code 2 and the message, so an error while
        /// deactivating also skips every creation. Otherwise the result is "".
        /// </summary>
        public string CreateUserTrybyteDb()
        {
            var obj123 = new CreateTrybyteUserModel();
            var objres1 = new List<CreateTrybyteUserModel>();
            var obj = new SalesForceDR();
            List<DeactivateTrybyteUserModel> _objres = obj.GetUserDeactivateData();
            if (_objres != null)
            {
                try
                {
                    if (_objres != null)
                    {
                        if (_objres.Count > 0)
                        {
                            for (int i = 0; i < _objres.Count; i++)
                            {
                                // DeactivateDPTUser handles its own errors and returns "" on
                                // failure, so one bad row does not stop the rest.
                                new PririroBL().DeactivateDPTUser(_objres[i].UserName, _objres[i].PSID, _objres[i].SKU);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
                }
                try
                {
                    List<CreateTrybyteUserModel> _objres1 = obj.GetUserCreationData();
                    if (_objres1 != null)
                    {
                        if (_objres1.Count > 0)
                        {
                            for (int i = 0; i < _objres1.Count; i++)
                            {
                                // CreateTrybyteAPIFromDb catches and logs its own exceptions, so a
                                // failing row lets later rows continue.
                                new PririroBL().CreateTrybyteAPIFromDb(_objres1[i].UserName, _objres1[i].Groups, _objres1[i].Email, _objres1[i].Mobile, _objres1[i].Password, _objres1[i].Stream, _objres1[i].FirstName, _objres1[i].LastName, _objres1[i].UserRole, _objres1[i].apiToCall, _objres1[i].PSID, _objres1[i].subscriptiontype, _objres1[i].SSO_UserName, _objres1[i].Campus, _objres1[i].ClassCourse, _objres1[i].TBSKU, _objres1[i].WizIqSku);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    return HttpCodeResponse.GetStatusbyComStatus(2, ex.Message.ToString());
                }
            }
            return "";
        }
        /// <summary>
        /// Sets up a single stored creation row. Campus "007" or a non-empty TBSKU leads to
        /// DorveFen creation, PSID mapping, product activation and a mail through SendMailDPT, then
        /// a log row with the create and activation responses. Campus "006" with a WizIqSku only
        /// requests an auto-login URL. Unlike callVendorCreateUpdateAPI, the group label uses
        /// ClassCourse exactly as given, with no Roman numeral or class 13 mapping.
        /// </summary>
        public void CreateTrybyteAPIFromDb(string username, string groups, string email, string mobile,
           string password = "", string stream = "",
            string firstname = "", string lastname = "", string userRole = "Student", string apiToCall = "", string PSID = "", string subscriptiontype = "", string sso_username = "",
            string Campus = "", string ClassCourse = "", string TBSKU = "", string WizIqSku = "")
        {
            try
            {
                apiToCall = Campus;
                groups = "Class " + ClassCourse;
                string usernamedorvefen = PSID + "@learners.example";
                if (!String.IsNullOrEmpty(apiToCall))
                {
                    if (apiToCall.Contains("007") || !String.IsNullOrEmpty(TBSKU))

                    {
                        if (!String.IsNullOrEmpty(sso_username))
                        {
                            // newresponse holds the activation response for the log. In this SSO
                            // branch it is set only on the lookup path, so a newly created account
                            // logs an empty activation response.
                            string newresponse = string.Empty;
                            var objdptactivate = new DorveFenApi();
                            CreateUser _objuser = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, sso_username, stream);
                            string responsedpt = objdptactivate.CreateUser(_objuser);

                            var objdeserilized = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsedpt);
                            string dpt_uid = string.Empty;
                            if (!string.IsNullOrEmpty(objdeserilized.ResponseMessage))
                            {
                                try
                                {
                                    var k = JsonConvert.DeserializeObject<List<CreateUserResponse>>(objdeserilized.ResponseMessage);
                                    dpt_uid = k[0].uid;
                                }
                                catch (Exception ex)
                                {
                                    ExLog.SaveExLog("DorveFenActivate_" + MethodInfo.GetCurrentMethod().Name, ex, "");
                                }
                            }


                            var sku = TBSKU;
                            string sku1 = "";
                            if (!string.IsNullOrEmpty(sku))
                            {
                                try
                                {
                                    sku1 = sku.Split(new char[] { '-' })[1];
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            subscriptiontype = TBSKU;
                            if (!string.IsNullOrEmpty(dpt_uid))
                            {
                                var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                    subscriptiontype);
                                // Mail failures are ignored so they cannot block the log write
                                // below.
                                try
                                {
                                    SendMailDPT(usernamedorvefen, password, email);
                                }
                                catch(Exception ex)
                                { }
                            }
                            else
                            {
                                var _user = DorveFenApi.GetUserInfo(email);
                                if (_user != null)
                                    dpt_uid = _user.uid;
                                var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                var mapPSIDandSSo = DorveFenApi.MapUserSSO(dpt_uid, sso_username);
                                var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                    subscriptiontype);
                                newresponse = activateproductdpt;
                                try
                                {
                                    SendMailDPT(usernamedorvefen, password, email);
                                }
                                catch (Exception ex)
                                { }
                            }

                            // The log row stores the PSID, the raw create response and the
                            // activation response.
                            ExLog.InsertcreateuserTbLogDb(PSID, responsedpt, newresponse);
                        }
                        else
                        {
                            var objdptactivate = new DorveFenApi();
                            string newresponse = string.Empty;
                            CreateUser _objuser = GetDorvefenUserObj(usernamedorvefen, groups, email, mobile, password, "", stream);
                            string responsedpt = objdptactivate.CreateUser(_objuser);
                            var objdeserilized = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(responsedpt);
                            string dpt_uid = string.Empty;
                            if (!string.IsNullOrEmpty(objdeserilized.ResponseMessage))
                            {
                                try
                                {
                                    var k = JsonConvert.DeserializeObject<List<CreateUserResponse>>(objdeserilized.ResponseMessage);
                                    dpt_uid = k[0].uid;
                                }
                                catch (Exception ex)
                                {
                                    ExLog.SaveExLog("DorveFenActivate_" + MethodInfo.GetCurrentMethod().Name, ex, "");
                                }
                            }


                            var sku = TBSKU;
                            string sku1 = "";
                            if (!string.IsNullOrEmpty(sku))
                            {
                                try
                                {
                                    sku1 = sku.Split(new char[] { '-' })[1];
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            subscriptiontype = TBSKU;
                            if (!string.IsNullOrEmpty(dpt_uid))
                            {
                                var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                    subscriptiontype);
                                newresponse = activateproductdpt;
                                try
                                {
                                    SendMailDPT(usernamedorvefen, password, email);
                                }
                                catch (Exception ex)
                                { }
                            }
                            else
                            {
                                var _user = DorveFenApi.GetUserInfo(email);
                                if (_user != null)
                                    dpt_uid = _user.uid;
                                var dpt_mappsid = DorveFenApi.updatePSID(usernamedorvefen, dpt_uid);
                                var activateproductdpt = objdptactivate.ActivateProductAtDorveFen(usernamedorvefen, sku1,
                                    subscriptiontype);
                                newresponse = activateproductdpt;
                                try
                                {
                                    SendMailDPT(usernamedorvefen, password, email);
                                }
                                catch (Exception ex)
                                { }

                            }

                            ExLog.InsertcreateuserTbLogDb(PSID, responsedpt, newresponse);
                        }


                    }
                    // For campus "006", only the WizIqSku auto-login is handled here; this method
                    // has no Learntron or MN route.
                    if (apiToCall.Contains("006"))
                    {
                        //if wiz sku exists then call wizq api
                        var wiz_sku = WizIqSku;
                        if (!string.IsNullOrEmpty(wiz_sku))
                        {
                            var obj = new DorveFenApi().GetAutoLoginUrl(email, "wiziq", wiz_sku, firstname, lastname);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, "");
            }
        }

        /// <summary>
        /// Handles a deactivation request body. It reads the body through ApiComUtil.get1MbBytes
        /// and answers an empty string when it holds more than 1,000,000 bytes. Otherwise it
        /// decodes the body as UTF-8 JSON carrying username and product_sku and deactivates that
        /// product without a PSID. Invalid JSON throws to the caller from the deserialization. An
        /// exception inside the try, such as a body of null leaving obj null, returns the exception
        /// text and skips the InsertAPILog record.
        /// </summary>
        public string UnSubscribeProductUser(Stream data)
        {
            string decodedString = string.Empty;
            bool exceedsLimit = true;
            string PSID = "";
            string response_status = "";
            byte[] kiloBytes = new ApiComUtil().get1MbBytes(data);
            // Exactly 1,000,000 bytes is still accepted; 1,000,001 is rejected.
            if (kiloBytes.Length > 1000000)
            {
                exceedsLimit = false;
                return string.Empty;
            }
            else
            {
                JavaScriptSerializer ser = new JavaScriptSerializer();
                string json = System.Text.Encoding.UTF8.GetString(kiloBytes);
                var obj = new DeactivateDPTUser();

                obj = JsonConvert.DeserializeObject<DeactivateDPTUser>(json);
                string deactivate_status = "";
                try
                {
                    // PSID is passed empty, so the deactivation log row for this request carries
                    // no PSID.
                    deactivate_status = new PririroBL().DeactivateDPTUser(obj.username, "", obj.product_sku);
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
                // The API log keeps the raw request JSON next to the status returned to the
                // caller.
                ExLog.InsertAPILog("DeactivateProduct", "IxriDor", json, deactivate_status, "");
                return deactivate_status;
            }
        }

        /// <summary>
        /// Deactivates a product for a user through DorveFenApi and records the PSID and the
        /// response with InsertDeactivateUserLog. The response text is returned as it is. On any
        /// exception the error is logged and "" is returned, so callers see the same value as for
        /// an empty response.
        /// </summary>
        public string DeactivateDPTUser(string UserName = "", string PSID = "", string SKU = "")
        {
            string result_status = "";
            try
            {
                DorveFenApi objdptactivate = new DorveFenApi();
                string response = objdptactivate.DeactivateProductAtDorveFen(UserName, PSID, SKU);
                result_status = response;
                ExLog.InsertDeactivateUserLog(PSID, "", response);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, "");
                
            }
            return result_status;
        }
    }
}
