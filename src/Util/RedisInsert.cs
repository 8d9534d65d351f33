/*
 * Creates a RedisClassService when constructed and exposes it through the public _redis field, so
 * each RedisInsert instance holds its own service object.
 */
using IxriDor.BussinessObject.ExternalResult;
using ServiceStack.Redis;
using System;
using System.Web;

namespace IxriDor.Util
{
    public class RedisInsert
    {
        public RedisClassService _redis;
        public RedisInsert()
        {
            _redis = new RedisClassService();
        }

        public void RedissData(string USID, string Mobile, string Moile, string FirstName, string LastName, string CentreID, string Createdby, string VoucherID, string SDID)
        {
            try
            {
                string txt = "";
            }
            catch (Exception EX)
            {

            }
        }
    }
}
