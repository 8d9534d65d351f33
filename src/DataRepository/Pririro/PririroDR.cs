/*
 * Data access for online fee transactions, reaching two stores: a SQL Server database named by the
 * AESLFMSDB connection string and an Oracle ERP database whose connection string comes from the
 * ErpConnetion app setting. Read methods fetch a city's Saleforceid, a student's mapping ids and
 * an Oracle master flag for a voucher. Write methods record a transaction in either store, or
 * update payment status in both, where the SQL Server reply decides whether the Oracle transaction
 * commits. The class-level sqlQryText field carries the query text into ExLog.SaveExLog, so a
 * method that throws logs whatever text was last assigned there. Failures are logged and turned
 * into sentinel returns such as "", null, false, 2, "failed" or "F" rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using Oracle.ManagedDataAccess.Client;
using Newtonsoft.Json;
using System.Threading;
using System.Data.Objects;
using IxriDor.App_Code;
using IxriDor.Util;
using System.Configuration;
using IxriDor.ViewModel.PririroViewModels;
using System.Web.Configuration;
using System.Security.Cryptography;
using System.Reflection;
using System.Linq;
using System.Security.Cryptography;


namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
    {
        SqlCommand sqlCommand;
        # region DemoSection
        /// <summary>
        /// Returns the Saleforceid for one city, or String.Empty on any failure.
        /// </summary>
        public string GetCitySFDC(string City)
        {
            string StringState = String.Empty;
            try
            {
                // The text sits in the shared sqlQryText field so the catch block can log the
                // exact query that failed.
                sqlQryText = "select Saleforceid from dbo.tbl_citynew where city=@City";
                object result;
                using (SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                using (SqlCommand cmd = new SqlCommand(sqlQryText, con))
                {
                    // A null city is sent as an empty string because SqlClient rejects a parameter
                    // whose Value is null.
                    cmd.Parameters.AddWithValue("@City", City ?? "");
                    con.Open();
                    result = cmd.ExecuteScalar();
                }
                // When no row matches, ExecuteScalar returns null and ToString throws; the catch
                // then logs it and the method returns String.Empty. A DBNull column value gives ""
                // here without an exception.
                return result.ToString();
            }
            catch (Exception ex)
            {
                // The log key is the class name plus the method name, for example
                // "PririroDR_GetCitySFDC".
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, sqlQryText);
                return StringState;
            }
        }


        /// <summary>
        /// Returns the id mapping rows for a USID/SDID pair. The result is an empty list when the
        /// procedure returns no rows and null when the call or the mapping fails, so callers must
        /// tell these two cases apart.
        /// </summary>
        public List<StudentMapping> getstudentampping(string usid ,string sdid) 
        {
            try
            {
            
                // Runs as CommandType.Text, so the procedure gets the two values by position in
                // this EXEC text; swapping @usid and @sdid here would swap them in the call.
                sqlQryText = "[SF].[GetStudentSFID] @usid , @sdid";

                DataTable dt = new DataTable();
                using (SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                using (SqlCommand cmd = new SqlCommand(sqlQryText, con))
                {
                    cmd.Parameters.AddWithValue("@usid", usid ?? "");
                    cmd.Parameters.AddWithValue("@sdid", sdid ?? "");
                    // SqlDataAdapter.Fill opens and closes the connection itself, which is why no
                    // con.Open appears in this method.
                    new SqlDataAdapter(cmd).Fill(dt);
                }

                // Each DataRow becomes one StudentMapping. A DBNull column turns into "" through
                // ToString, but a missing column name throws an ArgumentException and sends the
                // method to the null return.
                var List1 = dt.Rows.Cast<DataRow>().Select(row => new StudentMapping
                {
                    USID = row["USID"].ToString(),
                    SDID = row["SDID"].ToString(),
                    SFLeadID = row["SFLeadId"].ToString(),
                    SFAccountID = row["SFAccountId"].ToString(),
                    SFOpprotunityID = row["SFOpportunityId"].ToString()

                    
                }).ToList();

                return List1;
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, sqlQryText);
                // Null, not an empty list, tells the caller that the lookup itself failed.
                return null;
            }


        }

        
        
        /// <summary>
        /// Returns true only when accessToken equals the AccessToken_Mitevik app setting exactly,
        /// using ordinal, case-sensitive string equality.
        /// </summary>
        public bool getStatusOfAccessTokenOrAccessIp(string accessToken,string accessIp) {

            try
            {
                // If the setting is missing, AppSettings returns null, ToString throws, and the
                // catch below returns false, so a missing key rejects every token.
                if (accessToken == WebConfigurationManager.AppSettings["AccessToken_Mitevik"].ToString()){
                   return true;
                }
                else{ return false;}
            

            }
            catch (Exception ex)
            {
                // sqlQryText is not set in this method, so the log gets whatever query text
                // another method last stored in the field.
                ExLog.SaveExLog(GetType().Name + "_" + MethodInfo.GetCurrentMethod().Name, ex, sqlQryText);
                return false;
            }


        }

        /// <summary>
        /// Records an online transaction through the Oracle procedure PS_AKS_Save_OnlineTrans_Auto.
        /// Returns 1 when the procedure's output Id is above zero, and 2 when Id is zero or
        /// negative or when any exception is logged. The ItemType and Cashierofficer arguments are
        /// accepted but never bound.
        /// </summary>
        public int SaveOnlinetransactionERP(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string TransactionId,
                                          string CenterCode, string CourseName, string Source, string USID, string SDID, string InquiryStatus,
                                          string Class, string CourseID, string Term, string Installmentdetail, string ItemType, string Cashierofficer)
        {

            // The connection is built outside the try, so a missing ErpConnetion setting throws to
            // the caller instead of returning 2.
            OracleConnection con = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString());
            string sqlstr = "PS_AKS_Save_OnlineTrans_Auto";
            try
            {
                OracleCommand cmd = new OracleCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "PS_AKS_Save_OnlineTrans_Auto";
                cmd.Connection = con;
                // The timeout is in seconds, so the procedure gets three minutes before ODP.NET
                // cancels it and the catch returns 2.
                cmd.CommandTimeout = 180;
                cmd.Connection.Open();

                    // ODP.NET binds parameters by position unless BindByName is set, which it is
                    // not here, so the order of the Add calls below must match the procedure's
                    // argument order; the ParameterName values do not decide the binding.
                    OracleParameter PSID_PARAM = new OracleParameter();
                    PSID_PARAM.ParameterName = "UserID";
                    PSID_PARAM.OracleDbType = OracleDbType.Varchar2;
                    PSID_PARAM.Direction = ParameterDirection.Input;
                    PSID_PARAM.Value = UserID;
                    cmd.Parameters.Add(PSID_PARAM);


                    OracleParameter TYPE_PARAM = new OracleParameter();
                    TYPE_PARAM.ParameterName = "FirstName";
                    TYPE_PARAM.OracleDbType = OracleDbType.Varchar2;
                    TYPE_PARAM.Direction = ParameterDirection.Input;
                    TYPE_PARAM.Value = FirstName;
                    cmd.Parameters.Add(TYPE_PARAM);
                    
                    OracleParameter SYBJ_PARAM = new OracleParameter();
                    SYBJ_PARAM.ParameterName = "LastName";
                    SYBJ_PARAM.OracleDbType = OracleDbType.Varchar2;
                    SYBJ_PARAM.Direction = ParameterDirection.Input;
                    SYBJ_PARAM.Value = LastName;
                    cmd.Parameters.Add(SYBJ_PARAM);


                    OracleParameter operatorid_PARAM = new OracleParameter();
                    operatorid_PARAM.ParameterName = "Email";
                    operatorid_PARAM.OracleDbType = OracleDbType.Varchar2;
                    operatorid_PARAM.Direction = ParameterDirection.Input;
                    operatorid_PARAM.Value = Email;
                    cmd.Parameters.Add(operatorid_PARAM);


                    OracleParameter STK_PARAM = new OracleParameter();
                    STK_PARAM.ParameterName = "VoucherID";
                    STK_PARAM.OracleDbType = OracleDbType.Varchar2;
                    STK_PARAM.Direction = ParameterDirection.Input;
                    STK_PARAM.Value = VoucherID;
                    cmd.Parameters.Add(STK_PARAM);

                  
                    OracleParameter STD_PARAM = new OracleParameter();
                    STD_PARAM.ParameterName = "TransactionAmount";
                    STD_PARAM.OracleDbType = OracleDbType.Varchar2;
                    STD_PARAM.Direction = ParameterDirection.Input;
                    STD_PARAM.Value = TransactionAmount;
                    cmd.Parameters.Add(STD_PARAM);




                    OracleParameter KUA_PARAM = new OracleParameter();
                    KUA_PARAM.ParameterName = "TransactionId";
                    KUA_PARAM.OracleDbType = OracleDbType.Varchar2;
                    KUA_PARAM.Direction = ParameterDirection.Input;
                    // Null and empty TransactionId are both sent as a single space, so the
                    // procedure never receives an empty value for this argument. Source gets the
                    // same treatment below.
                    KUA_PARAM.Value = TransactionId == null ? " " : TransactionId == "" ? " " : TransactionId;
                    cmd.Parameters.Add(KUA_PARAM);


                    OracleParameter CANDIDATE_NAME_PARM = new OracleParameter();
                    CANDIDATE_NAME_PARM.ParameterName = "TransactionDate";
                    CANDIDATE_NAME_PARM.OracleDbType = OracleDbType.Date;
                    PSID_PARAM.Size = 32;
                    CANDIDATE_NAME_PARM.Direction = ParameterDirection.Input;
                    // The transaction date is taken from the web server's clock at the moment of
                    // the call, not from the caller.
                    CANDIDATE_NAME_PARM.Value = DateTime.Now;
                    cmd.Parameters.Add(CANDIDATE_NAME_PARM);
                  
           

                    OracleParameter V_PSID_PARAM = new OracleParameter();
                    V_PSID_PARAM.ParameterName = "CenterCode";
                    V_PSID_PARAM.OracleDbType = OracleDbType.Varchar2;
                    V_PSID_PARAM.Direction = ParameterDirection.Input;
                    V_PSID_PARAM.Value = CenterCode;
                    cmd.Parameters.Add(V_PSID_PARAM);



                    OracleParameter V_TYPE_PARAM = new OracleParameter();
                    V_TYPE_PARAM.ParameterName = "CourseName";
                    V_TYPE_PARAM.OracleDbType = OracleDbType.Varchar2;
                    V_TYPE_PARAM.Direction = ParameterDirection.Input;
                    V_TYPE_PARAM.Value = CourseName;
                    cmd.Parameters.Add(V_TYPE_PARAM);

                    OracleParameter SCHOOL_PARAM = new OracleParameter();
                    SCHOOL_PARAM.ParameterName = "Source";
                    SCHOOL_PARAM.OracleDbType = OracleDbType.Varchar2;
                    SCHOOL_PARAM.Direction = ParameterDirection.Input;
                    // Same single-space substitution as TransactionId: a null Source or "" becomes
                    // " ".
                    SCHOOL_PARAM.Value = Source == null ? " " : Source == "" ? " " : Source;
                    cmd.Parameters.Add(SCHOOL_PARAM);

                    OracleParameter CS_PARAM = new OracleParameter();
                    CS_PARAM.ParameterName = "USID";
                    CS_PARAM.OracleDbType = OracleDbType.Varchar2;
                    CS_PARAM.Direction = ParameterDirection.Input;
                    CS_PARAM.Value = USID;
                    cmd.Parameters.Add(CS_PARAM);

                    OracleParameter SD_PARM = new OracleParameter();
                    SD_PARM.ParameterName = "SDID";
                    SD_PARM.OracleDbType = OracleDbType.Varchar2;
                    SD_PARM.Direction = ParameterDirection.Input;
                    SD_PARM.Value = SDID;
                    cmd.Parameters.Add(SD_PARM);


                    OracleParameter EXAM_NAME_PARM = new OracleParameter();
                    EXAM_NAME_PARM.ParameterName = "InquiryStatus";
                    EXAM_NAME_PARM.OracleDbType = OracleDbType.Varchar2;
                    EXAM_NAME_PARM.Direction = ParameterDirection.Input;
                    EXAM_NAME_PARM.Value = InquiryStatus;
                    cmd.Parameters.Add(EXAM_NAME_PARM);
                    
                    
                    OracleParameter BOARD_PARM = new OracleParameter();
                    BOARD_PARM.ParameterName = "CourseCode";
                    BOARD_PARM.OracleDbType = OracleDbType.Varchar2;
                    BOARD_PARM.Direction = ParameterDirection.Input;
                    BOARD_PARM.Value = CourseID;
                    cmd.Parameters.Add(BOARD_PARM);
                    // Only an empty string is replaced with "1"; a null Class is passed through
                    // unchanged.
                    if (Class == "")
                    {
                        Class = "1";
                    }
                    OracleParameter STATE_PARM = new OracleParameter();
                    STATE_PARM.ParameterName = "ClassStudying";
                    STATE_PARM.OracleDbType = OracleDbType.Varchar2;
                    STATE_PARM.Direction = ParameterDirection.Input;
                    STATE_PARM.Value = Class;
                    cmd.Parameters.Add(STATE_PARM);


                    OracleParameter TERM_PARM = new OracleParameter();
                    TERM_PARM.ParameterName = "Term";
                    TERM_PARM.OracleDbType = OracleDbType.Varchar2;
                    TERM_PARM.Direction = ParameterDirection.Input;
                    TERM_PARM.Value = Term;
                    cmd.Parameters.Add(TERM_PARM);


                    OracleParameter instmnt_PARM = new OracleParameter();
                    instmnt_PARM.ParameterName = "Inst_Detail";
                    instmnt_PARM.OracleDbType = OracleDbType.Varchar2;
                    instmnt_PARM.Direction = ParameterDirection.Input;
                    // An empty or single-space installment detail is rebuilt as one installment of
                    // the full amount. For example, TransactionAmount "5000" gives "1-5000". Any
                    // other value, including null, passes through unchanged.
                    instmnt_PARM.Value = Installmentdetail == "" ? "1-" + TransactionAmount : Installmentdetail == " " ? "1-" + TransactionAmount : Installmentdetail;
                    cmd.Parameters.Add(instmnt_PARM);

                    // This output parameter carries the new row id back from the procedure.
                    // Because binding is by position, it must stay last to match the procedure's
                    // final argument.
                    OracleParameter RESULT_PARM = new OracleParameter();
                    RESULT_PARM.ParameterName = "Id";
                    RESULT_PARM.OracleDbType = OracleDbType.Int32;
                    RESULT_PARM.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(RESULT_PARM);

                   

                cmd.ExecuteNonQuery();
                // The output value is read through its string form. If the procedure leaves it
                // unset or not numeric, Convert.ToInt32 throws and the method returns 2.
                int PSID = Convert.ToInt32(cmd.Parameters["Id"].Value.ToString());
                int flag = 2;
                // With Id > 0, flag always becomes 1, since EXAM_RUNNING_STATUS is fixed at 1;
                // otherwise the default 2 is returned.
                if(PSID>0)
                {

                    int EXAM_RUNNING_STATUS = 1;
                    if (EXAM_RUNNING_STATUS > 0)
                    {
                        flag = 1;
                    }
                    else
                    {
                        flag = 2;
                    }
                }
                return flag;

            }
            catch (Exception ex)
            {
                // sqlstr holds the procedure name, which is what gets logged with the exception.
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlstr);
                return 2;
            }
            finally
            {
                // Runs on success and on failure, and closing an already closed Oracle connection
                // is harmless, so a failed Open still reaches here cleanly.
                con.Close();

            }
        
        }


        


        
        /// <summary>
        /// Records an online transaction in SQL Server through
        /// [IxriDor].[SaveTbl_OnlineTransaction_Auto]. Returns "Success" when the procedure runs
        /// without error and "" when any exception is logged. UserID and InquiryStatus are accepted
        /// but never bound.
        /// </summary>
        public string SaveOnlinetransactionLMS(string UserID, string FirstName, string LastName, string Email,
                                            string VoucherID, string TransactionAmount, string TransactionId,
                                            string Transactiondate, string CenterCode, string CourseName,
                                            string PaymentSource, string USID, string SDID, string InquiryStatus,
                                            string Class, string CourseID, string Installmentdetail, string Term)
        {
            SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString());
            string sqlstr = "[IxriDor].[SaveTbl_OnlineTransaction_Auto]";
            try
            {
                SqlCommand LoginCmd = new SqlCommand();


                // SqlClient matches stored procedure parameters by name, so unlike the Oracle
                // methods here, the Add order below does not matter.
                LoginCmd = new SqlCommand("[IxriDor].[SaveTbl_OnlineTransaction_Auto]", con);

                LoginCmd.CommandType = CommandType.StoredProcedure;

                SqlParameter V_FIRSTNAME_PARM = new SqlParameter();
                V_FIRSTNAME_PARM.ParameterName = "@FirstName";
                V_FIRSTNAME_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_FIRSTNAME_PARM.Direction = ParameterDirection.Input;
                V_FIRSTNAME_PARM.Value = FirstName;
                LoginCmd.Parameters.Add(V_FIRSTNAME_PARM);

                
                SqlParameter V_LASTNAME_PARM = new SqlParameter();
                V_LASTNAME_PARM.ParameterName = "@LastName";
                V_LASTNAME_PARM.SqlDbType = System.Data.SqlDbType.NVarChar;
                V_LASTNAME_PARM.Direction = ParameterDirection.Input;
                V_LASTNAME_PARM.Value = LastName;
                LoginCmd.Parameters.Add(V_LASTNAME_PARM);

                
                SqlParameter V_EMAIL_PARM = new SqlParameter();
                V_EMAIL_PARM.ParameterName = "@Email";
                V_EMAIL_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_EMAIL_PARM.Direction = ParameterDirection.Input;
                V_EMAIL_PARM.Value = Email;
                LoginCmd.Parameters.Add(V_EMAIL_PARM);

                
                SqlParameter V_VOUCHERID_PARM = new SqlParameter();
                V_VOUCHERID_PARM.ParameterName = "@VoucherID";
                V_VOUCHERID_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_VOUCHERID_PARM.Direction = ParameterDirection.Input;
                V_VOUCHERID_PARM.Value = VoucherID;
                LoginCmd.Parameters.Add(V_VOUCHERID_PARM);


                
                SqlParameter V_AMOUNT_PARM = new SqlParameter();
                V_AMOUNT_PARM.ParameterName = "@TransactionAmount";
                V_AMOUNT_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_AMOUNT_PARM.Direction = ParameterDirection.Input;
                V_AMOUNT_PARM.Value = TransactionAmount;
                LoginCmd.Parameters.Add(V_AMOUNT_PARM);


                
                SqlParameter V_PAYID_PARM = new SqlParameter();
                V_PAYID_PARM.ParameterName = "@TransactionId";
                V_PAYID_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_PAYID_PARM.Direction = ParameterDirection.Input;
                V_PAYID_PARM.Value = TransactionId;
                LoginCmd.Parameters.Add(V_PAYID_PARM);


                
                // Transactiondate arrives as a string but is typed DateTime. SqlClient converts it
                // when the command executes, so an unparseable date throws there and the method
                // returns "".
                SqlParameter V_TRANSDATE_PARM = new SqlParameter();
                V_TRANSDATE_PARM.ParameterName = "@TransactionDate";
                V_TRANSDATE_PARM.SqlDbType = System.Data.SqlDbType.DateTime;
                V_TRANSDATE_PARM.Direction = ParameterDirection.Input;
                V_TRANSDATE_PARM.Value = Transactiondate;
                LoginCmd.Parameters.Add(V_TRANSDATE_PARM);

                
                SqlParameter V_CENTERCODE_PARM = new SqlParameter();
                V_CENTERCODE_PARM.ParameterName = "@CenterCode";
                V_CENTERCODE_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_CENTERCODE_PARM.Direction = ParameterDirection.Input;
                V_CENTERCODE_PARM.Value = CenterCode;
                LoginCmd.Parameters.Add(V_CENTERCODE_PARM);


                
                SqlParameter V_CENTERCode_PARM = new SqlParameter();
                V_CENTERCode_PARM.ParameterName = "@Source";
                V_CENTERCode_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_CENTERCode_PARM.Direction = ParameterDirection.Input;
                V_CENTERCode_PARM.Value = PaymentSource;
                LoginCmd.Parameters.Add(V_CENTERCode_PARM);

                
                SqlParameter V_USID_PARM = new SqlParameter();
                V_USID_PARM.ParameterName = "@USID";
                V_USID_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_USID_PARM.Direction = ParameterDirection.Input;
                V_USID_PARM.Value = USID;
                LoginCmd.Parameters.Add(V_USID_PARM);

                
                SqlParameter V_SDID_PARM = new SqlParameter();
                V_SDID_PARM.ParameterName = "@SDID";
                V_SDID_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_SDID_PARM.Direction = ParameterDirection.Input;
                V_SDID_PARM.Value = SDID;
                LoginCmd.Parameters.Add(V_SDID_PARM);


                
                SqlParameter V_CLASSINFO_PARM = new SqlParameter();
                V_CLASSINFO_PARM.ParameterName = "@Class";
                V_CLASSINFO_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_CLASSINFO_PARM.Direction = ParameterDirection.Input;
                V_CLASSINFO_PARM.Value = Class;
                LoginCmd.Parameters.Add(V_CLASSINFO_PARM);



                
                SqlParameter V_COURSE_PARM = new SqlParameter();
                V_COURSE_PARM.ParameterName = "@CourseId";
                V_COURSE_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_COURSE_PARM.Direction = ParameterDirection.Input;
                V_COURSE_PARM.Value = CourseID;
                LoginCmd.Parameters.Add(V_COURSE_PARM);


                
                SqlParameter V_INSTALLMENT_PARM = new SqlParameter();
                V_INSTALLMENT_PARM.ParameterName = "@InstallmentDetails";
                V_INSTALLMENT_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_INSTALLMENT_PARM.Direction = ParameterDirection.Input;
                V_INSTALLMENT_PARM.Value = Installmentdetail;
                LoginCmd.Parameters.Add(V_INSTALLMENT_PARM);


                
                SqlParameter V_TERM_PARM = new SqlParameter();
                V_TERM_PARM.ParameterName = "@Term";
                V_TERM_PARM.SqlDbType = System.Data.SqlDbType.VarChar;
                V_TERM_PARM.Direction = ParameterDirection.Input;
                V_TERM_PARM.Value = Term;
                LoginCmd.Parameters.Add(V_TERM_PARM);





                // The connection opens only after every parameter is built, so it stays open just
                // for the single ExecuteNonQuery.
                con.Open();

                LoginCmd.ExecuteNonQuery();

                
                // "Success" means only that no exception occurred; the procedure's own result or
                // row count is not read.
                return "Success";
            }

            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlstr);
                // An empty string is the failure signal callers must check for.
                return "";
            }
            finally
            {
                // The check avoids closing a connection that never opened, for example when the
                // failure came from building parameters or from Open itself.
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Updates a payment's status first in Oracle and then in SQL Server, using one Oracle
        /// transaction. The SQL Server reply decides whether the Oracle change is committed or
        /// rolled back. Returns the SQL Server reply, "failed" when the inner steps throw before a
        /// reply is read, or "failed:" plus the message when the Oracle connection cannot be
        /// opened. Transactiondate is accepted but not used.
        /// </summary>
        public string UpdateTransectionStatus(string USID, string SDID, string VoucherID, string PaymentID, string PaymentStatus, string PaymentSource, DateTime Transactiondate)
        {
            // This stays the return value if the inner try throws before the SQL Server reply is
            // assigned.
            string result = "failed";
            try
            {
                using (OracleConnection con = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    con.Open();
                    DateTime timestamp = System.DateTime.Now;
                    var oparam = new ObjectParameter("Result", typeof(string));
                    bool Exception = false;
                    // The Oracle call below runs inside this connection's transaction, so its
                    // change is kept only if Commit is reached after the SQL Server step succeeds.
                    using (OracleTransaction transaction = con.BeginTransaction())
                    {
                        try
                        {
                            // This concatenated text is never executed. It only becomes the query
                            // text that ExLog.SaveExLog records if the inner try fails.
                            sqlQryText = "PS_UPDATE_TRANSTATUS '" + USID + "','" + SDID + "' , '" + VoucherID + "' , '" + PaymentID + "' , '" + PaymentStatus + "' , '" + PaymentSource + "' ";

                            OracleCommand cmd = new OracleCommand();
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.CommandText = "PS_UPDATE_TRANSTATUS";
                            cmd.Connection = con;
                            cmd.CommandTimeout = 180;

                            OracleParameter USID_PARAM = new OracleParameter();
                            USID_PARAM.ParameterName = "USID";
                            USID_PARAM.OracleDbType = OracleDbType.Varchar2;
                            USID_PARAM.Direction = ParameterDirection.Input;
                            USID_PARAM.Value = USID;
                            cmd.Parameters.Add(USID_PARAM);


                            OracleParameter SDID_PARAM = new OracleParameter();
                            SDID_PARAM.ParameterName = "SDID";
                            SDID_PARAM.OracleDbType = OracleDbType.Varchar2;
                            SDID_PARAM.Direction = ParameterDirection.Input;
                            SDID_PARAM.Value = SDID;
                            cmd.Parameters.Add(SDID_PARAM);


                            OracleParameter VoucherID_PARAM = new OracleParameter();
                            VoucherID_PARAM.ParameterName = "VoucherID";
                            VoucherID_PARAM.OracleDbType = OracleDbType.Varchar2;
                            VoucherID_PARAM.Direction = ParameterDirection.Input;
                            VoucherID_PARAM.Value = VoucherID;
                            cmd.Parameters.Add(VoucherID_PARAM);


                            OracleParameter PaymentID_PARAM = new OracleParameter();
                            PaymentID_PARAM.ParameterName = "PaymentID";
                            PaymentID_PARAM.OracleDbType = OracleDbType.Varchar2;
                            PaymentID_PARAM.Direction = ParameterDirection.Input;
                            PaymentID_PARAM.Value = PaymentID;
                            cmd.Parameters.Add(PaymentID_PARAM);


                            OracleParameter PaymentStatus_PARAM = new OracleParameter();
                            PaymentStatus_PARAM.ParameterName = "PaymentStatus";
                            PaymentStatus_PARAM.OracleDbType = OracleDbType.Varchar2;
                            PaymentStatus_PARAM.Direction = ParameterDirection.Input;
                            PaymentStatus_PARAM.Value = PaymentStatus;
                            cmd.Parameters.Add(PaymentStatus_PARAM);


                            OracleParameter PaymentSource_PARAM = new OracleParameter();
                            PaymentSource_PARAM.ParameterName = "PaymentSource";
                            PaymentSource_PARAM.OracleDbType = OracleDbType.Varchar2;
                            PaymentSource_PARAM.Direction = ParameterDirection.Input;
                            PaymentSource_PARAM.Value = PaymentSource;
                            cmd.Parameters.Add(PaymentSource_PARAM);
                            // Parameters are bound by position, as in SaveOnlinetransactionERP, so
                            // they must be added in the procedure's argument order. The scalar
                            // result is not inspected; only an exception from this call stops the
                            // SQL Server step.
                            var res = cmd.ExecuteScalar();
                            // Executed as CommandType.Text, so SQL Server receives these values
                            // positionally in this EXEC text. The SQL Server call runs on its own
                            // connection and is not part of the Oracle transaction.
                            string sqlQry = "UpdateTransectionStatus @USID, @SDID, @VoucherID, @PaymentID, @PaymentStatus, @PaymentSource";
                            object QryResult;
                            using (SqlConnection sqlCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                            using (SqlCommand sqlCmd = new SqlCommand(sqlQry, sqlCon))
                            {
                                sqlCmd.Parameters.AddWithValue("@USID", USID ?? "");
                                sqlCmd.Parameters.AddWithValue("@SDID", SDID ?? "");
                                sqlCmd.Parameters.AddWithValue("@VoucherID", VoucherID ?? "");
                                sqlCmd.Parameters.AddWithValue("@PaymentID", PaymentID ?? "");
                                sqlCmd.Parameters.AddWithValue("@PaymentStatus", PaymentStatus ?? "");
                                sqlCmd.Parameters.AddWithValue("@PaymentSource", PaymentSource ?? "");
                                sqlCon.Open();
                                QryResult = sqlCmd.ExecuteScalar();
                            }
                            // If SQL Server returns no row, QryResult is null and ToString throws.
                            // The inner catch then rolls back Oracle and the method returns the
                            // initial "failed".
                            result = QryResult.ToString();
                            result = result == null ? "failed" : result;
                            // Any reply containing "failed", such as "failed" or "update failed",
                            // rolls back the Oracle change. The log tag is PaymentStatus plus "1",
                            // for example "Captured1", which marks this path apart from the
                            // exception path's "2".
                            if (result.Contains("failed"))
                            {
                                Exception = true;
                                transaction.Rollback();
                                WriteLog(sqlQry.ToString(), VoucherID, (PaymentStatus + "1"));
                            }
                            // The Exception flag records that Rollback already ran, so Commit and
                            // the catch's Rollback are both skipped; rolling back a finished
                            // transaction a second time would throw.
                            if (!Exception) transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            // If Commit itself throws after the reply was read, result keeps that
                            // SQL Server reply even though the Oracle change is rolled back.
                            if (!Exception) transaction.Rollback();
                            ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                            WriteLog(ex.Message + "-" + ex.InnerException, VoucherID, (PaymentStatus + "2"));
                        }
                        finally
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, "");
                // Reached when the Oracle connection or transaction cannot be created. The
                // "failed:" prefix still satisfies a caller's Contains("failed") test.
                return "failed:" + ex.Message;
            }

            // Returns the raw SQL Server reply on the normal path, so callers see that procedure's
            // own status text.
            return result;
        }


        /// <summary>
        /// Returns the AES_FLAG column from the first row of the Oracle master setup for a voucher,
        /// or "F" on any failure.
        /// </summary>
        public string GetmasterSetup(string Voucherid)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                using (OracleConnection connection = new OracleConnection(ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    connection.Open(); OracleCommand cmd = connection.CreateCommand();
                    sqlQryText = "PS_AKS_GetPS_AES_MASTER_STUP";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Declared with size 30, matching the Varchar2 bound for the voucher argument.
                    OracleParameter PSIDToken_param = new OracleParameter("Voucherid", OracleDbType.Varchar2, 30, Voucherid, ParameterDirection.Input);


                    // The procedure returns its rows through this REF CURSOR output, and
                    // OracleDataAdapter reads the cursor into a DataSet table.
                    OracleParameter Output_param = new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output);


                    cmd.Parameters.Add(PSIDToken_param);

                    cmd.Parameters.Add(Output_param);

                    OracleDataAdapter oda = new OracleDataAdapter(cmd);
                    // Fill adds one DataTable per REF CURSOR output, so Tables[0] holds the
                    // P_RESULT rows.
                    oda.Fill(ds);
                    // When the voucher has no rows, Rows[0] throws IndexOutOfRangeException and
                    // the caller gets "F", the same as for a connection failure.
                    return ds.Tables[0].Rows[0]["AES_FLAG"].ToString();

                }
            }

            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // "F" is returned for every failure, so callers cannot tell a real "F" flag from
                // an error.
                return "F";
            }
        }

        /// <summary>
        /// Starts UpdateReceiptdata on a new thread and returns at once, so the caller gets no
        /// result and no error from that work.
        /// </summary>
        public void UpdateReceiptdataold(string VoucherID, string PSID)
        {
            // The values are copied into an anonymous object that the delegate captures, and the
            // thread reads them from that object.
            var vd = new
            {
                VoucherID = VoucherID,
                PSID = PSID,
            };
            ThreadStart threadStart = delegate { UpdateReceiptdata(vd.VoucherID, vd.PSID); };
            // A new Thread is a foreground thread by default, so the process waits for it before
            // exiting. Any exception that escapes UpdateReceiptdata is not caught here, and an
            // unhandled exception on a thread ends the process.
            new Thread(threadStart) { Priority = ThreadPriority.Lowest }.Start();


        }

        #endregion

    }

}
