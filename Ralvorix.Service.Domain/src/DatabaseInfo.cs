namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Value type, so assigning or passing it copies every field; setting a property on a copy
    /// leaves the original unchanged. Sizes are held as strings, so they cannot be compared or
    /// summed without parsing first.
    /// </summary>
    public struct DatabaseInfo
    {
        /// <summary>
        /// Connection information
        /// </summary>
        public string Connection { get; set; }
        /// <summary>
        /// Database size
        /// </summary>
        public string Size { get; set; }
        /// <summary>
        /// Database available size
        /// </summary>
        public string AvailableSize { get; set; }
        /// <summary>
        /// Database used size
        /// </summary>
        public string UsedSize { get; set; }
        /// <summary>
        /// Database instance name
        /// </summary>
        public string InstanceName { get; set; }
        /// <summary>
        /// Database details
        /// </summary>
        public string Details { get; set; }
    }
}
