/*
 * Echo exception for a rejected relay authentication; it keeps the bare reason in Reason, while
 * the message wraps that reason in fixed text.
 */
namespace Ralvorix.Service.Domain.Echo
{
    public class RelayAuthRejectedException : EchoException
    {
        public RelayAuthRejectedException(string reason) : base($"Entity Relay authentication rejected. ({reason})")
        {
            Reason = reason;
        }

        public string Reason { get; }
    }
}
