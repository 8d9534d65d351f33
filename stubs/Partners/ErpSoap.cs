// Stands in for the ERP's SOAP component interfaces (App.config ERP_CI_*_URL -> /erpci/<interface>), which the generated
// proxies in src/WebReference call (e.g. CI_AES_RT_RECEIPT_CI_C: Create__CompIntfc__AES_RT_RECEIPT_CI, document/literal).
// It answers <RequestElement>Response in the request's namespace with <notification>1</notification> when the request
// carries an EMPLID (0 otherwise) and <detail> holding the request's own values plus the id it issued for the record.
using System.Xml.Linq;

public static class ErpSoap
{
    public class State { public int Seq = 5000; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("erpci");
        XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        app.MapPost("/erpci/{ci}", (string ci, HttpRequest r) =>
        {
            XElement req;
            try { req = XDocument.Parse(Journal.Body(r)).Root.Element(soap + "Body").Elements().First(); }
            catch { return Results.Text("<error>not a SOAP request</error>", "text/xml", null, 400); }
            var ns = req.Name.Namespace;
            bool ok = !string.IsNullOrWhiteSpace(req.Elements().FirstOrDefault(e => e.Name.LocalName == "EMPLID")?.Value);
            int id; lock (s) id = ok ? ++s.Seq : 0;
            var detail = new XElement(ns + "detail", req.Elements().Select(e => new XElement(ns + e.Name.LocalName, e.Value.Trim())), new XElement(ns + "ID", id));
            var answer = new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(ns + (req.Name.LocalName + "Response"), new XElement(ns + "notification", ok ? 1 : 0), detail)));
            return Results.Text(answer.ToString(SaveOptions.DisableFormatting), "text/xml");
        });
    }
}
