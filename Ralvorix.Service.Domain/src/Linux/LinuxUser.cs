/*
 * Holds one account of an asset with its numeric user and group ids, home, shell and type, plus
 * optional links to its groups and last logon.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxUser : IEntity
    {
        public LinuxUser()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string UserName { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// UserId and GroupId are non-nullable ints, so an unset value reads as 0.
        /// </summary>
        public int UserId { get; set; }

        public int GroupId { get; set; }

        public string Type { get; set; }

        public string HomeDirectory { get; set; }

        public string LoginShell { get; set; }

        public System.DateTime LastChanged { get; set; }

        /// <summary>
        /// True when Type holds the description of UserType.SYSTEM.
        /// </summary>
        public bool IsSystemUser => Type == Enums.UserType.SYSTEM.GetDescription();

        public Asset Asset { get; set; }

        /// <summary>
        /// Groups has no initializer and stays null until assigned.
        /// </summary>
        public List<LinuxGroup> Groups { get; set; }

        public LinuxUserLogon UserLogon { get; set; }
    }
}
