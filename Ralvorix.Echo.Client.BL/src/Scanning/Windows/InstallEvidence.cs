/*
 * Picks a local file path from an icon path and an uninstall command line. ResolveProbeFile tries
 * the normalized icon path first and falls back to the executable named in the command. Each
 * candidate has forward slashes turned into backslashes and must pass IsUsableFilePath, otherwise
 * null is returned.
 */
using System;

namespace Ralvorix.Echo.Client.BL.Scanning.Windows
{
    public static class InstallEvidence
    {
        public static string ResolveProbeFile(string displayIcon, string uninstallString)
        {
            var fromIcon = ToBackslashes(NormalizeIconPath(displayIcon));
            if (IsUsableFilePath(fromIcon))
            {
                return fromIcon;
            }

            var fromUninstall = ToBackslashes(ExtractExecutable(uninstallString));
            return IsUsableFilePath(fromUninstall) ? fromUninstall : null;
        }

        private static string ToBackslashes(string path) => path?.Replace('/', '\\');

        private static string NormalizeIconPath(string displayIcon)
        {
            if (string.IsNullOrWhiteSpace(displayIcon))
            {
                return null;
            }

            var value = displayIcon.Trim();

            if (value.StartsWith("\""))
            {
                // closing > 1 rejects both an unclosed quote (IndexOf gives -1) and empty quotes.
                // Anything after the closing quote, such as ",0", is dropped.
                var closing = value.IndexOf('"', 1);
                return closing > 1 ? StripIconIndex(value.Substring(1, closing - 1).Trim()) : null;
            }

            return StripIconIndex(value);
        }

        // "Foo.exe,0" references icon group 0 inside the module; the file is
        // "Foo.exe". Only strip when what follows the comma is numeric.
        private static string StripIconIndex(string path)
        {
            var comma = path.LastIndexOf(',');
            // Negative indexes parse too, so "C:\a.dll,-101" becomes "C:\a.dll".
            if (comma > 1 && int.TryParse(path.Substring(comma + 1).Trim(), out _))
            {
                path = path.Substring(0, comma);
            }

            return path.Trim();
        }

        private static string ExtractExecutable(string uninstallString)
        {
            if (string.IsNullOrWhiteSpace(uninstallString))
            {
                return null;
            }

            var value = uninstallString.Trim();
            // Any mention of msiexec, anywhere in the command and in any case, yields no
            // candidate.
            if (value.IndexOf("msiexec", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return null;
            }

            if (value.StartsWith("\""))
            {
                var closing = value.IndexOf('"', 1);
                return closing > 1 ? value.Substring(1, closing - 1).Trim() : null;
            }

            var start = 0;
            while (true)
            {
                var exeIndex = value.IndexOf(".exe", start, StringComparison.OrdinalIgnoreCase);
                if (exeIndex < 0)
                {
                    return null;
                }

                var end = exeIndex + 4;
                if (end == value.Length || value[end] == ' ' || value[end] == '\t' || value[end] == '"')
                {
                    return value.Substring(0, end).Trim();
                }

                start = end;
            }
        }

        /// <summary>
        /// Accepts only drive-absolute paths such as "C:\x\a.exe". Network paths, relative paths
        /// and a bare "C:" fail. The last segment needs a dot that is neither its first nor its
        /// last character, so "C:\x\.cfg" and "C:\x\tool" fail.
        /// </summary>
        private static bool IsUsableFilePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            if (path.StartsWith(@"\\") || path.StartsWith("//"))
            {
                return false;
            }

            if (path.Length < 3 || path[1] != ':' || path[2] != '\\')
            {
                return false;
            }

            var lastSeparator = path.LastIndexOf('\\');
            var fileName = lastSeparator >= 0 ? path.Substring(lastSeparator + 1) : path;
            var dot = fileName.LastIndexOf('.');
            return dot > 0 && dot < fileName.Length - 1;
        }
    }
}
