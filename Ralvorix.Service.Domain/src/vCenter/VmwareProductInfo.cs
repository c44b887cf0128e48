namespace Ralvorix.Service.Domain.vCenter
{
    /// <summary>
    /// Product and license details reported by one virtualization system. Every field is kept as a
    /// plain string, so versions and builds are not parsed or validated here.
    /// </summary>
    public class VmwareProductInfo : IEntity
    {
        public VmwareProductInfo()
        {
        }

        public int Id { get; set; }

        /// <summary>
        /// Name of this product.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A string representation of the type of system the product is. For example, esx or embeddedEsx.
        /// </summary>
        public string ApiType { get; set; }

        /// <summary>
        /// Version of the product that is running on this system. For example, "2.0". This is a dot separated
        /// list of at least 2 and no more than 4 numbers.
        /// </summary>
        public string ApiVersion { get; set; }

        /// <summary>
        /// Build level for the product. This is generally used to uniquely identify a specific build among
        /// minor revisions.
        /// </summary>
        public string Build { get; set; }

        /// <summary>
        /// A longer, more descriptive name for the product
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// A unique identifier for a given instance of the product. This is expected to be set for server products
        /// such as Virtual Center
        /// </summary>
        public string InstanceUuid { get; set; }

        /// <summary>
        /// Name for the product that this license belongs to
        /// </summary>
        public string LicenseProductName { get; set; }

        /// <summary>
        /// Version of the product that this license belongs to
        /// </summary>
        public string LicenseProductVersion { get; set; }

        /// <summary>
        /// Specific build of a language and locale string in bundle 
        /// </summary>
        public string LocaleBuild { get; set; }

        /// <summary>
        /// Released version of the language pack. The language and country components are
        /// strings that conform to ISO 639 and ISO 3166, respectively
        /// </summary>
        public string LocaleVersion { get; set; }

        /// <summary>
        /// Operating system type and CPU architecture on which the product is running.
        /// There is no officially sanctioned list of what the format of this string should be. The
        /// following strings have occurred for VirtualCenter: 'darwin-x86' 'linux-x86' 'linux-
        /// s390' 'solaris-sparc 'win32-x86'
        /// </summary>
        public string OsType { get; set; }

        /// <summary>
        /// Product line ID string
        /// </summary>
        public string ProductLineId { get; set; }

        /// <summary>
        /// Name of the product vendor. This value is expected to be a well defined short string that
        /// should make sense as a component of a file path as well as being human readable
        /// </summary>
        public string Vendor { get; set; }

        /// <summary>
        /// Version number for the product
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Nothing here forces only one of VCenter or Esxi to be set. Either, both or neither may
        /// be non-null.
        /// </summary>
        public VCenter VCenter { get; set; }
        public Esxi Esxi { get; set; }
    }
}
