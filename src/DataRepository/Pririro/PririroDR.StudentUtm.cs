/*
 * Reads and writes student payment, voucher and lead data across three back ends: a SQL Server
 * database named by the AESLFMSDB connection string, an Oracle database reached through the
 * ErpConnetion app setting, and a generated SOAP service proxy. Most methods put their query or
 * procedure text in the shared sqlQryText member before running it, so the catch block can pass
 * that same text to Util.ExLog.SaveExLog under a name built from the class and method names.
 * Errors are caught rather than rethrown, and callers get null, an empty table, the exception
 * message or a JSON failure envelope instead.
 */
#region Include Namespace
using IxriDor.App_Code; using System; using System.Collections.Generic; using System.Linq; using System.Text; using System.Threading.Tasks; using System.Data;
#endregion
namespace IxriDor.DataRepository.Pririro
{
   public partial class PririroDR
    {
        /// <summary>
        /// Builds a receipt request from the voucher id and PSID, gives every other field a
        /// placeholder, and sends it through a new service proxy; nothing is returned to the
        /// caller. A fault from the service call itself is logged by the inner handler. The outer
        /// handler logs a fault and also records it through WriteLog, with VoucherID and PSID
        /// passed as WriteLog's voucherid and paymentstatus arguments.
        /// </summary>
        public void dataold(string VoucherID,string PSID)
        {
            try
            {
                // Each request field is wrapped in its own generated shape type, and the data
                // travels in that shape's Value property.
                var requestvar = new WebReference.Create__CompIntfc__AES_RT_RECEIPT_CITypeShape();
                requestvar.AKS_VOUCHERID = new WebReference.AKS_VOUCHERIDTypeShape() { Value = VoucherID };
                requestvar.EMPLID = new WebReference.EMPLIDTypeShape() { Value = PSID };
                // Text fields other than the voucher id and PSID are given a single-space value.
                requestvar.BUSINESS_UNIT = new WebReference.BUSINESS_UNITTypeShape() { Value = " " };
                requestvar.CASHIER_OFFICE = new WebReference.CASHIER_OFFICETypeShape() { Value = " " };
                requestvar.CRSE_ID = new WebReference.CRSE_IDTypeShape() { Value = " " };
                // CRSE_OFFER_NBR takes a numeric Value, so it gets 1 rather than a space.
                requestvar.CRSE_OFFER_NBR = new WebReference.CRSE_OFFER_NBRTypeShape() { Value = 1 };
                requestvar.STRM = new WebReference.STRMTypeShape() { Value = " " };              
                requestvar.TRANSACTION_ID = new WebReference.TRANSACTION_IDTypeShape() { Value = " " };
                requestvar.BUSINESS_UNIT = new WebReference.BUSINESS_UNITTypeShape() { Value = " " };
                requestvar.STATUS1 = new WebReference.STATUS1TypeShape() { Value = " " };
                // A fresh proxy is created on each call, and no instance is kept on the class.
                var proxy = new WebReference.CI_AES_RT_RECEIPT_CI();
                try
                {
                    WebReference.Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape responseva;
                    // Faults raised here are handled by the inner catch below, so they do not
                    // reach the outer handler or WriteLog.
                    responseva = proxy.CI_AES_RT_RECEIPT_CI_C(requestvar);
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "");
                }
            }
            catch (System.ServiceModel.FaultException cc)
            {
                Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, cc, "");
                // WriteLog is called from inside the catch and does not catch exceptions itself,
                // so a failure while logging leaves this method as an exception.
                WriteLog(cc.Message, VoucherID, PSID);
            }
        }       
        /// <summary>
        /// Reads the transaction amount for a voucher from tbl_onlinetransaction and returns it as
        /// text. Convert.ToString turns a missing row (ExecuteScalar gives null) or a DBNull column
        /// into an empty string. So an empty string means no amount was found, and null means the
        /// connection or query threw. A stored decimal such as 1500.00 is formatted with the
        /// current culture.
        /// </summary>
        public string GetAmount(string Voucherid)
        {
           string amount = string.Empty;
            try
            {
                // The connection string is looked up on every call; if the AESLFMSDB entry is
                // absent, ToString throws and the catch returns null.
                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {
                    System.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                    // top(1) yields a single value when a voucher has several rows; with no ORDER
                    // BY, the server decides which row that is.
                    sqlQryText = "select top(1) transactionAmount from tbl_onlinetransaction where Voucherid=@Voucherid";
                    command.CommandText = sqlQryText;
                    command.CommandType = CommandType.Text;
                    // A null voucher id is sent as an empty string rather than DBNull, so the
                    // WHERE clause remains an ordinary equality test.
                    command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Voucherid", Voucherid ?? string.Empty));
                    connection.Open();                    
                  amount =  Convert.ToString(command.ExecuteScalar());
                    connection.Close();
                }
                    return amount;
            }
            catch (Exception ex)
            {
                // The logged text is the query stored in sqlQryText above, or whatever text the
                // member held before if the failure came earlier.
                Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return null;
            }
        }
        /// <summary>
        /// Runs the [LMS].Sp_GetDatabyUSID stored procedure for one USID and returns its first
        /// result set. On any failure the exception is logged and the method still returns
        /// normally. It then gives back the freshly created DataTable, which has no columns and no
        /// rows.
        /// </summary>
        public DataTable GetDatafromUSID(string USID)
            {
            DataSet ds = new DataSet();           
            DataTable dt = new DataTable();
            try
            {
                System.Data.SqlClient.SqlDataAdapter objsda = new System.Data.SqlClient.SqlDataAdapter();
                // If the AESLFMSDB entry is missing, ToString throws here and the caller receives
                // the empty table.
                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {
                    System.Data.SqlClient.SqlCommand command = connection.CreateCommand();
                    sqlQryText = "[LMS].Sp_GetDatabyUSID";                   

                    command.CommandText = sqlQryText;
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new System.Data.SqlClient.SqlParameter("@USID", USID));
                    // No Open call is needed: Fill opens a closed connection itself and closes it
                    // again afterwards.
                    objsda = new System.Data.SqlClient.SqlDataAdapter(command);                    
                    objsda.Fill(ds);
                    // Only the first result set is kept. If the procedure returns no result set,
                    // Tables[0] throws and the empty table from above is returned.
                    dt = ds.Tables[0];
                    connection.Close();
                    
                }                
               
            }
            catch (Exception ex)
            {
                Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);

            }
            return dt;
        }
        /// <summary>
        /// Calls the Oracle procedure PS_AES_FEEOUT_PSID_KEL with the PSID and loads the rows it
        /// hands back through the P_RESULT ref cursor into a DataTable. After the try/catch, an API
        /// log entry is written on both paths. It records Success, or "Failed: " plus the exception
        /// message, and the returned table is empty when the call failed.
        /// </summary>
        public DataTable GetoutstandingdatafromERPold(string PSID)
        {
                DataSet dt1 = new DataSet();
                DataTable dt = new DataTable();
                // status becomes Success only after Fill and the table extraction both complete,
                // so any exception before that leaves a failure status for the API log.
                string status = "Failed";
            try
                {
                Oracle.ManagedDataAccess.Client.OracleDataAdapter objsda = new Oracle.ManagedDataAccess.Client.OracleDataAdapter();
                // The connection string comes from appSettings, not connectionStrings; a missing
                // key makes ToString throw, which produces a logged failure and an empty table.
                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Oracle.ManagedDataAccess.Client.OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    // The connection is opened explicitly; Fill then leaves it open, and the using
                    // block closes it.
                    con.Open();
                    Oracle.ManagedDataAccess.Client.OracleCommand cmd = con.CreateCommand();
                    sqlQryText = "PS_AES_FEEOUT_PSID_KEL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // PSID is bound as an input Varchar2 with a declared size of 20.
                    Oracle.ManagedDataAccess.Client.OracleParameter v_PSID = new Oracle.ManagedDataAccess.Client.OracleParameter("PSID", Oracle.ManagedDataAccess.Client.OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);

                    // The adapter reads its rows from this ref cursor output parameter, so the
                    // procedure must open a cursor into P_RESULT.
                    Oracle.ManagedDataAccess.Client.OracleParameter c_result = new Oracle.ManagedDataAccess.Client.OracleParameter("P_RESULT", Oracle.ManagedDataAccess.Client.OracleDbType.RefCursor,ParameterDirection.Output);


                    // ODP.NET binds parameters by position unless BindByName is set, so this add
                    // order must match the procedure's parameter order: PSID first, then the
                    // cursor.
                    cmd.Parameters.Add(v_PSID);
                    cmd.Parameters.Add(c_result);
                    objsda = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(cmd);
                    objsda.Fill(dt1);
                    dt = dt1.Tables[0];
                    status = "Success";
                }
               
            }
            catch (Exception ex)
            {
                status = "Failed: "+ex.Message.ToString();
                Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                
            }
            // This runs after the try/catch, so each call writes one API log entry, with the PSID
            // embedded in single quotes in the request text.
            Util.ExLog.InsertAPILog("GetoutstandingdatafromERP", "Mitevik", "PSID: '" + PSID + "'",status,"");
            return dt;
           
        }

        /// <summary>
        /// Records a log line for a voucher by running [dbo].[Sp_Vocuher_log] as a text command
        /// with three string literals, in the order voucher id, payment status, message. The
        /// statement is also kept in the sqlQryText member. Exceptions are not caught here and pass
        /// straight to the caller.
        /// </summary>
        public void WriteLog(string strLog, string voucherid, string paymentstatus)
        {
            // Each argument has null turned into an empty string and every single quote doubled,
            // so a message such as O'Brien is sent as 'O''Brien' and stays inside its literal.
            sqlQryText = "[dbo].[Sp_Vocuher_log] '" + (voucherid ?? string.Empty).Replace("'", "''") + "','" + (paymentstatus ?? string.Empty).Replace("'", "''") + "' , '" + (strLog ?? string.Empty).Replace("'", "''") + "'";
            object objNotification = new App_Code.ApiSqlFactory(App_Code.ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, App_Code.ConnectionCommandExecutionType.Get.NonQuery);          
        }


        /// <summary>
        /// Runs the given text as a scalar command against AESLFMSDB and returns the scalar as a
        /// string. On failure it returns the exception message instead, so callers get a string on
        /// both paths. They must tell a result from an error by its content.
        /// </summary>
        public object  ExecuteQuery(string query)
        {
            try
            {
                sqlQryText = query;
                // The query is stored in sqlQryText first, so a failure logs the exact text that
                // was executed.
                object result= new App_Code.ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                return result.ToString();
            }
            catch (Exception ex)
            {
                Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return ex.Message.ToString();
            }
        }

        /// <summary>
        /// Saves one student lead with its UTM tracking fields by running
        /// [IxriDor].[SaveStudentUTM], with one named input parameter per argument. It returns a
        /// JSON string built from the standard response template: status 1 on success and 0 on
        /// failure. On success, ResponseMessage is the first column of the first row the procedure
        /// returns. On failure, ResponseCode is forced to 500 and the message reads "Failed@"
        /// followed by the exception text.
        /// </summary>
        public object ExecuteSaveStudentUTM(string FirstName, string LastName, string Mobile, string Email, string City, string State,
            string Source, string StrmCsrsMasterId, string CentreID, string InquiryStatus, string Remarks, string UtmSource, string UtmId, string UtmCampaign, string UtmMedium,
            string Gclid, string UtmOther1, string UtmOther2, string UtmOther3, string ErpCourse, string TermId, string LeadPriority, string LeadType,
            string DOB, string Campaign, bool ResponseInCallBackURL, string strClass, string CourseId, string CenterCode,string Voucherid, string ResponseInCallBackURLLink, string ResponseCallID,
            string WebMessage)
        {
            // The connection is created before the try and disposed in finally, so it is released
            // on the success return, the failure return and any throw from the catch.
            System.Data.SqlClient.SqlConnection sqlDBConnection=new System.Data.SqlClient.SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            // This local variable hides the class member of the same name. The member is left
            // unchanged, and the catch logs the procedure name.
            string sqlQryText = "[IxriDor].[SaveStudentUTM]";
            string status = string.Empty;
            try
            {
                System.Data.SqlClient.SqlCommand command=new System.Data.SqlClient.SqlCommand();
                command = new System.Data.SqlClient.SqlCommand(sqlQryText, sqlDBConnection);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                // Parameters are matched by name, so the order of the blocks below does not
                // matter. FirstName, Email, City, State and Source are typed VarChar, and the
                // other text fields are NVarChar.
                var FirstName_Param = new System.Data.SqlClient.SqlParameter();
                FirstName_Param.ParameterName = "@FirstName";
                FirstName_Param.SqlDbType = System.Data.SqlDbType.VarChar;
                FirstName_Param.Direction = ParameterDirection.Input;
                // A null argument leaves Value as null rather than DBNull.Value, and SqlClient
                // then treats the parameter as not supplied, so the procedure's default applies or
                // the call fails.
                FirstName_Param.Value = FirstName;
                command.Parameters.Add(FirstName_Param);
                var LastName_Param = new System.Data.SqlClient.SqlParameter();
                LastName_Param.ParameterName = "@LastName";
                LastName_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                LastName_Param.Direction = ParameterDirection.Input;
                LastName_Param.Value = LastName;
                command.Parameters.Add(LastName_Param);
                var Mobile_Param = new System.Data.SqlClient.SqlParameter();
                Mobile_Param.ParameterName = "@Mobile";
                Mobile_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                Mobile_Param.Direction = ParameterDirection.Input;
                Mobile_Param.Value = Mobile;
                command.Parameters.Add(Mobile_Param);
                var Email_Param = new System.Data.SqlClient.SqlParameter();
                Email_Param.ParameterName = "@Email";
                Email_Param.SqlDbType = System.Data.SqlDbType.VarChar;
                Email_Param.Direction = ParameterDirection.Input;
                Email_Param.Value = Email;
                command.Parameters.Add(Email_Param);
                var City_Param = new System.Data.SqlClient.SqlParameter();
                City_Param.ParameterName = "@City";
                City_Param.SqlDbType = System.Data.SqlDbType.VarChar;
                City_Param.Direction = ParameterDirection.Input;
                City_Param.Value = City;
                command.Parameters.Add(City_Param);
                var State_Param = new System.Data.SqlClient.SqlParameter();
                State_Param.ParameterName = "@State";
                State_Param.SqlDbType = System.Data.SqlDbType.VarChar;
                State_Param.Direction = ParameterDirection.Input;
                State_Param.Value = State;
                command.Parameters.Add(State_Param);
                var Source_Param = new System.Data.SqlClient.SqlParameter();
                Source_Param.ParameterName = "@Source";
                Source_Param.SqlDbType = System.Data.SqlDbType.VarChar;
                Source_Param.Direction = ParameterDirection.Input;
                Source_Param.Value = Source;
                command.Parameters.Add(Source_Param);
                var StrmCsrsMasterId_Param = new System.Data.SqlClient.SqlParameter();
                StrmCsrsMasterId_Param.ParameterName = "@StrmCsrsMasterId";
                StrmCsrsMasterId_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                StrmCsrsMasterId_Param.Direction = ParameterDirection.Input;
                StrmCsrsMasterId_Param.Value = StrmCsrsMasterId;
                command.Parameters.Add(StrmCsrsMasterId_Param);
                var CentreID_Param = new System.Data.SqlClient.SqlParameter();
                CentreID_Param.ParameterName = "@CentreID";
                CentreID_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                CentreID_Param.Direction = ParameterDirection.Input;
                CentreID_Param.Value = CentreID;
                command.Parameters.Add(CentreID_Param);
                var InquiryStatus_Param = new System.Data.SqlClient.SqlParameter();
                InquiryStatus_Param.ParameterName = "@InquiryStatus";
                InquiryStatus_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                InquiryStatus_Param.Direction = ParameterDirection.Input;
                InquiryStatus_Param.Value = InquiryStatus;
                command.Parameters.Add(InquiryStatus_Param);
                var Remarks_Param = new System.Data.SqlClient.SqlParameter();
                Remarks_Param.ParameterName = "@Remarks";
                Remarks_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                Remarks_Param.Direction = ParameterDirection.Input;
                Remarks_Param.Value = Remarks;
                command.Parameters.Add(Remarks_Param);
                var UtmSource_Param = new System.Data.SqlClient.SqlParameter();
                UtmSource_Param.ParameterName = "@UtmSource";
                UtmSource_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmSource_Param.Direction = ParameterDirection.Input;
                UtmSource_Param.Value = UtmSource;
                command.Parameters.Add(UtmSource_Param);
                var UtmId_Param = new System.Data.SqlClient.SqlParameter();
                UtmId_Param.ParameterName = "@UtmId";
                UtmId_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmId_Param.Direction = ParameterDirection.Input;
                UtmId_Param.Value = UtmId;
                command.Parameters.Add(UtmId_Param);
                var UtmCampaign_Param = new System.Data.SqlClient.SqlParameter();
                UtmCampaign_Param.ParameterName = "@UtmCampaign";
                UtmCampaign_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmCampaign_Param.Direction = ParameterDirection.Input;
                UtmCampaign_Param.Value = UtmCampaign;
                command.Parameters.Add(UtmCampaign_Param);
                var UtmMedium_Param = new System.Data.SqlClient.SqlParameter();
                UtmMedium_Param.ParameterName = "@UtmMedium";
                UtmMedium_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmMedium_Param.Direction = ParameterDirection.Input;
                UtmMedium_Param.Value = UtmMedium;
                command.Parameters.Add(UtmMedium_Param);
                var Gclid_Param = new System.Data.SqlClient.SqlParameter();
                Gclid_Param.ParameterName = "@Gclid";
                Gclid_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                Gclid_Param.Direction = ParameterDirection.Input;
                Gclid_Param.Value = Gclid;
                command.Parameters.Add(Gclid_Param);
                var UtmOther1_Param = new System.Data.SqlClient.SqlParameter();
                UtmOther1_Param.ParameterName = "@UtmOther1";
                UtmOther1_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmOther1_Param.Direction = ParameterDirection.Input;
                UtmOther1_Param.Value = UtmOther1;
                command.Parameters.Add(UtmOther1_Param);
                var UtmOther2_Param = new System.Data.SqlClient.SqlParameter();
                UtmOther2_Param.ParameterName = "@UtmOther2";
                UtmOther2_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmOther2_Param.Direction = ParameterDirection.Input;
                UtmOther2_Param.Value = UtmOther2;
                command.Parameters.Add(UtmOther2_Param);
                var UtmOther3_Param = new System.Data.SqlClient.SqlParameter();
                UtmOther3_Param.ParameterName = "@UtmOther3";
                UtmOther3_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                UtmOther3_Param.Direction = ParameterDirection.Input;
                UtmOther3_Param.Value = UtmOther3;
                command.Parameters.Add(UtmOther3_Param);
                var ErpCourse_Param = new System.Data.SqlClient.SqlParameter();
                ErpCourse_Param.ParameterName = "@ErpCourse";
                ErpCourse_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                ErpCourse_Param.Direction = ParameterDirection.Input;
                ErpCourse_Param.Value = ErpCourse;
                command.Parameters.Add(ErpCourse_Param);
                var TermId_Param = new System.Data.SqlClient.SqlParameter();
                TermId_Param.ParameterName = "@TermId";
                TermId_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                TermId_Param.Direction = ParameterDirection.Input;
                TermId_Param.Value = TermId;
                command.Parameters.Add(TermId_Param);
                var LeadPriority_Param = new System.Data.SqlClient.SqlParameter();
                LeadPriority_Param.ParameterName = "@LeadPriority";
                LeadPriority_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                LeadPriority_Param.Direction = ParameterDirection.Input;
                LeadPriority_Param.Value = LeadPriority;
                command.Parameters.Add(LeadPriority_Param);
                var LeadType_Param = new System.Data.SqlClient.SqlParameter();
                LeadType_Param.ParameterName = "@LeadType";
                LeadType_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                LeadType_Param.Direction = ParameterDirection.Input;
                LeadType_Param.Value = LeadType;
                command.Parameters.Add(LeadType_Param);
                var DOB_Param = new System.Data.SqlClient.SqlParameter();
                DOB_Param.ParameterName = "@DOB";
                DOB_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                DOB_Param.Direction = ParameterDirection.Input;
                DOB_Param.Value = DOB;
                command.Parameters.Add(DOB_Param);
                var Campaign_Param = new System.Data.SqlClient.SqlParameter();
                Campaign_Param.ParameterName = "@Campaign";
                Campaign_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                Campaign_Param.Direction = ParameterDirection.Input;
                Campaign_Param.Value = Campaign;
                command.Parameters.Add(Campaign_Param);
                var ResponseInCallBackURL_Param = new System.Data.SqlClient.SqlParameter();
                ResponseInCallBackURL_Param.ParameterName = "@ResponseInCallBackURL";
                // The bool argument maps directly onto a SQL bit parameter.
                ResponseInCallBackURL_Param.SqlDbType = System.Data.SqlDbType.Bit;
                ResponseInCallBackURL_Param.Direction = ParameterDirection.Input;
                ResponseInCallBackURL_Param.Value = ResponseInCallBackURL;
                command.Parameters.Add(ResponseInCallBackURL_Param);
                var strClass_Param = new System.Data.SqlClient.SqlParameter();
                strClass_Param.ParameterName = "@strClass";
                strClass_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                strClass_Param.Direction = ParameterDirection.Input;
                strClass_Param.Value = strClass;
                command.Parameters.Add(strClass_Param);
                var CourseId_Param = new System.Data.SqlClient.SqlParameter();
                CourseId_Param.ParameterName = "@CourseId";
                CourseId_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                CourseId_Param.Direction = ParameterDirection.Input;
                CourseId_Param.Value = CourseId;
                command.Parameters.Add(CourseId_Param);
                var CenterCode_Param = new System.Data.SqlClient.SqlParameter();
                CenterCode_Param.ParameterName = "@CenterCode";
                CenterCode_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                CenterCode_Param.Direction = ParameterDirection.Input;
                CenterCode_Param.Value = CenterCode;
                command.Parameters.Add(CenterCode_Param);
                var Voucherid_Param = new System.Data.SqlClient.SqlParameter();
                Voucherid_Param.ParameterName = "@Voucherid";
                Voucherid_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                Voucherid_Param.Direction = ParameterDirection.Input;
                Voucherid_Param.Value = Voucherid;
                command.Parameters.Add(Voucherid_Param);
                var ResponseInCallBackURLLink_Param = new System.Data.SqlClient.SqlParameter();
                ResponseInCallBackURLLink_Param.ParameterName = "@ResponseInCallBackURLLink";
                ResponseInCallBackURLLink_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                ResponseInCallBackURLLink_Param.Direction = ParameterDirection.Input;
                ResponseInCallBackURLLink_Param.Value = ResponseInCallBackURLLink;
                command.Parameters.Add(ResponseInCallBackURLLink_Param);
                var ResponseCallID_Param = new System.Data.SqlClient.SqlParameter();
                ResponseCallID_Param.ParameterName = "@ResponseCallID";
                ResponseCallID_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                ResponseCallID_Param.Direction = ParameterDirection.Input;
                ResponseCallID_Param.Value = ResponseCallID;
                command.Parameters.Add(ResponseCallID_Param);
                var WebMessage_Param = new System.Data.SqlClient.SqlParameter();
                WebMessage_Param.ParameterName = "@WebMessage";
                WebMessage_Param.SqlDbType = System.Data.SqlDbType.NVarChar;
                WebMessage_Param.Direction = ParameterDirection.Input;
                WebMessage_Param.Value = WebMessage;
                command.Parameters.Add(WebMessage_Param);                
                // The connection is opened only after every parameter has been built, so a failure
                // while building them never opens it.
                sqlDBConnection.Open();
                // ExecuteScalar returns the first column of the first row. If the procedure
                // returns no rows, result is null, the ToString call below throws, and control
                // goes to the failure path.
                object result = command.ExecuteScalar();
                // Status 1 selects the success template, which is returned as a JSON string.
                status = Util.HttpCodeResponse.GetStatusbyComStatus(1, "");
                var rp = new IxriDor.AutehnticationViewModel.Response();
                // The template is deserialized into a Response and reserialized, so only
                // ResponseMessage changes and every other field keeps the template's value.
                rp = Newtonsoft.Json.JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(status);
                rp.ResponseMessage = result.ToString();
                return Newtonsoft.Json.JsonConvert.SerializeObject(rp);
            }
            catch (Exception ex)
            {
                IxriDor.Util.ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);

                // Status 0 selects the failure template, which is then adjusted below.
                status = Util.HttpCodeResponse.GetStatusbyComStatus(0, "");
                var rp = new IxriDor.AutehnticationViewModel.Response();
                rp = Newtonsoft.Json.JsonConvert.DeserializeObject<IxriDor.AutehnticationViewModel.Response>(status);
                // ResponseCode is set after deserializing, so it is 500 whatever code the status-0
                // template carries.
                rp.ResponseCode = 500;
                rp.ResponseMessage = "Failed@" + ex.Message.ToString();                
                return Newtonsoft.Json.JsonConvert.SerializeObject(rp);
               
            }
            finally
            {
                // Dispose closes the connection if it was opened, and it also runs when the
                // connection was never opened because parameter setup failed.
                sqlDBConnection.Dispose();
            }
        }
    }
}
