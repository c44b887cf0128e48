/*
 * Converts enum values to and from text: values become the text of their Description attribute,
 * and strings become enum values by name.
 */
using System.ComponentModel;
using System.Reflection;

namespace Ralvorix.Service.Utilities
{
    public static class EnumHelper
    {
        public static string GetDescription<T>(this T value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            FieldInfo fi = value.GetType().GetField(value.ToString());

            if (fi == null)
            {
                // A flags combination such as "A, B" names no single field, so it falls back to
                // ToString.
                return value.ToString();
            }

            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length < 1)
            {
                return value.ToString();
            }

            return attributes[0].Description;
        }

        public static T ParseEnum<T>(this string value)
        {
            // Matching ignores case.
            return (T)System.Enum.Parse(typeof(T), value, true);
        }
    }
}
