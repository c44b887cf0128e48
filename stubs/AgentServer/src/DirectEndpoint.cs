// Stand-in for the agent's server: the direct endpoint that Ralvorix.Echo.Client.SA's HttpCommunication posts to. The
// request and the answer are multipart bodies of the same form, read by HttpMultipartParser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Service.Utilities;

namespace AgentServer
{
    internal class DirectEndpoint
    {
        private readonly ServerData _data;
        private readonly HttpListener _listener = new HttpListener();

        public DirectEndpoint(ServerData data, string url)
        {
            _data = data;
            _listener.Prefixes.Add(url);
            _listener.Start();
            Console.WriteLine("Direct endpoint on " + url);
        }

        public void Run()
        {
            while (true)
            {
                var context = _listener.GetContext();
                try
                {
                    var answer = Answer(new HttpMultipartParser.MultipartFormDataParser(context.Request.InputStream));
                    context.Response.ContentType = "multipart/form-data; boundary=" + Boundary;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Bad request: " + ex.Message);
                    context.Response.StatusCode = 400;
                }
                context.Response.Close();
            }
        }

        private const string Boundary = "AgentServerBoundary";

        /// <summary>
        /// The answer's first part names the action it answers, so no answer is empty.
        /// </summary>
        private byte[] Answer(HttpMultipartParser.MultipartFormDataParser request)
        {
            var action = (RequestAction)Enum.Parse(typeof(RequestAction), request.Parameters[nameof(RequestParam.Action)].Data);
            var assetId = request.Parameters[nameof(RequestParam.assetId)].Data;
            Console.WriteLine($"{action} from asset {assetId}");
            var parameters = new Dictionary<string, string> { [nameof(RequestParam.Action)] = action.ToString() };
            var files = new Dictionary<RequestFile, byte[]>();
            switch (action)
            {
                case RequestAction.scanAssetStatus:
                    parameters[nameof(RequestParam.currentAssetStatus)] = _data.Status;
                    break;
                case RequestAction.retrieveConfigFile:
                    files[RequestFile.configuration] = _data.Config;
                    if (_data.RpcConfig != null) files[RequestFile.rpcConfig] = _data.RpcConfig;
                    break;
                case RequestAction.addScan:
                    var scan = (MemoryStream)request.Files.Find(x => x.Name == nameof(RequestFile.scanData)).Data;
                    _data.SaveScan(assetId, scan.ToArray());
                    break;
                case RequestAction.updateClient:
                    if (_data.ZippedInstaller != null) files[RequestFile.scannerThin] = _data.ZippedInstaller;
                    break;
                default:
                    throw new ArgumentException("unknown action " + action);
            }

            var body = new MemoryStream();
            foreach (var parameter in parameters)
            {
                WritePart(body, parameter.Key, null, Encoding.UTF8.GetBytes(parameter.Value));
            }
            foreach (var file in files)
            {
                WritePart(body, file.Key.ToString(), file.Key.ToString(), file.Value);
            }
            var end = Encoding.UTF8.GetBytes("--" + Boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            return body.ToArray();
        }

        private static void WritePart(Stream body, string name, string fileName, byte[] data)
        {
            var header = Encoding.UTF8.GetBytes("--" + Boundary + "\r\nContent-Disposition: form-data; name=" + name
                                                + (fileName != null ? "; filename=" + fileName : string.Empty) + "\r\n\r\n");
            body.Write(header, 0, header.Length);
            body.Write(data, 0, data.Length);
            body.Write(new byte[] { 13, 10 }, 0, 2);
        }
    }
}
