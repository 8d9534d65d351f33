/*
 * Reads fee and transaction data and posts payment status across SQL Server, an Oracle ERP
 * database reached through the "ErpConnetion" app setting, and a SOAP receipt service. The
 * outstanding-fee readers call Oracle procedures that return a ref cursor, copy the first result
 * table out, and return an empty table after logging any error through ExLog. For payments,
 * UpdateTransStatus_Outsatnding calls UpdateTransStatus_Out to post the status and obtain the ERP
 * PSID, then may call UpdateReceiptdata, which starts a background thread that calls the receipt
 * service. The retry counters and sqlQryText are instance fields shared by every call on one
 * instance.
 */
using IxriDor.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.Data.Objects;
using System.Data.SqlClient;
using System.Reflection;
using Newtonsoft.Json;
using System.Configuration;
using System.Data.Common;
using IxriDor.App_Code;
using Oracle.ManagedDataAccess.Client;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
    {

        private string sqlUSPName = string.Empty;
        private string sqlQryText = string.Empty;

        private readonly SqlConnection sqlCon = new ApiConnections(IxriDor.App_Code.ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        /// <summary>
        /// Used by GetTransactionDetailsForLMSByPass; the AIATS methods build their own factory for
        /// AESLFMSDBNEW instead.
        /// </summary>
        private readonly ApiSqlFactory sqlFact = new ApiSqlFactory(IxriDor.App_Code.ApiConnectionName.Get.AESLFMSDB);

        public int recurOnlineInsert = 0;

        private int RECURInstalTypeInERP = 0;

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, so O'Neil becomes O''Neil
        /// and the value stays inside the quoted literal the callers wrap around it.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        #region[Get Admit Card For AIATS]

        /// <summary>
        /// Runs the procedure as a text command with PSID as a quoted argument; any error leaves
        /// the empty table created here as the result.
        /// </summary>
        public DataTable GetAdmissionDataAIATS(string PSID)
        {
            DataTable dt = new DataTable();
            try
            {
                // For PSID 1234 the command text is [IxriDor].[Sp_GetAiatsAdmitCard]'1234'.
                string Query = "[IxriDor].[Sp_GetAiatsAdmitCard]'" + EscapeSqlLiteral(PSID) + "'";

                var resultobj = new ApiSqlFactory(IxriDor.App_Code.ApiConnectionName.Get.AESLFMSDBNEW).executeSql(Query, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                dt = (DataTable)resultobj;
            }
            catch (Exception ex)
            {

            }
            finally
            {

            }

            return dt;



        }

        #endregion

        #region[Get Email Status For AIATS]
        public string GetDPTEmailStatus(string PSID, string Email)
        {
            string DptEmailSatus = "";
            try
            {

                string Query = "[IxriDor].[SP_DPT_Email_Log]'" + EscapeSqlLiteral(PSID) + "','" + EscapeSqlLiteral(Email) + "'";

                // Any exception, including a failed cast of the scalar to string, is swallowed and
                // the empty default is returned.
                var resultobj = new ApiSqlFactory(IxriDor.App_Code.ApiConnectionName.Get.AESLFMSDBNEW).executeSql(Query, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                DptEmailSatus = (string)resultobj;
            }
            catch (Exception ex)
            {

            }
            finally
            {

            }

            return DptEmailSatus;



        }

        #endregion

        #region[Get Outstanding Amount For Item Wise for Mitevik]

        /// <summary>
        /// Calls the Oracle procedure with PSID and CourseId and returns the first table filled
        /// from its P_RESULT ref cursor.
        /// </summary>
        public DataTable GetOutstanding_ERP_Kel(string PSID, string CourseId)
        {
            string Query = "Failed";
            DataSet dtSet = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                OracleDataAdapter adpt = new OracleDataAdapter();

                string connection = System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString();

                using (OracleConnection sqlCon = new OracleConnection(connection))
                {
                    sqlCon.Open();
                    OracleCommand cmd = sqlCon.CreateCommand();
                    // The procedure name goes in the instance field so the catch block can include
                    // it in the exception log.
                    sqlQryText = "PS_AES_FEE_OUTSTAND_PSID_Kel";

                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // ODP.NET binds parameters by position unless BindByName is set, so these must
                    // be added in the order the procedure declares them.
                    OracleParameter P_PSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter P_COURSE = new OracleParameter("CourseId", OracleDbType.Varchar2, 20, CourseId, ParameterDirection.Input);
                    OracleParameter P_RESULT = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(P_PSID);
                    cmd.Parameters.Add(P_COURSE);
                    cmd.Parameters.Add(P_RESULT);
                    adpt = new OracleDataAdapter(cmd);
                    adpt.Fill(dtSet);
                    dt = dtSet.Tables[0];
                    Query = "Success";
                }
            }
            catch (Exception ex)
            {
                Query = "Failed: " + ex.Message.ToString();
                // The log key is the class and method name, for example
                // PririroDR_GetOutstanding_ERP_Kel.
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }

        #endregion

        #region[Update Data to ERP For Outstanding]



        /// <summary>
        /// Posts the payment status to the ERP, then requests a receipt for settled payments;
        /// returns the ERP PSID, "Failed", "Success", or an error string.
        /// </summary>
        public string UpdateTransStatus_Outsatnding(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {
            string retID = "Fail";
            try
            {
                retID = UpdateTransStatus_Out(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource, PSID);

                // On success the ERP-returned PSID replaces the caller's; on "Failed" the caller's
                // PSID is kept and retID stays "Failed" unless the receipt branch sets "Success".
                if (retID != "Failed")
                {
                    PSID = retID;
                }

                // Add Receipt insert from API

                if (PSID != "" && (PaymentStatus.ToLower() == "settlement in process" || PaymentStatus.ToLower() == "money settled" || PaymentStatus.ToLower() == "success"))
                {
                    if (GetmasterSetup(VoucherID) == "Y")
                    {
                        // 11 is also the size of the PSID output parameter in
                        // UpdateTransStatus_Out.
                        if (PSID.Length == 11)
                        {
                            UpdateReceiptdata(VoucherID, PSID);
                            // "Success" is set as soon as the receipt thread starts; the receipt
                            // outcome is not awaited.
                            retID = "Success";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The inner exception text is appended to whatever retID held, for example
                // "Failed" followed by that text.
                retID += Convert.ToString(ex.InnerException);
                ExLog.SaveExLog("OutstandingPost_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, VoucherID);
            }

            return retID;
        }


        #endregion

        #region[Save transaction to ERP Mitevik Online Payment]

        /// <summary>
        /// Saves an online payment to the ERP inside an Oracle transaction and returns "success",
        /// "error", or an exception message.
        /// </summary>
        public string SaveTransactionNewonline(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno, string usid, string Installment_Detail, string PSEMPID, string STRM, string Courseid = "", string CashierOfficer = "", string Installment_Types = "")
        {
            int iReturValue = 0;


            try
            {
                // An empty last name is sent as "."; a null one is passed on unchanged.
                if (LastName == "")
                {
                    LastName = ".";
                }
                string connection = System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (OracleConnection sqlCon = new OracleConnection(connection))
                {
                    sqlCon.Open();
                    DateTime startTime = DateTime.Now;
                    bool success = false;

                    // The open connection is passed to SaveOnlinetransactionWebnewERP, so its work
                    // is inside this transaction and is committed only when it returns 1.
                    using (OracleTransaction oTrans = sqlCon.BeginTransaction())
                    {
                        try
                        {
                            int itest = SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, PaymentSource, regno, usid, Installment_Detail, PSEMPID, STRM, Installment_Types, CashierOfficer, Courseid, sqlCon);
                            if (itest == 1)
                            {
                                string RETURNLOGName = "Result";
                                // iReturLog and retValue are both set to 1, so once itest is 1 the
                                // code commits and returns "success".
                                int iReturLog = 1;

                                if (iReturLog > 0)
                                {
                                    var pReturn = new ObjectParameter(RETURNLOGName, typeof(string));

                                    int retValue = 1;

                                    if (retValue > 0)
                                    {

                                        oTrans.Commit();
                                        return "success";

                                    }
                                    oTrans.Rollback();
                                    return "error";
                                }
                                else
                                {
                                    WriteLog(iReturLog.ToString(), VoucherID, "Pending2");
                                    oTrans.Rollback();
                                    return "error";
                                }
                            }
                            // Any other itest value rolls back and returns "error".
                            oTrans.Rollback();
                            return "error";
                        }
                        catch (Exception ex)
                        {
                            // Errors inside the transaction are logged with the tag "Pending3" and
                            // rolled back, and the exception message is returned instead of
                            // "error".
                            WriteLog(ex.Message + " " + ex.InnerException, VoucherID, "Pending3");
                            if (!success)
                                oTrans.Rollback();
                            return ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures before the transaction starts, such as reading the setting or opening
                // the connection, are logged with the tag "Pending4".
                WriteLog(ex.Message + " " + ex.InnerException, VoucherID, "Pending4");
                return ex.Message;
            }



        }

        #endregion

        #region[Outsatnding from ERP]

        /// <summary>
        /// Same ref-cursor pattern as GetOutstanding_ERP_Kel but keyed on PSID alone, and every
        /// call also writes an API log.
        /// </summary>
        public DataTable GetoutstandingdatafromERP(string PSID)
        {
            string Query = "Failed";
            DataSet dtSet = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                OracleDataAdapter adpt = new OracleDataAdapter();

                string connection = System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString();

                using (OracleConnection sqlCon = new OracleConnection(connection))
                {
                    sqlCon.Open();
                    OracleCommand cmd = sqlCon.CreateCommand();
                    sqlQryText = "PS_AES_FEEOUT_PSID_KEL";

                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    OracleParameter P_PSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter P_RESULT = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(P_PSID);
                    cmd.Parameters.Add(P_RESULT);
                    adpt = new OracleDataAdapter(cmd);
                    adpt.Fill(dtSet);
                    dt = dtSet.Tables[0];
                    Query = "Success";
                }
            }
            catch (Exception ex)
            {
                Query = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            // Runs after the try/catch, so both outcomes are logged, with Query holding "Success"
            // or "Failed: " plus the message.
            ExLog.InsertAPILog("GetoutstandingdatafromERP", "Mitevik", "PSID: '" + PSID + "'", Query, "");
            return dt;
        }

        #endregion

        #region[Update Receipt data from Webservice]

        /// <summary>
        /// Starts the receipt call on a separate lowest-priority thread and returns at once; the
        /// caller gets no result or error from it.
        /// </summary>
        public void UpdateReceiptdata(string VoucherID, string PSID)
        {
            Thread oThrd2 = new Thread(() => data(VoucherID, PSID));
            oThrd2.Priority = ThreadPriority.Lowest;
            oThrd2.Start();
        }
        /// <summary>
        /// Builds the receipt request, calls the receipt service, logs the request and response,
        /// and retries by calling itself when the call fails.
        /// </summary>
        public void data(string VoucherID, string PSID)
        {
            try
            {
                // GenerateReceipt

                var obj = new IxriDor.WebReference.Create__CompIntfc__AES_RT_RECEIPT_CITypeShape();

                // Only the voucher and PSID carry real values; the other fields are a single space
                // and the offer number is 1.
                obj.AKS_VOUCHERID = new IxriDor.WebReference.AKS_VOUCHERIDTypeShape { Value = VoucherID };
                obj.EMPLID = new IxriDor.WebReference.EMPLIDTypeShape { Value = PSID };
                obj.BUSINESS_UNIT = new IxriDor.WebReference.BUSINESS_UNITTypeShape { Value = " " };
                obj.CASHIER_OFFICE = new IxriDor.WebReference.CASHIER_OFFICETypeShape { Value = " " };
                obj.CRSE_ID = new IxriDor.WebReference.CRSE_IDTypeShape { Value = " " };
                obj.CRSE_OFFER_NBR = new IxriDor.WebReference.CRSE_OFFER_NBRTypeShape { Value = 1 };
                obj.STRM = new IxriDor.WebReference.STRMTypeShape { Value = " " };
                obj.TRANSACTION_ID = new IxriDor.WebReference.TRANSACTION_IDTypeShape { Value = " " };
                obj.BUSINESS_UNIT = new IxriDor.WebReference.BUSINESS_UNITTypeShape { Value = " " };
                obj.STATUS1 = new IxriDor.WebReference.STATUS1TypeShape { Value = " " };

                #region "Log Request"
                string requestData;
                // Failure to serialize the request for the log is ignored so the service call
                // still happens.
                try
                {
                    requestData = JsonConvert.SerializeObject(obj);
                    WriteLog(requestData, VoucherID, "UpdateTransStatus_Outsatnding_REQUEST");


                }
                catch (Exception)
                {
                }
                #endregion

                IxriDor.WebReference.CI_AES_RT_RECEIPT_CI oClient = new IxriDor.WebReference.CI_AES_RT_RECEIPT_CI();

                IxriDor.WebReference.Create__CompIntfc__AES_RT_RECEIPT_CIResponseTypeShape oResult;
                try
                {
                    // The response is serialized to JSON and written to the log under the voucher
                    // ID.
                    oResult = oClient.CI_AES_RT_RECEIPT_CI_C(obj);
                    string Jdata = JsonConvert.SerializeObject(oResult);

                    WriteLog(Jdata, VoucherID, "CI_AES_RT_RECEIPT_CI_C_UpdateTransStatus_Outsatnding");

                }
                catch (Exception ex)
                {
                    string exQuery = "CI_AES_RT_RECEIPT_CI_C=" + VoucherID;
                    ExLog.SaveExLog("OutstandingPost_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, exQuery);

                    // recursiveCount starts at 0 and passes the check at 0, 1, 2 and 3, giving up
                    // to four retries. It is never reset, so it counts across all receipt threads
                    // and calls on this instance.
                    if (recursiveCount <= 3)
                    {
                        recursiveCount++;
                        data(VoucherID, PSID);
                    }
                }

            }
            catch (FaultException)
            {
            }
        }

        #endregion

        #region[Update Transaction Status in ERP]

        private int recursiveCount = 0;
        /// <summary>
        /// Retry count for UpdateTransStatus_Out, kept for the life of the instance.
        /// </summary>
        private int RECURUpTransStatusOut = 0;
        /// <summary>
        /// Calls PS_AKS_UPDATE_TRANS_MOB and returns the PSID output when the Id output is
        /// positive, otherwise "Failed"; errors are retried a limited number of times.
        /// </summary>
        public string UpdateTransStatus_Out(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, string PSID)
        {
            try
            {
                string connection = System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString();

                using (OracleConnection conn = new OracleConnection(connection))
                using (OracleCommand objCmd = new OracleCommand())
                {


                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "PS_AKS_UPDATE_TRANS_MOB";
                objCmd.Connection = conn;
                // 180 seconds, a shorter limit than the five hours used for exception logging.
                objCmd.CommandTimeout = 180;
                objCmd.Connection.Open();

                // Bound by position: VoucherID, Source, TransactionId and PaymentStatus in, then
                // Id and PSID out.
                OracleParameter vouchParam = new OracleParameter();
                vouchParam.ParameterName = "VoucherID";
                vouchParam.OracleDbType = OracleDbType.Varchar2;
                vouchParam.Direction = ParameterDirection.Input;
                vouchParam.Value = VoucherID; //Voucher ID
                objCmd.Parameters.Add(vouchParam);

                OracleParameter SourceParam = new OracleParameter();
                SourceParam.ParameterName = "Source";
                SourceParam.OracleDbType = OracleDbType.Varchar2;
                SourceParam.Direction = ParameterDirection.Input;
                SourceParam.Value = PaymentSource;  //PaymentSource
                objCmd.Parameters.Add(SourceParam);

                OracleParameter TrasParam = new OracleParameter();
                TrasParam.ParameterName = "TransactionId";
                TrasParam.OracleDbType = OracleDbType.Varchar2;
                TrasParam.Direction = ParameterDirection.Input;
                TrasParam.Value = PaymentID;//PaymentID;
                objCmd.Parameters.Add(TrasParam);

                OracleParameter MerchantParam = new OracleParameter();
                MerchantParam.ParameterName = "PaymentStatus";
                MerchantParam.OracleDbType = OracleDbType.Varchar2;
                MerchantParam.Direction = ParameterDirection.Input;
                MerchantParam.Value = PaymentStatus;
                objCmd.Parameters.Add(MerchantParam);

                OracleParameter IdParam = new OracleParameter();
                IdParam.ParameterName = "Id";
                IdParam.OracleDbType = OracleDbType.Int32;
                IdParam.Direction = ParameterDirection.Output;
                objCmd.Parameters.Add(IdParam);

                OracleParameter PSIDParam = new OracleParameter();
                PSIDParam.ParameterName = "PSID";
                PSIDParam.OracleDbType = OracleDbType.Varchar2;
                // The output buffer holds at most 11 characters, the length the caller checks
                // before requesting a receipt.
                PSIDParam.Size = 11;
                PSIDParam.Direction = ParameterDirection.Output;
                objCmd.Parameters.Add(PSIDParam);


                objCmd.ExecuteNonQuery();
                // A null or non-numeric Id makes int.Parse throw, which falls into the retry path
                // below.
                int i = int.Parse(objCmd.Parameters["Id"].Value.ToString());

                PSID = objCmd.Parameters["PSID"].Value.ToString();

                if (i > 0)
                {
                    return PSID;
                }
                else
                {
                    return "Failed";
                }
                }
            }
            catch (Exception ex)
            {
                string exQuery = "PS_AKS_UPDATE_TRANS_MOB_" + VoucherID;
                ExLog.SaveExLog("OutstandingPost_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, exQuery);

                // The counter passes at 0, 1 and 2, giving at most three retries per instance;
                // once used up, the first error of any later call returns "Failed".
                if (RECURUpTransStatusOut <= 2)
                {
                    RECURUpTransStatusOut++;
                    return UpdateTransStatus_Out(USID, SDID, VoucherID, PaymentID, PaymentStatus, PaymentSource, PSID);
                }
                else
                {
                    return "Failed";
                }
            }
        }



        #endregion

        #region[Get Outstanding Amount For Due Date Wise]

        /// <summary>
        /// Like the other outstanding readers but filtered by course and term; the input sizes 11,
        /// 6 and 4 cap PSID, CourseId and Term at those lengths.
        /// </summary>
        public DataTable GetOutstandingDate(string PSID, string CourseId, string Term)
        {
            string Query = "Failed";
            DataSet dtSet = new DataSet();
            DataTable dt = new DataTable();

            try
            {
                OracleDataAdapter adpt = new OracleDataAdapter();

                string connection = System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (OracleConnection sqlCon = new OracleConnection(connection))
                {
                    sqlCon.Open();
                    OracleCommand cmd = sqlCon.CreateCommand();
                    sqlQryText = "PS_AES_FEEOUT_DATE";

                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    OracleParameter P_PSID = new OracleParameter("PSID", OracleDbType.Varchar2, 11, PSID, ParameterDirection.Input);
                    OracleParameter P_COURSE = new OracleParameter("CourseId", OracleDbType.Varchar2, 6, CourseId, ParameterDirection.Input);
                    OracleParameter P_TERM = new OracleParameter("Term", OracleDbType.Varchar2, 4, Term, ParameterDirection.Input);
                    OracleParameter P_RESULT = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(P_PSID);
                    cmd.Parameters.Add(P_COURSE);
                    cmd.Parameters.Add(P_TERM);
                    cmd.Parameters.Add(P_RESULT);
                    adpt = new OracleDataAdapter(cmd);
                    adpt.Fill(dtSet);
                    dt = dtSet.Tables[0];
                    Query = "Success";
                }
            }
            catch (Exception ex)
            {
                Query = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            ExLog.InsertAPILog("GetOutstandingDate", "Mitevik", "PSID: " + PSID, Query, "");
            return dt;
        }

        #endregion

        #region[ Center Details from ERP ]

        /// <summary>
        /// Returns exactly five strings in the order City, State, Address1, Pin, Country; each
        /// stays empty when no row is found, and the list is empty if an exception occurs.
        /// </summary>
        public List<string> GetErpAddressDetails(string CenterID, string PSID)
        {
            string City = "";
            string State = "";
            string Address1 = "";
            string Pin = "";
            string Country = "";

            List<string> AddtessList = new List<string>();
            DataTable dt = new DataTable();
            string Query = "";
            try
            {

                if (!string.IsNullOrEmpty(CenterID))
                {
                    // Matches on the first three characters of LOCATION and only active rows, so
                    // CenterID "ABC" matches a location such as "ABC01".
                    Query = "select distinct City,State,DESCR as ADDRESS1 ,POSTAL,COUNTRY from SYSADM.PS_LOCATION_TBL where   SUBSTR(LOCATION,1,3)='" + EscapeSqlLiteral(CenterID) + "' and EFF_STATUS='A' ";
                    dt = new ApiSqlFactory(IxriDor.App_Code.ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(Query);
                }
                // When both IDs are given, this PSID query replaces the center result.
                if (!string.IsNullOrEmpty(PSID))
                {
                    Query = "select distinct CITY,STATE  ,ADDRESS1,POSTAL,COUNTRY from SYSADM.PS_ADDRESSES where EMPLID='" + EscapeSqlLiteral(PSID) + "' ";
                    dt = new ApiSqlFactory(IxriDor.App_Code.ApiConnectionName.Get.OrcaleDB).GetDataTableOracle(Query);
                }


                // Only the first row is read even when the distinct query returns several.
                if (dt.Rows.Count > 0)
                {
                    City = dt.Rows[0]["City"].ToString();
                    State = dt.Rows[0]["State"].ToString();
                    Address1 = dt.Rows[0]["ADDRESS1"].ToString();
                    Pin = dt.Rows[0]["POSTAL"].ToString();
                    Country = dt.Rows[0]["COUNTRY"].ToString();
                }
                AddtessList.Add(City);
                AddtessList.Add(State);
                AddtessList.Add(Address1);
                AddtessList.Add(Pin);
                AddtessList.Add(Country);
            }

            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, Query);
            }

            finally
            {
            }
            return AddtessList;
        }
        #endregion

        #region[Get Paytm ACST Score
        /// <summary>
        /// Calls [IxriDor].[USP_GetStdACSTScore] with named parameters; the data adapter opens the
        /// closed connection itself during Fill.
        /// </summary>
        public DataTable GetStdACSTScore(string StudentName, string MobileNo, string GaurdianName, string DOB, string Rollno)
        {
            DataSet dtSet = new DataSet();
            DataTable dt = new DataTable();

            try
            {
                SqlDataAdapter aptr = new SqlDataAdapter();
                using (SqlConnection con = new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {
                    SqlCommand cmd = con.CreateCommand();
                    sqlQryText = "[IxriDor].[USP_GetStdACSTScore]";

                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.Add(new SqlParameter("@StudentName", StudentName));
                    cmd.Parameters.Add(new SqlParameter("@MobileNo", MobileNo));
                    cmd.Parameters.Add(new SqlParameter("@GaurdianName", GaurdianName));
                    cmd.Parameters.Add(new SqlParameter("@DOB", DOB));
                    cmd.Parameters.Add(new SqlParameter("@Rollno", Rollno));

                   
                    aptr = new SqlDataAdapter(cmd);
                    aptr.Fill(dtSet);
                    dt = dtSet.Tables[0];
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return dt;
        }
        #endregion

        #region[Get Transaction data from LMS]

        /// <summary>
        /// Uses the shared AESLFMSDB factory; on error it logs and returns an empty table.
        /// </summary>
        public DataTable GetTransactionDetailsForLMSByPass(string VoucherId)
        {
            DataTable TransactionData = new DataTable();

            try
            {
                sqlQryText = "[IxriDor].[SP_GetTransactionDetailsForByPass]'" + EscapeSqlLiteral(VoucherId) + "' ";

                var resultobj = sqlFact.executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);

                return (DataTable)resultobj;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                return TransactionData;
            }
        }



        public string GetVoucherIdTransactionStatus(string Voucherid)
        {
            string Status = string.Empty;
            try
            {
                using (SqlConnection con = new SqlConnection(System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {
                    SqlCommand cmd = con.CreateCommand();
                    // LIKE with wildcards on both sides does a substring match, so V12 also
                    // matches AV123. ORDER BY 1 sorts on TransStatus, so the highest status value
                    // is returned, not the newest row.
                    sqlQryText = "select top(1) TransStatus from tbl_onlinetransaction (nolock) where Voucherid like '%' + @Voucherid + '%' order by 1 Desc";

                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.Text;
                    // A null voucher ID is sent as an empty string, so the pattern matches every
                    // row.
                    cmd.Parameters.AddWithValue("@Voucherid", (object)Voucherid ?? string.Empty);
                    con.Open();
                    // Convert.ToString turns a missing row (null) or DBNull into an empty string.
                    Status = Convert.ToString(cmd.ExecuteScalar());
                    con.Close();
                }
                return Status;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // Errors are logged and also return an empty string, the same result as no match.
                return "";
            }
        }

        #endregion
    }
}
