// Stands in for the LMS WCF service (App.config client endpoint LMSServices, basicHttpBinding, SOAP 1.1 at
// /lms/LMSServices.svc, contract LMS_Service.ILMSServices, namespace http://tempuri.org/): the operations the
// code calls, SaveStudent (registers a student: USID n and SDID "SD"+n issued, a mobile is one student) and
// UpdateTransStatus (a voucher's payment status for a student's USID/SDID). Students are kept in memory.
using System.Xml.Linq;

public static class Lms
{
    public class Student { public string Usid, Sdid, FirstName, LastName, Mobile, Email, CourseId, CentreId; public Dictionary<string, string> Vouchers = new(); }

    public class State { public readonly Dictionary<string, Student> ByMobile = new(); public long Seq = 2026000000; }

    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Tempuri = "http://tempuri.org/";

    static IResult Reply(string op, string result) => Results.Text(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
        new XElement(Soap + "Body", new XElement(Tempuri + (op + "Response"), new XAttribute("xmlns", Tempuri.NamespaceName), new XElement(Tempuri + (op + "Result"), result))))).ToString(),
        "text/xml; charset=utf-8");

    static IResult Fault(string message) => Results.Text(new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
        new XElement(Soap + "Body", new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", message))))).ToString(),
        "text/xml; charset=utf-8", statusCode: 500);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("lms");
        app.MapPost("/lms/LMSServices.svc", (HttpRequest r) =>
        {
            XElement op;
            try { op = XDocument.Parse(Journal.Body(r)).Root.Element(Soap + "Body").Elements().First(); } catch { return Fault("not a SOAP 1.1 envelope"); }
            string V(string name) => op.Element(Tempuri + name)?.Value?.Trim() ?? "";
            if (r.Headers["SOAPAction"].ToString().Trim('"') != "http://tempuri.org/ILMSServices/" + op.Name.LocalName) return Fault("SOAPAction does not match the body");
            lock (s) switch (op.Name.LocalName)
            {
                case "SaveStudent":
                {
                    string mobile = V("Mobile"), first = V("FirstName");
                    if (first == "" || mobile.Length != 10 || !mobile.All(char.IsDigit)) return Reply("SaveStudent", "Invalid data: FirstName and a 10 digit Mobile are required.");
                    if (s.ByMobile.TryGetValue(mobile, out var old))
                        return Reply("SaveStudent", string.Equals(old.FirstName, first, StringComparison.OrdinalIgnoreCase)
                            ? $"Student already registered. USID is {old.Usid}.. SDID is {old.Sdid}"
                            : $"Mobile {mobile} is registered to a different student ({old.FirstName}).");
                    var st = new Student { Usid = (++s.Seq).ToString(), Sdid = "SD" + s.Seq, FirstName = first, LastName = V("LastName"), Mobile = mobile,
                        Email = V("Email"), CourseId = V("CourseID"), CentreId = V("CentreID") };
                    s.ByMobile[mobile] = st;
                    return Reply("SaveStudent", $"Student saved successfully. USID is {st.Usid}.. SDID is {st.Sdid}");
                }
                case "UpdateTransStatus":
                {
                    var st = s.ByMobile.Values.FirstOrDefault(x => x.Usid == V("USID") && x.Sdid == V("SDID"));
                    if (st == null) return Reply("UpdateTransStatus", $"No student with USID {V("USID")} and SDID {V("SDID")}.");
                    if (V("VoucherID") == "" || V("PaymentStatus") == "") return Reply("UpdateTransStatus", "VoucherID and PaymentStatus are required.");
                    st.Vouchers[V("VoucherID")] = V("PaymentStatus");
                    return Reply("UpdateTransStatus", $"Voucher {V("VoucherID")} of USID {st.Usid} set to {V("PaymentStatus")} (payment {V("PaymentID")} via {V("PaymentSource")}).");
                }
                default: return Fault("operation " + op.Name.LocalName + " is not served");
            }
        });
    }
}
