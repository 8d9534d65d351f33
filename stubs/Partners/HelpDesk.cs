// Stands in for the HelpDesk WCF service (App.config client endpoint "AppService" -> /helpdesk/AppService.svc,
// basicHttpBinding SOAP 1.1) that Util/HelpDesk.TicketCreation calls: GetallCatRequiredField(catId) answers the
// fields a ticket of that category must carry; SaveTicket(obj, ...) keeps the ticket and answers "Save_<ticket no>".
using System.Xml.Linq;

public static class HelpDesk
{
    public class State { public readonly List<XElement> Tickets = new(); }

    static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/", T = "http://tempuri.org/",
        M = "http://schemas.datacontract.org/2004/07/WcfAppService.Model";
    static readonly string[] Required = { "PSID", "BusinessUnit", "ApplicationNo", "Term", "Course" };

    static IResult Soap(XElement body, int status = 200) =>
        Results.Text(new XDocument(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", body))).ToString(),
            "text/xml; charset=utf-8", statusCode: status);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("helpdesk");
        app.MapPost("/helpdesk/AppService.svc", (HttpRequest r) =>
        {
            XElement op;
            try { op = XElement.Parse(Journal.Body(r)).Element(S + "Body")?.Elements().FirstOrDefault(); } catch { op = null; }
            var fault = (string msg) => Soap(new XElement(S + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", msg)), 500);
            // Dispatch goes by the body element and never reads SOAPAction. WCF dispatches on the
            // action, so a mismatched action still passes here.
            switch (op?.Name.LocalName)
            {
                case "GetallCatRequiredField":
                    if (!int.TryParse((string)op.Element(T + "catId"), out var cat) || cat <= 0) return fault("catId must be a category id");
                    return Soap(new XElement(T + "GetallCatRequiredFieldResponse", new XElement(T + "GetallCatRequiredFieldResult",
                        new XAttribute(XNamespace.Xmlns + "a", M), Required.Select((n, i) => new XElement(M + "RequiredFieldList",
                            new XElement(M + "ID", cat * 100 + i + 1), new XElement(M + "OrderId", i + 1), new XElement(M + "RequiredName", n))))));
                case "SaveTicket":
                    var ticket = op.Element(T + "obj");
                    if (ticket == null || string.IsNullOrEmpty((string)ticket.Element(M + "Title"))) return fault("a ticket needs a Title");
                    int no;
                    lock (s) { s.Tickets.Add(ticket); no = 3000 + s.Tickets.Count; }
                    return Soap(new XElement(T + "SaveTicketResponse", new XElement(T + "SaveTicketResult", "Save_" + no)));
                default:
                    return fault("unknown operation " + op?.Name.LocalName);
            }
        });
    }
}
