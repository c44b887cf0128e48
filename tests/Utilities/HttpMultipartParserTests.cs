/*
 * Parses a fixed multipart body with two buffer sizes and checks that one plain field and one file
 * part come out with their names and contents.
 */
using System.IO;
using System.Text;
using Ralvorix.Service.Utilities;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class HttpMultipartParserTests
    {
        /// <summary>
        /// A 16-byte buffer is shorter than the header lines and holds only part of the "--XyZ"
        /// delimiter line, so the parser must join data split across reads; 4096 holds the whole
        /// body at once.
        /// </summary>
        [Theory]
        [InlineData(4096)]
        [InlineData(16)]
        public void BodyIsParsedIntoParametersAndFiles(int bufferSize)
        {
            const string body = "--XyZ\r\nContent-Disposition: form-data; name=\"currentAssetStatus\"\r\n\r\nEnabled\r\n"
                                + "--XyZ\r\nContent-Disposition: form-data; name=\"configuration\"; filename=\"config.xml\"\r\nContent-Type: text/xml\r\n\r\n<config a=\"1\"/>\r\nline 2\r\n"
                                + "--XyZ--\r\n";

            var parser = new HttpMultipartParser.MultipartFormDataParser(new MemoryStream(Encoding.UTF8.GetBytes(body)), Encoding.UTF8, bufferSize);

            Assert.Equal("Enabled", parser.Parameters["currentAssetStatus"].Data);
            var file = Assert.Single(parser.Files);
            Assert.Equal("configuration", file.Name);
            Assert.Equal("config.xml", file.FileName);
            // The CRLF before the next boundary belongs to the delimiter and is stripped, while
            // the CRLF inside the file content is kept.
            Assert.Equal("<config a=\"1\"/>\r\nline 2", new StreamReader(file.Data).ReadToEnd());
        }
    }
}
