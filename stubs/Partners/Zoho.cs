// Stands in for the lead CRM's XML API that the JustDial job calls (App.config ZohoCrmHost):
// GET /zoho/crm/private/xml/Leads/insertRecords?authtoken=..&scope=crmapi&xmlData=<Leads><row no="1"><FL val="..">..</FL>..</row></Leads>.
// Each row becomes a lead with a new id; a row whose Email or Phone matches a kept lead is a duplicate.
// Answers <response><result>..</result></response>, or <response><error>..</error></response>.
using System.Xml.Linq;

public static class Zoho
{
    public class State { public readonly List<Dictionary<string, string>> Leads = new(); public long Seq = 3000000000000; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("zoho");
        IResult Xml(XElement inner) => Results.Text(new XElement("response", new XAttribute("uri", "/crm/private/xml/Leads/insertRecords"), inner).ToString(), "text/xml");
        XElement Error(string code, string msg) => new XElement("error", new XElement("code", code), new XElement("message", msg));

        app.MapGet("/zoho/crm/private/xml/Leads/insertRecords", (HttpRequest r) =>
        {
            // Any non-empty authtoken is accepted; the real CRM rejects a token it did not issue.
            if (string.IsNullOrEmpty(r.Query["authtoken"])) return Xml(Error("4834", "Invalid Ticket Id"));
            if (r.Query["scope"] != "crmapi") return Xml(Error("4890", "Wrong API scope"));
            XElement doc;
            try { doc = XElement.Parse(r.Query["xmlData"].ToString()); } catch (Exception e) { return Xml(Error("4835", "Unable to parse XML data: " + e.Message)); }
            var added = new List<XElement>(); int dup = 0;
            foreach (var row in doc.Elements("row"))
            {
                var f = row.Elements("FL").ToDictionary(e => (string)e.Attribute("val") ?? "", e => e.Value);
                if (string.IsNullOrWhiteSpace(f.GetValueOrDefault("Last Name"))) return Xml(Error("4832", "Mandatory field Last Name is missing"));
                lock (s)
                {
                    bool Same(string k) => !string.IsNullOrEmpty(f.GetValueOrDefault(k)) && s.Leads.Any(l => l.GetValueOrDefault(k) == f[k]);
                    if (Same("Email") || Same("Phone")) { dup++; continue; }
                    f["Id"] = (++s.Seq).ToString(); f["Created Time"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
                    s.Leads.Add(f);
                }
                added.Add(new XElement("recorddetail", new XElement("FL", new XAttribute("val", "Id"), f["Id"]), new XElement("FL", new XAttribute("val", "Created Time"), f["Created Time"])));
            }
            if (added.Count == 0 && dup > 0) return Xml(new XElement("result", new XElement("message", "Duplicate record(s) exists")));
            if (added.Count == 0) return Xml(Error("4401", "No row in xmlData"));
            return Xml(new XElement("result", new XElement("message", "Record(s) added successfully"), added));
        });
    }
}
