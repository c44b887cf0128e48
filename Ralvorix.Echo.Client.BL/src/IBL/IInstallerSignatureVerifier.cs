namespace Ralvorix.Echo.Client.IBL
{
    /// <summary>
    /// Checks a downloaded installer's Authenticode signature and its publisher before it is kept.
    /// </summary>
    public interface IInstallerSignatureVerifier
    {
        InstallerVerificationResult Verify(string path);

        InstallerVerificationResult VerifyTrust(string path);
    }
}
