using System;
using Ralvorix.Service.Utilities.Caching;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    /// <summary>
    /// Cached field settings exposed through ICachedData&lt;int&gt;; values are fixed at
    /// construction because the setters are protected.
    /// </summary>
    public class WaitTimeField : ICachedData<int>
    {
        public int ID { get; protected set; }

        int ICachedData<int>.Id => ID;

        public string Name { get; protected set; }

        public bool TrackChanges { get; protected set; }

        public int WaitDays { get; protected set; }

        public bool Enabled { get; protected set; }

        /// <summary>
        ///     Creates a wait time field
        /// </summary>
        /// <param name="id">Unique ID of the field</param>
        /// <param name="name">Name of the field</param>
        /// <param name="waitDays">Days to wait before updating</param>
        /// <param name="trackChanges">Whether changes for this field should be tracked</param>
        /// <param name="enabled">Whether this field is enabled</param>
        public WaitTimeField(int id, string name, int waitDays, bool trackChanges, bool enabled)
        {
            ID = id;
            TrackChanges = trackChanges;
            WaitDays = waitDays;
            // The name is stored lower-cased with invariant culture, so lookups must compare
            // against lower-case names; a null name throws here.
            Name = name.ToLowerInvariant();
            Enabled = enabled;
        }
    }
}
