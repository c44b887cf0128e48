/*
 * Checks how the featureToggles config section sets the FeatureTogglesProvider flags, each case
 * read in a domain built from its own configuration text. Also checks that FeatureToggle lists
 * each toggle only once.
 */
using System;
using Ralvorix.FeatureToggles;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class FeatureToggleTests
    {
        /// <summary>
        /// Rows: with no entries, restart is off and MS Graph is on. Explicit 1 and 0 take effect.
        /// enableAllFeatureToggles set to 0 changes nothing, and set to 1 turns both toggles on.
        /// </summary>
        [Theory]
        [InlineData("", false, true)]
        [InlineData("<add key=\"ScanQueueStuck-Restart\" value=\"1\"/><add key=\"MsGraph-AzureAD\" value=\"0\"/>", true, false)]
        [InlineData("<add key=\"enableAllFeatureToggles\" value=\"0\"/><add key=\"ScanQueueStuck-Restart\" value=\"1\"/>", true, true)]
        [InlineData("<add key=\"enableAllFeatureToggles\" value=\"1\"/>", true, true)]
        public void ConfigSectionTurnsTogglesOnAndOff(string toggles, bool restart, bool msGraph)
        {
            var config = "<configuration><configSections><section name=\"featureToggles\" type=\"System.Configuration.NameValueSectionHandler\"/></configSections>"
                         + "<featureToggles>" + toggles + "</featureToggles></configuration>";
            // The flags are read inside the delegate that ConfiguredDomain.Run executes and are
            // stored as text such as "True,False" under the key result; the string cast expects
            // Run to return that value.
            var result = (string)ConfiguredDomain.Run(config, () => AppDomain.CurrentDomain.SetData("result",
                FeatureTogglesProvider.IsScanQueueStuckRestartEnabled + "," + FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled));

            Assert.Equal(restart + "," + msGraph, result);
        }

        [Fact]
        public void ReadingAToggleTwiceListsItOnce()
        {
            var first = FeatureToggle.MsGraphAzureAd;
            var second = FeatureToggle.MsGraphAzureAd;

            // Reading the static property twice must not add a second entry with the same key to
            // AllFeatureToggles.
            Assert.Single(FeatureToggle.AllFeatureToggles, toggle => toggle.Key == first.Key);
        }
    }
}
