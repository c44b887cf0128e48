using System.Collections.Generic;

using Ralvorix.Service.Domain.CertificateScanning;
using Ralvorix.Service.Utilities.Credentials;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    /// <summary>
    /// Represents the <see cref="Ralvorix.Scanning.Windows.CertificateScanning.CertificateScanner" /> for scanning certificates in the Windows environment.
    /// </summary>
    public interface ICertificateScanner
    {
        /// <summary>
        /// Scans certificates using WMI and Registry either on the local machine or on a targed device.
        /// </summary>
        /// <param name="scanDestination">Target device name or IP address.</param>
        /// <param name="credential">Credentials to be used when scanning a target device.</param>
        /// <param name="store">A certificate store to scan. If null then all existent stores will be used.</param>
        /// <param name="powershellConnectionFailed">A variable to be filled with the information of whether the connection via PowerShell failed or not.</param>
        /// <returns>Returns a list of scanned certificates for the specified store.</returns>
        List<Certificate> ScanCertificates(string scanDestination, ICredential credential, IStore store, ref int powershellConnectionFailed);
        
        /// <summary>
        /// Scan certificates via PowerShell.
        /// </summary>
        /// <param name="scanDestination">Target device name or IP address.</param>
        /// <param name="credential">Credential to be used when scanning a target device.</param>
        List<Certificate> GetCertificatesViaPowerShell(string scanDestination, ICredential credential = null);
    }
}
