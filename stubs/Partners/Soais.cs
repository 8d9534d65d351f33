// Stands in for the ERP middleware's REST services (SOAIS) that the Iklt jobs call with GET and path
// values: UpdateSsoFlag/{Psid}/{CourseId}/{SsoVerify}/{Mobile}/{Email},
// InsertUpdateSkuErp/{ParentId}/{MitevikSku}/{TbSku}/{LiveId} and UpdateCourseDescSOAIS/{erp_id}/{display_name};
// it keeps the last values per key and answers with what it stored.
public static class Soais
{
    public class State { public readonly Dictionary<string, string[]> Rows = new(); }

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("soais");
        IResult Keep(string table, string key, params string[] values)
        {
            if (values.Any(string.IsNullOrWhiteSpace)) return Results.Json(new { status = "E", message = "all path values are required" }, statusCode: 400);
            bool updated;
            lock (s) { updated = s.Rows.ContainsKey(table + "/" + key); s.Rows[table + "/" + key] = values; }
            return Results.Json(new { status = "S", message = (updated ? "updated " : "inserted ") + table, key });
        }
        app.MapGet("/soais/UpdateSsoFlag/{psid}/{course}/{sso}/{mobile}/{email}", (string psid, string course, string sso, string mobile, string email) =>
            sso != "Y" && sso != "N" ? Results.Json(new { status = "E", message = "SsoVerify must be Y or N" }, statusCode: 400)
            : Keep("SSO_FLAG", psid + "/" + course, psid, course, sso, mobile, email));
        app.MapGet("/soais/InsertUpdateSkuErp/{parent}/{sku}/{tbSku}/{liveId}", (string parent, string sku, string tbSku, string liveId) =>
            Keep("SKU_MAP", parent + "/" + sku, parent, sku, tbSku, liveId));
        app.MapGet("/soais/UpdateCourseDescSOAIS/{erpId}/{name}", (string erpId, string name) => Keep("CRSE_DESCR", erpId, erpId, name));
    }
}
