/*
 * Converts the agent configuration between objects and XML text, and saves it to a file beside the
 * application or loads it from there. Serialization runs XmlSerializer into a string.
 * Deserialization first turns the string into bytes in the encoding its XML declaration names,
 * through GetBufferByEncoding, and then gives those bytes to XmlSerializer. Two layouts are
 * handled: a bare list of LsAgentConfigItem and a full EchoConfigV2. Both the file load and the
 * EchoConfigFiles path wrap a bare list in a new EchoConfigV2, so callers receive the V2 shape.
 */
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Service.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ralvorix.Echo.Client.BL
{
    public class ConfigManager
    {
        /// <summary>
        /// Resolved against the application's base directory, so the file location does not depend
        /// on the process's current working directory.
        /// </summary>
        private readonly string _configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lsagentconfiguration.xml");

        /// <summary>
        /// Conversion to use for settings in the config manager in the scanservice.
        /// </summary>
        /// <param name="configItems">The config items.</param>
        public string ToXml(List<LsAgentConfigItem> configItems)
        {
            // Uses the runtime type of the list, so a null argument throws here before anything is
            // serialized.
            XmlSerializer xmlSerializer = new XmlSerializer(configItems.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                using XmlWriter xmlWriter = XmlWriter.Create(textWriter);
                xmlSerializer.Serialize(xmlWriter, configItems);
                return textWriter.ToString();
            }
        }

        private static string ToXml<T>(T config)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            using StringWriter textWriter = new StringWriter();
            using XmlWriter xmlWriter = XmlWriter.Create(textWriter);
            xmlSerializer.Serialize(xmlWriter, config);
            return textWriter.ToString();
        }

        /// <summary>
        /// Conversion to use for settings in the config manager in the scanservice.
        /// </summary>
        /// <param name="xml">The config xml.</param>
        public List<LsAgentConfigItem> FromXml(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<LsAgentConfigItem>));
            // Bytes rather than the string go to the serializer, so the encoding declared in the
            // text and the actual byte encoding agree.
            using var textReader = new MemoryStream(GetBufferByEncoding(xml));

            return (List<LsAgentConfigItem>)xmlSerializer.Deserialize(textReader);
        }

        public EchoConfigV2 FromXml(EchoConfigFiles echoConfigFiles){
            // Config is always parsed in the list layout. ConfigV2 is optional, and when it is
            // present, whatever LsAgentConfigItems it deserialized is replaced by this list.
            var lsAgentConfigItems = FromXml<List<LsAgentConfigItem>>(echoConfigFiles.Config);
            if (echoConfigFiles.ConfigV2 != null)
            {
                var echoConfigV2 = FromXml<EchoConfigV2>(echoConfigFiles.ConfigV2);
                echoConfigV2.LsAgentConfigItems = lsAgentConfigItems;
                return echoConfigV2;
            }
            return new EchoConfigV2()
            {
                LsAgentConfigItems = lsAgentConfigItems
            };
        }

        private static T FromXml<T>(string xml)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));

            var buffer = GetBufferByEncoding(xml);

            using var textReader = new MemoryStream(buffer);
            return (T)xmlSerializer.Deserialize(textReader);
        }

        private static byte[] GetBufferByEncoding(string xml)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            // LoadXml throws on malformed text, so a bad string fails here before the serializer
            // runs.
            doc.LoadXml(xml);
            // Only a declaration that is the very first node counts; without one, the text is
            // encoded as UTF-16.
            var declarationNode = doc.FirstChild as XmlDeclaration;

            if (declarationNode == null) return Encoding.Unicode.GetBytes(xml);

            // For example, an encoding="utf-8" declaration yields a UTF8Encoding, and the text is
            // encoded again as UTF-8 bytes.
            var encoding = Encoding.GetEncoding(declarationNode.Encoding);
            switch (encoding)
            {
                case ASCIIEncoding ascii:
                    return ascii.GetBytes(xml);
                case UTF32Encoding utf32:
                    return utf32.GetBytes(xml);
                case UTF7Encoding utf7:
                    return utf7.GetBytes(xml);
                case UTF8Encoding utf8:
                    return utf8.GetBytes(xml);
                case UnicodeEncoding unicode:
                    return unicode.GetBytes(xml);
                // Encodings not matched above, such as code-page encodings, are still turned into
                // UTF-16 bytes.
                default:
                    return Encoding.Unicode.GetBytes(xml);
            }
        }

        public void SaveConfigToFile(EchoConfigV2 config)
        {
            var configXml = ToXml(config);
            // Writing UTF-16 matches the utf-16 declaration that serializing through a
            // StringWriter puts in the text, so a later load encodes it the same way.
            File.WriteAllText(_configPath, configXml, Encoding.Unicode);
        }

        public EchoConfigV2 LoadConfigFromFile()
        {
            string configXml = null;

            if (File.Exists(_configPath))
            {
                configXml = File.ReadAllText(_configPath);
            }

            // A missing file gives null, not an empty configuration.
            if (configXml == null) return null;

            // The closing root tag tells the V2 layout apart from the bare list. Errors while
            // parsing V2 are not caught here and reach the caller.
            if (configXml.EndsWith("</EchoConfigV2>")) return FromXml<EchoConfigV2>(configXml);

            List<LsAgentConfigItem> lsAgentConfigItems;
            try
            {
                lsAgentConfigItems = FromXml<List<LsAgentConfigItem>>(configXml);
            }
            catch (Exception e)
            {
                // Unparsable list content is logged and reported as null, the same result as a
                // missing file.
                Logger.Error("Could not parse the read xml in the configuration", e);
                return null;
            }

            return new EchoConfigV2
            {
                LsAgentConfigItems = lsAgentConfigItems
            };
        }
    }
}
