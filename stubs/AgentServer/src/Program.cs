// Stand-in for the agent's server: serves the direct endpoint (multipart over HTTP) and the relay's
// WCF service (IEchoService over BasicHttpsBinding) on this machine, answering from what it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Threading;
using Ralvorix.Echo.Server.IService;

namespace AgentServer
{
    internal static class Program
    {
        private const string Usage = "usage: mono AgentServer.exe [--direct http://127.0.0.1:9524/] [--relay https://localhost:9525/EchoService.svc]"
                                     + " [--status Enabled|Disabled|Deleted|AssetDoesNotExist] [--config lsagentconfiguration.xml]"
                                     + " [--rpc-config file] [--installer file] [--scans folder]   (an empty url turns that endpoint off)";

        private static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                ["--direct"] = "http://127.0.0.1:9524/",
                ["--relay"] = "https://localhost:9525/EchoService.svc",
                ["--status"] = "Enabled",
                ["--config"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lsagentconfiguration.xml"),
                ["--scans"] = "scans"
            };
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            if (args.Length % 2 != 0 || options.Keys.Except(new[] { "--direct", "--relay", "--status", "--config", "--rpc-config", "--installer", "--scans" }).Any())
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            options.TryGetValue("--rpc-config", out var rpcConfig);
            options.TryGetValue("--installer", out var installer);
            var data = new ServerData(options["--status"], options["--config"], rpcConfig, installer, options["--scans"]);

            if (options["--relay"].Length > 0)
            {
                var service = new EchoService(data);
                var host = new ServiceHost(service, new Uri(options["--relay"]));
                // Exact: listen on the url's host only; the default listens on every address.
                host.AddServiceEndpoint(typeof(IEchoService), new BasicHttpsBinding { MaxReceivedMessageSize = 104857600, HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
                host.Open();
                foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                {
                    dispatcher.ErrorHandlers.Add(service);
                }
                Console.WriteLine("Relay service on " + options["--relay"]);
            }

            if (options["--direct"].Length > 0)
            {
                new DirectEndpoint(data, options["--direct"]).Run();
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
