/*
 * Holds one logon of a user with port, IP address and optional time.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxUserLogon : IEntity
    {
        public LinuxUserLogon()
        {
        }

        public int Id { get; set; }

        /// <summary>
        /// UserName is not stored. The stored link to the account is User.
        /// </summary>
        [NotMapped]
        public string UserName { get; set; }

        public string Port { get; set; }
        public string IpAddress { get; set; }

        public System.Nullable<System.DateTime> LogonTime { get; set; }

        public System.DateTime LastChanged { get; set; }

        public LinuxUser User { get; set; }
    }
}
