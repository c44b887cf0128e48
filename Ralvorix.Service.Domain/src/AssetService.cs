/*
 * Plain data classes in a one-to-many pair. Each AssetService can point to one AssetServiceUni,
 * both by the nullable ServiceUniqueId and by a direct reference, and an AssetServiceUni lists its
 * AssetService rows. Nothing here keeps the id and the reference in step.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain
{
    public class AssetService
    {
        public int ServiceId { get; set; }
        public int? AssetId { get; set; }
        public int? ServiceUniqueId { get; set; }
        public AssetServiceUni AssetServiceUni { get; set; }
        public bool AcceptPause { get; set; }
        public bool AcceptStop { get; set; }
        public bool DesktopInteract { get; set; }
        /// <summary>
        /// Being nullable, this has three states, so null (not known) stays distinct from false.
        /// </summary>
        public bool? Started { get; set; }
        public int StartId { get; set; }
        public int StateId { get; set; }
        public DateTime LastChanged { get; set; }
    }

    public class AssetServiceUni
    {
        public int ServiceUniqueId { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string PathName { get; set; }
        public string StartName { get; set; }
        public string Hash { get; set; }


        /// <summary>
        /// This starts as an empty list, so it is null only if a caller sets it to null.
        /// </summary>
        public List<AssetService> AssetServices { get; set; } = new List<AssetService>();
    }
}
