/*
 * Rejects system profiler output that reports a data type as not applicable, by throwing
 * MacException.
 */
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Mac
{
    public class MacCommandValidators
    {
        public void ValidateSystemProfilerDataTypeCommand(string result, string dataType)
        {
            // The ordinal search matches only this exact casing. The message quotes the data type
            // and a 20-character slice of the result, with newlines flattened and the phrase
            // removed.
            if (result.IndexOf("Not applicable to this Mac", System.StringComparison.Ordinal) >= 0)
                throw new MacException("Applicable results has not data type " + dataType + " and result is " + MyStrings.Left(result.Replace('\n', ' ').Replace("Not applicable to this Mac", string.Empty), 20) + ".");
        }
    }
}
