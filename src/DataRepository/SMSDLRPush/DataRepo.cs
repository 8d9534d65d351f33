/*
 * Records SMS delivery reports and request logs in the AESLFMSDB database with parameterised
 * stored-procedure calls. Each method opens its own connection from a connection string read once
 * from configuration. PushAPITokenintoDB first inserts the delivery report and then updates the
 * message status on the same connection, and it reports the outcome as a bool. InsertDLRRequestLog
 * writes one log row and lets any exception reach the caller.
 */
using System;
using System.Web;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using IxriDor.ViewModel;

namespace IxriDor.DataRepository.SMSDLRPush
{
    public class DataRepo
    {

       
        /// <summary>
        /// Static, so it is read from configuration once, when the type is first used; if the
        /// AESLFMSDB entry is missing, that first use fails with a type-initialisation error.
        /// </summary>
        static string constring = ConfigurationManager.ConnectionStrings["AESLFMSDB"].ConnectionString;
        public bool PushAPITokenintoDB(SMSDLR temp)
        {

            try
            {
                using (SqlConnection connection = new SqlConnection(constring))
                {
                    connection.Open();
                    // The first procedure stores the full delivery report; it runs before the
                    // status update below.
                    using (SqlCommand cmd = new SqlCommand("SP_InsertSMSDLR", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;                     
                        // Every value is sent as a string via ToString, whatever its declared
                        // type; a null property throws here and the method returns false without
                        // running either procedure.
                        cmd.Parameters.AddWithValue("@sMessageId", temp.sMessageId.ToString());
                        cmd.Parameters.AddWithValue("@sMobileNo", temp.sMobileNo.ToString());
                        cmd.Parameters.AddWithValue("@sStatus", temp.sStatus.ToString());
                        cmd.Parameters.AddWithValue("@sDlrErrCode", temp.sDlrErrCode.ToString());
                        cmd.Parameters.AddWithValue("@sSender", temp.sSender.ToString());
                        cmd.Parameters.AddWithValue("@dtSubmit", temp.dtSubmit.ToString());
                        cmd.Parameters.AddWithValue("@dtDone", temp.dtDone.ToString());
                        cmd.Parameters.AddWithValue("@iCostPerSms", temp.iCostPerSms.ToString());
                        cmd.Parameters.AddWithValue("@iCharge", temp.iCharge.ToString());
                        cmd.Parameters.AddWithValue("@sDlrErrExp", temp.sDlrErrExp.ToString());
                        cmd.Parameters.AddWithValue("@iMCCMNC", temp.iMCCMNC.ToString());
                        cmd.Parameters.AddWithValue("@iMessageCount", temp.iMessageCount.ToString());
                        cmd.ExecuteNonQuery();
                    }
                    // The second procedure reuses the same open connection after the insert, and
                    // this code wraps the two calls in no transaction; sDlrErrCode is passed as
                    // @iErrCode.
                    using (SqlCommand cmd = new SqlCommand("SP_SMS_DLR_UpdateStatus", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Message_ID", temp.sMessageId.ToString());
                        cmd.Parameters.AddWithValue("@MobileNumber", temp.sMobileNo.ToString());
                        cmd.Parameters.AddWithValue("@sStatus", temp.sStatus.ToString());
                        cmd.Parameters.AddWithValue("@iErrCode", temp.sDlrErrCode.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception  ex)
            {                
                // Any failure, whether opening the connection, building parameters or running
                // either procedure, is swallowed here and reported only as false, with nothing
                // logged.
                return false;
            }
           
        }

        public string InsertDLRRequestLog(string Request, string Response, string RequestType,string QueryType)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(constring))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand("SP_InsertDLRRequestLog", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Request", Request);
                        cmd.Parameters.AddWithValue("@Response", Response);
                        cmd.Parameters.AddWithValue("@RequestType", RequestType);
                        cmd.Parameters.AddWithValue("@QueryType",QueryType);
                        cmd.ExecuteNonQuery();

                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace, so callers get the database exception
                // itself rather than a status value.
                throw;
            }

            // An empty string is the only value this method returns; failures always reach the
            // caller as exceptions.
            return string.Empty;
        }

    }
}
