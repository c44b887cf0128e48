/*
 * Holds one enhanced key usage of a certificate as an OID name and value, linked to its parent by
 * CertificateId. It renders itself as an <EnhancedKeyUsage> fragment for Certificate.ToXml to
 * embed.
 */
using System;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.CertificateScanning
{
    public class CertificateEnhancedKeyUsage : IScanResult
    {
        public CertificateEnhancedKeyUsage() {}
        public long    EnhancedKeyUsageId { get; set; }
        public long    CertificateId      { get; set; }
        public string  OidName            { get; set; }
        public string  OidValue           { get; set; }
        public DateTime LastChanged        { get; set; }

        /// <summary>
        /// Only OidName and OidValue are written, both escaped through PrepareXmlValue; the ids and
        /// LastChanged stay out of the XML.
        /// </summary>
        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<EnhancedKeyUsage>");
            s.AppendLine();

            s.AppendLine("<OidName>" + XmlUtils.PrepareXmlValue(this.OidName) + "</OidName>");
            s.AppendLine("<OidValue>" + XmlUtils.PrepareXmlValue(this.OidValue) + "</OidValue>");

            s.AppendLine("</EnhancedKeyUsage>");
            return s.ToString();
        }
    }
}
