/*
 * Holds one key usage of a certificate and renders it as a <KeyUsage> fragment. The enum value is
 * stored as the integer KeyUsageTypeId, and KeyUsageType is a typed view over that same field.
 */
using System;
using System.Text;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.CertificateScanning
{
    public class CertificateKeyUsage : IScanResult
    {
        public CertificateKeyUsage() {}
        public CertificateKeyUsage(KeyUsageType keyUsageType) { KeyUsageType = keyUsageType; }
        public long      KeyUsageId    { get; set; }
        public long      CertificateId { get; set; }
        /// <summary>
        /// Has no field of its own: the getter casts KeyUsageTypeId back to the enum, so an integer
        /// with no matching member still comes back as that number.
        /// </summary>
        public KeyUsageType KeyUsageType
        {
            get
            {
                return (KeyUsageType) this.KeyUsageTypeId;
            }
            set
            {
                this.KeyUsageTypeId = (int) value;
            }
        }
        public int       KeyUsageTypeId {get; set;}
        public DateTime  LastChanged   { get; set; }

        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<KeyUsage>");
            s.AppendLine();

            // The XML carries the numeric id, not the enum member's name.
            s.AppendLine(String.Format("<KeyUsageType>{0}</KeyUsageType>", this.KeyUsageTypeId));

            s.AppendLine("</KeyUsage>");
            return s.ToString();
        }
    }
}
