/*
 * Adapts an X509Store to IStore and carries a fallback certificate collection, which is used for
 * stores rebuilt from PowerShell output.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    public sealed class X509StoreWrapper : IStore, IDisposable
    {
        private readonly X509Store _store;
        private readonly X509Certificate2Collection _certificate2Collection;

        public X509StoreWrapper(X509Store store)
        {
            this._store = store ?? throw new ArgumentNullException(nameof(store));
            this._certificate2Collection = new X509Certificate2Collection();
        }

        public X509StoreWrapper(X509Store store, X509Certificate2Collection certificate2Collection)
        {
            this._store = store ?? throw new ArgumentNullException(nameof(store));
            this._certificate2Collection = certificate2Collection ?? throw new ArgumentNullException(nameof(certificate2Collection));
        }

        public string Name => _store.Name;
        /// <summary>
        /// The name of the StoreLocation value, such as LocalMachine.
        /// </summary>
        public string Folder => _store.Location.ToString();
        public X509Certificate2Collection Certificates
        {
            get
            {
                // The store's own certificates win whenever it lists any. Only an empty store
                // falls back to the supplied collection, which the one-argument constructor leaves
                // empty.
                if (_store.Certificates.Count == 0)
                {
                    return _certificate2Collection;
                }
                return _store.Certificates;
            }
        }

        public void Open(OpenFlags flags)
        {
            _store.Open(flags);
        }

        /// <summary>
        /// Disposes only the store; the fallback certificates are not disposed here.
        /// </summary>
        public void Dispose()
        {
            _store?.Dispose();
        }
    }
}
