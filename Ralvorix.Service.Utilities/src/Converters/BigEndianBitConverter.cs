namespace Ralvorix.Service.Utilities.Converters
{
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Easy bit conversions with BigEndian Encoding
    /// </summary>
    public class BigEndianBitConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BigEndianBitConverter"/> class.
        /// </summary>
        public BigEndianBitConverter()
        {
        }

        /// <summary>
        /// Gets a string from a bytes
        /// </summary>
        /// <param name="bytes">
        /// The bytes to convert to a string
        /// </param>
        /// <returns>
        /// The string from bytes
        /// </returns>
        /// <seealso cref="BytesFromString(string)"/>
        public static string StringFromBytes(byte[] bytes)
        {
            // A null array throws here on bytes.Length.
            return StringFromBytes(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Gets a string from a bytes
        /// </summary>
        /// <param name="bytes">
        /// The bytes to convert
        /// </param>
        /// <param name="start">
        /// Starting offset
        /// </param>
        /// <param name="length">
        /// Length of the copy
        /// </param>
        /// <returns>
        /// Converted string
        /// </returns>
        /// <seealso cref="BytesFromString(string)"/>
        public static string StringFromBytes(byte[] bytes, int start, int length)
        {
            var sb = new StringBuilder();

            // Each byte maps to the char with the same code (0 to 255); no text encoding is
            // applied, so multi-byte UTF-8 is not decoded.
            for (var i = start; i < start + length; i++)
            {
                sb.Append((char)bytes[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets bytes from a string
        /// </summary>
        /// <param name="s">
        /// The string to convert
        /// </param>
        /// <returns>
        /// stringified array of bytes
        /// </returns>
        /// <seealso cref="StringFromBytes(byte[])"/>
        public static byte[] BytesFromString(string s)
        {
            // Each char is cut to its low byte, so chars above 255 lose data and do not round-trip
            // through StringFromBytes.
            return s.Select(x => (byte)x).ToArray();
        }

        /// <summary>
        /// Converts bytes to an int
        /// </summary>
        /// <param name="bytes">
        /// The bytes to get integer value from
        /// </param>
        /// <param name="start">
        /// Starting index
        /// </param>
        /// <returns>
        /// An integer from the bytes
        /// </returns>
        /// <seealso cref="GetBytes(int)"/>
        public static int ToInt(byte[] bytes, int start = 0)
        {
            // Reads exactly four bytes from start; fewer than start + 4 bytes throws
            // IndexOutOfRangeException.
            const int length = 4; // Int32

            var value = 0;

            for (var i = 0; i < length; i++)
            {
                // Most significant byte first, e.g. {0x00,0x00,0x01,0x02} gives 258.
                value <<= 8;
                // Byte values are never negative, so no sign bits leak in; the final shift puts
                // the top byte into the sign bit, e.g. 0xFF first gives a negative int.
                value |= bytes[i + start];
            }

            return value;
        }

        /// <summary>
        /// Gets big endian bytes from an int
        /// </summary>
        /// <param name="value">
        /// The int number to convert to bytes
        /// </param>
        /// <returns>
        /// bytestream array of the number
        /// </returns>
        /// <seealso cref="ToInt(byte[], int)"/>
        public static byte[] GetBytes(int value)
        {
            const int Length = 4;

            var bytes = new byte[Length];

            // Fills from the last index so the lowest byte lands at the end, e.g. 258 gives
            // {0,0,1,2}.
            for (var i = Length - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                // Arithmetic shift on a signed value; only the low 8 bits are kept by each cast,
                // so negatives still encode correctly.
                value >>= 8;
            }

            return bytes;
        }

        /// <summary>
        /// Converts bytes in Big Endian to a uint
        /// </summary>
        /// <param name="bytes">
        /// The bytes to convert to a uint
        /// </param>
        /// <param name="start">
        /// The start index to convert
        /// </param>
        /// <returns>
        /// The uint converted from a Big Endian stream
        /// </returns>
        /// <seealso cref="GetBytes(uint)"/>
        public static uint ToUInt(byte[] bytes, int start = 0)
        {
            const int length = 4; // Int32

            uint value = 0;

            for (var i = 0; i < length; i++)
            {
                value <<= 8;
                value |= bytes[i + start];
            }

            return value;
        }

        /// <summary>
        /// Gets bytes from unsigned int in Big Endian 
        /// </summary>
        /// <param name="value">
        /// unsigned int to convert to bytes
        /// </param>
        /// <returns>
        /// byrestream array of byte encode byte stream
        /// </returns>
        /// <seealso cref="ToUInt(byte[], int)"/>
        public static byte[] GetBytes(uint value)
        {
            const int Length = 4;

            var bytes = new byte[Length];

            for (var i = Length - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }

            return bytes;
        }

        /// <summary>
        /// converts byte stream to signed short in BigEndian encoding
        /// </summary>
        /// <param name="bytes">
        /// byte stream to convert 
        /// </param>
        /// <param name="start">
        /// Starting index to convert
        /// </param>
        /// <returns>
        /// Converted int from the byte stream
        /// </returns>
        /// <seealso cref="GetBytes(short)"/>
        public static short ToShort(byte[] bytes, int start = 0)
        {
            const int length = 2; // Int16

            short value = 0;

            for (var i = 0; i < length; i++)
            {
                value <<= 8;
                // A null array yields 0 instead of throwing; the other readers here have no such
                // check.
                if (bytes != null)
                {
                    // The byte is widened to int, OR-ed, then narrowed back to short by the
                    // compound operator.
                    value |= bytes[i + start];
                }
            }

            return value;
        }

        /// <summary>
        /// Converts a signed int in BigEndian to a byte stream
        /// </summary>
        /// <param name="value">
        /// Integer to convert to byte stream
        /// </param>
        /// <returns>
        /// byte stream
        /// </returns>
        /// <seealso cref="ToShort(byte[], int)"/>
        public static byte[] GetBytes(short value)
        {
            const int Length = 2;

            var bytes = new byte[Length];

            for (var i = Length - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }

            return bytes;
        }

        /// <summary>
        /// Converts byte stream to unsigned short in BigEndian encoding
        /// </summary>
        /// <param name="bytes">
        /// byte stream to convert 
        /// </param>
        /// <param name="start">
        /// Starting index to convert
        /// </param>
        /// <returns>
        /// Converted int from the byte stream
        /// </returns>
        /// <seealso cref="GetBytes(ushort)"/>
        public static ushort ToUShort(byte[] bytes, int start = 0)
        {
            const int length = 2; // Int16

            ushort value = 0;

            for (var i = 0; i < length; i++)
            {
                value <<= 8;
                // Two bytes, high byte first, e.g. {0x01,0x02} gives 258.
                value |= bytes[i + start];
            }

            return value;
        }

        /// <summary>
        /// Converts an unsigned int in BigEndian to a byte stream
        /// </summary>
        /// <param name="value">
        /// Integer to convert to byte stream
        /// </param>
        /// <returns>
        /// byte stream
        /// </returns>
        /// <seealso cref="ToUShort(byte[], int)"/>
        public static byte[] GetBytes(ushort value)
        {
            const int Length = 2;

            var bytes = new byte[Length];

            for (var i = Length - 1; i >= 0; i--)
            {
                bytes[i] = (byte)value;
                value >>= 8;
            }

            return bytes;
        }
    }
}
