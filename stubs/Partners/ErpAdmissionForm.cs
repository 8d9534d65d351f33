// Stands in for the ERP component interface CI_AES_ONLINE_PG_CI (App.config ERP_CI_AES_ONLINE_PG_CI_URL,
// SOAP 1.1 document/literal) that Util/PeopleSoft/Admission calls for the online admission form: Get (_G) lists
// a student's (EMPLID) forms with their application and CRM opportunity numbers, Create (_C) adds the forms sent,
// Updatedata (_UD) changes forms that exist (a fault "No rows exist" otherwise) and Update (_UP) changes or adds them.
using System.Xml.Linq;

public static class ErpAdmissionForm
{
    public class State { public readonly Dictionary<string, List<Dictionary<string, string>>> Forms = new(); }

    static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";

    static IResult Soap(XElement body, int status = 200) =>
        Results.Text(new XDocument(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", body))).ToString(),
            "text/xml; charset=utf-8", statusCode: status);

    static IResult Fault(string message) => Soap(new XElement(S + "Fault", new XElement("faultcode", "s:Server"), new XElement("faultstring", message),
        new XElement("detail", new XElement("IBResponse", new XElement("DefaultTitle", "Integration Broker Response"), new XElement("DefaultMessage", message)))), 500);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("erp-admission");
        app.MapPost("/erp/CI_AES_ONLINE_PG_CI", (HttpRequest r) =>
        {
            XElement op;
            try { op = XElement.Parse(Journal.Body(r)).Element(S + "Body")?.Elements().FirstOrDefault(); } catch { op = null; }
            if (op == null) return Fault("The request is not a SOAP envelope");
            XNamespace ns = op.Name.Namespace;
            var emplid = (string)op.Element(ns + "EMPLID") ?? "";
            if (emplid == "") return Fault("EMPLID is required");
            var sent = op.Elements(ns + "AES_ADMFORM_TBL").Select(t => t.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value)).ToList();
            var verb = op.Name.LocalName.Split("__")[0];
            XElement Reply(params object[] content) => new(ns + (op.Name.LocalName + "Response"), content);
            lock (s)
            {
                if (!s.Forms.TryGetValue(emplid, out var forms)) s.Forms[emplid] = forms = new();
                Dictionary<string, string> Find(Dictionary<string, string> f) => forms.FirstOrDefault(x =>
                    x.GetValueOrDefault("AES_SFDC_OPPR_ID") == f.GetValueOrDefault("AES_SFDC_OPPR_ID") || (f.GetValueOrDefault("ADM_APPL_NBR") ?? "") != "" && x.GetValueOrDefault("ADM_APPL_NBR") == f.GetValueOrDefault("ADM_APPL_NBR"));
                switch (verb)
                {
                    case "Get":
                        return Soap(Reply(forms.Select(f => new XElement(ns + "AES_ADMFORM_TBL",
                            new XElement(ns + "ADM_APPL_NBR", f.GetValueOrDefault("ADM_APPL_NBR")), new XElement(ns + "AES_SFDC_OPPR_ID", f.GetValueOrDefault("AES_SFDC_OPPR_ID"))))));
                    case "Create":
                        if (sent.Count == 0) return Fault("AES_ADMFORM_TBL is required");
                        forms.AddRange(sent);
                        break;
                    case "Updatedata":
                    case "Update":
                        foreach (var f in sent)
                        {
                            var old = Find(f);
                            if (old == null && verb == "Updatedata") return Fault("No rows exist for the specified keys. EMPLID " + emplid);
                            if (old == null) forms.Add(f); else foreach (var kv in f) old[kv.Key] = kv.Value;
                        }
                        break;
                    default:
                        return Fault("Unknown method " + op.Name.LocalName);
                }
            }
            return Soap(Reply(new XElement(ns + "notification", 1)));
        });
    }
}
