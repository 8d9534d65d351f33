/*
 * Records an online fee payment in two stores and reads back ERP order and receipt data.
 * SaveTransactionNewonlineOld opens an Oracle ERP connection and transaction. It writes the ERP
 * payment header and its installment rows through SaveOnlinetransactionWebnewERP and
 * InsertInstallmentTypeInERP, then writes the same payment and its installment rows to the SQL
 * Server LMS database through InsertInstallmentTypeInLMS. The Oracle transaction is committed only
 * when every step reports success. The retry counters recurOnlineInsert and RECURInstalTypeInERP,
 * and the sqlQryText used by the two readers, are held outside these methods and shared across
 * calls. OrderHistory and WebsiteReceipt each call one ERP procedure that returns a ref cursor,
 * and each logs every call.
 */
using System.Data;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;



using System.Configuration;

using System.Web.Configuration;
using System.Net.Mail;
using Newtonsoft.Json.Linq;
using Microsoft.Win32;
using System.Reflection;
using System;
using IxriDor.App_Code;
using IxriDor.Util;

namespace IxriDor.DataRepository.Pririro
{
    public partial class PririroDR
    {
        /// <summary>
        /// Returns "success" after both stores accept the payment and the Oracle transaction is
        /// committed. It returns "error" when any step reports failure, or an exception's message
        /// when something throws. The LMS call sends a null argument as an empty string, while the
        /// ERP call passes values on unchanged. Installment_Types is a comma-separated list of
        /// item-amount pairs, for example "Tuition-5000,Library-200", and both installment writers
        /// parse it the same way.
        /// </summary>
        public string SaveTransactionNewonlineOld(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string centerid, string CourseName, string PaymentSource, string regno, String usid, string Installment_Detail, string PSEMPID, string STRM, string Courseid = "", String CashierOfficer = "", string Installment_Types = "")
        {
            // The outer catch covers failures before the transaction exists, such as a missing
            // ErpConnetion setting (AppSettings returns null and ToString throws) or a failed
            // Open. It returns the message without logging it.
            try
            {

                using (OracleConnection Erpcon = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    Erpcon.Open();
                    bool _isSend = false;

                    // The ERP helpers receive Erpcon, the connection this transaction was begun
                    // on, and the Commit or Rollback below settles the work done on it. Every path
                    // through the inner try ends in one Commit or Rollback before returning.
                    using (OracleTransaction Transsctions = Erpcon.BeginTransaction())
                    {
                        try
                        {

                            // Mind the argument order: Installment_Types goes into the ItemType
                            // slot before CashierOfficer, and Courseid comes last, matching the
                            // callee's parameter list rather than this method's. A result of 1
                            // means the ERP header and its installment rows were written, and 2
                            // means failure, possibly after retries inside the callee.
                            int result1 = SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, centerid, CourseName, PaymentSource, regno, usid, Installment_Detail, PSEMPID, STRM, Installment_Types, CashierOfficer, Courseid, Erpcon);


                            // Only 1 proceeds to LMS; any other value, including 2 after the
                            // callee has used up its retries, ends in rollback.
                            if (result1 == 1)
                            {
                                // The LMS write runs on its own SQL Server connection, outside the
                                // Oracle transaction, so a later Rollback in this method undoes
                                // only the ERP rows. The scalar this procedure returns is read as
                                // the new LMS transaction id.
                                string qry = "EXEC [LMS].[SaveTbl_OnlineTransactionWebsite_K] @UserID, @FirstName, @LastName, @Email, @VoucherID, @TransactionAmount, @CenterId, @CourseName, @PaymentSource, @RegNo, @UsId, @InstallmentDetail, @PsEmpId, @Strm, @CourseId";
                                object LMStransactionresult;
                                // The connection is disposed when this block ends, so the scalar
                                // is read inside it and parsed afterward.
                                using (SqlConnection LmsCon = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                                {
                                    SqlCommand LmsCmd = new SqlCommand(qry, LmsCon);
                                    LmsCmd.CommandType = CommandType.Text;
                                    // Null is replaced by an empty string because SqlClient treats
                                    // a parameter whose value is null as not supplied.
                                    LmsCmd.Parameters.AddWithValue("@UserID", UserID ?? "");
                                    LmsCmd.Parameters.AddWithValue("@FirstName", FirstName ?? "");
                                    LmsCmd.Parameters.AddWithValue("@LastName", LastName ?? "");
                                    LmsCmd.Parameters.AddWithValue("@Email", Email ?? "");
                                    LmsCmd.Parameters.AddWithValue("@VoucherID", VoucherID ?? "");
                                    LmsCmd.Parameters.AddWithValue("@TransactionAmount", TransactionAmount ?? "");
                                    LmsCmd.Parameters.AddWithValue("@CenterId", centerid ?? "");
                                    LmsCmd.Parameters.AddWithValue("@CourseName", CourseName ?? "");
                                    LmsCmd.Parameters.AddWithValue("@PaymentSource", PaymentSource ?? "");
                                    LmsCmd.Parameters.AddWithValue("@RegNo", regno ?? "");
                                    LmsCmd.Parameters.AddWithValue("@UsId", usid ?? "");
                                    LmsCmd.Parameters.AddWithValue("@InstallmentDetail", Installment_Detail ?? "");
                                    LmsCmd.Parameters.AddWithValue("@PsEmpId", PSEMPID ?? "");
                                    LmsCmd.Parameters.AddWithValue("@Strm", STRM ?? "");
                                    LmsCmd.Parameters.AddWithValue("@CourseId", Courseid ?? "");
                                    LmsCon.Open();
                                    LMStransactionresult = LmsCmd.ExecuteScalar();
                                }
                                // If the procedure returns no row, LMStransactionresult is null
                                // and ToString throws; a non-numeric value makes Convert.ToInt32
                                // throw. Both cases go to the inner catch, which rolls back, logs
                                // Pending3 and returns the exception message.
                                int LMStranid = Convert.ToInt32(LMStransactionresult.ToString());
                                if (LMStranid > 0)
                                {

                                    // This passes the LMS id just returned, not the ERP payment
                                    // id, and the same Installment_Types list, so both stores
                                    // receive matching installment rows.
                                    int LMSInstallmresult = InsertInstallmentTypeInLMS(LMStranid, VoucherID, CashierOfficer, Installment_Detail, Installment_Types);

                                    if (LMSInstallmresult > 0)
                                    {
                                        // Committing only after the LMS installment rows succeed
                                        // keeps the ERP rows from persisting when the LMS side
                                        // fails.
                                        Transsctions.Commit();
                                        return "success";
                                    }
                                    else
                                    {
                                        // This path writes no log entry, unlike the Pending2 and
                                        // Pending3 paths.
                                        Transsctions.Rollback();
                                        return "error";
                                    }
                                }
                                else
                                {
                                    Transsctions.Rollback();

                                    // The logged value is the zero or negative id itself, tagged
                                    // Pending2 with the voucher id.
                                    WriteLog(LMStranid.ToString(), VoucherID, "Pending2");
                                    return "error";
                                }

                            }
                            else
                            {

                                // The ERP helper returned something other than 1, so nothing is
                                // sent to LMS.
                                Transsctions.Rollback();
                                return "error";
                            }

                        }
                        catch (Exception ex)
                        {
                            if (!_isSend)
                                Transsctions.Rollback();
                            // The entry carries tag Pending3 and the voucher id. The raw exception
                            // message, not "error", goes back to the caller.
                            WriteLog(ex.Message + " " + ex.InnerException, VoucherID, "Pending3");
                            return ex.Message;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // This return leaves no log entry.
                return ex.Message;
            }
        }


        /// <summary>
        /// This inserts the ERP payment header through PS_USP_SAVE_ONLINETRANWEBNEW and then its
        /// installment rows. It returns 1 only when both succeed and 2 otherwise; a retry attempt
        /// returns its own outcome.
        /// </summary>
        public int SaveOnlinetransactionWebnewERP(string UserID, string FirstName, string LastName, string Email, string VoucherID, string TransactionAmount, string CenterCode, string CourseName, string Source, string regno, String USID, string Installmentdetail, string PSID, string Term, string ItemType, string Cashierofficer, string Courseid, OracleConnection con)
        {

            // qry also serves as the log text on failure, with the retry counter and voucher id
            // appended.
            string qry = "PS_USP_SAVE_ONLINETRANWEBNEW";
            try
            {

                // The command runs on the caller's connection, which must already be open; it is
                // neither opened nor closed here. The 180-second timeout applies to this procedure
                // call only.
                OracleCommand cmd = new OracleCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = qry;
                cmd.Connection = con;
                cmd.CommandTimeout = 180;
                // ODP.NET binds by position unless BindByName is set, so the order in which these
                // parameters are added, not their names, must match the procedure's argument list.
                // All inputs, the amount included, are sent as Varchar2.
                OracleParameter UserIDPara = new OracleParameter();
                UserIDPara.ParameterName = "UserID";
                UserIDPara.OracleDbType = OracleDbType.Varchar2;
                UserIDPara.Direction = ParameterDirection.Input;
                UserIDPara.Value = UserID;
                cmd.Parameters.Add(UserIDPara);

                OracleParameter FirstNamePara = new OracleParameter();
                FirstNamePara.ParameterName = "FirstName";
                FirstNamePara.OracleDbType = OracleDbType.Varchar2;
                FirstNamePara.Direction = System.Data.ParameterDirection.Input;
                FirstNamePara.Value = FirstName;
                cmd.Parameters.Add(FirstNamePara);

                OracleParameter LastNamePara = new OracleParameter();
                LastNamePara.ParameterName = "LastName";
                LastNamePara.OracleDbType = OracleDbType.Varchar2;
                LastNamePara.Direction = System.Data.ParameterDirection.Input;
                LastNamePara.Value = LastName;
                cmd.Parameters.Add(LastNamePara);

                OracleParameter EmailIDPara = new OracleParameter();
                EmailIDPara.ParameterName = "Email";
                EmailIDPara.OracleDbType = OracleDbType.Varchar2;
                EmailIDPara.Direction = System.Data.ParameterDirection.Input;
                EmailIDPara.Value = Email;
                cmd.Parameters.Add(EmailIDPara);

                OracleParameter VoucherIDPara = new OracleParameter();
                VoucherIDPara.ParameterName = "VoucherID";
                VoucherIDPara.OracleDbType = OracleDbType.Varchar2;
                VoucherIDPara.Direction = System.Data.ParameterDirection.Input;
                VoucherIDPara.Value = VoucherID;
                cmd.Parameters.Add(VoucherIDPara);

                OracleParameter TransactionAmountPara = new OracleParameter();
                TransactionAmountPara.ParameterName = "TransactionAmount";
                TransactionAmountPara.OracleDbType = OracleDbType.Varchar2;
                TransactionAmountPara.Direction = System.Data.ParameterDirection.Input;
                TransactionAmountPara.Value = TransactionAmount;
                cmd.Parameters.Add(TransactionAmountPara);

                OracleParameter CenteridPara = new OracleParameter();
                CenteridPara.ParameterName = "Centerid";
                CenteridPara.OracleDbType = OracleDbType.Varchar2;
                CenteridPara.Direction = System.Data.ParameterDirection.Input;
                CenteridPara.Value = CenterCode;
                cmd.Parameters.Add(CenteridPara);

                OracleParameter CourseNamePara = new OracleParameter();
                CourseNamePara.ParameterName = "CourseName";
                CourseNamePara.OracleDbType = OracleDbType.Varchar2;
                CourseNamePara.Direction = System.Data.ParameterDirection.Input;
                CourseNamePara.Value = CourseName;
                cmd.Parameters.Add(CourseNamePara);

                OracleParameter SourcePara = new OracleParameter();
                SourcePara.ParameterName = "Source";
                SourcePara.OracleDbType = OracleDbType.Varchar2;
                SourcePara.Direction = System.Data.ParameterDirection.Input;
                SourcePara.Value = Source;
                cmd.Parameters.Add(SourcePara);

                OracleParameter regnopara = new OracleParameter();
                regnopara.ParameterName = "regno";
                regnopara.OracleDbType = OracleDbType.Varchar2;
                regnopara.Direction = System.Data.ParameterDirection.Input;
                regnopara.Value = regno;
                cmd.Parameters.Add(regnopara);

                OracleParameter USIDpara = new OracleParameter();
                USIDpara.ParameterName = "usid";
                USIDpara.OracleDbType = OracleDbType.Varchar2;
                USIDpara.Direction = System.Data.ParameterDirection.Input;
                USIDpara.Value = USID;
                cmd.Parameters.Add(USIDpara);

                OracleParameter Installmentdetailpara = new OracleParameter();
                Installmentdetailpara.ParameterName = "Installmentdetail";
                Installmentdetailpara.OracleDbType = OracleDbType.Varchar2;
                Installmentdetailpara.Direction = System.Data.ParameterDirection.Input;
                Installmentdetailpara.Value = Installmentdetail;
                cmd.Parameters.Add(Installmentdetailpara);

                OracleParameter psidpara = new OracleParameter();
                psidpara.ParameterName = "psempid";
                psidpara.OracleDbType = OracleDbType.Varchar2;
                psidpara.Direction = System.Data.ParameterDirection.Input;
                psidpara.Value = PSID;
                cmd.Parameters.Add(psidpara);

                OracleParameter strmpara = new OracleParameter();
                strmpara.ParameterName = "strm";
                strmpara.OracleDbType = OracleDbType.Varchar2;
                strmpara.Direction = System.Data.ParameterDirection.Input;
                strmpara.Value = Term;
                cmd.Parameters.Add(strmpara);

                OracleParameter CourseIdpara = new OracleParameter();
                CourseIdpara.ParameterName = "CourseId";
                CourseIdpara.OracleDbType = OracleDbType.Varchar2;
                CourseIdpara.Direction = System.Data.ParameterDirection.Input;
                CourseIdpara.Value = Courseid;
                cmd.Parameters.Add(CourseIdpara);
                // The procedure's new payment id comes back through this last output parameter,
                // which is read by name after execution.
                OracleParameter outputPara = new OracleParameter();
                outputPara.ParameterName = "Id";
                outputPara.OracleDbType = OracleDbType.Int32;
                outputPara.Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters.Add(outputPara);

                cmd.ExecuteNonQuery();

                // If the output value is not a valid integer, int.Parse throws and the catch below
                // logs and retries.
                int pyamentid = int.Parse(cmd.Parameters["Id"].Value.ToString());

                // 2 is the failure code the caller checks; only a positive payment id followed by
                // a positive result from InsertInstallmentTypeInERP turns it into 1.
                int result = 2;

                // A zero or negative id is treated as a failed header insert and takes the logging
                // and retry path below.
                if (pyamentid > 0)
                {
                    // The new payment id links each installment row to this header.
                    int _InstallmentResult = InsertInstallmentTypeInERP(con, pyamentid, VoucherID, Cashierofficer, Installmentdetail, ItemType);
                    if (_InstallmentResult > 0)
                    {
                        result = 1;
                    }
                    else
                    {
                        result = 2;
                    }

                }
                else
                {
                    try
                    {
                        // The full payment details and the current retry count are written to the
                        // API log before any retry, so each failed attempt leaves its own entry.
                        string dbmsg = "recurOnlineInsert: " + recurOnlineInsert + "UserID : " + UserID + "//FirstName:" + FirstName + "//LastName:" + LastName + "//Email:" + Email + "//VoucherID:" + VoucherID + "//TransactionAmount:" + TransactionAmount + "//CenterCode:" + CenterCode + "//CourseName:" + CourseName + "//Source:" + Source + "//regno:" + regno + "//USID:" + USID + "//Term:" + Term + "//ItemType:" + ItemType + "//Cashierofficer:" + Cashierofficer + "//Courseid:" + Courseid;
                        IxriDor.Util.ExLog.InsertAPILog("OUTStandingSaveOnlinetraWebnewERP", "IxriDor", dbmsg, "", "");
                        // Up to three more attempts are made here (the counter goes 0, 1, 2, then
                        // 3). The value the retry returns becomes this call's result.
                        if (recurOnlineInsert <= 2)
                        {
                            recurOnlineInsert++;
                            // The retry reuses the same connection and arguments and repeats the
                            // header insert from the start.
                            return SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, CenterCode, CourseName, Source, regno, USID, Installmentdetail, PSID, Term, ItemType, Cashierofficer, Courseid, con);
                        }
                        else
                        {
                            // Resetting the counter after the last attempt gives a later payment a
                            // full set of retries.
                            recurOnlineInsert = 0;
                        }
                    }
                    catch (Exception x)
                    {

                    }
                    // Any exception thrown while logging is swallowed by the empty catch above,
                    // and the result stays 2.
                    result = 2;
                }

                return result;
            }

            catch (Exception ex)
            {
                // The counter value and voucher id are appended to qry only so the logged text
                // identifies the attempt.
                qry = qry + "recurOnlineInsert: " + recurOnlineInsert + "_" + VoucherID;
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, qry);
                // Exceptions share the counter and limit with the non-positive id path. The two
                // kinds of failure together get at most three retries before the counter resets.
                if (recurOnlineInsert <= 2)
                {
                    recurOnlineInsert++;
                    return SaveOnlinetransactionWebnewERP(UserID, FirstName, LastName, Email, VoucherID, TransactionAmount, CenterCode, CourseName, Source, regno, USID, Installmentdetail, PSID, Term, ItemType, Cashierofficer, Courseid, con);
                }
                else
                {
                    recurOnlineInsert = 0;
                }
                // Reached only after the counter is reset, so the caller sees 2.
                return 2;
            }
            finally { }
        }




        /// <summary>
        /// Writes one ERP installment row per comma-separated item and returns the Id output of the
        /// last row written, or 0 when any step throws. Each item is split on '-' into a type and
        /// an amount. For "Tuition-5000,Library-200" two calls are made: ITEM_TYPE "Tuition" with
        /// AKS_TRAN_AMOUNT "5000", then "Library" with "200".
        /// </summary>
        public int InsertInstallmentTypeInERP(OracleConnection con, int id, string Voucherid, string CashierOfficer, string Installmentdetails, string Itemtypes)
        {
            string Itemtype = Itemtypes;
            // This split runs before the try, so a null Itemtypes throws to the caller. In
            // SaveOnlinetransactionWebnewERP that lands in its catch and counts as one of its
            // retries.
            string[] Itemarray = Itemtype.Split(',');
            int result = 0;
            string qry = "PS_USP_SAVE_OnlineTranInst";
            try
            {
                // A new command is built for each item, so no parameters carry over between rows.
                // Rows already inserted stay in place if a later item fails.
                for (int j = 0; j < Itemarray.Length; j++)
                {
                    OracleCommand cmd = new OracleCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = qry;
                    cmd.Connection = con;
                    cmd.CommandTimeout = 180;
                    OracleParameter IDCodepara = new OracleParameter();
                    IDCodepara.ParameterName = "AKS_OT_ID";
                    IDCodepara.OracleDbType = OracleDbType.Varchar2;
                    IDCodepara.Direction = ParameterDirection.Input;
                    // The numeric payment id is sent in a Varchar2 parameter.
                    IDCodepara.Value = id;
                    cmd.Parameters.Add(IDCodepara);

                    OracleParameter VoucheridPara = new OracleParameter();
                    VoucheridPara.ParameterName = "AKS_VOUCHERID";
                    VoucheridPara.OracleDbType = OracleDbType.Varchar2;
                    VoucheridPara.Direction = System.Data.ParameterDirection.Input;
                    VoucheridPara.Value = Voucherid;
                    cmd.Parameters.Add(VoucheridPara);

                    OracleParameter InstallmentDetailPara = new OracleParameter();
                    InstallmentDetailPara.ParameterName = "AKS_INSTALL_DETAIL";
                    InstallmentDetailPara.OracleDbType = OracleDbType.Varchar2;
                    InstallmentDetailPara.Direction = System.Data.ParameterDirection.Input;
                    InstallmentDetailPara.Value = Installmentdetails;
                    cmd.Parameters.Add(InstallmentDetailPara);




                    // An item without '-' leaves one element, so reading the amount at index 1
                    // throws and the catch returns 0. An empty Itemtypes does the same, because
                    // Split yields one empty item.
                    string[] TYTDetailarray = Itemarray[j].Split('-');







                    OracleParameter ItemTypepara = new OracleParameter();
                    ItemTypepara.ParameterName = "ITEM_TYPE";
                    ItemTypepara.OracleDbType = OracleDbType.Varchar2;
                    ItemTypepara.Direction = System.Data.ParameterDirection.Input;
                    ItemTypepara.Value = TYTDetailarray[0].ToString();
                    cmd.Parameters.Add(ItemTypepara);

                    OracleParameter CashierOfficerpara = new OracleParameter();
                    CashierOfficerpara.ParameterName = "CASHIER_OFFICE";
                    CashierOfficerpara.OracleDbType = OracleDbType.Varchar2;
                    CashierOfficerpara.Direction = System.Data.ParameterDirection.Input;
                    CashierOfficerpara.Value = CashierOfficer;
                    cmd.Parameters.Add(CashierOfficerpara);

                    OracleParameter TransactionAmountPara = new OracleParameter();
                    TransactionAmountPara.ParameterName = "AKS_TRAN_AMOUNT";
                    TransactionAmountPara.OracleDbType = OracleDbType.Varchar2;
                    TransactionAmountPara.Direction = System.Data.ParameterDirection.Input;
                    TransactionAmountPara.Value = TYTDetailarray[1].ToString();
                    cmd.Parameters.Add(TransactionAmountPara);


                    OracleParameter outputPara = new OracleParameter();
                    outputPara.ParameterName = "Id";
                    outputPara.OracleDbType = OracleDbType.Int32;
                    outputPara.Direction = System.Data.ParameterDirection.Output;
                    cmd.Parameters.Add(outputPara);
                    cmd.ExecuteNonQuery();
                    // result is overwritten on each pass, so it ends as the Id of the last row;
                    // earlier rows' Ids are not kept.
                    result = int.Parse(cmd.Parameters["Id"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                // Zero is the failure value SaveOnlinetransactionWebnewERP checks for.
                result = 0;
                qry = qry + "_" + Voucherid;
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, qry);

                // While RECURInstalTypeInERP is 2 or less, the whole item list is sent again. This
                // call still returns 0 whatever the retry returns.
                if (RECURInstalTypeInERP <= 2)
                {
                    RECURInstalTypeInERP++;
                    InsertInstallmentTypeInERP(con, id, Voucherid, CashierOfficer, Installmentdetails, Itemtypes);
                }

            }
            return result;

        }

        /// <summary>
        /// This writes one LMS installment row per item for the LMS transaction id. It returns 1
        /// when every row reports "1" and 0 on failure or exception, with no retry.
        /// </summary>
        public int InsertInstallmentTypeInLMS(int id, string Voucherid, string CashierOfficer, string Installmentdetails, string Itemtypes)
        {
            string Itemtype = Itemtypes;
            // As in the ERP version, the split runs before the try. A null list therefore throws
            // to SaveTransactionNewonlineOld, whose catch rolls back and logs Pending3.
            string[] Itemarray = Itemtype.Split(',');
            int result = 0;
            string qry = "LMS.Sp_OnlineTransaction_Inst";
            try
            {
                // One connection is opened on the first item and reused for the rest; the using
                // block closes it when the loop ends or throws.
                using (SqlConnection conUcd = new SqlConnection(WebConfigurationManager.ConnectionStrings["AESLFMSDB"].ToString()))
                {

                    // The first item whose @Result is not "1" stops the loop and makes the return
                    // value 0.
                    for (int j = 0; j < Itemarray.Length; j++)
                    {

                        SqlCommand cmd = new SqlCommand();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = qry;

                        cmd.Connection = conUcd;
                        if (cmd.Connection.State == ConnectionState.Closed)
                        {
                            cmd.Connection.Open();
                        }

                        cmd.Parameters.Clear();

                        SqlParameter IDCodepara = new SqlParameter();
                        IDCodepara.ParameterName = "@ID";
                        IDCodepara.SqlDbType = SqlDbType.Int;
                        IDCodepara.Direction = ParameterDirection.Input;
                        IDCodepara.Value = id;
                        cmd.Parameters.Add(IDCodepara);

                        SqlParameter VoucheridPara = new SqlParameter();
                        VoucheridPara.ParameterName = "@Voucherid";
                        VoucheridPara.SqlDbType = SqlDbType.VarChar;
                        VoucheridPara.Direction = System.Data.ParameterDirection.Input;
                        VoucheridPara.Value = Voucherid;
                        cmd.Parameters.Add(VoucheridPara);

                        SqlParameter InstallmentDetailPara = new SqlParameter();
                        InstallmentDetailPara.ParameterName = "@Installment";
                        InstallmentDetailPara.SqlDbType = SqlDbType.VarChar;
                        InstallmentDetailPara.Direction = System.Data.ParameterDirection.Input;
                        InstallmentDetailPara.Value = Installmentdetails;
                        cmd.Parameters.Add(InstallmentDetailPara);




                        // This uses the same item format as the ERP path: "Library-200" gives
                        // @ItemType "Library" and @TransactionAmount "200". A missing '-' throws,
                        // and the catch returns 0.
                        string[] TYTDetailarray = Itemarray[j].ToString().Split('-');







                        SqlParameter ItemTypepara = new SqlParameter();
                        ItemTypepara.ParameterName = "@ItemType";
                        ItemTypepara.SqlDbType = SqlDbType.VarChar;
                        ItemTypepara.Direction = System.Data.ParameterDirection.Input;
                        ItemTypepara.Value = TYTDetailarray[0].ToString();
                        cmd.Parameters.Add(ItemTypepara);

                        SqlParameter CashierOfficerpara = new SqlParameter();
                        CashierOfficerpara.ParameterName = "@CashierOfficer";
                        CashierOfficerpara.SqlDbType = SqlDbType.VarChar;
                        CashierOfficerpara.Direction = System.Data.ParameterDirection.Input;
                        CashierOfficerpara.Value = CashierOfficer;
                        cmd.Parameters.Add(CashierOfficerpara);

                        SqlParameter TransactionAmountPara = new SqlParameter();
                        TransactionAmountPara.ParameterName = "@TransactionAmount";
                        TransactionAmountPara.SqlDbType = SqlDbType.VarChar;
                        TransactionAmountPara.Direction = System.Data.ParameterDirection.Input;
                        TransactionAmountPara.Value = TYTDetailarray[1].ToString();
                        cmd.Parameters.Add(TransactionAmountPara);




                        // @Result is a fixed-length Char of 500, so the returned text is padded
                        // with spaces; the Trim below is what lets "1" compare equal.
                        cmd.Parameters.Add("@Result", SqlDbType.Char, 500);
                        cmd.Parameters["@Result"].Direction = ParameterDirection.Output;
                        cmd.ExecuteNonQuery();

                        string output = cmd.Parameters["@Result"].Value.ToString().Trim();
                        if (output == "1")
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 0;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // No retry is made here. The exception is logged under the procedure name, and the
                // caller treats 0 as failure.
                result = 0;

                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, qry);

            }
            return result;

        }


        /// <summary>
        /// Returns the first result set of the ERP procedure for one PSID, or an empty DataTable if
        /// anything fails.
        /// </summary>
        public DataTable OrderHistory(string PSID)
        {

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {
                OracleDataAdapter ad = new OracleDataAdapter();
                using (OracleConnection conn = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conn.Open();
                    OracleCommand cmd = conn.CreateCommand();
                    // sqlQryText is held outside this method, and the catch logs it as the query
                    // text.
                    sqlQryText = "PS_AES_WEBORDER_KEL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // PSID is bound as Varchar2 with a size of 20.
                    OracleParameter prPSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, System.Data.ParameterDirection.Input);
                    // The ref cursor output is what the adapter reads rows from; Fill places them
                    // in ds.Tables[0].
                    OracleParameter result = new OracleParameter("P_RESULT", OracleDbType.RefCursor, System.Data.ParameterDirection.Output);
                    cmd.Parameters.Add(prPSID);
                    cmd.Parameters.Add(result);
                    ad = new OracleDataAdapter(cmd);
                    ad.Fill(ds);
                    dt = ds.Tables[0];
                    Result = "Success";
                }
            }
            catch (Exception ex)
            {
                // The caught message goes into the API log entry below; the caller only sees the
                // empty table.
                Result = "Failed: " + ex.Message.ToString();
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            // Logging happens after the try, so both success and failure are recorded with the
            // PSID.
            ExLog.InsertAPILog("WebSiteOrderHistory", "Mitevik", "PSID: '" + PSID + "'", Result, "");
            return dt;
        }


        /// <summary>
        /// Follows the same pattern as OrderHistory with a different procedure. Parameters are
        /// bound by position in the order PSID, CRSEID, STRM, APPLNO, each Varchar2 of size 20,
        /// then the ref cursor output.
        /// </summary>
        public DataTable WebsiteReceipt(string PSID, string Courseid, string Term, string ApplicationNumber)
        {

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            string Result = "Failed";
            try
            {
                OracleDataAdapter ad = new OracleDataAdapter();
                using (OracleConnection conn = new OracleConnection(System.Configuration.ConfigurationManager.AppSettings["ErpConnetion"].ToString()))
                {
                    conn.Open();
                    OracleCommand cmd = conn.CreateCommand();
                    sqlQryText = "PS_AES_WEBRECPT_KEL";
                    cmd.CommandText = sqlQryText;
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    OracleParameter prPSID = new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, System.Data.ParameterDirection.Input);
                    OracleParameter prCourseid = new OracleParameter("CRSEID", OracleDbType.Varchar2, 20, Courseid, System.Data.ParameterDirection.Input);
                    OracleParameter prTerm = new OracleParameter("STRM", OracleDbType.Varchar2, 20, Term, System.Data.ParameterDirection.Input);
                    OracleParameter prApplicationNumber = new OracleParameter("APPLNO", OracleDbType.Varchar2, 20, ApplicationNumber, System.Data.ParameterDirection.Input);
                    OracleParameter result = new OracleParameter("P_RESULT", OracleDbType.RefCursor, System.Data.ParameterDirection.Output);
                    cmd.Parameters.Add(prPSID);
                    cmd.Parameters.Add(prCourseid);
                    cmd.Parameters.Add(prTerm);
                    cmd.Parameters.Add(prApplicationNumber);
                    cmd.Parameters.Add(result);
                    ad = new OracleDataAdapter(cmd);
                    ad.Fill(ds);
                    // dt stays the empty table created above unless Fill and this indexing
                    // succeed.
                    dt = ds.Tables[0];
                    Result = "Success";
                }
            }
            catch (Exception ex)
            {
                Result = "Failed: " + ex.Message.ToString();
                IxriDor.Util.ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
            }
            // The log text quotes all four inputs so a failed receipt lookup can be traced.
            ExLog.InsertAPILog("WebsiteReceipt", "Mitevik", "PSID = '" + PSID + "',CourseId = '" + Courseid + "' ,Term='" + Term + "' , ApplicationNumber= '" + ApplicationNumber + "' ", Result, "");
            return dt;
        }



    }
}
