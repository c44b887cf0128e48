/*
 * Checks license signature validation and the trial window, using dummy start, clock and counter
 * objects so the current time and trial start are fixed per case.
 */
using System;
using Ralvorix.Service.Utilities.Counters;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Utilities.Encryption;
using Ralvorix.Service.Utilities.License;
using Ralvorix.Service.Utilities.License.LicenseFactories;
using Ralvorix.Service.Utilities.License.TrialStart;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class LicenseTests
    {
        [Fact]
        public void KeyNotSignedWithTheProductKeyIsRefused()
        {
            var forged = Convert.ToBase64String(new byte[512]);

            // Validate is expected to return false, not throw, for data it cannot verify against
            // the product key.
            Assert.False(new LicenseEncryption().Validate("RalvorixChecksum", forged));
        }

        /// <summary>
        /// With now fixed and a 30-day trial: a start 60 days back is outside the window, 10 days
        /// back is inside it, and a start 5 days ahead is also treated as expired.
        /// </summary>
        [Theory]
        [InlineData(-60, LicenseStatus.ExpiredKey)]
        [InlineData(-10, LicenseStatus.ValidKey)]
        [InlineData(5, LicenseStatus.ExpiredKey)]
        public void TrialIsValidOnlyWithinItsDays(int startDaysFromNow, LicenseStatus expected)
        {
            var now = new DateTime(2024, 6, 1);
            var start = new DummyTrialStart(now.AddDays(startDaysFromNow));
            var clock = new DummyDateTimeService { CustomDatabaseDateTime = now };

            var trial = new TrialLicenseFactory(start, clock, 30, new DummyCounter(0)).Build(null);

            Assert.Equal(expected, trial.Status);
            // AgentTrialChecker must agree with the factory and return a value only when the trial
            // is valid.
            Assert.Equal(expected == LicenseStatus.ValidKey, new AgentTrialChecker(start, clock, 30).CheckIfAgentTrialVersion(null).HasValue);
        }

        [Fact]
        public void TrialWithoutRecordedStartIsExpired()
        {
            // A null start means no recorded trial start, which the factory reports as expired.
            var trial = new TrialLicenseFactory(new DummyTrialStart(null), new DummyDateTimeService(), 30, new DummyCounter(0)).Build(null);

            Assert.Equal(LicenseStatus.ExpiredKey, trial.Status);
        }
    }
}
