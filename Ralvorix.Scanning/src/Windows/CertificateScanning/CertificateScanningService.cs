/*
 * Collects certificates from a remote machine in one of two ways. It can enumerate store names
 * found in the machine's registry through WMI and open each store remotely, or it can delegate to
 * the scanner's PowerShell path. Both paths merge the results, so each thumbprint appears once
 * with every store it was found in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.CertificateScanning;
using Ralvorix.Service.Utilities.Wmi;
using Ralvorix.Service.Utilities;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using Ralvorix.Service.Utilities.Credentials;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    public class CertificateScanningService : ICertificateScanningService
    {
        private readonly X509StoreFactory _storeFactory;
        private readonly ICertificateScanner _certificateScanner;

        public CertificateScanningService(X509StoreFactory storeFactory, ICertificateScanner certificateScanner)
        {
            _storeFactory = storeFactory ?? throw new ArgumentNullException(nameof(storeFactory));
            _certificateScanner = certificateScanner ?? throw new ArgumentNullException(nameof(certificateScanner));
        }

        public List<Certificate> ScanViaWmiAndRegistry(string scanDestination, ManagementScope omsRegistry, ConnectionOptions connectionOptions, ICredential credential)
        {
            var results = new List<Certificate>();

            // Each key name returned for the LocalMachine SystemCertificates path is treated as a
            // store name.
            var wmiKeys = WmiUtils.GetRegistryKeysWithWmi(@"SOFTWARE\Microsoft\SystemCertificates", omsRegistry, connectionOptions, RegHive.LocalMachine, false);

            // Starting at 0 turns on failure counting. One counter is shared across all stores, so
            // once it reaches MaxRetries the remaining stores skip PowerShell EKU retrieval.
            var fictiveConnections = 0;
            foreach (var wmiKey in wmiKeys)
            {
                var list = ScanCertificatesFromStore(scanDestination, credential, wmiKey, ref fictiveConnections);
                results.AddRange(list);
            }

            return ConvertCertificats(results);
        }

        public List<Certificate> ScanViaPowerShell(string scanDestination, ICredential credential)
        {
            var results = _certificateScanner.GetCertificatesViaPowerShell(scanDestination, credential);
            return ConvertCertificats(results);
        }

        /// <summary>
        /// Keeps the first certificate seen for each thumbprint and appends the Locations of later
        /// ones. Example: a thumbprint found in My and then Root becomes one certificate with two
        /// locations, and its other fields come from the My copy.
        /// </summary>
        private static List<Certificate> ConvertCertificats(IEnumerable<Certificate> results)
        {
            var dict = new Dictionary<string, Certificate>();
            foreach (var item in results)
            {
                if (dict.ContainsKey(item.Thumbprint))
                {
                    dict[item.Thumbprint].Locations.AddRange(item.Locations);
                }
                else
                {
                    dict.Add(item.Thumbprint, item);
                }
            }

            return dict.Values.ToList();
        }
        private IEnumerable<Certificate> ScanCertificatesFromStore(string scanDestination, ICredential credential, string wmiKey, ref int powershellConnectionFailed)
        {
            var x509StoreWrapper = new X509StoreWrapper(_storeFactory.Create(scanDestination, wmiKey, StoreLocation.LocalMachine));

            return _certificateScanner.ScanCertificates(scanDestination, credential, x509StoreWrapper, ref powershellConnectionFailed);
        }
    }
}
