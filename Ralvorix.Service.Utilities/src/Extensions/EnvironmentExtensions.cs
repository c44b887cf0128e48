/*
 * Maps the running platform to a runtime identifier string: "win-x64" for Windows, "osx-x64" for
 * macOS and "linux-x64" for Linux, each on a 64-bit operating system. A 32-bit operating system or
 * any other platform throws NotSupportedException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Ralvorix.Service.Utilities.Extensions;

[ExcludeFromCodeCoverage]
public static class EnvironmentExtensions {
    public static string GetEnvironmentRid() {
        if (!Environment.Is64BitOperatingSystem) {
            throw new NotSupportedException();
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
            return "win-x64";
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) {
            return "osx-x64";
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux)) {
            return "linux-x64";
        }

        throw new NotSupportedException();
    }
}
