/*
 * Converts MAC address text to upper-case hex pairs joined by em.arv(815509199), returning null
 * when it cannot. Convert meets the IConverter contract by calling the static ConvertMac.
 * ConvertMac applies the same steps as MacAddressCleaner.Convert, using one static converter
 * shared by all callers.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Converters.Strings;

namespace Ralvorix.Service.Utilities.MacAddresses
{
    public class MacAddressConverter : IConverter<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly IConverter<string> converter = new DelimitedValuesConverter(':', new PadLeadingCharacterConverter('0', 2));

        public string Convert(string macAddress)
        {
            return ConvertMac(macAddress);
        }

        public static string ConvertMac(string macAddress)
        {

            if (macAddress == null)
            {
                return null;
            }

            // Six characters are read as raw bytes: each is cast to byte and written as two hex
            // digits.
            if (macAddress.Length == 6)
            {
                macAddress = string.Join(em.arv(815509199), macAddress.Select(c => ((byte)c).ToString("X2") ));
            }
            macAddress = macAddress.Trim();
            macAddress = macAddress.Replace('.', ':').Replace(' ', ':').Replace('-', ':');

            macAddress = converter.Convert(macAddress);
            // A 12-digit string with no ':' is cut into six pairs, e.g. 001A2B3C4D5E gives 00, 1A,
            // 2B, 3C, 4D, 5E joined by the separator. Otherwise the text must already be 17 chars
            // with ':' at index 2, or null is returned.
            if (macAddress.Length == 12 && !macAddress.Contains(':'))
            {
                macAddress = macAddress.Substring(0, 2) + em.arv(815509199) + macAddress.Substring(2, 2) + em.arv(815509199) + macAddress.Substring(4, 2) + em.arv(815509199) + macAddress.Substring(6, 2) + em.arv(815509199) + macAddress.Substring(8, 2) + em.arv(815509199) + macAddress.Substring(10, 2);
            }
            else if (macAddress.Length != 17 || macAddress[2] != ':')
            {
                return null;
            }

            return macAddress.ToUpperInvariant();
        }

    }
}
