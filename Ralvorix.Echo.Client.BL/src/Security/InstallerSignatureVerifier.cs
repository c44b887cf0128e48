/*
 * Checks that an installer file on disk is an Authenticode-signed PE image from the expected
 * publisher before it is used. Verify runs a chain of gates in order: file pre-flight, platform
 * check, WinVerifyTrust, then signer identity. Each gate returns null to pass or a failure result
 * to stop. VerifyTrust runs the same chain without the publisher gate. WinVerifyTrust is called
 * through P/Invoke with hand-built unmanaged structures and a verify-then-close pair of calls. The
 * internal seams let tests replace the platform check, trust call, certificate read and file open
 * without changing the gate order.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Service.Logging;

namespace Ralvorix.Echo.Client.BL.Security
{
    /// <inheritdoc cref="IInstallerSignatureVerifier" />
    public class InstallerSignatureVerifier : IInstallerSignatureVerifier
    {
        /// <summary>
        /// Action identifier passed to both the verify call and the close call of WinVerifyTrust.
        /// </summary>
        private static readonly Guid WintrustActionGenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        /// <summary>
        /// Numeric values written into the WINTRUST_DATA fields below. They select no UI, no
        /// revocation checking, a file subject, and the verify and close state actions.
        /// </summary>
        private const uint WtdUiNone = 2;
        private const uint WtdRevokeNone = 0;
        private const uint WtdChoiceFile = 1;
        private const uint WtdStateActionVerify = 1;
        private const uint WtdStateActionClose = 2;
        private const uint WtdSaferFlag = 0x00000100;

        /// <summary>
        /// ExactSpelling binds to the entry point named exactly WinVerifyTrust without probing
        /// suffixed variants. The Guid is marshalled as a pointer to a GUID.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, IntPtr pWVTData);

        /// <summary>
        /// Field order and types mirror the native structure, because it is handed over by pointer
        /// after Marshal.StructureToPtr. cbStruct carries its marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WINTRUST_DATA
        {
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            public IntPtr pFile;
            public uint dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// The path is marshalled as a pointer to a UTF-16 string in unmanaged memory, which is why
        /// the buffer is later released with DestroyStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public uint cbStruct;
            [MarshalAs(UnmanagedType.LPWStr)] public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Platform seam read by NonWindowsFailure; by default it asks the runtime which OS it is
        /// on.
        /// </summary>
        internal Func<bool> IsWindowsPlatform = () => RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

        /// <summary>Seam for tests: maps a path to the WinVerifyTrust HRESULT.</summary>
        internal Func<string, int> TrustChecker;

        /// <summary>Seam for tests: reads the signer identity. Throws if the file is unsigned.</summary>
        internal Func<string, SignerIdentity> CertificateReader = ReadSigner;

        /// <summary>Seam for tests: opens the file for the MZ pre-flight read.</summary>
        internal Func<string, Stream> FileOpener = File.OpenRead;

        public InstallerSignatureVerifier()
        {
            // Points the trust seam at the real P/Invoke check; tests overwrite it after
            // construction.
            TrustChecker = WinVerifyTrustCheck;
        }

        /// <summary>
        /// Because ?? evaluates its right side only when the left side is null, TrustChecker and
        /// CheckPublisher are never called once an earlier gate has failed. For example, a missing
        /// file returns FileNotFound without any call into wintrust.dll.
        /// </summary>
        public InstallerVerificationResult Verify(string path)
        {
            // Gates run in order; the first failure returns, so a caller can distinguish "not signed" from "tampered" from "wrong signer".
            var result = Preflight(path)
                ?? NonWindowsFailure()
                ?? MapTrustResult(TrustChecker(path))
                ?? CheckPublisher(path);

            // Failures are logged here once; successful results are returned without logging.
            if (!result.IsVerified)
                LogRejection(path, result);

            return result;
        }

        public InstallerVerificationResult VerifyTrust(string path)
        {
            // Same gates as Verify minus the publisher check, so a file with a valid signature
            // from any trusted signer passes. The success result carries no observed signer.
            var result = Preflight(path)
                ?? NonWindowsFailure()
                ?? MapTrustResult(TrustChecker(path))
                ?? InstallerVerificationResult.Success(null, "(publisher not checked)");

            if (!result.IsVerified)
                LogRejection(path, result);

            return result;
        }

        /// <summary>
        /// Returns null on Windows so the chain continues. Elsewhere the chain stops here, after
        /// the file checks but before any P/Invoke.
        /// </summary>
        private InstallerVerificationResult NonWindowsFailure()
        {
            return IsWindowsPlatform()
                 ? null
                 : InstallerVerificationResult.Failure(
                       InstallerVerificationOutcome.PlatformUnsupported,
                       "Installer signature verification is only implemented on Windows.");
        }

        private InstallerVerificationResult Preflight(string path)
        {
            // A null or empty path is rejected before File.Exists is consulted.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return InstallerVerificationResult.Failure(InstallerVerificationOutcome.FileNotFound, "Installer file not found: " + path);

            try
            {
                var info = new FileInfo(path);
                // Size checks come before the file is opened. A zero-byte file reports EmptyFile,
                // and a 40-byte file reports InvalidPeHeader.
                if (info.Length == 0) return InstallerVerificationResult.Failure(InstallerVerificationOutcome.EmptyFile, "Installer file is empty: " + path);
                if (info.Length < 64) return InstallerVerificationResult.Failure(InstallerVerificationOutcome.InvalidPeHeader, "File too small to be a PE image: " + path);

                using (var stream = FileOpener(path))
                {
                    var header = new byte[2];
                    // A single Read may return fewer bytes than requested. Anything other than
                    // exactly the two bytes 'M' then 'Z' is rejected, so a file starting with "ZM"
                    // fails.
                    var read = stream.Read(header, 0, 2);
                    if (read != 2 || header[0] != (byte)'M' || header[1] != (byte)'Z')
                        return InstallerVerificationResult.Failure(InstallerVerificationOutcome.InvalidPeHeader, "Missing MZ header - not a PE image: " + path);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only I/O and access errors map to FileInUse; any other exception propagates out
                // of Verify.
                return InstallerVerificationResult.Failure(InstallerVerificationOutcome.FileInUse, "Installer file could not be read (in use or inaccessible): " + path + " - " + e.Message);
            }

            // Null means every pre-flight check passed.
            return null;
        }

        /// <summary>Maps a WinVerifyTrust HRESULT onto the outcome enum. Internal so the mapping is unit-testable without P/Invoke.</summary>
        internal static InstallerVerificationResult MapTrustResult(int hresult)
        {
            // A zero HRESULT returns null, which lets the chain continue. Each listed code maps to
            // its own outcome. Any other code becomes Unknown with the value printed as eight hex
            // digits, so 5 gives 0x00000005.
            switch (hresult)
            {
                case 0:
                    return null;
                case unchecked((int)0x800B0100): // TRUST_E_NOSIGNATURE
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.Unsigned, "TRUST_E_NOSIGNATURE: file is not signed.");
                case unchecked((int)0x80096010): // TRUST_E_BAD_DIGEST
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.Tampered, "TRUST_E_BAD_DIGEST: file has been tampered with since it was signed.");
                case unchecked((int)0x800B0109): // CERT_E_UNTRUSTEDROOT
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.UntrustedRoot, "CERT_E_UNTRUSTEDROOT: certificate chain is not trusted.");
                case unchecked((int)0x800B0101): // CERT_E_EXPIRED
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.SignatureExpired, "CERT_E_EXPIRED: signing certificate has expired.");
                case unchecked((int)0x800B0003): // TRUST_E_SUBJECT_FORM_UNKNOWN
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.UnknownSignatureFormat, "TRUST_E_SUBJECT_FORM_UNKNOWN: unrecognised signature format.");
                default:
                    return InstallerVerificationResult.Failure(InstallerVerificationOutcome.Unknown, $"Unexpected WinVerifyTrust result: 0x{hresult:X8}");
            }
        }

        private InstallerVerificationResult CheckPublisher(string path)
        {
            SignerIdentity signer;
            try
            {
                // Only the four listed exception types become CertificateUnreadable; any other
                // exception from the reader escapes to the caller.
                signer = CertificateReader(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException
                                      || e is System.Formats.Asn1.AsnContentException
                                      || e is System.Security.Cryptography.CryptographicException)
            {
                return InstallerVerificationResult.Failure(InstallerVerificationOutcome.CertificateUnreadable, "Signed file's certificate could not be read: " + e.Message);
            }

            var observed = signer.Describe();
            var expected = SigningPublisher.Describe();

            // The key-usage gate runs before the identity match, so a certificate from the right
            // publisher that lacks the code-signing usage is still rejected. Both rejections share
            // the PublisherMismatch outcome and differ only in their reason text.
            if (!signer.HasCodeSigningEku)
                return InstallerVerificationResult.Failure(InstallerVerificationOutcome.PublisherMismatch,
                    "Signing certificate is not issued for code-signing. Observed: " + observed, observed, expected);

            if (!IsExpectedPublisher(signer))
                return InstallerVerificationResult.Failure(InstallerVerificationOutcome.PublisherMismatch,
                    "Publisher mismatch. Observed: " + observed + ", expected: " + expected, observed, expected);

            return InstallerVerificationResult.Success(observed, expected);
        }

        /// <summary>
        /// Matches on jurisdiction + registration number, not on the Subject as a string,
        /// so that a Subject which gains further attributes is still accepted.
        /// </summary>
        private static bool IsExpectedPublisher(SignerIdentity signer)
        {
            // SignerIdentity leaves these values null when the attribute is absent or appears more
            // than once, so either case fails the match.
            if (signer.Jurisdiction == null || signer.RegistrationNumber == null)
                return false;

            // Non-digits are stripped before the ordinal compare, so a punctuated value such as
            // "0123.456.789" reduces to "0123456789". The jurisdiction is trimmed and compared
            // case-insensitively, so " be" equals "BE".
            var digitsOnly = new string(signer.RegistrationNumber.Where(c => c >= '0' && c <= '9').ToArray());
            return string.Equals(signer.Jurisdiction.Trim(), SigningPublisher.Jurisdiction, StringComparison.OrdinalIgnoreCase)
                && string.Equals(digitsOnly, SigningPublisher.RegistrationNumber, StringComparison.Ordinal);
        }

        private static SignerIdentity ReadSigner(string path)
        {
            // Loading an X509Certificate2 from a signed file yields the signer certificate. The
            // certificate is disposed as soon as the identity values have been copied out.
            using (var certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(path))
                return SignerIdentity.FromCertificate(certificate);
        }

        private static void LogRejection(string path, InstallerVerificationResult result)
        {
            Logger.Error($"Installer signature verification rejected '{path}': {result.Outcome} - {result.Reason}");
        }

        /// <summary>
        /// Returns the HRESULT of the verify call only; the result of the close call is ignored.
        /// Two unmanaged buffers are allocated, each freed in its own finally block, so neither
        /// leaks if marshalling or the call throws.
        /// </summary>
        private static int WinVerifyTrustCheck(string path)
        {
            var fileInfo = new WINTRUST_FILE_INFO
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)),
                pcwszFilePath = path,
                hFile = IntPtr.Zero,
                pgKnownSubject = IntPtr.Zero
            };

            var fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            try
            {
                // The false argument is used because the freshly allocated buffer holds no earlier
                // structure to release.
                Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);

                var trustData = new WINTRUST_DATA
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                    dwUIChoice = WtdUiNone,
                    fdwRevocationChecks = WtdRevokeNone,
                    dwUnionChoice = WtdChoiceFile,
                    pFile = fileInfoPtr,
                    dwStateAction = WtdStateActionVerify,
                    dwProvFlags = WtdSaferFlag,
                    dwUIContext = 0
                };

                var trustDataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA)));
                try
                {
                    Marshal.StructureToPtr(trustData, trustDataPtr, false);

                    // The window handle argument is -1; with dwUIChoice set to no UI, no dialog is
                    // shown.
                    var result = WinVerifyTrust(new IntPtr(-1), WintrustActionGenericVerifyV2, trustDataPtr);

                    // WTD_STATEACTION_VERIFY allocates hWVTStateData, which must be released with a close call, even when verification fails.
                    trustData = Marshal.PtrToStructure<WINTRUST_DATA>(trustDataPtr);
                    // The structure is read back first so that the close call receives the state
                    // handle the verify call wrote into the buffer.
                    trustData.dwStateAction = WtdStateActionClose;
                    // Overwrites the buffer in place with the state action switched to close.
                    Marshal.StructureToPtr(trustData, trustDataPtr, true);
                    WinVerifyTrust(new IntPtr(-1), WintrustActionGenericVerifyV2, trustDataPtr);

                    return result;
                }
                finally
                {
                    // This buffer is freed only after the close call, since the state handle is
                    // read from it.
                    Marshal.FreeHGlobal(trustDataPtr);
                }
            }
            finally
            {
                // Releases the marshalled path string before the buffer itself is freed.
                Marshal.DestroyStructure(fileInfoPtr, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeHGlobal(fileInfoPtr);
            }
        }
    }
}
