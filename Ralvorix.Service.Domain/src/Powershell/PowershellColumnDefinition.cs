/*
 * Names one typed output column of a PowerShell script; PowershellDefinitionId ties it to its
 * owning PowershellDefinition.
 */
using System;

namespace Ralvorix.Service.Domain.Powershell
{
    public class PowershellColumnDefinition
    {
        public PowershellColumnDefinition()
        {
        }

        public int PowershellColumnDefinitionId { get; set; }
        public int PowershellDefinitionId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
