/*
 * Talks to an Echo server over HTTP on behalf of a single asset, implementing
 * ICommunicationSender. Every public request starts from GetGeneralRequestParameters, which
 * supplies the asset id and operating system. Each request then goes through
 * HttpCommunication.Send with the configured Url and one shared CookieContainer, so whatever that
 * container holds carries from one call to the next. Responses are read through their Parameters
 * and named Files: the status call parses a parameter, the config and update calls pull named file
 * streams, and the scan upload only reports whether any response came back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Ralvorix.Echo.Server.Domain.Model.ProtoMessage;
using Ralvorix.Echo.Server.IService;

namespace Ralvorix.Echo.Client.SA.InternalCommunication
{
    public class InternalCommunicationSender : ICommunicationSender, IDisposable
    {
        /// <summary>
        /// The container is created once per instance and passed to every Send call, so it lives as
        /// a field rather than being built per request.
        /// </summary>
        [SuppressMessage(
            "ReSharper",
            "PrivateFieldCanBeConvertedToLocalVariable",
            Justification = "Stored for reuse.")]
        private readonly CookieContainer _cookieContainer;

        public string Url { get; }

        public OperatingSystemFamily OperatingSystem { get; }

        public Guid AssetId { get; }

        /// <summary>
        /// No argument is checked here, so a null or malformed url only shows up once a request is
        /// sent.
        /// </summary>
        public InternalCommunicationSender(string url, Guid assetId, OperatingSystemFamily operatingSystem)
        {
            Url = url;
            AssetId = assetId;
            OperatingSystem = operatingSystem;
            _cookieContainer = new CookieContainer();
        }

        /// <summary>
        /// Asks the server for the the scan status of this asset.
        /// </summary>
        /// <returns>The <see cref="AssetStatus"/> of this asset on the server.</returns>
        /// <exception cref="EchoClientException">
        /// <para> - If the <see cref="EchoClientException.MessageType"/> is be
        /// <see cref="ExceptionMessageType.ERR_SPECIFIC_ASSET_NOT_FOUND"/> the asset isn't created or verified
        /// in Ralvorix portal yet.</para>
        /// <para> - If the the request got no response. (<see cref="ExceptionMessageType.ERR_SERVER_NOT_FOUND" />)
        /// </para>
        /// </exception>
        public AssetStatus GetAssetStatus()
        {
            var arguments = GetGeneralRequestParameters();
            var returnData = HttpCommunication.Send(Url, RequestAction.scanAssetStatus, arguments, null, _cookieContainer);

            // A response without the status parameter throws the missing-status error, while a
            // status value that cannot be parsed is reported as an unknown asset instead.
            if (!returnData.Parameters.ContainsKey(nameof(RequestParam.currentAssetStatus)))
            {
                throw EchoClientException.ResponseDoesNotContainAssetStatus();
            }

            // Enum.TryParse also accepts numeric strings as well as member names.
            if (!Enum.TryParse(returnData.Parameters[nameof(RequestParam.currentAssetStatus)].Data, out AssetStatus validStatus))
            {
                throw EchoClientException.AssetNotFound();
            }

            return validStatus;
        }

        public string GetConfigFile()
        {
            var arguments = GetGeneralRequestParameters();

            var response = HttpCommunication.Send(Url, RequestAction.retrieveConfigFile, arguments, null, _cookieContainer);

            string configFile;

            // Returns an empty string, not null, both when there is no response and when the
            // configuration file is absent, so callers see the same result in either case.
            if (response != null && response.Files.FindIndex(x => x.Name == nameof(RequestFile.configuration)) >= 0)
            {
                // The file data is cast to MemoryStream, and disposing the reader also disposes
                // that stream, so the response's configuration data cannot be read again
                // afterwards.
                using (var stream = (MemoryStream)response.Files
                    .Find(x => x.Name == nameof(RequestFile.configuration)).Data)
                using (var reader = new StreamReader(stream))
                {
                    configFile = reader.ReadToEnd();
                }
            }
            else
            {
                configFile = string.Empty;
            }

            return configFile;
        }

        public EchoConfigFiles GetConfigFileV2()
        {
            string configString = null;
            string rpcConfigString = null;
            var arguments = GetGeneralRequestParameters();

            var response = HttpCommunication.Send(Url, RequestAction.retrieveConfigFile, arguments, null, _cookieContainer);

            // Unlike GetConfigFile, a missing response or missing configuration file yields null
            // here instead of an empty result.
            if (response != null && response.Files.FindIndex(x => x.Name == nameof(RequestFile.configuration)) >= 0)
            {
                using (var stream = (MemoryStream)response.Files
                    .Find(x => x.Name == nameof(RequestFile.configuration)).Data)
                using (var reader = new StreamReader(stream))
                {
                    configString = reader.ReadToEnd();
                }

                //rpcConfig is optional
                if (response.Files.FindIndex(x => x.Name == nameof(RequestFile.rpcConfig)) > -1)
                {
                    using (var stream = (MemoryStream)response.Files
                    .Find(x => x.Name == nameof(RequestFile.rpcConfig)).Data)
                    using (var reader = new StreamReader(stream))
                    {
                        rpcConfigString = reader.ReadToEnd();
                    }
                }

                // rpcConfigString is still null at this point whenever the optional rpcConfig file
                // was not in the response.
                return new EchoConfigFiles(configString, rpcConfigString);
            }

            return null;
        }

        public bool SendScan(byte[] content)
        {
            var arguments = GetGeneralRequestParameters();

            var files = new Dictionary<RequestFile, byte[]>
            {
                [RequestFile.scanData] = content
            };

            // Only the scan bytes travel as a file, while the asset id and operating system go as
            // request parameters.
            var result = SendData(Url, RequestAction.addScan, arguments, files, _cookieContainer);

            return result;
        }

        private bool SendData(
            string url,
            RequestAction action,
            Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            CookieContainer cookieJar)
        {
            var result = HttpCommunication.Send(url, action, parameters, files, cookieJar);
            // Success means only that Send returned a non-null result, and nothing in the response
            // itself is inspected.
            if (result == null)
            {
                return false;
            }
            return true;
        }

        public MemoryStream UpdateClient(string lsAgentVersion)
        {
            var arguments = GetGeneralRequestParameters();
            // The version is added to a freshly built dictionary, so Add cannot hit a duplicate
            // key here.
            arguments.Add(RequestParam.clientVersion, lsAgentVersion);

            var returnData = HttpCommunication.Send(
                Url,
                RequestAction.updateClient,
                arguments,
                null,
                _cookieContainer);

            // An empty stream is the default, so the caller always receives a non-null stream even
            // when no scannerThin file arrives or its data is null.
            MemoryStream stream = new MemoryStream();

            if (returnData != null && returnData.Files.FindIndex(x => x.Name == nameof(RequestFile.scannerThin)) >= 0)
            {
                var data = (MemoryStream)returnData.Files
                    .Find(x => x.Name == nameof(RequestFile.scannerThin)).Data;
                if (data != null)
                {
                    // The caller receives the response's own stream object, and the empty stream
                    // created above is dropped unused.
                    stream = data;
                }
            }

            return stream;
        }

        private Dictionary<RequestParam, string> GetGeneralRequestParameters()
        {
            // A new dictionary on each call lets callers such as UpdateClient add entries without
            // affecting other requests.
            return new Dictionary<RequestParam, string>
            {
                [RequestParam.assetId] = AssetId.ToString(),
                [RequestParam.operatingSystem] = OperatingSystem.ToString()
            };
        }

        #region IDisposable Support

        /// <summary>
        /// The class holds no disposable state, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
