/*
 * One recent user of a ChromeOs device, joined by ChromeOsId, kept as an email and a type string
 * with a change timestamp.
 */
using System;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOsRecentUser : IEntity
    {
        public ChromeOsRecentUser()
        {
        }

        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public string Email { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
