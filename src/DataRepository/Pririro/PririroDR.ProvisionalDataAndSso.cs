/*
 * Serves as the data access for student, fee, exam and provisional-admission records. Reads come
 * from an Oracle ERP and from SQL Server, through stored procedures or Text commands, and writes
 * push provisional records, their payment lines and pickup confirmations back to the ERP. Separate
 * SQL Server methods fetch users for SSO mapping and log each push result. The Oracle methods
 * write the procedure name into the class member sqlQryText, which their catch blocks pass to
 * ExLog; the SQL Server methods declare a local of the same name instead. Nearly every method
 * catches all exceptions, logs them and returns a fallback value rather than throwing.
 */
using IxriDor.Util;
using IxriDor.ViewModel.PririroViewModels;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;


namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
    {

        /// <summary>
        /// Looks up the active student for a PSID in the ERP. On success it returns exactly three
        /// strings in the order CRSEID, BU, STRM. If the query runs but finds no rows, all three
        /// are empty strings. If anything throws before the adds, the list comes back with zero
        /// entries, so callers must check Count before indexing.
        /// </summary>
        public List<string> GetMitevikStudentData(string PSID)
        {
            string bu = "";
            string crseid = "";
            string strm = "";
            List<string> Result = new List<string>();
            DataSet pSet = new DataSet();
            DataTable pTable = new DataTable();
            string resultMsg = "Failed";
            try
            {
                // If the ErpConnetion key is absent from appSettings, ToString on null throws
                // NullReferenceException; the outer catch logs it and the method returns its
                // fallback. Every Oracle method here reads this same key.
                var conn = ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (var connection = new OracleConnection(conn))
                {
                    connection.Open();
                    OracleDataAdapter SQLAdapter = new OracleDataAdapter();
                    OracleCommand cmd = connection.CreateCommand();
                    // sqlQryText is a class member, not a local, so this name is what the catch
                    // below records in the exception log.
                    sqlQryText = "PS_AES_GETACTIVESTUDENT_KEL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // OracleCommand binds parameters by position unless BindByName is set, so the
                    // order of the Add calls must match the procedure's parameter order, not the
                    // names.
                    OracleParameter param1 = new OracleParameter("PSID", OracleDbType.Varchar2, PSID, ParameterDirection.Input);
                    // The procedure opens a ref cursor into P_RESULT, and the adapter's Fill reads
                    // that cursor as the first table of pSet.
                    OracleParameter param2 = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);

                    SQLAdapter = new OracleDataAdapter(cmd);
                    SQLAdapter.Fill(pSet);
                    pTable = pSet.Tables[0];
                    // Only the first row is used; any further rows returned for the same PSID are
                    // ignored.
                    if (pTable.Rows.Count > 0)
                    {
                        crseid = pTable.Rows[0]["CRSEID"].ToString();
                        bu = pTable.Rows[0]["BU"].ToString();
                        strm = pTable.Rows[0]["STRM"].ToString();
                    }
                    // These adds run whether or not a row was found, so any run that gets past
                    // Fill yields a three-entry list.
                    Result.Add(crseid);
                    Result.Add(bu);
                    Result.Add(strm);

                }
            }
            catch (Exception ex)
            {
                resultMsg = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            // Reached on success and failure alike; an exception thrown before the adds leaves
            // Result empty.
            return Result;
        }


        /// <summary>
        /// Returns the ERP's outstanding-fee rows for a PSID as the first table of the cursor
        /// result. On any failure it logs the error and returns the empty DataTable created at the
        /// start, so callers cannot tell "no dues" from "query failed" by the return value alone.
        /// </summary>
        public DataTable GetOutstanding_ERP(string PSID)
        {
            DataSet pSet = new DataSet();
            DataTable pTable = new DataTable();
            string resultMsg = "Failed";
            try
            {
                var conn = ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (var connection = new OracleConnection(conn))
                {
                    connection.Open();
                    OracleDataAdapter SQLAdapter = new OracleDataAdapter();
                    OracleCommand cmd = connection.CreateCommand();
                    sqlQryText = "PS_AES_FEE_OUTSTAND_PSID";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // This overload also gives the input a size of 20, unlike the PSID parameter
                    // in GetMitevikStudentData.
                    OracleParameter param1 = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input);
                    OracleParameter param2 = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);
                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);
                    SQLAdapter = new OracleDataAdapter(cmd);
                    SQLAdapter.Fill(pSet);
                    pTable = pSet.Tables[0];
                    resultMsg = "Success";


                }
            }
            catch (Exception ex)
            {
                resultMsg = "Failed: " + ex.Message.ToString();
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return pTable;
        }

        /// <summary>
        /// Runs the exam-by-PSID procedure against the AESLFMSDB connection. Any exception is
        /// swallowed without an ExLog entry, and the caller receives an empty DataTable.
        /// </summary>
        public DataTable GetExamDetailsPSID(string PSID)
        {
            DataTable pTable = new DataTable();
            try
            {
                // The PSID is inlined into the command text inside single quotes, so each quote is
                // doubled first; for example, ab'c becomes 'ab''c'. A null PSID becomes ''. This
                // sqlQryText is a local that hides the class member.
                var sqlQryText = "[IxriDor].[Sp_Galbelix_GetExambyPSID]'" + (PSID ?? "").Replace("'", "''") + "'";
                object obj = new App_Code.ApiSqlFactory(App_Code.ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, App_Code.ConnectionCommandExecutionType.Get.DataTable);
                // The cast assumes executeSql returned a DataTable for the DataTable execution
                // type; any other object throws here and falls to the catch.
                pTable = (DataTable)obj;
                return pTable;

            }
            catch (Exception ex)
            {
                return pTable;
            }
        }
        /// <summary>
        /// Same procedure text and quoting as GetExamDetailsPSID, but it runs against the
        /// AESLFMSDBNEW connection name. It also returns an empty table on failure without logging.
        /// </summary>
        public DataTable GetExamResult(string PSID)
        {
            DataTable pTable = new DataTable();
            try
            {
                var sqlQryText = "[IxriDor].[Sp_Galbelix_GetExambyPSID]'" + (PSID ?? "").Replace("'", "''") + "'";
                object obj = new App_Code.ApiSqlFactory(App_Code.ApiConnectionName.Get.AESLFMSDBNEW).executeSql(sqlQryText, CommandType.Text, App_Code.ConnectionCommandExecutionType.Get.DataTable);
                pTable = (DataTable)obj;
                return pTable;

            }
            catch (Exception ex)
            {
                return pTable;
            }
        }
        /// <summary>
        /// Fetches one email template body by id as a scalar string. It returns an empty string
        /// when the call fails or when the scalar is not a string, because the cast then throws
        /// into the catch.
        /// </summary>
        public string Gettingmailtemplates(int id)
        {
            string Templeate = "";

            try
            {

                // The int id is formatted into quotes, so id 7 produces the text
                // [IxriDor].[Sp_GetExamtemplates]'7'.
                var sqlQryText = "[IxriDor].[Sp_GetExamtemplates]'" + id + "'";
                object obj = new App_Code.ApiSqlFactory(App_Code.ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, App_Code.ConnectionCommandExecutionType.Get.Scalar);
                Templeate = (string)obj;
                return Templeate;

            }
            catch (Exception ex)
            {
                return Templeate;
            }
        }

        /// <summary>
        /// Inserts a provisional record in the ERP through PS_AKS_PUSH_PROVISIONAL. It returns the
        /// procedure's RtnProvisionalId on success and 0 on any failure, except that an error
        /// message containing "unique constraint" makes it return 409. SuccessMSG receives the
        /// procedure's RtnStatus text on success, or "Failed: " plus the exception message on
        /// failure.
        /// </summary>
        public int PushProvisionalData(ProvisionalRequest prData, out string SuccessMSG)
        {
            DataSet pSet = new DataSet();
            DataTable pTable = new DataTable();
            string resultMsg = "Failed";
            string resultMsgGlobal = "";
            int pmrid = 0;
            try
            {
                var conn = ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (var connection = new OracleConnection(conn))
                {
                    OracleDataAdapter SQLAdapter = new OracleDataAdapter();
                    OracleCommand cmd = connection.CreateCommand();
                    string name = null;
                    // Taken from the web server's clock, not the database's, and sent as
                    // CreatedDate.
                    DateTime DateNow = DateTime.Now;
                    // These conversions run inside the try, so a non-numeric Term, PMRType or
                    // FreeStudentNo throws FormatException and ends in the catch with a return of
                    // 0. A null string converts to 0.
                    int Term = Convert.ToInt32(prData.Term);
                    int PMRType = Convert.ToInt32(prData.PMRType);
                    int FreeStudentNo = Convert.ToInt32(prData.FreeStudentNo);
                    sqlQryText = "PS_AKS_PUSH_PROVISIONAL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;

                    // As with every Oracle command here, these 33 parameters are bound by
                    // position, so inserting or reordering one means matching the procedure's
                    // signature exactly.
                    OracleParameter param1 = new OracleParameter("In_PMRNO", OracleDbType.Varchar2, prData.PMRNo, ParameterDirection.Input);
                    OracleParameter param2 = new OracleParameter("CrsCode", OracleDbType.Varchar2, prData.CrsCode, ParameterDirection.Input);
                    OracleParameter param3 = new OracleParameter("Name", OracleDbType.Varchar2, prData.Name, ParameterDirection.Input);
                    OracleParameter param4 = new OracleParameter("MobileNo", OracleDbType.Varchar2, prData.MobileNo, ParameterDirection.Input);
                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);
                    cmd.Parameters.Add(param3);
                    cmd.Parameters.Add(param4);
                    OracleParameter param5 = new OracleParameter("State", OracleDbType.Varchar2, prData.State, ParameterDirection.Input);
                    OracleParameter param6 = new OracleParameter("City", OracleDbType.Varchar2, prData.City, ParameterDirection.Input);
                    OracleParameter param7 = new OracleParameter("Stream", OracleDbType.Varchar2, prData.Stream, ParameterDirection.Input);
                    OracleParameter param8 = new OracleParameter("Email", OracleDbType.Varchar2, prData.Email, ParameterDirection.Input);
                    cmd.Parameters.Add(param5);
                    cmd.Parameters.Add(param6);
                    cmd.Parameters.Add(param7);
                    cmd.Parameters.Add(param8);
                    OracleParameter param9 = new OracleParameter("PayMode", OracleDbType.Varchar2, prData.Paymode, ParameterDirection.Input);
                    OracleParameter param10 = new OracleParameter("PayModeNo", OracleDbType.Varchar2, prData.PayModeNo, ParameterDirection.Input);
                    OracleParameter param11 = new OracleParameter("PayModeDate", OracleDbType.Varchar2, prData.PayDate, ParameterDirection.Input);
                    OracleParameter param12 = new OracleParameter("BankName", OracleDbType.Varchar2, prData.BankName, ParameterDirection.Input);
                    cmd.Parameters.Add(param9);
                    cmd.Parameters.Add(param10);
                    cmd.Parameters.Add(param11);
                    cmd.Parameters.Add(param12);
                    OracleParameter param13 = new OracleParameter("Amount", OracleDbType.Varchar2, prData.Amount, ParameterDirection.Input);
                    OracleParameter param14 = new OracleParameter("PSID", OracleDbType.Varchar2, prData.Psid, ParameterDirection.Input);
                    OracleParameter param15 = new OracleParameter("USID", OracleDbType.Varchar2, prData.Usid, ParameterDirection.Input);
                    OracleParameter param16 = new OracleParameter("CreatedDate", OracleDbType.Date, DateNow, ParameterDirection.Input);
                    cmd.Parameters.Add(param13);
                    cmd.Parameters.Add(param14);
                    cmd.Parameters.Add(param15);
                    cmd.Parameters.Add(param16);
                    OracleParameter param17 = new OracleParameter("CreatedBy", OracleDbType.Varchar2, prData.CreatedBy, ParameterDirection.Input);
                    OracleParameter param18 = new OracleParameter("DepositedDate", OracleDbType.Varchar2, prData.DepositeDate, ParameterDirection.Input);
                    OracleParameter param19 = new OracleParameter("Address", OracleDbType.Varchar2, prData.Address, ParameterDirection.Input);
                    // FOC, and later SDID and SecurityDeposit, are sent as fixed-length Char
                    // rather than Varchar2.
                    OracleParameter param20 = new OracleParameter("FOC", OracleDbType.Char, prData.Foc, ParameterDirection.Input);
                    cmd.Parameters.Add(param17);
                    cmd.Parameters.Add(param18);
                    cmd.Parameters.Add(param19);
                    cmd.Parameters.Add(param20);
                    OracleParameter param21 = new OracleParameter("RefBookNo", OracleDbType.Varchar2, prData.RefBookNo, ParameterDirection.Input);
                    OracleParameter param22 = new OracleParameter("RefReceiptNo", OracleDbType.Varchar2, prData.RefReceiptNo, ParameterDirection.Input);
                    cmd.Parameters.Add(param21);
                    cmd.Parameters.Add(param22);
                    // RtnPMRno and RtnProvisionalId are InputOutput so the procedure can write
                    // them back. Only RtnProvisionalId is read after execution.
                    OracleParameter param23 = new OracleParameter("RtnPMRno", OracleDbType.Varchar2, "", ParameterDirection.InputOutput);
                    OracleParameter param24 = new OracleParameter("RtnProvisionalId", OracleDbType.Int32, 0, ParameterDirection.InputOutput);
                    cmd.Parameters.Add(param23);
                    cmd.Parameters.Add(param24);
                    OracleParameter param25 = new OracleParameter("Centerid", OracleDbType.Varchar2, prData.CenterId, ParameterDirection.Input);
                    OracleParameter param26 = new OracleParameter("Term", OracleDbType.Int32, Term, ParameterDirection.Input);
                    OracleParameter param27 = new OracleParameter("PMRType", OracleDbType.Int32, PMRType, ParameterDirection.Input);
                    OracleParameter param28 = new OracleParameter("PaidStudentNo", OracleDbType.Varchar2, prData.PaidStudentNo, ParameterDirection.Input);
                    cmd.Parameters.Add(param25);
                    cmd.Parameters.Add(param26);
                    cmd.Parameters.Add(param27);
                    cmd.Parameters.Add(param28);
                    OracleParameter param29 = new OracleParameter("FreeStudentNo", OracleDbType.Int32, FreeStudentNo, ParameterDirection.Input);
                    OracleParameter param30 = new OracleParameter("SDID", OracleDbType.Char, prData.SDID, ParameterDirection.Input);
                    OracleParameter param31 = new OracleParameter("SecurityDeposit", OracleDbType.Char, prData.SecurityDeposit, ParameterDirection.Input);
                    cmd.Parameters.Add(param29);
                    cmd.Parameters.Add(param30);
                    cmd.Parameters.Add(param31);

                    OracleParameter param32 = new OracleParameter("CashierOffice", OracleDbType.Varchar2, prData.CashierOffice, ParameterDirection.Input);
                    cmd.Parameters.Add(param32);
                    // RtnStatus gets an explicit Size of 4000 because an output string parameter
                    // needs a buffer large enough for whatever text the procedure writes into it.
                    OracleParameter param33 = new OracleParameter("RtnStatus", OracleDbType.Varchar2, "", ParameterDirection.InputOutput);
                    param33.Size = 4000;
                    cmd.Parameters.Add(param33);
                    // The connection is opened only after all parameters are built. The using
                    // block disposes it even if Fill throws.
                    connection.Open();
                    SQLAdapter = new OracleDataAdapter(cmd);
                    // The procedure is run through an adapter's Fill. pSet is not read afterwards;
                    // the results come back through the output parameters.
                    SQLAdapter.Fill(pSet);
                    connection.Close();
                    resultMsg = "Success";
                    // Output values are read only after execution. For example, if the procedure
                    // sets RtnProvisionalId to 1532, Value.ToString() gives "1532" and pmrid
                    // becomes 1532.
                    pmrid = Convert.ToInt32(param24.Value.ToString());
                    resultMsgGlobal = Convert.ToString(param33.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                resultMsg = "Failed: " + ex.Message.ToString();
                string errorMessage = ex.Message;
                // This check matches the substring of the exception text. Any duplicate-key
                // failure, including one from a unique constraint the caller did not expect, maps
                // to the return value 409.
                if (errorMessage.Contains("unique constraint")) { pmrid = 409; }
                resultMsgGlobal = resultMsg;
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            // The out parameter is assigned on every path, as C# requires before returning.
            SuccessMSG = resultMsgGlobal;
            return pmrid;
        }

        /// <summary>
        /// Pushes each PaymentDetail line of the request as a separate call to
        /// PS_AKS_PUSH_PAYMENTDTL_APP, all on one open connection and tagged with provisionalId and
        /// prData.PMRNo. It returns "Success" only if the last line executed ran without error. An
        /// empty PaymentDetail list runs no calls and returns "Failed".
        /// </summary>
        public string PushPaymentDetails(ProvisionalRequest prData, int provisionalId)
        {
            DataSet pSet = new DataSet();
            DataTable pTable = new DataTable();
            string resultMsg = "Failed";
            try
            {
                var conn = ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (var connection = new OracleConnection(conn))
                {
                    connection.Open();
                    // A null PaymentDetail throws NullReferenceException here; the outer catch
                    // logs it and the method returns "Failed".
                    for (int i = 0; i < prData.PaymentDetail.Count; i++)
                    {
                        try
                        {
                            // The amount must convert to an integer. For example, "2500" gives
                            // 2500, while "2500.50" throws FormatException and fails this line.
                            int? amt = Convert.ToInt32(prData.PaymentDetail[i].Amount);

                            OracleDataAdapter SQLAdapter = new OracleDataAdapter();
                            OracleCommand cmd = connection.CreateCommand();
                            sqlQryText = "PS_AKS_PUSH_PAYMENTDTL_APP";
                            cmd.CommandText = sqlQryText;
                            cmd.CommandType = CommandType.StoredProcedure;
                            // provisionalId is passed as the pmrid input, which is the kind of id
                            // PushProvisionalData returns.
                            OracleParameter param1 = new OracleParameter("pmrid", OracleDbType.Int32, provisionalId, ParameterDirection.Input);
                            OracleParameter param2 = new OracleParameter("pmrno", OracleDbType.Varchar2, prData.PMRNo, ParameterDirection.Input);
                            OracleParameter param3 = new OracleParameter("paymode", OracleDbType.Varchar2, prData.PaymentDetail[i].PayMode, ParameterDirection.Input);
                            OracleParameter param4 = new OracleParameter("paymodeno", OracleDbType.Varchar2, prData.PaymentDetail[i].PayModeNo, ParameterDirection.Input);
                            OracleParameter param5 = new OracleParameter("paymodedate", OracleDbType.Varchar2, prData.PaymentDetail[i].PayModeDate, ParameterDirection.Input);
                            OracleParameter param6 = new OracleParameter("bankname", OracleDbType.Varchar2, prData.PaymentDetail[i].BankName, ParameterDirection.Input);
                            OracleParameter param7 = new OracleParameter("amount", OracleDbType.Int32, amt, ParameterDirection.Input);
                            OracleParameter param8 = new OracleParameter("transactionid", OracleDbType.Varchar2, prData.PaymentDetail[i].TransId, ParameterDirection.Input);
                            OracleParameter param9 = new OracleParameter("voucherid", OracleDbType.Varchar2, prData.PaymentDetail[i].VoucherID, ParameterDirection.Input);
                            OracleParameter param10 = new OracleParameter("transstatus", OracleDbType.Varchar2, prData.PaymentDetail[i].TransStatus, ParameterDirection.Input);
                            cmd.Parameters.Add(param1);
                            cmd.Parameters.Add(param2);
                            cmd.Parameters.Add(param3);
                            cmd.Parameters.Add(param4);
                            cmd.Parameters.Add(param5);
                            cmd.Parameters.Add(param6);
                            cmd.Parameters.Add(param7);
                            cmd.Parameters.Add(param8);
                            cmd.Parameters.Add(param9);
                            cmd.Parameters.Add(param10);
                            SQLAdapter = new OracleDataAdapter(cmd);
                            SQLAdapter.Fill(pSet);
                            // Set after each successful line, so after a full pass the result
                            // reflects the last line.
                            resultMsg = "Success";

                        }
                        catch (Exception ex)
                        {

                            resultMsg = "Failed";
                            ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                            // The first failing line stops the loop. Lines already pushed before
                            // it stay in the ERP, since nothing here rolls them back, and the
                            // method returns "Failed".
                            break;
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                resultMsg = "Failed";
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);

            }
            return resultMsg;
        }

        /// <summary>
        /// Records a pickup confirmation for a PMR number through PS_AKS_PUSHPICKUP_CONFIRMATION.
        /// It returns lowercase "success" when the call completes without throwing, and "Failed: "
        /// plus the message otherwise. Callers comparing strings must allow for the different
        /// casing of the three possible results.
        /// </summary>
        public string PushPickUpConfirmation(PickupConfirmationRequest pcData)
        {
            string resultMsg = "failed";
            try
            {
                var conn = ConfigurationManager.AppSettings["ErpConnetion"].ToString();
                using (var connection = new OracleConnection(conn))
                {
                    OracleCommand cmd = connection.CreateCommand();
                    DateTime createdDate = DateTime.Now;
                    sqlQryText = "PS_AKS_PUSHPICKUP_CONFIRMATION";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;
                    OracleParameter param1 = new OracleParameter("p_pmrno", OracleDbType.NVarchar2, pcData.PMRNO, ParameterDirection.Input);
                    OracleParameter param2 = new OracleParameter("p_remarks", OracleDbType.NVarchar2, pcData.Remarks, ParameterDirection.Input);
                    OracleParameter param3 = new OracleParameter("p_flag", OracleDbType.NVarchar2, pcData.Status, ParameterDirection.Input);
                    OracleParameter param4 = new OracleParameter("p_createdby", OracleDbType.NVarchar2, pcData.CreatedBy, ParameterDirection.Input);
                    // Only the created date is sent as a TimeStamp. Start, end and approval times
                    // go as NVarchar2 strings in whatever format the request carries.
                    OracleParameter param5 = new OracleParameter("p_createddate", OracleDbType.TimeStamp, createdDate, ParameterDirection.Input);
                    OracleParameter param6 = new OracleParameter("p_callduration", OracleDbType.NVarchar2, pcData.CallDuration, ParameterDirection.Input);
                    OracleParameter param7 = new OracleParameter("p_starttime", OracleDbType.NVarchar2, pcData.StartTime, ParameterDirection.Input);
                    OracleParameter param8 = new OracleParameter("p_endtime", OracleDbType.NVarchar2, pcData.EndTime, ParameterDirection.Input);
                    OracleParameter param9 = new OracleParameter("p_approvaldatetime", OracleDbType.NVarchar2, pcData.ApprovalDateTime, ParameterDirection.Input);
                    cmd.Parameters.Add(param1);
                    cmd.Parameters.Add(param2);
                    cmd.Parameters.Add(param3);
                    cmd.Parameters.Add(param4);
                    cmd.Parameters.Add(param5);
                    cmd.Parameters.Add(param6);
                    cmd.Parameters.Add(param7);
                    cmd.Parameters.Add(param8);
                    cmd.Parameters.Add(param9);
                    connection.Open();
                    // ExecuteNonQuery's return count is not checked, so success here means only
                    // that no exception was raised.
                    int result = cmd.ExecuteNonQuery();
                    connection.Close();
                    resultMsg = "success";
                }
            }
            catch (Exception ex)
            {
                resultMsg = "Failed: " + ex.Message.ToString();
                string errorMessage = ex.Message;
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return resultMsg;
        }
        /// <summary>
        /// Runs SP_PushUsersSso in SQL Server with the given flag and returns the first result
        /// table that has at least one row. It returns null when every table is empty or when an
        /// exception is logged, so callers must check for null.
        /// </summary>
        public DataTable GetUsersForSsoMapping(string flag)
        {
            // The command type stays the default Text, so the EXEC statement carries the @flag
            // placeholder that the parameter below fills.
            var sqlQryText = "EXEC [IxriDor].[SP_PushUsersSso] @flag";
            try
            {
                string conn = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();
                using (SqlConnection con = new SqlConnection(conn))
                {
                    SqlCommand cmd = con.CreateCommand();
                    cmd.CommandText = sqlQryText;
                    // A null flag is sent as an empty string rather than DBNull.
                    cmd.Parameters.AddWithValue("@flag", flag ?? "");

                    con.Open();

                    DataSet ds = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    con.Close();
                    // Tables with zero rows are skipped; for example, if the procedure returns an
                    // empty first table and a three-row second table, the second one is returned.
                    DataTable dt = ds.Tables.Cast<DataTable>().Where(table => table.Rows.Count > 0).FirstOrDefault();

                    return dt;
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            return null;
        }

        /// <summary>
        /// Logs the outcome of an SSO push for each user by running SP_PushUserSsoLog once per
        /// item, over one SqlConnection. An exception on any item stops the loop and is logged with
        /// the last command text, so later items are not logged. An empty list runs nothing.
        /// </summary>
        public void InsertSsoMappingLog(List<PushUserTBLT> pushedUsers, bool isBoth = false)
        {
            var sqlQryText = "";
            try
            {
                string conn = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString();

                using (SqlConnection con = new SqlConnection(conn))
                {
                    con.Open();
                    foreach (PushUserTBLT item in pushedUsers)
                    {
                        // The statement text is the same for every item; only the parameter values
                        // change.
                        sqlQryText = "EXEC [IxriDor].[SP_PushUserSsoLog] @psidEmail , @ssoUsername , @isBoth , @tbResponse , @ltResponse";
                        SqlCommand cmd = con.CreateCommand();
                        cmd.CommandText = sqlQryText;
                        // Each value is cast to object so that ?? can swap a null for an empty
                        // string, which is sent as '' instead of DBNull.
                        cmd.Parameters.AddWithValue("@psidEmail", (object)item.PsidEmail ?? "");
                        cmd.Parameters.AddWithValue("@ssoUsername", (object)item.SsoUsername ?? "");
                        // isBoth goes as the string "True" or "False", as produced by
                        // bool.ToString.
                        cmd.Parameters.AddWithValue("@isBoth", isBoth.ToString());
                        cmd.Parameters.AddWithValue("@tbResponse", (object)item.TbResponse ?? "");
                        cmd.Parameters.AddWithValue("@ltResponse", (object)item.LtResponse ?? "");

                        DataSet ds = new DataSet();
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        da.Fill(ds);
                        con.Close();
                        DataTable dt = ds.Tables.Cast<DataTable>().Where(table => table.Rows.Count > 0).FirstOrDefault();
                    }

                    con.Close();
                }
            }
            catch (Exception ex)
            {
                // sqlQryText still holds the EXEC text if the failure happened inside the loop,
                // and is empty if it happened before the first item.
                ExLog.SaveExLog(this.GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
        }

    }
}
