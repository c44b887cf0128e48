/*
 * Checks and trims raw shell command output before it is parsed. ValidateResult rejects blank
 * output, then runs ValidatePrefixes and ValidateErrorMessages. Each of these throws
 * LinuxCommandFailedException with the lowercased, left-trimmed output as its message when a
 * listed marker matches. CleanCommandResult works separately and drops leading lines that begin
 * with ^D or [.
 */
using System;
using Ralvorix.Scanning.Linux.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands.Common;

public static class CommandHelper
{
    public static void ValidateResult(string resultToCheck)
    {
        // Whitespace-only output counts as empty.
        if (string.IsNullOrWhiteSpace(resultToCheck))
        {
            throw new LinuxCommandFailedException("Command result was empty.");
        }

        ValidatePrefixes(resultToCheck);
        ValidateErrorMessages(resultToCheck);
    }

    public static void ValidateErrorMessages(string resultToCheck)
    {
        // Lowercasing makes the match case-insensitive, and Contains searches the whole output, so
        // a listed phrase on any line rejects it, e.g. a later line that reads Permission Denied.
        var lowerCaseResponse = resultToCheck.ToLowerInvariant().TrimStart();
        if (lowerCaseResponse.Contains("command not found")
            || lowerCaseResponse.Contains("processtpool")
            || lowerCaseResponse.Contains("/ucblib/libc")
            || lowerCaseResponse.Contains("lcstab")
            || lowerCaseResponse.Contains("not available on the module")
            || lowerCaseResponse.Contains("no such file or directory")
            || lowerCaseResponse.Contains("not found")
            || lowerCaseResponse.Contains("error")
            || lowerCaseResponse.Contains("error while loadingshared libraries")
            || lowerCaseResponse.Contains("no supported sensors")
            || lowerCaseResponse.Contains("unknown - bad filename format")
            || lowerCaseResponse.Contains("can't read")
            || lowerCaseResponse.Contains("can not read")
            || lowerCaseResponse.Contains("cannot open")
            || lowerCaseResponse.Contains("unable to open")
            || lowerCaseResponse.Contains("cannot open shared object file")
            || lowerCaseResponse.Contains("permission denied")
            || lowerCaseResponse.Contains("invalid command")
            || lowerCaseResponse.Contains("not available"))
        {
            throw new LinuxCommandFailedException(lowerCaseResponse);
        }
    }

    public static void ValidatePrefixes(string resultToCheck)
    {
        // The StartsWith checks look only at the first non-blank text, e.g. '  Sudo: ...' becomes
        // 'sudo: ...' and is rejected, while the last five markers use Contains and match
        // anywhere.
        var lowerCaseResponse = resultToCheck.ToLowerInvariant().TrimStart();
        if (lowerCaseResponse.StartsWith("bash")
            || lowerCaseResponse.StartsWith("ksh")
            || lowerCaseResponse.StartsWith("zsh")
            || lowerCaseResponse.StartsWith("sh")
            || lowerCaseResponse.StartsWith("setenv")
            || lowerCaseResponse.StartsWith("sudo")
            || lowerCaseResponse.StartsWith("^d")
            || lowerCaseResponse.StartsWith("dmidecode")
            || lowerCaseResponse.StartsWith("/usr/sbin/lsdev")
            || lowerCaseResponse.StartsWith("/usr/local/bin/lsdev")
            || lowerCaseResponse.StartsWith("synopsis")
            || lowerCaseResponse.StartsWith("registry view")
            || lowerCaseResponse.Contains("cpu0")
            || lowerCaseResponse.Contains("intervaltime")
            || lowerCaseResponse.Contains("reproducing power subsystem")
            || lowerCaseResponse.Contains("wrapper ")
            || lowerCaseResponse.Contains(" :crit"))
        {
            throw new LinuxCommandFailedException(lowerCaseResponse);
        }
    }

    public static string? CleanCommandResult(string resultToClean)
    {
        // Null or empty input returns null rather than an empty string.
        if (string.IsNullOrEmpty(resultToClean))
        {
            return null;
        }

        // Removes one line per pass, with a case-sensitive and untrimmed test. Example: ^D,
        // newline, [x], newline, BIOS becomes [x], newline, BIOS, and then just BIOS.
        while (resultToClean.StartsWith("^D") || resultToClean.StartsWith("["))
        {
            var newLineIndex = resultToClean.IndexOf('\n');
            if (newLineIndex == -1)
            {
                // A final line with no newline leaves an empty string, which ends the loop and is
                // returned as empty, not null.
                resultToClean = string.Empty;
            }
            else
            {
                resultToClean = resultToClean.Substring(newLineIndex + 1);
            }
        }

        return resultToClean;
    }
}
