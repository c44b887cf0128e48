/*
 * Stores a downloaded installer next to the application and decides whether an update is needed.
 * SaveInstaller unzips the payload into a unique temp file and has the injected verifier check
 * that file. Only then does it swap the file over the installer path through MoveIntoPlace, which
 * keeps the previous installer in a backup until the swap succeeds. The temp file is removed on
 * every path. ClientNeedsUpdate compares version strings that use dots or commas.
 */
using System;
using System.IO;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL
{
    public class UpdateHelper : IUpdateHelper
    {
        public const string InstallerFileName = "LsAgent-windows.exe";
        private readonly string _installerPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, InstallerFileName);
        private readonly IInstallerSignatureVerifier _signatureVerifier;
        /// <summary>
        /// A new GUID per call keeps concurrent or leftover temp files from colliding; the field is
        /// internal so tests can supply their own path.
        /// </summary>
        internal Func<string> TempPathFactory = () => Path.Combine(Path.GetTempPath(), "LsAgent-windows-" + Guid.NewGuid() + ".tmp");

        public UpdateHelper(IInstallerSignatureVerifier signatureVerifier)
        {
            _signatureVerifier = signatureVerifier ?? throw new ArgumentNullException(nameof(signatureVerifier));
        }

        /// <summary>
        /// Returns true only when the verified file reached the installer path. Any failure,
        /// including a rejected signature, returns false and leaves the existing installer
        /// untouched.
        /// </summary>
        public bool SaveInstaller(MemoryStream compressedInstallerStream, IFileSystem fileSystem)
        {
            var tempPath = TempPathFactory();

            try
            {
                // ToArray copies the whole stream regardless of its current Position.
                var unzippedBytes = fileSystem.UnZip(compressedInstallerStream.ToArray());
                File.WriteAllBytes(tempPath, unzippedBytes);
                var verification = _signatureVerifier.Verify(tempPath);
                if (!verification.IsVerified)
                {
                    Logger.Error($"Installer rejected before write (gate 1 - SaveInstaller): {verification.Outcome} - {verification.Reason}");
                    return false;
                }

                // After a successful move the temp file no longer exists, so the cleanup below
                // finds nothing to delete.
                MoveIntoPlace(tempPath);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"Error while saving the installer (path: {tempPath}): {e}", e);
                return false;
            }
            finally
            {
                try
                {
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);
                }
                catch (Exception cleanupEx) when (cleanupEx is IOException || cleanupEx is UnauthorizedAccessException)
                {
                    Logger.Error($"Failed to clean up temp installer file at {tempPath}: {cleanupEx.Message}");
                }
            }
        }

        /// <summary>
        /// Overwrites the installer from a verified temp file. An existing installer is first parked in a
        /// backup, because <see cref="File.Move(string,string)"/> throws when the destination already exists.
        /// If moving the new one in fails, the previous installer is moved back and the error is rethrown.
        /// </summary>
        internal void MoveIntoPlace(string tempPath)
        {
            if (!File.Exists(_installerPath))
            {
                File.Move(tempPath, _installerPath);
                return;
            }

            var backupPath = _installerPath + ".bak";
            if (File.Exists(backupPath))
            {
                // Clears attributes such as read-only that would make Delete fail.
                File.SetAttributes(backupPath, FileAttributes.Normal);
                File.Delete(backupPath);
            }

            File.Move(_installerPath, backupPath);
            try
            {
                File.Move(tempPath, _installerPath);
            }
            catch
            {
                try
                {
                    // If the restore also fails, only that failure is logged. The original move
                    // error is still rethrown to SaveInstaller, which returns false.
                    File.Move(backupPath, _installerPath);
                }
                catch (Exception restoreEx)
                {
                    Logger.Error($"Failed to restore the previous installer from {backupPath}: {restoreEx.Message}");
                }
                throw;
            }

            try
            {
                // A backup left behind here does no harm, because the next call deletes it before
                // parking the installer.
                File.Delete(backupPath);
            }
            catch (Exception cleanupEx) when (cleanupEx is IOException || cleanupEx is UnauthorizedAccessException)
            {
                Logger.Error($"Failed to clean up backup installer at {backupPath}: {cleanupEx.Message}");
            }
        }

        public bool ClientNeedsUpdate(string latestVersion, string currentVersion)
        {
            Logger.Info($"Checking version. Latest Version: {latestVersion}. Current Version: {currentVersion}");
            // Only a strictly newer latest version returns true; equal versions or an empty input
            // return false.
            return CompareVersions(latestVersion, currentVersion) > 0;
        }

        /// <returns>returns 1 if latest is greater than current, 0 if they are equal or either is empty, or -1 if current is greater</returns>
        private int CompareVersions(string latestVersion, string currentVersion)
        {
            if (string.IsNullOrEmpty(latestVersion) || string.IsNullOrEmpty(currentVersion))
                return 0;

            // Commas become dots, so "2,1,0" parses as 2.1.0, and a string that Version cannot
            // parse throws to the caller. Components compare numerically, so 1.10 is newer than
            // 1.9. Also, 1.2.0 counts as newer than 1.2, because a missing component ranks lowest.
            var latest = new Version(latestVersion.Replace(",", "."));
            var current = new Version(currentVersion.Replace(",", "."));
            return latest.CompareTo(current);
        }
    }
}
