/*
 * Reads payment-gateway access data from AESLFMSDB by calling stored procedures as text commands
 * built from quote-escaped arguments. One method checks whether a token/IP pair is allowed and
 * turns the scalar result into a bool. The other maps each row of a gateway-details procedure into
 * a GetGatewayAccess object. Failures are logged and then turned into false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using IxriDor.App_Code;
using IxriDor.Util;
using IxriDor.ViewModel.PaymentGateway;

namespace IxriDor.DataRepository.PaymentGateway
{
    public class PaymentGatewayDr
    {
        #region Property Initialization    
        private string sqlUSPName = string.Empty;
        private string sqlQryText = string.Empty;
        private readonly SqlConnection sqlCon = new ApiConnections(ApiConnectionName.Get.AESLFMSDB).getSqlConnection();
        private readonly ApiSqlFactory sqlFact = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB);
        private SqlCommand sqlCommand;
        #endregion

        #region Methods

        public bool getStatusOfAccessTokenOrAccessIp(string accessToken,string accessIp)
        {
            try
            {
                // Runs the procedure as a text command with two positional, quoted arguments:
                // token first, then IP.
                sqlQryText = "IxriDor.GetStatusOfAccessTokenOrAccessIp '" + EscapeSql(accessToken) + "','" + EscapeSql(accessIp) + "'";

                var ds = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.Scalar);
                // Unboxes the scalar result; a null or non-bool result throws here and the catch
                // turns it into false.
                return (bool)ds;
            }

            catch (Exception ex)
            {
                // Logs the call with the token shown as *** while keeping the IP, so the access
                // token is not written to the log.
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, "IxriDor.GetStatusOfAccessTokenOrAccessIp '***','" + EscapeSql(accessIp) + "'");
                return false;
            }

        }
        public List<GetGatewayAccess> Getdetails(string Centerid, string PaymentGateway)
        {
            try
            {

                // Positional arguments go gateway first, then center, which is the reverse of this
                // method's parameter order; keep that order if either side changes.
                sqlQryText = "dbo.Sp_getpaymentgatewaydetails'" + EscapeSql(PaymentGateway) + "','" + EscapeSql(Centerid) + "'"  ;
                var ds = new ApiSqlFactory(ApiConnectionName.Get.AESLFMSDB).executeSql(sqlQryText, CommandType.Text, ConnectionCommandExecutionType.Get.DataTable);
                var Resultset = (DataTable)ds;
                var temps = (from row in Resultset.Rows.Cast<DataRow>()
                             select new GetGatewayAccess()
                             {              
                                 // DBNull.ToString() gives an empty string, so NULL columns become
                                 // "" rather than null; a missing column name throws and the
                                 // method returns null.
                                 Token = row["Token"].ToString(),
                                 PaymentGateWay = row["PaymentGateWay"].ToString(),
                                 GateWayKey = row["GateWayKey"].ToString(),
                                 GateWayUrl = row["GateWayUrl"].ToString(),
                                 MerchantId = row["MerchantId"].ToString(),
                                 GatewayOrder = row["Gatewayorder"].ToString()
                             }).ToList();
                return temps;
            }

            catch (Exception ex)
            {
                ExLog.SaveExLog(GetType().Name + "_" + System.Reflection.MethodBase.GetCurrentMethod().Name, ex, sqlQryText);
                // null means failure, while a query that finds no rows gives an empty list.
                return null;
            }

        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
       
        #endregion
    }
}
