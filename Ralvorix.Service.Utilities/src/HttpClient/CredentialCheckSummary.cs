using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.HttpClient;

/// <summary>
/// A single scan can apply several credentials.
/// Here we append a "[name] reason" chunk per failing credential and keep everything.
/// </summary>
public sealed class CredentialCheckSummary {
    // Maximum length of the error text.
    public const int MaxErrorTextLength = 500;

    // Reasons that describe our own handling of an empty or errored scan, as opposed to a
    // failure that came back from the vendor API (which carries that API's own code/message).
    public const string ScanReturnedNoData = "credentials accepted, but the scan returned no data";
    public const string ScanFailed = "credentials accepted, but the scan failed";

    private readonly List<string> _chunks = [];

    public bool IsEmpty => _chunks.Count == 0;

    public void AddFailure(string? credentialName, CredentialCheckResult result) {
        AddFailure(credentialName, new CredentialCheckOutcome(result));
    }

    public void AddFailure(string? credentialName, CredentialCheckOutcome outcome) {
        _chunks.Add($"[{ClarifyToken(credentialName)}] {outcome.Describe()}");
    }

    /// <summary>
    /// Records a credential that was tried even though no validation result is available,
    /// so the error text explains the empty/failed outcome.
    /// </summary>
    public void AddEmptyResult(string? credentialName, string reason) {
        _chunks.Add($"[{ClarifyToken(credentialName)}] {reason}");
    }

    /// <summary>
    /// Full text, for internal logging.
    /// </summary>
    public string ToLogText() {
        return IsEmpty ? "No credential failures recorded." : string.Join(" ", _chunks);
    }

    /// <summary>
    /// Truncated text, for the error/log column.
    /// </summary>
    public string ToErrorText() {
        return Truncate(ToLogText());
    }

    public static string Truncate(string text) {
        if (text is null || text.Length <= MaxErrorTextLength) {
            return text!;
        }

        var cut = MaxErrorTextLength;

        // Never split a surrogate pair, that would leave a broken character at the end.
        if (char.IsHighSurrogate(text[cut - 1])) {
            cut--;
        }

        return text.Substring(0, cut);
    }

    private static string ClarifyToken(string? name) {
        return string.IsNullOrWhiteSpace(name) ? "credential" : name!;
    }
}
