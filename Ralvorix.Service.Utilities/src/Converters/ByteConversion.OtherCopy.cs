/*
 * Converts decimal byte counts to and from larger binary units, where each SizeUnits step is a
 * factor of 1024.
 */
using System;

namespace Ralvorix.Service.Utilities.Converters
{
    public static class ByteConversion
    {
        public enum SizeUnits
        {
            Byte,
            KB,
            MB,
            GB,
            TB,
            PB,
            EB,
            ZB,
            YB
        }

        public static decimal ConvertByteToSize(this decimal value, SizeUnits unit)
        {
            // The unit's ordinal is the exponent, so 2048 bytes in KB is 2048 / 1024^1 = 2.
            // Math.Pow works in double before the cast to decimal.
            return value / (decimal) Math.Pow(1024, (int) unit);
        }

        public static decimal ConvertSizeToByte(this decimal value, SizeUnits unit)
        {
            return value * (decimal) Math.Pow(1024, (int) unit);
        }
    }
}
