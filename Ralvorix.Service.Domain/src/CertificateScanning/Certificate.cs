/*
 * Holds one scanned certificate with its key usages, its enhanced key usages and the store
 * locations where it was found, and renders all of it as an XML fragment. ToXml writes the scalar
 * fields in a fixed order and passes each string through XmlUtils.PrepareXmlValue. It then appends
 * each child's own ToXml output inside a wrapper element. The constructor starts all three child
 * lists empty, so a new instance writes empty wrapper elements rather than leaving them out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.CertificateScanning
{
    /// <summary>
    /// The debugger shows only the thumbprint, so two instances with the same thumbprint look alike
    /// in watch windows.
    /// </summary>
    [DebuggerDisplay("{Thumbprint}")]
    public class Certificate : IScanResult
    {
        /// <summary>
        /// The three lists are created here so callers can Add without null checks; ToXml still
        /// guards against a list later being set to null.
        /// </summary>
        public Certificate()
        {
            this.KeyUsages = new List <CertificateKeyUsage>();
            this.EnhancedKeyUsages = new List <CertificateEnhancedKeyUsage>();
            this.Locations = new List <CertificateLocation>();
        }

        /// <summary>
        /// Each child type carries a CertificateId property with this same value.
        /// </summary>
        public long                        CertificateId        { get; set; }
        public string                      Thumbprint           { get; set; }
        public string                      Serial               { get; set; }
        public string                      Subject              { get; set; }
        public string                      SubjectName          { get; set; }
        public string                      SubjectAlternativeName { get; set; }
        public string                      Issuer               { get; set; }
        public string                      IssuerName           { get; set; }
        public string                      FriendlyName         { get; set; }
        public DateTime                    StartDate            { get; set; }
        public DateTime                    ExpirationDate       { get; set; }
        public bool                        IsArchived           { get; set; }
        /// <summary>
        /// ToXml does not write HasPrivateKey, and it also leaves out CertificateId and
        /// LastChanged.
        /// </summary>
        public bool                        HasPrivateKey        { get; set; }
        public int                         Version              { get; set; }
        public string                      SignatureAlgorithm   { get; set; }
        public string                      DnsNameList          { get; set; }
        public string                      Template             { get; set; }
        public List<CertificateKeyUsage>   KeyUsages            { get; set; }
        public List<CertificateEnhancedKeyUsage> EnhancedKeyUsages { get; set; }
        public DateTime                    LastChanged          { get; set; }
        public List<CertificateLocation>   Locations            { get; set; }

        /// <summary>
        /// Builds the XML by joining strings, one element per line and with no declaration; for
        /// example, Version 3 becomes &lt;Version&gt;3&lt;/Version&gt;.
        /// </summary>
        public string ToXml()
        {
            // The builder starts with the opening tag, and the next AppendLine adds the line break
            // after it.
            StringBuilder s = new StringBuilder("<Certificate>");
            s.AppendLine();

            s.AppendLine("<Thumbprint>" + XmlUtils.PrepareXmlValue(this.Thumbprint) + "</Thumbprint>");
            s.AppendLine("<Serial>" + XmlUtils.PrepareXmlValue(this.Serial) + "</Serial>");
            s.AppendLine("<Subject>" + XmlUtils.PrepareXmlValue(this.Subject) + "</Subject>");
            s.AppendLine("<SubjectName>" + XmlUtils.PrepareXmlValue(this.SubjectName) + "</SubjectName>");
            s.AppendLine("<SubjectAlternativeName>" + XmlUtils.PrepareXmlValue(this.SubjectAlternativeName) + "</SubjectAlternativeName>");
            s.AppendLine("<Issuer>" + XmlUtils.PrepareXmlValue(this.Issuer) + "</Issuer>");
            s.AppendLine("<IssuerName>" + XmlUtils.PrepareXmlValue(this.IssuerName) + "</IssuerName>");
            s.AppendLine("<FriendlyName>" + XmlUtils.PrepareXmlValue(this.FriendlyName) + "</FriendlyName>");
            // The invariant culture gives the same month/day/year text with 24-hour time on every
            // machine; the result still goes through PrepareXmlValue.
            s.AppendLine("<StartDate>" + XmlUtils.PrepareXmlValue(this.StartDate.ToString(CultureInfo.InvariantCulture)) + "</StartDate>");
            s.AppendLine("<ExpirationDate>" + XmlUtils.PrepareXmlValue(this.ExpirationDate.ToString(CultureInfo.InvariantCulture)) + "</ExpirationDate>");
            // Booleans and integers are formatted directly without escaping; a bool is written as
            // True or False.
            s.AppendLine(String.Format("<IsArchived>{0}</IsArchived>", this.IsArchived));
            s.AppendLine(String.Format("<Version>{0}</Version>", this.Version));
            s.AppendLine("<SignatureAlgorithm>" + XmlUtils.PrepareXmlValue(this.SignatureAlgorithm) + "</SignatureAlgorithm>");
            s.AppendLine("<DnsNameList>" + XmlUtils.PrepareXmlValue(this.DnsNameList) + "</DnsNameList>");
            s.AppendLine("<Template>" + XmlUtils.PrepareXmlValue(this.Template) + "</Template>");

            // A null list leaves out the wrapper element, while an empty list writes an empty
            // <KeyUsages> pair. Each child's ToXml already ends with a newline, so Append is used
            // rather than AppendLine.
            if (this.KeyUsages != null)
            {
                s.AppendLine("<KeyUsages>");
                foreach (CertificateKeyUsage k in this.KeyUsages)
                {
                    s.Append(k.ToXml());
                }
                s.AppendLine("</KeyUsages>");
            }

            if (this.EnhancedKeyUsages != null)
            {
                s.AppendLine("<EnhancedKeyUsages>");
                foreach (CertificateEnhancedKeyUsage eku in this.EnhancedKeyUsages)
                {
                    s.Append(eku.ToXml());
                }
                s.AppendLine("</EnhancedKeyUsages>");
            }

            // Each location writes only Store and Folder, never its Certificate reference, so this
            // loop does not recurse back into the certificate.
            if (this.Locations != null)
            {
                s.AppendLine("<Locations>");
                foreach (CertificateLocation l in this.Locations)
                {
                    s.Append(l.ToXml());
                }
                s.AppendLine("</Locations>");
            }

            s.AppendLine("</Certificate>");
            return s.ToString();
        }
    }
}
