// Stands in for the two payment partners of the common jobs (LorrinexCommonBL):
// - Digio e-mandate API (App.config DigioURL, Basic auth from DigioUserPWD "client:secret"): bank account
//   verification, mandate form creation, mandate read, scheduled NACH debit registration, under /digio;
// - Paytm QR API (CreateQRCodePaytmURL, PaytmTransactionStatusURL): a dynamic UPI QR for an order and the order's
//   status, under /paytm; the head.signature must be the HMAC-SHA256 (base64) of the "body" JSON keyed with the
//   merchant key (setting PaytmMerchantKey, default App.config's PAYTM_MERCHANT_KEY value).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

public static class Payments
{
    public class State
    {
        public readonly Dictionary<string, JsonObject> Mandates = new(), Orders = new();
        public long Seq = DateTime.UtcNow.Ticks / 10000000;
    }

    static JsonObject Parse(HttpRequest r) { try { return JsonNode.Parse(Journal.Body(r)) as JsonObject; } catch { return null; } }
    static IResult DigioError(int status, string code, string message) => Results.Json(new { code, message }, statusCode: status);

    public static void Map(WebApplication app, Journal j)
    {
        var s = j.State<State>("digio");
        string Id(string prefix) { lock (s) return prefix + DateTime.UtcNow.ToString("yyMMdd") + (++s.Seq).ToString("X"); }
        bool Authorized(HttpRequest r)
        {
            var h = r.Headers.Authorization.ToString();
            if (!h.StartsWith("Basic ")) return false;
            try { var p = Encoding.UTF8.GetString(Convert.FromBase64String(h[6..])).Split(':'); return p.Length == 2 && p[0] != "" && p[1] != ""; }
            catch { return false; }
        }
        var digio = app.MapGroup("/digio").AddEndpointFilter(async (ctx, next) =>
            Authorized(ctx.HttpContext.Request) ? await next(ctx) : DigioError(401, "UNAUTHORIZED", "invalid client credentials"));

        digio.MapPost("/client/verify/bank_account", (HttpRequest r) =>
        {
            var b = Parse(r);
            string acc = b?["beneficiary_account_no"]?.ToString() ?? "", ifsc = b?["beneficiary_ifsc"]?.ToString() ?? "";
            if (!Regex.IsMatch(acc, @"^\d{9,18}$")) return DigioError(400, "INVALID_ACCOUNT", "beneficiary_account_no must be 9 to 18 digits");
            if (!Regex.IsMatch(ifsc, @"^[A-Z]{4}0[A-Z0-9]{6}$")) return DigioError(400, "INVALID_IFSC", "beneficiary_ifsc is not a valid IFSC");
            var name = b["beneficiary_name"]?.ToString() ?? "";
            return Results.Json(new { id = Id("BAV"), verified = true, verified_at = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"),
                beneficiary_account_no = acc, beneficiary_ifsc = ifsc, beneficiary_name_with_bank = name.ToUpperInvariant(), fuzzy_match_result = name != "" });
        });

        digio.MapPost("/v3/client/mandate/create_form", (HttpRequest r) =>
        {
            var b = Parse(r);
            var data = b?["mandate_data"] as JsonObject;
            if (string.IsNullOrEmpty(b?["customer_identifier"]?.ToString())) return DigioError(400, "INVALID_REQUEST", "customer_identifier is required");
            if (data == null || !decimal.TryParse(data["maximum_amount"]?.ToString(), out var max) || max <= 0)
                return DigioError(400, "INVALID_REQUEST", "mandate_data.maximum_amount must be a positive amount");
            var m = new JsonObject { ["id"] = Id("ENA"), ["state"] = "auth_pending", ["customer_identifier"] = b["customer_identifier"]?.ToString(),
                ["mandate_details"] = data.DeepClone(), ["created_at"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") };
            lock (s) s.Mandates[(string)m["id"]] = m;
            return Results.Json(m);
        });

        digio.MapGet("/v3/client/mandate/{id}", (string id) =>
        {
            lock (s) return s.Mandates.TryGetValue(id, out var m) ? Results.Json(m) : DigioError(404, "NOT_FOUND", "no mandate " + id);
        });

        digio.MapPost("/v3/client/nach_debit/scheduled/register", (HttpRequest r) =>
        {
            var b = Parse(r);
            var id = b?["umrn"]?.ToString() ?? b?["mandate_id"]?.ToString() ?? "";
            JsonObject m;
            lock (s) if (!s.Mandates.TryGetValue(id, out m)) return DigioError(404, "NOT_FOUND", "no mandate " + id);
            if (!decimal.TryParse(b["amount"]?.ToString(), out var amount) || amount <= 0) return DigioError(400, "INVALID_REQUEST", "amount must be positive");
            if (decimal.TryParse(m["mandate_details"]?["maximum_amount"]?.ToString(), out var max) && amount > max)
                return DigioError(400, "AMOUNT_EXCEEDS_MANDATE", "amount is above the mandate's maximum_amount " + max);
            var d = new JsonObject { ["id"] = Id("NDS"), ["state"] = "scheduled", ["mandate_id"] = id, ["amount"] = amount,
                ["settlement_date"] = b["settlement_date"]?.ToString() };
            lock (s) ((m["debits"] ??= new JsonArray()) as JsonArray).Add(d.DeepClone());
            return Results.Json(d);
        });

        var key = app.Configuration["PaytmMerchantKey"] ?? "dev-PAYTM_MERCHANT_KEY";
        var p = j.State<State>("paytm");
        IResult Paytm(string status, string code, string msg, JsonObject extra = null)
        {
            var body = extra ?? new JsonObject();
            body["resultInfo"] = new JsonObject { ["resultStatus"] = status, ["resultCode"] = code, ["resultMsg"] = msg };
            return Results.Json(new JsonObject { ["head"] = new JsonObject { ["responseTimestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() }, ["body"] = body });
        }
        // The request's body object when its signature holds, else null.
        JsonObject Signed(HttpRequest r)
        {
            var b = Parse(r);
            if (b?["body"] is not JsonObject body) return null;
            using var h = new HMACSHA256(Encoding.UTF8.GetBytes(key));
            var sig = Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(body.ToJsonString())));
            return b["head"]?["signature"]?.ToString() == sig ? body : null;
        }

        app.MapPost("/paytm/qr/create", (HttpRequest r) =>
        {
            var b = Signed(r);
            if (b == null) return Paytm("FAILURE", "QR_1020", "Checksum provided is invalid");
            string mid = b["mid"]?.ToString(), order = b["orderId"]?.ToString(), amount = b["amount"]?.ToString();
            if (string.IsNullOrEmpty(mid) || string.IsNullOrEmpty(order) || !decimal.TryParse(amount, out var amt) || amt <= 0)
                return Paytm("FAILURE", "QR_1001", "mid, orderId and a positive amount are required");
            lock (p)
            {
                if (p.Orders.ContainsKey(mid + "/" + order)) return Paytm("FAILURE", "QR_1005", "Duplicate order id");
                var qr = "upi://pay?pa=" + mid.ToLowerInvariant() + "@paytm&am=" + amt.ToString("0.00") + "&tr=" + order + "&cu=INR";
                var o = new JsonObject { ["qrCodeId"] = "QR" + (++p.Seq), ["qrData"] = qr, ["image"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(qr)),
                    ["orderId"] = order, ["txnAmount"] = amt.ToString("0.00"), ["status"] = "PENDING" };
                p.Orders[mid + "/" + order] = o;
                return Paytm("SUCCESS", "QR_0001", "SUCCESS", (JsonObject)o.DeepClone());
            }
        });

        app.MapPost("/paytm/v3/order/status", (HttpRequest r) =>
        {
            var b = Signed(r);
            if (b == null) return Paytm("F", "2005", "Checksum provided is invalid");
            lock (p)
                return p.Orders.TryGetValue(b["mid"] + "/" + b["orderId"], out var o)
                    ? Paytm(o["status"]?.ToString() == "SUCCESS" ? "TXN_SUCCESS" : "PENDING", o["status"]?.ToString() == "SUCCESS" ? "01" : "402", "Txn " + o["status"],
                        new JsonObject { ["orderId"] = o["orderId"]?.ToString(), ["txnAmount"] = o["txnAmount"]?.ToString(), ["mid"] = b["mid"]?.ToString() })
                    : Paytm("F", "501", "Invalid Order Id");
        });
    }
}
