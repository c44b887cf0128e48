/*
 * Describes a PowerShell script for one asset type and category: its content, enabled and
 * system-default flags, and the columns its output fills.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Powershell
{
    public class PowershellDefinition
    {
        public PowershellDefinition()
        {
            // Starts the column list empty so columns can be added without first creating the
            // list.
            PowershellColumnDefinitions = new List<PowershellColumnDefinition>();
        }

        public int PowershellDefinitionId { get; set; }
        public int AssetTypeId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public bool Enabled { get; set; }
        public bool SystemDefault { get; set; }

        public AssetType AssetType { get; set; }
        public List<PowershellColumnDefinition> PowershellColumnDefinitions { get; set; }
    }
}
