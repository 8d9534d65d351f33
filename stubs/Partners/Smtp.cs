// Stands in for the mail server (App.config SmtpHost / SmtpPort = 127.0.0.1:2525) that ApiSendSMS.SendEmail hands
// its mail to: a plain SMTP listener (EHLO/HELO, MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT; no TLS, no AUTH) that
// journals each accepted mail under partner "smtp" (path /smtp, query = sender and recipients, body = the message).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

static class Smtp
{
    public static void Start(Journal j, int port) => Task.Run(async () =>
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        while (true) { var client = await listener.AcceptTcpClientAsync(); _ = Task.Run(() => Serve(client, j)); }
    });

    static async Task Serve(TcpClient client, Journal j)
    {
        using (client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.UTF8);
            var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            await writer.WriteLineAsync("220 127.0.0.1 mail stand-in ready");
            string from = null; var to = new List<string>();
            for (string line; (line = await reader.ReadLineAsync()) != null;)
            {
                // Any verb not handled below, VRFY included, gets 502, though RFC 5321 lists VRFY
                // among the commands every receiver must implement.
                var verb = line.Split(' ', 2)[0].ToUpperInvariant();
                if (verb is "EHLO" or "HELO") await writer.WriteLineAsync("250 127.0.0.1");
                else if (line.StartsWith("MAIL FROM:", StringComparison.OrdinalIgnoreCase)) { from = line[10..].Trim(' ', '<', '>'); to.Clear(); await writer.WriteLineAsync("250 OK"); }
                else if (line.StartsWith("RCPT TO:", StringComparison.OrdinalIgnoreCase))
                {
                    if (from == null) { await writer.WriteLineAsync("503 MAIL first"); continue; }
                    to.Add(line[8..].Trim(' ', '<', '>')); await writer.WriteLineAsync("250 OK");
                }
                else if (verb == "DATA")
                {
                    if (to.Count == 0) { await writer.WriteLineAsync("554 no valid recipients"); continue; }
                    await writer.WriteLineAsync("354 end with <CRLF>.<CRLF>");
                    var data = new StringBuilder();
                    for (string l; (l = await reader.ReadLineAsync()) != null && l != ".";) data.AppendLine(l.StartsWith("..") ? l[1..] : l);
                    // If the connection closes before the lone dot, the partial mail is still
                    // journaled; RFC 5321 treats an early close as a RSET that cancels the
                    // transaction.
                    j.Add(new JsonObject { ["partner"] = "smtp", ["method"] = "DATA", ["path"] = "/smtp", ["query"] = $"from={from}&to={string.Join(",", to)}",
                        ["headers"] = new JsonObject(), ["body"] = data.ToString(), ["at"] = DateTime.UtcNow.ToString("o") });
                    from = null; to.Clear();
                    await writer.WriteLineAsync("250 OK queued");
                }
                else if (verb == "RSET") { from = null; to.Clear(); await writer.WriteLineAsync("250 OK"); }
                else if (verb == "NOOP") await writer.WriteLineAsync("250 OK");
                else if (verb == "QUIT") { await writer.WriteLineAsync("221 bye"); break; }
                else await writer.WriteLineAsync("502 command not implemented");
            }
        }
    }
}
