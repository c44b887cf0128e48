using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Echo.Server.Domain.Model.ProtoMessage
{
    /// <summary>
    /// One multipart/form-data POST to the agent's server: the action and the parameters as form
    /// fields, the files as file parts. The answer is multipart too and is read by
    /// HttpMultipartParser, which takes the quotes off part names; ours are written without them.
    /// </summary>
    public static class HttpCommunication
    {
        /// <summary>
        /// Returns null when the server answers with an empty body; a request that gets no answer
        /// throws (WebException) to the caller.
        /// </summary>
        public static HttpMultipartParser.MultipartFormDataParser Send(
            string url,
            RequestAction action,
            Dictionary<RequestParam, string> parameters,
            Dictionary<RequestFile, byte[]> files,
            CookieContainer cookieJar)
        {
            var boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.CookieContainer = cookieJar;

            using (var body = request.GetRequestStream())
            {
                WritePart(body, boundary, nameof(RequestParam.Action), null, Encoding.UTF8.GetBytes(action.ToString()));
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        WritePart(body, boundary, parameter.Key.ToString(), null, Encoding.UTF8.GetBytes(parameter.Value ?? string.Empty));
                    }
                }
                if (files != null)
                {
                    foreach (var file in files)
                    {
                        WritePart(body, boundary, file.Key.ToString(), file.Key.ToString(), file.Value);
                    }
                }
                var end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                body.Write(end, 0, end.Length);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                var content = new MemoryStream();
                stream.CopyTo(content);
                if (content.Length == 0)
                {
                    return null;
                }
                content.Position = 0;
                return new HttpMultipartParser.MultipartFormDataParser(content);
            }
        }

        private static void WritePart(Stream body, string boundary, string name, string fileName, byte[] data)
        {
            var header = "--" + boundary + "\r\nContent-Disposition: form-data; name=" + name
                         + (fileName != null ? "; filename=" + fileName + "\r\nContent-Type: application/octet-stream" : string.Empty)
                         + "\r\n\r\n";
            var headerBytes = Encoding.UTF8.GetBytes(header);
            body.Write(headerBytes, 0, headerBytes.Length);
            body.Write(data, 0, data.Length);
            body.Write(new byte[] { 13, 10 }, 0, 2);
        }
    }
}
