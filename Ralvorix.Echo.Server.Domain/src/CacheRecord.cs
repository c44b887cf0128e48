/*
 * Holds one value for a lifetime in hours counted from construction in local time; once that
 * lifetime has passed, GetValue returns null.
 */
using System;

namespace Ralvorix.Echo.Server.Domain
{
    public class CacheRecord
    {
        private readonly long _ttlInHours;
        private readonly object _value;
        private DateTime CreatedOn { get; }

        public CacheRecord(object value, long ttlInHours)
        {
            _value = value;
            _ttlInHours = ttlInHours;
            CreatedOn = DateTime.Now;
        }


        public object GetValue()
        {
            return IsExpired() ? null : _value;
        }

        private bool IsExpired()
        {
            // With ttl 2 and creation at 10:00, the value is returned up to 12:00 and null after
            // that, so a stored null and an expired record read the same.
            return DateTime.Now > CreatedOn.AddHours(_ttlInHours);
        }
    }
}
