namespace IxriDor.BussinessObject.Ace
{
    /// <summary>
    /// ACE transactions go to the ERP the way the Paytm QR and Jodo pushes do (same signature):
    /// JSON turned into CRoot XML with data_for/data_source, logged before and after, POSTed to
    /// the URL in the apiKeyName setting; the ERP reply, or a 501 status, is the answer.
    /// </summary>
    public class AceBL
    {
        public string PushToERPFromACE(string dataStream, string apiKeyName, string data_for, string data_source, string apiMethodName)
        {
            return new PaytmQR.PaytmBL().PushPayTmQR(dataStream, apiKeyName, data_for, data_source, apiMethodName);
        }
    }
}
