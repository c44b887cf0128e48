/*
 * Forwards each asset operation to an IEchoService through an IServiceInvoker, which is either
 * built from a URL or injected. Each public method hands a lambda over the service to one of two
 * private InvokeService overloads: one for calls that return a value, one for void calls.
 * GetAssetStatus also turns the server's missing-asset exception into a client-side not-found
 * exception.
 */
using System;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Client.SA.Wcf;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Echo.Server.IService;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.SA
{
    public class WcfAssetServiceAgent : IAssetServiceAgent
    {
        private readonly IServiceInvoker _wcfServiceInvoker;

        public WcfAssetServiceAgent(string url)
            : this(new WcfServiceInvoker(url))
        {
        }

        public WcfAssetServiceAgent(IServiceInvoker serviceInvoker)
        {
            _wcfServiceInvoker = serviceInvoker;
        }

        public bool CreateScan(Guid agentKey, Guid assetId, byte[] content)
        {
            // Returns true whenever the call completes without throwing, so failures reach the
            // caller as exceptions, never as false.
            InvokeService(x => x.AddAssetScan(agentKey, assetId, content));
            return true;
        }

        public Server.Domain.Model.Client GetUpdate(Guid agentKey, Guid assetId,
            OperatingSystemFamily operatingSystem, string clientVersion)
        {
            // The version string is parsed inside the lambda, so a null or malformed value throws
            // only when the invoker runs it.
            return InvokeService(x => x.GetUpdate(agentKey, assetId, operatingSystem, new Version(clientVersion)));
        }

        public AssetStatus GetAssetStatus(Guid agentKey, Guid assetId)
        {
            AssetStatus status;

            try
            {
                status = InvokeService(x => x.GetAssetStatus(agentKey, assetId));
            }
            catch (EchoException e)
            {
                Logger.Info(e.Message);
                // Matches by message text only, so any other EchoException, or a reworded one, is
                // rethrown unchanged by the bare throw below, keeping its stack trace.
                if (e.Message == EchoException.AssetDoesNotExist().Message)
                {
                    throw EchoClientException.AssetNotFound();
                }

                throw;
            }

            return status;
        }

        public AssetGroup GetAssetGroup(Guid agentKey, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            return InvokeService(x => x.GetAssetGroupConfig(agentKey, assetId, operatingSystem));
        }

        private R InvokeService<R>(Func<IEchoService, R> invokeHandler)
        {
            return _wcfServiceInvoker.InvokeService(invokeHandler);
        }

        private void InvokeService(Action<IEchoService> invokeHandler)
        {
            _wcfServiceInvoker.InvokeService(invokeHandler);
        }
    }
}
