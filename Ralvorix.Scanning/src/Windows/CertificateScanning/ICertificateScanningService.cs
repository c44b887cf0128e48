using System.Collections.Generic;
using System.Management;

using Ralvorix.Service.Domain.CertificateScanning;
using Ralvorix.Service.Utilities.Credentials;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    /// <summary>
    /// Interface defining the operation of scanning certificates.
    /// </summary>
    public interface ICertificateScanningService
    {
        /// <summary>
        /// Scans certificates using WMI and Registry.
        /// </summary>
        /// <param name="scanDestination">The device to be scanned.</param>
        /// <param name="omsRegistry">The registry to scan.</param>
        /// <param name="connectionOptions">What connection to use if scanning remotely.</param>
        /// <param name="credential">Credential to be used when scanning a target device.</param>
        /// <returns>The certificates found during the scan.</returns>
        List<Certificate> ScanViaWmiAndRegistry(string scanDestination, ManagementScope omsRegistry, ConnectionOptions connectionOptions, ICredential credential = null);

        /// <summary>
        /// Scan certificates via PowerShell.
        /// </summary>
        /// <param name="scanDestination">The device to be scanned.</param>
        /// <param name="credential">The credential to be used when scanning a target device.</param>
        /// <returns>The certificates found during the scan.</returns>
        List<Certificate> ScanViaPowerShell(string scanDestination, ICredential credential);
    }
}
