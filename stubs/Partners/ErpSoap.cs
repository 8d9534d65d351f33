// Stands in for the ERP's SOAP component interfaces (App.config ERP_CI_*_URL -> http://127.0.0.1:8090/erpci/<CI>), which
// the generated proxies call (SOAP 1.1, document/literal, bare; e.g. CI_AES_RT_RECEIPT_CI_C sends
// Create__CompIntfc__AES_RT_RECEIPT_CI): the body's element <Create|Get|Find|Updatedata>__CompIntfc__<NAME> names the
// method; its leaf elements are the record's fields. Records are kept per component interface.
// Create needs an EMPLID and keeps (or merges) the record, answering <RequestElement>Response in the request's namespace
// with notification 1 and a detail holding the request's own values, the id issued for the record and <NAME>/EMPLID (and ADM_APPL_NBR).
// Get/Find answer the record whose fields equal every field sent; Update/Updatedata merge into a student the ERP knows (an
// EMPLID held by any interface). A miss is a SOAP fault whose detail says "No rows exist for the specified keys."
// (in the 5th child of the Message element with type "Error"). A new record starts from the interface's default row
// where one is listed (refund form: blank text, zero amounts, today's dates), as a component's new row does.
using System.Xml.Linq;

public static class ErpSoap
{
    public class State { public readonly Dictionary<string, List<Dictionary<string, string>>> Records = new(); public int Seq = 5000; }

    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly Dictionary<string, string[]> Defaults = new()
    {
        ["CI_AES_RFND_FORM_CMP_CI_V"] = ("NAME_DISPLAY EMAIL_ADDR PHONE PHONE1 AES_FATHER_NAME AES_REFUND_REASON DESCR1 DESTINATION OPRID OPRDEFNDESC " +
            "#RECEIPT_DT #DATE1 #DATE3 #DATED #START_DATE #END_DATE 0DAYS_BEFORE 0DAYS_AFTER #ADJUST_DATE #ADJUST_DATE1 #ADJUST_DATE2 #ACTION_DATE " +
            "0AMT 0AMT1 0AMT2 0AMT3 0AMT4 0AMT5 0AMT6 0AES_AMT_TOT1 0AES_AMT_TOT2 0REFUND_AMT").Split(' '),
    };

    static IResult Xml(XElement body, int status = 200) =>
        Results.Text(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting),
            "text/xml; charset=utf-8", statusCode: status);

    static IResult Fault(string ci, string text) => Xml(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", text),
        new XElement("detail", new XElement("IBResponse", new XAttribute("ci", ci), new XElement("Message", new XAttribute("type", "Error"),
            new XElement("MessageSetNumber", 91), new XElement("MessageNumber", 50), new XElement("Severity", "E"), new XElement("Source", ci), new XElement("Text", text))))), 500);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("erpci");
        app.MapPost("/erpci/{ci}", (string ci, HttpRequest r) =>
        {
            XElement op;
            try { op = XDocument.Parse(Journal.Body(r)).Root.Element(Soap + "Body").Elements().First(); }
            catch { return Fault(ci, "Malformed SOAP request"); }
            var parts = op.Name.LocalName.Split("__CompIntfc__");
            var fields = op.Descendants().Where(e => !e.HasElements).GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => g.Last().Value);
            XNamespace ns = op.Name.Namespace;
            XElement Answer(params object[] content) => new XElement(ns + (op.Name.LocalName + "Response"), content);
            lock (s)
            {
                var list = s.Records.TryGetValue(ci, out var l) ? l : s.Records[ci] = new();
                string emplid = fields.GetValueOrDefault("EMPLID", "");
                // A Create for EMPLID NEW (application 00000000) asks the ERP to issue the student id (11 digits, never reissued) and application number.
                if (parts[0] == "Create" && emplid == "NEW") fields["EMPLID"] = emplid = (20000000000L + DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 100000000 * 100 + ++s.Seq % 100).ToString();
                if (parts[0] == "Create" && fields.GetValueOrDefault("ADM_APPL_NBR") == "00000000") fields["ADM_APPL_NBR"] = (10000000 + ++s.Seq).ToString();
                switch (parts[0])
                {
                    case "Create":
                        if (emplid.Trim() == "") return Fault(ci, "Field EMPLID is required.");
                        var rec = list.FirstOrDefault(x => fields.Where(f => Defaults.ContainsKey(ci) || f.Key == "EMPLID").All(f => x.GetValueOrDefault(f.Key) == f.Value));
                        if (rec == null)
                        {
                            list.Add(rec = new());
                            foreach (var d in Defaults.GetValueOrDefault(ci, Array.Empty<string>()))
                                rec[d.TrimStart('#', '0')] = d[0] == '#' ? DateTime.Today.ToString("yyyy-MM-dd") : d[0] == '0' ? "0" : "";
                        }
                        foreach (var f in fields) rec[f.Key] = f.Value;
                        return Xml(Answer(new XElement(ns + "notification", 1), new XElement(ns + "detail", op.Elements().Select(e => new XElement(ns + e.Name.LocalName, e.Value.Trim())),
                            new XElement(ns + "ID", ++s.Seq), new XElement(ns + parts[1], new XElement(ns + "EMPLID", emplid),
                            fields.ContainsKey("ADM_APPL_NBR") ? new XElement(ns + "ADM_APPL_NBR", fields["ADM_APPL_NBR"]) : null))));
                    case "Get":
                    case "Find":
                        var hit = list.FirstOrDefault(x => fields.All(f => x.GetValueOrDefault(f.Key) == f.Value));
                        if (hit == null) return Fault(ci, "No rows exist for the specified keys.");
                        return Xml(Answer(hit.Select(f => new XElement(ns + f.Key, f.Value))));
                    case "Update":
                    case "Updatedata":
                        if (!s.Records.Values.Any(v => v.Any(x => x.GetValueOrDefault("EMPLID") == emplid && emplid != ""))) return Fault(ci, "No rows exist for the specified keys.");
                        var row = list.FirstOrDefault(x => x.GetValueOrDefault("EMPLID") == emplid);
                        if (row == null) list.Add(row = new());
                        foreach (var f in fields) row[f.Key] = f.Value;
                        return Xml(Answer(new XElement(ns + "notification", 1)));
                    default:
                        return Fault(ci, "Unknown method " + op.Name.LocalName);
                }
            }
        });
        // What the ERP holds for a component interface (tests read it back).
        app.MapGet("/erpci/{ci}/records", (string ci) => { lock (s) return Results.Json(s.Records.GetValueOrDefault(ci) ?? new()); });
    }
}
