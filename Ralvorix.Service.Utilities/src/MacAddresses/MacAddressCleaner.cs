/*
 * Normalizes MAC address text to six upper-case hex pairs joined by em.arv(815509199), or returns
 * null when the text cannot take that shape. A six-character input is first read as raw bytes.
 * Then '.', ' ' and '-' become ':', the shared converter reworks the colon-delimited parts, and a
 * bare 12-digit result is split into pairs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Converters.Strings;

namespace Ralvorix.Service.Utilities.MacAddresses
{
    public class MacAddressCleaner
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IConverter<string> converter = new DelimitedValuesConverter(':', new PadLeadingCharacterConverter('0', 2));

        public string Convert(string macAddress)
        {
            if (macAddress == null)
            {
                return null;
            }
            // Each char is cast to byte and written as two hex digits, so a char with code 0x0A
            // gives "0A"; codes above 255 lose their high byte.
            if (macAddress.Length == 6)
            {
                macAddress = string.Join(em.arv(815509199), macAddress.Select(c => ((byte) c).ToString("X2")));
            }
            macAddress = macAddress.Trim();

            macAddress = macAddress.Replace('.', ':').Replace(' ', ':').Replace('-', ':');

            macAddress = this.converter.Convert(macAddress);
            // Otherwise only a 17-char result with ':' at index 2 passes; every other length
            // returns null.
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
