/*
 * Represents one directory object by account name and domain, and owns lists of computer and group
 * records. The constructor creates both lists empty.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class AdObject
    {
        public int Id { get; set; }
        public string SamAccountName { get; set; }
        public string Domain { get; set; }

        public AdObject()
        {
            AdComputers = new List<AdComputer>();
            AdGroups = new List<AdGroup>();
        }

        public List<AdComputer> AdComputers { get; set; }
        public List<AdGroup> AdGroups { get; set; }
    }
}
