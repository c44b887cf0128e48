/*
 * String helpers that return an empty string or zero for null input instead of throwing, plus a
 * generic cast for database values that maps null and DBNull to the type's default.
 */
using System;
using System.Xml;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public static class StringExtensions
    {
        /// <summary>
        /// For example, "  abc " gives "abc".
        /// </summary>
        public static string Trimm(this string value)
        {
            if (value == null)
                return "";
            return value.Trim();
        }

        /// <summary>
        /// 0 when the value is null or not a whole number.
        /// </summary>
        public static int AsInt32(this string value)
        {
            return int.TryParse(value, out var result) ? result : 0;
        }

        /// <summary>
        /// Whether the value is an IPv4 or IPv6 address.
        /// </summary>
        public static bool AsIP(this string value)
        {
            return System.Net.IPAddress.TryParse(value ?? string.Empty, out _);
        }

        /// <summary>
        /// Escapes characters not allowed in XML names as _xHHHH_ sequences, so "a b" becomes
        /// "a_x0020_b"; XMLDecode reverses this.
        /// </summary>
        public static string XMLEncode(this string value)
        {
            if (value == null)
                return "";
            return XmlConvert.EncodeName(value);
        }

        public static string XMLDecode(this string value)
        {
            if (value == null)
                return "";
            return XmlConvert.DecodeName(value);
        }

        /// <summary>
        /// The cast unboxes, so the boxed type must match T exactly. A boxed int read as long
        /// throws, is logged, and gives default(T).
        /// </summary>
        public static T FixDbNull<T>(object o)
        {
            try
            {
                if (o == null || o is DBNull)
                    return default(T);
                else
                    return (T)o;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return default(T);
            }
        }
    }
}
