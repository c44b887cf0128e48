/*
 * Reads bytes, characters and lines from a stream through a stack of buffered chunks. Buffer
 * pushes data back, so the next reads return it before anything new from the stream. Every read
 * method drains the stack first and refills it from the stream only when the stack reports no
 * data, one chunk of the configured size at a time. A refill that reads zero bytes ends the read.
 * The reader closes the stream on Dispose.
 */
using System;
using System.IO;
using System.Text;

namespace Ralvorix.Service.Utilities
{
    internal class RebufferableBinaryReader : IDisposable
    {
        private readonly int _bufferSize;
        private readonly Encoding _encoding;
        private readonly Stream _inputStream;
        private BinaryStreamStack _bufferedData;

        /// <summary>
        /// Defaults to UTF-8 without a byte order mark and 4096-byte chunks.
        /// </summary>
        public RebufferableBinaryReader(Stream input) : this(input, new UTF8Encoding(false)) { }

        public RebufferableBinaryReader(Stream input, Encoding encoding) : this(input, encoding, 4096) { }

        public RebufferableBinaryReader(Stream input, Encoding encoding, int bufferSize)
        {
            _inputStream = input;
            _bufferedData = new BinaryStreamStack(encoding);
            _encoding = encoding;
            _bufferSize = bufferSize;
        }

        public void Buffer(byte[] data)
        {
            _bufferedData.Push(data);
        }
        public void Buffer(string data)
        {
            _bufferedData.Push(_encoding.GetBytes(data));
        }

        public void Dispose()
        {
            _inputStream.Close();
        }

        public int Read()
        {
            var ret = -1;
            // A -1 from the stack means no byte came out, so the loop refills and tries again; -1
            // is returned only once the stream itself reads zero bytes.
            while (ret == -1)
            {
                if (!_bufferedData.HasData() && FillBuffer() == 0)
                {
                    return -1;
                }
                ret = _bufferedData.Read();
            }
            return ret;
        }

        public int Read(byte[] buffer, int index, int count)
        {
            var totalRead = 0;
            while (totalRead < count)
            {
                if (!_bufferedData.HasData() && FillBuffer() == 0)
                {
                    return totalRead;
                }

                totalRead += _bufferedData.Read(buffer, index + totalRead, count - totalRead);
            }

            return totalRead;
        }

        public int Read(char[] buffer, int index, int count)
        {
            var totalRead = 0;
            while (totalRead < count)
            {
                if (!_bufferedData.HasData() && FillBuffer() == 0)
                {
                    return totalRead;
                }

                totalRead += _bufferedData.Read(buffer, index + totalRead, count - totalRead);
            }

            return totalRead;
        }

        public byte[] ReadByteLine()
        {
            var memoryStream = new MemoryStream();

            bool hasMoreLines;
            // Appends pieces until the stack reports the line has ended; if the stream runs dry
            // first, the bytes gathered so far are returned as the last line.
            do
            {
                if (!_bufferedData.HasData() && FillBuffer() == 0)
                {
                    return memoryStream.ToArray();
                }

                var line = _bufferedData.ReadByteLine(out hasMoreLines);
                memoryStream.Write(line, 0, line.Length);
            }
            while (hasMoreLines);

            return memoryStream.ToArray();
        }

        public string ReadLine()
        {
            var data = ReadByteLine();
            return _encoding.GetString(data);
        }

        /// <summary>
        /// Returns the preamble length when the chunk starts with the encoding's preamble, else 0;
        /// with the default UTF-8 encoding the preamble is empty, so this returns 0.
        /// </summary>
        private int FillBuffer(byte[] buffer)
        {
            var preambleBytes = _encoding.GetPreamble();
            var shouldTruncate = true;
            for (var i = 0; i < preambleBytes.Length; i++)
            {
                if (preambleBytes[i] != buffer[i])
                {
                    shouldTruncate = false;
                }
            }
            if (!shouldTruncate)
            {
                return 0;
            }
            return preambleBytes.Length;
        }

        private int FillBuffer()
        {
            var buffer = new byte[_bufferSize];
            var read = _inputStream.Read(buffer, 0, buffer.Length);
            var preambleLength = FillBuffer(buffer);
            if (read - preambleLength > 0)
            {
                // A full chunk with no preamble is pushed as is; a short read or a preamble needs
                // an exact-size copy, e.g. 10 bytes read with a 3-byte preamble pushes 7 bytes.
                if (read != buffer.Length || preambleLength > 0)
                {
                    var dataWithPreambleTruncated = new byte[read - preambleLength];
                    System.Buffer.BlockCopy(buffer, preambleLength, dataWithPreambleTruncated, 0, read - preambleLength);
                    _bufferedData.Push(dataWithPreambleTruncated);
                }
                else
                {
                    _bufferedData.Push(buffer);
                }

            }
            // Returns the raw count read, preamble included, so callers stop only when the stream
            // yields nothing.
            return read;
        }
    }
}
