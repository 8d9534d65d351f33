// Stands in for the face-recognition attendance system's student API (App.config FaceRecoStdDataURL):
// POST /facereco/students/ enrols a student {employee_id, name, image_url, status, facility, last_update_time}
// and gives it an id; PUT /facereco/students/{id}/ updates it. Answers the student as kept, or 400 with the
// field errors ({"images":{"0":[..]}} for a bad image_url), or 404 for an unknown id.
using System.Text.Json.Nodes;

public static class FaceReco
{
    public class State { public readonly Dictionary<string, JsonObject> Students = new(); public long Seq = 1000; }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("facereco");

        IResult Save(HttpRequest r, string id)
        {
            JsonObject o;
            try { o = JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { o = null; }
            if (o == null) return Results.Json(new { detail = "JSON parse error" }, statusCode: 400);
            if (string.IsNullOrWhiteSpace((string)o["employee_id"]) || string.IsNullOrWhiteSpace((string)o["name"]))
                return Results.Json(new { employee_id = new[] { "This field is required." }, name = new[] { "This field is required." } }, statusCode: 400);
            if (!Uri.TryCreate((string)o["image_url"], UriKind.Absolute, out var u) || !u.Scheme.StartsWith("http"))
                return Results.Json(new JsonObject { ["images"] = new JsonObject { ["0"] = new JsonArray("Enter a valid image URL.") } }, statusCode: 400);
            lock (s)
            {
                if (id != null && !s.Students.ContainsKey(id)) return Results.Json(new { detail = "Not found." }, statusCode: 404);
                id ??= (++s.Seq).ToString();
                var st = new JsonObject();
                foreach (var k in new[] { "company", "name", "status", "employee_id", "image_url", "facility" }) st[k] = o[k]?.DeepClone();
                st["id"] = id; st["status_detail"] = s.Students.ContainsKey(id) ? "updated" : "enrolled";
                st["last_update_time"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                s.Students[id] = st;
                return Results.Json(st.DeepClone(), statusCode: st["status_detail"].ToString() == "enrolled" ? 201 : 200);
            }
        }

        app.MapPost("/facereco/students/", (HttpRequest r) => Save(r, null));
        app.MapPut("/facereco/students/{id}/", (HttpRequest r, string id) => Save(r, id));
    }
}
