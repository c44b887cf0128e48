/*
 * Holds one registry value found during a scan and writes it as a key path, a value name and the
 * value.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class RegistryInfo : IScanResult
    {
        public string RootKey { get; set; }
        public string Key { get; set; }
        public string SubKey { get; set; }
        public string Value { get; set; }

        #region IScanResult Members

        public string ToXml()
        {
            var sb = new StringBuilder();

            // RootKey and Key are joined with a backslash, so HKEY_LOCAL_MACHINE and SOFTWARE\App
            // give HKEY_LOCAL_MACHINE\SOFTWARE\App. SubKey is written as the value name.
            sb.AppendLine("<Regkey value=\"" + (RootKey + "\\" + Key).PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Valuename value=\"" + SubKey.PrepareXmlValue() + "\"/>");
            // Value is trimmed with string.Trim before preparation, so it must not be null or
            // ToXml throws NullReferenceException.
            sb.AppendLine("<Value value=\"" + Value.Trim().PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }

        #endregion
    }
}
