/*
 * Tests the Mac scan paths that can run on canned command output fed through ScriptedShell: the
 * profiler's data-type listing, ScanComputer when no plist can be read, the profiler output check,
 * resource bundles, and MacParser's application helpers. Each test maps exact command lines to
 * their output and checks the parsed values. The parsing helpers are called directly, without a
 * shell.
 */
using System.Collections.Generic;
using Ralvorix.Echo.Client.BL.Scanning.Model.Mac;
using Ralvorix.Scanning.Mac;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Tests.Scanning;
using Xunit;

namespace Ralvorix.Tests.Mac
{
    // Only the Mac paths that use no hidden string (Utf8Replace.EncodedStrings): the profiler's
    // data-type listing, the resource bundles and the application-list helpers. Reading a data
    // type's plist (command, XML start, XPaths) depends on hidden strings and is not tested.
    public class MacScanningTests
    {
        /// <summary>
        /// The listing command. The same text prefixed with "sudo " is the command expected when
        /// GetDataTypes is asked to elevate.
        /// </summary>
        private const string ListDataTypes = "system_profiler -listDataTypes|grep -e '^SP.*DataType$'";

        [Fact]
        public void GetDataTypesReadsTheProfilerListingWithSudoOnArm()
        {
            // The two outputs differ on purpose, so each assertion shows which of the two commands
            // actually ran.
            var shell = new ScriptedShell(new Dictionary<string, string>
            {
                [ListDataTypes] = "SPApplicationsDataType\nSPHardwareDataType",
                ["sudo " + ListDataTypes] = "SPHardwareDataType\nSPMemoryDataType"
            });
            var helper = new MacScanningHelperFunctions();

            Assert.Equal(new[] { "SPApplicationsDataType", "SPHardwareDataType" }, helper.GetDataTypes(shell, false));
            // Passing true selects the sudo-prefixed command and its different listing.
            Assert.Equal(new[] { "SPHardwareDataType", "SPMemoryDataType" }, helper.GetDataTypes(shell, true));
        }

        [Fact]
        public void ScanComputerLeavesSectionsWhoseOutputCannotBeReadNull()
        {
            // Only the data-type listing is scripted, so no section has readable output.
            var shell = new ScriptedShell(new Dictionary<string, string> { [ListDataTypes] = "SPApplicationsDataType\nSPHardwareDataType" });

            var result = (MacScanResult)new MacInventoryComputer().ScanComputer(shell);

            // The asset name is "localhost" even though no host name command is scripted.
            Assert.Equal(("localhost", ScanResultType.ScanComputerResult), (result.AssetName, result.ScanResultType));
            Assert.Null(result.MacHwOverview);
            Assert.Null(result.MacApplicationList);
            Assert.Null(result.MacFirewall);
        }

        [Fact]
        public void TheProfilerCheckRefusesOnlyOutputNotApplicableToThisMac()
        {
            var validators = new MacCommandValidators();

            // A plist header with an empty array passes; the test only requires that no exception
            // is thrown.
            validators.ValidateSystemProfilerDataTypeCommand("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\"><array/></plist>", "SPHardwareDataType");
            // The "Not applicable to this Mac" message is refused with MacException.
            Assert.Throws<MacException>(() => validators.ValidateSystemProfilerDataTypeCommand("Not applicable to this Mac", "SPParallelSCSIDataType"));
        }

        [Fact]
        public void GetResourceBundleSkipsCommentsAndKeepsTheEntriesBeforeABadLine()
        {
            // The bundle path is built from the bundle name "appNames" and the language "English".
            var shell = new ScriptedShell(new Dictionary<string, string>
            {
                ["cat /System/Library/PrivateFrameworks/SPSupport.framework/Resources/appNames.bundle/English.lproj/Localizable.strings"] =
                    "/* Applications */\n\"spapp_yes\" = \"Yes\";\n\"spapp_none\" = \"None\";\nbroken line"
            });

            var bundle = new MacScanningHelperFunctions().GetResourceBundle(shell, "appNames", "English");

            Assert.Equal(("Yes", "None"), (bundle["\"spapp_yes\""], bundle["\"spapp_none\""]));
            // For a bundle whose file is not scripted, looking up "unknown" still yields
            // "unknown".
            Assert.Equal("unknown", new MacScanningHelperFunctions().GetResourceBundle(shell, "memoryTypes", "English")["unknown"]);
        }

        [Fact]
        public void ApplicationPathsAndDuplicatesAreFoundByPathOrName()
        {
            // Each line is trimmed and blank lines are dropped, so two paths come back from three
            // raw lines.
            Assert.Equal(new[] { "/System/Cryptexes/App/System/Applications/Safari", "/A/B" }, MacParser.ParseApplicationPaths(" /System/Cryptexes/App/System/Applications/Safari \n\n/A/B\n"));
            // A trailing slash is ignored and the last path segment is taken as the name.
            Assert.Equal("Tools", MacParser.GetApplicationNameFromPath("/usr/share/Tools/"));

            var apps = new List<MacApplication> { new MacApplication { Path = "/Applications/Notes", SoftwareUni = new SoftwareUni { SoftwareName = "Notes" } } };
            // The paths match once case is ignored, so the app counts as already present.
            Assert.True(MacParser.ContainsApplication(apps, new MacApplication { Path = "/APPLICATIONS/notes" }));
            // A different path still matches when the software names are equal ignoring case.
            Assert.True(MacParser.ContainsApplication(apps, new MacApplication { Path = "/Other/Notes", SoftwareUni = new SoftwareUni { SoftwareName = "NOTES" } }));
            // A different path and an empty name match nothing in the list.
            Assert.False(MacParser.ContainsApplication(apps, new MacApplication { Path = "/Applications/Maps", SoftwareUni = new SoftwareUni { SoftwareName = "" } }));
        }
    }
}
