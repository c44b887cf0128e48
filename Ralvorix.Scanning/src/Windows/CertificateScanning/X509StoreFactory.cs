/*
 * Builds an X509Store addressed to a named store on another computer; for example, computer SRV01
 * and store My give \\SRV01\My.
 */
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    public class X509StoreFactory
    {
        public X509Store Create(string computerName, string storeName, StoreLocation storeLocation)
        {
            return new X509Store(@"\\" + computerName + "\\" + storeName, storeLocation);
        }
    }
}
