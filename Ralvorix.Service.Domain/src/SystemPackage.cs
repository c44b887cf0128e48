using System;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemPackage
    {
        #region Constructors

        /// <summary>
        /// Definition of a deployment package. Lastchanged and the shutdown fields are nullable and
        /// stay null until they are set.
        /// </summary>
        public SystemPackage()
        {
        }

        #endregion Constructors

        #region Members

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the PackageName.
        /// </summary>
        /// <value>The PackageName.</value>
        public string PackageName { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Created.
        /// </summary>
        /// <value>The Created.</value>
        public DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the Lastchanged.
        /// </summary>
        /// <value>The Lastchanged.</value>
        public DateTime? Lastchanged { get; set; }

        /// <summary>
        /// Gets or sets the Createdby.
        /// </summary>
        /// <value>The Createdby.</value>
        public string Createdby { get; set; }

        /// <summary>
        /// Gets or sets the Changedby.
        /// </summary>
        /// <value>The Changedby.</value>
        public string Changedby { get; set; }

        /// <summary>
        /// Gets or sets the Enabled.
        /// </summary>
        /// <value>The Enabled.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the ShutdownOption.
        /// </summary>
        /// <value>The ShutdownOption.</value>
        public int? ShutdownOption { get; set; }

        /// <summary>
        /// Gets or sets the ShutdownTime.
        /// </summary>
        /// <value>The ShutdownTime.</value>
        public int? ShutdownTime { get; set; }

        /// <summary>
        /// Gets or sets the Timeout.
        /// </summary>
        /// <value>The Timeout.</value>
        public int Timeout { get; set; }

        /// <summary>
        /// Gets or sets the Rescan.
        /// </summary>
        /// <value>The Rescan.</value>
        public bool Rescan { get; set; }

        /// <summary>
        /// Gets or sets the Run mode.
        /// </summary>
        /// <value>The Run mode.</value>
        public int RunMode { get; set; }

        #endregion Members
    }
}
