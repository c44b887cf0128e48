using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Windows.MsStore
{
    internal sealed partial class MsStorePackageInstallationChecker
    {
        /// <summary>
        /// A package claims the activation tokens whose text its full name contains, ignoring case.
        /// </summary>
        private static bool IsUwpAppPackageClaim(string packageFullName, List<string> activationTokens)
        {
            return activationTokens.Any(token => packageFullName.IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// An application key belongs to the package when it starts with the package's granular
        /// root, ignoring case.
        /// </summary>
        private static bool IsPackageApplicationKey(string applicationKey, string granularRoot)
        {
            return applicationKey.StartsWith(granularRoot, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An application user model id has the form "PackageFamilyName!ProgramId"; the parts after
        /// the "!" are its program ids.
        /// </summary>
        private static IEnumerable<string> GetProgramIds(string appUserId, UwpRegistryModel model)
        {
            return appUserId.Split('!').Skip(1).Where(programId => programId.Length > 0);
        }
    }
}
