/*
 * Declares connection to a remote folder, either by path and credentials or from a scanning asset;
 * Connect returns an int code that FailErrorMsg turns into text.
 */
using Ralvorix.Service.Domain.Scanning;
using System.Security;

namespace Ralvorix.Scanning
{
    public interface IFolderConnecter
    {
        bool IsConnectionDisposed { get; set; }

        int Connect(string remotePath, string userName, SecureString password, string assetName);
        int Connect(IScanningAsset myScanningAsset);
        string FailErrorMsg(int errorValue);
        void Dispose(string path);
    }
}
