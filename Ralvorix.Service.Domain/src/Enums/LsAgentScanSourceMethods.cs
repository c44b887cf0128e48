/*
 * Extension that returns the text of an LsAgentScanSource member's DescriptionAttribute, found by
 * reflection on the field named by ToString, or the member name itself when no attribute is
 * present.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public static class LsAgentScanSourceMethods
    {
        public static string GetDescription(this LsAgentScanSource enumValue)
        {
            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            if(attributes.Length == 0)
            {
                return enumValue.ToString();
            }

            // Only the first attribute is read, and inherited attributes are excluded by the false
            // argument.
            return attributes[0].Description;
        }

    }
}
