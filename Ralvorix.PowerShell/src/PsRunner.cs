/*
 * Runs PowerShell scripts either in a local in-process session or over WinRM on remote hosts, and
 * reports status per target through PsResult and per script through PsScriptResult. The public
 * entry points all lead to the list-based ConnectAndExecute overloads. For each target these
 * either run the scripts locally or open a remote runspace, trying each credential in turn, HTTPS
 * first and falling back to HTTP on certain transport errors. Two process-wide caches shape those
 * attempts: recent failures are replayed for five minutes without reconnecting, and recent HTTP
 * successes shorten the next HTTPS connect timeout for the same target and user. On a remote
 * target an embedded script must first succeed through AddRemoteCredentials before any caller
 * script runs, and both caches are pruned lazily, at most once a minute.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Text;
using System.Threading;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.IpAddresses;
using Ralvorix.Service.Utilities.Unopinionated;

namespace Ralvorix.PowerShell
{
    using CommonFunctions = Ralvorix.Service.Utilities.Unopinionated.CommonFunctions;

    /// <summary>
    /// Provides functionality to run PowerShell scripts against a remote machine
    /// </summary>
    public static class PsRunner
    {
        /// <summary>
        /// Configuration keys read through ConfigurationReader. The two timeout settings are stored
        /// in seconds and are converted to milliseconds in the field initializers below.
        /// </summary>
        const string sOperationTimeout = "Computer\\Network\\PS Operation Timeout in seconds";
        const string sHttpsOperationTimeout = "Computer\\Network\\PS HTTPS Operation Timeout in seconds";
        const string sSkipCacheDisabledConnectionAttempt = "Computer\\Network\\Disable cached PS connection attempts";
        const string sSkipPsCertificateChecks = "Computer\\Network\\Skip PS HTTPS certificate checks";
        /// <summary>
        /// The defaults are kept in milliseconds but are divided by 1000 when passed as
        /// configuration defaults, because the settings are in seconds. The initializers then
        /// multiply the result back by 1000.
        /// </summary>
        const int DefaultPsOperationTimeout = 30000; //30 seconds
        const int DefaultPsHttpsOperationTimeout = 5000; //5 seconds

        // Value is Ticks of DateTime; using Interlocked allows tiny race conditions to resolve themselves benignly.
        static long lastIdleCleanupTicks;

        /// <summary>
        /// Failure cache keyed by target, resolved port and user name as used in the attempt, with
        /// "&lt;no target&gt;" or "&lt;no user&gt;" when either is missing. A hit younger than
        /// connectionFailureCacheTimeSpan makes GetRemoteRunspace copy the stored status and
        /// message into the result and return null without connecting. Entries are written for
        /// every counted failure, and also under the HTTPS key when the HTTP fallback fails too.
        /// </summary>
        static readonly ConcurrentDictionary<(string sanitizedTarget, int port, string sanitizedUser), PsFailureInfo> psConnectionFailures = new ConcurrentDictionary<(string sanitizedTarget, int port, string sanitizedUser), PsFailureInfo>();

        /// <summary>
        /// Holds the time an implicit-port HTTP (5985) connection succeeded for a target and user.
        /// A fresh entry, under one hour old, makes the next implicit HTTPS attempt use the short
        /// HTTPS timeout, so hosts already seen answering on HTTP spend less time on the HTTPS try.
        /// An implicit HTTPS success removes the entry.
        /// </summary>
        static readonly ConcurrentDictionary<(string sanitizedTarget, string sanitizedUser), DateTime> usedConnectionSuccessCache = new ConcurrentDictionary<(string sanitizedTarget, string sanitizedUser), DateTime>();

        /// <summary>
        /// Lifetimes of the two caches. Lookups count an entry as valid while its age is strictly
        /// below these spans, and pruning removes it once its age is greater than or equal to them,
        /// so both agree at the boundary.
        /// </summary>
        static readonly TimeSpan connectionFailureCacheTimeSpan = TimeSpan.FromMinutes(5);
        static readonly TimeSpan connectionSuccessCacheTimeSpan = TimeSpan.FromHours(1);
        /// <summary>
        /// Minimum gap between two pruning runs in CleanupIdleFailuresMaybe; the check compares raw
        /// tick counts against this span.
        /// </summary>
        static readonly TimeSpan idleFailureCleanupCheck = TimeSpan.FromMinutes(1); //Check for idle failures at most every 60 seconds

        /// <summary>
        /// Read once when the type initializes. The same flag feeds SkipCACheck, SkipCNCheck and
        /// SkipRevocationCheck in CreateRunspace, so a change to the setting takes effect only
        /// after a restart.
        /// </summary>
        static readonly bool skipPsCertificateChecks = ConfigurationReader.GetBooleanSetting(sSkipPsCertificateChecks, true, true, true);

        /// <summary>
        /// The setting is in seconds, so the default of 5 becomes 5000 ms. This value is used only
        /// as the connect timeout of implicit-port HTTPS attempts, when usedConnectionSuccessCache
        /// holds a fresh entry for the target and user.
        /// </summary>
        static readonly int psHttpsOperationTimeoutMilliseconds = ConfigurationReader.GetIntSetting(sHttpsOperationTimeout, DefaultPsHttpsOperationTimeout / 1000) * 1000;

        /// <summary>
        /// Replaceable clock. Every cache timestamp and age check reads time through it, and
        /// ResetForTests restores the real UTC clock.
        /// </summary>
        internal static Func<DateTime> UtcNow = () => DateTime.UtcNow;
        /// <summary>
        /// Evaluated on every connection attempt, unlike the static readonly settings, so toggling
        /// the setting takes effect at once. When it returns true, neither cache is consulted for
        /// the failure shortcut or for the timeout choice. Failures and successes are still written
        /// to the caches.
        /// </summary>
        internal static Func<bool> ConnectionCachesDisabled = () => ConfigurationReader.GetBooleanSetting(sSkipCacheDisabledConnectionAttempt);

        /// <summary>
        /// Embedded payload that is only turned into text by the initializer below and is not read
        /// anywhere else.
        /// </summary>
        static readonly byte[] remoteCredentialAdderZipBytes = { 0x1F, 0x8B, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x04, 0x00, 0x7D, 0x55, 0x5D, 0x6F, 0xD3, 0x30, 0x14, 0x7D, 0x9F, 0xB4, 0xFF, 0xE0, 0x55, 0x48, 0x4B, 0xA4, 0x60, 0x8D, 0xED, 0x8D, 0x08, 0xC1, 0xE8, 0x3E, 0xA8, 0xD8, 0x46, 0xB5, 0x6C, 0x42, 0x02, 0xF1, 0xE0, 0x3A, 0x77, 0xAB, 0xC1, 0xB5, 0x23, 0xDB, 0x69, 0x56, 0xA2, 0xFC, 0x77, 0xAE, 0x9D, 0xB4, 0x4B, 0x58, 0xE0, 0xA5, 0x72, 0x7C, 0x7D, 0xCF, 0x3D, 0xF7, 0xDC, 0x8F, 0x9E, 0xE6, 0xF9, 0xEB, 0xBB, 0x4D, 0x01, 0x24, 0xFC, 0x9E, 0xC1, 0x83, 0x50, 0xC2, 0x09, 0xAD, 0xC8, 0x87, 0xC3, 0xFD, 0x3D, 0xC5, 0x56, 0x60, 0x0B, 0xC6, 0x81, 0x5C, 0x31, 0x65, 0x2B, 0x80, 0x02, 0x0C, 0x9D, 0xEB, 0x0A, 0x4C, 0xB6, 0x04, 0x29, 0xEB, 0xD2, 0x0A, 0xF5, 0x48, 0xB2, 0x8D, 0x75, 0xB0, 0x4A, 0xFB, 0x1F, 0xF4, 0x9A, 0x29, 0xF6, 0x08, 0x2B, 0x50, 0x8E, 0x9E, 0x96, 0x4E, 0xAF, 0x98, 0xC7, 0x1C, 0x3E, 0xB9, 0x2D, 0x95, 0x13, 0x2B, 0xA0, 0x33, 0xE5, 0xC0, 0xE8, 0x22, 0x03, 0xB3, 0x16, 0x1C, 0xEC, 0xF0, 0x51, 0x06, 0xBC, 0x34, 0xC2, 0x6D, 0xC6, 0x6F, 0xE9, 0xDC, 0x08, 0xC5, 0x45, 0xC1, 0xE4, 0xD0, 0x7E, 0x03, 0x6E, 0x3C, 0xD6, 0x54, 0x2B, 0xEB, 0x0C, 0x13, 0x0A, 0xF2, 0xF3, 0x27, 0x04, 0x79, 0xC9, 0xEA, 0x52, 0xEA, 0x05, 0x93, 0xE2, 0x77, 0x4B, 0xB8, 0x28, 0x17, 0x52, 0x70, 0xC2, 0x25, 0xB3, 0x96, 0xDC, 0x3B, 0x21, 0xEB, 0xEF, 0x67, 0x52, 0xCE, 0x56, 0x85, 0x36, 0x2E, 0x9A, 0xB0, 0x7C, 0xCD, 0x0A, 0x71, 0x72, 0x4C, 0x73, 0x29, 0x27, 0x09, 0x99, 0x2E, 0x99, 0xC9, 0xC0, 0x91, 0x77, 0xDB, 0x53, 0x48, 0x3D, 0x21, 0x78, 0xBA, 0x62, 0xD6, 0x9D, 0x1B, 0xA3, 0x0D, 0x1A, 0x9D, 0x29, 0x21, 0xFE, 0x51, 0x18, 0xB1, 0x66, 0x0E, 0x88, 0x75, 0x18, 0x89, 0x13, 0x78, 0x42, 0x11, 0x14, 0x59, 0x68, 0x2D, 0xC9, 0x95, 0x7E, 0xD4, 0xEA, 0xDE, 0x82, 0x89, 0x90, 0xAB, 0xA7, 0x26, 0x0B, 0xFB, 0xDB, 0x7F, 0xDF, 0x60, 0x39, 0x92, 0xDE, 0xDD, 0x19, 0xEA, 0x2A, 0x54, 0x82, 0x02, 0xCE, 0x9D, 0x09, 0x37, 0x73, 0xE4, 0x59, 0x69, 0x93, 0x27, 0x42, 0x39, 0x92, 0x57, 0x01, 0xC9, 0xD7, 0xB5, 0xFF, 0x3D, 0x37, 0x7A, 0x2D, 0x72, 0x30, 0x89, 0x81, 0x07, 0xD2, 0xF9, 0x16, 0xCB, 0x3B, 0xFD, 0x0B, 0x54, 0x9C, 0x7E, 0xBF, 0x05, 0x29, 0xD8, 0x42, 0x48, 0x54, 0x17, 0xC5, 0x42, 0xAD, 0xB8, 0x8B, 0xBC, 0x6A, 0x02, 0xD5, 0x51, 0x7C, 0x43, 0xBF, 0x0A, 0x29, 0x6F, 0xB4, 0x9B, 0x6A, 0x63, 0xCA, 0xC2, 0x65, 0xC8, 0x1E, 0x30, 0x73, 0x6C, 0x8B, 0xAC, 0xE4, 0x58, 0x3D, 0x1B, 0xFF, 0xE8, 0x2B, 0xF4, 0x19, 0x93, 0x02, 0x79, 0x72, 0x3C, 0x19, 0x55, 0xE1, 0x5F, 0x92, 0xFD, 0x57, 0x9D, 0xA9, 0xD4, 0x16, 0x3E, 0x31, 0x95, 0x4B, 0x88, 0x3A, 0xF6, 0xCB, 0x2F, 0x8B, 0x9F, 0xC0, 0x5D, 0x3C, 0x2C, 0x17, 0x72, 0x00, 0x63, 0xB5, 0x0A, 0x95, 0xF4, 0xB9, 0x20, 0xCA, 0xDB, 0xD9, 0x99, 0xB0, 0x85, 0xB6, 0x6C, 0x21, 0xA1, 0xDE, 0x06, 0xF9, 0x2A, 0x54, 0xAE, 0x2B, 0x3B, 0xCB, 0xB1, 0x5B, 0x31, 0x6D, 0x52, 0x89, 0xF4, 0x6F, 0xD3, 0x08, 0x14, 0x3E, 0xE3, 0xDB, 0x80, 0x63, 0xF6, 0xE8, 0x25, 0x6C, 0x5C, 0x3B, 0xB3, 0xA9, 0xDD, 0x52, 0x58, 0x8A, 0xCE, 0x98, 0x74, 0x25, 0xE8, 0xB3, 0x2B, 0x44, 0x71, 0xDA, 0xD9, 0x82, 0x29, 0x6D, 0x38, 0x73, 0x7C, 0x49, 0xA2, 0xF3, 0x27, 0x0E, 0x85, 0x47, 0x8E, 0x6B, 0x74, 0x68, 0x13, 0x68, 0x1F, 0x1B, 0x5D, 0xA5, 0x4D, 0xD3, 0x91, 0x58, 0x6B, 0x91, 0x93, 0x9D, 0x35, 0x84, 0x12, 0x0F, 0x24, 0xDA, 0x85, 0x3B, 0x78, 0x47, 0x54, 0x29, 0x65, 0x5C, 0xFF, 0x2F, 0x29, 0xB7, 0x2A, 0x7C, 0x71, 0x3A, 0x9F, 0xB4, 0xC7, 0xD5, 0xFB, 0xA6, 0x68, 0xA6, 0xF7, 0xE8, 0xED, 0xA3, 0xE3, 0xF1, 0x99, 0x4B, 0xD3, 0xE0, 0xE2, 0x60, 0x52, 0x6E, 0x86, 0x14, 0x9B, 0x1D, 0xBB, 0xAE, 0x92, 0xA3, 0x41, 0x7B, 0x1A, 0x84, 0xB6, 0x9F, 0x67, 0x53, 0x03, 0x41, 0x36, 0x26, 0x09, 0xC7, 0x63, 0x5C, 0x77, 0x95, 0x76, 0xBE, 0x4B, 0xDB, 0xE2, 0x23, 0xA5, 0xF6, 0x92, 0x7E, 0xC3, 0xF5, 0x91, 0xFA, 0x74, 0x43, 0x7F, 0x18, 0x9E, 0xFA, 0x66, 0x97, 0xBD, 0x5E, 0x3B, 0x4A, 0xB7, 0x6D, 0x5E, 0x7D, 0xC4, 0xF1, 0x19, 0xF1, 0xC4, 0x85, 0x81, 0x63, 0xF3, 0xAB, 0x17, 0x56, 0x85, 0x9C, 0xA1, 0x22, 0x7D, 0x32, 0x91, 0x27, 0x43, 0x77, 0xA3, 0x18, 0xEC, 0x61, 0x17, 0x41, 0x16, 0xA6, 0x32, 0x8A, 0x63, 0x7A, 0x09, 0xEE, 0x05, 0x1A, 0x2A, 0xB1, 0x0B, 0x7D, 0xCD, 0x8C, 0x5D, 0x32, 0x49, 0xFB, 0x7E, 0x77, 0xFA, 0x63, 0x76, 0x77, 0xDB, 0xA2, 0x6F, 0x47, 0x38, 0x4E, 0x8D, 0xA7, 0xE0, 0x97, 0x0E, 0x7D, 0xDE, 0x08, 0x8A, 0x3F, 0x87, 0xC7, 0x73, 0xB7, 0x01, 0x5A, 0xF0, 0xE4, 0x38, 0x39, 0x0A, 0x43, 0xDD, 0x53, 0x29, 0x4E, 0x7D, 0x0F, 0x1C, 0x18, 0x1E, 0xD7, 0x7D, 0x45, 0xB6, 0x24, 0x2E, 0xDB, 0xA1, 0xC4, 0x8E, 0x38, 0x39, 0x0E, 0xB6, 0x41, 0x29, 0xBD, 0x6B, 0xC7, 0xFB, 0x60, 0xA0, 0x59, 0x5C, 0x6F, 0x01, 0xFC, 0xD7, 0x85, 0x01, 0x08, 0xFC, 0xDB, 0xB7, 0x1E, 0x61, 0x17, 0x34, 0xF4, 0x68, 0xD0, 0xE9, 0xB4, 0x28, 0xB0, 0x0F, 0x42, 0xDD, 0x77, 0x0D, 0xDD, 0x2D, 0x38, 0x7A, 0xA1, 0x0D, 0xFE, 0x43, 0x44, 0xD3, 0x52, 0x3A, 0xD4, 0x64, 0xA6, 0x1E, 0x34, 0xFE, 0x2B, 0xAC, 0x99, 0x11, 0x4C, 0xB9, 0xEE, 0x32, 0x99, 0x5C, 0x30, 0x21, 0x21, 0xC7, 0xE4, 0x88, 0xD4, 0x8F, 0x04, 0xFF, 0xA1, 0xDC, 0x12, 0x48, 0x89, 0x62, 0x90, 0xC3, 0xFA, 0xA8, 0x39, 0xA4, 0x64, 0x24, 0x19, 0x4C, 0xB5, 0x7E, 0xD3, 0xD0, 0x49, 0x32, 0x2C, 0xDC, 0x4E, 0x8A, 0x18, 0xC9, 0x1A, 0x40, 0x7C, 0x15, 0x38, 0x8E, 0xCE, 0xB1, 0x37, 0xFC, 0x35, 0xCB, 0x51, 0x5F, 0x61, 0x84, 0xD8, 0x0A, 0x16, 0x8A, 0xD5, 0x5F, 0x50, 0x83, 0x4A, 0xE0, 0x30, 0x34, 0xFB, 0x7B, 0x87, 0x1F, 0xF6, 0xF7, 0x5E, 0xBD, 0xDF, 0xDF, 0xFB, 0x03, 0xE5, 0x4F, 0x00, 0xB8, 0x79, 0x07, 0x00, 0x00, 0x79, 0x07, 0x00, 0x00 };

        /// <summary>
        /// Unpacked with CommonFunctions.UnZip and decoded as ASCII once, at type initialization.
        /// The resulting text becomes the script block that AddRemoteCredentials runs on every
        /// remote target before any caller script.
        /// </summary>
        static readonly string remoteCredentialAdderScript = Encoding.ASCII.GetString(CommonFunctions.UnZip(remoteCredentialAdderZipBytes));

        /// <summary>
        /// The setting is in seconds, so the default of 30 becomes 30000 ms. It is typed uint,
        /// which is why GetRemoteRunspace casts the HTTPS timeout to uint inside its conditional
        /// expression and then casts the chosen value back to int.
        /// </summary>
        static uint psOperationTimeoutMilliseconds = (uint)(ConfigurationReader.GetIntSetting(sOperationTimeout, DefaultPsOperationTimeout / 1000) * 1000);

        /// <summary>
        /// These null values are assigned to the matching WSManConnectionInfo properties in
        /// CreateRunspace.
        /// </summary>
        static readonly int? maximumReceivedDataSizePerCommand = null;
        static readonly int? maximumReceivedObjectSize = null;

        /// <summary>
        /// Resolved through DNS once, when the type initializes; an exception here would surface as
        /// a type initialization failure for the whole class. IsTargetLocal compares targets
        /// against both names without regard to case.
        /// </summary>
        static readonly string fqdnName = Dns.GetHostEntry("localhost").HostName;
        static readonly string machineName = Environment.MachineName;

        /// <summary>
        /// Checked at the start of each LogRemoteShellDetails call, so the setting can change at
        /// run time. The delegate can be replaced, and ResetForTests restores it.
        /// </summary>
        internal static Func<bool> ShouldLogRemoteShellDetails = () => ConfigurationReader.GetBooleanSetting(LsConstants.configLogRemoteShellDetails, false, false, false);
        /// <summary>
        /// Seam used to open a runspace. GetRemoteRunspace calls it only after both the target and
        /// the user name pass validation, and it classifies any exception it throws there,
        /// including PSRemotingTransportException.
        /// </summary>
        internal static Func<string, SecureCredentials, bool, int, int, Runspace> OpenRunspace = OpenNewRunspace;

        /// <summary>
        /// Validates if a remote endpoint can be connected to with the provided credentials with a PowerShell command
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        public static PsTaskStatus CanConnect(string target, SecureCredentials credentials)
        {
            // Discards the error message returned by CanConnectExtended and keeps only the status.
            return CanConnectExtended(target, credentials).Status;
        }

        /// <summary>
        /// Validates if a remote endpoint can be connected to with the provided credentials with a PowerShell command
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        public static PsConnectionResult CanConnectExtended(string target, SecureCredentials credentials)
        {
            // A local target is reported as reachable without opening any session, so the
            // credentials are not checked in this case.
            if (IsTargetLocal(target))
            {
                return new PsConnectionResult(PsTaskStatus.Success, null);
            }

            // Starts as a failure; GetRemoteRunspace overwrites both the status and the message.
            var psaResult = new PsResult(target, PsTaskStatus.FailedDueToAnyReason);
            // The counter starts at -1, matching the other convenience overloads, and its value is
            // not returned to the caller.
            var powershellConnectionFailed = -1;

            var targetSingleton = target;
            var singleCredentials = new List<SecureCredentials> { credentials };
            // The runspace only proves that a connection opens and is disposed straight away;
            // using accepts the null returned on failure. AddRemoteCredentials is not run here, so
            // a Success says nothing about that later step.
            using (var runspace = GetRemoteRunspace(targetSingleton, singleCredentials, psaResult, ref powershellConnectionFailed))
            {
                return new PsConnectionResult(psaResult.Status, psaResult.ErrorMessage);
            }
        }

        /// <summary>
        /// Attempts to connect to a remote endpoint and execute the provided PowerShell script
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="script">PowerShell script to execute</param>
        public static PsScriptResult ConnectAndExecute(string target, SecureCredentials credentials, string script)
        {
            var powershellConnectionFailed = -1;
            return ConnectAndExecute(target, new List<SecureCredentials>{credentials}, script, ref powershellConnectionFailed);
        }

        /// <summary>
        /// Attempts to connect to a remote endpoint and execute the provided PowerShell script
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="script">PowerShell script to execute</param>
        /// <param name="powershellConnectionFailed">Incremented for every failed connection attempt</param>
        public static PsScriptResult ConnectAndExecute(string target, IList<SecureCredentials> credentials, string script, ref int powershellConnectionFailed)
        {
            // Wraps the single target and script in lists. The list overload returns an empty list
            // when credentials are missing, and in that case this method returns null.
            var results = ConnectAndExecute(new List<string> { target }, credentials, new List<string> { script }, ref powershellConnectionFailed);

            // Returns null rather than a failed PsScriptResult when nothing was produced. This
            // happens when the list overload returns an empty list, or when the target failed
            // before any script started, because ScriptResults is filled only by ExecuteScripts.
            if (results.IsNullOrEmpty() || results[0].ScriptResults.IsNullOrEmpty())
            {
                return null;
            }

            // Only one target and one script were submitted, so the first entries are the only
            // ones.
            return results[0].ScriptResults[0];
        }

        /// <summary>
        /// Attempts to connect to a remote endpoint and execute the provided PowerShell script
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="script">PowerShell script to execute</param>
        public static PsScriptResult ConnectAndExecute(string target, IList<SecureCredentials> credentials, string script)
        {
            // The counter is local, so the count of failed connections is discarded.
            var powershellConnectionFailed = -1;
            return ConnectAndExecute(target, credentials, script, ref powershellConnectionFailed);
        }

        /// <summary>
        /// Attempts to connect to a remote endpoint and execute the provided PowerShell script
        /// </summary>
        /// <param name="target">Address/name of the endpoint</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="script">PowerShell script to execute</param>
        /// <param name="onDataAdded">Callback method to execute when the script adds data to the output buffer</param>
        [System.CLSCompliant(false)]
        public static PsScriptResult ConnectAndExecute(string target, IList<SecureCredentials> credentials, string script, EventHandler<DataAddedEventArgs> onDataAdded)
        {
            // The counter is local, so the count of failed connections is discarded.
            var powershellConnectionFailed = -1;

            // Uses the streaming list overload, so onDataAdded receives output objects while the
            // script runs rather than after it finishes.
            var results = ConnectAndExecute(new List<string> { target }, credentials, new List<string> { script }, onDataAdded, ref powershellConnectionFailed);

            if (results.IsNullOrEmpty() || results[0].ScriptResults.IsNullOrEmpty())
            {
                return null;
            }

            return results[0].ScriptResults[0];
        }

        /// <summary>
        /// Attempts to connect to a list of remote endpoints and execute the provided PowerShell scripts
        /// </summary>
        /// <param name="targets">List of targets to connect to</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="scripts">Scripts to run against each target</param>
        /// <returns>A list with all the PowerShell execution results for each target</returns>
        public static List<PsResult> ConnectAndExecute(IList<string> targets, IList<SecureCredentials> credentials, IList<string> scripts, ref int powershellConnectionFailed)
        {
            // One PsResult is added per target before any work is done, in target order, so result
            // indexes match the input list.
            var results = new List<PsResult>(targets.Count);

            foreach (var target in targets)
            {
                // Pre-set to a failure, so an early return or an exception leaves a failed entry
                // for this target.
                var psaResult = new PsResult(target, PsTaskStatus.FailedDueToAnyReason);
                results.Add(psaResult);

                try
                {
                    // Local targets skip the credentials, both caches, the failure counter and
                    // AddRemoteCredentials, and run in an in-process session.
                    if (IsTargetLocal(target))
                    {
                        ExecuteLocalScripts(scripts, psaResult);
                        continue;
                    }

                    // Checked for each remote target, after any earlier local targets have already
                    // run. An empty credentials or scripts list makes the method return a new
                    // empty list instead of the per-target results.
                    if (targets.IsNullOrEmpty() || credentials.IsNullOrEmpty() || scripts.IsNullOrEmpty())
                    {
                        return new List<PsResult>(0);
                    }

                    // Status, messages and script results are written into psaResult, which is
                    // already in the results list.
                    GetRemoteRunspaceAndExecute(target, credentials, psaResult, scripts, ref powershellConnectionFailed);
                }
                catch (Exception ex)
                {
                    // Any exception, including one rethrown by EndInvoke during script execution,
                    // marks only this target as failed with the full exception text. The loop then
                    // moves on to the next target.
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Error, "PsRunner|ConnectAndExecute|" + ex.Message);

                    psaResult.ErrorMessage = $"Exception {ex}";
                    psaResult.Status = PsTaskStatus.FailedDueToAnyReason;
                }
            }

            return results;
        }

        /// <summary>
        /// Attempts to connect to a list of remote endpoints and execute the provided PowerShell scripts
        /// </summary>
        /// <param name="targets">List of targets to connect to</param>
        /// <param name="credentials">Credentials to connect with</param>
        /// <param name="scripts">Scripts to run against each target</param>
        /// <param name="onDataAdded">Callback method to execute when the script adds data to the output buffer</param>
        /// <returns>A list with all the PowerShell execution results for each target</returns>
        [System.CLSCompliant(false)]
        public static List<PsResult> ConnectAndExecute(IList<string> targets, IList<SecureCredentials> credentials, IList<string> scripts, EventHandler<DataAddedEventArgs> onDataAdded, ref int powershellConnectionFailed)
        {
            // One PsResult is added per target up front, so result indexes match the target list
            // even when some targets throw.
            var results = new List<PsResult>(targets.Count);

            foreach (var target in targets)
            {
                var psaResult = new PsResult(target, PsTaskStatus.FailedDueToAnyReason);
                results.Add(psaResult);

                try
                {
                    // Local targets skip credentials, caches and AddRemoteCredentials. They use
                    // the streaming ExecuteScripts, so onDataAdded fires for local output too.
                    if (IsTargetLocal(target))
                    {
                        using (var powerShell = global::System.Management.Automation.PowerShell.Create())
                        {
                            ExecuteScripts(scripts, powerShell, psaResult, onDataAdded);
                        }

                        continue;
                    }

                    // Checked for each remote target, after earlier local targets have run. An
                    // empty credentials or scripts list returns a new empty list instead of the
                    // per-target results.
                    if (targets.IsNullOrEmpty() || credentials.IsNullOrEmpty() || scripts.IsNullOrEmpty())
                    {
                        return new List<PsResult>(0);
                    }

                    // This overload takes its arguments in a different order from the
                    // non-streaming one; the bool it returns is not used here.
                    GetRemoteRunspaceAndExecute(credentials, scripts, onDataAdded, target, psaResult, ref powershellConnectionFailed);
                }
                catch (Exception ex)
                {
                    // Exceptions mark only this target as failed, and the loop continues with the
                    // remaining targets.
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Error, "PsRunner|ConnectAndExecute|" + ex.Message);

                    psaResult.ErrorMessage = $"Exception {ex}";
                    psaResult.Status = PsTaskStatus.FailedDueToAnyReason;
                }
            }

            return results;
        }

        /// <summary>
        /// Each local target gets a fresh in-process PowerShell instance on a default runspace,
        /// which is disposed after its scripts finish.
        /// </summary>
        private static void ExecuteLocalScripts(IList<string> scripts, PsResult psaResult)
        {
            using (var powerShell = global::System.Management.Automation.PowerShell.Create())
            {
                ExecuteScripts(scripts, powerShell, psaResult);
            }
        }

        /// <summary>
        /// Scripts run only after the connection and AddRemoteCredentials both succeed. Otherwise
        /// the method returns and leaves psaResult as those steps set it, with no script results
        /// added.
        /// </summary>
        private static void GetRemoteRunspaceAndExecute(string target, IList<SecureCredentials> credentials, PsResult psaResult, IList<string> scripts, ref int powershellConnectionFailed)
        {
            using (var remoteRunspace = GetRemoteRunspace(target, credentials, psaResult, ref powershellConnectionFailed))
            {
                if (psaResult.Status != PsTaskStatus.Success || remoteRunspace is null)
                {
                    return;
                }

                using (var powerShell = global::System.Management.Automation.PowerShell.Create())
                {
                    // Binding the instance to the remote runspace makes every script run on the
                    // target. AddRemoteCredentials uses its own PowerShell instance on the same
                    // runspace beforehand.
                    powerShell.Runspace = remoteRunspace;
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, "PsRunner|ConnectAndExecute - execution");

                    // Passes the credential stored in the runspace's connection info, which is the
                    // one that actually connected. On failure the status is
                    // CouldNotAddRemoteCredentials.
                    if (!AddRemoteCredentials(target, remoteRunspace, remoteRunspace.ConnectionInfo.Credential, psaResult))
                    {
                        return;
                    }

                    ExecuteScripts(scripts, powerShell, psaResult);
                }
            }
        }

        /// <summary>
        /// Same flow as the non-streaming overload, but output goes to onDataAdded. It returns true
        /// when it stopped before running scripts and false after running them.
        /// </summary>
        private static bool GetRemoteRunspaceAndExecute(IList<SecureCredentials> credentials, IList<string> scripts, EventHandler<DataAddedEventArgs> onDataAdded, string target, PsResult psa, ref int powershellConnectionFailed)
        {
            using (var remoteRunspace = GetRemoteRunspace(target, credentials, psa, ref powershellConnectionFailed))
            {
                // No runspace or no Success means the connection step failed; psa already carries
                // its status and message.
                if (psa.Status != PsTaskStatus.Success || remoteRunspace is null)
                {
                    return true;
                }

                using (var powerShell = global::System.Management.Automation.PowerShell.Create())
                {
                    powerShell.Runspace = remoteRunspace;
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, "PsRunner|ConnectAndExecute - execution");

                    // Scripts are skipped when the embedded script does not report success; psa
                    // then holds CouldNotAddRemoteCredentials.
                    if (!AddRemoteCredentials(target, remoteRunspace, remoteRunspace.ConnectionInfo.Credential, psa))
                    {
                        return true;
                    }

                    ExecuteScripts(scripts, powerShell, psa, onDataAdded);
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the single credential in a list; the failure counter is discarded by the overload
        /// it calls.
        /// </summary>
        public static void LogRemoteShellDetails(string target, SecureCredentials secureCredentials)
        {
            LogRemoteShellDetails(target, new List<SecureCredentials>{secureCredentials});
        }
        public static void LogRemoteShellDetails(string target, IList<SecureCredentials> secureCredentials)
        {
            var powershellConnectionFailed = -1;
            LogRemoteShellDetails(target, secureCredentials, ref powershellConnectionFailed);
        }

        /// <summary>
        /// Diagnostic helper that lists the WinRM shells on the target at Trace level.
        /// </summary>
        public static void LogRemoteShellDetails(string target, IList<SecureCredentials> secureCredentials, ref int powershellConnectionFailed)
        {
            // Nothing connects unless the setting is enabled.
            if (!ShouldLogRemoteShellDetails())
            {
                return;
            }

            // Uses the normal ConnectAndExecute path, so it counts failures, reads and writes both
            // caches, and runs AddRemoteCredentials first. For a local target the command runs
            // in-process.
            var result = ConnectAndExecute(target, secureCredentials, "Get-WSManInstance -ResourceURI shell -Enumerate", ref powershellConnectionFailed);

            if (result != null && result.Status == PsTaskStatus.Success)
            {
                Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"Remote Powershell exported WS Management Details for {target}.");

                // Items holds the command's output objects. Properties whose value is null or
                // renders as an empty string are skipped.
                foreach (var item in result.Items)
                {
                    foreach (var prop in item.Properties.Where(x => x.Value?.ToString()?.Any() ?? false))
                    {
                        Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"{prop.Name}: {prop.Value}");
                    }
                }
            }
            else
            {
                Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"Remote Powershell did not export WS Management Details for {target}.");
            }
        }

        /// <summary>
        /// Runs scripts one after another on a single PowerShell instance. Output streams into
        /// PsScriptResult.Items through PowerShellAsyncBuffer, and each script is judged by its
        /// last output object and by its error stream.
        /// </summary>
        private static void ExecuteScripts(IEnumerable<string> scripts, global::System.Management.Automation.PowerShell powerShell, PsResult psa)
        {
            // Script numbers start at 1 and appear both in PsScriptResult and in the error
            // messages.
            var scriptNumber = 1;
            foreach (var script in scripts)
            {
                // The result is added before the script runs, so an exception still leaves a
                // FailedDueToAnyReason entry. The exception also leaves the loop, so later scripts
                // do not run.
                var psaResult = new PsScriptResult(scriptNumber, PsTaskStatus.FailedDueToAnyReason);
                psa.ScriptResults.Add(psaResult);

                PSObject result;

                // The buffer passes each batch of output to ScriptResultsUpdated with psaResult as
                // context, so Items grows while the script runs.
                using (var buffer = new PowerShellAsyncBuffer(ScriptResultsUpdated, psaResult))
                {
                    // The instance is reused for every script. Clearing its commands and error
                    // stream makes each script run alone, with an error count that reflects only
                    // that script.
                    powerShell.Commands.Clear();
                    powerShell.Streams.Error.Clear();
                    // The prefix sets the session's console output encoding to Unicode before the
                    // caller's script runs. The true argument adds the script in local scope.
                    powerShell.AddScript("[Console]::OutputEncoding = [System.Text.Encoding]::Unicode;" + script, true);
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, "Starting asynchronous execution");
                    // BeginInvoke starts with no input and writes output into the buffer's
                    // collection. EndInvoke blocks until the script finishes and rethrows its
                    // failure, so each script completes before the next starts.
                    var asyncResult = powerShell.BeginInvoke<PSObject, PSObject>(null, buffer.Buffer);
                    powerShell.EndInvoke(asyncResult);
                    // Flush delivers any remaining items before LastObject is read. LastObject is
                    // null when the script produced no output.
                    buffer.Flush();
                    result = buffer.LastObject;
                }

                // Only the last output object is checked. No output at all, or a last object whose
                // BaseObject is null, marks the script as ScriptFailed.
                var output = AssembleScriptOutput(scriptNumber, result, psaResult);

                if (output)
                {
                    psaResult.Status = PsTaskStatus.Success;
                    // The last object is appended to Items in addition to whatever
                    // ScriptResultsUpdated already added.
                    psaResult.Items.Add(result);
                }

                // Errors do not stop later scripts. Example: script #2 that writes an error but
                // still ends with output gets ScriptCompletedWithErrors and a message saying
                // "experienced errors". Without valid output it gets ScriptFailed and "failed".
                if (powerShell.Streams.Error.Count > 0)
                {
                    var errorMessage = $"Power shell script #{scriptNumber}" + (output ? " experienced errors" : " failed") + ". Power shell errors: " + Environment.NewLine + GetError(powerShell);

                    Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"Error while executing power shell: {errorMessage}");

                    psaResult.ErrorMessage = errorMessage;
                    psaResult.Status = psaResult.Status == PsTaskStatus.Success ? PsTaskStatus.ScriptCompletedWithErrors : PsTaskStatus.ScriptFailed;
                }

                scriptNumber++;
            }
        }

        /// <summary>
        /// Streaming variant: output is handed only to onDataAdded, and each script is judged by
        /// its error stream alone.
        /// </summary>
        private static void ExecuteScripts(IEnumerable<string> scripts, global::System.Management.Automation.PowerShell powerShell, PsResult psa, EventHandler<DataAddedEventArgs> onDataAdded)
        {
            // One collection is shared by all scripts and is never stored on the results. Output
            // therefore reaches the caller only through onDataAdded and accumulates across
            // scripts; without a handler it is discarded.
            var collection = new PSDataCollection<PSObject>();

            if (onDataAdded != null)
            {
                collection.DataAdded += onDataAdded;
            }

            var scriptNumber = 1;
            foreach (var script in scripts)
            {
                var psaResult = new PsScriptResult(scriptNumber, PsTaskStatus.FailedDueToAnyReason);
                psa.ScriptResults.Add(psaResult);

                powerShell.Commands.Clear();
                powerShell.Streams.Error.Clear();
                powerShell.AddScript("[Console]::OutputEncoding = [System.Text.Encoding]::Unicode;" + script, true);
                Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, "Starting asynchronous execution");
                var asyncResult = powerShell.BeginInvoke<PSObject, PSObject>(null, collection);
                powerShell.EndInvoke(asyncResult);
                // Success is set as soon as EndInvoke returns, without inspecting the output. An
                // entry in the error stream turns it into ScriptCompletedWithErrors. An exception
                // from EndInvoke leaves the script at FailedDueToAnyReason.
                psaResult.Status = PsTaskStatus.Success;

                if (powerShell.Streams.Error.Count > 0)
                {
                    var errorMessage = $"Power shell script #{scriptNumber} from package had errors" + ". Power shell errors: " + Environment.NewLine + GetError(powerShell);

                    Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"Error while executing power shell: {errorMessage}");

                    psaResult.ErrorMessage = errorMessage;
                    psaResult.Status = psaResult.Status == PsTaskStatus.Success ? PsTaskStatus.ScriptCompletedWithErrors : PsTaskStatus.ScriptFailed;
                }

                scriptNumber++;
            }
        }

        /// <summary>
        /// Tries the credentials in list order and returns the first open runspace, which the
        /// caller then owns and disposes.
        /// </summary>
        private static Runspace GetRemoteRunspace(string target, IEnumerable<SecureCredentials> secureCredentials, PsResult psa, ref int powershellConnectionFailed)
        {
            Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, "PsRunner|GetRemoteRunspace|Target|" + target + "|");
            // Reset up front, so an empty credential list yields null with a failure status.
            psa.Status = PsTaskStatus.FailedDueToAnyReason;

            Runspace remote = null;

            foreach (var secureCred in secureCredentials)
            {
                // Every credential gets an HTTPS attempt on the default port first. The
                // single-credential overload may then fall back to HTTP on its own.
                remote = GetRemoteRunspace(target, secureCred, psa, ref powershellConnectionFailed, true, -1);

                if (psa.Status == PsTaskStatus.Success)
                {
                    break;
                }

                // Host-not-found does not depend on the credential, so the remaining credentials
                // are skipped. Other failures, such as access denied, move on to the next
                // credential.
                if (psa.Status == PsTaskStatus.FailedDueToHostNotFound)
                {
                    if (remote is null)
                    {
                        break;
                    }

                    remote.Dispose();
                    break;
                }

                // Runspaces from failed attempts are disposed before the next credential is tried.
                remote?.Dispose();
            }

            // Returns null on failure. psa keeps the status and message of the last attempt.
            if (psa.Status != PsTaskStatus.Success)
            {
                return null;
            }

            return remote;
        }

        /// <summary>
        /// Decides whether a target names this machine, so that scripts run in-process instead of
        /// over WinRM.
        /// </summary>
        private static bool IsTargetLocal(string target)
        {
            // The local address list is fetched on every call, so address changes are picked up.
            var ipAddresses = IpTools.GetLocalIPAddresses();

            Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"Target {target}, fqdn {fqdnName}, machine {machineName}");

            // Compares the target, ignoring case, with "localhost", ".", the DNS host name and
            // Environment.MachineName, and then looks it up in the local address list.
            if (string.Equals(target, "localhost", StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(target, ".", StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(target, fqdnName, StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(target, machineName, StringComparison.InvariantCultureIgnoreCase) ||
                ipAddresses.Contains(target))
            {
                Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, @"PsRunner|Target is local=Yes");

                return true;
            }

            Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, "PsRunner|ConnectAndExecute - execution");

            return false;
        }

        /// <summary>
        /// One connection attempt with one credential. A port of -1 picks the default WinRM port
        /// for the protocol, and an HTTPS attempt may hand over to a recursive HTTP attempt.
        /// </summary>
        private static Runspace GetRemoteRunspace(string target, SecureCredentials credentials, PsResult psa, ref int powershellConnectionFailed, bool useSsl, int port)
        {
            // Reset first, so every path that does not reach Success reports a failure status.
            psa.Status = PsTaskStatus.FailedDueToAnyReason;

            var retrySslPortUseAllowed = false;
            Runspace remote = null;
            // The placeholders let a missing user or target still form cache keys. The checks
            // below detect them by comparing the placeholders with the original values.
            var userName = !string.IsNullOrEmpty(credentials?.PlainUserName) ? credentials.PlainUserName : "<no user>";
            var checkedTarget = !string.IsNullOrEmpty(target) ? target : "<no target>";
            // Only implicit-port attempts consult and update the success cache; an explicit port
            // bypasses it.
            var implicitPortToUse = port == -1;
            // Example: target "srv1" with user "admin" gives the success key ("srv1","admin").
            var successKey = (checkedTarget, userName);
            // Pruning runs as part of connection attempts rather than on a timer.
            CleanupIdleFailuresMaybe();

            var skipCacheDisabledConnectionAttempt = ConnectionCachesDisabled();
            // Example: an HTTP success for ("srv1","admin") twenty minutes ago, with an
            // implicit-port HTTPS attempt, picks 5000 ms; any other case picks 30000 ms. The value
            // becomes the open timeout in CreateRunspace.
            var operationTimeoutMilliseconds = (int)(!skipCacheDisabledConnectionAttempt && implicitPortToUse && useSsl && CheckUsedConnectionSuccessCache(successKey)
                ? (uint)psHttpsOperationTimeoutMilliseconds
                : psOperationTimeoutMilliseconds);

            if (implicitPortToUse)
            {
                // 5986 and 5985 are the default WinRM ports for HTTPS and HTTP.
                port = useSsl ? 5986 : 5985;
            }

            // Uses the resolved port, so HTTPS and HTTP attempts to the same host and user are
            // cached separately, e.g. ("srv1",5986,"admin").
            var connectionIdentity = (checkedTarget, port, userName);

            // Replays a fresh failure without touching the network. It returns before the finally
            // block exists, so the counter is not raised and the cached timestamp is not renewed.
            if (!skipCacheDisabledConnectionAttempt
                && psConnectionFailures.TryGetValue(connectionIdentity, out var psaCache)
                && UtcNow() - psaCache.LastFailureTime < connectionFailureCacheTimeSpan)
            {
                psa.Status = psaCache.Status;
                psa.ErrorMessage = psaCache.ErrorMessage;

                return null;
            }

            Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, $"PsRunner|GetRemoteRunspace|{target}|useSsl={useSsl}|port={port}");

            Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"PsRunner|GetRemoteRunspace|{target}|username|{credentials?.PlainUserName}");

            try
            {
                // A missing target only sets the message; the status stays FailedDueToAnyReason.
                // The finally block still counts the failure and caches it under "<no target>".
                if (checkedTarget != target)
                {
                    var message = "PsRunner|GetRemoteRunspace|No target was provided";
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, message);
                    psa.ErrorMessage = message;
                }
                else if (userName != credentials?.PlainUserName)
                {
                    // A missing user name or a null credential fails the same way, and the failure
                    // is cached under "<no user>".
                    var message = "PsRunner|GetRemoteRunspace|No user name was provided for target " + target;
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, message);
                    psa.ErrorMessage = message;
                }
                else
                {
                    // OpenRunspace either returns an open runspace or throws; exceptions are
                    // classified by the catch blocks below.
                    remote = OpenRunspace(target, credentials, useSsl, port, operationTimeoutMilliseconds);
                }

                // A non-null runspace is the only way to reach Success in this attempt.
                if (remote != null)
                {
                    psa.Status = PsTaskStatus.Success;
                    // Updates the success cache; this has an effect only for implicit-port
                    // attempts.
                    RememberUsedConnectionSuccess(successKey, implicitPortToUse, useSsl);
                }
            }
            catch (PSRemotingTransportException ex)
            {
                string exceptionMessageDetails = null;
                // Up to 530 characters of the transport message, with NUL characters trimmed from
                // both ends, form the text embedded in error messages.
                var capturedLogMessage = ex.TransportMessage.Substring(0, Math.Min(ex.TransportMessage.Length, 530)).Trim('\0');
                // Sets the status, the detailed message and the retry flag according to the
                // transport error code.
                CaptureConnectError(target, psa, useSsl, port, ref retrySslPortUseAllowed, userName, ex, ref exceptionMessageDetails, capturedLogMessage);

                // When a retry is allowed, no message is stored and the finally block neither
                // counts nor caches the failure; the HTTP attempt below decides the outcome.
                if (retrySslPortUseAllowed)
                {
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, $"PsRunner|GetRemoteRunspace|CaughtConnectErrorWithAllowedRetry|{target}|remotePort={port}|recordedReason|{capturedLogMessage}");
                }
                else
                {
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Error, "PsRunner|GetRemoteRunspace|CaughtConnectErrorWithDisallowedRetry|errMessage|" + exceptionMessageDetails);

                    // Only failures that will not be retried get a detailed message.
                    psa.ErrorMessage = exceptionMessageDetails;
                }
            }
            catch (Exception ex)
            {
                // Any other exception leaves the status at FailedDueToAnyReason and stores the
                // full exception text.
                var errorMessage = $"PsRunner|GetRemoteRunspace|Target|{target}|Exception|{ex}";

                Logger.LogSection(LogSection.PsRemote, LogLevel.Error, errorMessage);
                psa.ErrorMessage = errorMessage;
            }
            finally
            {
                // The finally block also runs for the validation branches above, which never
                // opened a connection.
                if (psa.Status != PsTaskStatus.Success)
                {
                    if (remote != null)
                    {
                        // A runspace left without Success is closed if it is open and is then
                        // disposed, so nothing open is returned or leaked.
                        if (remote.RunspaceStateInfo.State == RunspaceState.Opened)
                        {
                            remote.Close();
                        }

                        remote.Dispose();
                    }

                    // Only failures that will not be retried over HTTP are counted and cached
                    // here. The retry branch below handles its own caching.
                    if (!retrySslPortUseAllowed)
                    {
                        // problem with establishing remote shell
                        powershellConnectionFailed++;
                        // save info that connection to remote machine failed, so that
                        // next machines with the same problem do not have to wait - just
                        // use same info for the rest of the machines
                        psConnectionFailures[connectionIdentity] = new PsFailureInfo(psa, UtcNow());
                    }
                }
            }

            if (retrySslPortUseAllowed)
            {
                // Recursive HTTP attempt on port 5985. It cannot retry again, because a retry
                // needs useSsl, so the recursion is one level deep. Its own failure is counted
                // once and cached under the 5985 key.
                var fallbackRemote = GetRemoteRunspace(target, credentials, psa, ref powershellConnectionFailed, false, -1);

                if (psa.Status != PsTaskStatus.Success)
                {
                    psa.ErrorMessage = "Connecting to '" + target + "' failed with known cause previously! HTTPS failure was: " + psa.ErrorMessage;
                    Logger.LogSection(LogSection.PsRemote, LogLevel.Warning, psa.ErrorMessage);

                    // Also caches the failure under the HTTPS key. The next HTTPS attempt within
                    // five minutes then replays this status instead of reconnecting.
                    psConnectionFailures[connectionIdentity] = new PsFailureInfo(psa, UtcNow());
                }

                // On success the HTTP attempt has already recorded the success key, so the next
                // HTTPS attempt for this target and user uses the short timeout.
                return fallbackRemote;
            }

            Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"PsRunner|GetRemoteRunspace|Target|{target}|Using cached info about failed connection last error {psa.Status}");

            // Returns the open runspace on Success and null otherwise.
            return remote;
        }

        /// <summary>
        /// An entry counts only while it is younger than connectionSuccessCacheTimeSpan; older
        /// entries are ignored until pruning removes them.
        /// </summary>
        private static bool CheckUsedConnectionSuccessCache((string sanitizedTarget, string sanitizedUser) validationKey)
        {
            return usedConnectionSuccessCache.TryGetValue(validationKey, out var lastSuccessfulUse)
                && UtcNow() - lastSuccessfulUse < connectionSuccessCacheTimeSpan;
        }

        /// <summary>
        /// Only implicit-port attempts are recorded. An HTTPS success clears the entry, so the next
        /// HTTPS attempt gets the full timeout. TryAdd keeps an existing timestamp, so repeated
        /// HTTP successes do not extend it; once the hour passes, the stale entry must be pruned
        /// before a new one can be added.
        /// </summary>
        private static void RememberUsedConnectionSuccess((string sanitizedTarget, string sanitizedUser) validationKey, bool implicitPortToUse, bool useSsl)
        {
            if (!implicitPortToUse)
            {
                return;
            }

            if (useSsl)
            {
                usedConnectionSuccessCache.TryRemove(validationKey, out var _);
            }
            else
            {
                usedConnectionSuccessCache.TryAdd(validationKey, UtcNow());
            }
        }

        /// <summary>
        /// Prunes both caches at most once per idleFailureCleanupCheck, without locks.
        /// </summary>
        private static void CleanupIdleFailuresMaybe()
        {
            var now = UtcNow();
            // Example: last run at tick T and now is T plus 30 seconds, so it returns; at T plus
            // 61 seconds it goes on.
            var last = Interlocked.Read(ref lastIdleCleanupTicks);
            if (now.Ticks - last < idleFailureCleanupCheck.Ticks) return;

            // CAS handles concurrent attempts without locking.
            if (Interlocked.CompareExchange(ref lastIdleCleanupTicks, now.Ticks, last) != last) return;

            // Both caches are pruned against the same now value.
            CleanupExpiredCacheEntries(psConnectionFailures, value => value.LastFailureTime, connectionFailureCacheTimeSpan, now);
            CleanupExpiredCacheEntries(usedConnectionSuccessCache, value => value, connectionSuccessCacheTimeSpan, now);
        }

        /// <summary>
        /// Removes entries whose age, taken from the selector, has reached timeSpan. It iterates
        /// over a ToArray snapshot, so removals and concurrent writes do not disturb the
        /// enumeration.
        /// </summary>
        private static void CleanupExpiredCacheEntries<TKey, TValue>(
            ConcurrentDictionary<TKey, TValue> cache,
            Func<TValue, DateTime> lastUsedSelector,
            TimeSpan timeSpan,
            DateTime now)
        {
            foreach (var entry in cache.ToArray())
            {
                // Example: a failure recorded at time T with a five-minute span is removed by any
                // run at T plus 5 minutes or later.
                if (now - lastUsedSelector(entry.Value) >= timeSpan)
                {
                    cache.TryRemove(entry.Key, out _);
                }
            }
        }

        /// <summary>
        /// Default implementation behind OpenRunspace: creates the runspace and opens it
        /// synchronously.
        /// </summary>
        private static Runspace OpenNewRunspace(string target, SecureCredentials secureCredentials, bool useSsl, int port, int operationTimeout)
        {
            var remote = CreateRunspace(target, secureCredentials, useSsl, port, operationTimeout);

            try
            {
                remote.Open();
            }
            catch
            {
                // Disposes the unopened runspace, then rethrows the original exception, so
                // GetRemoteRunspace can still classify a PSRemotingTransportException.
                remote.Dispose();
                throw;
            }

            return remote;
        }

        /// <summary>
        /// Restores every replaceable delegate and clears both caches. Setting the cleanup tick to
        /// zero makes the next attempt prune immediately. The static readonly settings are not
        /// re-read.
        /// </summary>
        internal static void ResetForTests()
        {
            OpenRunspace = OpenNewRunspace;
            UtcNow = () => DateTime.UtcNow;
            ShouldLogRemoteShellDetails = () => ConfigurationReader.GetBooleanSetting(LsConstants.configLogRemoteShellDetails, false, false, false);
            ConnectionCachesDisabled = () => ConfigurationReader.GetBooleanSetting(sSkipCacheDisabledConnectionAttempt);
            psConnectionFailures.Clear();
            usedConnectionSuccessCache.Clear();
            Interlocked.Exchange(ref lastIdleCleanupTicks, 0);
        }

        private static Runspace CreateRunspace(string target, SecureCredentials secureCredentials, bool useSsl, int port, int operationTimeout)
        {
            // The user name and password come directly from SecureCredentials; GetRemoteRunspace
            // calls this only after checking that the user name is not empty.
            var credentials = new PSCredential(secureCredentials?.PlainUserName, secureCredentials?.Password);
            // The constructor's last argument is the open (connect) timeout, which receives the 5
            // s or 30 s value. OperationTimeout for later operations is fixed at 120000 ms. The
            // null app name and shell URI leave the library's defaults in place.
            var connectionInfo = new WSManConnectionInfo(useSsl, target, port, null, null, credentials, operationTimeout)
                                 {
                                     OperationTimeout = 120000,
                                     MaximumReceivedDataSizePerCommand = maximumReceivedDataSizePerCommand,
                                     MaximumReceivedObjectSize = maximumReceivedObjectSize,
                                     SkipCACheck = skipPsCertificateChecks,
                                     SkipCNCheck = skipPsCertificateChecks,
                                     SkipRevocationCheck = skipPsCertificateChecks
                                 };

            // The runspace is created but not opened; OpenNewRunspace opens it.
            var remote = RunspaceFactory.CreateRunspace(connectionInfo);

            Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, "PsRunner|CreateRunspace|Creating for user " + secureCredentials?.PlainUserName);

            return remote;
        }

        /// <summary>
        /// Maps a WinRM transport error code to a PsTaskStatus and a detailed message. For the two
        /// connection errors during an HTTPS attempt, it only sets the retry flag.
        /// </summary>
        private static void CaptureConnectError(
            string target,
            PsResult psa,
            bool useSsl,
            int remotePort,
            ref bool retrySslPortUseAllowed,
            string username,
            PSRemotingTransportException ex,
            ref string exceptionMessageDetails,
            string exceptionMessage)
        {
            switch (ex.ErrorCode)
            {
                case ERROR_WINHTTP_SECURE_FAILURE:
                {
                    // Only this case prefers the inner exception message from the error record; it
                    // falls back to the truncated transport message.
                    var details = ex.ErrorRecord?.Exception?.Message ?? exceptionMessage;

                    // The format's {0} is the exception text, and {1} to {4} are the target, port,
                    // SSL flag and user name.
                    exceptionMessageDetails = string.Format("OS level SSL error encountered connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. Among modern SSL/TLS, such exceptions are most commonly generated due to a lack of certificates for the HTTPS binding. The exception was '{0}'. Note that exception or not, the certificate might still not be valid due to unreachable CRL/OCSP or missing intermediate/root certificate(s).", new object[] { details, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.SslLibraryError;
                    return;
                }

                case ERROR_BAD_NETPATH:
                {
                    exceptionMessageDetails = string.Format("Host not found connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    // GetRemoteRunspace stops trying further credentials when it sees this status.
                    psa.Status = PsTaskStatus.FailedDueToHostNotFound;
                    return;
                }

                case ERROR_ACCESS_DENIED:
                {
                    exceptionMessageDetails = string.Format("Access Denied connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.FailedDueToAccessDenied;
                    return;
                }

                case SEC_E_NO_AUTHENTICATING_AUTHORITY:
                {
                    exceptionMessageDetails = string.Format("No logon servers available to authenticate connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.NoLogonServersAvailable;
                    return;
                }

                case ERROR_WINRM_CONNECT_FAILED:
                {
                    // During HTTPS, a failed connection sets only the retry flag and leaves status
                    // and message for the HTTP attempt. The same code during HTTP becomes
                    // FailedDueToPowerShellConnectionTimeOut.
                    if (useSsl)
                    {
                        retrySslPortUseAllowed = true;
                        return;
                    }

                    exceptionMessageDetails = string.Format("Failed to form a connection to '{1}' on port {2} with useSSL {3}, via user '{4}'. The local machine was unable to connect to the target. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.FailedDueToPowerShellConnectionTimeOut;
                    return;
                }

                case ERROR_WINRM_PORT_NOT_REACHED:
                {
                    // During HTTPS an unreachable port also only sets the retry flag. Over HTTP it
                    // becomes PowerShellNotConfiguredForRemoteAccess.
                    if (useSsl)
                    {
                        retrySslPortUseAllowed = true;
                        return;
                    }

                    exceptionMessageDetails = string.Format("Failed to form a connection to '{1}' on port {2} with useSSL {3}, via user '{4}'. The attempt to connect to the target's configured WinRM port(s) failed. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.PowerShellNotConfiguredForRemoteAccess;
                    return;
                }

                case ERROR_WINRM_HTTP_REQUESTED_URL_NOT_AVAILABLE:
                {
                    exceptionMessageDetails = string.Format("Requested URL not available connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. The local machine was unable to connect to the target or establish a session with it. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.PowerShellRequestedUrlNotAvailable;
                    return;
                }

                // DNS name could not be resolved.
                case ERROR_WINRM_COMPUTERNAME_NOT_RESOLVED:
                {
                    exceptionMessageDetails = string.Format("Hostname lookup failure for '{1}' on port {2} with useSSL {3}, via user '{4}'. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });

                    psa.Status = PsTaskStatus.TargetNameNotResolved;
                    return;
                }

                default:
                {
                    // Unknown codes set only the message; the status stays FailedDueToAnyReason,
                    // as set by the caller.
                    exceptionMessageDetails = string.Format("Error connecting to '{1}' on port {2} with useSSL {3}, via user '{4}'. The exception was '{0}'", new object[] { exceptionMessage, target, remotePort, useSsl, username });
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the embedded script on the target through the given runspace. It returns true only
        /// when the script's last output is boolean true and it wrote no errors; on failure it sets
        /// psa to CouldNotAddRemoteCredentials.
        /// </summary>
        private static bool AddRemoteCredentials(string s, Runspace remote, PSCredential credential, PsResult psa)
        {
            Logger.LogSection(LogSection.PsRemote, LogLevel.Trace, $"PsRunner|RemoveCredentials|{s}|");

            var added = false;

            try
            {
                using (var powerShell = global::System.Management.Automation.PowerShell.Create())
                {
                    powerShell.Runspace = remote;

                    // Invoke-Command with ComputerName set to localhost runs inside the remote
                    // session. The target therefore opens a second remoting session to itself with
                    // the same credential and runs the script block there.
                    powerShell.AddCommand("Invoke-Command");
                    powerShell.AddParameter("ComputerName", "localhost");
                    powerShell.AddParameter("Credential", credential);

                    powerShell.AddParameter("ScriptBlock", ScriptBlock.Create(remoteCredentialAdderScript));

                    var results = powerShell.Invoke();

                    // Only the last output object decides the result, and an empty result counts
                    // as failure.
                    var lastResult = results.Count > 0 ? results[results.Count - 1].BaseObject : null;

                    // Status is valid when both condition tests pass.
                    added = lastResult is bool b && b && powerShell.Streams.Error.Count == 0;

                    // On failure, the error stream text from GetError is added to the logged and
                    // stored message.
                    if (!added)
                    {
                        var details = $"PsRunner|RemoveCredentials|CouldNotRemoveCredentials|{s}, marking failure.{Environment.NewLine}{GetError(powerShell)}";

                        Logger.LogSection(LogSection.PsRemote, LogLevel.Error, details);

                        psa.ErrorMessage = details;
                        psa.Status = PsTaskStatus.CouldNotAddRemoteCredentials;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, for example from ScriptBlock.Create or Invoke, produce the same
                // failure status but are logged at Debug level.
                var details = $"PsRunner|RemoveCredentials|RecoverableException|{s}, marking failure.{Environment.NewLine}{ex}";

                Logger.LogSection(LogSection.PsRemote, LogLevel.Debug, details);

                psa.ErrorMessage = details;
                psa.Status = PsTaskStatus.CouldNotAddRemoteCredentials;
            }

            return added;
        }

        /// <summary>
        /// Checks only the last output object of a script. It returns false and sets ScriptFailed
        /// when there was no output, or when that object wraps null.
        /// </summary>
        private static bool AssembleScriptOutput(int scriptNumber, PSObject result, PsScriptResult psaResult)
        {
            var wasOkay = true;

            // A null result means the script emitted nothing, since LastObject stays null without
            // output.
            if (result is null)
            {
                var noOutputError = $"Error while parsing output of script number {scriptNumber}, no output received.";

                Logger.LogSection(LogSection.PsRemote, LogLevel.Error, noOutputError);

                psaResult.ErrorMessage = noOutputError;
                psaResult.Status = PsTaskStatus.ScriptFailed;

                wasOkay = false;
            }
            else if (result.BaseObject is null)
            {
                var nullOutputArray = $"Unexpected content of the output from PowerShell script {scriptNumber}, array of null was returned.";

                Logger.LogSection(LogSection.PsRemote, LogLevel.Error, nullOutputArray);

                psaResult.ErrorMessage = nullOutputArray;
                psaResult.Status = PsTaskStatus.ScriptFailed;

                wasOkay = false;
            }

            return wasOkay;
        }

        /// <summary>
        /// Buffer callback. ContextState is the PsScriptResult that ExecuteScripts gave to the
        /// buffer, so each batch of output is appended to that script's Items.
        /// </summary>
        private static void ScriptResultsUpdated(object sender, PowerShellAsyncBufferDataAddedEventArgs e)
        {
            var psaResult = (PsScriptResult)e.ContextState;
            psaResult.Items.AddRange(e.ItemsAdded);
        }

        /// <summary>
        /// Returns an error message that is truncated to at most 3500 characters
        /// </summary>
        /// <returns></returns>
        private static string GetError(global::System.Management.Automation.PowerShell powerShellRunspace)
        {
            // Example: two errors produce "\nError 1: <exception>\nError 2: <exception>", using
            // invariant culture for the numbers.
            var errors = new StringBuilder();

            var index = 1;

            foreach (ErrorRecord error in powerShellRunspace.Streams.Error)
            {
                errors.AppendFormat(CultureInfo.InvariantCulture, "\nError {0}: {1}", index++, error.Exception);
            }

            var errorString = errors.ToString();

            // Caps the text at 3500 characters; a 5000-character error text keeps only its first
            // 3500.
            return errorString.Substring(0, Math.Min(errorString.Length, 3500));
        }

        /// <summary>
        /// Error codes compared with PSRemotingTransportException.ErrorCode in CaptureConnectError.
        /// The 0x8... values need unchecked casts because they are larger than int.MaxValue when
        /// written as literals.
        /// </summary>
        private const int ERROR_ACCESS_DENIED = 5;
        private const int ERROR_BAD_NETPATH = 53;
        private const int ERROR_WINHTTP_SECURE_FAILURE = 12175;
        private const int SEC_E_NO_AUTHENTICATING_AUTHORITY = unchecked((int)0x80090311);
        private const int ERROR_WINRM_PORT_NOT_REACHED = unchecked((int)0x80338012);
        private const int ERROR_WINRM_CONNECT_FAILED = unchecked((int)0x80338126);
        private const int ERROR_WINRM_HTTP_REQUESTED_URL_NOT_AVAILABLE = unchecked((int)0x80338113);
        private const int ERROR_WINRM_COMPUTERNAME_NOT_RESOLVED = unchecked((int)0x803381B9);
    }
}
