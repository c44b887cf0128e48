using System;

namespace Ralvorix.Service.Utilities.Converters
{
    /// <summary>
    /// Least significant byte first; the counterpart of the big-endian readers.
    /// </summary>
    public static class LittleEndianBitConverter
    {
        /// <summary>
        /// Converts bytes to an Uint32 integer
        /// </summary>
        /// <param name="bytes">
        /// The bytes to get integer value from
        /// </param>
        /// <param name="start">
        /// Starting index
        /// </param>
        /// <returns>
        /// An unsigned integer from the bytes array
        /// </returns>
        public static uint ToUInt(byte[] bytes, int start = 0)
        {
            const int length = 4; // Int32

            uint value = 0;

            // Walks from the highest index down so bytes[start + 3] ends in the top byte, e.g.
            // {0x02,0x01,0,0} gives 258.
            for (int i = length - 1; i >= 0; i--)
            {
                value <<= 8;
                value |= bytes[i + start];
            }

            return value;
        }

        /// <summary>
        /// Byte at start is the low byte; the result always fits in 16 bits, so Convert.ToUInt16
        /// cannot overflow.
        /// </summary>
        public static ushort ToUShort(byte[] bytes, int start = 0) =>
            Convert.ToUInt16((bytes[start + 1] << 8) | bytes[start]);
    }
}
