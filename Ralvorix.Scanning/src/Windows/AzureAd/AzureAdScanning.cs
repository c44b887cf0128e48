/*
 * Decides whether the machine is Azure AD joined by running the dsregcmd executable named in
 * StringValues. A DomainJoined query is tried first, and the /status output is checked only when
 * that query does not show a join.
 */
using Ralvorix.Service.Utilities;
using System;
using System.Linq;

namespace Ralvorix.Scanning.Windows.AzureAd
{
    public sealed class AzureAdScanning : IAzureAdScanning
    {
        public AzureAdScanning()
        {

        }

        public bool IsAzureAdJoined()
        {
            bool isAzureAdJoined = IsAzureAdJoined_WithCmd();
            if (!isAzureAdJoined)
                isAzureAdJoined = IsAzureAdJoined_WithDsRegCmd();

            return isAzureAdJoined;
        }

        private bool IsAzureAdJoined_WithCmd()
        {
            string statusInformation = ExecuteCommand("DomainJoined");
            string domainJoinedStatus = GetDomainJoinedStatus(statusInformation);

            if (domainJoinedStatus == null)
                return (false);
            // The line must contain the field name exactly, since this comparison is
            // case-sensitive.
            return domainJoinedStatus.Contains(StringValues.domain_joined_field_name);
        }

        /// <summary>
        /// Picks the first non-empty output line that contains domainjoined in any case, or null
        /// when there is none.
        /// </summary>
        private string GetDomainJoinedStatus(string statusInformation) => statusInformation.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(s => s.ToLower().Contains("domainjoined"));

        private bool IsAzureAdJoined_WithDsRegCmd()
        {
            string result = ExecuteCommand("/status");
            bool isNotAzureAdJoinedResult = result.ToLower().Contains(StringValues.device_not_joined.ToLower());
            bool emptyDsRegResult = result == string.Empty;

            // Any non-empty output that lacks the not-joined text, compared case-insensitively,
            // counts as joined.
            return !isNotAzureAdJoinedResult && !emptyDsRegResult;
        }

        private string ExecuteCommand(string argument)
        {
            return CommandLine.ExecuteCommand(StringValues.dsregcmd_exe, argument);
        }
    }
}
