/*
 * Returns the nullable start date fixed at construction for any connection, and a null value leads
 * TrialLicenseFactory to build an expired trial.
 */
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License.TrialStart
{
    public class DummyTrialStart : ITrialStartLookup
    {
        private readonly DateTime? _result;

        public DummyTrialStart(DateTime? result)
        {
            _result = result;
        }

        public DateTime? GetTrialStart(IDbConnection connection)
        {
            return _result;
        }
    }
}
