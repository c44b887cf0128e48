/*
 * Holds the result of checking an installer's signature. The enum names each way the check can
 * end, and a result can only be built through Success, which always sets Verified, or through
 * Failure, which takes any outcome and a reason.
 */
namespace Ralvorix.Echo.Client.IBL
{
    public enum InstallerVerificationOutcome
    {
        Verified,
        FileNotFound,
        EmptyFile,
        InvalidPeHeader,
        FileInUse,
        PlatformUnsupported,
        Unsigned,
        Tampered,
        UntrustedRoot,
        SignatureExpired,
        UnknownSignatureFormat,
        CertificateUnreadable,
        PublisherMismatch,
        Unknown
    }

    /// <summary>
    /// The outcome of one verification; Observed and Expected name the publishers where the
    /// publisher was read.
    /// </summary>
    public sealed class InstallerVerificationResult
    {
        /// <summary>
        /// Private, so results come only from the two factory methods.
        /// </summary>
        private InstallerVerificationResult(InstallerVerificationOutcome outcome, string reason, string observed, string expected)
        {
            Outcome = outcome;
            Reason = reason;
            Observed = observed;
            Expected = expected;
        }

        /// <summary>
        /// True for the Verified outcome only, however the result was built.
        /// </summary>
        public bool IsVerified => Outcome == InstallerVerificationOutcome.Verified;

        public InstallerVerificationOutcome Outcome { get; }

        public string Reason { get; }

        public string Observed { get; }

        public string Expected { get; }

        public static InstallerVerificationResult Success(string observed, string expected)
        {
            return new InstallerVerificationResult(InstallerVerificationOutcome.Verified, "Verified", observed, expected);
        }

        /// <summary>
        /// Observed and expected stay null when the check ended before the publisher was read.
        /// </summary>
        public static InstallerVerificationResult Failure(InstallerVerificationOutcome outcome, string reason, string observed = null, string expected = null)
        {
            return new InstallerVerificationResult(outcome, reason, observed, expected);
        }
    }
}
