// Stands in for the score tool's API (App.config ScoretoolAPI = /ScoretoolAPI/) that EducatorcomBl calls:
// GET getStudentExam2?PSID=&ExamType= (a student's exams of a type) and GET GetResultByFrmRoll?id=&rollno=
// (one roll number's result in a test, with percentage and rank). The tool learns exams and marks through
// POST /ScoretoolAPI/exam {PSID, ExamType, ExamName, TestRecid, Rollno, Marks, MaxMarks} (its own upload).
using System.Text.Json.Nodes;

public static class Educatorcom
{
    public record Exam(string PSID, string ExamType, string ExamName, string TestRecid, string Rollno, decimal Marks, decimal MaxMarks);

    public class State { public readonly List<Exam> Exams = new(); }

    static IResult Err(int status, string message) => Results.Json(new { status = "error", message }, statusCode: status);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("ScoretoolAPI");

        app.MapPost("/ScoretoolAPI/exam", (HttpRequest r) =>
        {
            JsonObject b = null;
            try { b = JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { }
            string V(string k) => b?[k]?.ToString() ?? "";
            if (V("PSID") == "" || V("TestRecid") == "" || V("Rollno") == "" || !decimal.TryParse(V("Marks"), out var m) || !decimal.TryParse(V("MaxMarks"), out var max) || max <= 0)
                return Err(400, "PSID, TestRecid, Rollno, Marks and MaxMarks (> 0) are required");
            var e = new Exam(V("PSID"), V("ExamType"), V("ExamName"), V("TestRecid"), V("Rollno"), m, max);
            lock (s) { s.Exams.RemoveAll(x => x.TestRecid == e.TestRecid && x.Rollno == e.Rollno); s.Exams.Add(e); }
            return Results.Json(e);
        });

        app.MapGet("/ScoretoolAPI/getStudentExam2", (string PSID, string ExamType) =>
        {
            if (string.IsNullOrEmpty(PSID)) return Err(400, "PSID is required");
            lock (s)
                return Results.Json(s.Exams.Where(e => e.PSID == PSID && (string.IsNullOrEmpty(ExamType) || e.ExamType == ExamType))
                    .Select(e => new { e.PSID, e.ExamType, e.ExamName, e.TestRecid, e.Rollno }).ToList());
        });

        app.MapGet("/ScoretoolAPI/GetResultByFrmRoll", (string id, string rollno) =>
        {
            lock (s)
            {
                var e = s.Exams.FirstOrDefault(x => x.TestRecid == id && x.Rollno == rollno);
                if (e == null) return Err(404, $"no result for roll number {rollno} in test {id}");
                var rank = s.Exams.Count(x => x.TestRecid == id && x.Marks > e.Marks) + 1;
                return Results.Json(new { e.Rollno, e.TestRecid, e.PSID, e.ExamName, e.Marks, e.MaxMarks,
                    Percentage = Math.Round(e.Marks * 100 / e.MaxMarks, 2) + "%", Rank = rank, Appeared = s.Exams.Count(x => x.TestRecid == id) });
            }
        });
    }
}
