/*
 * Runs macOS shell commands on a scanned asset through the shared DataSource and turns their
 * output into profiler XML and MacApplication records. System profiler data is fetched raw,
 * checked by MacCommandValidators and then parsed by MacParser. Application detection lists bundle
 * paths, removes repeated names and reads each version with a further command.
 * HandleRalvorixSoftware rewrites apps that pass three fixed path and name checks in place, taking
 * name, description and version from the path and from plist values read through the plist helper.
 * Every version lookup goes through RunCommandAndReadOutPut, so a failed command gives an empty
 * string rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Mac
{
    using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

    // ReSharper disable PossibleMultipleEnumeration
    public class MacCommands
    {
        /// <summary>
        /// Executes commands on the asset being scanned and supplies its ServerName for log
        /// messages; every command in this class goes through it.
        /// </summary>
        private readonly DataSource _dataSource;
        /// <summary>
        /// Checks raw system profiler output for the requested data type before it is returned to
        /// callers.
        /// </summary>
        private readonly MacCommandValidators _macValidators;
        /// <summary>
        /// Formats plist locations before they are placed in version-reading commands.
        /// </summary>
        private readonly Service.Utilities.Plist.IPlistHelper _plistHelper;

        /// <summary>
        /// No argument is null-checked; a null dependency shows up only when the first method that
        /// uses it runs.
        /// </summary>
        public MacCommands(DataSource dataSource, MacCommandValidators macValidators, Service.Utilities.Plist.IPlistHelper plistHelper)
        {
            _dataSource = dataSource;
            _macValidators = macValidators;
            _plistHelper = plistHelper;
        }

        /// <summary>
        /// DetectCryptexApplications scans these in array order, so when both roots hold an app
        /// with the same name, ignoring case, only the one under the first root is kept.
        /// </summary>
        private static readonly string[] CryptexRootPaths = new[]
        {
            "/System/Cryptexes/App/System/Applications",
            "/System/Cryptexes/App/usr/share"
        };

        /// <summary>
        /// Gets system profiler data type
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="resourceBundle"></param>
        /// <param name="isArmArchitecture">Used to determine if asset is using ARM architecture</param>
        /// <param name="sudo"></param>
        /// <returns></returns>
        /// <exception cref="FormatException"></exception>
        /// <exception cref="XmlException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public XmlNodeList GetSystemProfilerDataType(string dataType, ResourceBundle resourceBundle, bool isArmArchitecture, bool sudo = false)
        {
            // Fetching and validation happen before logging, so if the validator throws, nothing
            // is logged. The logged copy has one encoded token swapped for another, while the text
            // passed to the parser is left as it was.
            var result = GetSystemProfilerDataTypeUnParsed(dataType, isArmArchitecture, sudo);
            Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"{Utf8Replace.EncodedStrings.E12} {dataType} {Utf8Replace.EncodedStrings.E25} {_dataSource.ServerName} {Utf8Replace.EncodedStrings.E03} {result.Replace(Utf8Replace.EncodedStrings.E05, Utf8Replace.EncodedStrings.E04)}");
            // Parsing throws if the output has no XML start marker or is malformed, and those
            // exceptions reach the caller unhandled.
            return MacParser.ParseSystemProfilerDataType(result, resourceBundle);
        }

        /// <summary>
        /// Gets the raw system profiler output
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="isArmArchitecture">Used to determine if asset is using ARM architecture</param>
        /// <param name="sudo"></param>
        /// <returns></returns>
        /// <exception cref="MacException"></exception>
        public string GetSystemProfilerDataTypeUnParsed(string dataType, bool isArmArchitecture, bool sudo = false)
        {
            // Builds the profiler command around the requested data type; on ARM assets a fixed
            // prefix goes in front of the whole command.
            var command = $"{Utf8Replace.EncodedStrings.E13} {dataType} {Utf8Replace.EncodedStrings.E14}";
            if (isArmArchitecture)
            {
                command = $"{Utf8Replace.EncodedStrings.E01} {command}";
            }

            // Elevation is requested only when the caller sets sudo, which defaults to false.
            var result = _dataSource.RunCommand(command, sudo).Output;

            // The validator is the only check on the result and judges it by its output text
            // alone.
            _macValidators.ValidateSystemProfilerDataTypeCommand(result, dataType);

            return result;
        }

        /// <summary>
        /// Mutates and returns the same instance. An app that fails any of the three checks (path
        /// contains one marker, name equals one value, path ends with another) comes back
        /// untouched.
        /// </summary>
        public MacApplication HandleRalvorixSoftware(MacApplication app)
        {
            var softwareName = app.SoftwareUni?.SoftwareName;
            if (!app.Path.CaseInsensitiveContains(Utf8Replace.EncodedStrings.E35) || !softwareName.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E47) ||
                !app.Path.CaseInsensitiveEndsWith(Utf8Replace.EncodedStrings.E20))
            {
                return app;
            }

            // Drops the last 14 characters of the path, then takes the segment after the final
            // slash as the new name; for example, a trimmed path '/A/B' gives the name 'B'. The
            // name must be set before the next two calls, because both choose their result by it.
            app.Path = app.Path.Substring(0, app.Path.Length - 14);
            app.SoftwareUni.SoftwareName = app.Path.Substring(app.Path.LastIndexOf('/') + 1);
            app.Description = GetRalvorixAppDescription(app.SoftwareUni.SoftwareName);
            app.Version = GetRalvorixAppVersion(app);
            return app;
        }

        /// <summary>
        /// Detects application bundles found under the Cryptex volume roots.
        /// </summary>
        /// <returns></returns>
        public List<MacApplication> DetectCryptexApplications()
        {
            var macApplications = new List<MacApplication>();
            // Names are compared ignoring case across both roots. HashSet.Add returns false for a
            // repeat, so one call both detects the repeat and records the name; blank names are
            // skipped before that.
            var addedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var rootPath in CryptexRootPaths)
            {
                // Lists bundle paths under each root; blank command output yields an empty list,
                // so that root adds nothing.
                var paths = MacParser.ParseApplicationPaths(
                    _dataSource.RunCommand($"{Utf8Replace.EncodedStrings.E15} {rootPath} {Utf8Replace.EncodedStrings.E16}").Output);

                Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"Detected apps in {rootPath} for asset '{_dataSource.ServerName}': {paths.Count}");

                foreach (var path in paths)
                {
                    var appName = MacParser.GetApplicationNameFromPath(path);
                    if (string.IsNullOrWhiteSpace(appName) || !addedNames.Add(appName))
                    {
                        continue;
                    }

                    // Each kept app costs one more command to read its version.
                    macApplications.Add(CreateMacApplication(path, appName));
                }
            }

            Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"Detected {macApplications.Count} apps in cryptex volumes for asset '{_dataSource.ServerName}'");
            return macApplications;
        }

        /// <summary>
        /// Detects Safari via Spotlight. Returns null when Safari isn't found.
        /// </summary>
        public MacApplication DetectSafariViaSpotlight()
        {
            Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"{Utf8Replace.EncodedStrings.E17} {_dataSource.ServerName}{Utf8Replace.EncodedStrings.E18}");
            // Spotlight output may hold several paths; MacParser picks the first one that ends
            // with the expected suffix.
            var mdfindOutput = _dataSource.RunCommand($"{Utf8Replace.EncodedStrings.E19}{Utf8Replace.EncodedStrings.E26}{Utf8Replace.EncodedStrings.E21}{Utf8Replace.EncodedStrings.E22}{Utf8Replace.EncodedStrings.E26}{Utf8Replace.EncodedStrings.E23}").Output;
            var safariPath = MacParser.SelectSafariAppPath(mdfindOutput);
            // A blank result covers both empty Spotlight output and no line with the suffix, and
            // the method then returns null rather than an empty app.
            if (string.IsNullOrWhiteSpace(safariPath))
            {
                Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"{Utf8Replace.EncodedStrings.E27}{_dataSource.ServerName}{Utf8Replace.EncodedStrings.E18}");
                return null;
            }

            Logger.LogSection(LogSection.Mac, LogLevel.Verbose, $"{Utf8Replace.EncodedStrings.E24} {safariPath} {Utf8Replace.EncodedStrings.E25} {_dataSource.ServerName}{Utf8Replace.EncodedStrings.E18}");
            return CreateMacApplication(safariPath, MacParser.GetApplicationNameFromPath(safariPath));
        }

        /// <summary>
        /// Description is left unset; the version comes from a command run for the bundle path and
        /// is empty if that command fails.
        /// </summary>
        private MacApplication CreateMacApplication(string path, string name)
        {
            return new MacApplication
            {
                SoftwareUni = new SoftwareUni { SoftwareName = name },
                Path = path,
                Version = GetVersion(path)
            };
        }

        private string GetVersion(string path)
        {
            // The path is inserted between two fixed command parts; a non-zero exit status gives
            // an empty version.
            var command = $"{Utf8Replace.EncodedStrings.E02} {path} {Utf8Replace.EncodedStrings.E03}";
            return RunCommandAndReadOutPut(command);
        }

        /// <summary>
        /// Maps three fixed names, compared ignoring case, to fixed descriptions; any other name
        /// gives an empty string.
        /// </summary>
        private static string GetRalvorixAppDescription(string name)
        {
            if (name.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E28))
            {
                return Utf8Replace.EncodedStrings.E09;
            }

            if (name.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E29))
            {
                return Utf8Replace.EncodedStrings.E11;
            }

            if (name.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E30))
            {
                return Utf8Replace.EncodedStrings.E08;
            }

            return string.Empty;
        }

        private string GetRalvorixAppVersion(MacApplication app)
        {
            // Starts empty so that a name matching none of the branches runs nothing and yields an
            // empty string from RunCommandAndReadOutPut.
            var command = string.Empty;

            if (app.SoftwareUni.SoftwareName.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E28))
            {
                var path = app.Path + Utf8Replace.EncodedStrings.E34;
                command = $"{Utf8Replace.EncodedStrings.E10} {path}";
            }

            // This branch returns at once with the engine version read from plist files and skips
            // the shared command path below.
            if (app.SoftwareUni.SoftwareName.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E29))
            {
                return GetAssetlineEngineMacVersion();
            }

            if (app.SoftwareUni.SoftwareName.CaseInsensitiveEquals(Utf8Replace.EncodedStrings.E30))
            {
                // For this name the plist location is fixed rather than taken from the app path.
                var path = _plistHelper.FormatPlist(Utf8Replace.EncodedStrings.E31);
                command = $"{Utf8Replace.EncodedStrings.E06} {path} {Utf8Replace.EncodedStrings.E07}";
            }

            return RunCommandAndReadOutPut(command);
        }

        /// <summary>
        /// Tries the first plist location and falls back to the second only when the first gives an
        /// empty string, which includes a failed command.
        /// </summary>
        private string GetAssetlineEngineMacVersion()
        {
            var version = GetAssetlineEngineMacVersion(Utf8Replace.EncodedStrings.E32);
            if (string.IsNullOrEmpty(version))
            {
                return GetAssetlineEngineMacVersion(Utf8Replace.EncodedStrings.E33);
            }

            return version;
        }

        private string GetAssetlineEngineMacVersion(string path)
        {
            var formatPlist = _plistHelper.FormatPlist(path);
            return RunCommandAndReadOutPut($"{Utf8Replace.EncodedStrings.E06} {formatPlist} {Utf8Replace.EncodedStrings.E07}");
        }

        /// <summary>
        /// Callers cannot tell a failed command from one that printed nothing, because both give an
        /// empty string. A blank command is never sent to the data source.
        /// </summary>
        private string RunCommandAndReadOutPut(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                return string.Empty;
            }

            var result = _dataSource.RunCommand(command);
            return result.StatusCode == 0 ? result.Output : string.Empty;
        }
    }
}
// ReSharper restore PossibleMultipleEnumeration
