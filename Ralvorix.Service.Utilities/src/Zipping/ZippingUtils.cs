/*
 * Wraps GZip compression and decompression of byte arrays, UTF-8 strings and files, in sync and
 * async forms. The string helpers encode or decode UTF-8 around the byte-array methods. Zip and
 * DecompressLsPushFile share one layout: GZip data followed by the uncompressed length as a
 * four-byte integer. The file and stream helpers catch exceptions, log them, and return an empty
 * or partial result instead of throwing.
 */
using Ralvorix.Service.Logging;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;

namespace Ralvorix.Service.Utilities.Zipping
{
    public static class ZippingUtils
    {
        public static byte[] Compress(byte[] value)
        {
            using (var output = new MemoryStream())
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
            {
                gzip.Write(value, 0, value.Length);
                // Closing the GZip stream writes its final block and footer into output, so
                // ToArray returns complete data; MemoryStream.ToArray still works after the stream
                // is closed.
                gzip.Close();
                return output.ToArray();
            }
        }

        /// <summary>
        /// Compresses the buffer and appends the uncompressed length as four bytes.
        /// </summary>
        public static byte[] Zip(byte[] buffer)
        {
            byte[] compressed;
            using (var output = new MemoryStream())
            {
                // leaveOpen is true so output stays readable after the GZip stream is disposed,
                // which flushes the compressed data into it.
                using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    gzip.Write(buffer, 0, buffer.Length);
                }

                // Rewinds past the bytes just written so the whole compressed stream can be copied
                // out.
                output.Position = 0L;
                compressed = new byte[output.Length];
                output.Read(compressed, 0, compressed.Length);
            }

