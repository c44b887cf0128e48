/*
 * Stateless helpers that turn raw macOS command output into the values the scanners use:
 * line-based path lists, application names, Safari lookups, duplicate checks and system profiler
 * XML. ParseSystemProfilerDataType cuts the output at the XML start marker and loads it without
 * external resolution. TranslateKeysAndValues then renames each value element after the key before
 * it and replaces string values through the ResourceBundle, before the wanted elements are
 * returned. The line parsers split on '\n' and trim each line, so a '\r' left by CRLF output is
 * removed as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// Mac scanning output parsers.
    /// </summary>
    public static class MacParser
    {
        /// <summary>
        /// Expects a header line first: the trailing newlines are cut, the first line is dropped
        /// and the rest are trimmed. For example, lines 'header', ' a ', ' b ' give ['a', 'b'].
        /// Empty input gives an empty list, because Split always yields one element to remove.
        /// </summary>
        public static List<string> ParseArchitectureFromFileInfoCommand(string commandResult)
        {
            var lines = commandResult.TrimEnd('\n').Split('\n').ToList();
            lines.RemoveAt(0);
            return lines.Select(x => x.Trim()).ToList();
        }

        /// <summary>
        /// Picks the first Safari .app bundle path from Spotlight output.
        /// </summary>
        public static string SelectSafariAppPath(string mdfindOutput)
        {
            if (string.IsNullOrWhiteSpace(mdfindOutput))
            {
                return string.Empty;
            }

            // Blank lines are dropped and the first path ending with the suffix, ignoring case,
            // wins; no match gives an empty string, never null.
            var paths = mdfindOutput.Split('\n').Select(p => p.Trim()).Where(p => !string.IsNullOrWhiteSpace(p)).ToList();
            if (paths.Count == 0)
            {
                return string.Empty;
            }

            return paths.FirstOrDefault(p => p.CaseInsensitiveEndsWith(Utf8Replace.EncodedStrings.E23)) ?? string.Empty;
        }

        /// <summary>
        /// Returns true when the applications list already contains Safari, identified by its name or its path.
        /// </summary>
        public static bool ContainsSafari(IEnumerable<MacApplication> applications)
        {
            // A null list and null entries count as no match; an app matches on an exact name,
            // ignoring case, or on a path suffix.
            return applications != null && applications.Any(app =>
            {
                if (app == null)
                {
                    return false;
                }

                if (app.SoftwareUni?.SoftwareName != null && app.SoftwareUni.SoftwareName.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E26))
                {
                    return true;
                }

                return app.Path != null && app.Path.CaseInsensitiveEndsWith(Utf8Replace.EncodedStrings.E25);
            });
        }

        /// <summary>
        /// Parses a newline-separated list of file paths.
        /// Trims whitespace and skips empty lines.
        /// </summary>
        public static List<string> ParseApplicationPaths(string listing)
        {
            if (string.IsNullOrWhiteSpace(listing))
            {
                return new List<string>();
            }

            // Trim also removes a '\r' left by CRLF line endings: 'a' followed by CR LF, a blank
            // line and ' b ' gives ['a', 'b'].
            return listing.Split('\n')
                .Select(l => l.Trim())
                .Where(l => !string.IsNullOrWhiteSpace(l))
                .ToList();
        }

        /// <summary>
        /// Extracts the bundle display name from an `.app` path; strips a trailing `.app`.
        /// </summary>
        public static string GetApplicationNameFromPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            // Trailing slashes are removed first, so a path ending in '/' still yields its last
            // segment; for example, '/X/Foo/' gives 'Foo'. A path with no slash is taken whole,
            // because LastIndexOf returns -1 and the substring starts at 0.
            var trimmed = path.Trim().TrimEnd('/');
            var name = trimmed.Substring(trimmed.LastIndexOf('/') + 1);
            // When the name ends with the suffix checked here, ignoring case, its last four
            // characters are cut.
            if (name.CaseInsensitiveEndsWith(Utf8Replace.EncodedStrings.E22))
            {
                name = name.Substring(0, name.Length - 4);
            }

            return name;
        }

        /// <summary>
        /// True when an app with the same path or same display name already exists.
        /// </summary>
        public static bool ContainsApplication(IEnumerable<MacApplication> applications, MacApplication candidate)
        {
            // A path match is tried before a name match. Each comparison needs both sides
            // non-empty and ignores case, so two apps that both lack a path or a name never match
            // on that field.
            return applications != null && candidate != null && applications.Any(existing =>
            {
                if (existing == null)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(existing.Path) && !string.IsNullOrEmpty(candidate.Path) && existing.Path.CaseInsensitiveEquals(candidate.Path))
                {
                    return true;
                }

                var existingName = existing.SoftwareUni?.SoftwareName;
                var candidateName = candidate.SoftwareUni?.SoftwareName;
                return !string.IsNullOrEmpty(existingName) && !string.IsNullOrEmpty(candidateName) && existingName.CaseInsensitiveEquals(candidateName);
            });
        }

        public static XmlNodeList ParseSystemProfilerDataType(string result, ResourceBundle resourceBundle)
        {
            // Invalid characters are not rejected, and a DOCTYPE is skipped instead of failing the
            // load.
            var readerSettings = new XmlReaderSettings
            {
                CheckCharacters = false,
                DtdProcessing = DtdProcessing.Ignore
            };

            //split the string at the xml header as the output from the terminal may have some other text before the xml start tag
            var xmlStartIndex = result.IndexOf(Utf8Replace.EncodedStrings.E49, StringComparison.Ordinal);
            // Holds the length from the marker to the end of the output, which Substring uses as
            // its count. If the marker is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            var xmlEndIndex = result.Length - xmlStartIndex;
            var xmlTemp = result.Substring(xmlStartIndex, xmlEndIndex);
            xmlTemp = MyStrings.Replace(xmlTemp, Utf8ReplaceDeprecated.EncodedStrings.E19, Utf8ReplaceDeprecated.EncodedStrings.E20);

            var doc = new XmlDocument();
#pragma warning disable S2755 // Restoring Xml External Resource Resolution to default to mitigate XML Entity Expansion(XXE) Injection vulnerability
            // A null resolver stops the document from fetching external resources during Load.
            doc.XmlResolver = null;
#pragma warning restore S2755 // Restoring Xml External Resource Resolution to default to mitigate XML Entity Expansion(XXE) Injection vulnerability

#pragma warning disable S2755 // Restoring Xml External Resource Resolution to default to mitigate XML Entity Expansion(XXE) Injection vulnerability

            doc.XmlResolver = null;
#pragma warning restore S2755 // Restoring Xml External Resource Resolution to default to mitigate XML Entity Expansion(XXE) Injection vulnerability
            var xmlReader = new StringReader(xmlTemp);
            doc.Load(XmlReader.Create(xmlReader, readerSettings));

            // Renaming and translation run on the whole document before the element lookup, so the
            // returned nodes carry the new names and translated text.
            TranslateKeysAndValues(doc, resourceBundle);

            return doc.GetElementsByTagName(Utf8Replace.EncodedStrings.E51);
        }

        private static void TranslateKeysAndValues(XmlDocument doc, ResourceBundle resourceBundle)
        {
            // The next sibling of each key node is renamed after the key text, which is trimmed,
            // has spaces turned into underscores and loses leading underscores. Example: key '
            // _cpu type ' becomes '_cpu type', then '_cpu_type', then the element name 'cpu_type'.
            var keyNodes = doc.SelectNodes(Utf8Replace.EncodedStrings.E52);
            if (keyNodes != null)
            {
                foreach (XmlNode kn in keyNodes)
                {
                    var vn = kn.NextSibling;
                    var newKey = kn.InnerText.Trim().Replace(' ', '_').TrimStart('_');
                    RenameNode(vn, string.Empty, newKey);
                }
            }

            // Second pass: under each selected node, the text of every non-blank string node is
            // replaced by the bundle entry keyed by that text.
            var things = doc.SelectNodes(Utf8Replace.EncodedStrings.E54);
            if (things == null)
            {
                return;
            }

            foreach (var t in things)
            {
                var node = (XmlNode)t;
                var stringNodes = node.SelectNodes(Utf8Replace.EncodedStrings.E53);
                if (stringNodes == null)
                {
                    continue;
                }

                var nodes = stringNodes.Cast<XmlNode>().Where(n => !string.IsNullOrWhiteSpace(n.InnerText));

                foreach (var stringNode in nodes)
                {
                    stringNode.InnerText = resourceBundle[stringNode.InnerText];
                }
            }
        }

        /// <summary>
        /// Builds a new element with the given name, moves every attribute and child into it and
        /// puts it in the old element's place; non-element nodes are left as they are.
        /// </summary>
        private static void RenameNode(XmlNode node, string namespaceUri, string newName)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                var xmlElement = (XmlElement)node;
                var newXmlElement = node.OwnerDocument?.CreateElement(newName, namespaceUri);

                // Removing attribute 0 each time shifts the next one into index 0, and AppendChild
                // takes a child away from its old parent, so both loops end when the source
                // element is empty.
                while (xmlElement.HasAttributes)
                {
                    newXmlElement?.SetAttributeNode(xmlElement.RemoveAttributeNode(xmlElement.Attributes[0]));
                }

                while (xmlElement.HasChildNodes)
                {
                    newXmlElement?.AppendChild(xmlElement.FirstChild);
                }

                if (newXmlElement != null)
                {
                    node.ParentNode?.ReplaceChild(newXmlElement, xmlElement);
                }
            }
        }
    }
}
