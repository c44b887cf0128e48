/*
 * Tests an asset count against a fixed limit, counting afresh through the connection each time it
 * is checked.
 */
using Ralvorix.Service.Utilities.Counters;
using System.Data;

namespace Ralvorix.Service.Utilities.Limits
{
    public class CounterLimit : ILimit
    {
        private readonly ICounter _assetCounter;
        private readonly int _limit;

        public CounterLimit(int limit, ICounter counter)
        {
            _limit = limit;
            _assetCounter = counter;
        }

        public bool IsOverLimit(IDbConnection connection)
        {
            // Strictly greater than: with a limit of 100, a count of 100 is not over but 101 is.
            return _assetCounter.Count(connection) > _limit;
        }

        public int GetLimit()
        {
            return _limit;
        }
    }
}
