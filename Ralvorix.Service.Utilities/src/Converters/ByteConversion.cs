using System;
using System.Linq;

namespace Ralvorix.Service.Utilities.Converters
{
    /// <summary>
    /// Converts using powers of 1024, so 1 KB is 1024 bytes.
    /// </summary>
    public static class ByteConversion
    {
        /// <summary>
        /// Enums representing the different size units
        /// </summary>
        public enum SizeUnits
        {
            Byte, KB, MB, GB, TB, PB, EB, ZB, YB
        }

        /// <summary>
        /// The conversion method from Byte to other Units
        /// </summary>
        /// <param name="value">The original size in bytes</param>
        /// <param name="unit">The unit type to convert to</param>
        /// <returns>Returns the size in the provided unit type</returns>
        public static decimal ConvertByteToSize(this decimal value, SizeUnits unit)
        {
            // Math.Pow returns a double. Casting it to decimal overflows for units above EB:
            // 1024^9 is more than decimal's maximum of about 7.9e28. Example: 1048576 bytes with
            // unit MB gives 1.
            return (value / (decimal)Math.Pow(1024, (int)unit));
        }

        /// <summary>
        /// The conversion method for the Byte
        /// </summary>
        /// <param name="value">The original size in unit type</param>
        /// <param name="unit">The specified unit type for provided value</param>
        /// <returns>Returns the Byte value for the provided unit type</returns>
        public static decimal ConvertSizeToByte(this decimal value, SizeUnits unit)
        {
            // Example: 2 with unit GB gives 2 × 1073741824 = 2147483648 bytes.
            return (value * (decimal)Math.Pow(1024, (int)unit));
        }
    }
}
