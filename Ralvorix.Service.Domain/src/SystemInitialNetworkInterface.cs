using System;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemInitialNetworkInterface : ISystemInitialNetworkInterface, ICloud
    {
        #region Constructors

        public SystemInitialNetworkInterface()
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
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the IpStart.
        /// </summary>
        /// <value>The IpStart.</value>
        public string IpStart { get; set; }

        /// <summary>
        /// Gets or sets the IpEnd.
        /// </summary>
        /// <value>The IpEnd.</value>
        public string IpEnd { get; set; }

        /// <summary>
        /// Gets or sets the IpSubnet.
        /// </summary>
        /// <value>The IpSubnet.</value>
        public string IpSubnet { get; set; }

        /// <summary>
        /// Gets or sets the SystemInterfaceId.
        /// </summary>
        /// <value>The SystemInterfaceId.</value>
        public string SystemInterfaceId { get; set; }

        /// <summary>
        /// Gets or sets the IpMachine.
        /// </summary>
        /// <value>The IpMachine.</value>
        public string IpMachine { get; set; }

        /// <summary>
        /// Gets or sets the MacAddress.
        /// </summary>
        /// <value>The MacAddress.</value>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or sets the EnabledForAssetRadar.
        /// </summary>
        /// <value>The EnabledForAssetRadar.</value>
        public bool EnabledForAssetRadar { get; set; }

        /// <summary>
        /// Gets or sets the LastChanged.
        /// </summary>
        /// <value>The LastChanged.</value>
        public DateTime LastChanged { get; set; }

        /// <summary>
        /// Gets or sets the ScanServer.
        /// </summary>
        /// <value>The ScanServer.</value>
        public string ScanServer { get; set; }

        /// <summary>
        /// Stores the CloudId of Cloud rows which originated elsewhere and were replicated to this database.
        /// </summary>
        /// <value>The CloudId.</value>
        public string CloudId { get; set; }

        #endregion Members

        #region Methods

        /// <summary>
        /// Compares with == on the raw strings, so case matters for every field except ScanServer.
        /// Id, EnabledForAssetRadar, LastChanged and CloudId are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is SystemInitialNetworkInterface
                    && ((SystemInitialNetworkInterface)obj).Name == Name
                    && ((SystemInitialNetworkInterface)obj).Description == Description
                    && ((SystemInitialNetworkInterface)obj).IpStart == IpStart
                    && ((SystemInitialNetworkInterface)obj).IpEnd == IpEnd
                    && ((SystemInitialNetworkInterface)obj).IpSubnet == IpSubnet
                    && ((SystemInitialNetworkInterface)obj).IpMachine == IpMachine
                    && ((SystemInitialNetworkInterface)obj).SystemInterfaceId == SystemInterfaceId
                    && ((SystemInitialNetworkInterface)obj).MacAddress == MacAddress
                    && (((SystemInitialNetworkInterface)obj).ScanServer?.ToLowerInvariant() ?? "") == (ScanServer?.ToLowerInvariant() ?? ""));
        }

        /// <summary>
        /// Lowercases every field, which is looser than Equals, but values that are equal still
        /// hash alike. IpSubnet is compared in Equals but not hashed, which is allowed because it
        /// only adds collisions.
        /// </summary>
        public override int GetHashCode()
        {
            // Null strings hash as empty.
            var x = this;
            return (((((((x.Name ?? string.Empty).ToLowerInvariant().GetHashCode() * 397
                    ^ (x.Description ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.IpStart ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.IpEnd ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.IpMachine ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.SystemInterfaceId ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.MacAddress ?? string.Empty).ToLowerInvariant().GetHashCode()) * 397
                    ^ (x.ScanServer ?? string.Empty).ToLowerInvariant().GetHashCode();
        }

        #endregion Methods
        /// <summary>
        /// Copies the fields that Equals compares, plus IpSubnet. Id, EnabledForAssetRadar,
        /// LastChanged and CloudId are left unchanged.
        /// </summary>
        public void UpdateSystemInitialNetworkInterface(SystemInitialNetworkInterface newInterface)
        {
            Name = newInterface.Name;
            Description = newInterface.Description;
            IpStart = newInterface.IpStart;
            IpEnd = newInterface.IpEnd;
            IpSubnet = newInterface.IpSubnet;
            MacAddress = newInterface.MacAddress;
            SystemInterfaceId = newInterface.SystemInterfaceId;
            IpMachine = newInterface.IpMachine;
            ScanServer = newInterface.ScanServer;
        }
    }
}
