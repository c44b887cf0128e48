/*
 * Tells whether a newer agent version is named and stores a downloaded installer, returning
 * whether it was kept.
 */
using System.IO;

namespace Ralvorix.Echo.Client.IBL
{
    public interface IUpdateHelper
    {
        bool SaveInstaller(MemoryStream compressedInstallerStream, IFileSystem fileSystem);

        bool ClientNeedsUpdate(string latestVersion, string currentVersion);
    }
}
