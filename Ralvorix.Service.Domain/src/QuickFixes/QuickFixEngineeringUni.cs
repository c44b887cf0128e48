/*
 * Describes one quick fix by hot fix id, description, comments, service pack and hash, so many
 * QuickFixEngineering rows can share it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.QuickFixes
{
    public class QuickFixEngineeringUni
    {
        public QuickFixEngineeringUni()
        {
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public string FixComments { get; set; }
        public string HotFixId { get; set; }
        public string ServiePackInEffect { get; set; }
        public string Hash { get; set; }
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The constructor leaves this list null until it is assigned or loaded.
        /// </summary>
        public virtual List<QuickFixEngineering> QuickFixEngineerings { get; set; }
    }
}
