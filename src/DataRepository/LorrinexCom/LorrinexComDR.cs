using IxriDor.App_Code;
using IxriDor.Util;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;

namespace IxriDor.DataRepository.LorrinexCom
{
    /// <summary>
    /// Data access for the common jobs: the token check, the student summary from the ERP,
    /// LMS user status, ticket resolution and the photo-sync failure log.
    /// </summary>
    public class LorrinexComDR
    {
        // Runs a stored procedure on AESLFMSDB; null on any error (ApiSqlFactory swallows it).
        private static object Proc(string name, ConnectionCommandExecutionType.Get type, params SqlParameter[] parameters)
        {
            return new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(name, CommandType.StoredProcedure, type, parameters);
        }

        private static SqlParameter P(string name, object value)
        {
            return new SqlParameter(name, value ?? (object)DBNull.Value);
        }

        public bool getStatusOfAccessTokenOrAccessIp(string accessToken, string accessIp)
        {
            object result = Proc("IxriDor.GetStatusOfAccessTokenOrAccessIp", ConnectionCommandExecutionType.Get.Scalar,
                P("@accessToken", accessToken ?? ""), P("@accessIp", accessIp ?? ""));
            return result is bool && (bool)result;
        }

        /// <summary>
        /// Student summary from the ERP (columns Name, USID, City, Address, Mobile, EmailId, Class,
        /// DOB, Sream, AES_FATHER_NAME, PROG_ACTION); an empty table on error.
        /// </summary>
        public DataTable GetActiveDataByPSID(string PSID)
        {
            DataTable dt = new DataTable();
            try
            {
                using (OracleConnection con = new OracleConnection(WebConfigurationManager.ConnectionStrings["OrcaleDB"].ToString()))
                {
                    con.Open();
                    OracleCommand cmd = con.CreateCommand();
                    cmd.CommandText = "PS_AKS_GetActiveDataByPSID";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new OracleParameter("PSID", OracleDbType.Varchar2, 20, PSID, ParameterDirection.Input));
                    cmd.Parameters.Add(new OracleParameter("P_RESULT", OracleDbType.RefCursor, ParameterDirection.Output));
                    new OracleDataAdapter(cmd).Fill(dt);
                }
            }
            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_GetActiveDataByPSID", ex, PSID);
            }
            return dt;
        }

        /// <summary>
        /// Marks the tickets with this title resolved; the text holds "successfully" when one was.
        /// </summary>
        public string ResolveTicket(string Data, string TicketTitle)
        {
            object count = Proc("[IxriDor].[USP_ResolveTicket]", ConnectionCommandExecutionType.Get.Scalar, P("@TicketTitle", TicketTitle), P("@Data", Data));
            if (count == null)
                return "Failed to resolve the ticket";
            return Convert.ToInt32(count) > 0 ? "Ticket resolved successfully" : "No open ticket found for " + TicketTitle;
        }

        public string LMSUserDisable(string UserId, string Status)
        {
            object count = Proc("[LMS].[Sp_LMSUserDisable]", ConnectionCommandExecutionType.Get.Scalar, P("@UserId", UserId), P("@Status", Status));
            return count != null && Convert.ToInt32(count) > 0 ? "Success" : "Failed";
        }

        public void Synch_Photo_Log(string PSID, string Photo, string Status, string Response)
        {
            Proc("[IxriDor].[USP_Synch_Photo_Log]", ConnectionCommandExecutionType.Get.NonQuery,
                P("@PSID", PSID), P("@Photo", Photo), P("@Status", Status), P("@Response", Response));
        }
    }
}
