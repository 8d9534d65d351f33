using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Npgsql;

// The tests share one running program, its stand-ins and the stored CRM token, and read back what partners received: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IxriDor.Tests
{
    /// <summary>The running program (README's start) and the stores behind it.</summary>
    public static class Hosts
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };
        public static string Root => Environment.GetEnvironmentVariable("IXRIDOR_ROOT") ?? "http://127.0.0.1:8080/";
        public static string Db => Environment.GetEnvironmentVariable("IXRIDOR_PG") ?? "Host=127.0.0.1;Port=5432;Database=ixridor;Username=ixridor;Password=ixridor";

        public static (int Status, string Body) Post(string path, string body, string contentType, IDictionary<string, string> headers = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = new StringContent(body, Encoding.UTF8, contentType) };
            if (headers != null) foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            var response = http.SendAsync(request).Result;
            return ((int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

        public static (int Status, string Body) Get(string path, IDictionary<string, string> headers = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Root + path);
            if (headers != null) foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            var response = http.SendAsync(request).Result;
            return ((int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>The AccessToken header Service1 checks: AccessToken_Mitevik encrypted with the program's own Encrypter.</summary>
        public static Dictionary<string, string> MitevikHeader(string token = null) => new Dictionary<string, string>
        {
            ["AccessToken"] = Util.Encrypter.Encrypt(token ?? System.Configuration.ConfigurationManager.AppSettings["AccessToken_Mitevik"], true)
        };

        /// <summary>A new active row in the token table that IxriDor.GetStatusOfAccessTokenOrAccessIp reads.</summary>
        public static string SeedToken()
        {
            var token = "tok-" + Guid.NewGuid().ToString("N");
            Rows("insert into ixridor.tbl_accesstoken (accesstoken, vendor) values (@t, 'tests') returning id", ("t", token));
            return token;
        }

        /// <summary>The partner stand-in (IXRIDOR_PARTNERS, default http://127.0.0.1:8090/).</summary>
        public static string Partners => Environment.GetEnvironmentVariable("IXRIDOR_PARTNERS") ?? "http://127.0.0.1:8090/";

        /// <summary>What the partner stand-in received, for one partner or (null) for all.</summary>
        public static Newtonsoft.Json.Linq.JArray Received(string partner) =>
            Newtonsoft.Json.Linq.JArray.Parse(http.GetStringAsync(Partners + "_received" + (partner == null ? "" : "?partner=" + partner)).Result);

        /// <summary>Rows of a query, each as column name to value.</summary>
        public static List<Dictionary<string, object>> Rows(string sql, params (string, object)[] args)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var connection = new NpgsqlConnection(Db))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    foreach (var (name, value) in args) command.Parameters.AddWithValue(name, value);
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var row = new Dictionary<string, object>();
                            for (int i = 0; i < reader.FieldCount; i++) row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                            rows.Add(row);
                        }
                }
            }
            return rows;
        }
    }
}
