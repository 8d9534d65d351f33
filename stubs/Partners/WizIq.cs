// Stands in for the WizIQ class API (App.config WizIqApiUrl): signed form POSTs (access_key, timestamp, method,
// signature); enroll_course_learner enrolls the email in the course (course_id) and answers the XML <rsp> with the
// learner id and the course's base URL, or <rsp status="fail"><error .../></rsp>.
public static class WizIq
{
    public class State { public readonly Dictionary<string, int> Learners = new(); public int Seq = 1000; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("wiziq");
        static IResult Xml(string body) => Results.Text("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + body, "text/xml");
        app.MapPost("/wiziq/apimanager.ashx", async (HttpRequest r) =>
        {
            var f = r.HasFormContentType ? await r.ReadFormAsync() : null;
            string V(string k) => f?[k].ToString() ?? "";
            string Fail(int code, string msg) => $"<rsp status=\"fail\"><error code=\"{code}\" msg=\"{msg}\" /></rsp>";
            if (V("access_key") == "" || V("timestamp") == "" || V("signature") == "") return Xml(Fail(1002, "signature missing"));
            if (r.Query["method"] != "enroll_course_learner" || V("method") != "enroll_course_learner") return Xml(Fail(1003, "unknown method"));
            if (V("course_id") == "" || !V("email").Contains('@')) return Xml(Fail(1004, "course_id and email are required"));
            int id;
            lock (s) if (!s.Learners.TryGetValue(V("course_id") + "/" + V("email"), out id)) s.Learners[V("course_id") + "/" + V("email")] = id = ++s.Seq;
            return Xml($"<rsp status=\"ok\" call_id=\"{Guid.NewGuid():N}\"><method>enroll_course_learner</method><enrollcourselearner status=\"true\"><enrollment_info>" +
                $"<learner_id>{id}</learner_id><baseurl><![CDATA[{r.Scheme}://{r.Host}/wiziq/course/{Uri.EscapeDataString(V("course_id"))}]]></baseurl></enrollment_info></enrollcourselearner></rsp>");
        });
    }
}
