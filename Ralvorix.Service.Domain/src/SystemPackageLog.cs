using System;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemPackageLog
    {
        #region Constructors

        /// <summary>
        /// One execution record of a package. AssetId, LastStepId, PackageScheduleId and RunMode
        /// are nullable, so a log row can exist without any of them.
        /// </summary>
        public SystemPackageLog()
        {
        }

        #endregion Constructors

        #region Members

        /// <summary>
        /// Gets or sets the PackageLogId.
        /// </summary>
        /// <value>The PackageLogId.</value>
        public int PackageLogId { get; set; }

        /// <summary>
        /// Gets or sets the AssetId.
        /// </summary>
        /// <value>The AssetId.</value>
        public int? AssetId { get; set; }

        /// <summary>
        /// Gets or sets the PackageId.
        /// </summary>
        /// <value>The PackageId.</value>
        public int PackageId { get; set; }

        /// <summary>
        /// Gets or sets the Success.
        /// </summary>
        /// <value>The Success.</value>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the Errorcode.
        /// </summary>
        /// <value>The Errorcode.</value>
        public string Errorcode { get; set; }

        /// <summary>
        /// Gets or sets the Destination.
        /// </summary>
        /// <value>The Destination.</value>
        public string Destination { get; set; }

        /// <summary>
        /// Gets or sets the Errormessage.
        /// </summary>
        /// <value>The Errormessage.</value>
        public string Errormessage { get; set; }

        /// <summary>
        /// Gets or sets the LastStepId.
        /// </summary>
        /// <value>The LastStepId.</value>
        public int? LastStepId { get; set; }

        /// <summary>
        /// Gets or sets the Added.
        /// </summary>
        /// <value>The Added.</value>
        public DateTime Added { get; set; }

        /// <summary>
        /// Gets or sets the TypeId.
        /// </summary>
        /// <value>The TypeId.</value>
        public int TypeId { get; set; }

        /// <summary>
        /// Gets or sets the ServerName.
        /// </summary>
        /// <value>The ServerName.</value>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the Ipaddress.
        /// </summary>
        /// <value>The Ipaddress.</value>
        public string Ipaddress { get; set; }

        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        /// <value>The Guid.</value>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        /// <value>The Version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the Executor.
        /// </summary>
        /// <value>The Executor.</value>
        public string Executor { get; set; }

        /// <summary>
        /// Gets or sets the PackageScheduleId.
        /// </summary>
        /// <value>The PackageScheduleId.</value>
        public int? PackageScheduleId { get; set; }
        
        /// <summary>
        /// Gets or sets the Run mode.
        /// </summary>
        /// <value>The Run mode.</value>
        public int? RunMode { get; set; }

        #endregion Members
    }
}
