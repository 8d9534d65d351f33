/*
 * Turns a key=value&key=value string into JSON, deserializes it into an SMSDLR and passes it to
 * the repository for storage. PushDLRStatus logs the raw request before this work and again
 * afterwards with the resulting code and message.
 */
using IxriDor.DataRepository.SMSDLRPush;
using IxriDor.ViewModel;
using Newtonsoft.Json;
using System;

namespace IxriDor.BussinessObject.SMSDeliveryPushAPI
{
    public class SMSStatusBL
    {
        public string FormatData(string data)
        {
            // Each '&' segment is split on '=': the first piece becomes a JSON key and the second
            // its value, both quoted and escaped by JsonConvert.ToString, so "a=1&b=2" builds
            // {"a":"1","b":"2", and the trailing comma is then swapped for the closing brace.
            var dADD = data.Split('&');
            var vJSON = "{";
            foreach (var dATM in dADD)
            {
                var vVarialbes = dATM.Split('=');
                var vCount = 0;
                foreach (var vData in vVarialbes)
                {
                    vCount++;
                    vJSON += JsonConvert.ToString(vData);
                    if (vCount == 1)
                    {
                        vJSON += ":";
                    }
                    if (vCount == 2)
                    {
                        vJSON += ",";
                    }

                }
            }
            vJSON = vJSON.Substring(0, vJSON.Length - 1) + "}";
            return vJSON;
        }



        public int PushDLRStatus(string data)
        {
            string vResponseMessage = "";
            // Holds the raw request for both log entries, because data is reassigned to its JSON
            // form below.
            var ovReq = data;
            int vResponseCode = 0;
            string vTransactionStatusCode = "";

            // Inserting Request into LogTable
            DataRepo doLogTable = new DataRepo();
            doLogTable.InsertDLRRequestLog(ovReq, vResponseCode.ToString(), vResponseMessage, "Insert");
            data = FormatData(data);
            try
            {

                SMSDLR deData = Newtonsoft.Json.JsonConvert.DeserializeObject<SMSDLR>(data);
                // A null result skips storage and leaves the returned code at 0.
                if (deData != null)
                {
                    DataRepository.SMSDLRPush.DataRepo doSMSDLR = new DataRepository.SMSDLRPush.DataRepo();
                    var bResult = doSMSDLR.PushAPITokenintoDB(deData);
                    vResponseCode = 200;
                    vResponseMessage = "200";
                }

            }
            catch (Exception ex)
            {
                // Any exception from parsing or storing returns 202 and puts the full exception
                // text into the update log entry.
                vResponseCode = 202;
                vResponseMessage = ex.ToString();
            }
            doLogTable.InsertDLRRequestLog(ovReq, vResponseCode.ToString(), vResponseMessage, "Update");

            return vResponseCode;
        }
    }
}
