using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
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
                endpoint.Behaviors.Add(new WebHttpBehavior());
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
}
