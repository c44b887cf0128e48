using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Mac;

namespace Ralvorix.Service.Domain.Softwares
{
    /// <summary>
    /// A distinct software product, identified by name, publisher, application id and OS type, that
    /// installs across platforms point to.
    /// </summary>
    public class SoftwareUni
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareName.
        /// </summary>
        /// <value>The SoftwareName.</value>
        public string SoftwareName { get; set; }

        /// <summary>
        /// Gets or sets the SoftwarePublisher.
        /// </summary>
        /// <value>The SoftwarePublisher.</value>
        public string SoftwarePublisher { get; set; }

        /// <summary>
        /// Gets or sets the Approved.
        /// </summary>
        /// <value>The Approved.</value>
        public int Approved { get; set; }

        /// <summary>
        /// Gets or sets the OSType.
        /// </summary>
        /// <value>The OSType.</value>
        public int OSType { get; set; }

        /// <summary>
        /// Gets or sets the ApplicationId.
        /// </summary>
        /// <value>The ApplicationId.</value>
        public string ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the Added.
        /// </summary>
        /// <value>The Added.</value>
        public DateTime Added { get; set; }

        /// <summary>
        /// Gets or sets the Softwares.
        /// </summary>
        /// <value>The Softwares.</value>
        public virtual List<Software> Softwares { get; set; }

        /// <summary>
        /// Gets or sets the MacApplications.
        /// </summary>
        /// <value>The MacApplications.</value>
        public virtual List<MacApplication> MacApplications { get; set; }

        /// <summary>
        /// Gets or sets the LinuxSoftwares.
        /// </summary>
        /// <value>The LinuxSoftwares.</value>
        public virtual List<LinuxSoftware> LinuxSoftwares { get; set; }
        #endregion

        /// <summary>
        /// Returns the name alone, which may be null.
        /// </summary>
        public override string ToString()
        {
            return SoftwareName;
        }
    }
}
