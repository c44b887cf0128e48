/*
 * Declares the credential lookups for scanning. KeyRing results are gathered for an asset, a
 * NetBIOS domain or an IP address. Credential lists come by CredentialType, or by an integer
 * target id for each cloud and device-management source. Setters record a credential id as correct
 * for an asset unique value, an IP or MAC address, or a domain, within a CredentialFamily.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Domain;

namespace Ralvorix.Scanning
{
    [CLSCompliant(false)]
    public interface ICredentialManager
    {
        /// <summary>
        /// The asset overload pairs the asset object with a separate old IP address;
        /// notOnlyServiceCred defaults to false, and logging goes to LogSection.MAIN unless another
        /// section is passed.
        /// </summary>
        KeyRing GetAllCredentialsForAsset(IScanningAsset myScanningAsset, string oldIpAddress,
            bool notOnlyServiceCred = false, LogSection logSection = LogSection.MAIN);

        /// <summary>
        /// Same lookup, with the asset's name, unique value, domain and both addresses passed as
        /// separate strings.
        /// </summary>
        KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress,
            string oldIpAddress, bool notOnlyServiceCred = false, LogSection logSection = LogSection.MAIN);

        /// <summary>
        /// Unlike the asset overloads, the log section here is nullable and defaults to null.
        /// </summary>
        KeyRing GetAllCredentialsForDomain(string netBiosDomain, LogSection? logSection = null);

        /// <summary>
        /// The log section must be given here, while the MAC address is optional and defaults to
        /// null.
        /// </summary>
        KeyRing GetAllCredentialsForIp(string ip, LogSection logSection, string mac = null);

        IEnumerable<ICredential> GetCredentialsForType(CredentialType type);

        IEnumerable<ICredential> GetCredentialsForOffice365Target(int targetId);

        IEnumerable<ICredential> GetCredentialsForOffice365V2Target(int targetId);
        
        IEnumerable<ICredential> GetCredentialsForAzureTarget(int targetId);

        IEnumerable<ICredential> GetCredentialsForAzureAdTarget(int targetId);

        IEnumerable<ICredential> GetCredentialsForIntuneTarget(int targetId);

        IEnumerable<ICredential> GetCredentialsForIntuneV2Target(int targetId);

        IEnumerable<ICredential> GetCredentialsForAwsScanningRegion(int scanningRegionId);

        IEnumerable<ICredential> GetCredentialsForChromeOsTarget(int targetId);

        IEnumerable<ICredential> GetCredentialsForVMwareWorkspaceOneUemTarget(int targetId);

        IEnumerable<ICredential> GetCredentialsForSccmTarget(int targetId);

        void SetCorrectCredentialForAssetUnique(string assetUnique, CredentialFamily family, int credId);

        void SetCorrectCredentialForIpMacAddress(string address, CredentialFamily family, int credId);

        void SetCorrectCredentialForDomain(string domain, CredentialFamily family, int credId);
    }
}
