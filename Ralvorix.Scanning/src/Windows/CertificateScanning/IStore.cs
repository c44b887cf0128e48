using System;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    /// <summary>
    /// Interface defining the operation of abstractions for reading, searching, and storing certificates in the 509Store.
    /// <see cref="Ralvorix.Scanning.Windows.CertificateScanning._509StoreAbstraction" />
    /// </summary>
    public interface IStore : IDisposable
    {
        /// <summary>
        /// Gets the store's <see cref="Ralvorix.Scanning.Windows.CertificateScanning.Store" /> name.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the store's <see cref="Ralvorix.Scanning.Windows.CertificateScanning.Store" /> actual store location.
        /// </summary>
        string Folder { get; }
        /// <summary>
        /// Gets the store's certificates <see cref="Ralvorix.Scanning.Windows.CertificateScanning.Store" />.
        /// </summary>
        X509Certificate2Collection Certificates { get; }
        /// <summary>
        ///  OpenFlags.ReadOnly, OpenFlags.ReadWrite or OpenFlags.IncludeArchived.
        /// </summary>
        void Open(OpenFlags flags);
    }
}
