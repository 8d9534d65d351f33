/*
 * Declares a public WCF GET route that receives a lead's details as nineteen query-string values
 * and answers with a string serialized as XML.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxriDor
{
    [ServiceContract(Name = "ServiceAContract", Namespace = "http://lead-portal.example:6162/api/JD/")]
    public interface IJustDial
    {
        /// <summary>
        /// Every field, date and time included, arrives as an unparsed string, and any value
        /// missing from the query reaches the method as null.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Xml,
        UriTemplate = "getLeadData?leadid={leadid}&leadtype={leadtype}&prefix={prefix}&name={name}&mobile={mobile}&phone={phone}&email={email}&date={date}&category={category}&city={city}&Area={Area}&brancharea={brancharea}&dncmobile={dncmobile}&dncphone={dncphone}&company={company}&pincode={pincode}&time={time}&branchpin={branchpin}&parentid={parentid}")]
        string getLeadData(string leadid, string leadtype, string prefix, string name, string mobile, string phone, string email, string date, string category, string city, string Area, string brancharea, string dncmobile, string dncphone, string company, string pincode, string time, string branchpin, string parentid);
    }

}
