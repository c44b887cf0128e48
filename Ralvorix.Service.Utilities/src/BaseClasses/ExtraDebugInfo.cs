/*
 * Holds debug text grouped by protocol: HTTP and HTTPS bodies, headers, response addresses,
 * authentication values and certificate names, plus SIP, TTL, UPnP, DNS-SD and SSDP output. Each
 * property is a plain get/set pair over its own string field, with no parsing, validation or link
 * between fields.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    using System.Diagnostics;

    public class ExtraDebugInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpBody = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpHeaders = string.Empty;
        /// <summary>
        /// The HTTP and HTTPS groups live in separate fields, so setting a value in one never
        /// changes the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpResponseUri = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsBody = string.Empty;
        /// <summary>
        /// Issuers and subject are each a single string; any joining of several certificate names
        /// has to happen before the value is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsCertificateIssuers = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsCertificateSubject = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsHeaders = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsResponseUri = string.Empty;
        /// <summary>
        /// Stored exactly as given, without trimming or decoding.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpsWwwAuthenticate = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custHttpWwwAuthenticate = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custSipResponse = string.Empty;
        /// <summary>
        /// TTL is kept as text, so the empty default and "0" stay distinct and no range check
        /// applies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custTtl = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custUpnpOutput = string.Empty;
        /// <summary>
        /// The raw UPnP XML is kept apart from the output text, and nothing here checks that it is
        /// well-formed XML.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custUpnpXml = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custDnsSdOutput = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custSsdpOutput = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custSsdpXml = string.Empty;
        /// <summary>
        /// The SSDP devices text is independent of the SSDP output and XML; none of the three is
        /// derived from another.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string custSsdpDevices = string.Empty;

        /// <summary>
        /// Property names use upper-case forms (CustHTTPBODY for custHttpBody), so code that finds
        /// members by name must use these spellings.
        /// </summary>
        public string CustHTTPBODY
        {
            get
            {
                return this.custHttpBody;
            }
            set
            {
                this.custHttpBody = value;
            }
        }

        public string CustHTTPHEADERS
        {
            get
            {
                return this.custHttpHeaders;
            }
            set
            {
                this.custHttpHeaders = value;
            }
        }

        public string CustHTTPRESPONSEURI
        {
            get
            {
                return this.custHttpResponseUri;
            }
            set
            {
                this.custHttpResponseUri = value;
            }
        }

        public string CustHTTPSBODY
        {
            get
            {
                return this.custHttpsBody;
            }
            set
            {
                this.custHttpsBody = value;
            }
        }

        public string CustHTTPSCertificateIssuers
        {
            get
            {
                return this.custHttpsCertificateIssuers;
            }
            set
            {
                this.custHttpsCertificateIssuers = value;
            }
        }

        public string CustHTTPSCertificateSubject
        {
            get
            {
                return this.custHttpsCertificateSubject;
            }
            set
            {
                this.custHttpsCertificateSubject = value;
            }
        }

        public string CustHTTPSHEADERS
        {
            get
            {
                return this.custHttpsHeaders;
            }
            set
            {
                this.custHttpsHeaders = value;
            }
        }

        public string CustHTTPSRESPONSEURI
        {
            get
            {
                return this.custHttpsResponseUri;
            }
            set
            {
                this.custHttpsResponseUri = value;
            }
        }

        public string CustHTTPSWWWAuthenticate
        {
            get
            {
                return this.custHttpsWwwAuthenticate;
            }
            set
            {
                this.custHttpsWwwAuthenticate = value;
            }
        }

        public string CustHTTPWWWAuthenticate
        {
            get
            {
                return this.custHttpWwwAuthenticate;
            }
            set
            {
                this.custHttpWwwAuthenticate = value;
            }
        }

        public string CustSIPResponse
        {
            get
            {
                return this.custSipResponse;
            }
            set
            {
                this.custSipResponse = value;
            }
        }

        public string CustTTL
        {
            get
            {
                return this.custTtl;
            }
            set
            {
                this.custTtl = value;
            }
        }

        public string CustUPNPOutput
        {
            get
            {
                return this.custUpnpOutput;
            }
            set
            {
                this.custUpnpOutput = value;
            }
        }

        public string CustUPNPXml
        {
            get
            {
                return this.custUpnpXml;
            }
            set
            {
                this.custUpnpXml = value;
            }
        }

        public string CustDNSSDOutput
        {
            get
            {
                return this.custDnsSdOutput;
            }
            set
            {
                this.custDnsSdOutput = value;
            }
        }

        public string CustSSDPOutput
        {
            get
            {
                return this.custSsdpOutput;
            }
            set
            {
                this.custSsdpOutput = value;
            }
        }

        public string CustSSDPXML
        {
            get
            {
                return this.custSsdpXml;
            }
            set
            {
                this.custSsdpXml = value;
            }
        }

        public string CustSSDPDevices
        {
            get
            {
                return this.custSsdpDevices;
            }
            set
            {
                this.custSsdpDevices = value;
            }
        }
    }
}
