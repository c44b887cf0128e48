/*
 * Holds one installer name; the virtual list gives the QuickFixEngineering rows that refer to it
 * through InstalledById.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.QuickFixes
{
    public class QuickFixEngineeringInstalledBy
    {
        public QuickFixEngineeringInstalledBy()
        {
        }

        public int Id { get; set; }
        public string InstalledBy { get; set; }

        public virtual List<QuickFixEngineering> QuickFixEngineerings { get; set; }
    }
}
