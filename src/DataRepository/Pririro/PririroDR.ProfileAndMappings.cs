/*
 * Saves student website transactions and LMS profiles through SQL Server stored procedures, and
 * looks up mapping values such as stream, ERP course type, exam time code, and lead priority and
 * campaign from SQL Server and Oracle. Each save method creates its own connection, binds
 * parameters, executes, and wraps the outcome in a Response JSON string built from the template
 * that HttpCodeResponse.GetStatusbyComStatus returns. The connection is closed in a finally block.
 * The lookup methods build query text by concatenating values escaped with EscapeSqlText and run
 * it through ApiSqlFactory. On failure they log through ExLog and return a default such as "0",
 * null, an empty string or an empty list. GetErpCourseType queries one Oracle view first and falls
 * back to a second view when no row comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using System.Web.Configuration;
using IxriDor.App_Code;
using Newtonsoft.Json;
using IxriDor.AutehnticationViewModel;
using IxriDor.ViewModel.PririroViewModels;
using System.IO;
using System.Reflection;
using IxriDor.Util;

namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
       
    {
        #region SAVE_WEBSITE_TRANSACTION_STUDENT_UTM


        /// <summary>
        /// Sends every argument to [IxriDor].[SaveStudentTransactionWebsiteUTM] as a same-named
        /// input parameter and returns a serialized Response. On success the message is the first
        /// column of the first row the procedure returns. On any exception the message is "Failed@"
        /// plus the exception text, with code 500. The return type is object, but both paths return
        /// a JSON string.
        /// </summary>
        public object ExecuteSaveStudentTransactionWebsiteUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State, string Source, string StrmCsrsMasterId,
          string CentreID, string InquiryStatus, string Remarks, string VoucherID, string TransactionAmount, string CenterCode,
          string UserID, string PaymentSource, string CourseName, string UtmSource, string USId, string SDId, string UtmId, string UtmCampaign, string UtmMedium, string Gclid,
          string UtmOther1, string UtmOther2, string UtmOther3, string ErpCourse, string TermId, string LeadPriority, string LeadType, string Installmentdetail, string ItemType, string Cashierofficer, string strClass, string CourseId, bool ResponseInCallBackURL, string Campaign, string ResponseByCallBackURlLink)
        {
            // The connection string lookup runs before the try block. If the "AESLFMSDB" entry is
            // missing, the exception reaches the caller directly instead of becoming a 500
            // Response.
            SqlConnection Con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string Procedure = "[IxriDor].[SaveStudentTransactionWebsiteUTM]";
            string tempStatus = string.Empty;
            try
            {
                SqlCommand cmd = new SqlCommand();

                // CommandType.StoredProcedure makes SqlClient bind parameters by name. The order
                // of the Parameters.Add calls below therefore does not have to match the
                // procedure's declaration order.
                cmd = new SqlCommand(Procedure, Con);
                cmd.CommandType = CommandType.StoredProcedure;
                // No Size is set on these string parameters, so SqlClient infers it from each
                // value's length. A null argument leaves Value as null rather than DBNull.Value.
                // SqlClient then omits the parameter, so the procedure's default applies, or the
                // call fails if the procedure has no default.
                SqlParameter FirstName_param = new SqlParameter();
                FirstName_param.ParameterName = "@FirstName";
                // FirstName, Email, City, State and Source are bound as varchar. Most of the other
                // text values are bound as nvarchar.
                FirstName_param.SqlDbType = SqlDbType.VarChar;
                FirstName_param.Direction = ParameterDirection.Input;
                FirstName_param.Value = FirstName;
                cmd.Parameters.Add(FirstName_param);

                SqlParameter LastName_param = new SqlParameter();
                LastName_param.ParameterName = "@LastName";
                LastName_param.SqlDbType = SqlDbType.NVarChar;
                LastName_param.Direction = ParameterDirection.Input;
                LastName_param.Value = LastName;
                cmd.Parameters.Add(LastName_param);

                SqlParameter Mobile_param = new SqlParameter();
                Mobile_param.ParameterName = "@Mobile";
                Mobile_param.SqlDbType = SqlDbType.NVarChar;
                Mobile_param.Direction = ParameterDirection.Input;
                Mobile_param.Value = Mobile;
                cmd.Parameters.Add(Mobile_param);

                SqlParameter Email_param = new SqlParameter();
                Email_param.ParameterName = "@Email";
                Email_param.SqlDbType = SqlDbType.VarChar;
                Email_param.Direction = ParameterDirection.Input;
                Email_param.Value = Email;
                cmd.Parameters.Add(Email_param);

                SqlParameter City_param = new SqlParameter();
                City_param.ParameterName = "@City";
                City_param.SqlDbType = SqlDbType.VarChar;
                City_param.Direction = ParameterDirection.Input;
                City_param.Value = City;
                cmd.Parameters.Add(City_param);

                SqlParameter State_param = new SqlParameter();
                State_param.ParameterName = "@State";
                State_param.SqlDbType = SqlDbType.VarChar;
                State_param.Direction = ParameterDirection.Input;
                State_param.Value = State;
                cmd.Parameters.Add(State_param);

                SqlParameter Source_param = new SqlParameter();
                Source_param.ParameterName = "@Source";
                Source_param.SqlDbType = SqlDbType.VarChar;
                Source_param.Direction = ParameterDirection.Input;
                Source_param.Value = Source;
                cmd.Parameters.Add(Source_param);

                SqlParameter StrmCsrsMasterId_param = new SqlParameter();
                StrmCsrsMasterId_param.ParameterName = "@StrmCsrsMasterId";
                StrmCsrsMasterId_param.SqlDbType = SqlDbType.NVarChar;
                StrmCsrsMasterId_param.Direction = ParameterDirection.Input;
                StrmCsrsMasterId_param.Value = StrmCsrsMasterId;
                cmd.Parameters.Add(StrmCsrsMasterId_param);

                SqlParameter CentreID_param = new SqlParameter();
                CentreID_param.ParameterName = "@CentreID";
                CentreID_param.SqlDbType = SqlDbType.NVarChar;
                CentreID_param.Direction = ParameterDirection.Input;
                CentreID_param.Value = CentreID;
                cmd.Parameters.Add(CentreID_param);

                SqlParameter InquiryStatus_Param = new SqlParameter();
                InquiryStatus_Param.ParameterName = "@InquiryStatus";
                InquiryStatus_Param.SqlDbType = SqlDbType.NVarChar;
                InquiryStatus_Param.Direction = ParameterDirection.Input;
                InquiryStatus_Param.Value = InquiryStatus;
                cmd.Parameters.Add(InquiryStatus_Param);

                SqlParameter Remarks_Param = new SqlParameter();
                Remarks_Param.ParameterName = "@Remarks";
                Remarks_Param.SqlDbType = SqlDbType.NVarChar;
                Remarks_Param.Direction = ParameterDirection.Input;
                Remarks_Param.Value = Remarks;
                cmd.Parameters.Add(Remarks_Param);



                SqlParameter UtmSource_param = new SqlParameter();
                UtmSource_param.ParameterName = "@UtmSource";
                UtmSource_param.SqlDbType = SqlDbType.NVarChar;
                UtmSource_param.Direction = ParameterDirection.Input;
                UtmSource_param.Value = UtmSource;
                cmd.Parameters.Add(UtmSource_param);

                SqlParameter UtmId_param = new SqlParameter();
                UtmId_param.ParameterName = "@UtmId";
                UtmId_param.SqlDbType = SqlDbType.NVarChar;
                UtmId_param.Direction = ParameterDirection.Input;
                UtmId_param.Value = UtmId;
                cmd.Parameters.Add(UtmId_param);

                SqlParameter UtmCampaign_param = new SqlParameter();
                UtmCampaign_param.ParameterName = "@UtmCampaign";
                UtmCampaign_param.SqlDbType = SqlDbType.NVarChar;
                UtmCampaign_param.Direction = ParameterDirection.Input;
                UtmCampaign_param.Value = UtmCampaign;
                cmd.Parameters.Add(UtmCampaign_param);

                SqlParameter UtmMedium_param = new SqlParameter();
                UtmMedium_param.ParameterName = "@UtmMedium";
                UtmMedium_param.SqlDbType = SqlDbType.NVarChar;
                UtmMedium_param.Direction = ParameterDirection.Input;
                UtmMedium_param.Value = UtmMedium;
                cmd.Parameters.Add(UtmMedium_param);

                SqlParameter Gclid_param = new SqlParameter();
                Gclid_param.ParameterName = "@Gclid";
                Gclid_param.SqlDbType = SqlDbType.NVarChar;
                Gclid_param.Direction = ParameterDirection.Input;
                Gclid_param.Value = Gclid;
                cmd.Parameters.Add(Gclid_param);

                SqlParameter UtmOther1_param = new SqlParameter();
                UtmOther1_param.ParameterName = "@UtmOther1";
                UtmOther1_param.SqlDbType = SqlDbType.NVarChar;
                UtmOther1_param.Direction = ParameterDirection.Input;
                UtmOther1_param.Value = UtmOther1;
                cmd.Parameters.Add(UtmOther1_param);

                SqlParameter UtmOther2_param = new SqlParameter();
                UtmOther2_param.ParameterName = "@UtmOther2";
                UtmOther2_param.SqlDbType = SqlDbType.NVarChar;
                UtmOther2_param.Direction = ParameterDirection.Input;
                UtmOther2_param.Value = UtmOther2;
                cmd.Parameters.Add(UtmOther2_param);

                SqlParameter UtmOther3_param = new SqlParameter();
                UtmOther3_param.ParameterName = "@UtmOther3";
                UtmOther3_param.SqlDbType = SqlDbType.NVarChar;
                UtmOther3_param.Direction = ParameterDirection.Input;
                UtmOther3_param.Value = UtmOther3;
                cmd.Parameters.Add(UtmOther3_param);

                SqlParameter ErpCourse_param = new SqlParameter();
                ErpCourse_param.ParameterName = "@ErpCourse";
                ErpCourse_param.SqlDbType = SqlDbType.NVarChar;
                ErpCourse_param.Direction = ParameterDirection.Input;
                ErpCourse_param.Value = ErpCourse;
                cmd.Parameters.Add(ErpCourse_param);

                SqlParameter TermId_param = new SqlParameter();
                TermId_param.ParameterName = "@TermId";
                TermId_param.SqlDbType = SqlDbType.NVarChar;
                TermId_param.Direction = ParameterDirection.Input;
                TermId_param.Value = TermId;
                cmd.Parameters.Add(TermId_param);

                SqlParameter LeadPriority_param = new SqlParameter();
                LeadPriority_param.ParameterName = "@LeadPriority";
                LeadPriority_param.SqlDbType = SqlDbType.NVarChar;
                LeadPriority_param.Direction = ParameterDirection.Input;
                LeadPriority_param.Value = LeadPriority;
                cmd.Parameters.Add(LeadPriority_param);

                SqlParameter LeadType_param = new SqlParameter();
                LeadType_param.ParameterName = "@LeadType";
                LeadType_param.SqlDbType = SqlDbType.NVarChar;
                LeadType_param.Direction = ParameterDirection.Input;
                LeadType_param.Value = LeadType;
                cmd.Parameters.Add(LeadType_param);


                SqlParameter Campaign_param = new SqlParameter();
                Campaign_param.ParameterName = "@Campaign";
                Campaign_param.SqlDbType = SqlDbType.NVarChar;
                Campaign_param.Direction = ParameterDirection.Input;
                Campaign_param.Value = Campaign;
                cmd.Parameters.Add(Campaign_param);

                // This is the only non-text parameter. The bool is sent as a SQL bit, so true
                // becomes 1 and false becomes 0.
                SqlParameter ResponseInCallBackURL_param = new SqlParameter();
                ResponseInCallBackURL_param.ParameterName = "@ResponseInCallBackURL";
                ResponseInCallBackURL_param.SqlDbType = SqlDbType.Bit;
                ResponseInCallBackURL_param.Direction = ParameterDirection.Input;
                ResponseInCallBackURL_param.Value = ResponseInCallBackURL;
                cmd.Parameters.Add(ResponseInCallBackURL_param);

                SqlParameter strClass_param = new SqlParameter();
                strClass_param.ParameterName = "@strClass";
                strClass_param.SqlDbType = SqlDbType.NVarChar;
                strClass_param.Direction = ParameterDirection.Input;
                strClass_param.Value = strClass;
                cmd.Parameters.Add(strClass_param);

                SqlParameter CourseId_param = new SqlParameter();
                CourseId_param.ParameterName = "@CourseId";
                CourseId_param.SqlDbType = SqlDbType.NVarChar;
                CourseId_param.Direction = ParameterDirection.Input;
                CourseId_param.Value = CourseId;
                cmd.Parameters.Add(CourseId_param);

                SqlParameter CenterCode_param = new SqlParameter();
                CenterCode_param.ParameterName = "@CenterCode";
                CenterCode_param.SqlDbType = SqlDbType.NVarChar;
                CenterCode_param.Direction = ParameterDirection.Input;
                CenterCode_param.Value = CenterCode;
                cmd.Parameters.Add(CenterCode_param);

                SqlParameter VoucherID_param = new SqlParameter();
                VoucherID_param.ParameterName = "@VoucherID";
                VoucherID_param.SqlDbType = SqlDbType.NVarChar;
                VoucherID_param.Direction = ParameterDirection.Input;
                VoucherID_param.Value = VoucherID;
                cmd.Parameters.Add(VoucherID_param);

                SqlParameter ResponseByCallBackURlLink_param = new SqlParameter();
                ResponseByCallBackURlLink_param.ParameterName = "@ResponseByCallBackURlLink";
                ResponseByCallBackURlLink_param.SqlDbType = SqlDbType.NVarChar;
                ResponseByCallBackURlLink_param.Direction = ParameterDirection.Input;
                ResponseByCallBackURlLink_param.Value = ResponseByCallBackURlLink;
                cmd.Parameters.Add(ResponseByCallBackURlLink_param);

                // The amount travels as text, so any conversion to a number happens inside the
                // procedure.
                SqlParameter TransactionAmount_param = new SqlParameter();
                TransactionAmount_param.ParameterName = "@TransactionAmount";
                TransactionAmount_param.SqlDbType = SqlDbType.NVarChar;
                TransactionAmount_param.Direction = ParameterDirection.Input;
                TransactionAmount_param.Value = TransactionAmount;
                cmd.Parameters.Add(TransactionAmount_param);

                SqlParameter UserID_param = new SqlParameter();
                UserID_param.ParameterName = "@UserID";
                UserID_param.SqlDbType = SqlDbType.NVarChar;
                UserID_param.Direction = ParameterDirection.Input;
                UserID_param.Value = UserID;
                cmd.Parameters.Add(UserID_param);

                SqlParameter PaymentSource_param = new SqlParameter();
                PaymentSource_param.ParameterName = "@PaymentSource";
                PaymentSource_param.SqlDbType = SqlDbType.NVarChar;
                PaymentSource_param.Direction = ParameterDirection.Input;
                PaymentSource_param.Value = PaymentSource;
                cmd.Parameters.Add(PaymentSource_param);

                SqlParameter CourseName_param = new SqlParameter();
                CourseName_param.ParameterName = "@CourseName";
                CourseName_param.SqlDbType = SqlDbType.NVarChar;
                CourseName_param.Direction = ParameterDirection.Input;
                CourseName_param.Value = CourseName;
                cmd.Parameters.Add(CourseName_param);

                SqlParameter USId_param = new SqlParameter();
                USId_param.ParameterName = "@USId";
                USId_param.SqlDbType = SqlDbType.NVarChar;
                USId_param.Direction = ParameterDirection.Input;
                USId_param.Value = USId;
                cmd.Parameters.Add(USId_param);

                SqlParameter SDId_param = new SqlParameter();
                SDId_param.ParameterName = "@SDId";
                SDId_param.SqlDbType = SqlDbType.NVarChar;
                SDId_param.Direction = ParameterDirection.Input;
                SDId_param.Value = SDId;
                cmd.Parameters.Add(SDId_param);

                // The C# variable is named Installment_param, but the database parameter is
                // @Installmentdetail, which carries the Installmentdetail argument.
                SqlParameter Installment_param = new SqlParameter();
                Installment_param.ParameterName = "@Installmentdetail";
                Installment_param.SqlDbType = SqlDbType.NVarChar;
                Installment_param.Direction = ParameterDirection.Input;
                Installment_param.Value = Installmentdetail;
                cmd.Parameters.Add(Installment_param);

                SqlParameter ItemType_param = new SqlParameter();
                ItemType_param.ParameterName = "@ItemType";
                ItemType_param.SqlDbType = SqlDbType.NVarChar;
                ItemType_param.Direction = ParameterDirection.Input;
                ItemType_param.Value = ItemType;
                cmd.Parameters.Add(ItemType_param);

                SqlParameter Cashierofficer_param = new SqlParameter();
                Cashierofficer_param.ParameterName = "@Cashierofficer";
                Cashierofficer_param.SqlDbType = SqlDbType.NVarChar;
                Cashierofficer_param.Direction = ParameterDirection.Input;
                Cashierofficer_param.Value = Cashierofficer;
                cmd.Parameters.Add(Cashierofficer_param);


                // The connection is opened only after all parameters are bound, so a failure while
                // building the command never leaves an open connection.
                Con.Open();
                object status = cmd.ExecuteScalar();
                // Status 1 selects the success template. It is deserialized into a Response so
                // that only ResponseMessage needs to change before the object is serialized again.
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(1, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                Res.ResponseMessage = status.ToString();
                return JsonConvert.SerializeObject(Res);
            }
            catch (Exception ex)
            {
                // The log key is the runtime class name plus the method name, for example
                // "PririroDR_ExecuteSaveStudentTransactionWebsiteUTM". The procedure name is
                // stored with it for context.
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), ex, Procedure);
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(0, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                // The failure template comes from status 0, but ResponseCode is then forced to 500
                // whatever that template contained.
                Res.ResponseCode = 500;
                Res.ResponseMessage = "Failed@" + ex.Message.ToString();
                return JsonConvert.SerializeObject(Res);
            }
            finally
            {
                // Runs after either return statement has built its JSON. Closing a SqlConnection
                // that never opened, for example because Open itself threw, does not raise an
                // error.
                Con.Close();
            }
        }

        #endregion SAVE_WEBSITE_TRANSACTION_STUDENT_UTM

        #region SAVE_PROFILE_LMS
        /// <summary>
        /// Writes a student profile to [IxriDor].[ProfileUpdateLMS] and returns a serialized
        /// Response string. The success message is the fixed text "Profile Updated Successfully in
        /// LMS", because ExecuteNonQuery's row count is not inspected. Any exception yields code
        /// 500 and a "Failed@" message.
        /// </summary>
        public string SaveProfileLMS(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation,
                                string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress,
                                List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string SDID, string PSID, string Email, string Mobile, string CountryCode)
        {


            // As in the other save methods, this lookup sits outside the try block, so a missing
            // connection string surfaces to the caller as an exception.
            SqlConnection Con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string Procedure = "[IxriDor].[ProfileUpdateLMS]";
            string tempStatus = string.Empty;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd = new SqlCommand(Procedure, Con);
                cmd.CommandType = CommandType.StoredProcedure;


                //SAVE PROFILE

                DateTime? Date = string.IsNullOrEmpty(Dob) ? DateTime.Parse("01/01/1990") : DateTime.Parse(Dob);


                // Parameters.Add(name, type) returns the new parameter, so its Value can be set in
                // the same statement. The same null-versus-DBNull behavior applies to each of
                // these values.
                cmd.Parameters.Add("@FirstName", SqlDbType.VarChar).Value = FirstName;
                cmd.Parameters.Add("@LastName", SqlDbType.VarChar).Value = LastName;
                // Date comes from Dob. An empty or null Dob becomes the parse of "01/01/1990",
                // which is 1 January 1990 under both day-first and month-first cultures. A
                // non-empty Dob is parsed with the current culture. An unparseable value throws
                // FormatException, and the catch block reports that as a 500 Response.
                cmd.Parameters.Add("@DOB", SqlDbType.DateTime).Value = Date;
                // Gender is sent as fixed-length char with an inferred size, so a one-letter value
                // such as "M" goes through as a single character.
                cmd.Parameters.Add("@Gender", SqlDbType.Char).Value = Gender;
                cmd.Parameters.Add("@GFName", SqlDbType.VarChar).Value = FathersName;
                cmd.Parameters.Add("@GOccupation", SqlDbType.VarChar).Value = FatherOccupation;
                cmd.Parameters.Add("@MotherName", SqlDbType.VarChar).Value = MothersName;
                cmd.Parameters.Add("@MOccupation", SqlDbType.VarChar).Value = MothersOccupation;
                cmd.Parameters.Add("@Nationality", SqlDbType.VarChar).Value = Nationality;
                cmd.Parameters.Add("@Category", SqlDbType.VarChar).Value = Category;
                cmd.Parameters.Add("@BloodGroup", SqlDbType.VarChar).Value = BloodGroup;
                cmd.Parameters.Add("@Address", SqlDbType.VarChar).Value = Address;
                cmd.Parameters.Add("@State", SqlDbType.VarChar).Value = State;
                cmd.Parameters.Add("@City", SqlDbType.VarChar).Value = City;
                cmd.Parameters.Add("@LandMark", SqlDbType.VarChar).Value = Landmark;
                cmd.Parameters.Add("@Pincode", SqlDbType.VarChar).Value = Pincode;
                cmd.Parameters.Add("@SchoolName", SqlDbType.VarChar).Value = SchoolCollegeNameAddress;

                // The list is sent to the procedure as one JSON text value. An empty list becomes
                // "[]". A null list becomes the literal text "null", which the procedure receives
                // as a string rather than as SQL NULL.
                string MarksGradeObtainedList = JsonConvert.SerializeObject(MarksGradeObtained);

                cmd.Parameters.Add("@MarksGradeObtained", SqlDbType.VarChar).Value = MarksGradeObtainedList;
                cmd.Parameters.Add("@EligibilityScholarship", SqlDbType.VarChar).Value = EligibilityScholarship;
                cmd.Parameters.Add("@IfAakashianPSID", SqlDbType.VarChar).Value = IfAakashianPSID;
                cmd.Parameters.Add("@Promo", SqlDbType.VarChar).Value = Promo;
                cmd.Parameters.Add("@Medium", SqlDbType.VarChar).Value = Medium;
                cmd.Parameters.Add("@MockType", SqlDbType.VarChar).Value = MockType;
                cmd.Parameters.Add("@RollNo", SqlDbType.VarChar).Value = RollNo;
                cmd.Parameters.Add("@USID", SqlDbType.VarChar).Value = USID;
                cmd.Parameters.Add("@SDID", SqlDbType.VarChar).Value = SDID;
                cmd.Parameters.Add("@PSID", SqlDbType.VarChar).Value = PSID;
                cmd.Parameters.Add("@Email", SqlDbType.VarChar).Value = Email;
                cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = Mobile;
                cmd.Parameters.Add("@CountryCode", SqlDbType.VarChar).Value = CountryCode;


                Con.Open();
                // Success is judged only by the absence of an exception. A procedure that updates
                // zero rows still produces the success message.
                cmd.ExecuteNonQuery();
                // Success template, status 1. Only ResponseMessage is overwritten, so the
                // template's ResponseCode is kept.
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(1, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                Res.ResponseMessage = "Profile Updated Successfully in LMS";
                return JsonConvert.SerializeObject(Res);
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), ex, Procedure);
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(0, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                // The 500 code and "Failed@" prefix match the error shape of
                // ExecuteSaveStudentTransactionWebsiteUTM, so callers can handle both methods the
                // same way.
                Res.ResponseCode = 500;
                Res.ResponseMessage = "Failed@" + ex.Message.ToString();
                return JsonConvert.SerializeObject(Res);
            }
            finally
            {
                Con.Close();
            }
        }

        #endregion SAVE_PROFILE_LMS

        #region SAVE_PROFILE_SALESFORCE
        /// <summary>
        /// Runs [IxriDor].[SaveStudentTransactionWebsiteUTM] as a stored procedure and returns a
        /// Response JSON string in the same shape as ExecuteSaveStudentTransactionWebsiteUTM. The
        /// scalar result is the success message, and any exception gives code 500 and a "Failed@"
        /// message.
        /// </summary>
        public object SaveProfileSalesForce(string FirstName, string LastName, string Dob, string Gender, string FathersName, string FatherOccupation, string MothersName, string MothersOccupation,
                                string Nationality, string Category, string BloodGroup, string Address, string State, string City, string Landmark, string Pincode, string SchoolCollegeNameAddress,
                                List<MarksGradeObtained> MarksGradeObtained, string EligibilityScholarship, string IfAakashianPSID, string Promo, string Medium, string MockType, string RollNo, string USID, string SDID)
        {


            SqlConnection Con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string Procedure = "[IxriDor].[SaveStudentTransactionWebsiteUTM]";
            string tempStatus = string.Empty;
            try
            {
                SqlCommand cmd = new SqlCommand();

                cmd = new SqlCommand(Procedure, Con);
                cmd.CommandType = CommandType.StoredProcedure;

                Con.Open();
                // A null scalar makes status.ToString() throw, which the catch block reports as a
                // 500 Response.
                object status = cmd.ExecuteScalar();
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(1, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                Res.ResponseMessage = status.ToString();
                return JsonConvert.SerializeObject(Res);
            }
            catch (Exception ex)
            {
                // Logs under "PririroDR_SaveProfileSalesForce" or the runtime class name, together
                // with the procedure name.
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), ex, Procedure);
                tempStatus = HttpCodeResponse.GetStatusbyComStatus(0, "");
                AutehnticationViewModel.Response Res = new AutehnticationViewModel.Response();
                Res = JsonConvert.DeserializeObject<AutehnticationViewModel.Response>(tempStatus);
                Res.ResponseCode = 500;
                Res.ResponseMessage = "Failed@" + ex.Message.ToString();
                return JsonConvert.SerializeObject(Res);
            }
            finally
            {
                Con.Close();
            }
        }
        #endregion SAVE_PROFILE_SALESFORCE

        #region MITEVIK
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For
        /// example, O'Neil becomes O''Neil and is read back as O'Neil. A null value stays null.
        /// When it is concatenated into the query text, C# treats it as an empty string, so the
        /// literal becomes ''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the DataTable that [IxriDor].[GetLeadAndOpportunityID] produces for the three
        /// IDs, or null if anything fails. Callers must therefore check for null before reading
        /// Rows.
        /// </summary>
        public System.Data.DataTable GetOpportunityIdSalesForce(string USID, string SDID, string PSID)
        {
            System.Data.DataTable dtDetails = new System.Data.DataTable();
            try
            {

                // The text starts with the procedure name followed by three quoted arguments. SQL
                // Server executes a procedure named as the first statement of a batch without
                // EXEC. The text is stored in the sqlQryText member before execution so the catch
                // block can log it.
                sqlQryText = "[IxriDor].[GetLeadAndOpportunityID]'" + EscapeSqlText(USID) + "' , '" + EscapeSqlText(SDID) + "', '" + EscapeSqlText(PSID) + "' ";

                object _result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                // The cast assumes ApiSqlFactory returns a DataTable for the DataTable execution
                // type. Any other result throws InvalidCastException, which is caught and turned
                // into a null return.
                dtDetails = (System.Data.DataTable)_result;
                return dtDetails;

            }
            catch (Exception e)
            {
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), e, sqlQryText);
                return null;
            }
        }

        /// <summary>
        /// Looks up one StreamCrsMasterID in dbo.tbl_StreamCrsmasterID by four exact-match filters
        /// and returns it as text. The result is "0" when no value comes back or the query throws.
        /// </summary>
        public string GetStreamMapping(string AcadCarrier, string Term, string Stream, string CourseType)
        {

            string _return = "0";
            string cmdString = "";
            try
            {
                // TOP 1 without ORDER BY lets SQL Server return any one matching row when several
                // share the same four values.
                cmdString = "Select Top 1  StreamCrsMasterID from dbo.[tbl_StreamCrsmasterID] where AcadCarrier = '" + EscapeSqlText(AcadCarrier) + "' and Term = '" + EscapeSqlText(Term) + "' and Stream = '" + EscapeSqlText(Stream) + "' and CourseType = '" + EscapeSqlText(CourseType) + "' ";
                object _result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(cmdString, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // Only a null result keeps "0". Any other object is converted with ToString, so a
                // DBNull column value would come back as an empty string.
                _return = _result != null ? _result.ToString() : _return;

            }
            catch (Exception e)
            {
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), e, cmdString);
            }
            return _return;
        }

        //Get ACAD_CAREER,DESCR10,ACAD_Group
        public List<string> GetErpCourseType(string Course, string Term, string CourseClass, string Campus)
        {
            string ACAD_CAREER = "";
            string CRSE_ATTR_VALUE = "";
            string ACAD_Group = "";
            List<string> lstData = new List<string>();
            System.Data.DataTable dt = new System.Data.DataTable();
            // Normalizes many spellings of a class to a bare number using exact, case-sensitive
            // matching. A "Pass" label moves to the next class: "XI Pass" becomes "12", "X Pass"
            // becomes "11", and "XIIth Pass" becomes "13". Studying labels keep their class, so
            // "IXth Studying" becomes "9". A value not listed, such as "VIth" or "xii pass", is
            // left unchanged.
            switch (CourseClass)
            {
                case "XIIth Pass":
                case "XII Pass":
                case "12th Pass":
                case "13":
                    CourseClass = "13";
                    break;
                case "XIIth":
                case "XII Studying":
                case "XIIth Studying":
                case "XI Pass":
                case "12th":
                case "12":
                    CourseClass = "12";
                    break;
                case "XIth":
                case "XI Studying":
                case "X Pass":
                case "11th":
                case "11":
                    CourseClass = "11";
                    break;
                case "Xth Studying":
                case "Xth":
                case "X":
                case "10th":
                case "10":
                    CourseClass = "10";
                    break;
                case "IXth":
                case "IXth Studying":
                case "9th":
                case "9":
                    CourseClass = "9";
                    break;
                case "VIIIth":
                case "VIIIth Studying":
                case "8th":
                case "8":
                    CourseClass = "8";
                    break;
                case "VIIth":
                case "VIIth Studying":
                case "7th":
                case "7":
                    CourseClass = "7";
                    break;
            }
            string cmdString = "";
            try
            {

                // Reads the course row from the SYSADM.PS_AES_SFDC_CRSE_V Oracle view by year,
                // campus substring and course ID. The CASE turns group codes SOM, SOE and SOF into
                // Medical, Engineering and Foundation. Any other code yields NULL, which ToString
                // later turns into an empty string. An empty or null Campus produces LIKE '%%',
                // which matches any non-null campus.
                cmdString = "select ACAD_CAREER,DESCR10,\r\n                                case when ACAD_Group='SOM' then 'Medical'\r\n                                when ACAD_Group='SOE' then 'Engineering'\r\n                               when ACAD_Group='SOF' then 'Foundation' end as ACAD_Group\r\n                             from  SYSADM.PS_AES_SFDC_CRSE_V where  year='"
                    + EscapeSqlText(Term) + "' and Campus like '%" + EscapeSqlText(Campus) + "%' and crse_id='" + EscapeSqlText(Course) + "' ";

                dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(cmdString);

                // Only the first row is read when several match.
                if (dt.Rows.Count > 0)
                {
                    ACAD_CAREER = dt.Rows[0]["ACAD_CAREER"].ToString();
                    CRSE_ATTR_VALUE = dt.Rows[0]["DESCR10"].ToString();
                    ACAD_Group = dt.Rows[0]["ACAD_Group"].ToString();
                }
                else
                {
                    // Fallback for when the first view has no row. It queries
                    // SYSADM.PS_AES_SFDC_CRSE_ALL_V with the same filters and aliases
                    // crse_aattr_value as DESCR10, so the same three column reads work for either
                    // view.
                    cmdString = "select ACAD_CAREER,crse_aattr_value as DESCR10,\r\n                                case when ACAD_Group='SOM' then 'Medical'\r\n                                when ACAD_Group='SOE' then 'Engineering'\r\n                               when ACAD_Group='SOF' then 'Foundation' end as ACAD_Group\r\n                             from  SYSADM.PS_AES_SFDC_CRSE_ALL_V where  year='"
                    + EscapeSqlText(Term) + "' and Campus like '%" + EscapeSqlText(Campus) + "%' and crse_id='" + EscapeSqlText(Course) + "' ";
                    dt = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(cmdString);
                    if (dt.Rows.Count > 0)
                    {
                        ACAD_CAREER = dt.Rows[0]["ACAD_CAREER"].ToString();
                        CRSE_ATTR_VALUE = dt.Rows[0]["DESCR10"].ToString();
                        ACAD_Group = dt.Rows[0]["ACAD_Group"].ToString();
                    }
                }
                // Without an exception the list holds exactly three entries in this order: career,
                // DESCR10 value and group name. Each entry is an empty string when neither view
                // returned a row. If an exception occurs before this point, the list is returned
                // empty, so callers should check Count before indexing.
                lstData.Add(ACAD_CAREER);
                lstData.Add(CRSE_ATTR_VALUE);
                lstData.Add(ACAD_Group);
            }
            catch (Exception e)
            {
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), e, cmdString);
            }
            return lstData;
        }

        /// <summary>
        /// Fetches one EXAM_TIME_CODE from the PS_AES_EXM_MAP_VW Oracle view for the given campus,
        /// career, group, class, term, course and exam day, using ApiSqlFactory.executeOracle. The
        /// result is an empty string when the query throws.
        /// </summary>
        public string GetERPExamDateAndCode(string acadCareer, string acadGroup, string campus, string courseClass, string Term, string courseID, DateTime examDate)
        {
            string dt = string.Empty;

            try
            {
                // examDate is formatted as a two-digit day, two-digit month and four-digit year,
                // separated by hyphens. TO_DATE reads it back with the matching 'DD-MM-YYYY' mask,
                // so the time of day on examDate plays no part. ROWNUM = '1' keeps at most one
                // row.
                string cmdString = "select EXAM_TIME_CODE from PS_AES_EXM_MAP_VW where CAMPUS ='" + EscapeSqlText(campus) + "'  AND ACAD_CAREER ='" + EscapeSqlText(acadCareer) + "' and ACAD_GROUP = '" + EscapeSqlText(acadGroup) +
                                   "' and AES_CLASS_CD='" + EscapeSqlText(courseClass) + "' and STRM='" + EscapeSqlText(Term) + "' and CRSE_ID='" + EscapeSqlText(courseID) + "' and EXAM_DT =TO_DATE('" + examDate.ToString("dd-MM-yyyy") + "', 'DD-MM-YYYY') and ROWNUM ='1'";

                string data = new ApiSqlFactory(ApiConnectionName.Get.OrcaleDB).executeOracle(cmdString);
                dt = data;
            }
            catch (Exception ex)
            {
                // Errors go to ExLog.InsertACSTLog under the "GetERPExamDateAndCodeException" tag
                // with the full exception text, instead of through SaveExLog as the other methods
                // do.
                ExLog.InsertACSTLog("GetERPExamDateAndCodeException", "IxriDor-ACST", sqlQryText, ex.ToString(), "");
            }

            return dt;
        }

        /// <summary>
        /// Looks up the lead priority and campaign in dbo.tbl_MitevikSource for a course, source,
        /// term and academic career. Acad defaults to "", so callers that omit it match only rows
        /// whose AcadCarrier is the empty string.
        /// </summary>
        public List<string> GetLeadCampaignSF(string Course, string Term, string Source, string Acad = "")
        {
            string Leadpriority = "";
            string Campaign = "";
            List<string> lstData = new List<string>();
            System.Data.DataTable dt = new System.Data.DataTable();
            string cmdString = "";
            try
            {
                cmdString = "select Priority,Campaign from [dbo].[tbl_MitevikSource] where CourseId = '" + EscapeSqlText(Course) + "' and SourceName = '" + EscapeSqlText(Source) + "' and Term = '" + EscapeSqlText(Term) + "' and AcadCarrier = '" + EscapeSqlText(Acad) + "' ";
                object _result = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(cmdString, System.Data.CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt = (System.Data.DataTable)_result;
                // Only the first returned row is read. With no match, both values stay as empty
                // strings.
                if (dt.Rows.Count > 0)
                {
                    Leadpriority = dt.Rows[0]["Priority"].ToString();
                    Campaign = dt.Rows[0]["Campaign"].ToString();
                }
                // On success the list always has two entries, priority then campaign. If the query
                // or the DataTable cast throws first, the list is returned empty, so callers
                // should check Count before indexing.
                lstData.Add(Leadpriority);
                lstData.Add(Campaign);
            }
            catch (Exception e)
            {
                ExLog.SaveExLog((GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name), e, cmdString);
            }
            return lstData;
        }
        #endregion MITEVIK

    }
}
