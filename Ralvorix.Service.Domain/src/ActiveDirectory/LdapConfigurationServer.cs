/*
 * Holds one server's name and the last LDAP and LDAPS check results, each stored as an int status
 * plus error text.
 */
using System;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class LdapConfigurationServer
    {
        public int LdapServerId { get; set; }
        public int LdapId { get; set; }
        public string ServerName { get; set; }
        public int LdapStatus { get; set; }
        public string LdapError { get; set; }
        public int LdapsStatus { get; set; }
        public string LdapsError { get; set; }
        public DateTime? LastStatusCheck { get; set; }
        /// <summary>
        /// A typed view over LdapStatus: both share one stored value. Any int casts to the enum
        /// without error, even one with no named member.
        /// </summary>
        public LdapConfigurationStatus LdapConfigurationStatus
        {
            get => (LdapConfigurationStatus)LdapStatus;
            set => LdapStatus = (int)value;
        }

        public LdapConfigurationStatus LdapsConfigurationStatus
        {
            get => (LdapConfigurationStatus)LdapsStatus;
            set => LdapsStatus = (int)value;
        }
    }
}
