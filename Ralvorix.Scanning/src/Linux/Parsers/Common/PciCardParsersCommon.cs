/*
 * Turns `lspci -vm` or `pciconf -lv` output into card objects of the requested type, then keeps
 * only the cards whose class text fits that type. The lspci path splits the output into
 * blank-line-separated blocks. The pciconf path finds records with a regex on each `@pci` marker
 * and slices the text between one match start and the next. In both paths the card's class is
 * lowercased and must equal a whole entry in the fixed graphics or sound list. A pciconf failure
 * is logged and gives an empty list; the lspci path has no such guard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers.Common
{
    public class PciCardParsersCommon : IPciCardParsersCommon
    {
        #region Public Methods

        public List<T> ParsePciCardsFromLspciVm<T>(string commandResult) where T : ILinuxPciCard, new()
        {
            // A blank line separates device blocks. RemoveEmptyEntries drops any empty pieces,
            // such as those made by extra blank lines.
            List<string> pciCardsStrings = commandResult.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            var pciCards = new List<T>();

            foreach (string pciCardsString in pciCardsStrings)
            {
                List<string> lines = pciCardsString.Split('\n').ToList();

                // Fields are looked up by label within one block. "Device:" is read twice, once
                // with an extra argument for Name and once plain for DeviceId.
                var pciCard = new T
                {
                    Name = lines.FindValue("Device:", ':', 1),
                    Manufacturer = lines.FindValue("Vendor:", ':'),
                    SubsystemName = lines.FindValue("SDevice:", ':'),
                    SubsystemManufacturer = lines.FindValue("SVendor:", ':'),
                    Type = lines.FindValue("Class:", ':'),
                    DeviceId = lines.FindValue("Device:", ':')
                };

                pciCards.Add(pciCard);
            }

            // This compares exact types, so a subclass of a card type falls through to the final
            // branch.
            if (typeof(T) == typeof(LinuxGraphicsCard))
            {
                // The match is on the whole lowercased string: "VGA compatible controller" becomes
                // "vga compatible controller", which is kept.
                return pciCards.Where(e => GetGraphicsCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
            }

            if (typeof(T) == typeof(LinuxSoundCard))
            {
                return pciCards.Where(e => GetSoundCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
            }

            // Any other card type gets the cards whose class is in neither list, so a device never
            // lands in two result sets.
            return pciCards.Where(e => !GetGraphicsCardTypes().Contains(e.Type.ToLowerInvariant())
                                       && !GetSoundCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
        }

        public List<T> ParsePciCardsFromPciconfLv<T>(string commandResult) where T : ILinuxPciCard, new()
        {
            try
            {
                // Each string starts at the "pci" text just after an '@' and runs up to the next
                // device's marker.
                IEnumerable<string> matches = GetMatches(commandResult);
                var pciCards = new List<T>();

                foreach (string match in matches)
                {
                    List<string> lines = match.Split('\n').ToList();
                    var pciCard = new T
                    {
                        Manufacturer = lines.FindValue("vendor     = ", '=', 0, true).Trim('\''),
                        Name        = lines.FindValue("device     = ", '=', 0, true).Trim('\''),
                        Type        = lines.FindValue("class      = ", '=', 0, true),
                        DeviceId    = ParseIdFromLine(lines[0])
                    };

                    pciCards.Add(pciCard);
                }

                if (typeof(T) == typeof(LinuxGraphicsCard))
                {
                    return pciCards.Where(e => GetGraphicsCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
                }

                if (typeof(T) == typeof(LinuxSoundCard))
                {
                    return pciCards.Where(e => GetSoundCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
                }

                return pciCards.Where(e => !GetGraphicsCardTypes().Contains(e.Type.ToLowerInvariant())
                                           && !GetSoundCardTypes().Contains(e.Type.ToLowerInvariant())).ToList();
            }
            catch (Exception ex)
            {
                // A regex timeout (200 ms) or any other parse error ends up here, so callers get
                // an empty list rather than an exception.
                Logger.LogSection(LogSection.LinuxParsers, LogLevel.Error, "Parsing pci cards error: " + ex.GetInnermostExceptionMessage(string.Empty));
                return new List<T>();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A new list is built on every call. It holds both the lspci spellings and the pciconf
        /// spelling so that one check serves both parsers.
        /// </summary>
        private static List<string> GetGraphicsCardTypes()
        {
            return new List<string>
            {
                // Lspci
                "vga compatible controller",
                "display controller",
                "display controller vga-compatible controller",
                "display controller 3d-controller",
                "3d-controller",

                // Pciconf -lv
                "display"
            };
        }

        private static List<string> GetSoundCardTypes()
        {
            return new List<string>
            {
                // Pciconf -lv
                "s3dpcidev",
                "ossinitialize",
                "pcidevices"
            };
        }

        private static IEnumerable<string> GetMatches(string commandResult)
        {
            var matches = new List<string>();
            // The lookbehind keeps '@' out of the match. '.' does not cross '\n', so each match is
            // a single line.
            const string deviceStart = "(?<=@)pci.+";
            const RegexOptions regexOptions = RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Multiline;
            MatchCollection matchCollection = Regex.Matches(commandResult, deviceStart, regexOptions, TimeSpan.FromMilliseconds(200));
            for (int i = 0; i < matchCollection.Count; i++)
            {
                // A record ends one character before the next match start, which is that match's
                // '@'. For example, with matches at 1 and 50, the end index is 48. The last record
                // ends one character short of the text's end.
                int endIndex = i != matchCollection.Count - 1 ? matchCollection[i + 1].Index - 1 : commandResult.Length - 1;
                int startIndex = matchCollection[i].Index;
                // The difference is used as a length, so the character at endIndex is excluded: 48
                // - 1 = 47 characters, covering indexes 1 to 47.
                int endMatch = endIndex - startIndex;
                matches.Add(commandResult.Substring(startIndex, endMatch));
            }

            return matches;
        }

        /// <summary>
        /// For "pci0:1:0:0:       class=...", IndexOf('@') is -1 and the first space is at 11, so
        /// Substring(0, 11) gives "pci0:1:0:0:".
        /// </summary>
        private static string ParseIdFromLine(string line)
        {
            // Sample line:  name=
            // @pci0:1:0:0:       class=0x030000 card=0x001a8086 chip=0x590c8086 rev=0x00 hdr=0x00
            int startIndex = line.IndexOf('@');
            // The id ends at the first space or tab, whichever comes first.
            int endIndex = line.IndexOfAny(new[] { ' ', '\t' });
            string resultString = line.Substring(startIndex + 1, endIndex - startIndex - 1);
            return resultString;
        }

        #endregion
    }
}
