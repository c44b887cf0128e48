/*
 * Records where a certificate was found on an asset, as a store and folder pair. It renders that
 * pair as a <CertificateLocation> fragment for Certificate.ToXml.
 */
using System;
using System.Diagnostics;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.CertificateScanning
{
    [DebuggerDisplay("{Store} - {Folder}")]
    public class CertificateLocation : IScanResult
    {
        public CertificateLocation() {}
        public long        CertificateLocationId { get; set; }
        public long        CertificateId         { get; set; }
        public int         AssetId               { get; set; }
        public string      Store                 { get; set; }
        public string      Folder                { get; set; }
        public DateTime    LastChanged           { get; set; }
        public Certificate Certificate           { get; set; }

        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<CertificateLocation>");
            s.AppendLine();

            s.AppendLine("<Store>" + XmlUtils.PrepareXmlValue(this.Store) + "</Store>");
            s.AppendLine("<Folder>" + XmlUtils.PrepareXmlValue(this.Folder) + "</Folder>");

            s.AppendLine("</CertificateLocation>");
            return s.ToString();
        }

        /// <summary>
        /// Joins certificate id, folder and store with hyphens; for example, id 42, folder My and
        /// store Root give 42-My-Root. A null folder gives 42--Root, and AssetId plays no part in
        /// the key.
        /// </summary>
        public string ToUniqueKey()
        {
            return string.Format("{0}-{1}-{2}", this.CertificateId, this.Folder, this.Store);

        }
    }
}
