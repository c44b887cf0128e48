/*
 * Pairs a credential check result with optional detail text; Success is one shared instance with
 * no detail.
 */
namespace Ralvorix.Service.Utilities.HttpClient;

public sealed class CredentialCheckOutcome {
    public static readonly CredentialCheckOutcome Success = new(CredentialCheckResult.Success);

    public CredentialCheckOutcome(CredentialCheckResult result, string? detail = null) {
        Result = result;
        Detail = detail;
    }

    public CredentialCheckResult Result { get; }

    public string? Detail { get; }

    /// <summary>
    /// Detail is appended after a comma only when it is not blank, so a description D with detail
    /// "timeout" gives "D, timeout".
    /// </summary>
    public string Describe() {
        var description = EnumHelper.GetDescription<CredentialCheckResult>(Result);

        return string.IsNullOrWhiteSpace(Detail) ? description : $"{description}, {Detail}";
    }
}
