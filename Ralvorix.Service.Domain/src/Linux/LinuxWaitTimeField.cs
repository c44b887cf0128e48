using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// Defines the <see cref="LinuxWaitTimeField" />
    /// </summary>
    public class LinuxWaitTimeField : WaitTimeField
    {
        #region Fields

        /// <summary>
        /// Defines the okToScan
        /// </summary>
        private bool okToScan;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxWaitTimeField"/> class.
        /// </summary>
        /// <param name="id">The id<see cref="int"/></param>
        /// <param name="name">The name<see cref="string"/></param>
        /// <param name="waitDays">The waitDays<see cref="int"/></param>
        /// <param name="trackChanges">The trackChanges<see cref="bool"/></param>
        /// <param name="enabled">The enabled<see cref="bool"/></param>
        /// <param name="okToScan">The okToScan<see cref="bool"/></param>
        public LinuxWaitTimeField(int id, string name, int waitDays, bool trackChanges, bool enabled, bool okToScan)
            : base(id, name, waitDays, trackChanges, enabled)
        {
            // Set after the base constructor has run, so the flag is assigned only once the
            // inherited id, name, wait days and tracking settings are in place; routing through
            // UpdateOkToScan keeps a single write path for the field.
            UpdateOkToScan(okToScan);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the OkToScan
        /// </summary>
        public bool OkToScan
        {
            // Read-only from outside; callers change the value through SetOkToScan, never by
            // assignment.
            get { return okToScan; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The UpdateOkToScan
        /// </summary>
        /// <param name="x">The x<see cref="bool"/></param>
        private void UpdateOkToScan(bool x)
        {
            okToScan = x;
        }

        /// <summary>
        /// The SetOkToScan
        /// </summary>
        /// <param name="value">The value<see cref="bool"/></param>
        public void SetOkToScan(bool value)
        {
            // Any bool is accepted and overwrites the current value, including the one given at
            // construction; setting the same value again has no further effect.
            UpdateOkToScan(value);
        }

        #endregion
    }
}
