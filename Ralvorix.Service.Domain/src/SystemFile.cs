namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemFile
    {
        #region Members

        /// <summary>
        /// Gets or sets the VersionId.
        /// </summary>
        /// <value>The VersionId.</value>
        public int VersionId { get; set; }

        /// <summary>
        /// Gets or sets the Searchfile.
        /// </summary>
        /// <value>The Searchfile.</value>
        public string Searchfile { get; set; }

        /// <summary>
        /// Gets or sets the Enabled.
        /// </summary>
        /// <value>The Enabled.</value>
        public bool Enabled { get; set; }

        #endregion Members
    }
}
