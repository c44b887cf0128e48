/*
 * Holds a directory group's type, name, description and optional manager reference for one
 * AdObject.
 */
using System;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdGroup
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        /// <summary>
        /// The defaults are 0 and empty strings, so a new group starts without null name or
        /// description.
        /// </summary>
        public int? GroupType { get; set; } = 0;
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int? ManagerAdObjectId { get; set; }
        public AdObject AdObject { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
