namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SysAntivirus
    {
        #region Members

        /// <summary>
        /// Gets or sets the Software.
        /// </summary>
        /// <value>The Software.</value>
        public string Software { get; set; }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        #endregion Members

        /// <summary>
        /// Returns the stored software name, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Software;
        }
    }
}
