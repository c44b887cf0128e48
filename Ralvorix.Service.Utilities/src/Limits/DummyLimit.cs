/*
 * Limit that ignores the connection and returns the over-limit answer fixed at construction.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.Limits
{
    public class DummyLimit : ILimit
    {
        private readonly bool _result;

        public DummyLimit(bool result)
        {
            _result = result;
        }

        public bool IsOverLimit(IDbConnection connection)
        {
            return _result;
        }

        public int GetLimit()
        {
            // Reports 100 whatever value was given to the constructor.
            return 100;
        }
    }
}
