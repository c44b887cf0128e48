/*
 * Describes one LDAP domain configuration with its DNS and NetBIOS names, optional LDAP and LDAPS
 * ports, and its servers.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class LdapConfiguration
    {
        public int LdapId { get; set; }
        public string Description { get; set; }
        public string Dns { get; set; }
        public string Netbios { get; set; }
        public int? LdapPort { get; set; }
        public int? LdapsPort { get; set; }
        public DateTime LastChanged { get; set; }
        /// <summary>
        /// Not initialized here, so it is null until assigned.
        /// </summary>
        public List<LdapConfigurationServer> LdapConfigurationServers { get; set; }
    }
}
