/*
 * Turns the contents of a certificate store into domain Certificate objects and adds enhanced key
 * usages (EKUs) fetched through a remote PowerShell session. A store scan opens an IStore and
 * copies each unique certificate's fields and extensions. It then queries the same-named
 * LocalMachine store on the target machine and appends the returned EKUs by thumbprint. A failure
 * counter passed by reference can be shared across stores: -1 turns sharing off, and once the
 * counter reaches MaxRetries the PowerShell step is skipped. A second entry point lists
 * LocalMachine stores through PowerShell, rebuilds them from raw certificate bytes and scans each
 * one the same way.
 */
using Ralvorix.Service.Domain.CertificateScanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Credentials;
using Ralvorix.Service.Utilities.Security;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using Certificate = Ralvorix.Service.Domain.CertificateScanning.Certificate;
using System.Security.Cryptography.X509Certificates;
using Ralvorix.PowerShell;
using System.Management.Automation;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.ELinq;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    public class CertificateScanner 
        : ICertificateScanner
    {
        public CertificateScanner()
        {
        }

        /// <summary>
        /// Number of counted PowerShell connection failures after which EKU retrieval is skipped.
        /// It is read once from configuration with a default of 1, so with the default a counter of
        /// 1 or more stops further attempts.
        /// </summary>
        private static int MaxRetries = ConfigurationReader.GetIntSetting("CertificateScanner-MaxRetries", 1);
        /// <summary>
        /// Translates each single X509KeyUsageFlags bit into the domain KeyUsageType.
        /// ExtractKeyUsages tests every entry against a flag set, so a bit missing from this table
        /// is never reported.
        /// </summary>
        private static readonly Dictionary<X509KeyUsageFlags, KeyUsageType> _keyUsageMapping = new Dictionary<X509KeyUsageFlags, KeyUsageType>()
            {
                {X509KeyUsageFlags.CrlSign, KeyUsageType.CrlSign },
                {X509KeyUsageFlags.DataEncipherment, KeyUsageType.DataEncipherment },
                {X509KeyUsageFlags.DecipherOnly, KeyUsageType.DecipherOnly },
                {X509KeyUsageFlags.DigitalSignature, KeyUsageType.DigitalSignature },
                {X509KeyUsageFlags.EncipherOnly, KeyUsageType.EncipherOnly },
                {X509KeyUsageFlags.KeyAgreement, KeyUsageType.KeyAgreement },
                {X509KeyUsageFlags.KeyCertSign, KeyUsageType.KeyCertSign },
                {X509KeyUsageFlags.KeyEncipherment, KeyUsageType.KeyEncipherment },
                {X509KeyUsageFlags.NonRepudiation , KeyUsageType.NonRepudiation },
            };

        [CLSCompliant(false)]
        public List<Certificate> ScanCertificates(string scanDestination, ICredential credential, IStore store)
        {
            // -1 selects the non-counting branch of the overload below, so failures seen while
            // fetching EKUs are not carried back to the caller.
            int discardedReferenceToFail = -1;
            return ScanCertificates(scanDestination, credential, store, ref discardedReferenceToFail);
        }

        /// <summary>
        /// Scan for certificates.
        /// If a PowerShell connection could not be established for a certain credential/connection,
        /// then a fail counter is incremented.
        /// If the value of the counter is smaller than the PowerShell fail amount memory config setting
        /// then the retrieval of certificate information within the Expanded Key Usage can be executed.
        /// This is a costly operation so using a reference counter will make sure the certificates are
        /// added faster if the connection can not be established.
        /// </summary>
        /// <param name="scanDestination">Computer name</param>
        /// <param name="credential">Credentials provided</param>
        /// <param name="store">Store to retrieve</param>
        /// <param name="powershellConnectionFailed">Reference variable measuring fault of the PowerShell Connection</param>
        [CLSCompliant(false)]
        public List<Certificate> ScanCertificates(string scanDestination, ICredential credential, IStore store, ref int powershellConnectionFailed)
        {
            // Any CryptographicException raised in this block is reported as a failure to open the
            // store, whether it comes from Open or from reading and converting certificates.
            try
            {
                // OpenExistingOnly opens a store only if it already exists, rather than creating
                // it.
                store.Open(OpenFlags.OpenExistingOnly);
                // A counter of 0 or more is shared with the caller and may be changed by the
                // PowerShell step. -1 routes to the overload that works on a private copy.
                if (powershellConnectionFailed > -1)
                {
                    return GetCertificates(store, scanDestination, credential, ref powershellConnectionFailed);
                }
                else
                {
                    return GetCertificates(store, scanDestination, credential);
                }
            }
            catch (CryptographicException cryptographicException)
            {
                throw CertificateScanningException.OpenCertificateStoreFailed("Certificate store " + store.Name + " could not be opened in " + store.Folder, cryptographicException);
            }
        }

        [CLSCompliant(false)]
        public List<Certificate> GetCertificatesViaPowerShell(string scanDestination, ICredential credential = null)
        {
            var results = new List<Certificate>();

            // With the default MaxRetries, the stores below each attempt their own EKU query,
            // because they are scanned through the non-counting path.
            var stores = GetStoresViaPowerShell(scanDestination, credential);
            // Null means the session threw or did not report ExecutionSucceeded, so it is raised
            // as an error. An empty list, which also results from incomplete credentials, only
            // yields an empty result.
            if (stores == null)
            {
                var errorMessage = "No stores are fetched via powershell";
                WritePowerShellLogs(errorMessage, null, LogLevel.LevelDebugPlus);
                throw new InvalidOperationException(errorMessage);
            }

            if (stores.IsEmpty())
            {
                WritePowerShellLogs("Not one store was scanned", null, LogLevel.LevelDebugPlus);

                return results;
            }

            // The wrappers are not opened here. Their Certificates fall back to the collection
            // parsed from PowerShell output when the underlying store lists none.
            foreach (var x509StoreWrapper in stores)
            {
                var other = GetCertificates(x509StoreWrapper, scanDestination, credential);
                results.AddRange(other);
            }

            return results;
        }

        /// <summary>
        /// Works on a local counter of -1, so nothing is reported back. This lets
        /// GetCertificatesViaPowerShell and the -1 branch share the enriched path.
        /// </summary>
        private static List<Certificate> GetCertificates(IStore storeValue, string scanDestination, ICredential credential)
        {
            int discardedReferenceToFail = -1;
            return GetCertificates(storeValue, scanDestination, credential, ref discardedReferenceToFail);
        }

        /// <summary>
        /// Builds certificates from the store, then adds EKUs from one PowerShell query for the
        /// whole store, matched by thumbprint. The counter is handed on to the connection, so
        /// failures can accumulate across stores that share it.
        /// </summary>
        private static List<Certificate> GetCertificates(IStore storeValue, string scanDestination, ICredential credential, ref int powershellConnectionFailed)
        {
            Dictionary<string, List<CertificateEnhancedKeyUsage>> enhancedKeyUsages;

            // Add Enhance Key Usage to the list of keys
            var toReturn = GetCertificates(storeValue);

            // An empty store needs no EKU lookup, so no remote session is opened for it.
            if (toReturn.Count == 0)
            {
                return toReturn;
            }

            // Example: with MaxRetries 1, a shared counter at 0 lets the query run. If the
            // connection raises it to 1, later stores sharing that counter return here with only
            // the EKUs read from the certificates themselves.
            if (powershellConnectionFailed >= MaxRetries)
            {
                Logger.LogSection(LogSection.CertificateScanner,
                    LogLevel.LevelDebugPlusPlus,
                    "Skip EKU retrieval, due to failed connections",
                    LoggingType.LogBoth);

                return toReturn;
            }

            // An empty dictionary comes back on every failure path, so the loop below then changes
            // nothing.
            enhancedKeyUsages = GetIndividualEnhancedKeyUsages(scanDestination, credential, storeValue.Name, ref powershellConnectionFailed);

            foreach (var certificate in toReturn.Where(
                    item => enhancedKeyUsages.ContainsKey(item.Thumbprint)
                  )
                )
            {
                // Appends to, rather than replaces, the EKUs already read from the certificate's
                // own extension in GetCertificateExtensions.
                certificate.EnhancedKeyUsages.AddRange(enhancedKeyUsages[certificate.Thumbprint]);
            }

            return toReturn;
        }

        /// <summary>
        /// Returns an empty list when credentials are incomplete and the parsed stores on success.
        /// It returns null when the session throws or the command does not report
        /// ExecutionSucceeded, and the caller treats null as a connection failure.
        /// </summary>
        private static List<X509StoreWrapper> GetStoresViaPowerShell(string scanDestination, ICredential credential)
        {
            PsScriptResult psResult;

            var connectedSucces = false;
            var toReturn = new List<X509StoreWrapper>();

            WritePowerShellLogs("Trying to connect via powershell with credentialid: " + credential?.DisplayName + " to server: " + scanDestination + ".", null, LogLevel.LevelDebugPlus);

            if (credential == null || string.IsNullOrEmpty(credential.Username) || credential.Password == null)
            {
                WritePowerShellLogs("No local credentials provided", null, LogLevel.LevelDebugPlus);
                return toReturn;
            }

            // The SecureString copy of the user name is disposed when this block ends, after the
            // session has used it.
            using (var username = MyStrings.StringToSecureString(credential.Username))
            {
                var credentials = new List<SecureCredentials>
                {
                    new SecureCredentials(username, credential.Password)
                };
                try
                {
                    // A local counter that is then discarded, so whatever LogRemoteShellDetails
                    // records in it reaches no caller.
                    var fictiveConnections = 0;
                    PsRunner.LogRemoteShellDetails(scanDestination, credentials, ref fictiveConnections);
                    // Lists the children of the LocalMachine certificate drive on the target.
                    // ConvertToCertificateWrapper reads the returned items strictly in order.
                    psResult = PsRunner.ConnectAndExecute(scanDestination, credentials, "Get-ChildItem -Path Cert:\\LocalMachine\\");
                    if(psResult != null)
                    { 
	                    if (psResult.Status.Equals(PsTaskStatus.ExecutionSucceeded))
	                    {
	                        // Success is marked before parsing. If parsing throws, the exception
	                        // is caught below, yet the partly filled list is still returned.
	                        connectedSucces = true;
	                        // Scratch buffer the parser reuses for the certificates of the store
	                        // currently being read.
	                        var certificates = new List<X509Certificate2>();
	                        ConvertToCertificateWrapper(psResult, certificates, toReturn);
	                    }
                    }
                    WritePowerShellLogs("psResult.ErrorMessage: " + psResult?.ErrorMessage, null, LogLevel.LevelDebugPlus);
                }
                catch (Exception ex)
                {
                    WritePowerShellLogs("Certificate scanning via PowerShell failed for server " + scanDestination + ".", ex, LogLevel.LevelDebugPlus);
                }
            }

            return connectedSucces ? toReturn : null;
        }
        /// <summary>
        /// Walks the PowerShell items in order. An item with PSParentPath starts a new store and
        /// flushes the previous one with the certificates gathered so far. An item with a
        /// Certificate property adds one certificate built from its raw bytes. Example: items
        /// StoreA, c1, c2, StoreB, c3 give A with c1 and c2, and B with c3.
        /// </summary>
        private static void ConvertToCertificateWrapper(PsScriptResult psResult, List<X509Certificate2> certificates, List<X509StoreWrapper> toReturn)
        {
            X509Store store = null;

            foreach (var item in psResult.Items.Select(o => o.Properties))
            {
                if(item["PSParentPath"] != null)
                {
                    if (store != null)
                    {
                        var x509StoreWrapper = new X509StoreWrapper(store, new X509Certificate2Collection(certificates.ToArray()));
                        toReturn.Add(x509StoreWrapper);

                    }
                    // Cleared even before the first store, so certificate items that arrive ahead
                    // of any store item are dropped.
                    certificates.Clear();

                    // The store is only named and bound to LocalMachine here, never opened; the
                    // wrapper serves the gathered certificates for it.
                    store = new X509Store((string)item["Name"].Value, StoreLocation.LocalMachine);
                }
                else if (item["Certificate"] != null)
                {
                    var cert = new X509Certificate2((byte[])item["Certificate"].Value);
                    certificates.Add(cert);
                }
            }

            // Flushes the last store, which has no following store item to trigger the flush.
            if (store != null)
            {
                toReturn.Add(new X509StoreWrapper(store, new X509Certificate2Collection(certificates.ToArray())));
            }
        }


        #region Logger

        static private void WritePowerShellLogs(string logMessage, Exception exception, LogLevel logLevel)
        {
            Logger.LogSection(LogSection.PowerShell, logLevel, exception, logMessage, LoggingType.LogBoth);
        }

        #endregion

        /// <summary>
        /// Retrieves all certificates in the store.
        /// </summary>
        /// <param name="storeValue"></param>
        private static List<Certificate> GetCertificates(IStore storeValue)
        {
            var list = new List<Certificate>();

            // Works on an opened store or on a wrapper with a fallback collection. Duplicates are
            // found by a linear search of the list built so far, using an ordinal, case-sensitive
            // thumbprint comparison, so only the first occurrence is kept.
            var certificateEnumerator = storeValue.Certificates.GetEnumerator();
            while (certificateEnumerator.MoveNext())
            {
                var certificate = certificateEnumerator.Current;
                if (!list.Any(item => string.Equals(certificate.Thumbprint, item.Thumbprint)))
                {
                    // GetNameInfo's second argument selects the issuer (true) or the subject
                    // (false). A null SignatureAlgorithm leaves the name null.
                    var toAdd = new Certificate
                    {
                        FriendlyName = certificate.FriendlyName,
                        Thumbprint = certificate.Thumbprint,
                        Serial = certificate.SerialNumber,
                        Subject = certificate.Subject,
                        SubjectName = certificate.GetNameInfo(X509NameType.SimpleName, false),
                        Issuer = certificate.Issuer,
                        IssuerName = certificate.GetNameInfo(X509NameType.SimpleName, true),
                        StartDate = certificate.NotBefore,
                        ExpirationDate = certificate.NotAfter,
                        IsArchived = certificate.Archived,
                        HasPrivateKey = certificate.HasPrivateKey,
                        Version = certificate.Version,
                        SignatureAlgorithm = certificate.SignatureAlgorithm?.FriendlyName,
                        DnsNameList = certificate.GetNameInfo(X509NameType.DnsName, false)
                    };
                    // Each new certificate records only the store it came from.
                    // CertificateScanningService later merges the locations of equal thumbprints.
                    toAdd.Locations.Add(new CertificateLocation { Store = storeValue.Name, Folder = storeValue.Folder });
                    GetCertificateExtensions(certificate, toAdd);
                    list.Add(toAdd);
                }
            }
            return list;
        }

        /// <summary>
        /// Matches extensions by OID friendly name, case-insensitively, not by OID value, and skips
        /// extensions without a friendly name. A later matching extension overwrites Template,
        /// SubjectAlternativeName or KeyUsages set by an earlier one, while EKUs accumulate.
        /// </summary>
        private static void GetCertificateExtensions(X509Certificate2 certificate, Certificate newCertificate)
        {
            foreach (var extension in certificate.Extensions)
            {
                if (string.IsNullOrWhiteSpace(extension.Oid?.FriendlyName))
                {
                    continue;
                }

                if (extension.Oid.FriendlyName.CaseInsensitiveEquals("ICertificateTemplate")
                    || extension.Oid.FriendlyName.CaseInsensitiveEquals("Certificate Template Information"))
                {
                    // Format(false) renders the extension on a single line.
                    newCertificate.Template = extension.Format(false);
                }
                else if (extension.Oid.FriendlyName.CaseInsensitiveEquals("ISubject Alternative Name")
                    || extension.Oid.FriendlyName.CaseInsensitiveEquals("Subject Alternative Name"))
                {
                    // Formats the subject alternative names from the raw bytes with the
                    // extension's OID, on one line.
                    newCertificate.SubjectAlternativeName = new AsnEncodedData(extension.Oid, extension.RawData).Format(false);
                }
                else if (extension.Oid.FriendlyName.CaseInsensitiveEquals("Key Usage"))
                {
                    // The cast expects the typed X509KeyUsageExtension instance; an
                    // InvalidCastException here is not caught by ScanCertificates.
                    var keyUsageExtention = (X509KeyUsageExtension)extension;
                    newCertificate.KeyUsages = ExtractKeyUsages(keyUsageExtention.KeyUsages).ToList();
                }
                else if (extension.Oid.FriendlyName.CaseInsensitiveEquals("Enhanced Key Usage"))
                {
                    foreach (var oid in ((X509EnhancedKeyUsageExtension)extension).EnhancedKeyUsages)
                    {
                        // EKU entries without a friendly name get "N/A", so OidName is never null
                        // on this path.
                        newCertificate.EnhancedKeyUsages.Add(new CertificateEnhancedKeyUsage
                        {
                            OidName = oid.FriendlyName ?? "N/A",
                            OidValue = oid.Value
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Runs a recursive Get-ChildItem on one LocalMachine store of the target and groups the
        /// returned EKU entries by certificate thumbprint. The shared counter goes to
        /// ConnectAndExecute, and any exception or unsuccessful status yields an empty dictionary.
        /// </summary>
        private static Dictionary<string, List<CertificateEnhancedKeyUsage>> GetIndividualEnhancedKeyUsages(string scanDestination, ICredential credential, string storeName, ref int powershellConnectionFailed)
        {
            WritePowerShellLogs("Trying to get certificate EKUs via powershell for server:  " + scanDestination + ".", null, LogLevel.LevelDebugPlus);
            if (credential != null)
            {
                WritePowerShellLogs("Trying to connect via powershell with credentialid: " + credential.DisplayName + " to server: " + scanDestination + ".", null, LogLevel.LevelDebugPlus);

            }
            PsScriptResult psResult;
            SecureString username = null;
            try
            {
                List<SecureCredentials> credentials = null;
                // Incomplete credentials leave the list null, and the null list is still passed to
                // PsRunner.
                if (credential != null && !string.IsNullOrEmpty(credential.Username) && credential.Password != null)
                {
                    username = MyStrings.StringToSecureString(credential.Username);
                    credentials = new List<SecureCredentials>
                    {
                        new SecureCredentials(username, credential.Password)
                    };
                }
             
                PsRunner.LogRemoteShellDetails(scanDestination, credentials);
                // Example: the factory names stores like \\HOST\My. The text after the last
                // backslash gives My, and the command becomes Get-ChildItem -Path
                // Cert:\LocalMachine\My\ -Recurse. A name without a backslash is used whole.
                var backslash = storeName.LastIndexOf('\\');
                var storeShortName = backslash >= 0 ? storeName.Substring(backslash + 1) : storeName;
                var pspath = "Get-ChildItem -Path {path} -Recurse".Replace("{path}", "Cert:\\LocalMachine\\" + storeShortName + "\\");
                psResult = PsRunner.ConnectAndExecute(scanDestination, credentials, pspath, ref powershellConnectionFailed);
                if (psResult != null)
                {
                    if (psResult.Status.Equals(PsTaskStatus.ExecutionSucceeded))
                    {
                        return ConvertToEnhanceKeyUsage(psResult);
                    }
                }
                WritePowerShellLogs("psResult.ErrorMessage: " + psResult?.ErrorMessage, null, LogLevel.LevelDebugPlus);
            }
            catch (Exception ex)
            {
                WritePowerShellLogs("Get additional information about certificate specific EKU's via PowerShell failed for server " + scanDestination + ".", ex, LogLevel.LevelDebugPlus);
            }
            finally
            {
                // Disposed in finally, so the SecureString is released after the early return,
                // after a failure and after an exception.
                username?.Dispose();
            }

            return new Dictionary<string, List<CertificateEnhancedKeyUsage>>();
        }

        /// <summary>
        /// Reads Value, FriendlyName and Thumbprint from each item, matching property names
        /// case-insensitively. An item is kept only if all three are non-empty strings; a
        /// non-string value becomes null through the as cast and causes the item to be skipped.
        /// Keys compare exactly, so they match only thumbprints written in the same case as
        /// Certificate.Thumbprint.
        /// </summary>
        private static Dictionary<string, List<CertificateEnhancedKeyUsage>> ConvertToEnhanceKeyUsage(PsScriptResult psResult)
        {
            var results = new Dictionary<string, List<CertificateEnhancedKeyUsage>>();
            foreach (var item in psResult.Items.Select(o => o.Properties))
            {
                string key = null;
                string OIDVal = null;
                string OIDName = null;
                foreach (var prop in item)
                {
                    if (prop.Name.CaseInsensitiveEquals("Value"))
                    {
                        OIDVal = prop.Value as string;
                    }
                    else if (prop.Name.CaseInsensitiveEquals("FriendlyName"))
                    {
                        OIDName = prop.Value as string;
                    }
                    else if (prop.Name.CaseInsensitiveEquals("Thumbprint"))
                    {
                        key = prop.Value as string;
                    }
                }
                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(OIDName) && !string.IsNullOrEmpty(OIDVal))
                {
                    if (!results.ContainsKey(key))
                    {
                        results.Add(key, new List<CertificateEnhancedKeyUsage>());
                    }
                    results[key].Add(new CertificateEnhancedKeyUsage
                    {
                        OidName = OIDName,
                        OidValue = OIDVal
                    });
                }
            }

            return results;
        }

        /// <summary>
        /// Lazy sequence with one usage per mapped flag contained in flags. Example:
        /// DigitalSignature | KeyEncipherment yields those two, while None yields nothing because
        /// HasFlag of a non-zero bit is false for zero.
        /// </summary>
        public static IEnumerable<CertificateKeyUsage> ExtractKeyUsages(X509KeyUsageFlags flags)
        {
            return _keyUsageMapping
                .Where(kv => flags.HasFlag(kv.Key))
                .Select(kv => new CertificateKeyUsage(kv.Value));
        }
    }
}
