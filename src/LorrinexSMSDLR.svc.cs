/*
 * Reads the whole pushed request body as text, passes it to SMSStatusBL.PushDLRStatus, and returns
 * that integer result to the service caller.
 */
using IxriDor.BussinessObject.SMSDeliveryPushAPI;
using System.ServiceModel;
using System.IO;

namespace IxriDor
{
    public class LorrinexSmsDLR : ILorrinexSmsDLR
    {
        public int PushROneSMSDLRStatus(Stream file)
        {
            StreamReader reader = new StreamReader(file);
            string text = reader.ReadToEnd();
            SMSStatusBL obj_SMSStatusBL = new SMSStatusBL();
            return obj_SMSStatusBL.PushDLRStatus(text);
        }
    }
}
