using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Echo.Client.BL.Security
{
    /// <summary>
    /// The verified identity of an Authenticode signer, read from the leaf certificate's Subject.
    /// </summary>
    /// <remarks>
    /// FromCertificate reads the Subject from its raw DER bytes, because X500DistinguishedName does not
    /// expose 1.3.6.1.4.1.311.60.2.1.3 (jurisdiction country) as a separate attribute.
    /// </remarks>
    internal sealed class SignerIdentity
    {
        /// <summary>
        /// Microsoft's extended-validation attribute for the country of incorporation.
        /// </summary>
        private const string JurisdictionCountryOid = "1.3.6.1.4.1.311.60.2.1.3";
        private const string SerialNumberOid = "2.5.4.5";
        private const string OrganizationOid = "2.5.4.10";
        private const string EnhancedKeyUsageOid = "2.5.29.37";

        /// <summary>OID 1.3.6.1.5.5.7.3.3 as it appears in the Enhanced Key Usage extension.</summary>
        private const string CodeSigningEkuOid = "1.3.6.1.5.5.7.3.3";

        private SignerIdentity(string jurisdiction, string registrationNumber, string organization, string thumbprint, bool hasCodeSigningEku)
        {
            Jurisdiction = jurisdiction;
            RegistrationNumber = registrationNumber;
            Organization = organization;
            Thumbprint = thumbprint;
            HasCodeSigningEku = hasCodeSigningEku;
        }

        /// <summary>Registration country from Subject attribute 1.3.6.1.4.1.311.60.2.1.3, e.g. BE.</summary>
        public string Jurisdiction { get; }

        /// <summary>Company registration number from Subject attribute 2.5.4.5 (serialNumber).</summary>
        public string RegistrationNumber { get; }

        /// <summary>Subject attribute 2.5.4.10, used for logging only.</summary>
        public string Organization { get; }

        public string Thumbprint { get; }

        /// <summary>Whether the Enhanced Key Usage extension asserts OID 1.3.6.1.5.5.7.3.3.</summary>
        public bool HasCodeSigningEku { get; }

        public static SignerIdentity FromCertificate(X509Certificate2 certificate)
        {
            // Uses RawData rather than the formatted name so that OIDs without a friendly name can
            // still be read.
            var attributes = ReadSubjectAttributes(certificate.SubjectName.RawData);

            return new SignerIdentity(
                Single(attributes, JurisdictionCountryOid),
                Single(attributes, SerialNumberOid),
                Single(attributes, OrganizationOid),
                certificate.GetCertHashString(),
                HasCodeSigningUsage(certificate));
        }

        public string Describe()
        {
            // Missing attributes are named explicitly so a rejection log shows which part was
            // absent.
            return (Jurisdiction ?? "(no jurisdiction)") + " / " + (RegistrationNumber ?? "(no registration number)")
                 + " (O=" + (Organization ?? "(none)") + ", thumbprint " + Thumbprint
                 + ", code-signing EKU: " + (HasCodeSigningEku ? "yes" : "no") + ")";
        }

        /// <remarks>
        /// Returns attribute-type OID → string values, for RDNs encoded as a character string type.
        /// RDNs holding any other type (DATE, OCTET STRING, BOOLEAN, INTEGER, …) have their value consumed by
        /// ReadEncodedValue() and are omitted from the result.
        /// </remarks>
        internal static IReadOnlyDictionary<string, List<string>> ReadSubjectAttributes(byte[] subjectDer)
        {
            var attributes = new Dictionary<string, List<string>>(StringComparer.Ordinal);

            // DER rules reject non-canonical encodings, so a Subject that is not strict DER throws
            // here.
            var reader = new AsnReader(subjectDer, AsnEncodingRules.DER);
            var rdnSequence = reader.ReadSequence();
            // Trailing bytes after the Name are treated as malformed rather than ignored.
            reader.ThrowIfNotEmpty();

            while (rdnSequence.HasData)
            {
                // One RDN can hold several attributes, so the inner loop reads every one of them.
                var rdn = rdnSequence.ReadSetOf();
                while (rdn.HasData)
                {
                    var attribute = rdn.ReadSequence();
                    var oid = attribute.ReadObjectIdentifier();
                    var valueTag = attribute.PeekTag();

                    // Character-string values are decoded with their own text encoding; any other value is skipped.
                    if (valueTag.TagClass == TagClass.Universal && IsCharacterString((UniversalTagNumber)valueTag.TagValue))
                    {
                        List<string> values;
                        if (!attributes.TryGetValue(oid, out values))
                        {
                            values = new List<string>();
                            attributes[oid] = values;
                        }
                        values.Add(attribute.ReadCharacterString((UniversalTagNumber)valueTag.TagValue));
                    }
                    else
                    {
                        attribute.ReadEncodedValue();
                    }
                    // Rejects an attribute that carries anything after its value.
                    attribute.ThrowIfNotEmpty();
                }
            }

            return attributes;
        }

        private static bool IsCharacterString(UniversalTagNumber tag)
        {
            return tag == UniversalTagNumber.UTF8String
                || tag == UniversalTagNumber.PrintableString
                || tag == UniversalTagNumber.IA5String
                || tag == UniversalTagNumber.T61String
                || tag == UniversalTagNumber.BMPString;
        }

        private static string Single(IReadOnlyDictionary<string, List<string>> attributes, string oid)
        {
            List<string> values;
            // Null when the attribute is absent or appears more than once, so duplicates never
            // choose between two values.
            return attributes.TryGetValue(oid, out values) && values.Count == 1 ? values[0] : null;
        }

        /// <summary>
        /// True only when the extension asserts exactly OID 1.3.6.1.5.5.7.3.3.
        /// Matched by OID value, never by the friendly name "Code Signing" - that string is localised under non-English Windows.
        /// </summary>
        private static bool HasCodeSigningUsage(X509Certificate2 certificate)
        {
            foreach (var extension in certificate.Extensions)
            {
                if (extension.Oid == null || extension.Oid.Value != EnhancedKeyUsageOid)
                    continue;

                // Rewrapping decodes the raw extension into its list of usage OIDs.
                var usage = new X509EnhancedKeyUsageExtension(extension, extension.Critical);
                foreach (var eku in usage.EnhancedKeyUsages)
                {
                    if (eku.Value == CodeSigningEkuOid)
                        return true;
                }
            }

            return false;
        }
    }
}
