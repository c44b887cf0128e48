/*
 * Reports whether radar prerequisites passed; the error list is created once and can be added to
 * but not replaced.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Recognition
{
    public class AssetRadarPrerequisitesResult
    {
        public AssetRadarPrerequisitesResult()
        {
        }

        private readonly List<string> _errors = new List<string>();
        public bool Success { get; set; }
        public List<string> Errors { get { return _errors; } }
    }
}
