/*
 * Checks Service1 over both bindings by sending HTTP requests through Hosts and comparing status
 * and body.
 */
using Xunit;

namespace IxriDor.Tests
{
    /// <summary>Service1 as the start serves it: REST contracts at their addresses, the SOAP contract at /soap.</summary>
    public class Service1Tests
    {
        [Fact]
        public void HelloWorldAnswersOverRest()
        {
            // The expected body is a JSON string, so it keeps its quotes; neither the x segment
            // nor voucherId appears in it.
            Assert.Equal((200, "\"Hello world>>>>>>\""), Hosts.Get("Service1.svc/api/SetRest/HelloWorld/x?voucherId=1"));
        }

        [Fact]
        public void GetDataEchoesOverSoap()
        {
            // GetData sits in the tempuri.org namespace, matching the SOAPAction header sent
            // below.
            var envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<GetData xmlns=\"http://tempuri.org/\"><data>ping 42</data></GetData></s:Body></s:Envelope>";
            var (status, body) = Hosts.Post("Service1.svc/soap", envelope, "text/xml",
                new System.Collections.Generic.Dictionary<string, string> { ["SOAPAction"] = "\"http://tempuri.org/ILorrinexInteraUtilSoap/GetData\"" });
            Assert.Equal(200, status);
            // Contains, because the echoed value arrives wrapped in a response envelope.
            Assert.Contains("<GetDataResult>ping 42</GetDataResult>", body);
        }
    }
}