            var result = new byte[compressed.Length + 4];
            Buffer.BlockCopy(compressed, 0, result, 0, compressed.Length);
            // BitConverter uses the machine's byte order. For example, a 1000-byte input yields
            // the compressed bytes plus four length bytes, so result is four bytes longer than
            // compressed.
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, result, compressed.Length, 4);
            return result;
        }

        public static async Task<byte[]> CompressAsync(byte[] value)
        {
            using (var output = new MemoryStream())
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
            {
                await gzip.WriteAsync(value, 0, value.Length);
                // As in Compress, closing before ToArray makes the output hold the full GZip
                // footer.
                gzip.Close();
                return output.ToArray();
            }
        }

        public static byte[] Decompress(byte[] value)
        {
            using (var output = new MemoryStream())
            using (var input = new MemoryStream(value))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            {
                // Decompresses the whole input into output, however large it expands.
                gzip.CopyTo(output);
                gzip.Close();
                return output.ToArray();
            }
        }

        public static async Task<byte[]> DecompressAsync(byte[] value)
        {
            using (var output = new MemoryStream())
            using (var input = new MemoryStream(value))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            {
                await gzip.CopyToAsync(output);
                gzip.Close();
                return output.ToArray();
            }
        }

        public static byte[] CompressString(string value)
        {
            return Compress(Encoding.UTF8.GetBytes(value));
        }

        public static Task<byte[]> CompressStringAsync(string input)
        {
            return CompressAsync(Encoding.UTF8.GetBytes(input));
        }

        public static string DecompressToString(byte[] value)
        {
            byte[] decompressed = Decompress(value);
            return Encoding.UTF8.GetString(decompressed);
        }

        public static async Task<string> DecompressToStringAsync(byte[] input)
        {
            byte[] decompressed = await DecompressAsync(input);
            return Encoding.UTF8.GetString(decompressed);
        }

        public static MemoryStream GZipStringToMemoryStream(string str)
        {
            var output = new MemoryStream();
            try
            {
                // leaveOpen is true so the returned stream remains open; after the write its
                // position sits at the end, so a caller must rewind it before reading.
                using (var gzip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    gzip.Write(bytes, 0, bytes.Length);
                    gzip.Close();
                }
            }
            catch (Exception e)
            {
                // On failure the stream is still returned, holding whatever was written before the
                // exception.
                Logger.DBG(e, StringTable.agj(-1130552554));
            }

            return output;
        }

        public static byte[] ReadFileAndGzip(string filePath)
        {
            try
            {
                using (var output = new MemoryStream())
                using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var gzip = new GZipStream(output, CompressionMode.Compress, false))
                {
                    file.CopyTo(gzip);
                    gzip.Close();
                    return output.ToArray();
                }
            }
            catch (Exception e)
            {
                Logger.DBG(e, StringTable.agj(-1130552500));
            }

            // Reached only after an exception, such as a missing file, so callers see an empty
            // array instead of an error.
            return Array.Empty<byte>();
        }

        public static string ReadFileAndUnzip(string filePath)
        {
            try
            {
                using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (var gzip = new GZipStream(file, CompressionMode.Decompress, false))
                using (var reader = new StreamReader(gzip))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Logger.DBG(e, StringTable.agj(-1130552471));
            }

            // An empty result can mean either a failure or a file that decompressed to nothing.
            return string.Empty;
        }

        /// <summary>
        /// Expects a seekable stream in Zip's layout, because it reads Length and moves Position to
        /// find the trailing size.
        /// </summary>
        public static string DecompressLsPushFile(Stream inputStream, string origin)
        {
            string result = string.Empty;
            byte[] sizeBytes = new byte[5];
            Encoding[] encodings =
            {
                new UnicodeEncoding(),
                new UTF8Encoding(),
                new UTF32Encoding(),
                new ASCIIEncoding()
            };

            try
            {
                if (inputStream != null && inputStream.Length > 0L)
                {
                    byte[] content = new byte[(int)inputStream.Length + 1];
                    inputStream.Read(content, 0, (int)inputStream.Length);

                    int sizePosition = (int)(inputStream.Length - 4L);
                    inputStream.Position = sizePosition;
                    inputStream.Read(sizeBytes, 0, 4);
                    // The size must be greater than zero and less than 104857600, otherwise the
                    // ArgumentException is caught below and an empty string is returned.
                    int size = BitConverter.ToInt32(sizeBytes, 0);
                    if (size <= 0 || size >= 104857600)
                    {
                        throw new ArgumentException(StringTable.agj(-1130552427) + size.ToString());
                    }

                    byte[] decompressed = new byte[size + 100 + 1];
                    inputStream.Position = 0L;
                    // Without leaveOpen, disposing the GZip stream also closes the caller's
                    // inputStream.
                    using (var gzip = new GZipStream(inputStream, CompressionMode.Decompress))
                    {
                        ReadToBuffer(gzip, decompressed, 100);
                        gzip.Close();
                    }

                    // Tries UTF-16, UTF-8, UTF-32 and ASCII in that order, keeping the first
                    // decoding whose lowercase text contains the marker. If none matches, result
                    // holds the ASCII decoding.
                    foreach (Encoding encoding in encodings)
                    {
                        result = encoding.GetString(decompressed);
                        if (result.ToLowerInvariant().Contains(StringTable.agj(-1130552407)))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at Info with the origin appended; result stays empty if the failure came
                // before decoding.
                Logger.Info(e, StringTable.agj(-1130552392) + origin);
            }

            return result;
        }

        /// <summary>
        /// Reads at most chunkSize bytes per call until the stream reports end of data. The buffer
        /// needs room for a full chunk at the final offset: for size 250 the caller allocates 351
        /// bytes, reads land at offsets 0, 100 and 200, and the final zero-byte request at 250 ends
        /// at 350.
        /// </summary>
        private static void ReadToBuffer(Stream stream, byte[] buffer, int chunkSize)
        {
            int offset = 0;
            while (true)
            {
                int read = stream.Read(buffer, offset, chunkSize);
                if (read == 0)
                {
                    break;
                }

                offset += read;
            }
        }
    }
}
