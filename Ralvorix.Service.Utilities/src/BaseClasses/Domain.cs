/*
 * Holds one domain's ADSI, DNS and NetBIOS names together with a username, a SecureString password
 * and a KeyRing, and turns the names into one display line. The constructor gives each new
 * instance its own KeyRing, while every other field starts as null. Each field is hidden from
 * debugger variable windows, so inspection goes through the properties.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    using Ralvorix.Service.Utilities.Credentials;
    using System;
    using System.Diagnostics;
    using System.Security;

    public class Domain
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string adsiName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string dnsName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string netbiosName;
        /// <summary>
        /// Setting Password keeps a reference to the caller's SecureString rather than a copy, so
        /// later changes to, or disposal of, that instance show through here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SecureString password;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string username;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private KeyRing keyRing;

        public Domain()
        {
            // Creating the KeyRing here means credentials is non-null on a new Domain; only an
            // explicit null assignment through the setter can make it null.
            this.keyRing = new KeyRing();
        }

        public string ADSIName
        {
            get
            {
                return this.adsiName;
            }
            set
            {
                this.adsiName = value;
            }
        }

        public string DnsName
        {
            get
            {
                return this.dnsName;
            }
            set
            {
                this.dnsName = value;
            }
        }

        public string NetbiosName
        {
            get
            {
                return this.netbiosName;
            }
            set
            {
                this.netbiosName = value;
            }
        }

        public SecureString Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
            }
        }

        public KeyRing credentials
        {
            get
            {
                return this.keyRing;
            }
            set
            {
                this.keyRing = value;
            }
        }

        public override string ToString()
        {
            string str = string.Empty;
            // Names that are null, empty or only whitespace are skipped, so they leave no label
            // and no comma in the result.
            if (!string.IsNullOrWhiteSpace(this.ADSIName))
            {
                str = str + "ADSI_NAME: " + this.ADSIName;
            }
            if (!string.IsNullOrWhiteSpace(this.DnsName))
            {
                str = str + ",DNS_NAME: " + this.DnsName;
            }
            if (!string.IsNullOrWhiteSpace(this.NetbiosName))
            {
                str = str + ",NETBIOS_NAME: " + this.NetbiosName;
            }
            // Each name after the first is written with a leading comma, so a stray one must go;
            // e.g. only DnsName "corp.local" builds ",DNS_NAME: corp.local", which trims to
            // "DNS_NAME: corp.local".
            str = str.Trim(new char[] { ',' }).Trim();
            // When all three names were skipped, the error text is returned instead of an empty
            // string.
            if (string.IsNullOrWhiteSpace(str))
            {
                str = "ERROR: VALID Domain NOT DEFINED";
            }
            return str;
        }
    }
}
