using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// The byte chunks RebufferableBinaryReader holds: the chunk pushed last is read first, and a
    /// chunk is dropped once it is read to its end.
    /// </summary>
    internal class BinaryStreamStack
    {
        private readonly Stack<MemoryStream> _streams = new Stack<MemoryStream>();
        private readonly Decoder _decoder;

        /// <summary>
        /// A "\r" that ended the chunks in ReadByteLine; the next call decides whether it was half
        /// of a line break.
        /// </summary>
        private bool _pendingCarriageReturn;

        public BinaryStreamStack(Encoding encoding)
        {
            _decoder = encoding.GetDecoder();
        }

        public void Push(byte[] data)
        {
            _streams.Push(new MemoryStream(data, false));
        }

        public bool HasData()
        {
            return Top() != null;
        }

        /// <summary>
        /// The next byte, or -1 when no chunk holds data.
        /// </summary>
        public int Read()
        {
            var top = Top();
            return top == null ? -1 : top.ReadByte();
        }

        /// <summary>
        /// Reads from the top chunk only, so fewer bytes than asked may come back.
        /// </summary>
        public int Read(byte[] buffer, int index, int count)
        {
            var top = Top();
            return top == null ? 0 : top.Read(buffer, index, count);
        }

        public int Read(char[] buffer, int index, int count)
        {
            var top = Top();
            if (top == null)
            {
                return 0;
            }

            var bytes = new byte[count];
            var read = top.Read(bytes, 0, count);
            return _decoder.GetChars(bytes, 0, read, buffer, index);
        }

        /// <summary>
        /// Reads up to the next "\n" and returns the bytes before it, without a "\r" that ends
        /// them. hasMoreLines is true when the chunks ran out first, so the line goes on in data
        /// not yet pushed.
        /// </summary>
        public byte[] ReadByteLine(out bool hasMoreLines)
        {
            var line = new MemoryStream();
            if (_pendingCarriageReturn)
            {
                _pendingCarriageReturn = false;
                line.WriteByte((byte)'\r');
            }

            hasMoreLines = true;
            MemoryStream top;
            while ((top = Top()) != null)
            {
                int value;
                while ((value = top.ReadByte()) != -1)
                {
                    if (value == '\n')
                    {
                        hasMoreLines = false;
                        var bytes = line.ToArray();
                        var length = bytes.Length > 0 && bytes[bytes.Length - 1] == '\r' ? bytes.Length - 1 : bytes.Length;
                        var result = new byte[length];
                        System.Buffer.BlockCopy(bytes, 0, result, 0, length);
                        return result;
                    }

                    line.WriteByte((byte)value);
                }
            }

            if (line.Length > 0 && line.GetBuffer()[line.Length - 1] == '\r')
            {
                _pendingCarriageReturn = true;
                line.SetLength(line.Length - 1);
            }

            return line.ToArray();
        }

        private MemoryStream Top()
        {
            while (_streams.Count > 0 && _streams.Peek().Position >= _streams.Peek().Length)
            {
                _streams.Pop();
            }

            return _streams.Count > 0 ? _streams.Peek() : null;
        }
    }
}
