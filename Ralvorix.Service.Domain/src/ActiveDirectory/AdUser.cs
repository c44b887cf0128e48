/*
 * Records a user name and domain with the time the user was last seen.
 */
using Ralvorix.Service.Utilities;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdUser
    {
        public int Id { get; set; }
        public int? AdObjectId { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public DateTime LastSeen { get; set; }

        public AdUser() { }

        /// <summary>
        /// Stamps LastSeen with the current UTC time. The parameterless constructor leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public AdUser(string username, string userdomain)
        {
            Username = username;
            Userdomain = userdomain;
            LastSeen = DateTime.UtcNow;
        }

        /// <summary>
        /// NotMapped keeps this out of the database mapping, so its value is not stored with the
        /// user.
        /// </summary>
        [NotMapped]
        public string CloudId { get; set; }
    }
}
