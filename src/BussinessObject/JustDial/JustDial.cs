/*
 * Sends a JustDial lead to the CRM set under ZohoCrmHost and checks API access tokens.
 * Transferdata builds a GET request whose query string carries the lead as an inline XML row. The
 * row has fixed campaign, medium and status fields. It then reads the XML reply and maps it to
 * "Received" or "Failed". IsAuthenticate looks the token up through Authentication and treats a
 * VendorCode other than "" as valid. The two methods share no state.
 */
using IxriDor.AutehnticationViewModel;
using IxriDor.Util;
using IxriDor.ViewModel1;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace IxriDor.BussinessObject.JustDial
{
    public class JustDial
    {
        public string Transferdata(JustDialViewModel ob)
        {
            // Stays "Failed" when the reply has neither response/result nor response/error nodes.
            string result = "Failed";
            string apiURL = System.Configuration.ConfigurationManager.AppSettings["ZohoCrmHost"] + "crm/private/xml/Leads/insertRecords?newFormat=1&authtoken=YOUR_ZOHO_AUTH_TOKEN&scope=crmapi&xmlData=<Leads><row no=\"1\"><FL val=\"Last Name\">" + ob.name + "</FL><FL val=\"Email\">" + ob.email + "</FL><FL val=\"Phone\">" + ob.mobile + "</FL><FL val=\"Skype ID\">just-dial</FL><FL val=\"Campaign\">just-dial-affiliate</FL><FL val=\"Medium\">affiliate</FL><FL val=\"Lead Status\">Not Contacted</FL></row></Leads>";
            HttpWebRequest request = WebRequest.Create(apiURL) as HttpWebRequest;

            HttpWebResponse response = request.GetResponse() as HttpWebResponse;

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities named in the
            // reply.
            xDoc.XmlResolver = null;
            xDoc.Load(response.GetResponseStream());
            response.Close();
            string path = "response/result";
            XmlNodeList nodes = xDoc.SelectNodes(path);
            int flag = 0;
            // Each node overwrites result, so with several nodes only the last one decides.
            // "Duplicate" and "exists" count as Received, so a lead already in the CRM is not
            // reported as a failure.
            foreach (XmlNode node in nodes)
            {
                flag = 1;
                if (node.InnerText.Contains("successfully") || node.InnerText.Contains("Duplicate") || node.InnerText.Contains("exists"))
                {
                    result = "Received";
                }
                else
                {
                    result = "Failed";
                }
            }
            // Error nodes are read only when no result node was found. The same text test applies,
            // so a duplicate-lead error also maps to Received.
            if (flag == 0)
            {
                path = "response/error";
                nodes = xDoc.SelectNodes(path);
                foreach (XmlNode node in nodes)
                {
                    flag = 1;
                    if (node.InnerText.Contains("successfully") || node.InnerText.Contains("Duplicate") || node.InnerText.Contains("exists"))
                    {
                        result = "Received";
                    }
                    else
                    {
                        result = "Failed";
                    }
                }
            }
            return result;
        }




        public bool IsAuthenticate(string AccessToken)
        {
            bool status = false;
            // Restores '+' characters that URL query decoding turns into spaces, so the lookup
            // sees the token as it was issued.
            AccessToken = AccessToken.Replace(" ", "+");
            Authentication auth = new Authentication();
            AccessTokenViewModel oAccessTokenViewModel = new AccessTokenViewModel();
            oAccessTokenViewModel = auth.GetFromAccessToken(AccessToken);
            if (oAccessTokenViewModel.VendorCode != "")
            {
                status = true;
            }
            else
            {
                status = false;
            }
            return status;
        }

    }
}
