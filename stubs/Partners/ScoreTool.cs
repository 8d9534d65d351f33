// Stands in for the result score tool (App.config ExternalResultScoretoolAPI): ExternalResultBL.CallScoreTool
// GETs /scoretool/process?TID=&BatchId=&RollNumber= after a raw result is stored; the tool takes the batch
// for scoring and answers what it queued.
public static class ScoreTool
{
    public class State { public readonly List<(string Tid, string Batch, string Roll)> Batches = new(); }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("scoretool");
        app.MapGet("/scoretool/process", (string TID, string BatchId, string RollNumber) =>
        {
            if (string.IsNullOrEmpty(TID) || string.IsNullOrEmpty(BatchId))
                return Results.Json(new { status = "error", message = "TID and BatchId are required" }, statusCode: 400);
            int queued;
            lock (s) { s.Batches.Add((TID, BatchId, RollNumber)); queued = s.Batches.Count(b => b.Tid == TID); }
            return Results.Json(new { status = "success", TID, BatchId, RollNumber, queuedForTest = queued });
        });
    }
}
