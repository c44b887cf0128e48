using System;
using System.Management;

namespace Ralvorix.Service.Scanning.Scanners.Windows.Wmi
{
    /// <summary>
    /// Holds the searcher made for one query, so that it is disposed with this holder.
    /// </summary>
    public sealed class ManagementObjectSearcherDisposer : IDisposable
    {
        public ManagementObjectSearcher Searcher { get; private set; }

        public ManagementObjectSearcherDisposer GetSearcher(ManagementScope scope, string query)
        {
            Searcher = new ManagementObjectSearcher(scope, new ObjectQuery(query));
            return this;
        }

        public void Dispose()
        {
            Searcher?.Dispose();
        }
    }
}
