/*
 * Group on an asset whose numeric GroupId is kept apart from the row Id. UserNames is NotMapped,
 * so Entity Framework mapping skips it, while Users holds LinuxUser objects; nothing here keeps
 * the two in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Linux
{
    public  class LinuxGroup : IEntity
    {
        public LinuxGroup()
        {
        }
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        [NotMapped]
        public List<string> UserNames { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public List<LinuxUser> Users { get; set; }
    }
}
