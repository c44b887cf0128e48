/*
 * Combines several trial-start lookups and returns the earliest date any of them reports, querying
 * each one in order on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Ralvorix.Service.Utilities.License.TrialStart
{
    public class EarliestTrialStartLookup : ITrialStartLookup
    {
        private readonly IEnumerable<ITrialStartLookup> _trialStarts;

        public EarliestTrialStartLookup(params ITrialStartLookup[] trialStarts)
        {
            _trialStarts = trialStarts;
        }

        public DateTime? GetTrialStart(IDbConnection connection)
        {
            DateTime? earliestStart = null;
            foreach (var trialStartLookup in _trialStarts)
            {
                var thisResult = trialStartLookup.GetTrialStart(connection);
                if(thisResult is null)
                    continue;
                // Nulls are skipped, and on a tie the first result found is kept. For example,
                // null, 5 May and 2 May give 2 May, while an empty list or all nulls give null.
                if (earliestStart.HasValue && thisResult.Value.Ticks >= earliestStart.Value.Ticks)
                    continue;
                earliestStart = thisResult;
            }
            return earliestStart;
        }
    }
}
