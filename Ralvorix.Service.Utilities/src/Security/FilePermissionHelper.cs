using System;
using System.IO;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Ralvorix.Service.Utilities.Security
{
    /// <summary>
    /// Applies a hardened NTFS ACL to a directory: SYSTEM and Administrators get Full Control,
    /// the current service account gets Modify.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static class FilePermissionHelper
    {
        /// <summary>
        /// Creates <paramref name="path"/> (if necessary) and applies a hardened ACL to it.
        /// </summary>
        /// <param name="path">Directory to harden.</param>
        /// <exception cref="InvalidOperationException">Thrown if the current user SID cannot be determined.</exception>
        public static void EnsureHardenedDirectory(string path)
        {
            // The identity of the running process is used, so the service account keeps Modify on
            // its own folder.
            var currentUser = WindowsIdentity.GetCurrent().User
                ?? throw new InvalidOperationException("Cannot determine the current user SID");
            ApplyHardenedAcl(path, currentUser);
        }

        /// <summary>
        /// Internal overload accepting an explicit owner SID.
        /// </summary>
        /// <param name="path">Directory to harden. Created if it does not exist.</param>
        /// <param name="ownerSid">
        /// SID added with <see cref="FileSystemRights.Modify"/>. Normally the current service account.
        /// </param>
        internal static void ApplyHardenedAcl(string path, SecurityIdentifier ownerSid)
        {
            var info = new DirectoryInfo(path);
            // Create does nothing if the directory already exists, so the ACL is still applied to
            // an existing folder.
            info.Create();

            var security = info.GetAccessControl();

            // Remove every inherited ACE.
            security.SetAccessRuleProtection(true, false);

            // Remove every explicit ACE so only the rules below remain.
            foreach (FileSystemAccessRule rule in security.GetAccessRules(true, false, typeof(SecurityIdentifier)))
            {
                security.RemoveAccessRuleSpecific(rule);
            }

            // The rules pass down to subfolders and files below this directory.
            const InheritanceFlags Inheritance = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

            security.AddAccessRule(new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                FileSystemRights.FullControl,
                Inheritance,
                PropagationFlags.None,
                AccessControlType.Allow));

            security.AddAccessRule(new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
                FileSystemRights.FullControl,
                Inheritance,
                PropagationFlags.None,
                AccessControlType.Allow));

            // The owner gets Modify, not Full Control, so it cannot change permissions or take
            // ownership through this entry.
            security.AddAccessRule(new FileSystemAccessRule(
                ownerSid,
                FileSystemRights.Modify,
                Inheritance,
                PropagationFlags.None,
                AccessControlType.Allow));

            // Nothing changes on disk until this call, so a failure earlier leaves the old ACL in
            // place.
            info.SetAccessControl(security);
        }
    }
}
