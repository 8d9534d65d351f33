using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading;

namespace IxriDor
{
    /// <summary>
    /// The start: IIS hosted the services through .svc files, which Mono can't do for REST,
    /// so a console host opens them with one endpoint per contract and runs until stopped.
    /// </summary>
    public static class Program
    {
        public const string BaseUrl = "http://127.0.0.1:8080/";

        public static void Main(string[] args)
        {
            var hosts = new List<ServiceHost>
            {
                Open(typeof(LorrinexSmsDLR), BaseUrl + "LorrinexSMSDLR.svc/", contract => ""),
                Open(typeof(Service1), BaseUrl + "Service1.svc/", ContractAddress),
            };
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            foreach (var host in hosts)
                try { host.Close(); } catch (Exception) { host.Abort(); }
        }

        /// <summary>Address of a contract under Service1: its Namespace path, else api/&lt;name without the I&gt;.</summary>
        public static string ContractAddress(Type contract)
        {
            if (contract.Name == "ILorrinexInteraUtilSoap") return "soap";
            var attribute = (ServiceContractAttribute)contract.GetCustomAttributes(typeof(ServiceContractAttribute), false).Single();
            var ns = attribute.Namespace;
            if (string.IsNullOrEmpty(ns)) return "api/" + contract.Name.Substring(1);
            if (Uri.TryCreate(ns, UriKind.Absolute, out var uri)) ns = uri.AbsolutePath;
            return ns.Trim('/');
        }

        public static ServiceHost Open(Type serviceType, string baseAddress, Func<Type, string> addressOf)
        {
            var host = new ServiceHost(serviceType, new Uri(baseAddress));
            var contracts = serviceType.GetInterfaces()
                .Where(i => i.GetCustomAttributes(typeof(ServiceContractAttribute), false).Any());
            foreach (var contract in contracts)
            {
                var address = addressOf(contract);
                if (address == "soap")
                {
                    host.AddServiceEndpoint(contract, new BasicHttpBinding(), address);
                    continue;
                }
                // A new binding per endpoint: a shared instance breaks the XML-response endpoints.
                var binding = new WebHttpBinding
                {
                    ContentTypeMapper = new RawContentTypeMapper(),
                    MaxReceivedMessageSize = 64 * 1024 * 1024,
                };
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                var endpoint = host.AddServiceEndpoint(contract, binding, address);
                endpoint.Behaviors.Add(new QueryWebHttpBehavior());
            }
            var debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debug != null) debug.IncludeExceptionDetailInFaults = true;
            host.Open();
            foreach (var endpoint in host.Description.Endpoints)
                Console.WriteLine("listening: " + endpoint.Address.Uri + " (" + endpoint.Contract.ContractType.Name + ")");
            return host;
        }
    }

    /// <summary>
    /// Hands every request body to the operations as raw bytes, as the IIS deployment's
    /// web.config did; Mono's config parser rejects contentTypeMapper, so it is set in code.
    /// </summary>
    public class RawContentTypeMapper : WebContentTypeMapper
    {
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            return WebContentFormat.Raw;
        }
    }

    /// <summary>
    /// Mono's UriTemplate unescapes the whole query before it splits it at '&amp;' and '=', so a value's escaped
    /// '&amp;' or '=' ends the value there (IIS hands the operation the value whole). This binds each {name} of the
    /// operation's UriTemplate query again, from the query as it was sent.
    /// </summary>
    public class QueryWebHttpBehavior : WebHttpBehavior
    {
        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
        {
            return new QueryFormatter(base.GetRequestDispatchFormatter(operation, endpoint), operation, GetQueryStringConverter(operation));
        }

        class QueryFormatter : IDispatchMessageFormatter
        {
            readonly IDispatchMessageFormatter inner;
            readonly QueryStringConverter converter;
            readonly List<Tuple<int, string, Type>> query = new List<Tuple<int, string, Type>>(); // parameter index, query name, type

            public QueryFormatter(IDispatchMessageFormatter inner, OperationDescription operation, QueryStringConverter converter)
            {
                this.inner = inner;
                this.converter = converter;
                var method = operation.SyncMethod;
                var template = method.GetCustomAttributes(typeof(WebGetAttribute), false).Cast<WebGetAttribute>().Select(a => a.UriTemplate)
                    .Concat(method.GetCustomAttributes(typeof(WebInvokeAttribute), false).Cast<WebInvokeAttribute>().Select(a => a.UriTemplate))
                    .FirstOrDefault() ?? "";
                var parts = operation.Messages[0].Body.Parts;
                int q = template.IndexOf('?');
                if (q < 0) return;
                foreach (var pair in template.Substring(q + 1).Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2))
                    for (int i = 0; i < parts.Count; i++)
                        if (string.Equals("{" + parts[i].Name + "}", pair[1], StringComparison.OrdinalIgnoreCase))
                            query.Add(Tuple.Create(i, pair[0], parts[i].Type));
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                inner.DeserializeRequest(message, parameters);
                var sent = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var pair in message.Headers.To.Query.TrimStart('?').Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2))
                {
                    var name = Uri.UnescapeDataString(pair[0]);
                    if (!sent.ContainsKey(name)) sent[name] = Uri.UnescapeDataString(pair[1]);
                }
                foreach (var q in query)
                    if (sent.TryGetValue(q.Item2, out var value)) parameters[q.Item1] = converter.ConvertStringToValue(value, q.Item3);
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                return inner.SerializeReply(messageVersion, parameters, result);
            }
        }
    }
}
